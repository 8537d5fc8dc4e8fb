using System;
using System.IO;

/// <summary>
/// Writes one text file at a time: makePrinter opens it afresh, print and println write to it, close
/// ends it.
/// </summary>
public class PrintFile
{
    private static StreamWriter writer;

    public static void makePrinter(String fileName)
    {
        writer = new StreamWriter(fileName, false);
    }

    public static void print(String text)
    {
        writer.Write(text);
    }

    public static void println(String text)
    {
        writer.WriteLine(text);
    }

    public static void close()
    {
        writer.Close();
    }
}
