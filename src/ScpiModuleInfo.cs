namespace Agilent.Interceptor.Tools.VsaScpiConfig
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Reflection;

  /// <summary>
  /// One SCPI module, read without running it: the first exported non-abstract class is the module,
  /// and a public Idn method means it answers *IDN?. A missing file, or one without such a class,
  /// gives an empty FullClassName.
  /// </summary>
  public class ScpiModuleInfo
  {
    public ScpiModuleInfo(string fullPath)
    {
      FullPath = fullPath;
      DisplayName = Path.GetFileNameWithoutExtension(fullPath);
      FullClassName = "";
      if (!File.Exists(fullPath))
        return;
      var moduleClass = Assembly.ReflectionOnlyLoadFrom(fullPath).GetExportedTypes().FirstOrDefault(type => type.IsClass && !type.IsAbstract);
      if (moduleClass == null)
        return;
      FullClassName = moduleClass.FullName;
      HasIdn = moduleClass.GetMethods().Any(method => string.Equals(method.Name, "Idn", StringComparison.OrdinalIgnoreCase));
    }

    public string FullPath { get; }

    public string DisplayName { get; }

    public string FullClassName { get; }

    public bool HasIdn { get; }
  }
}
