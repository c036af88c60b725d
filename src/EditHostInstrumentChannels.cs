namespace Agilent.Interceptor.Tools.VsaScpiConfig
{
  #region Using Directives

  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Agilent.Interceptor.Framework;

  #endregion

  /// <summary>
  /// Shows the host instrument's own channel settings beside the selected SCPI channel, so that a
  /// conflict between the two can be resolved by changing the host's setting.
  /// </summary>
  public partial class EditHostInstrumentChannels : Form
  {
    private IInstrumentConfig _HostAdaptor;

    public EditHostInstrumentChannels()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Each row holds one host listener (None left out), its type in the Tag and the host's setting
    /// when shown in the Tag of its settings cell. The row the host reports in use for the SCPI
    /// channel's parameters is marked as the conflict.
    /// </summary>
    public void Populate(ListenerConfig scpiChannel, IInstrumentConfig hostAdaptor)
    {
      _HostAdaptor = hostAdaptor;
      txtScpiChannel.Text = (ListenerConfig.GetChannelFullName(scpiChannel.ListenerMode) + " " + scpiChannel.Parameters).Trim();
      grdHostChannels.Rows.Clear();
      foreach (var listenerType in hostAdaptor.GetSupportedListeners())
      {
        if (listenerType == ListenerType.None)
          continue;
        var parameters = hostAdaptor.GetParameters(listenerType);
        var row = grdHostChannels.Rows[grdHostChannels.Rows.Add(ListenerConfig.GetChannelFullName(listenerType), parameters)];
        row.Tag = listenerType;
        row.Cells[colParameters.Index].Tag = parameters;
        if (listenerType == scpiChannel.ListenerMode && hostAdaptor.IsInUse(scpiChannel.ListenerMode, scpiChannel.Parameters))
        {
          row.ErrorText = "The host instrument uses this setting too. Change it here or change the SCPI channel.";
          row.DefaultCellStyle.BackColor = Color.MistyRose;
        }
      }
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      grdHostChannels.EndEdit();
      foreach (DataGridViewRow row in grdHostChannels.Rows)
      {
        var cell = row.Cells[colParameters.Index];
        var parameters = Convert.ToString(cell.Value);
        if (parameters != (string)cell.Tag)
          _HostAdaptor.SetParameters((ListenerType)row.Tag, parameters);
      }
      Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      Close();
    }
  }
}
