/*
 * Test fixture that every test class of the configuration window derives from. xUnit creates one
 * instance per test, so the constructor resets shared state before each test: it kills leftover
 * translator and help viewer processes and deletes the config, their logs and the startup Run
 * value. Dispose closes every open form, kills those processes again and deletes the temporary
 * installs. The helpers open the window the way Program.Main does, find controls by name, capture
 * message boxes raised during an action, and wait for started processes to log their command
 * lines. The paths are read from the registry once, when the class loads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VsaScpiConfig.Tests
{
  /// <summary>
  /// Drives Form1 as Program does, in the world that stubs/install.sh lays out, and leaves that
  /// world as it found it.
  /// </summary>
  public abstract class FormDriver : IDisposable
  {
    protected const string RUN_KEY_NAME = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
    protected const string RUN_VALUE_NAME = "Agilent VSA SCPI";
    protected const string INSTALL_KEY_NAME = @"SOFTWARE\Agilent\VSA\Installation\13.0";
    protected const string TRANSLATOR_KEY_NAME = @"SOFTWARE\Agilent\TranslatorFramework";

    /// <summary>
    /// These registry keys must exist before any test runs, because they are read in the type
    /// initializer.
    /// </summary>
    protected static readonly string Vsa = (string)Registry.LocalMachine.OpenSubKey(INSTALL_KEY_NAME).GetValue("InstallPath");
    protected static readonly string Translator = (string)Registry.LocalMachine.OpenSubKey(TRANSLATOR_KEY_NAME).GetValue("InstallDir");
    protected static readonly string TranslatorExe = Path.Combine(Translator, "Agilent.Translator.exe");
    protected static readonly string HostSettings = Path.Combine(Translator, "IOAdaptors", "HostAdaptor.txt");
    /// <summary>
    /// The Start test expects the window to show this path, so tests read and write the same config
    /// the window does.
    /// </summary>
    protected static readonly string ConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Agilent", "89600B VSA", "13.0", "ScpiConfig.xml");

    private readonly List<string> _tempDirectories = new List<string>();

    /// <summary>
    /// File.Delete ignores a missing file and DeleteValue with false ignores a missing value, so
    /// this cleanup needs no existence checks.
    /// </summary>
    protected FormDriver()
    {
      KillStandIns();
      File.Delete(ConfigPath);
      File.Delete(TranslatorExe + ".log");
      File.Delete(Path.Combine(Vsa, "VsaHelpViewer.exe.log"));
      using (var run = Registry.CurrentUser.OpenSubKey(RUN_KEY_NAME, true))
        run.DeleteValue(RUN_VALUE_NAME, false);
    }

    public void Dispose()
    {
      // The forms are copied to a list first, because disposing a form removes it from OpenForms
      // during the loop.
      foreach (var form in Application.OpenForms.Cast<Form>().ToList())
        form.Dispose();
      KillStandIns();
      foreach (var directory in _tempDirectories)
        Directory.Delete(directory, true);
    }

    private static void KillStandIns()
    {
      foreach (var process in Process.GetProcessesByName("Agilent.Translator").Concat(Process.GetProcessesByName("VsaHelpViewer")))
      {
        // WaitForExit makes sure the process is gone before a test checks, restarts or logs it
        // again.
        process.Kill();
        process.WaitForExit();
      }
    }

    /// <summary>
    /// Keeps Program.Main's order of arguments before showing, but uses Show so the call returns
    /// and the test keeps the thread. The new() constraint lets subclasses of Form1 be opened too.
    /// </summary>
    protected static T Open<T>(params string[] args) where T : Form1, new()
    {
      var form = new T();
      form.SetCommandLineArgs(args);
      form.Show();
      return form;
    }

    protected static Form1 Open(params string[] args)
    {
      return Open<Form1>(args);
    }

    protected static T Find<T>(Form form, string name) where T : Control
    {
      // The search includes nested controls, and Single throws unless exactly one control has the
      // name.
      return (T)form.Controls.Find(name, true).Single();
    }

    protected static string Text(Form form, string name)
    {
      return Find<Control>(form, name).Text;
    }

    protected static void Click(Form form, string name)
    {
      Find<Button>(form, name).PerformClick();
    }

    protected static void Select(Form form, string channel)
    {
      Find<ComboBox>(form, "cmbChannel").SelectedItem = channel;
    }

    protected static string[] Channels(Form form)
    {
      return Find<ComboBox>(form, "cmbChannel").Items.Cast<string>().ToArray();
    }

    /// <summary>
    /// Runs the action, records and closes each message box it shows, and hands each other dialog
    /// it opens to onDialog. Returns the message boxes' texts.
    /// </summary>
    protected static List<string> Messages(Action action, Action<Form> onDialog = null)
    {
      var texts = new List<string>();
      var handled = new HashSet<Form>();
      // A Windows Forms timer ticks on this thread's message loop, so it still fires while action
      // is blocked inside a modal dialog's loop.
      using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
      {
        timer.Tick += (sender, e) =>
        {
          // Modal leaves out the main window, and HashSet.Add returns false for a form already
          // seen, so each dialog is handled once even if it stays open across ticks.
          foreach (var form in Application.OpenForms.Cast<Form>().Where(form => form.Modal && handled.Add(form)).ToList())
          {
            // A form with a non-public msgbox_text field is taken as a message box, and closing it
            // lets the blocked action continue.
            var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (text != null)
            {
              texts.Add((string)text.GetValue(form));
              form.Close();
            }
            else
              onDialog(form);
          }
        };
        timer.Start();
        // The using block disposes the timer once action returns, so no tick outlives the action.
        action();
      }
      return texts;
    }

    /// <summary>
    /// A new install of the application in a lower-case folder (the /vsapath value is lower-cased):
    /// its main exe and the given extension modules, copied from the stand-in install.
    /// </summary>
    protected string TempInstall(params string[] extensionModules)
    {
      // Guid format N gives 32 lower-case hex digits with no hyphens, so the whole folder name
      // stays lower-case.
      var directory = Path.Combine(Path.GetTempPath(), "vsa" + Guid.NewGuid().ToString("N"));
      _tempDirectories.Add(directory);
      Directory.CreateDirectory(Path.Combine(directory, "Extensions", "modules"));
      File.Copy(Path.Combine(Vsa, "Agilent.SA.Vsa.Vector.exe"), Path.Combine(directory, "Agilent.SA.Vsa.Vector.exe"));
      // Every extension module is the same demo module copied under the given name.
      foreach (var module in extensionModules)
        File.Copy(Path.Combine(Vsa, "Extensions", "Demo", "Demo.Idn.Scpi.dll"), Path.Combine(directory, "Extensions", "modules", module));
      return directory;
    }

    protected static void WriteConfig(string listeners)
    {
      // Replaces any existing config with only the given listener elements.
      File.WriteAllText(ConfigPath, "<InterceptorConfig><Listeners>" + listeners + "</Listeners></InterceptorConfig>");
    }

    protected static XmlDocument LoadConfig()
    {
      var config = new XmlDocument();
      config.Load(ConfigPath);
      return config;
    }

    protected static string RunValue()
    {
      using (var run = Registry.CurrentUser.OpenSubKey(RUN_KEY_NAME))
        return (string)run.GetValue(RUN_VALUE_NAME);
    }

    /// <summary>
    /// The lines that a started stand-in (translator or help viewer) has logged, once it has.
    /// </summary>
    protected static string[] LoggedCommandLines(string exePath, int count)
    {
      var log = exePath + ".log";
      // Polls every 100 ms for at most 50 tries, about five seconds, until the log exists with at
      // least count lines. For example, count 2 keeps waiting while only the first start has
      // logged. The log is then read whatever its state.
      for (var wait = 0; wait < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); wait++)
        Thread.Sleep(100);
      return File.ReadAllLines(log);
    }
  }
}
