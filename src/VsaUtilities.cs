namespace Agilent.Interceptor.Tools.VsaScpiConfig
{
  using System;
  using System.Diagnostics;
  using System.IO;
  using Microsoft.Win32;

  public static class VsaUtilities
  {
    private const string INSTALLATION_KEY_NAME = @"SOFTWARE\Agilent\VSA\Installation";

    public struct VsaVersionInfo
    {
      public DirectoryInfo InstallPath;
      public Version BuildNumber;
      public string UserSettingsPath;
    }

    /// <summary>
    /// Each subkey of the installation key is one installed version. The highest BuildNumber whose
    /// InstallPath folder exists wins; with none, InstallPath stays null.
    /// </summary>
    public static VsaVersionInfo GetLatestInstalledVsaInfo()
    {
      var latest = new VsaVersionInfo();
      using (var installationKey = Registry.LocalMachine.OpenSubKey(INSTALLATION_KEY_NAME, false))
      {
        if (installationKey == null)
          return latest;
        foreach (var name in installationKey.GetSubKeyNames())
        {
          using (var versionKey = installationKey.OpenSubKey(name, false))
          {
            var installPath = versionKey.GetValue("InstallPath", "").ToString();
            Version buildNumber;
            if (!Version.TryParse(versionKey.GetValue("BuildNumber", "").ToString(), out buildNumber) || !Directory.Exists(installPath))
              continue;
            if (latest.BuildNumber == null || buildNumber > latest.BuildNumber)
            {
              latest.InstallPath = new DirectoryInfo(installPath);
              latest.BuildNumber = buildNumber;
            }
          }
        }
      }
      if (latest.InstallPath != null)
        latest.UserSettingsPath = GetUserSettingsPath(latest.InstallPath.FullName);
      return latest;
    }

    /// <summary>
    /// The user's settings folder for the install in vsaPath, named by the major.minor file version
    /// of its vector exe, such as Documents\Agilent\89600B VSA\13.0. It is created when missing.
    /// </summary>
    public static string GetUserSettingsPath(string vsaPath)
    {
      var vectorVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(vsaPath, "Agilent.SA.Vsa.Vector.exe"));
      var userSettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Agilent", "89600B VSA", vectorVersionInfo.FileMajorPart + "." + vectorVersionInfo.FileMinorPart);
      Directory.CreateDirectory(userSettingsPath);
      return userSettingsPath;
    }
  }
}
