// Writes into Mono's registry the values that the stand-ins' installers and Windows would hold:
// the analysis application's install, the translator framework and its adaptor, a GPIB interface
// of the IO libraries, and the Run keys that Windows always has.
using System.IO;
using Microsoft.Win32;

class Register
{
  static void Main(string[] args)
  {
    var root = args[0];
    using (var installation = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Agilent\VSA\Installation\13.0"))
    {
      installation.SetValue("InstallPath", Path.Combine(root, "vsa"));
      installation.SetValue("BuildNumber", "13.0.123.0");
    }
    using (var translatorFramework = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Agilent\TranslatorFramework"))
    {
      translatorFramework.SetValue("InstallDir", Path.Combine(root, "translator"));
      translatorFramework.SetValue("IOAdaptor", "HostAdaptor.dll");
    }
    using (var gpibInterface = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Agilent\IO Libraries\CurrentVersion\INTF0"))
      gpibInterface.SetValue("Name", "gpib0");
    Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();
    Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();
  }
}
