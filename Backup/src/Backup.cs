/*
 * Builds the main window and fills it from the schedule file in the program folder. Each line is
 * split on "|" into one job Vector, which is kept in scheduler at the same index as its text row
 * in scheduledList, so SelectedIndex picks the job. Details receives the selected job together
 * with both the list and the Vector. Settings receives only the program folder. A missing schedule
 * file gives an empty list, because ReadFile reads it as no lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using java.util;

/// <summary>
/// The main program's window: lists the jobs of the schedule file, one row each, and opens
/// Details for the selected job and Settings.
/// </summary>
public class Backup : System.Windows.Forms.Form
{
    /// <summary>
    /// Ends with a separator, which Reg.getProgDir adds, so the file names from Info are appended
    /// directly.
    /// </summary>
    private String programDirectory = Reg.getProgDir(Info.getProgName());
    private Vector scheduler = new Vector();
    public System.Windows.Forms.ListBox scheduledList = new System.Windows.Forms.ListBox();
    public System.Windows.Forms.Button detailsButton = new System.Windows.Forms.Button();
    public System.Windows.Forms.Button settingsButton = new System.Windows.Forms.Button();

    public Backup()
    {
        this.Text = Info.getProgGroup() + " " + Info.getProgName();
        this.ClientSize = new Size(600, 300);
        this.scheduledList.SetBounds(10, 10, 580, 245);
        this.detailsButton.SetBounds(10, 265, 100, 25);
        this.detailsButton.Text = "Details";
        this.detailsButton.Click += new EventHandler(this.detailsButton_Click);
        this.settingsButton.SetBounds(120, 265, 100, 25);
        this.settingsButton.Text = "Settings";
        this.settingsButton.Click += new EventHandler(this.settingsButton_Click);
        this.Controls.AddRange(new Control[] { this.scheduledList, this.detailsButton, this.settingsButton });

        Vector lines = ReadFile.readFile(programDirectory + Info.getSchedulerFile());
        for (int i = 0; i < lines.size(); i++)
        {
            // splitString keeps only text that is followed by "|", so each line needs a trailing
            // "|". For "docs|1700000000000|...|local|" it gives the name at 0, the created time at
            // 1, the count and unit at 5 and 6, and the last run at 7. A line with fewer than
            // eight fields throws below.
            Vector job = Functions.splitString(lines.elementAt(i).ToString(), "|");
            this.scheduler.addElement(job);
            // The same text that Details gives a row when it saves the job.
            this.scheduledList.Items.Add(job.elementAt(0) + "    " +
                "Created: " + Functions.formatDate(Convert.stringToLong(job.elementAt(1).ToString()), true) + "    " +
                "Run every " + job.elementAt(5) + " " + job.elementAt(6) + "    " +
                "Last run: " + Functions.formatDate(Convert.stringToLong(job.elementAt(7).ToString()), true));
        }
    }

    private void detailsButton_Click(Object sender, EventArgs e)
    {
        // SelectedIndex is -1 when no row is selected, so the button then does nothing.
        if (this.scheduledList.SelectedIndex >= 0)
        {
            new Details(this, (Vector)this.scheduler.elementAt(this.scheduledList.SelectedIndex), programDirectory,
                        this.scheduledList, this.scheduler).Show();
        }
    }

    private void settingsButton_Click(Object sender, EventArgs e)
    {
        new Settings(this, programDirectory).Show();
    }

    /// <summary>
    /// Windows Forms needs its UI thread in a single-threaded apartment.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        Application.Run(new Backup());
    }
}
