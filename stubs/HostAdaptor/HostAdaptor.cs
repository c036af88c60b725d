// Stand-in for the host instrument adaptor that the translator framework loads from its IOAdaptors
// folder. It keeps the host instrument's channel settings in a text file beside itself
// (HostAdaptor.txt), one ListenerType=parameters line each: read when it is created, rewritten by
// SetParameters.
[assembly: System.Reflection.AssemblyFileVersion("2.5.0.0")]

namespace StandIn.HostAdaptor
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using Agilent.Interceptor.Framework;

  public class HostInstrumentConfig : IInstrumentConfig
  {
    private readonly string _settingsPath = Path.ChangeExtension(typeof(HostInstrumentConfig).Assembly.Location, ".txt");
    private readonly Dictionary<ListenerType, string> _settings = new Dictionary<ListenerType, string>();

    public HostInstrumentConfig()
    {
      foreach (var line in File.ReadAllLines(_settingsPath))
      {
        var parts = line.Split(new char[] { '=' }, 2);
        _settings[(ListenerType)Enum.Parse(typeof(ListenerType), parts[0])] = parts[1];
      }
    }

    public List<ListenerType> GetSupportedListeners()
    {
      return new List<ListenerType>(_settings.Keys);
    }

    public bool IsInUse(ListenerType listenerType, string parameters)
    {
      return _settings.ContainsKey(listenerType) && string.Equals(_settings[listenerType].Trim(), parameters.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    public string GetParameters(ListenerType listenerType)
    {
      string parameters;
      return _settings.TryGetValue(listenerType, out parameters) ? parameters : "";
    }

    public void SetParameters(ListenerType listenerType, string parameters)
    {
      _settings[listenerType] = parameters;
      var lines = new List<string>();
      foreach (var setting in _settings)
        lines.Add(setting.Key + "=" + setting.Value);
      File.WriteAllLines(_settingsPath, lines);
    }
  }
}
