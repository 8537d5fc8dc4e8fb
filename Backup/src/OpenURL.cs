using System;
using System.Diagnostics;

public class OpenURL
{
    /// <summary>
    /// Opens the address with the system's browser.
    /// </summary>
    public static void openBrowser(String url)
    {
        Process.Start(url);
    }
}
