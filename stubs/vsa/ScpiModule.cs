// Stand-in for a SCPI module of the analysis application (the default one or an extension's):
// one public class, with the public Idn method that answers *IDN? when built with IDN defined.
namespace StandIn.Scpi
{
  public class ScpiModule
  {
#if IDN
    public string Idn()
    {
      return "Stand-in,SCPI Module,0," + GetType().Assembly.GetName().Name;
    }
#endif
  }
}
