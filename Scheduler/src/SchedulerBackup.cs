using System;
using System.IO;
using System.Net;
using java.util;

/// <summary>
/// The backups that the timer runs: a local folder, or an FTP site, zipped into the destination.
/// </summary>
public partial class Scheduler
{
    /// <summary>
    /// Zips the files of from (and of its subfolders when recursive) into to.
    /// </summary>
    public void backupNow(string from, string to, string name, bool overwrite, bool recursive)
    {
        errors.removeAllElements();
        string written = this.zipFolder(from, to, name, overwrite, recursive);
        this.logRun(name, written);
    }

    /// <summary>
    /// Downloads the files under path on the FTP server domain (and its subfolders when recursive)
    /// into a temporary folder, zips them into to, then deletes the downloaded files and folders.
    /// </summary>
    public void siteBackupNow(string to, string domain, string path, string username, string password,
                              string name, bool overwrite, bool recursive)
    {
        errors.removeAllElements();
        siteFiles.removeAllElements();
        siteDirs.removeAllElements();
        numOfSiteFiles = 0;
        string written = "";
        string tempDir = Path.Combine(Path.GetTempPath(), name + "_" + java.lang.System.currentTimeMillis());
        try
        {
            this.downloadSiteFolder(("ftp://" + domain + "/" + path.Trim('/')).TrimEnd('/'), tempDir,
                                    new NetworkCredential(username, password), recursive);
            written = this.zipFolder(tempDir, to, name, overwrite, true);
        }
        catch (WebException e)
        {
            errors.addElement("ftp://" + domain + "/" + path + ": " + e.Message);
        }
        for (int i = 0; i < siteFiles.size(); i++)
        {
            new java.io.File(siteFiles.elementAt(i).ToString()).delete();
        }
        this.deleteDirectories(siteDirs);
        this.logRun(name, written);
    }

    //---------------------------------------------------------------------

    private void downloadSiteFolder(string url, string dir, NetworkCredential login, bool recursive)
    {
        Directory.CreateDirectory(dir);
        siteDirs.addElement(dir);
        this.runningLabel.Text = "Reading " + url;
        this.Update();

        // Each line of the listing is unix-style: the type letter ("d" for a folder) first and
        // the name after the eighth blank.
        Vector entries = new Vector();
        FtpWebRequest list = this.makeRequest(url + "/", WebRequestMethods.Ftp.ListDirectoryDetails, login);
        using (StreamReader reader = new StreamReader(list.GetResponse().GetResponseStream()))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Split(new char[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 9 && !parts[8].Equals(".") && !parts[8].Equals(".."))
                {
                    entries.addElement(parts);
                }
            }
        }

        for (int i = 0; i < entries.size(); i++)
        {
            string[] parts = (string[])entries.elementAt(i);
            string fileUrl = url + "/" + parts[8];
            string fileName = Path.Combine(dir, parts[8]);
            if (parts[0].StartsWith("d"))
            {
                if (recursive)
                {
                    this.downloadSiteFolder(fileUrl, fileName, login, true);
                }
                continue;
            }
            // Listed before the download, so a file that a broken transfer leaves is deleted too.
            siteFiles.addElement(fileName);
            try
            {
                FtpWebRequest download = this.makeRequest(fileUrl, WebRequestMethods.Ftp.DownloadFile, login);
                using (Stream input = download.GetResponse().GetResponseStream())
                using (Stream output = File.Create(fileName))
                {
                    input.CopyTo(output);
                }
                numOfSiteFiles++;
                this.runningLabel.Text = "Downloaded " + numOfSiteFiles + " file(s)";
                this.Update();
            }
            catch (WebException e)
            {
                errors.addElement(fileUrl + ": " + e.Message);
            }
        }
    }

    private FtpWebRequest makeRequest(string url, string method, NetworkCredential login)
    {
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
        request.Method = method;
        request.Credentials = login;
        request.KeepAlive = false;
        return request;
    }

    //---------------------------------------------------------------------

    /// <summary>
    /// Writes the files of from into one zip in to, entries named relative to from: "name.zip"
    /// replaced on every run with overwrite on, else a new zip named with the run's time. Gives
    /// the zip's path, or "" when none was written.
    /// </summary>
    private string zipFolder(string from, string to, string name, bool overwrite, bool recursive)
    {
        backupList.removeAllElements();
        java.io.File source = new java.io.File(from);
        if (!source.isDirectory())
        {
            errors.addElement("Source folder not found: " + from);
            return "";
        }
        this.getFileList(source, recursive);

        string zipFile = Functions.addSlash(to, "\\") + name
                         + (overwrite ? "" : "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff")) + ".zip";
        string root = Functions.addSlash(source.getAbsolutePath(), "\\");
        this.progressBar.Maximum = backupList.size();
        this.progressBar.Value = 0;
        try
        {
            zw.makeZip(zipFile);
        }
        catch (Exception e)
        {
            errors.addElement(zipFile + ": " + e.Message);
            return "";
        }
        for (int i = 0; i < backupList.size(); i++)
        {
            string file = backupList.elementAt(i).ToString();
            this.runningLabel.Text = "Adding " + file.Substring(root.Length);
            try
            {
                zw.addFile(file, file.Substring(root.Length).Replace('\\', '/'));
            }
            catch (Exception e)
            {
                errors.addElement(file + ": " + e.Message);
            }
            this.progressBar.Value = i + 1;
            this.Update();
        }
        zw.close();
        return zipFile;
    }

    /// <summary>
    /// When logResults is on, adds one line to the log file: time, job name, then the zip written
    /// or the errors.
    /// </summary>
    private void logRun(string name, string written)
    {
        if (!logResults)
        {
            return;
        }
        string result = "wrote " + written;
        if (errors.size() > 0)
        {
            result = "errors:";
            for (int i = 0; i < errors.size(); i++)
            {
                result += " " + errors.elementAt(i);
            }
        }
        File.AppendAllText(programDirectory + Info.getLogFile(),
                           Functions.formatDate(java.lang.System.currentTimeMillis(), true) + "  " + name + "  " + result
                           + Environment.NewLine);
    }
}
