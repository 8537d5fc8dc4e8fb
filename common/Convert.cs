using System;
using java.util;

/// <summary>
/// Turns the text of the schedule file into values; a number that does not parse reads as 0.
/// </summary>
public class Convert
{
    public static int stringToInt(String text)
    {
        int value;
        return Int32.TryParse(text, out value) ? value : 0;
    }

    public static long stringToLong(String text)
    {
        long value;
        return Int64.TryParse(text, out value) ? value : 0;
    }

    public static bool stringToBoolean(String text)
    {
        return "true".Equals(text, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A null array, as java.io.File.list gives for a missing folder, makes an empty Vector.
    /// </summary>
    public static Vector stringArrayToVector(String[] array)
    {
        Vector vector = new Vector();
        for (int i = 0; array != null && i < array.Length; i++)
        {
            vector.addElement(array[i]);
        }
        return vector;
    }
}
