using System;
using java.util;

public class Functions
{
    /// <summary>
    /// A config line is "field=value"; getField gives what stands before the first "=".
    /// </summary>
    public static String getField(String line)
    {
        int i = line.IndexOf('=');
        return i < 0 ? line : line.Substring(0, i);
    }

    public static String getValue(String line)
    {
        int i = line.IndexOf('=');
        return i < 0 ? "" : line.Substring(i + 1);
    }

    /// <summary>
    /// Replaces the line of the field, or adds one; lines of other fields are kept.
    /// </summary>
    public static Vector setConfValue(Vector conf, String field, String value)
    {
        for (int i = 0; i < conf.size(); i++)
        {
            if (getField(conf.elementAt(i).ToString()).Equals(field))
            {
                conf.setElementAt(field + "=" + value, i);
                return conf;
            }
        }
        conf.addElement(field + "=" + value);
        return conf;
    }

    /// <summary>
    /// Every field ends with the delimiter: empty fields are kept, and what follows the last
    /// delimiter is dropped.
    /// </summary>
    public static Vector splitString(String text, String delimiter)
    {
        Vector fields = new Vector();
        int start = 0;
        int end;
        while ((end = text.IndexOf(delimiter, start)) >= 0)
        {
            fields.addElement(text.Substring(start, end - start));
            start = end + delimiter.Length;
        }
        return fields;
    }

    public static String addSlash(String path, String slash)
    {
        return path.EndsWith(slash) ? path : path + slash;
    }

    /// <summary>
    /// The path up to and with its last slash.
    /// </summary>
    public static String getPathOnly(String path, String slash)
    {
        return path.Substring(0, path.LastIndexOf(slash) + 1);
    }

    /// <summary>
    /// Milliseconds since 1970-01-01 UTC as a local date, with the time of day when withTime.
    /// </summary>
    public static String formatDate(long millis, bool withTime)
    {
        DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(millis).ToLocalTime();
        return date.ToString(withTime ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd");
    }
}
