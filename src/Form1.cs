/*
 * Lets the user pick one SCPI listener channel and its settings, then saves them and restarts the
 * translator with that configuration. Form1_Load reads the command-line options and finds the
 * install described by _VsaVersion. It then collects the SCPI modules, reads the translator and
 * adaptor paths from the registry, fills cmbChannel and restores the last saved state from
 * ScpiConfig.xml. Each channel change shows only that channel's parameter boxes and rechecks
 * conflicts with _HostAdaptor and with the instrument's own ports, which turns btnOk (and, through
 * its handler, btnApply) on or off. OK and Apply go through CommitChanges, which writes the Run
 * registry value and the XML file, kills running translator processes and starts a new one.
 * ProcessCmdLineArgs reads _CommandLineArgs, so SetCommandLineArgs has to be called before the
 * form loads.
 */
namespace VsaScpiConfig
{
  #region Using Directives

  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Configuration;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Security.Permissions;
  using System.Text;
  using System.Windows.Forms;
  using System.Xml;
  using Microsoft.Win32;
  using System.Drawing;
  using System.Reflection;
  using System.Collections.Specialized;
  using Agilent.Interceptor.Framework;
  using System.Runtime.InteropServices;
  using Agilent.Interceptor.Tools.VsaScpiConfig;

  #endregion

  public partial class Form1 : Form
  {
    /// <summary>
    /// Window heights used by btnDetails_Click. Minimum and maximum height are both set to the same
    /// value, so the user can only change the width.
    /// </summary>
    private const int FORM_HEIGHT_COLLAPSED = 293;
    private const int FORM_HEIGHT_EXPANDED = 453;

    /// <summary>
    /// Run key path read from both HKLM and HKCU in Form1_Load. CommitChanges writes it only under
    /// HKCU and tries to remove the HKLM value.
    /// </summary>
    private const string _runKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
    /// <summary>
    /// Set only by ProcessCmdLineArgs when /vsaport is 60199. CheckForShimAppConflict shows its
    /// warning only when this flag is set, IsRunningOnXsa is true and LAN Socket is selected.
    /// </summary>
    private bool _LaunchedByShimApp = false;
    /// <summary>
    /// Holds the install path, build number and user settings path. Form1_Load fills it from
    /// /vsapath or else from GetLatestInstalledVsaInfo, and every later settings-file path is built
    /// from UserSettingsPath.
    /// </summary>
    private VsaUtilities.VsaVersionInfo _VsaVersion;
    /// <summary>
    /// Value name written under the Run key. Form1_Load reads it under this name and CommitChanges
    /// writes or deletes it under the same name.
    /// </summary>
    private const string SCPI_RUN_KEY_NAME = "Agilent VSA SCPI";
    private string[] _CommandLineArgs;
    /// <summary>
    /// First type in the adaptor assembly that implements IInstrumentConfig and has a parameterless
    /// constructor. When no adaptor file exists it stays null, and the conflict checks and the
    /// conflict dialog do nothing.
    /// </summary>
    private IInstrumentConfig _HostAdaptor;
    private int _HelpPid;
    /// <summary>
    /// Help viewer started by Form1_HelpRequested. While it is still running, further help requests
    /// bring its window forward instead of starting a new one.
    /// </summary>
    private Process _ExistingScpiHelpProc = null;
    /// <summary>
    /// Index 0 is always the default module added first by UpdateScpiModuleInfos. Form1_Load reads
    /// [0] directly, and WriteConfigFile treats index 0 differently from all other modules.
    /// </summary>
    private List<ScpiModuleInfo> _scpiModuleInfos = new List<ScpiModuleInfo>();
    /// <summary>
    /// Ports reported by FindXsaPortsInUse, computed once at load. ValidatePort rejects any port
    /// text that exactly equals one of these strings.
    /// </summary>
    private List<string> _instrumentPortsInUse = new List<string>();
    private string _CmdLineVsaPath = "";
    /// <summary>
    /// Passed to the translator as the vsaport property. It can be overridden by /vsaport and is
    /// reset by CheckForShimAppConflict.
    /// </summary>
    private string _CmdLineVsaPort = "60189";
    /// <summary>
    /// Pairs a parameter control with the lowercased channel name that shows it. The string must
    /// equal the lowercased combo item produced by GetChannelFullName, or
    /// ShowParamsForSelectedChannel never makes that control visible.
    /// </summary>
    List<Tuple<Control, string>> _ChannelParams = new List<Tuple<Control, string>>();

    /// <summary>
    /// Used with ShowWindow in Form1_HelpRequested to restore an already-running help window and
    /// bring it to the front.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    private static extern int SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "ShowWindow")]
    private static extern int ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);

    /// <summary>
    /// Win32 ShowWindow command values. Only ShowNormal is used in this class.
    /// </summary>
    private enum WindowShowStyle : uint
    {
      Hide = 0,
      ShowNormal = 1,
      ShowMinimized = 2,
      ShowMaximized = 3,
      /// <summary>
      /// Deliberately shares value 3 with ShowMaximized, as the Win32 constants do.
      /// </summary>
      Maximize = 3,
      ShowNormalNoActivate = 4,
      Show = 5,
      Minimize = 6,
      ShowMinNoActivate = 7,
      ShowNoActivate = 8,
      Restore = 9,
      ShowDefault = 10,
      ForceMinimized = 11
    }

    public Form1()
    {
      InitializeComponent();
      // Keeps Apply in step with OK. Every path that disables OK, whether a port error or a
      // conflict, therefore disables Apply as well.
      btnOk.EnabledChanged += (sender, e) => btnApply.Enabled = btnOk.Enabled;
    }

