/*
 * Exercises the configuration form's validation, module discovery, state loading, example
 * addresses and install lookup through helpers inherited from FormDriver. Each form test opens the
 * form with Open, drives controls by name, and checks the messages captured by Messages around a
 * click along with the config file at ConfigPath. The module test compiles an extra assembly into
 * a temporary install before opening the form. The install test writes registry subkeys and
 * removes them in a finally block.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Agilent.Interceptor.Tools.VsaScpiConfig;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace VsaScpiConfig.Tests
{
  /// <summary>
  /// The rules, branches and error paths that the jobs rest on.
  /// </summary>
  public class RuleTests : FormDriver
  {
    /// <summary>
    /// Each row gives a channel, the text box holding the bad value, that value and the single
    /// message expected; 21 is outside both GPIB primary ranges.
    /// </summary>
    [Theory]
    [InlineData("GPIB", "txtBoardId", "x", "Invalid GPIB Board Address: x")]
    [InlineData("GPIB", "txtBoardId", "-1", "Invalid GPIB Board Address: -1")]
    [InlineData("GPIB", "txtPrimaryAddress", "x", "Invalid GPIB Primary Address: x.  Valid address ranges are [0,20] and [22,30].")]
    [InlineData("GPIB", "txtPrimaryAddress", "21", "Invalid GPIB Primary Address: 21.  Valid address ranges are [0,20] and [22,30].")]
    [InlineData("GPIB", "txtPrimaryAddress", "31", "Invalid GPIB Primary Address: 31.  Valid address ranges are [0,20] and [22,30].")]
    [InlineData("USB", "txtUsbName", " ", "Invalid USB name.  Must have a non-empty name.")]
    [InlineData("LAN Socket", "txtPortSocket", "x", "Invalid Port - Not a parsable integer number: x")]
    [InlineData("LAN Telnet", "txtPortTelnet", "x", "Invalid Port - Not a parsable integer number: x")]
    public void Ok_RejectsAnInvalidSettingAndLeavesTheFileUnwritten(string channel, string box, string value, string message)
    {
      var form = Open();
      // Typed before the channel is chosen, whose conflict check enables OK again.
      Find<System.Windows.Forms.TextBox>(form, box).Text = value;
      Select(form, channel);

      // Exactly one message is expected, and the absent file plus the undisposed form show that OK
      // neither wrote nor closed.
      Assert.Equal(new[] { message }, Messages(() => Click(form, "btnOk")));
      Assert.False(File.Exists(ConfigPath));
      Assert.False(form.IsDisposed);
    }

    [Fact]
    public void Modules_TwoAnsweringIdnAreWarnedAboutAndWrittenFirstAndOneWithoutAClassIsLeftOut()
    {
      var vsa = TempInstall("One.Scpi.dll", "Two.Scpi.dll");
      // The compiled assembly holds only an interface and an abstract class, so no concrete module
      // type exists in NoClass.Scpi.dll.
      var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
        new CompilerParameters { OutputAssembly = Path.Combine(vsa, "Extensions", "modules", "NoClass.Scpi.dll") },
        "namespace NoClass { public interface IModule { string Idn(); } public abstract class Module : IModule { public abstract string Idn(); } }");
      Assert.False(compiled.Errors.HasErrors);
      var form = Open("/vsapath:" + vsa);

      var warning = Assert.Single(Messages(() => Click(form, "btnOk")));

      Assert.StartsWith("More than one non-primary SCPI module was found that supports *IDN?.", warning);
      Assert.Contains(Path.Combine(vsa, "Extensions", "modules", "One.Scpi.dll"), warning);
      Assert.Contains(Path.Combine(vsa, "Extensions", "modules", "Two.Scpi.dll"), warning);
      var behaviors = LoadConfig().SelectNodes("//Behavior").Cast<System.Xml.XmlNode>().Select(behavior => behavior.Attributes["title"].Value + "|" + behavior.Attributes["class"].Value).ToList();
      // Take(2) is sorted before comparing, so only that both IDN modules come first is asserted,
      // not their order.
      Assert.Equal(new[] { "One.Scpi|StandIn.Scpi.ScpiModule", "Two.Scpi|StandIn.Scpi.ScpiModule" }, behaviors.Take(2).OrderBy(behavior => behavior));
      // The default module is missing from this install: it is written all the same, without a class.
      Assert.Equal(new[] { "Agilent.SA.Vsa.Scpi|" }, behaviors.Skip(2));
    }

    [Fact]
    public void LoadState_ReadsGpibAsBoardThenPrimaryAndDisablesAnUnknownTitle()
    {
      // GPIB text is read as board then primary, so "3,22" gives board 3 and primary 22.
      WriteConfig("<Listener title='GPIB' enabled='true'>3,22</Listener>");
      var form = Open();
      Assert.Equal("GPIB", Text(form, "cmbChannel"));
      Assert.Equal("3", Text(form, "txtBoardId"));
      Assert.Equal("22", Text(form, "txtPrimaryAddress"));

      // Serial is not a channel the combo offers, so the form falls back to (Disabled).
      WriteConfig("<Listener title='Serial' enabled='true'>1</Listener>");
      Assert.Equal("(Disabled)", Text(Open(), "cmbChannel"));
    }

    [Fact]
    public void ExampleAddress_FillsUsbFieldsWithDefaultsAndShowsTelnet()
    {
      var form = Open();
      // A full name "A,0x1234,B" supplies the product and serial fields; a bare "A" gets 0x0A0B
      // and Unknown in their place.
      foreach (var usb in new[] { Tuple.Create("A,0x1234,B", "USB0::0x0957::0x1234::B::0::INSTR"), Tuple.Create("A", "USB0::0x0957::0x0A0B::Unknown::0::INSTR") })
      {
        // Selecting (Disabled) first makes the USB selection below a real change of channel on
        // every round.
        Select(form, "(Disabled)");
        Find<System.Windows.Forms.TextBox>(form, "txtUsbName").Text = usb.Item1;
        Select(form, "USB");
        Assert.Equal(usb.Item2, Text(form, "txtAddress"));
      }

      Select(form, "LAN Telnet");
      Assert.Equal("telnet " + Environment.MachineName + " 5024", Text(form, "txtAddress"));
    }

    [Fact]
    public void GetLatestInstalledVsaInfo_ChoosesTheHighestBuildWhoseFolderExists()
    {
      var latest = TempInstall();
      // Opened writable so the version subkeys can be created and deleted.
      using (var installation = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Agilent\VSA\Installation", true))
      {
        // 14.0 has the highest build but no folder, so 13.5 should win; 9.0 exists but is lower.
        var entries = new[] { Tuple.Create("9.0", TempInstall(), "9.0.0.0"), Tuple.Create("13.5", latest, "13.5.0.0"), Tuple.Create("14.0", "/no/such/folder", "14.0.1.0") };
        foreach (var entry in entries)
        {
          using (var version = installation.CreateSubKey(entry.Item1))
          {
            version.SetValue("InstallPath", entry.Item2);
            version.SetValue("BuildNumber", entry.Item3);
          }
        }
        try
        {
          var info = VsaUtilities.GetLatestInstalledVsaInfo();

          Assert.Equal(latest, info.InstallPath.FullName);
          Assert.Equal(new Version(13, 5, 0, 0), info.BuildNumber);
          Assert.Equal(Path.GetDirectoryName(ConfigPath), info.UserSettingsPath);
        }
        finally
        {
          // Runs even when an assertion fails, so no test entries stay in the registry.
          foreach (var entry in entries)
            installation.DeleteSubKeyTree(entry.Item1);
        }
      }
    }
  }
}
