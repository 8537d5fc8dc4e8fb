/*
 * Tests the Scheduler without its timer. Each test writes job lines to the schedule file in the
 * program folder, builds a Scheduler with no arguments and calls its private timer_Tick once by
 * reflection. It then checks the zips in work/dest, their entries, and the last-run field of each
 * line. Each test gets its own work folder holding src/a.txt and src/sub/b.txt, which Dispose
 * deletes along with the schedule file. The FTP tests serve work/site from a python3 pyftpdlib
 * process on a free loopback port.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class SchedulerTests : IDisposable
{
    public static readonly string programDirectory = Reg.getProgDir(Info.getProgName());
    public static readonly string scheduleFile = programDirectory + Info.getSchedulerFile();
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder.
    /// </summary>
    private readonly string work = Path.Combine(Path.GetTempPath(), "scheduler-test-" + Guid.NewGuid().ToString("N"));
    private readonly long now = java.lang.System.currentTimeMillis();
    private Scheduler scheduler;

    public SchedulerTests()
    {
        Directory.CreateDirectory(work + "/src/sub");
        Directory.CreateDirectory(work + "/dest");
        File.WriteAllText(work + "/src/a.txt", "a");
        File.WriteAllText(work + "/src/sub/b.txt", "b");
    }

    public void Dispose()
    {
        if (scheduler != null) scheduler.Dispose();
        File.Delete(scheduleFile);
        Directory.Delete(work, true);
    }

    /// <summary>
    /// Builds one local job line in schedule order, each field ending with "|". For example,
    /// local("docs", src, true, "1", "Day(s)", 0, true) gives
    /// "docs|0|&lt;src&gt;|&lt;work&gt;/dest|true|1|Day(s)|0|true|local|".
    /// </summary>
    private string local(string name, string from, bool overwrite, string count, string unit, long lastRun, bool recursive)
    {
        return name + "|0|" + from + "|" + work + "/dest|" + overwrite.ToString().ToLower() + "|" + count + "|" + unit + "|"
               + lastRun + "|" + recursive.ToString().ToLower() + "|local|";
    }

    /// <summary>
    /// Writes the schedule file, starts the Scheduler as Main does, and runs one tick of its timer.
    /// </summary>
    private void tick(params string[] jobs)
    {
        // With no jobs given, the file from the last tick stays, so a second tick sees the last
        // runs the first one stored.
        if (jobs.Length > 0) File.WriteAllLines(scheduleFile, jobs);
        if (scheduler == null) scheduler = new Scheduler(new string[0]);
        invoke(scheduler, "timer_Tick", null, EventArgs.Empty);
    }

    /// <summary>
    /// Finds only non-public instance methods, and DialogTests uses it too. An exception thrown
    /// inside the method comes out wrapped in TargetInvocationException.
    /// </summary>
    public static object invoke(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }

    private object field(string name)
    {
        return typeof(Scheduler).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scheduler);
    }

    private string[] zips()
    {
        return Directory.GetFiles(work + "/dest").Select(Path.GetFileName).OrderBy(f => f).ToArray();
    }

    private string[] entries(string zip)
    {
        using (ZipArchive archive = ZipFile.OpenRead(work + "/dest/" + zip))
            return archive.Entries.Select(e => e.FullName).OrderBy(e => e).ToArray();
    }

    private long[] lastRuns()
    {
        return File.ReadAllLines(scheduleFile).Select(l => long.Parse(l.Split('|')[7])).ToArray();
    }

    [Fact]
    public void ADueLocalJobIsZippedWithItsSubfoldersAndStamped()
    {
        // A last run of 0 lies decades back, so the job is due at once.
        tick(local("docs", work + "/src", true, "1", "Day(s)", 0, true));

        Assert.Equal(new[] { "docs.zip" }, zips());
        Assert.Equal(new[] { "a.txt", "sub/", "sub/b.txt" }, entries("docs.zip"));
        Assert.InRange(lastRuns()[0], now, now + 60000);
        Assert.Equal(local("docs", work + "/src", true, "1", "Day(s)", lastRuns()[0], true), File.ReadAllLines(scheduleFile)[0]);
    }

    [Fact]
    public void OverwriteReplacesOneZipAndOtherwiseEachRunKeepsItsOwn()
    {
        // A count of 0 makes both jobs due on every tick.
        tick(local("same", work + "/src", true, "0", "Minute(s)", 0, true),
             local("each", work + "/src", false, "0", "Minute(s)", 0, false));
        tick();

        string[] written = zips();
        // Over two ticks, "same" writes same.zip over itself, while "each" leaves one zip per tick
        // named with the time down to milliseconds: three zips in all.
        Assert.Equal(3, written.Length);
        Assert.Equal(2, written.Count(z => z.StartsWith("each_")));
        Assert.Contains("same.zip", written);
        // Sorted, an each_ zip comes first; because that job is not recursive, the zip holds a.txt
        // but neither sub/ nor sub/b.txt.
        Assert.Equal(new[] { "a.txt" }, entries(written[0]));
    }

    [Fact]
    public void AJobIsDueWhenItsIntervalHasPassedSinceItsLastRun()
    {
        long minute = 60000, hour = 60 * minute, day = 24 * hour;
        tick(local("minutes", work + "/src", true, "5", "Minute(s)", now - 6 * minute, false),
             local("hours", work + "/src", true, "2", "Hour(s)", now - hour, false),
             local("days", work + "/src", true, "1", "Day(s)", now - 23 * hour, false),
             local("weeks", work + "/src", true, "1", "Week(s)", now - 8 * day, false),
             local("months", work + "/src", true, "1", "Month(s)", now - 30 * day, false),
             local("year", work + "/src", true, "12", "Month(s)", now - 366 * day, false));

        // Due: minutes (6 min since a 5 min interval), weeks (8 days since 1 week) and year (366
        // days since 12 months). Not due: hours (1 of 2 hours), days (23 of 24 hours) and months
        // (30 days since 1 month).
        Assert.Equal(new[] { "minutes.zip", "weeks.zip", "year.zip" }, zips());
        long[] runs = lastRuns();
        Assert.Equal(now - hour, runs[1]);
        Assert.Equal(now - 30 * day, runs[4]);
        Assert.True(runs[0] >= now && runs[3] >= now && runs[5] >= now);
    }

    [Fact]
    public void AMissingSourceFolderIsRecordedAndTheNextJobsStillRun()
    {
        tick(local("missing", work + "/nothing", true, "1", "Day(s)", 0, true),
             local("docs", work + "/src", true, "1", "Day(s)", 0, true));

        Assert.Equal(new[] { "docs.zip" }, zips());
        Assert.True(lastRuns().All(run => run >= now));

        // errors is emptied at the start of each backup, so after the first tick it held what docs
        // left. A tick of the missing job alone leaves its "Source folder not found" entry.
        tick(local("missing", work + "/nothing", true, "1", "Day(s)", 0, true));
        java.util.Vector errors = (java.util.Vector)field("errors");
        Assert.Contains(work + "/nothing", errors.firstElement().ToString());
    }

    [Fact]
    public void AnFtpJobDownloadsTheSiteAndZipsIt_ARefusedLoginIsRecorded()
    {
        // The space in "deep file.txt" checks that each listing line is split so the name after
        // the eighth blank stays whole.
        Directory.CreateDirectory(work + "/site/sub");
        File.WriteAllText(work + "/site/top.txt", "top");
        File.WriteAllText(work + "/site/sub/deep file.txt", "deep");
        int port;
        Process server = serve(out port);
        try
        {
            string site = "|0|127.0.0.1:" + port + "|" + work + "/dest|true|1|Day(s)|0|";
            // "all" reads the whole site. "top" reads only the root, through path "/", which trims
            // to the bare address. "refused" logs in with a wrong password.
            tick("all" + site + "true||user|" + Crypt.encrypt("secret") + "|ftp|",
                 "top" + site + "false|/|user|" + Crypt.encrypt("secret") + "|ftp|",
                 "refused" + site + "true||user|" + Crypt.encrypt("wrong") + "|ftp|");
        }
        finally
        {
            server.Kill();
        }

        // The refused login writes no zip: its listing fails before anything is zipped, and the
        // WebException is caught and recorded.
        Assert.Equal(new[] { "all.zip", "top.zip" }, zips());
        Assert.Equal(new[] { "sub/", "sub/deep file.txt", "top.txt" }, entries("all.zip"));
        Assert.Equal(new[] { "top.txt" }, entries("top.zip"));
        Assert.True(lastRuns().All(run => run >= now));
        // Only the refused job's error remains, because each backup clears errors before it runs
        // and that job ran last.
        Assert.Equal(1, ((java.util.Vector)field("errors")).size());
        Assert.Empty(Directory.GetDirectories(Path.GetTempPath(), "all_*"));
    }

    [Fact]
    public void AfterAnFtpJobAFolderThatCannotBeEmptiedIsLeftAndTheEmptyOnesAreDeleted()
    {
        // As after a download that broke off midway: kept/ holds a file that no list names.
        Directory.CreateDirectory(work + "/temp/sub");
        Directory.CreateDirectory(work + "/kept");
        File.WriteAllText(work + "/kept/part.txt", "pa");
        // Listed parent first, as downloadSiteFolder adds them. kept cannot be emptied because
        // part.txt is named in no list.
        java.util.Vector dirs = new java.util.Vector();
        dirs.addElement(work + "/temp");
        dirs.addElement(work + "/temp/sub");
        dirs.addElement(work + "/kept");
        scheduler = new Scheduler(new string[0]);
        // Runs on a background thread so that a deleteDirectories which never returns fails the
        // 10-second Join instead of hanging the test run.
        System.Threading.Thread deleting = new System.Threading.Thread(() => invoke(scheduler, "deleteDirectories", dirs));
        deleting.IsBackground = true;
        deleting.Start();

        Assert.True(deleting.Join(10000));
        Assert.False(Directory.Exists(work + "/temp"));
        Assert.True(File.Exists(work + "/kept/part.txt"));
    }

    [Fact]
    public void AnFtpDownloadThatBreaksOffLeavesNoTemporaryFiles()
    {
        Directory.CreateDirectory(work + "/site");
        // SetLength gives a 4 GiB (1L << 32 bytes) file, large enough that the download is still
        // running when the server is stopped.
        using (FileStream big = File.Create(work + "/site/big.bin")) big.SetLength(1L << 32);
        int port;
        Process server = serve(out port);
        // Stops the server once the download is under way.
        System.Threading.Thread breaker = new System.Threading.Thread(() =>
        {
            // Waits until a broken_* temporary folder holds big.bin past 50,000,000 bytes, that
            // is, mid-download.
            while (!Directory.GetDirectories(Path.GetTempPath(), "broken_*")
                       .Any(d => File.Exists(d + "/big.bin") && new FileInfo(d + "/big.bin").Length > 50000000))
                System.Threading.Thread.Sleep(20);
            server.Kill();
        });
        breaker.IsBackground = true;
        breaker.Start();
        tick("broken|0|127.0.0.1:" + port + "|" + work + "/dest|true|1|Day(s)|0|true||user|" + Crypt.encrypt("secret") + "|ftp|");

        Assert.True(server.HasExited);
        Assert.Empty(Directory.GetDirectories(Path.GetTempPath(), "broken_*"));
    }

    private Process serve(out int port)
    {
        TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
            "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u user -P secret -d " + work + "/site") { UseShellExecute = false });
        // Waits at most 100 × 100 ms, 10 seconds, for the port to accept, and returns the process
        // either way.
        for (int i = 0; i < 100 && !listening(port); i++) System.Threading.Thread.Sleep(100);
        return server;
    }

    private static bool listening(int port)
    {
        try
        {
            using (new TcpClient("127.0.0.1", port)) return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    [Fact]
    public void StartedWithStartupTheNoticeShowsTheProgramDirectoryAndClosesAfterFiveSeconds()
    {
        // "-startup" is the argument that Reg.setStartup puts in the Run entry.
        scheduler = new Scheduler(new[] { "-startup" });
        Startup notice = Application.OpenForms.OfType<Startup>().Single();
        Assert.Equal(programDirectory, notice.runningLabel.Text);

        Stopwatch watch = Stopwatch.StartNew();
        while (!notice.IsDisposed && watch.ElapsedMilliseconds < 15000) Application.DoEvents();
        Assert.True(notice.IsDisposed);
        Assert.InRange(watch.ElapsedMilliseconds, 3000, 15000);
        Assert.False(scheduler.IsDisposed);
    }

    [Fact]
    public void DraggingTheBackgroundMovesTheWindow()
    {
        scheduler = new Scheduler(new string[0]);
        scheduler.Show();
        Point start = scheduler.Location;
        Cursor.Position = new Point(start.X + 10, start.Y + 10);
        // The handlers take no event arguments (null here) and follow Cursor.Position. Mouse down
        // at +10,+10 and a move to +60,+40 shift the window by 50,30. After mouse up, the move to
        // +200,+200 changes nothing.
        invoke(scheduler, "background_MouseDown", null, null);
        Cursor.Position = new Point(start.X + 60, start.Y + 40);
        invoke(scheduler, "background_MouseMove", null, null);
        invoke(scheduler, "background_MouseUp", null, null);
        Cursor.Position = new Point(start.X + 200, start.Y + 200);
        invoke(scheduler, "background_MouseMove", null, null);

        Assert.Equal(new Point(start.X + 50, start.Y + 30), scheduler.Location);
    }
}
