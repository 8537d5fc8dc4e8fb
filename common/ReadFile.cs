using System;
using System.IO;
using java.util;

/// <summary>
/// Reads a text file into a Vector, one line an element.
/// </summary>
public class ReadFile
{
    /// <summary>
    /// A file that does not exist yet reads as no lines.
    /// </summary>
    public static Vector readFile(String fileName)
    {
        Vector lines = new Vector();
        if (File.Exists(fileName))
        {
            foreach (String line in File.ReadAllLines(fileName))
            {
                lines.addElement(line);
            }
        }
        return lines;
    }
}
