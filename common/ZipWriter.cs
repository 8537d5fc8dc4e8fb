using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Writes one zip file: makeZip creates it, addFile adds a file or folder under an entry name,
/// close finishes it.
/// </summary>
public class ZipWriter
{
    private ZipArchive zip;

    public void makeZip(String zipFile)
    {
        zip = new ZipArchive(new FileStream(zipFile, FileMode.Create), ZipArchiveMode.Create);
    }

    /// <summary>
    /// A folder becomes an entry ending in "/", so empty folders are kept.
    /// </summary>
    public void addFile(String fileName, String entryName)
    {
        if (Directory.Exists(fileName))
        {
            zip.CreateEntry(entryName + "/");
            return;
        }
        using (Stream input = File.OpenRead(fileName))
        using (Stream output = zip.CreateEntry(entryName).Open())
        {
            input.CopyTo(output);
        }
    }

    public void close()
    {
        zip.Dispose();
    }
}
