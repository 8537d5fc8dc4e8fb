/*
 * Runs as a borderless, minimized window that rereads a pipe-delimited schedule file every ten
 * seconds and starts each backup whose interval has passed since its last recorded run. At
 * construction it keeps only the most recently started process with the scheduler's name, loads
 * two options from the config file, and can show a short-lived Startup notice. On each tick, due
 * entries go to siteBackupNow when their last field is "ftp" and to backupNow otherwise. The run
 * time is then stamped into the entry and the whole schedule is written back. The background
 * picture box doubles as a drag handle for moving the window.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using java.util;

public partial class Scheduler : Form
{
    /// <summary>
    /// File names from Info are appended to this directory by plain concatenation, with no
    /// separator added.
    /// </summary>
    private string programDirectory = "";
    /// <summary>
    /// When true, backups that are not ftp make the window visible while they run.
    /// </summary>
    private bool showBackupDialog = false;
    /// <summary>
    /// Like showBackupDialog, this becomes true only when its config value is "true" and
    /// Reg.getRegistered reports the program registered.
    /// </summary>
    private bool logResults = false;
    /// <summary>
    /// True between MouseDown and MouseUp on the background, while the window follows the cursor.
    /// </summary>
    private bool movingProgram = false;

    /// <summary>
    /// Holds one Vector per schedule line, containing that line's fields split on "|";
    /// updateScheduleList rebuilds it on every tick.
    /// </summary>
    private Vector scheduler = new Vector();
    private Vector conf = new Vector();
    /// <summary>
    /// getFileList appends absolute paths here and does not clear the list first.
    /// </summary>
    private Vector backupList = new Vector();
    private Vector errors = new Vector();
    private Vector siteFiles = new Vector();
    private Vector siteDirs = new Vector();

    private ReadFile r = new ReadFile();
    private PrintFile p = new PrintFile();
    private ZipWriter zw = new ZipWriter();

    private int numOfSiteFiles = 0;
    /// <summary>
    /// Offset of the cursor from the window's top-left corner, captured at MouseDown so that the
    /// grab point stays under the cursor while dragging.
    /// </summary>
    private int initialClickx = 0;
    private int initialClicky = 0;

    /// <summary>
    /// Dispose re-enables this form and brings it to the front.
    /// </summary>
    private Form ownerForm = new Form();
    private int x_location;
    private int y_location;

    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.ProgressBar progressBar;
    public System.Windows.Forms.Label mainLabel;
    public System.Windows.Forms.PictureBox background;
    public System.Windows.Forms.ImageList smallButtonImageList;
    public System.Windows.Forms.Timer timer;
    public System.Windows.Forms.Label runningLabel;

    public Scheduler( string[] args )
    {
        this.programDirectory = Reg.getProgDir(Info.getProgName());


		// When more than one process with the scheduler's name is running, the one with the latest
		// StartTime survives and every other one is killed; this can be the current process if
		// another copy started later.
		Process [] processes = Process.GetProcessesByName( Info.getSchedulerProgName() );
		if ( processes.Length > 1 )
		{
			Process newestProcess = null;
			for ( int i = 0; i < processes.Length; i++ )
			{
				// A later StartTime compares greater than zero, so after the loop newestProcess
				// holds the latest start; on an exact tie the earlier index is kept.
				if ( newestProcess == null || DateTime.Compare( processes[i].StartTime, newestProcess.StartTime ) > 0 )
				{
					newestProcess = processes[i];
				}
			}
			for ( int i = 0; i < processes.Length; i++ )
			{
				if ( processes[i] != newestProcess )
				{
					processes[i].Kill();
				}
			}
		}

        this.InitializeComponent();

        // Config lines are split into a field and a value; only logResults and showBackupDialog
        // are acted on, and other fields are ignored.
        this.conf = ReadFile.readFile(programDirectory + Info.getConfigFile());

        for (int i = 0; i < conf.size(); i++)
        {
            string field = Functions.getField(conf.elementAt(i).ToString());
            string val = Functions.getValue(conf.elementAt(i).ToString());

            // Both options also require Reg.getRegistered, so an unregistered install keeps them
            // false whatever the config says.
            if (field.Equals("logResults") && val.Equals("true") && Reg.getRegistered(Info.getProgName()))
            {
                this.logResults = true;
            }
            else if (field.Equals("showBackupDialog") && val.Equals("true") && Reg.getRegistered(Info.getProgName()))
            {
                this.showBackupDialog = true;
            }
	}

        // Only an exact first argument of "-startup" shows the Startup notice, and its message is
        // replaced with programDirectory.
        if (args.Length > 0 && args[0].Equals("-startup"))
        {
            Startup s = new Startup();
            s.setRunningLabel(programDirectory);
            s.Show();
            s.Update();
        }
    }

    //---------------------------------------------------------------------

    public new void Show()
    {
        // The form is built minimized and hidden from the taskbar, so showing it means restoring
        // the normal window state as well as setting Visible.
        this.Visible = true;
        this.WindowState = FormWindowState.Normal;
    }

    //---------------------------------------------------------------------

    protected override void Dispose(bool disposing)
    {
        // This runs before the components are disposed and hands focus back to ownerForm.
        this.ownerForm.Enabled = true;
        this.ownerForm.BringToFront();

        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //-------------------------------------------------------------------

    /**
     * Reads backup schedule from file.
     */
    public void updateScheduleList()
    {
        // Clearing first makes the list mirror the file on each call, so edits to the schedule
        // file take effect on the next tick.
        scheduler.removeAllElements();
	    Vector temp = ReadFile.readFile(programDirectory + Info.getSchedulerFile());

        for (int i = 0; i < temp.size(); i++)
        {
            string curr = temp.elementAt(i).ToString();
            Vector currVect = Functions.splitString(curr, "|");
            scheduler.addElement(currVect);
        }

	}

    //-------------------------------------------------------------------

    private void timer_Tick(object sender, EventArgs e)
    {
	    // Captured once before the loop, so every entry due on this tick is compared against, and
	    // stamped with, the same time even if earlier backups take long.
	    long currTime = java.lang.System.currentTimeMillis();
	    this.updateScheduleList();

	    for (int i = 0; i < scheduler.size(); i++)
	    {
	        Vector currVect = (Vector)scheduler.elementAt(i);

	        // Fields used below: 0 is the name, 5 the interval count, 6 the unit, 7 the last run
	        // in milliseconds, 4 and 8 are flags, 2 and 3 go to the two backup methods in opposite
	        // orders, and 9 to 11 are used only for ftp (11 after Crypt.decrypt).
	        int freq = Convert.stringToInt(currVect.elementAt(5).ToString());
	        string type = currVect.elementAt(6).ToString();
	        long freqInMS = 0;

	        if (type.Equals("Minute(s)"))
	        {
	            // The 1000L makes the product a long, so large counts do not overflow int; for
	            // example, 2 Hour(s) gives 2 * 1000 * 60 * 60 = 7,200,000 ms.
	            freqInMS = freq * 1000L * 60;
	        }
	        else if (type.Equals("Hour(s)"))
	        {
                freqInMS = freq * 1000L * 60 * 60;
            }
            else if (type.Equals("Day(s)"))
            {
                freqInMS = freq * 1000L * 60 * 60 * 24;
            }
            else if (type.Equals("Week(s)"))
            {
                freqInMS = freq * 1000L * 60 * 60 * 24 * 7;
            }
            else if (type.Equals("Month(s)"))
            {
                // A month is taken as 30.42 days; 1 Month(s) is 86,400,000 * 30.42 = 2,628,288,000
                // ms after truncation to long.
                freqInMS = (long)(freq * 1000L * 60 * 60 * 24 * 30.42);
            }

	        // An unrecognized unit leaves freqInMS at 0, so that entry is due whenever its stored
	        // time has passed. For example, a last run of 1,000,000 with a 10-minute interval
	        // (600,000) is due from 1,600,000.
	        if (Convert.stringToLong(currVect.elementAt(7).ToString()) + freqInMS <= currTime)
            {
                this.runningLabel.Text = "Running scheduled backup: " + currVect.firstElement();
                // Entries marked ftp never raise the window, even when showBackupDialog is on.
                if (showBackupDialog && !currVect.lastElement().Equals("ftp"))
                {
		            this.Show();
                }
	            if (currVect.lastElement().Equals("ftp"))
	            {
		            this.siteBackupNow(currVect.elementAt(3).ToString(), currVect.elementAt(2).ToString(), currVect.elementAt(9).ToString(), currVect.elementAt(10).ToString(), Crypt.decrypt(currVect.elementAt(11).ToString()), currVect.firstElement().ToString(), Convert.stringToBoolean(currVect.elementAt(4).ToString()), Convert.stringToBoolean(currVect.elementAt(8).ToString()));
	            }
	            else
	            {
                    this.backupNow(currVect.elementAt(2).ToString(), currVect.elementAt(3).ToString(), currVect.firstElement().ToString(), Convert.stringToBoolean(currVect.elementAt(4).ToString()), Convert.stringToBoolean(currVect.elementAt(8).ToString()));
	            }

	            // The stored time is the tick's start time, not the backup's end, so the next
	            // interval is measured from when this tick began.
	            currVect.setElementAt("" + currTime, 7);
                this.scheduler.setElementAt(currVect, i);

                // The whole schedule is rewritten after each due entry, with every field followed
                // by "|" and one entry per line; makePrinter must come before the print calls and
                // close after them.
                PrintFile.makePrinter(programDirectory + Info.getSchedulerFile());
                for (int j = 0; j < scheduler.size(); j++)
                {
                    Vector v = (Vector)scheduler.elementAt(j);
                    for (int k = 0; k < v.size(); k++)
                    {
                        PrintFile.print(v.elementAt(k).ToString() + "|");
                    }
                    PrintFile.println("");
                }
                PrintFile.close();

                // The window is hidden after each due entry, whether or not it was shown.
                this.Hide();
            }
        }
    }

    //---------------------------------------------------------------------

    // This function creates a Vector containing all of the files in dir.  If
	// it finds a directory, it runs getFileList on that directory and puts
	// those results in the Vector as well
    private void getFileList( java.io.File dir, bool recursive )
    {	
        // Without recursion, only plain files are added. With recursion, a subdirectory's contents
        // are added first and then its own path, so directories appear after their children.
        Vector files = Convert.stringArrayToVector(dir.list());
		for ( int i = 0; i < files.size(); i++ )
		{
			java.io.File f = new java.io.File(Functions.addSlash(dir.getAbsolutePath(), "\\") + files.elementAt(i).ToString());
			if ( f.isDirectory() )
			{
				if ( recursive )
				{
					this.getFileList( f, true );
				}
				// otherwise, ignore this directory
			}

			if ( recursive == true || f.isFile() == true ) 
			{
				backupList.addElement( f.getAbsolutePath() );
			}
			// Forces a repaint after each entry so the window can redraw during a long walk.
			this.Update();
		}
	}

    //---------------------------------------------------------------------

    private void deleteDirectories(Vector dirVector)
    {
        // Only empty directories are deleted, so children go before parents, and passes repeat
        // until the vector is empty or a pass deletes none; a directory that cannot be emptied is
        // left. Removing shifts the next entry into slot i, so that entry waits for the next pass.
        int left = -1;
        // Because left starts at -1, the first pass always runs. Example: for [a, a\b] where a
        // holds only b, pass one skips a and deletes a\b, pass two deletes a, and the loop stops
        // when the vector is empty.
        while(dirVector.size() > 0 && dirVector.size() != left)
        {
            left = dirVector.size();
            for (int i = 0; i < dirVector.size(); i++)
            {
                java.io.File dir = new java.io.File(dirVector.elementAt(i).ToString());

                if (dir.list().Length == 0)
                {
                    dir.delete();
                    dirVector.removeElementAt(i);
                }
            }
        }
    }

    //---------------------------------------------------------------------

    [STAThread]
	public static void Main( String[] args )
	{
		// STAThread supplies the single-threaded apartment that Windows Forms needs; Run keeps the
		// message loop going, and that loop drives the timer ticks.
		Application.Run( new Scheduler( args ) );
	}

    //---------------------------------------------------------------------

    private void background_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Ends the drag, so later mouse moves leave the window where it is.
        this.movingProgram = false;
        this.initialClickx = 0;
        this.initialClicky = 0;
    }

    //---------------------------------------------------------------------

    private void background_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (this.movingProgram)
        {
            // Keeps the grab offset: with the window at (100,100) and a click at (130,110), the
            // offset is (30,10), so a cursor at (200,150) puts the window at (170,140).
            this.Location = new Point(System.Windows.Forms.Cursor.Position.X - this.initialClickx,
                System.Windows.Forms.Cursor.Position.Y - this.initialClicky);
        }
    }

    //---------------------------------------------------------------------

    private void background_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.movingProgram = true;
        // Cursor.Position and a top-level form's Location are both in screen coordinates, so the
        // difference is the grab point inside the window.
        this.initialClickx = System.Windows.Forms.Cursor.Position.X - this.Location.X;
        this.initialClicky = System.Windows.Forms.Cursor.Position.Y - this.Location.Y;

    }

    //---------------------------------------------------------------------

	
	#region Windows Form Designer generated code
	/// <summary>
	/// This method is required for Windows Forms designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Scheduler));
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.mainLabel = new System.Windows.Forms.Label();
        this.background = new System.Windows.Forms.PictureBox();
        this.smallButtonImageList = new System.Windows.Forms.ImageList(this.components);
        this.runningLabel = new System.Windows.Forms.Label();
        this.timer = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        //
        // progressBar
        //
        this.progressBar.Location = new System.Drawing.Point(20, 66);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new System.Drawing.Size(260, 12);
        this.progressBar.TabIndex = 2;
        this.progressBar.Text = "progressBar1";
        //
        // mainLabel
        //
        this.mainLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.mainLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.mainLabel.ForeColor = System.Drawing.Color.Black;
        this.mainLabel.Location = new System.Drawing.Point(12, 30);
        this.mainLabel.Name = "mainLabel";
        this.mainLabel.Size = new System.Drawing.Size(275, 56);
        this.mainLabel.TabIndex = 1;
        this.mainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        //
        // background
        //
        this.background.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(193)));
        this.background.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("background.BackgroundImage")));
        this.background.Location = new System.Drawing.Point(0, 0);
        this.background.Name = "background";
        this.background.Size = new System.Drawing.Size(300, 100);
        this.background.TabIndex = 0;
        this.background.TabStop = false;
        this.background.Text = "pictureBox1";
        this.background.MouseUp += new MouseEventHandler(this.background_MouseUp);
        this.background.MouseMove += new MouseEventHandler(this.background_MouseMove);
        this.background.MouseDown += new MouseEventHandler(this.background_MouseDown);
        //
        // smallButtonImageList
        //
        this.smallButtonImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.smallButtonImageList.ImageSize = new System.Drawing.Size(73, 21);
        this.smallButtonImageList.TransparentColor = System.Drawing.Color.Transparent;
        //
        // runningLabel
        //
        this.runningLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.runningLabel.Location = new System.Drawing.Point(20, 40);
        this.runningLabel.Name = "runningLabel";
        this.runningLabel.Size = new System.Drawing.Size(260, 18);
        this.runningLabel.TabIndex = 4;
        this.runningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        //
        // timer
        //
        this.timer.Enabled = true;
        this.timer.Interval = 10000;
        this.timer.Tick += new System.EventHandler(this.timer_Tick);
        //
        // Scheduler
        //
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(300, 100);
        this.Controls.Add(this.runningLabel);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.mainLabel);
        this.Controls.Add(this.background);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Scheduler";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Running Backup";
        this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
        this.ResumeLayout(false);
    }
		#endregion
}
