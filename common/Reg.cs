using System;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// The product's entries in the current user's registry, under Software\group\name, and its entry
/// in the Run key.
/// </summary>
public class Reg
{
    private const String runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

    private static String getProductValue(String progName, String valueName)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + Info.getProgGroup() + @"\" + progName))
        {
            return key == null ? null : (String)key.GetValue(valueName);
        }
    }

    /// <summary>
    /// The folder recorded as "Path" for the product, else the running program's folder; it ends
    /// with a separator.
    /// </summary>
    public static String getProgDir(String progName)
    {
        String dir = getProductValue(progName, "Path");
        if (dir == null || dir.Length == 0)
        {
            dir = AppDomain.CurrentDomain.BaseDirectory;
        }
        return Functions.addSlash(dir, Path.DirectorySeparatorChar.ToString());
    }

    /// <summary>
    /// The licence check: registered only when the product's "Registered" value reads "true".
    /// </summary>
    public static bool getRegistered(String progName)
    {
        return "true".Equals(getProductValue(progName, "Registered"));
    }

    public static void setStartup(String name, String path)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(runKey))
        {
            key.SetValue(name, "\"" + path + "\" -startup");
        }
    }

    public static void removeStartup(String name)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(runKey, true))
        {
            if (key != null)
            {
                key.DeleteValue(name, false);
            }
        }
    }
}