    /// <summary>
    /// Load order matters. Command-line values must be known before _VsaVersion is resolved, module
    /// and file paths come from _VsaVersion, and LoadState needs cmbChannel already filled so it
    /// can select an entry by name.
    /// </summary>
    private void Form1_Load(object sender, EventArgs e)
    {
      try
      {
        // Runs the details toggle once at load, so the height limits in btnDetails_Click are
        // applied from the start.
        btnDetails.PerformClick();

        // Fills _CmdLineVsaPath and _CmdLineVsaPort, which the rest of this method reads.
        ProcessCmdLineArgs();

        // Read once here. Later edits to the port boxes are checked against this list by
        // ValidatePort.
        _instrumentPortsInUse = FindXsaPortsInUse();

        // Initialize the Selected VSA Path
        if (!string.IsNullOrEmpty(_CmdLineVsaPath))
        {
          // A /vsapath folder is used only if it contains the vector executable. Otherwise
          // InstallPath stays null and the registry lookup below takes over.
          var vsaVectorPath = Path.Combine(_CmdLineVsaPath, "Agilent.SA.Vsa.Vector.exe");
          if (File.Exists(vsaVectorPath))
          {
            _VsaVersion.InstallPath = new DirectoryInfo(_CmdLineVsaPath);
            var vsaVectorVersionInfo = FileVersionInfo.GetVersionInfo(vsaVectorPath);
            // The file's FileVersion string is parsed by Version. If the text is not in
            // dotted-number form, Version throws and the outer catch ends the load.
            _VsaVersion.BuildNumber = new Version(vsaVectorVersionInfo.FileVersion);
            _VsaVersion.UserSettingsPath = VsaUtilities.GetUserSettingsPath(_CmdLineVsaPath);
          }
        }
        // No usable /vsapath, so fall back to the highest installed build found by VsaUtilities.
        if (_VsaVersion.InstallPath == null)
        {
          _VsaVersion = VsaUtilities.GetLatestInstalledVsaInfo();
        }
        // Neither source produced an install path, so nothing below could build its paths. The
        // form closes after the message.
        if (_VsaVersion.InstallPath == null)
        {
          MessageBox.Show("Unable to determine installed version of VSA from the registry (HKLM\\SOFTWARE\\Agilent\\VSA\\Installation).  Restart this tool using the command line option to specify the vsa path.  For example: " + Environment.NewLine + Environment.NewLine + "VsaScpiConfig.exe /vsapath:\"C:\\Program Files (x86)\\Agilent\\89600B VSA 13.0\\89601B VSA\"");
          this.Close();
          return;
        }

        cmbVsaVersion.Text = _VsaVersion.BuildNumber.ToString();
        txtVsaRemotePort.Text = _CmdLineVsaPort;
        // Registered before the SCPI modules are inspected, so any reflection-only load they
        // trigger can look for dependencies next to the requesting assembly.
        System.AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += new ResolveEventHandler(CurrentDomain_ReflectionOnlyAssemblyResolve);

        // Fills _scpiModuleInfos, which always holds the default module at index 0, so reading [0]
        // on the next line is always in range.
        UpdateScpiModuleInfos(Path.Combine(_VsaVersion.InstallPath.FullName, "Extensions"));
        txtVsaScpiPath.Text = _scpiModuleInfos[0].FullPath;

        // Read the default VSA config file
        txtScpiConfigPath.Text = Path.Combine(_VsaVersion.UserSettingsPath, "ScpiConfig.xml");

        // Must run before GetSupportedChannels, because it fills txtIoAdaptorPath, which decides
        // whether the adaptor assembly is loaded.
        UpdateFileVersionInfo();

        if (!string.IsNullOrEmpty(txtIoAdaptorPath.Text))
        {
          GetSupportedChannels(txtIoAdaptorPath.Text);
        }
        else
        {
          // An empty path makes GetSupportedChannels use its fixed channel list without loading an
          // adaptor.
          GetSupportedChannels("");
        }

        // Selecting the saved channel here raises cmbChannel_SelectedIndexChanged. That updates
        // the visible parameters, the address text and the conflict state.
        LoadState(Path.Combine(_VsaVersion.UserSettingsPath, "ScpiConfig.xml"));

        //-------------------------------
        // -- Update UI Controls
        //-------------------------------

        //-------------------------------
        // Launch On Startup 
        RegistryKey objHKLM = Registry.LocalMachine.OpenSubKey(_runKeyName, false);
        // GetValue defaults to an empty string, so a missing key or a missing value both count as
        // not launching on startup.
        bool hklm = (objHKLM != null && objHKLM.GetValue(SCPI_RUN_KEY_NAME, "").ToString() != "");
        RegistryKey objHKCU = Registry.CurrentUser.OpenSubKey(_runKeyName, false);
        bool hkcu = (objHKCU != null && objHKCU.GetValue(SCPI_RUN_KEY_NAME, "").ToString() != "");
        objHKLM?.Close();
        objHKCU?.Close();
        bool launchOnStartup = hklm || hkcu;   // Launch on startup if it's in either HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER registry keys.
        chkEnableOnStartup.Checked = launchOnStartup;

      }
      catch (Exception ex)
      {
        // Any exception here skips every remaining step of the load, but the form stays open.
        MessageBox.Show("Error loading VSA SCPI Config utility: " + Environment.NewLine + Environment.NewLine + ex.Message);
      }
    }

