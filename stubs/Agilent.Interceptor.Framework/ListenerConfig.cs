// Stand-in for the translator framework's listener types (Agilent.Interceptor.Framework), which
// can't be had here. Only the members that VsaScpiConfig calls are present.
namespace Agilent.Interceptor.Framework
{
  using System.Collections.Generic;

  public enum ListenerType
  {
    None,
    Gpib,
    Lan,
    LanSocket,
    LanTelnet,
    Usb
  }

  public class ListenerConfig
  {
    public ListenerType ListenerMode { get; set; }

    public string Parameters { get; set; }

    /// <summary>
    /// The names shown in the channel list; VsaScpiConfig matches them back to the type.
    /// </summary>
    public static string GetChannelFullName(ListenerType listenerType)
    {
      switch (listenerType)
      {
        case ListenerType.Gpib:
          return "GPIB";
        case ListenerType.Lan:
          return "LAN VXI-11";
        case ListenerType.LanSocket:
          return "LAN Socket";
        case ListenerType.LanTelnet:
          return "LAN Telnet";
        case ListenerType.Usb:
          return "USB";
        default:
          return "(Disabled)";
      }
    }
  }

  /// <summary>
  /// The host instrument adaptor: the channels the host instrument supports and its own settings
  /// for them.
  /// </summary>
  public interface IInstrumentConfig
  {
    List<ListenerType> GetSupportedListeners();

    bool IsInUse(ListenerType listenerType, string parameters);

    string GetParameters(ListenerType listenerType);

    void SetParameters(ListenerType listenerType, string parameters);
  }
}
