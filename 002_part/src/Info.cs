/// <summary>
/// Holds the fixed names; the config, log and schedule file names join group and name, e.g.
/// "Lorveto-File Backup.conf".
/// </summary>
public class Info
{
    public static string getProgGroup()
    {
        return "Lorveto-File";
    }

    public static string getProgName()
    {
        return "Backup";
    }

    public static string getSchedulerName()
    {
        return "Scheduler";
    }

    public static string getConfigFile()
    {
        return getProgGroup() + " " + getProgName() + ".conf";
    }

    public static string getLogFile()
    {
        return getProgGroup() + " " + getProgName() + ".logs";
    }

    public static string getSchedulerFile()
    {
        return getProgGroup() + " " + getProgName() + ".scheduler";
    }

}
