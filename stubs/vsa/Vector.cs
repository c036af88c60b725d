// Stand-in for the analysis application's main exe, Agilent.SA.Vsa.Vector.exe: VsaScpiConfig reads
// only its file version.
[assembly: System.Reflection.AssemblyFileVersion("13.0.123.0")]

class Vector
{
  static void Main()
  {
  }
}
