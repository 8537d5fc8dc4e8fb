/*
 * Drives the Details and Settings dialogs through the main window as a user would, by selecting a
 * row and clicking a button. It then reaches their private fields and click handlers by
 * reflection. Each test starts from a schedule file of two jobs, a local one at row 0 and an FTP
 * one at row 1, and a freshly shown Backup. Dispose deletes the schedule and config files. The
 * paths and the invoke helper come from SchedulerTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

public class DialogTests : IDisposable
{
    private static readonly string configFile = SchedulerTests.programDirectory + Info.getConfigFile();
    private const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    /// <summary>
    /// FTP job fields in order: name, created, domain, destination, overwrite, count, unit, last
    /// run, recursive, an empty site path, user, encrypted password, "ftp". Base64 keeps "|" out of
    /// the password field.
    /// </summary>
    private readonly string ftpJob = "site|1700000000000|example.org:21|/backups/|true|2|Week(s)|0|true||user|" + Crypt.encrypt("pw") + "|ftp|";
    /// <summary>
    /// Local job fields in order: name, created, source, destination, overwrite, count, unit, last
    /// run, recursive, "local". Each field ends with "|", as splitString needs.
    /// </summary>
    private readonly string localJob = "docs|1700000000000|/home/docs/|/backups/|false|3|Day(s)|1700000600000|false|local|";
    private Backup main;

    public DialogTests()
    {
        File.WriteAllLines(SchedulerTests.scheduleFile, new[] { localJob, ftpJob });
        main = new Backup();
        main.Show();
    }

    public void Dispose()
    {
        main.Dispose();
        File.Delete(SchedulerTests.scheduleFile);
        File.Delete(configFile);
    }

    private static TextBox box(Details details, string name)
    {
        // Reads a private field of Details by name; if that field is renamed, GetField gives null
        // and this line throws.
        return (TextBox)typeof(Details).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(details);
    }

    private Details openDetails(int row)
    {
        main.scheduledList.SelectedIndex = row;
        main.detailsButton.PerformClick();
        // Single throws unless exactly one open Details is owned by main, so this also checks that
        // one click opens one dialog.
        return main.OwnedForms.OfType<Details>().Single(d => !d.IsDisposed);
    }

    [Fact]
    public void DetailsShowsAnFtpJobAndSaveRewritesItKeepingTheOtherJob()
    {
        Details details = openDetails(1);
        Assert.False(main.Enabled);
        Assert.Equal("example.org:21", box(details, "domainEdit").Text);
        Assert.Equal("pw", box(details, "passwordEdit").Text);
        Assert.Equal(Functions.formatDate(1700000000000, true), box(details, "createdEdit").Text);
        string row = main.scheduledList.Items[1].ToString();

        box(details, "nameEdit").Text = "renamed";
        box(details, "pathEdit").Text = "/www";
        box(details, "passwordEdit").Text = "new";
        SchedulerTests.invoke(details, "saveButton_Click", null, EventArgs.Empty);

        // Only row 1 changes: the name, the path in field 9 and the password, which is encrypted
        // again; the created time, schedule and last run stay as read.
        Assert.Equal(new[] { localJob, "renamed|1700000000000|example.org:21|/backups/|true|2|Week(s)|0|true|/www|user|" + Crypt.encrypt("new") + "|ftp|" },
                     File.ReadAllLines(SchedulerTests.scheduleFile));
        // The row text holds the name but not the path or password, so "site" is the only part of
        // it that changes.
        Assert.Equal(row.Replace("site", "renamed"), main.scheduledList.Items[1]);
        Assert.True(details.IsDisposed);
        Assert.True(main.Enabled);
    }

    [Fact]
    public void DetailsOfALocalJobCancelsWithoutWritingAndSavesItUnchanged()
    {
        Details details = openDetails(0);
        Assert.Equal("/home/docs/", box(details, "fromEdit").Text);
        box(details, "nameEdit").Text = "changed";
        SchedulerTests.invoke(details, "cancelButton_Click", null, EventArgs.Empty);
        Assert.True(details.IsDisposed);

        // With the file gone, a save that brings back both lines shows that Details writes every
        // job from memory, not only the edited line.
        File.Delete(SchedulerTests.scheduleFile);
        string row = main.scheduledList.Items[0].ToString();
        SchedulerTests.invoke(openDetails(0), "saveButton_Click", null, EventArgs.Empty);

        Assert.Equal(new[] { localJob, ftpJob }, File.ReadAllLines(SchedulerTests.scheduleFile));
        Assert.Equal(row, main.scheduledList.Items[0]);
    }

    [Fact]
    public void TrialSettingsShowThePriceAndSaveWritesTheFiveSettingsAndRemovesTheStartupEntry()
    {
        Reg.setStartup(Info.getProgName(), "earlier");
        main.settingsButton.PerformClick();
        Settings settings = main.OwnedForms.OfType<Settings>().Single();

        // Reg.getRegistered is false unless the product's Registered value reads "true", so
        // without that value the dialog shows the trial price and every option is disabled.
        Assert.EndsWith("only " + Info.getPrice(), settings.topLabel.Text);
        Assert.False(settings.autoUpdateCheckbox.Enabled || settings.showToolTipsCheckbox.Enabled || settings.logCheckbox.Enabled
                     || settings.startupCheckbox.Enabled || settings.showDialogCheckbox.Enabled);
        SchedulerTests.invoke(settings, "saveButton_Click", null, EventArgs.Empty);

        Assert.Equal(new[] { "autoUpdate=false", "showToolTips=true", "logResults=false", "startWithWindows=false", "showBackupDialog=true" },
                     File.ReadAllLines(configFile));
        using (RegistryKey run = Registry.CurrentUser.OpenSubKey(runKey))
            Assert.Null(run.GetValue(Info.getProgName()));
        Assert.True(settings.IsDisposed);
        Assert.True(main.Enabled);

        main.settingsButton.PerformClick();
        settings = main.OwnedForms.OfType<Settings>().Single(s => !s.IsDisposed);
        // Deleting the config first shows that Cancel writes nothing.
        File.Delete(configFile);
        SchedulerTests.invoke(settings, "cancelButton_Click", null, EventArgs.Empty);
        Assert.True(settings.IsDisposed);
        Assert.False(File.Exists(configFile));
    }

    [Fact]
    public void EveryButtonGetsAnImageOnHoverPressAndLeave()
    {
        main.settingsButton.PerformClick();
        checkButtonImages(main.OwnedForms.OfType<Settings>().Single());
        checkButtonImages(openDetails(1));
    }

    private static void checkButtonImages(Form dialog)
    {
        // Finds every private hover, press and leave handler. The text before the first "_" names
        // the PictureBox field the handler changes, so X_MouseDown needs a field X. Each handler
        // is then called with null sender and arguments.
        foreach (MethodInfo handler in dialog.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                                           .Where(m => m.Name.EndsWith("_MouseEnter") || m.Name.EndsWith("_MouseDown") || m.Name.EndsWith("_MouseLeave")))
        {
            string button = handler.Name.Substring(0, handler.Name.IndexOf('_'));
            PictureBox picture = (PictureBox)dialog.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(dialog);
            picture.Image = null;
            handler.Invoke(dialog, new object[] { null, null });
            Assert.NotNull(picture.Image);
        }
        dialog.Close();
    }
}
