/*
 * Tests the configuration window end to end through FormDriver. Each test acts as a user would, by
 * choosing a channel, typing a port, clicking, pressing F1 or holding Ctrl, and then asserts on
 * control texts, the written XML config, the Run value, process logs and the host settings file.
 * Tests that change shared registry values or the host settings file restore them in finally
 * blocks, because the fixture resets only the config, logs, Run value and processes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace VsaScpiConfig.Tests
{
  /// <summary>
  /// One test for each job that the dialog offers, as a user meets it.
  /// </summary>
  public class JobTests : FormDriver
  {
    /// <summary>
    /// Subclassing makes the protected OnHelpRequested callable, and the class still meets
    /// Open&lt;T&gt;'s new() constraint.
    /// </summary>
    private class HelpForm : Form1
    {
      public void PressF1()
      {
        OnHelpRequested(new HelpEventArgs(Point.Empty));
      }
    }

    [Fact]
    public void Start_FillsTheWindowFromTheInstallTheConfigAndTheRunKey()
    {
      // Seeds an enabled Socket listener on 5030 and a Run value. The window is then expected to
      // select LAN Socket, show 5030 and check the startup box, with the other fields coming from
      // the registry install and the adaptor.
      WriteConfig("<Listener title='Socket' enabled='true'>5030</Listener>");
      using (var run = Registry.CurrentUser.OpenSubKey(RUN_KEY_NAME, true))
        run.SetValue(RUN_VALUE_NAME, "translator");

      var form = Open();

      Assert.Equal("13.0.123.0", Text(form, "cmbVsaVersion"));
      Assert.Equal("60189", Text(form, "txtVsaRemotePort"));
      Assert.Equal(ConfigPath, Text(form, "txtScpiConfigPath"));
      Assert.Equal(Path.Combine(Vsa, @"scpi\Agilent.SA.Vsa.Scpi.dll"), Text(form, "txtVsaScpiPath"));
      Assert.Equal(TranslatorExe, Text(form, "txtTranslatorPath"));
      Assert.Equal(Path.Combine(Translator, "IOAdaptors", "HostAdaptor.dll"), Text(form, "txtIoAdaptorPath"));
      Assert.Equal("2.5.0.0", Text(form, "txtIoAdaptorVersion"));
      // (Disabled) is expected first, and the names match those GetChannelFullName returns.
      Assert.Equal(new[] { "(Disabled)", "GPIB", "LAN Socket", "LAN Telnet", "USB" }, Channels(form));
      Assert.Equal("LAN Socket", Text(form, "cmbChannel"));
      Assert.Equal("5030", Text(form, "txtPortSocket"));
      Assert.True(Find<CheckBox>(form, "chkEnableOnStartup").Checked);
    }

    [Fact]
    public void QuestionMark_ShowsTheUsageAndExits()
    {
      Form1 form = null;
      // Opening inside Messages captures and closes the usage box instead of blocking on it.
      var messages = Messages(() => form = Open("/?"));
      // Application.Exit leaves a quit for the message loop, which ends a user's program. It is
      // taken here, so that it ends no later test's message box.
      Application.DoEvents();

      Assert.StartsWith("This tool is used to configure the Keysight Translator Framework", Assert.Single(messages));
      Assert.Contains("/vsapath:<VsaApplicationPath>", messages[0]);
      Assert.False(form.Visible);
    }

    [Fact]
    public void VsaPathAndPort_PickThatInstallAndReportABadPath()
    {
      // TempInstall creates no scpi folder, so the expected module path is only built from the
      // given folder and need not exist.
      var vsa = TempInstall();
      var form = Open("/vsapath:" + vsa, "/vsaport:5555");
      Assert.Equal(Path.Combine(vsa, @"scpi\Agilent.SA.Vsa.Scpi.dll"), Text(form, "txtVsaScpiPath"));
      Assert.Equal("5555", Text(form, "txtVsaRemotePort"));

      // A missing folder gives exactly one message, and the window falls back to the registry
      // install.
      var messages = Messages(() => form = Open("/vsapath:/no/such/folder"));
      Assert.Equal(new[] { "The /vsapath command argument specified a path that does not exist: /vsapath:/no/such/folder" }, messages);
      Assert.Equal(Path.Combine(Vsa, @"scpi\Agilent.SA.Vsa.Scpi.dll"), Text(form, "txtVsaScpiPath"));
    }

    [Fact]
    public void NoInstall_NamesTheRegistryKeyAndCloses()
    {
      using (var install = Registry.LocalMachine.OpenSubKey(INSTALL_KEY_NAME, true))
      {
        // The only install subkey now points at a missing folder, so GetLatestInstalledVsaInfo
        // skips it and finds no install.
        install.SetValue("InstallPath", "/no/such/folder");
        try
        {
          Form1 form = null;
          var messages = Messages(() => form = Open());
          Assert.StartsWith(@"Unable to determine installed version of VSA from the registry (HKLM\SOFTWARE\Agilent\VSA\Installation).", Assert.Single(messages));
          Assert.True(form.IsDisposed);
        }
        finally
        {
          install.SetValue("InstallPath", Vsa);
        }
      }
    }

    [Fact]
    public void ChoosingAChannel_ShowsItsFieldsAddressStartupBoxAndConflict()
    {
      var form = Open();
      var startup = Find<CheckBox>(form, "chkEnableOnStartup");

      // GPIB shows its board id box and an address with board 0 and address 18, and the startup
      // box becomes available.
      Select(form, "GPIB");
      Assert.True(Find<TextBox>(form, "txtBoardId").Visible);
      Assert.False(Find<TextBox>(form, "txtPortSocket").Visible);
      Assert.Equal("GPIB0::18::INSTR", Text(form, "txtAddress"));
      Assert.True(startup.Enabled);
      Assert.False(Find<Button>(form, "btnConflict").Visible);

      // (Disabled) disables the startup box and empties the address.
      Select(form, "(Disabled)");
      Assert.False(startup.Enabled);
      Assert.Equal("", Text(form, "txtAddress"));

      // LAN Socket on its default port 5025 matches the host's own socket setting, so the conflict
      // button shows and OK stays disabled until the conflict is resolved.
      Select(form, "LAN Socket");
      Assert.True(Find<TextBox>(form, "txtPortSocket").Visible);
      Assert.Equal("TCPIP0::" + Environment.MachineName + "::5025::SOCKET", Text(form, "txtAddress"));
      Assert.True(Find<Button>(form, "btnConflict").Visible);
      Assert.False(Find<Button>(form, "btnOk").Enabled);
    }

    [Fact]
    public void PortBoxes_ValidateAsTyped()
    {
      var form = Open();
      Select(form, "LAN Telnet");
      // errorProvider1 is private, so it is read by reflection.
      var errors = (ErrorProvider)typeof(Form1).GetField("errorProvider1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
      var port = Find<TextBox>(form, "txtPortTelnet");

      // A non-number and zero both give the same error and disable OK, and the error appears as
      // soon as Text is set, without leaving the box.
      foreach (var invalid in new[] { "abc", "0" })
      {
        port.Text = invalid;
        Assert.Equal("LAN Telnet:  Invalid port.  Enter a positive integer.", errors.GetError(port));
        Assert.False(Find<Button>(form, "btnOk").Enabled);
      }

      // A positive port clears the error to an empty string and enables OK again.
      port.Text = "5030";
      Assert.Equal("", errors.GetError(port));
      Assert.True(Find<Button>(form, "btnOk").Enabled);
    }

    [Fact]
    public void Ok_WritesTheRunKeyAndConfigAndRestartsTheTranslator()
    {
      // Waiting for the first log line ensures this translator is running before OK is clicked.
      var running = Process.Start(TranslatorExe, "running");
      LoggedCommandLines(TranslatorExe, 1);
      var form = Open("/vsaport:5555");
      Select(form, "LAN Socket");
      Find<TextBox>(form, "txtPortSocket").Text = "5030";
      Find<CheckBox>(form, "chkEnableOnStartup").Checked = true;

      Assert.Empty(Messages(() => Click(form, "btnOk")));

      Assert.True(form.IsDisposed);
      Assert.True(running.HasExited);
      var config = LoadConfig();
      // Socket is written enabled with 5030, Telnet disabled with its default 5024, and GPIB keeps
      // board 0 and address 18.
      Assert.Equal("true", config.SelectSingleNode("//Listener[@title='Socket']/@enabled").Value);
      Assert.Equal("5030", config.SelectSingleNode("//Listener[@title='Socket']/DefaultConfig").InnerText);
      Assert.Equal("false", config.SelectSingleNode("//Listener[@title='Telnet']/@enabled").Value);
      Assert.Equal("5024", config.SelectSingleNode("//Listener[@title='Telnet']/DefaultConfig").InnerText);
      Assert.Equal("0,18", config.SelectSingleNode("//Listener[@title='GPIB']/DefaultConfig").InnerText);
      // The second logged line, after running, carries the Run value's arguments without their
      // quotes, which shows the old process was stopped and a new one started.
      Assert.Equal("\"" + TranslatorExe + "\" /r /log:0 /window:MIN /load:\"" + ConfigPath + "\" /properties:\"vsaport=5555\"", RunValue());
      Assert.Equal(new[] { "running", "/r /log:0 /window:MIN /load:" + ConfigPath + " /properties:vsaport=5555" }, LoggedCommandLines(TranslatorExe, 2));
    }

    [Fact]
    public void Cancel_ClosesAndWritesNothing()
    {
      var form = Open();
      Select(form, "USB");

      Click(form, "btnCancel");

      Assert.True(form.IsDisposed);
      // The fixture deleted ConfigPath, so its absence shows Cancel saved nothing.
      Assert.False(File.Exists(ConfigPath));
    }

    /// <summary>
    /// Holds or releases Ctrl on the form's window, as a user's keyboard does through the X server.
    /// </summary>
    private static void Ctrl(Form form, string downOrUp)
    {
      // The form's native handle tells the keyboard tool which window to target, and WaitForExit
      // makes sure the key was sent before messages are pumped.
      Process.Start("xdotool", "key" + downOrUp + " --window " + form.Handle.ToInt64() + " ctrl").WaitForExit();
      // Pumps messages five times, 50 ms apart, so the form has taken the key before the next
      // step.
      for (var wait = 0; wait < 5; wait++)
      {
        Application.DoEvents();
        System.Threading.Thread.Sleep(50);
      }
    }

    [Fact]
    public void Details_ExpandsAndCollapsesAndCopiesTheCommandLineOnCtrlClick()
    {
      var form = Open();
      Assert.False(Find<GroupBox>(form, "grpDetails").Visible);
      Assert.Equal("Details >>", Text(form, "btnDetails"));
      // Seeding the clipboard lets a copy be told apart from no copy.
      Clipboard.SetText("before");

      Click(form, "btnDetails");
      Assert.True(Find<GroupBox>(form, "grpDetails").Visible);
      Assert.Equal("Details <<", Text(form, "btnDetails"));
      Assert.Equal(453, form.Height);
      // A plain click expands the details without copying.
      Assert.Equal("before", Clipboard.GetText());

      Ctrl(form, "down");
      Click(form, "btnDetails");
      Ctrl(form, "up");
      Assert.False(Find<GroupBox>(form, "grpDetails").Visible);
      Assert.Equal(293, form.Height);
      // Ctrl-click collapses the details and copies the translator command line, with the default
      // port because no /vsaport was given.
      Assert.Equal("\"" + TranslatorExe + "\" /r /log:0 /window:MIN /load:\"" + ConfigPath + "\" /properties:\"vsaport=60189\"", Clipboard.GetText());
    }

    [Fact]
    public void Help_StartsTheViewerOnTheScpiPageAndThenBringsItToTheFront()
    {
      var form = Open<HelpForm>();

      // F1 is pressed twice, yet only one line is logged and one viewer process runs, so the
      // second press starts no new viewer.
      Assert.Empty(Messages(() => form.PressF1()));
      Assert.Empty(Messages(() => form.PressF1()));

      Assert.Equal(new[] { "scpiref Content/SCPI_Documentation/Configuring_SCPI.htm" }, LoggedCommandLines(Path.Combine(Vsa, "VsaHelpViewer.exe"), 1));
      Assert.Single(Process.GetProcessesByName("VsaHelpViewer"));
    }

    [Fact]
    public void ResolveConflict_ChangesTheHostSettingAndRechecks()
    {
      // The dialog's OK rewrites the host settings file, so the file is saved here and restored in
      // finally.
      var hostSettings = File.ReadAllText(HostSettings);
      try
      {
        var form = Open();
        Select(form, "LAN Socket");
        string conflict = null;

        // The conflict dialog is modal and not a message box, so it goes to the callback. The LAN
        // Socket row is found by its channel-name cell, its error text is kept, and its setting is
        // changed to 5030.
        Messages(() => Click(form, "btnConflict"), dialog =>
        {
          var grid = Find<DataGridView>(dialog, "grdHostChannels");
          var socket = grid.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[0].Value == "LAN Socket");
          conflict = socket.ErrorText;
          socket.Cells[1].Value = "5030";
          // The dialog's OK compares each setting with the value kept in its cell's Tag and calls
          // SetParameters only for changed ones. SetParameters writes each setting as the enum
          // name, an equals sign and the value, hence LanSocket=5030.
          Click(dialog, "btnOk");
        });

        Assert.NotEmpty(conflict);
        Assert.Contains("LanSocket=5030", File.ReadAllLines(HostSettings));
        // After the dialog closes, the window rechecks the conflict: the button is hidden and OK
        // is enabled.
        Assert.False(Find<Button>(form, "btnConflict").Visible);
        Assert.True(Find<Button>(form, "btnOk").Enabled);
      }
      finally
      {
        File.WriteAllText(HostSettings, hostSettings);
      }
    }

    [Fact]
    public void OkWhenDisabled_WritesTheModulesInOrderAndStopsTheTranslatorForGood()
    {
      var running = Process.Start(TranslatorExe, "running");
      LoggedCommandLines(TranslatorExe, 1);
      using (var run = Registry.CurrentUser.OpenSubKey(RUN_KEY_NAME, true))
        run.SetValue(RUN_VALUE_NAME, "translator");
      var form = Open();

      // OK is clicked with the default (Disabled) channel.
      Assert.Empty(Messages(() => Click(form, "btnOk")));

      var behaviors = LoadConfig().SelectNodes("//Behavior").Cast<System.Xml.XmlNode>().ToList();
      // Three Behavior elements are expected in this order, with the main module second.
      Assert.Equal(new[] { "Demo.Idn.Scpi", "Agilent.SA.Vsa.Scpi", "Demo.Plain.Scpi" }, behaviors.Select(behavior => behavior.Attributes["title"].Value));
      Assert.Equal(Path.Combine(Vsa, @"scpi\Agilent.SA.Vsa.Scpi.dll"), behaviors[1].Attributes["filepath"].Value);
      // The class is the first exported non-abstract class that ScpiModuleInfo finds in the
      // module.
      Assert.Equal("StandIn.Scpi.ScpiModule", behaviors[1].Attributes["class"].Value);
      // No listener is enabled, the running translator is stopped and not restarted, and the Run
      // value is removed.
      Assert.Empty(LoadConfig().SelectNodes("//Listener[@enabled='true']"));
      Assert.True(running.HasExited);
      Assert.Empty(Process.GetProcessesByName("Agilent.Translator"));
      Assert.Null(RunValue());
    }

    [Fact]
    public void Channels_ComeFromTheAdaptorTypeOrTheFixedListTheAppSettingsAndTheGpibInterface()
    {
      using (var gpib = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Agilent\IO Libraries\CurrentVersion\INTF0", true))
      using (var translator = Registry.LocalMachine.OpenSubKey(TRANSLATOR_KEY_NAME, true))
      {
        // Renames the GPIB interface and clears the adaptor, and the finally block puts both back.
        gpib.SetValue("Name", "usb0");
        translator.SetValue("IOAdaptor", "");
        try
        {
          // Without an adaptor the fixed list is used; the tests' App.config sets LAN to 0.
          Assert.Equal(new[] { "(Disabled)", "LAN Socket", "LAN Telnet" }, Channels(Open()));

          // An adaptor assembly whose first types are no adaptor that can be created.
          var adaptor = Path.Combine(TempInstall(), "Adaptor.dll");
          // The assembly goes into a temporary install folder, so Dispose deletes it. Helper lacks
          // the adaptor interface and Base is abstract, so only Adaptor can be created, and it
          // reports Lan and Usb.
          var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
            new System.CodeDom.Compiler.CompilerParameters(new[] { "System.dll", typeof(Agilent.Interceptor.Framework.IInstrumentConfig).Assembly.Location }, adaptor),
            "using System.Collections.Generic; using Agilent.Interceptor.Framework; namespace Adaptor { public class Helper { } " +
            "public abstract class Base : IInstrumentConfig { public List<ListenerType> GetSupportedListeners() { return new List<ListenerType> { ListenerType.Lan, ListenerType.Usb }; } " +
            "public bool IsInUse(ListenerType type, string parameters) { return false; } public string GetParameters(ListenerType type) { return \"\"; } public void SetParameters(ListenerType type, string parameters) { } } " +
            "public class Adaptor : Base { } }");
          Assert.False(compiled.Errors.HasErrors);
          // IOAdaptor now holds a full path instead of a file name.
          translator.SetValue("IOAdaptor", adaptor);
          Form1 form = null;
          // Loading raises no message box, and of the two reported types only USB is listed beside
          // (Disabled).
          Assert.Empty(Messages(() => form = Open()));
          Assert.Equal(new[] { "(Disabled)", "USB" }, Channels(form));
        }
        finally
        {
          gpib.SetValue("Name", "gpib0");
          translator.SetValue("IOAdaptor", "HostAdaptor.dll");
        }
      }
    }

    [Fact]
    public void GetExtensionDirectories_ListsTheFoldersOfEachRootButX86AndX64()
    {
      // Adds modules/deeper, modules/x64/inner and an x86 folder next to modules.
      var root = TempInstall();
      Directory.CreateDirectory(Path.Combine(root, "Extensions", "modules", "x64", "inner"));
      Directory.CreateDirectory(Path.Combine(root, "Extensions", "modules", "deeper"));
      Directory.CreateDirectory(Path.Combine(root, "Extensions", "x86"));

      // Roots are separated by semicolons, and the missing first root adds nothing. The result is
      // non-generic, hence Cast.
      var directories = Form1.GetExtensionDirectories("/no/such/folder;" + Path.Combine(root, "Extensions")).Cast<string>();

      // The root itself is not listed, and x86, x64 and x64's own subfolder are all left out.
      Assert.Equal(new[] { Path.Combine(root, "Extensions", "modules"), Path.Combine(root, "Extensions", "modules", "deeper") }, directories);
      // A root that is only a space gives no folders.
      Assert.Empty(Form1.GetExtensionDirectories(" "));
    }
  }
}
