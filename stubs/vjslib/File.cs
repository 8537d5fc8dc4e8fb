// Stands in for the J# runtime (vjslib): java.io.File and the IO exceptions over System.IO.
using System.IO;

namespace java.io
{
    public class File
    {
        private readonly string path;

        public File(string path) { this.path = path; }

        public bool isDirectory() { return Directory.Exists(path); }
        public bool isFile() { return System.IO.File.Exists(path); }
        public string getAbsolutePath() { return Path.GetFullPath(path); }

        // Names of the folder's entries; null when this is not a folder, as in Java.
        public string[] list()
        {
            if (!isDirectory()) return null;
            string[] entries = Directory.GetFileSystemEntries(path);
            for (int i = 0; i < entries.Length; i++) entries[i] = Path.GetFileName(entries[i]);
            return entries;
        }

        public bool delete()
        {
            try
            {
                if (isDirectory()) Directory.Delete(path);
                else if (isFile()) System.IO.File.Delete(path);
                else return false;
                return true;
            }
            catch (System.IO.IOException) { return false; }
            catch (System.UnauthorizedAccessException) { return false; }
        }
    }

    public class IOException : System.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class InterruptedIOException : IOException
    {
        public InterruptedIOException(string message) : base(message) { }
    }
}
