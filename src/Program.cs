/*
 * Passes command-line arguments to the main window before running its message loop.
 */
namespace VsaScpiConfig
{
  using System;
  using System.Windows.Forms;

  static class Program
  {
    [STAThread]
    static void Main(string[] args)
    {
      var form = new Form1();
      form.SetCommandLineArgs(args);
      Application.Run(form);
    }
  }
}
