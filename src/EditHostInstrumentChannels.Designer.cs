namespace Agilent.Interceptor.Tools.VsaScpiConfig
{
  partial class EditHostInstrumentChannels
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblScpiChannel = new System.Windows.Forms.Label();
      this.txtScpiChannel = new System.Windows.Forms.TextBox();
      this.grdHostChannels = new System.Windows.Forms.DataGridView();
      this.colChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colParameters = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.grdHostChannels)).BeginInit();
      this.SuspendLayout();
      // 
      // lblScpiChannel
      // 
      this.lblScpiChannel.AutoSize = true;
      this.lblScpiChannel.Location = new System.Drawing.Point(12, 15);
      this.lblScpiChannel.Name = "lblScpiChannel";
      this.lblScpiChannel.Size = new System.Drawing.Size(76, 13);
      this.lblScpiChannel.TabIndex = 0;
      this.lblScpiChannel.Text = "SCPI Channel:";
      // 
      // txtScpiChannel
      // 
      this.txtScpiChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtScpiChannel.Location = new System.Drawing.Point(104, 12);
      this.txtScpiChannel.Name = "txtScpiChannel";
      this.txtScpiChannel.ReadOnly = true;
      this.txtScpiChannel.Size = new System.Drawing.Size(268, 20);
      this.txtScpiChannel.TabIndex = 1;
      // 
      // grdHostChannels
      // 
      this.grdHostChannels.AllowUserToAddRows = false;
      this.grdHostChannels.AllowUserToDeleteRows = false;
      this.grdHostChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.grdHostChannels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.grdHostChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChannel,
            this.colParameters});
      this.grdHostChannels.Location = new System.Drawing.Point(15, 41);
      this.grdHostChannels.Name = "grdHostChannels";
      this.grdHostChannels.Size = new System.Drawing.Size(357, 150);
      this.grdHostChannels.TabIndex = 2;
      // 
      // colChannel
      // 
      this.colChannel.HeaderText = "Host Instrument Channel";
      this.colChannel.Name = "colChannel";
      this.colChannel.ReadOnly = true;
      // 
      // colParameters
      // 
      this.colParameters.HeaderText = "Setting";
      this.colParameters.Name = "colParameters";
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Location = new System.Drawing.Point(214, 201);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(76, 26);
      this.btnOk.TabIndex = 3;
      this.btnOk.Text = "&OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(296, 201);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(76, 26);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "&Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // EditHostInstrumentChannels
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(384, 239);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.grdHostChannels);
      this.Controls.Add(this.txtScpiChannel);
      this.Controls.Add(this.lblScpiChannel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EditHostInstrumentChannels";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Host Instrument Channels";
      ((System.ComponentModel.ISupportInitialize)(this.grdHostChannels)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblScpiChannel;
    private System.Windows.Forms.TextBox txtScpiChannel;
    private System.Windows.Forms.DataGridView grdHostChannels;
    private System.Windows.Forms.DataGridViewTextBoxColumn colChannel;
    private System.Windows.Forms.DataGridViewTextBoxColumn colParameters;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
  }
}