    /// <summary>
    /// Resolves references for reflection-only loads. It looks for "&lt;name&gt;.dll" in this
    /// order: the requester's parent\Interfaces folder, the requester's own folder, its parent
    /// folder, the parent's ReflectionReferences folder. As a last step it tries ReflectionOnlyLoad
    /// with the full name. It returns null when there is no requesting assembly or when every step
    /// fails.
    /// </summary>
    private Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
    {
      Assembly result = null;
      try
      {
        string requestingDir = "";
        string requestingPath = "";
        if (args.RequestingAssembly != null)
        {
          requestingPath = args.RequestingAssembly.Location;
        }
        else
        {
          // Without a requesting assembly there is no folder to search from, so the runtime's own
          // failure stands.
          return null;
        }
        requestingDir = System.IO.Path.GetDirectoryName(requestingPath);

        Trace.WriteLine("Initial failure in assembly resolve: " + args.Name + " - requestor: " + args.RequestingAssembly + " - Search: " + requestingDir);

        string refName = args.Name.Split(new char[] { ',' })[0];

        // The ".." part is not normalized. File.Exists and ReflectionOnlyLoadFrom resolve it
        // against the requester's folder.
        string reflInterfaces = Path.Combine(string.Format(@"{0}\..\Interfaces\", requestingDir), (refName + ".dll"));
        Trace.WriteLine("Interfaces: " + reflInterfaces + " - " + refName);
        if (System.IO.File.Exists(reflInterfaces))
        {
          Trace.WriteLine("Reference found in requestor assembly's parent\\Interfaces folder: " + reflInterfaces);
          result = Assembly.ReflectionOnlyLoadFrom(reflInterfaces);
          return result;
        }

        string reflFolder = Path.Combine(requestingDir, refName + ".dll");
        if (System.IO.File.Exists(reflFolder))
        {
          Trace.WriteLine("Reference found in requestor assembly's folder: " + reflFolder);
          result = Assembly.ReflectionOnlyLoadFrom(reflFolder);
          return result;
        }

        string reflParent = Path.Combine(new DirectoryInfo(requestingDir).Parent.FullName, refName + ".dll");
        if (System.IO.File.Exists(reflParent))
        {
          Trace.WriteLine("Reference found in requestor assembly's parent folder: " + reflParent);
          result = Assembly.ReflectionOnlyLoadFrom(reflParent);
          return result;
        }
        string reflRefs = Path.Combine(requestingDir + string.Format(@"\..\ReflectionReferences\"), (refName + ".dll"));
        Trace.WriteLine("ReflectionReferences: " + reflRefs + " - " + refName);
        if (System.IO.File.Exists(reflRefs))
        {
          Trace.WriteLine("Reference found in requestor assembly's parent\\ReflectionReferences folder: " + reflRefs);
          result = Assembly.ReflectionOnlyLoadFrom(reflRefs);
          return result;
        }

        // Reached only after all four folders miss. Falls back to the normal reflection-only probe
        // using the full display name.
        Trace.WriteLine("Reference not found in requestor assembly's folder, parent folder, parent\\Interfaces, or parent\\ReflectionReferences folder: " + reflFolder + " (Search Failed)");
        if (result == null)
        {
          // We didn't find it, try loading it normally
          result = Assembly.ReflectionOnlyLoad(args.Name);
        }
      }
      catch (Exception e)
      {
        // Failures are only traced. Null is returned so the runtime raises its usual load error.
        Trace.WriteLine("Terminal failure in assembly resolve: " + args.Name + ". " + e.Message + Environment.NewLine + "  " + args.RequestingAssembly + " " + sender.ToString());
      }
      return result;
    }

    /// <summary>
    /// Finds every file ending in ".Scpi.dll" (case-insensitive) under the subfolders of the given
    /// root. It rebuilds _scpiModuleInfos with the default module first, followed by each module
    /// that reports a class name.
    /// </summary>
    private void UpdateScpiModuleInfos(string rootDirectory)
    {
      StringCollection scpiFiles = new StringCollection();

      StringCollection extensionDirectories = GetExtensionDirectories(rootDirectory);
      foreach (var extensionDirectory in extensionDirectories)
      {
        foreach (var file in Directory.GetFiles(extensionDirectory))
        {
          if (file.EndsWith(".Scpi.dll", StringComparison.OrdinalIgnoreCase))
          {
            scpiFiles.Add(file);
          }
        }
      }

      // Cleared so that calling this again does not duplicate entries.
      _scpiModuleInfos.Clear();

      // add the default VSA SCPI module
      _scpiModuleInfos.Add(new ScpiModuleInfo(Path.Combine(_VsaVersion.InstallPath.FullName, @"scpi\Agilent.SA.Vsa.Scpi.dll")));
      // add the rest
      foreach (var dllFile in scpiFiles)
      {
        try
        {
          // A file whose inspection throws is reported and skipped, and the loop goes on to the
          // next file. A file with a blank FullClassName is skipped silently.
          var scpiModuleInfo = new ScpiModuleInfo(dllFile);
          if (!string.IsNullOrWhiteSpace(scpiModuleInfo.FullClassName))
          {
            _scpiModuleInfos.Add(scpiModuleInfo);
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show("Error occured while determining SCPI module information for " + dllFile + ".\n\n" + ex.Message);
        }
      }
    }

    /// <summary>
    /// Accepts several roots separated by ';' and skips roots that do not exist. Only subfolders
    /// are returned, never the root itself, so files lying directly in a root are not scanned by
    /// UpdateScpiModuleInfos.
    /// </summary>
    public static StringCollection GetExtensionDirectories(string rootDirectoryToProbe)
    {
      StringCollection extensionDirectories = new StringCollection();
      StringCollection possibleRootDirectories = new StringCollection();
      if (string.IsNullOrWhiteSpace(rootDirectoryToProbe))
        return extensionDirectories;
      possibleRootDirectories.AddRange(rootDirectoryToProbe.Split(new char[] { ';' }));
      foreach (string str in possibleRootDirectories)
      {
        if (Directory.Exists(str))
          GetExtentionRecursiveDirectories(str, extensionDirectories);
      }
      return extensionDirectories;
    }

    /// <summary>
    /// Adds every child folder of the given directory, then recurses into each one. A folder whose
    /// full path ends in x86 or x64 (any case) is dropped together with everything below it.
    /// </summary>
    private static void GetExtentionRecursiveDirectories(string directory, StringCollection directories)
    {
      string[] subDirectories = Directory.GetDirectories(directory);
      List<string> filteredDirectories = new List<string>();
      if (subDirectories != null && subDirectories.Length != 0)
        filteredDirectories.AddRange(subDirectories);
      filteredDirectories.RemoveAll(dir => dir.EndsWith("x86", StringComparison.OrdinalIgnoreCase));
      filteredDirectories.RemoveAll(dir => dir.EndsWith("x64", StringComparison.OrdinalIgnoreCase));
      subDirectories = filteredDirectories.ToArray();
      if (subDirectories == null || subDirectories.Length == 0)
        return;
      directories.AddRange(subDirectories);
      for (int index = 0; index < subDirectories.Length; ++index)
        GetExtentionRecursiveDirectories(subDirectories[index], directories);
    }

    private List<string> InstrumentPortsInUse
    {
      get
      {
        return this._instrumentPortsInUse;
      }
    }

    /// <summary>
    /// Returns the instrument's own SCPI socket and telnet ports, as strings. It does so only on an
    /// instrument per IsRunningOnXsa, and only when its SCPI registry key has a GpibAddress value.
    /// A missing SocketPort value counts as 5025 and a missing TelnetPort as 0. A port whose
    /// Disable flag reads "1" is left out.
    /// </summary>
    private List<string> FindXsaPortsInUse()
    {
      List<string> results = new List<string>();
      try
      {
        if (IsRunningOnXsa())
        {
          var scpiKey = Registry.LocalMachine.OpenSubKey(@"Software\Agilent\SA\Scpi");
          if (scpiKey != null)
          {
            if (scpiKey.GetValue("GpibAddress", null) != null)
            {
              object socketPort = scpiKey.GetValue("SocketPort", 5025);
              object disableSocketPort = scpiKey.GetValue("DisableSocket", 0);
              object telnetPort = scpiKey.GetValue("TelnetPort", 0);
              object disableTelnetPort = scpiKey.GetValue("DisableTelnet", 0);

              if (socketPort != null && disableSocketPort.ToString() != "1")
                results.Add(socketPort.ToString());
              if (telnetPort != null && disableTelnetPort.ToString() != "1")
                results.Add(telnetPort.ToString());
            }
          }

        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error occured while determining X Series Analyzer ports that are in use: " + ex.Message);
      }
      return results;
    }

    /// <summary>
    /// On a 64-bit OS the x86 Program Files path, with "(x86)" removed and trimmed, gives the
    /// native Program Files folder. Both the instrument executable and the fixed alignment data
    /// folder must exist for this to return true.
    /// </summary>
    private bool IsRunningOnXsa()
    {
      var programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
      if (Environment.Is64BitOperatingSystem)
        programFilesPath = programFilesPath.Replace("(x86)", "").Trim();
      return (File.Exists(Path.Combine(programFilesPath, "Agilent", "SignalAnalysis", "Infrastructure", "Agilent.SA.xSA.exe"))
        && Directory.Exists("E:\\AlignDataStorage"));
    }

    /// <summary>
    /// The conflict applies only to LAN Socket. The port is reset so that the translator command
    /// line built later uses the default vsaport, not the one passed on the command line.
    /// </summary>
    private void CheckForShimAppConflict()
    {
      try
      {
        if (GetChannelEnumType(cmbChannel.SelectedItem.ToString()) != ListenerType.LanSocket)
          return;
        if (IsRunningOnXsa() && _LaunchedByShimApp)
        {
          DisplayShimWarning(true);
          _CmdLineVsaPort = "60189";
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error occured while detecting whether instance was launched by X Series Analyzer: " + ex.Message);
      }
    }

    /// <summary>
    /// The message text is always set. Only visibility follows the argument, and
    /// cmbChannel_SelectedIndexChanged hides the warning before checking again.
    /// </summary>
    private void DisplayShimWarning(bool displayWarning)
    {
      txtWarningMessage.Visible = displayWarning;
      lblWarningIcon.Visible = displayWarning;
      txtWarningMessage.Text = "Note: The SCPI interface cannot control this VSA instance because it was started by the X-Series Signal Analyzer." + Environment.NewLine + Environment.NewLine+ "Refer to the SCPI example programs in the VSA program directory for information on connecting to VSA remotely.";
    }

    /// <summary>
    /// Must be called before the form loads, because ProcessCmdLineArgs reads this array.
    /// </summary>
    public void SetCommandLineArgs(string[] args)
    {
      _CommandLineArgs = args;
    }

    /// <summary>
    /// Handles "/?", "/vsapath:&lt;dir&gt;" and "/vsaport:&lt;port&gt;". Each argument is
    /// lowercased before matching, so the stored path and port are lowercase. A later argument of
    /// the same kind overrides an earlier one.
    /// </summary>
    private void ProcessCmdLineArgs()
    {
      if (_CommandLineArgs.Contains("/?"))
      {
        MessageBox.Show("This tool is used to configure the Keysight Translator Framework to enable a SCPI interface for the Keysight VSA software." + Environment.NewLine + Environment.NewLine +
          "  /vsapath:<VsaApplicationPath>" + Environment.NewLine +
          "  /vsaport:<VsaApplicationPort>" + Environment.NewLine + Environment.NewLine +
          "Default port is 60189." + Environment.NewLine + 
          "If no vsapath is specified, the registry will be scanned for the path corresponding to the highest installed build number.");
        Application.Exit();
      }
      foreach (var arg in _CommandLineArgs)
      {
        var argLower = arg.ToLower();
        if (argLower.StartsWith("/vsapath:"))
        {
          // For example, "/VSAPath:D:\X" becomes "d:\x". Replace removes every occurrence of the
          // prefix, not just the leading one.
          _CmdLineVsaPath = argLower.Replace("/vsapath:", "");
          if (!Directory.Exists(_CmdLineVsaPath))
          {
            _CmdLineVsaPath = "";
            MessageBox.Show("The /vsapath command argument specified a path that does not exist: " + argLower);
          }
        }
        else if (argLower.StartsWith("/vsaport:"))
        {
          _CmdLineVsaPort = argLower.Replace("/vsaport:", "");
          // This exact port value marks the instance as started by the instrument.
          // CheckForShimAppConflict acts on that flag.
          if (_CmdLineVsaPort == "60199")
          {
            _LaunchedByShimApp = true;
          }
        }
      }
    }

    /// <summary>
    /// Fills the adaptor and translator path boxes, their version boxes and their tooltips. The two
    /// parts run in separate try blocks, so a failure in one still lets the other fill its boxes.
    /// </summary>
    private void UpdateFileVersionInfo()
    {
      string installDir;

      try
      {
        // Update Host Instrument Adaptor 
        string ioAdaptorFilename = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Agilent\TranslatorFramework", "IOAdaptor", "").ToString();
        // Registry.GetValue returns null when the key is missing. ToString then throws and the
        // catch shows "File Not Found".
        installDir = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Agilent\TranslatorFramework", "InstallDir", "").ToString();
        string ioAdaptorPath = "";
        if (!string.IsNullOrEmpty(ioAdaptorFilename))
        {
          // The adaptor file is expected in the IOAdaptors subfolder of the framework install
          // folder. With no file name, the path box stays empty, which later makes
          // GetSupportedChannels skip the adaptor.
          ioAdaptorPath = Path.Combine(installDir, "IOAdaptors", ioAdaptorFilename);
        }
        txtIoAdaptorPath.Text = ioAdaptorPath;
        if (File.Exists(ioAdaptorPath))
        {
          var ioAdaptorVersionInfo = FileVersionInfo.GetVersionInfo(ioAdaptorPath);
          toolTip1.SetToolTip(txtIoAdaptorPath, ioAdaptorVersionInfo.ToString());
          txtIoAdaptorVersion.Text = FileVersionInfo.GetVersionInfo(ioAdaptorPath).ProductVersion;
        }
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.Message);
        txtIoAdaptorPath.Text = "File Not Found";
      }

      try
      {
        // Update Translator and LAN Session Manager
        installDir = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Agilent\TranslatorFramework", "InstallDir", "").ToString();

        // if the registry path isn't found 
        if (string.IsNullOrEmpty(installDir))
        {
          // When InstallDir is empty, fall back to the default install folder for the OS bitness.
          // A missing folder only shows a message; the path box below is still filled.
          if (Environment.Is64BitOperatingSystem)
          {
            installDir = Path.Combine(@"C:\Program Files (x86)\Agilent\TranslatorFramework");
          }
          else
          {
            installDir = Path.Combine(@"C:\Program Files\Agilent\TranslatorFramework");
          }
          if (!Directory.Exists(installDir))
          {
            MessageBox.Show("Keysight Translator Framework path not specified in HKEY_LOCAL_MACHINE\\SOFTWARE\\Agilent\\TranslatorFramework\\InstallDir." + Environment.NewLine + Environment.NewLine +  "And not installed in default location: " + Environment.NewLine + installDir + Environment.NewLine + Environment.NewLine + "Reinstall the Keysight Translator Framework.","VSA SCPI Config.exe");
          }
        }
        
        // installDir now holds the executable path. GetTranslatorExePath reads it back from
        // txtTranslatorPath.
        installDir = Path.Combine(installDir, "Agilent.Translator.exe");
        txtTranslatorPath.Text = installDir;
        if (File.Exists(installDir))
        {
          var translatorVersionInfo = FileVersionInfo.GetVersionInfo(installDir);
          toolTip1.SetToolTip(txtTranslatorPath, translatorVersionInfo.ToString());
          txtTranslatorVersion.Text = FileVersionInfo.GetVersionInfo(installDir).ProductVersion;
        }
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.Message);
        txtTranslatorPath.Text = "File Not Found";
      }
    }

    /// <summary>
    /// Maps the channel display text to ListenerType. Any text not listed, including null-like or
    /// unknown strings, maps to None, the same as a disabled channel.
    /// </summary>
    private ListenerType GetChannelEnumType(string channelType)
    {
      ListenerType result = ListenerType.None;

      switch (channelType)
      {
        case "GPIB":
          result = ListenerType.Gpib;
          break;
        case "LAN VXI-11":
          result = ListenerType.Lan;
          break;
        case "Disabled":
        case "(Disabled)":
          result = ListenerType.None;
          break;
        case "LAN Socket":
          result = ListenerType.LanSocket;
          break;
        case "LAN Telnet":
          result = ListenerType.LanTelnet;
          break;
        case "USB":
          result = ListenerType.Usb;
          break;
        default:
          break;
      }
      return result;
    }

    /// <summary>
    /// Builds the cmbChannel items and prepares the parameter controls. Without an adaptor file it
    /// offers a fixed set of channels. Otherwise it uses the first IInstrumentConfig type it can
    /// create, with LAN VXI-11 removed. The disabled entry is always inserted first, so index 0
    /// means disabled for LoadState.
    /// </summary>
    private void GetSupportedChannels(string ioAdaptorPath)
    {
      List<ListenerType> supportedChannels = new List<ListenerType>();

      if (string.IsNullOrEmpty(ioAdaptorPath) || !File.Exists(ioAdaptorPath))
      {
        supportedChannels.Add(ListenerType.Gpib);
        supportedChannels.Add(ListenerType.Lan);
        supportedChannels.Add(ListenerType.LanSocket);
        supportedChannels.Add(ListenerType.LanTelnet);
      }
      else
      {
        // Loaded into the running process, not reflection-only, because an instance is created
        // from it. A type load failure in GetTypes propagates to Form1_Load's catch.
        Assembly adaptorAssembly = Assembly.LoadFrom(ioAdaptorPath);
        Type[] types = adaptorAssembly.GetTypes();
        foreach (Type type in types)
        {
          // Skips types that cannot be created with a parameterless constructor, such as abstract,
          // open generic, or lacking a public parameterless constructor.
          if (!typeof(IInstrumentConfig).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters || type.GetConstructor(Type.EmptyTypes) == null)
            continue;
          _HostAdaptor = (IInstrumentConfig)adaptorAssembly.CreateInstance(type.FullName);
          if (_HostAdaptor!=null)
          {
            supportedChannels = _HostAdaptor.GetSupportedListeners();
            supportedChannels.Remove(ListenerType.Lan);
            break;
          }
        }
      }

      // Placed at index 0 so "select index 0" always means the disabled entry.
      supportedChannels.Insert(0, ListenerType.None);

      foreach (var channel in supportedChannels)
      {
        // AppSettings.Get returns null for a missing key, so a channel is hidden only when its
        // setting is explicitly "0".
        if (channel == ListenerType.Lan && ConfigurationManager.AppSettings.Get("LAN") == "0")
          continue;
        if (channel == ListenerType.LanSocket && ConfigurationManager.AppSettings.Get("SOCKET") == "0")
          continue;
        if (channel == ListenerType.LanTelnet && ConfigurationManager.AppSettings.Get("TELNET") == "0")
          continue;
        if (channel == ListenerType.Usb && ConfigurationManager.AppSettings.Get("USB") == "0")
          continue;
        if (channel == ListenerType.Gpib && ConfigurationManager.AppSettings.Get("GPIB") == "0")
          continue;

        // If GPIB is found in SupportedChannels list, but there is no GPIB interface installed, 
        // Then remove the GPIB entry from the list of channels.
        if (channel == ListenerType.Gpib && !IsGpibInterfaceInstalled())
          continue;

        cmbChannel.Items.Add(ListenerConfig.GetChannelFullName(channel));
      }

      // hide sub-options
      txtPortSocket.Visible = false;
      // All sub-option controls share the board-id row. Only the selected channel's set is made
      // visible by ShowParamsForSelectedChannel, so they never overlap on screen.
      txtPortSocket.Top = txtBoardId.Top;
      lblPortSocket.Visible = false;
      lblPortSocket.Top = txtBoardId.Top;
      txtPortTelnet.Visible = false;
      txtPortTelnet.Top = txtBoardId.Top;
      lblPortTelnet.Visible = false;
      lblPortTelnet.Top = txtBoardId.Top;
      txtUsbName.Visible = false;
      txtUsbName.Top = txtBoardId.Top;
      lblUsbName.Visible = false;
      lblUsbName.Top = txtBoardId.Top;

      // The strings here are compared with the lowercased combo text of the selected channel.
      _ChannelParams.Add(Tuple.Create<Control, string>(txtPrimaryAddress, "gpib"));
      _ChannelParams.Add(Tuple.Create<Control, string>(lblPrimaryAddress, "gpib"));
      _ChannelParams.Add(Tuple.Create<Control, string>(txtBoardId, "gpib"));
      _ChannelParams.Add(Tuple.Create<Control, string>(lblBoardId, "gpib"));
      _ChannelParams.Add(Tuple.Create<Control, string>(txtPortSocket, "lan socket"));
      _ChannelParams.Add(Tuple.Create<Control, string>(lblPortSocket, "lan socket"));
      _ChannelParams.Add(Tuple.Create<Control, string>(txtPortTelnet, "lan telnet"));
      _ChannelParams.Add(Tuple.Create<Control, string>(lblPortTelnet, "lan telnet"));
      _ChannelParams.Add(Tuple.Create<Control, string>(txtUsbName, "usb"));
      _ChannelParams.Add(Tuple.Create<Control, string>(lblUsbName, "usb"));
    }

    /// <summary>
    /// Looks for a subkey whose name starts with "INTF" and whose Name value starts with "gpib"
    /// (case-sensitive). A missing Name value reads as "null" and does not match. Errors are shown
    /// and treated as no interface.
    /// </summary>
    private bool IsGpibInterfaceInstalled()
    {
      bool returnValue = false;
      try
      {
        using (var subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Agilent\IO Libraries\CurrentVersion", false))
        {
          if (subKey == null)
            return false;
          foreach (var name in subKey.GetSubKeyNames())
          {
            if (name.StartsWith("INTF"))
            {
              using (var interfaceKey = subKey.OpenSubKey(name))
              if (interfaceKey.GetValue("Name", "null").ToString().StartsWith("gpib"))
              {
                returnValue = true;
                break;
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error occured while searching for GPIB interface:" + Environment.NewLine + ex.Message);
      }
      return returnValue;
    }

    private void LoadDefaults()
    {
      if (IsRunningOnXsa())
        txtPortSocket.Text = "5024";
      else
        txtPortSocket.Text = "5025";
    }

    /// <summary>
    /// Restores the controls from a saved ScpiConfig.xml. The channel is the first Listener whose
    /// enabled attribute contains "true", and each listener's text fills its parameter boxes. Any
    /// failure, including a missing file, falls back to the disabled channel and leaves the other
    /// boxes at their designer values.
    /// </summary>
    private void LoadState(string translatorStateFilePath)
    {
      try
      {
        var xmlDoc = new XmlDocument();
        // With no resolver, external entities and DTDs referenced by the file are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(translatorStateFilePath);
        var activeChannelNode = xmlDoc.SelectSingleNode("//Listener[contains(@enabled,'true')]");
        // Set first, so a listener title not matched below leaves the channel disabled.
        cmbChannel.SelectedIndex = 0;   // disabled
        if (activeChannelNode != null)
        {
          switch (activeChannelNode.Attributes["title"].Value.ToLower())
          {
            case "lan":
              cmbChannel.SelectedItem = ListenerConfig.GetChannelFullName(ListenerType.Lan);
              break;
            case "gpib":
              cmbChannel.SelectedItem = ListenerConfig.GetChannelFullName(ListenerType.Gpib);
              break;
            case "socket":
              cmbChannel.SelectedItem = ListenerConfig.GetChannelFullName(ListenerType.LanSocket);
              break;
            case "telnet":
              cmbChannel.SelectedItem = ListenerConfig.GetChannelFullName(ListenerType.LanTelnet);
              break;
            case "usb":
              cmbChannel.SelectedItem = ListenerConfig.GetChannelFullName(ListenerType.Usb);
              break;
            default:
              break;
          }
        }
        else
        {
          cmbChannel.SelectedIndex = 0;
        }

        var listenerNodes = xmlDoc.SelectNodes("//Listener");
        if (listenerNodes != null)
        {
          foreach (XmlNode listenerNode in listenerNodes)
          {
            switch (listenerNode.Attributes["title"].Value.ToLower())
            {
              case "gpib":
                // Text is "board,primary", the same form WriteConfigFile writes. For example,
                // "0,18" gives board 0 and primary 18. Text without a comma throws, the catch
                // resets the channel, and later listeners are not read.
                var parts = listenerNode.InnerText.Split(new char[] { ',' });
                txtBoardId.Text = parts[0];
                txtPrimaryAddress.Text = parts[1];
                break;
              case "socket":
                txtPortSocket.Text = listenerNode.InnerText;
                break;
              case "telnet":
                txtPortTelnet.Text = listenerNode.InnerText;
                break;
              case "usb":
                txtUsbName.Text = listenerNode.InnerText;
                break;
              case "lan":
                break;
              default:
                break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Failed to load current SCPI config state from: " + translatorStateFilePath + Environment.NewLine + ex.Message);
        cmbChannel.SelectedIndex = 0;
      }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Shows or hides grpDetails and pins the form height to match. With Ctrl held, it also copies
    /// the full translator command line to the clipboard.
    /// </summary>
    private void btnDetails_Click(object sender, EventArgs e)
    {
      // Check if we should log the equivalent command line to the clipboard
      if ((ModifierKeys & Keys.Control) != 0)
        Clipboard.SetText(this.GetTranslatorFullCommandLine());

      // Toggle grpDetails
      grpDetails.Visible = !grpDetails.Visible;
      if (grpDetails.Visible)
      {
        // Expand
        MinimumSize = new System.Drawing.Size(535, FORM_HEIGHT_EXPANDED);
        // Width may grow up to 2048 while the height stays fixed.
        MaximumSize = new System.Drawing.Size(2048, FORM_HEIGHT_EXPANDED);
        Height = FORM_HEIGHT_EXPANDED;
        btnDetails.Text = "Details <<";
      }
      else
      {
        // Collapse
        MinimumSize = new System.Drawing.Size(535, FORM_HEIGHT_COLLAPSED);
        MaximumSize = new System.Drawing.Size(2048, FORM_HEIGHT_COLLAPSED);
        Height = FORM_HEIGHT_COLLAPSED;
        btnDetails.Text = "Details >>";
      }
    }

    /// <summary>
    /// Apply keeps the form open whether or not CommitChanges succeeds.
    /// </summary>
    private void btnApply_Click(object sender, EventArgs e)
    {
      //-----------------------------------------------
      // ---- Update user's settings file ----
      //-----------------------------------------------

      CommitChanges();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      // The form closes only when validation and the file write succeed.
      if (CommitChanges())
        Close();
    }

    private string GetTranslatorExePath()
    {
      return txtTranslatorPath.Text;
    }

    private string GetTranslatorCommandLineArgs()
    {
      // Points the translator at the user's ScpiConfig.xml and passes the port as a property.
      // Quotes and backslashes are removed from the port so it cannot break the quoted argument.
      // For example, port 60189 gives /properties:"vsaport=60189".
      return " /r /log:0 /window:MIN /load:\"" + Path.Combine(_VsaVersion.UserSettingsPath, "ScpiConfig.xml") + "\" /properties:\"vsaport=" + this._CmdLineVsaPort.Replace("\"", "").Replace("\\", "") + "\"";
    }

    private string GetTranslatorFullCommandLine()
    {
      // The executable path is quoted, and the arguments already begin with a space.
      return "\"" + GetTranslatorExePath() + "\"" + this.GetTranslatorCommandLineArgs();
    }

    /// <summary>
    /// Order of steps: update the HKCU Run value, try to delete the HKLM one, validate the selected
    /// channel, write ScpiConfig.xml, kill running translators, restart one. Registry changes
    /// happen before validation, so they stay in place even when this returns false.
    /// </summary>
    private bool CommitChanges()
    {
      //---------------------------------------
      // ---- Update Hack to enable SCPI on Startup ----
      // This writes a run key to the registry.  First we need to clean up an older verion of the VSA SCPI 
      // Tool that was using a different name for the run key value, deleting it if it exists to prevent 
      // source conflicts on load.  Then write the run key if the Launch on Startup checkbox is checked.
      //---------------------------------------
      RegistryKey rkTranslator = Registry.CurrentUser.CreateSubKey(_runKeyName);
      // Opened read-only first, and reopened writable only when the old value is really present.
      // This avoids needing write access in the common case.
      RegistryKey rkTranslatorLocalMachine = Registry.LocalMachine.OpenSubKey(_runKeyName, false);

      // chkEnableOnStartup is disabled when "(Disabled)" is selected, so that choice always
      // removes the Run value.
      if (chkEnableOnStartup.Enabled && chkEnableOnStartup.Checked)
      {
        // Force Launch on startup
        rkTranslator.SetValue(SCPI_RUN_KEY_NAME, GetTranslatorFullCommandLine());
      }
      else if (rkTranslator != null)
      {
        // Remove from launching at startup
        rkTranslator.DeleteValue(SCPI_RUN_KEY_NAME, false);
      }

      // Clean up the key used in the first version of the SCPI config tool
      // try/catch is used because a non-admin user was not able to get 
      // write permissions to the key under HKEY_LOCAL_MACHINE
      try
      {
        if (rkTranslatorLocalMachine != null && rkTranslatorLocalMachine.GetValue(SCPI_RUN_KEY_NAME, "").ToString() != string.Empty)
        {
          rkTranslatorLocalMachine.Close();
          rkTranslatorLocalMachine = Registry.LocalMachine.OpenSubKey(_runKeyName, true);
          rkTranslatorLocalMachine.DeleteValue(SCPI_RUN_KEY_NAME, false);
        }
      }
      catch (Exception ex)
      {
        // Not enough privelege to remove the old SCPI registry key.  This will happen if the user isn't an administrator.  Since we're not installing
        // a version of this tool per-user, we can safely ignore this error.
        // The exception is written to the user's 89600B VSA folder rather than shown in a message box, so that 
        // background processes that utilize this feature are not blocked.
        var directory = new DirectoryInfo(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),@"Agilent\89600B VSA"));
        if (!directory.Exists)
          System.IO.Directory.CreateDirectory(directory.FullName);
        var time = DateTime.Now;
        // ToFileTime gives a number that changes with each write, so each failure gets its own log
        // file.
        string filename = string.Format("VsaScpiConfigError.log_{0}", time.ToFileTime());
        using (StreamWriter sw = File.CreateText(System.IO.Path.Combine(directory.FullName, filename)))
        {
          sw.WriteLine(string.Format("Log time {0}", time));
          sw.WriteLine(ex.Message);
        }
      }
      rkTranslator.Close();
      rkTranslatorLocalMachine?.Close();

      //---------------------------------------
      // ---- Update Translator Settings ----
      //---------------------------------------
      // User has the option of which channel to instantiate
      bool enableGpib = false;
      bool enableLan = false;
      bool enabelSocket = false;
      bool enableTelnet = false;
      bool enableUsb = false;

      // For the disabled channel no new translator is started, but running translators are still
      // killed below, so choosing disabled stops SCPI.
      bool relaunchTranslator = true;

      var listenerType = GetChannelEnumType(cmbChannel.SelectedItem.ToString());

      switch (listenerType)
      {
        case ListenerType.None:
          relaunchTranslator = false;
          break;
        case ListenerType.Gpib:
          enableGpib = true;

          int boardId = 0;
          // Board id must parse as an integer and be 0 or greater.
          if (!int.TryParse(txtBoardId.Text, out boardId))
          {
            MessageBox.Show("Invalid GPIB Board Address: " + txtBoardId.Text);
            return false;
          }
          else if (boardId < 0)
          {
            MessageBox.Show("Invalid GPIB Board Address: " + txtBoardId.Text);
            return false;
          }

          int primaryAddress = 0;
          if (!int.TryParse(txtPrimaryAddress.Text, out primaryAddress))
          {
            MessageBox.Show("Invalid GPIB Primary Address: " + txtPrimaryAddress.Text + ".  Valid address ranges are [0,20] and [22,30].");
            return false;
          }
          else if ((primaryAddress < 0) || (primaryAddress > 30) || (primaryAddress == 21))
          {
            MessageBox.Show("Invalid GPIB Primary Address: " + txtPrimaryAddress.Text + ".  Valid address ranges are [0,20] and [22,30].");
            return false;
          }
          break;
        case ListenerType.Usb:
          enableUsb = true;
          // Whitespace-only names are rejected because of the Trim.
          if (txtUsbName.Text.Trim() == "")
          {
            MessageBox.Show("Invalid USB name.  Must have a non-empty name.");
            return false;
          }
          break;
        case ListenerType.Lan:
          enableLan = true;
          break;
        case ListenerType.LanSocket:
          enabelSocket = true;

          int portSocket = 0;
          // Only parsing is checked here. The range and in-use checks are done by ValidatePort as
          // the user types.
          if (!int.TryParse(txtPortSocket.Text, out portSocket))
          {
            MessageBox.Show("Invalid Port - Not a parsable integer number: " + txtPortSocket.Text);
            return false;
          }
          break;
        case ListenerType.LanTelnet:
          enableTelnet = true;

          int portTelnet = 0;
          if (!int.TryParse(txtPortTelnet.Text, out portTelnet))
          {
            MessageBox.Show("Invalid Port - Not a parsable integer number: " + txtPortTelnet.Text);
            return false;
          }
          break;
        default:
          MessageBox.Show("Error - Selected listener interface is invalid: " + cmbChannel.SelectedItem.ToString());
          return false;
      }

      // A failed write has already been reported by WriteConfigFile. Returning here leaves the
      // running translators untouched.
      if (WriteConfigFile(enableGpib, enableLan, enabelSocket, enableTelnet, enableUsb) == null)
      {
        return false;
      }

      //---------------------------------------------
      // ---- Launch the Translator in SCPI mode ----
      //---------------------------------------------
      Process[] processes = Process.GetProcessesByName("Agilent.Translator");
      // Each process is killed and followed by a one-second pause, so two running copies add two
      // seconds.
      for (int i = 0; i < processes.Length; i++)
      {
        processes[i].Kill();
        System.Threading.Thread.Sleep(1000);
      }

      if (relaunchTranslator)
      {
        // LAUNCH-ON-STARTUP - Start the Translator manually since we just updated the registry to launch on startup.
        try
        {
          // Starts the executable shown in txtTranslatorPath with the same arguments written to
          // the Run value.
          Process.Start(this.GetTranslatorExePath(), this.GetTranslatorCommandLineArgs());
        }
        catch (Exception ex)
        {
          MessageBox.Show("Unable to start Translator process" + Environment.NewLine + Environment.NewLine + GetTranslatorExePath() + Environment.NewLine + GetTranslatorCommandLineArgs() + Environment.NewLine + Environment.NewLine + ex.Message);
        }
      }

      return true;
    }

    /// <summary>
    /// Writes ScpiConfig.xml as UTF-16 and returns its path, or null if the write fails. All five
    /// listeners are always written with the current text box values, with at most one marked
    /// enabled. LoadState later reads these same titles and texts back.
    /// </summary>
    private string WriteConfigFile(bool enableGpib, bool enableLan, bool enableSocket, bool enableTelnet, bool enableUsb)
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendLine("<InterceptorConfig version='1.0'>");
      sb.AppendLine("  <Log level='0' logtofile='false' logfolder='C:\\Temp\\TranslatorLogs' maxsizemb='10' />");
      sb.AppendLine("  <ErrorOptions>");
      sb.AppendLine("    <BalloonTips>false</BalloonTips>");
      sb.AppendLine("    <BlockingDialog>false</BlockingDialog>");
      sb.AppendLine("    <TargetInject>false</TargetInject>");
      sb.AppendLine("  </ErrorOptions>");
      sb.AppendLine("  <Listeners>");
      sb.AppendLine("    <Listener title='None' enabled='false'>");
      sb.AppendLine("      <DefaultConfig label=''></DefaultConfig>");
      sb.AppendLine("    </Listener>");
      sb.AppendLine("    <Listener title='GPIB' enabled='" + LowerCase(enableGpib) + "'>");
      sb.AppendLine("      <DefaultConfig label='BoardId,Primary Address'>" + txtBoardId.Text + "," + txtPrimaryAddress.Text + "</DefaultConfig>");
      sb.AppendLine("    </Listener>");
      sb.AppendLine("    <Listener title='LAN' enabled='" + LowerCase(enableLan) + "'>");
      sb.AppendLine("      <DefaultConfig label=''></DefaultConfig>");
      sb.AppendLine("    </Listener>");
      sb.AppendLine("    <Listener title='Socket' enabled='" + LowerCase(enableSocket) + "'>");
      sb.AppendLine("      <DefaultConfig label='Port'>" + txtPortSocket.Text + "</DefaultConfig>");
      sb.AppendLine("    </Listener>");
      sb.AppendLine("    <Listener title='Telnet' enabled='" + LowerCase(enableTelnet) + "'>");
      sb.AppendLine("      <DefaultConfig label='Port'>" + txtPortTelnet.Text + "</DefaultConfig>");
      sb.AppendLine("    </Listener>");
      sb.AppendLine("    <Listener title='USB' enabled='" + LowerCase(enableUsb) + "'>");
      sb.AppendLine("      <DefaultConfig label='Model,ModelCode,SerialNumber'>" + txtUsbName.Text + "</DefaultConfig>");
      sb.AppendLine("    </Listener>");
      sb.AppendLine("  </Listeners>");
      sb.AppendLine("  <Targets />");
      
      sb.AppendLine("  <Behaviors>");
      var i = 0;
      var nonVsaIdnSupportingScpiModuleCount = 0;
      // First pass: non-default modules that support *IDN? are written first in the Behaviors
      // list.
      foreach (var item in _scpiModuleInfos)
      {
        // the 0'th is always the VSA SCPI, so we need to skip that one to 
        // ensure that only 1 IDN-supporting non-VSA SCPI module is processed
        if(i != 0 && item.HasIdn) 
        {
          sb.AppendLine("    <Behavior uselatest='false' title='" + item.DisplayName + "' filepath='" + item.FullPath + "' class='" + item.FullClassName + "' enabled='True' />");
          nonVsaIdnSupportingScpiModuleCount++;
          // The warning appears once for each such module after the first. With three of them it
          // is shown twice, and all three are still written.
          if(nonVsaIdnSupportingScpiModuleCount > 1)
          {
            string warningMsg = "More than one non-primary SCPI module was found that supports *IDN?.  Only one of the following modules can be used at the same time.\n";
            for(int j=1; j<_scpiModuleInfos.Count; j++)
            {
              if(_scpiModuleInfos[j].HasIdn)
                warningMsg += "\n" + _scpiModuleInfos[j].FullPath;
            }
            MessageBox.Show(warningMsg);
          }
        }
        i++;
      }
      // Second pass: the default module at index 0, then every module without *IDN? support.
      i = 0;
      foreach (var item in _scpiModuleInfos)
      {
        // the 0'th is always the VSA SCPI; it and all modules without IDN support follow here
        if(i == 0 || !item.HasIdn) 
        {
          sb.AppendLine("    <Behavior uselatest='false' title='" + item.DisplayName + "' filepath='" + item.FullPath + "' class='" + item.FullClassName + "' enabled='True' />");
        }
        i++;
      }
      sb.AppendLine("  </Behaviors>");

      sb.AppendLine("</InterceptorConfig>");

      var filename = "ScpiConfig.xml";
      try
      {
        // The full path is computed inside the try, so a failure here reports the bare file name.
        filename = System.IO.Path.Combine(_VsaVersion.UserSettingsPath,"ScpiConfig.xml");
        File.WriteAllText(filename, sb.ToString(), Encoding.Unicode);
      }
      catch (Exception ex)
      {
        MessageBox.Show("Failed to write " + filename + ". " + ex.Message);
        filename = null;
      }
      return filename;
    }

    private string LowerCase(bool value)
    {
      // Turns true into "true" and false into "false", the form LoadState's
      // contains(@enabled,'true') test looks for.
      return value.ToString().ToLower();
    }

    /// <summary>
    /// Steps run in this order: show the matching parameter controls, enable or disable the startup
    /// option, clear and recheck the instrument warning, then recheck the adaptor conflict and
    /// address text.
    /// </summary>
    private void cmbChannel_SelectedIndexChanged(object sender, EventArgs e)
    {
      ShowParamsForSelectedChannel();
      chkEnableOnStartup.Enabled = (cmbChannel.SelectedItem.ToString() != "(Disabled)");

      DisplayShimWarning(false);
      CheckForShimAppConflict();
      CheckSelectedChannelForConflictsWithHostAdaptor();
    }

    #region Handle config conflicts with the host instrument adapter

    /// <summary>
    /// Fills txtAddress with the address a client would use for the selected channel, built from
    /// the current text boxes and the machine name.
    /// </summary>
    private void UpdateExampleAddressText()
    {
      ListenerType listenerType = GetChannelEnumType(cmbChannel.SelectedItem.ToString());

      switch (listenerType)
      {
        case ListenerType.None:
          txtAddress.Text = "";
          break;
        case ListenerType.Gpib:
          txtAddress.Text = string.Format("GPIB{0}::{1}::INSTR", txtBoardId.Text, txtPrimaryAddress.Text);
          break;
        case ListenerType.Usb:
          // USB text is read as comma-separated parts. The second part becomes the code field and
          // the third the last field. For example, "A,0x1234,XYZ" gives
          // "USB0::0x0957::0x1234::XYZ::0::INSTR". Missing parts keep the defaults.
          var parts = txtUsbName.Text;
          var model = "Unknown";
          var modelCode = "0x0A0B";
          if (!string.IsNullOrWhiteSpace(parts))
          {
            var splitParts = parts.Split(new char[] { ',' });
            if (splitParts.Length > 1)
              modelCode = splitParts[1];
            if (splitParts.Length > 2)
              model = splitParts[2];
          }
          txtAddress.Text = string.Format("USB0::0x0957::{0}::{1}::0::INSTR", modelCode, model);
          break;
        case ListenerType.Lan:
          txtAddress.Text = string.Format("TCPIP0::{0}::INSTR", Environment.MachineName);
          break;
        case ListenerType.LanSocket:
          txtAddress.Text = string.Format("TCPIP0::{0}::{1}::SOCKET", Environment.MachineName, this.txtPortSocket.Text);
          break;
        case ListenerType.LanTelnet:
          txtAddress.Text = string.Format("telnet {0} {1}", Environment.MachineName, txtPortTelnet.Text);
          break;
        default:
          txtAddress.Text = "";
          break;
      }
    }

    /// <summary>
    /// With a host adaptor present, asks it whether the selected channel and parameters are already
    /// in use. A conflict shows btnConflict and disables OK. The example address is refreshed in
    /// every case.
    /// </summary>
    private void CheckSelectedChannelForConflictsWithHostAdaptor()
    {
      if (_HostAdaptor != null)
      {
        ListenerConfig currentChannelConfig = GetSelectedListenerSettings();
        if (currentChannelConfig.ListenerMode != ListenerType.None && _HostAdaptor.IsInUse(currentChannelConfig.ListenerMode, currentChannelConfig.Parameters))
        {
          btnConflict.Visible = true;
          btnOk.Enabled = false;
        }
        else
        {
          btnConflict.Visible = false;
          btnOk.Enabled = true;
        }
      }
      UpdateExampleAddressText();
    }

    /// <summary>
    /// Packs the selected channel and its parameter text into a ListenerConfig, in the same formats
    /// WriteConfigFile uses. GPIB is "board,primary", and channels without parameters get "".
    /// </summary>
    private ListenerConfig GetSelectedListenerSettings()
    {
      ListenerConfig currentChannelConfig = new ListenerConfig();
      currentChannelConfig.ListenerMode = GetChannelEnumType(cmbChannel.SelectedItem.ToString());
      switch (currentChannelConfig.ListenerMode)
      {
        case ListenerType.Gpib:
          currentChannelConfig.Parameters = txtBoardId.Text + "," + txtPrimaryAddress.Text;
          break;
        case ListenerType.Usb:
          currentChannelConfig.Parameters = txtUsbName.Text;
          break;
        case ListenerType.LanSocket:
          currentChannelConfig.Parameters = txtPortSocket.Text;
          break;
        case ListenerType.LanTelnet:
          currentChannelConfig.Parameters = txtPortTelnet.Text;
          break;
        default:
          currentChannelConfig.Parameters = "";
          break;
      }
      return currentChannelConfig;
    }

    #endregion

    private void ShowParamsForSelectedChannel()
    {
      // A disabled or unrecognized selection matches no entry, so every parameter control is
      // hidden.
      var selectedChannel = cmbChannel.SelectedItem.ToString().ToLower();
      foreach (var channelTuple in _ChannelParams)
      {
        channelTuple.Item1.Visible = (channelTuple.Item2 == selectedChannel);
      }
    }

    /// <summary>
    /// The adaptor details button and the conflict button open the same dialog.
    /// </summary>
    private void btnIoAdaptorDetails_Click(object sender, EventArgs e)
    {
      ShowConflictResolutionDialog();
    }


    #region Resolve instrument conflicts with the host instrument adaptor

    private void btnConflict_Click(object sender, EventArgs e)
    {
      ShowConflictResolutionDialog();
    }

    /// <summary>
    /// Opens the adaptor's channel editor for the current settings. Afterwards it asks the adaptor
    /// again, using the settings captured before the dialog, and sets OK and the conflict button
    /// from the answer.
    /// </summary>
    private void ShowConflictResolutionDialog()
    {
      if (_HostAdaptor == null)
        return;
      ListenerConfig currentChannelConfig = GetSelectedListenerSettings();
      EditHostInstrumentChannels dlg = new EditHostInstrumentChannels();
      dlg.Populate(currentChannelConfig, _HostAdaptor);
      dlg.ShowDialog();

      if (!_HostAdaptor.IsInUse(currentChannelConfig.ListenerMode, currentChannelConfig.Parameters))
      {
        btnOk.Enabled = true;
        btnConflict.Visible = false;
      }
      else
      {
        btnOk.Enabled = false;
        btnConflict.Visible = true;
      }
    }

    #endregion

    #region Error Handling

    /// <summary>
    /// Marks the box with an error and disables OK when its text exactly equals a port in
    /// InstrumentPortsInUse, or is not a positive integer. Otherwise it clears the error and
    /// enables OK.
    /// </summary>
    private void ValidatePort(System.Windows.Forms.TextBox txtControl)
    {
      var portNumber = 0;
      var selectedChannel = this.cmbChannel.SelectedItem == null ? "" : this.cmbChannel.SelectedItem.ToString();
      var isValid = true;
      // The comparison is on exact text, so "05025" does not match "5025" but still parses as a
      // valid port.
      if (this.InstrumentPortsInUse.Contains(txtControl.Text))
      {
        errorProvider1.SetError(txtControl, selectedChannel + ":  The port is already in use by the instrument.  Use a different port.");
        isValid = false;
      }
      else if (!int.TryParse(txtControl.Text, out portNumber) || portNumber <= 0)
      {
        errorProvider1.SetError(txtControl, selectedChannel + ":  Invalid port.  Enter a positive integer.");
        isValid = false;
      }
      else
      {
        errorProvider1.SetError(txtControl, "");
      }
      btnOk.Enabled = isValid;
    }
    /// <summary>
    /// Shared by the socket and telnet port boxes. ValidatePort runs after the conflict check, so
    /// its setting of btnOk is the one that stays.
    /// </summary>
    private void txtPortSocket_TextChanged(object sender, EventArgs e)
    {
      CheckSelectedChannelForConflictsWithHostAdaptor();

      TextBox txtControl = (TextBox)sender;
      ValidatePort(txtControl);
    }

    #endregion
    /// <summary>
    /// Reuses the help viewer started earlier if it is still running. Otherwise it starts the
    /// viewer from the install folder, opened at the SCPI configuration topic, and keeps the
    /// process for next time.
    /// </summary>
    private void Form1_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      try
      {
        if (_ExistingScpiHelpProc != null && !_ExistingScpiHelpProc.HasExited)
        {
          var hWnd = _ExistingScpiHelpProc.MainWindowHandle;
          ShowWindow(hWnd, WindowShowStyle.ShowNormal);
          SetForegroundWindow(hWnd);
        }
        else
        {
          var vsaHelpPath = Path.Combine(_VsaVersion.InstallPath.FullName, @"VsaHelpViewer.exe");
          var proc = new Process();
          proc.StartInfo = new ProcessStartInfo();
          proc.StartInfo.FileName = vsaHelpPath;
          proc.StartInfo.Arguments = "scpiref \"Content/SCPI_Documentation/Configuring_SCPI.htm\"";
          proc.Start();
          _ExistingScpiHelpProc = proc;
        }
      }

      catch (Exception ex)
      {
        MessageBox.Show("Unable to load SCPI Help: " + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString());
      }
    }
  }
}
