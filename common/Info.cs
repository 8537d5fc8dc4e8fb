/*
 * Supplies fixed program identity strings through static getters. The file-name getters build on
 * getProgGroup and getProgName, so changing either renames the config, log, scheduler and program
 * files together.
 */
using System;


public class Info
{
  public static String getWebsite()
  {
    return "http://www.vendor.example";
  }

  public static String getSponsorWebsite()
  {
    return "http://www.amazon.com/exec/obidos/redirect?tag=AFFILIATE_TAG&path=subst/home/home.html";
  }

  public static String getProgVersion()
  {
    return "1.4.3";
  }

  public static String getBuildYear()
  {
    return "2004";
  }

  public static String getProgGroup()
  {
    return "Simpli-File";
  }

  public static String getProgName()
  {
    return "Backup";
  }

  public static String getProgID()
  {
    return "4";
  }

  public static String getHelpSite()
  {
    // Built from getWebsite, so the help page moves with any change to the site address.
    return getWebsite() + "/catalog/help.php";
  }

  public static String getConfigFile()
  {
    // One space joins group and name before the extension: group G and name N give "G N.conf".
    return getProgGroup() + " " + getProgName() + ".conf";
  }

  public static String getLogFile()
  {
    return getProgGroup() + " " + getProgName() + ".logs";
  }

  public static String getSchedulerFile()
  {
    return getProgGroup() + " " + getProgName() + ".scheduler";
  }

  public static String getProgramExe()
  {
    return  getProgGroup() + " " + getProgName() + ".exe";
  }

  public static String getSchedulerProgName()
  {
    return "Scheduler";
  }

  /// <summary>
  /// The name the Scheduler used for itself; the same as getSchedulerProgName.
  /// </summary>
  public static String getSchedulerName()
  {
    return getSchedulerProgName();
  }

  public static String getSchedulerExe()
  {
    // Built from getSchedulerProgName, so it stays in step with getSchedulerName.
    return getSchedulerProgName() + ".exe";
  }

  public static String getPrice()
  {
    return "$19.95";
  }

  public static int getExpDays()
  {
    // This is the only getter that returns an int rather than a string.
    return 60;
  }

}
