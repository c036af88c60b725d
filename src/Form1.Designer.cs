namespace VsaScpiConfig
{
  partial class Form1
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.btnStart = new System.Windows.Forms.Button();
      this.imgLstButtons = new System.Windows.Forms.ImageList(this.components);
      this.btnStop = new System.Windows.Forms.Button();
      this.chkEnableOnStartup = new System.Windows.Forms.CheckBox();
      this.cmbChannel = new System.Windows.Forms.ComboBox();
      this.btnConflict = new System.Windows.Forms.Button();
      this.txtBoardId = new System.Windows.Forms.TextBox();
      this.lblChannel = new System.Windows.Forms.Label();
      this.lblBoardId = new System.Windows.Forms.Label();
      this.lblPrimaryAddress = new System.Windows.Forms.Label();
      this.txtPrimaryAddress = new System.Windows.Forms.TextBox();
      this.lblPortSocket = new System.Windows.Forms.Label();
      this.txtPortSocket = new System.Windows.Forms.TextBox();
      this.lblUsbName = new System.Windows.Forms.Label();
      this.txtUsbName = new System.Windows.Forms.TextBox();
      this.btnApply = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnDetails = new System.Windows.Forms.Button();
      this.lblPortTelnet = new System.Windows.Forms.Label();
      this.txtPortTelnet = new System.Windows.Forms.TextBox();
      this.grpDetails = new System.Windows.Forms.GroupBox();
      this.btnIoAdaptorDetails = new System.Windows.Forms.Button();
      this.cmbVsaVersion = new System.Windows.Forms.ComboBox();
      this.txtVsaScpiVersion = new System.Windows.Forms.TextBox();
      this.txtIoAdaptorVersion = new System.Windows.Forms.TextBox();
      this.txtTranslatorVersion = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.txtIoAdaptorPath = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.txtTranslatorPath = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.txtVsaRemotePort = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.lblVsaPath = new System.Windows.Forms.Label();
      this.txtScpiConfigPath = new System.Windows.Forms.TextBox();
      this.txtVsaScpiPath = new System.Windows.Forms.TextBox();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.txtAddress = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.txtWarningMessage = new System.Windows.Forms.TextBox();
      this.lblWarningIcon = new System.Windows.Forms.Label();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this.grpDetails.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.SuspendLayout();
      // 
      // btnStart
      // 
      this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnStart.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnStart.Enabled = false;
      this.btnStart.ImageIndex = 1;
      this.btnStart.ImageList = this.imgLstButtons;
      this.btnStart.Location = new System.Drawing.Point(102, 370);
      this.btnStart.Name = "btnStart";
      this.btnStart.Size = new System.Drawing.Size(34, 34);
      this.btnStart.TabIndex = 0;
      this.btnStart.UseVisualStyleBackColor = true;
      this.btnStart.Visible = false;
      // 
      // imgLstButtons
      // 
      this.imgLstButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstButtons.ImageStream")));
      this.imgLstButtons.TransparentColor = System.Drawing.Color.Red;
      this.imgLstButtons.Images.SetKeyName(0, "run.bmp");
      this.imgLstButtons.Images.SetKeyName(1, "run_disabled.bmp");
      this.imgLstButtons.Images.SetKeyName(2, "stop.bmp");
      this.imgLstButtons.Images.SetKeyName(3, "stop_disabled.bmp");
      this.imgLstButtons.Images.SetKeyName(4, "warning.png");
      // 
      // btnStop
      // 
      this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnStop.ImageIndex = 2;
      this.btnStop.ImageList = this.imgLstButtons;
      this.btnStop.Location = new System.Drawing.Point(142, 370);
      this.btnStop.Name = "btnStop";
      this.btnStop.Size = new System.Drawing.Size(34, 34);
      this.btnStop.TabIndex = 1;
      this.btnStop.UseVisualStyleBackColor = true;
      this.btnStop.Visible = false;
      // 
      // chkEnableOnStartup
      // 
      this.chkEnableOnStartup.AutoSize = true;
      this.chkEnableOnStartup.Location = new System.Drawing.Point(15, 12);
      this.chkEnableOnStartup.Name = "chkEnableOnStartup";
      this.chkEnableOnStartup.Size = new System.Drawing.Size(136, 17);
      this.chkEnableOnStartup.TabIndex = 0;
      this.chkEnableOnStartup.Text = "Enable SCPI on startup";
      this.chkEnableOnStartup.UseVisualStyleBackColor = true;
      // 
      // cmbChannel
      // 
      this.cmbChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbChannel.FormattingEnabled = true;
      this.cmbChannel.Location = new System.Drawing.Point(96, 35);
      this.cmbChannel.Name = "cmbChannel";
      this.cmbChannel.Size = new System.Drawing.Size(129, 21);
      this.cmbChannel.TabIndex = 2;
      this.cmbChannel.SelectedIndexChanged += new System.EventHandler(this.cmbChannel_SelectedIndexChanged);
      // 
      // btnConflict
      // 
      this.btnConflict.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnConflict.ImageIndex = 4;
      this.btnConflict.ImageList = this.imgLstButtons;
      this.btnConflict.Location = new System.Drawing.Point(96, 61);
      this.btnConflict.Name = "btnConflict";
      this.btnConflict.Size = new System.Drawing.Size(129, 34);
      this.btnConflict.TabIndex = 13;
      this.btnConflict.Text = "Resolve Conflict...";
      this.btnConflict.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnConflict.UseVisualStyleBackColor = true;
      this.btnConflict.Visible = false;
      this.btnConflict.Click += new System.EventHandler(this.btnConflict_Click);
      // 
      // txtBoardId
      // 
      this.txtBoardId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtBoardId.Location = new System.Drawing.Point(289, 35);
      this.txtBoardId.Name = "txtBoardId";
      this.txtBoardId.Size = new System.Drawing.Size(56, 20);
      this.txtBoardId.TabIndex = 3;
      this.txtBoardId.Text = "0";
      // 
      // lblChannel
      // 
      this.lblChannel.AutoSize = true;
      this.lblChannel.Location = new System.Drawing.Point(14, 38);
      this.lblChannel.Name = "lblChannel";
      this.lblChannel.Size = new System.Drawing.Size(49, 13);
      this.lblChannel.TabIndex = 5;
      this.lblChannel.Text = "Channel:";
      // 
      // lblBoardId
      // 
      this.lblBoardId.AutoSize = true;
      this.lblBoardId.Location = new System.Drawing.Point(231, 39);
      this.lblBoardId.Name = "lblBoardId";
      this.lblBoardId.Size = new System.Drawing.Size(52, 13);
      this.lblBoardId.TabIndex = 6;
      this.lblBoardId.Text = "Board ID:";
      // 
      // lblPrimaryAddress
      // 
      this.lblPrimaryAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblPrimaryAddress.AutoSize = true;
      this.lblPrimaryAddress.Location = new System.Drawing.Point(367, 38);
      this.lblPrimaryAddress.Name = "lblPrimaryAddress";
      this.lblPrimaryAddress.Size = new System.Drawing.Size(85, 13);
      this.lblPrimaryAddress.TabIndex = 8;
      this.lblPrimaryAddress.Text = "Primary Address:";
      // 
      // txtPrimaryAddress
      // 
      this.txtPrimaryAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.txtPrimaryAddress.Location = new System.Drawing.Point(458, 35);
      this.txtPrimaryAddress.Name = "txtPrimaryAddress";
      this.txtPrimaryAddress.Size = new System.Drawing.Size(51, 20);
      this.txtPrimaryAddress.TabIndex = 7;
      this.txtPrimaryAddress.Text = "18";
      // 
      // lblPortSocket
      // 
      this.lblPortSocket.AutoSize = true;
      this.lblPortSocket.BackColor = System.Drawing.SystemColors.Control;
      this.lblPortSocket.Location = new System.Drawing.Point(231, 49);
      this.lblPortSocket.Name = "lblPortSocket";
      this.lblPortSocket.Size = new System.Drawing.Size(29, 13);
      this.lblPortSocket.TabIndex = 10;
      this.lblPortSocket.Text = "Port:";
      // 
      // txtPortSocket
      // 
      this.txtPortSocket.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtPortSocket.Location = new System.Drawing.Point(289, 46);
      this.txtPortSocket.Name = "txtPortSocket";
      this.txtPortSocket.Size = new System.Drawing.Size(56, 20);
      this.txtPortSocket.TabIndex = 4;
      this.txtPortSocket.Text = "5025";
      this.txtPortSocket.TextChanged += new System.EventHandler(this.txtPortSocket_TextChanged);
      // 
      // lblUsbName
      // 
      this.lblUsbName.AutoSize = true;
      this.lblUsbName.Location = new System.Drawing.Point(231, 69);
      this.lblUsbName.Name = "lblUsbName";
      this.lblUsbName.Size = new System.Drawing.Size(38, 13);
      this.lblUsbName.TabIndex = 12;
      this.lblUsbName.Text = "Name:";
      // 
      // txtUsbName
      // 
      this.txtUsbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtUsbName.Location = new System.Drawing.Point(289, 66);
      this.txtUsbName.Name = "txtUsbName";
      this.txtUsbName.Size = new System.Drawing.Size(220, 20);
      this.txtUsbName.TabIndex = 6;
      this.txtUsbName.Text = "Keysight VSA SCPI";
      // 
      // btnApply
      // 
      this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnApply.Location = new System.Drawing.Point(269, 374);
      this.btnApply.Name = "btnApply";
      this.btnApply.Size = new System.Drawing.Size(76, 26);
      this.btnApply.TabIndex = 10;
      this.btnApply.Text = "&Apply";
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Visible = false;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnOk.Location = new System.Drawing.Point(351, 374);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(76, 26);
      this.btnOk.TabIndex = 11;
      this.btnOk.Text = "&OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(433, 374);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(76, 26);
      this.btnCancel.TabIndex = 12;
      this.btnCancel.Text = "&Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnDetails
      // 
      this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnDetails.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnDetails.Location = new System.Drawing.Point(14, 374);
      this.btnDetails.Name = "btnDetails";
      this.btnDetails.Size = new System.Drawing.Size(76, 26);
      this.btnDetails.TabIndex = 9;
      this.btnDetails.Text = "&Details >>";
      this.btnDetails.UseVisualStyleBackColor = true;
      this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
      // 
      // lblPortTelnet
      // 
      this.lblPortTelnet.AutoSize = true;
      this.lblPortTelnet.Location = new System.Drawing.Point(231, 59);
      this.lblPortTelnet.Name = "lblPortTelnet";
      this.lblPortTelnet.Size = new System.Drawing.Size(29, 13);
      this.lblPortTelnet.TabIndex = 18;
      this.lblPortTelnet.Text = "Port:";
      // 
      // txtPortTelnet
      // 
      this.txtPortTelnet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtPortTelnet.Location = new System.Drawing.Point(291, 56);
      this.txtPortTelnet.Name = "txtPortTelnet";
      this.txtPortTelnet.Size = new System.Drawing.Size(56, 20);
      this.txtPortTelnet.TabIndex = 5;
      this.txtPortTelnet.Text = "5024";
      this.txtPortTelnet.TextChanged += new System.EventHandler(this.txtPortSocket_TextChanged);
      // 
      // grpDetails
      // 
      this.grpDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.grpDetails.Controls.Add(this.btnIoAdaptorDetails);
      this.grpDetails.Controls.Add(this.cmbVsaVersion);
      this.grpDetails.Controls.Add(this.txtVsaScpiVersion);
      this.grpDetails.Controls.Add(this.txtIoAdaptorVersion);
      this.grpDetails.Controls.Add(this.txtTranslatorVersion);
      this.grpDetails.Controls.Add(this.label4);
      this.grpDetails.Controls.Add(this.txtIoAdaptorPath);
      this.grpDetails.Controls.Add(this.label3);
      this.grpDetails.Controls.Add(this.txtTranslatorPath);
      this.grpDetails.Controls.Add(this.label2);
      this.grpDetails.Controls.Add(this.txtVsaRemotePort);
      this.grpDetails.Controls.Add(this.label1);
      this.grpDetails.Controls.Add(this.label5);
      this.grpDetails.Controls.Add(this.lblVsaPath);
      this.grpDetails.Controls.Add(this.txtScpiConfigPath);
      this.grpDetails.Controls.Add(this.txtVsaScpiPath);
      this.grpDetails.Location = new System.Drawing.Point(16, 211);
      this.grpDetails.Name = "grpDetails";
      this.grpDetails.Size = new System.Drawing.Size(492, 159);
      this.grpDetails.TabIndex = 8;
      this.grpDetails.TabStop = false;
      this.grpDetails.Text = "Details";
      // 
      // btnIoAdaptorDetails
      // 
      this.btnIoAdaptorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnIoAdaptorDetails.Location = new System.Drawing.Point(341, 133);
      this.btnIoAdaptorDetails.Name = "btnIoAdaptorDetails";
      this.btnIoAdaptorDetails.Size = new System.Drawing.Size(25, 23);
      this.btnIoAdaptorDetails.TabIndex = 8;
      this.btnIoAdaptorDetails.Text = "...";
      this.btnIoAdaptorDetails.UseVisualStyleBackColor = true;
      this.btnIoAdaptorDetails.Click += new System.EventHandler(this.btnIoAdaptorDetails_Click);
      // 
      // cmbVsaVersion
      // 
      this.cmbVsaVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbVsaVersion.Enabled = false;
      this.cmbVsaVersion.FormattingEnabled = true;
      this.cmbVsaVersion.Location = new System.Drawing.Point(372, 22);
      this.cmbVsaVersion.Name = "cmbVsaVersion";
      this.cmbVsaVersion.Size = new System.Drawing.Size(113, 21);
      this.cmbVsaVersion.TabIndex = 1;
      this.cmbVsaVersion.Text = "Latest";
      // 
      // txtVsaScpiVersion
      // 
      this.txtVsaScpiVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.txtVsaScpiVersion.Location = new System.Drawing.Point(372, 80);
      this.txtVsaScpiVersion.Name = "txtVsaScpiVersion";
      this.txtVsaScpiVersion.ReadOnly = true;
      this.txtVsaScpiVersion.Size = new System.Drawing.Size(114, 20);
      this.txtVsaScpiVersion.TabIndex = 4;
      // 
      // txtIoAdaptorVersion
      // 
      this.txtIoAdaptorVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.txtIoAdaptorVersion.Location = new System.Drawing.Point(372, 135);
      this.txtIoAdaptorVersion.Name = "txtIoAdaptorVersion";
      this.txtIoAdaptorVersion.ReadOnly = true;
      this.txtIoAdaptorVersion.Size = new System.Drawing.Size(114, 20);
      this.txtIoAdaptorVersion.TabIndex = 9;
      // 
      // txtTranslatorVersion
      // 
      this.txtTranslatorVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.txtTranslatorVersion.Location = new System.Drawing.Point(372, 109);
      this.txtTranslatorVersion.Name = "txtTranslatorVersion";
      this.txtTranslatorVersion.ReadOnly = true;
      this.txtTranslatorVersion.Size = new System.Drawing.Size(114, 20);
      this.txtTranslatorVersion.TabIndex = 6;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(9, 138);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(124, 13);
      this.label4.TabIndex = 22;
      this.label4.Text = "Host Instrument Adaptor:";
      // 
      // txtIoAdaptorPath
      // 
      this.txtIoAdaptorPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtIoAdaptorPath.Location = new System.Drawing.Point(139, 135);
      this.txtIoAdaptorPath.Name = "txtIoAdaptorPath";
      this.txtIoAdaptorPath.ReadOnly = true;
      this.txtIoAdaptorPath.Size = new System.Drawing.Size(196, 20);
      this.txtIoAdaptorPath.TabIndex = 7;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(6, 112);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(112, 13);
      this.label3.TabIndex = 20;
      this.label3.Text = "Translator Framework:";
      // 
      // txtTranslatorPath
      // 
      this.txtTranslatorPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtTranslatorPath.Location = new System.Drawing.Point(138, 109);
      this.txtTranslatorPath.Name = "txtTranslatorPath";
      this.txtTranslatorPath.ReadOnly = true;
      this.txtTranslatorPath.Size = new System.Drawing.Size(228, 20);
      this.txtTranslatorPath.TabIndex = 5;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(9, 25);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(93, 13);
      this.label2.TabIndex = 18;
      this.label2.Text = "VSA Remote Port:";
      // 
      // txtVsaRemotePort
      // 
      this.txtVsaRemotePort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtVsaRemotePort.Location = new System.Drawing.Point(139, 22);
      this.txtVsaRemotePort.Name = "txtVsaRemotePort";
      this.txtVsaRemotePort.ReadOnly = true;
      this.txtVsaRemotePort.Size = new System.Drawing.Size(152, 20);
      this.txtVsaRemotePort.TabIndex = 0;
      this.txtVsaRemotePort.Text = "60189";
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(297, 25);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(69, 13);
      this.label1.TabIndex = 16;
      this.label1.Text = "VSA Version:";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(9, 57);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(91, 13);
      this.label5.TabIndex = 14;
      this.label5.Text = "VSA SCPI Config:";
      // 
      // lblVsaPath
      // 
      this.lblVsaPath.AutoSize = true;
      this.lblVsaPath.Location = new System.Drawing.Point(9, 83);
      this.lblVsaPath.Name = "lblVsaPath";
      this.lblVsaPath.Size = new System.Drawing.Size(96, 13);
      this.lblVsaPath.TabIndex = 14;
      this.lblVsaPath.Text = "VSA SCPI Module:";
      // 
      // txtScpiConfigPath
      // 
      this.txtScpiConfigPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtScpiConfigPath.Location = new System.Drawing.Point(138, 54);
      this.txtScpiConfigPath.Name = "txtScpiConfigPath";
      this.txtScpiConfigPath.ReadOnly = true;
      this.txtScpiConfigPath.Size = new System.Drawing.Size(348, 20);
      this.txtScpiConfigPath.TabIndex = 2;
      // 
      // txtVsaScpiPath
      // 
      this.txtVsaScpiPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtVsaScpiPath.Location = new System.Drawing.Point(138, 80);
      this.txtVsaScpiPath.Name = "txtVsaScpiPath";
      this.txtVsaScpiPath.ReadOnly = true;
      this.txtVsaScpiPath.Size = new System.Drawing.Size(228, 20);
      this.txtVsaScpiPath.TabIndex = 3;
      // 
      // txtAddress
      // 
      this.txtAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtAddress.Location = new System.Drawing.Point(234, 9);
      this.txtAddress.Name = "txtAddress";
      this.txtAddress.ReadOnly = true;
      this.txtAddress.Size = new System.Drawing.Size(275, 20);
      this.txtAddress.TabIndex = 1;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(177, 13);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(48, 13);
      this.label6.TabIndex = 5;
      this.label6.Text = "Address:";
      // 
      // txtWarningMessage
      // 
      this.txtWarningMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtWarningMessage.Location = new System.Drawing.Point(55, 99);
      this.txtWarningMessage.Multiline = true;
      this.txtWarningMessage.Name = "txtWarningMessage";
      this.txtWarningMessage.ReadOnly = true;
      this.txtWarningMessage.Size = new System.Drawing.Size(454, 105);
      this.txtWarningMessage.TabIndex = 1;
      this.txtWarningMessage.Visible = false;
      // 
      // lblWarningIcon
      // 
      this.lblWarningIcon.ImageIndex = 4;
      this.lblWarningIcon.ImageList = this.imgLstButtons;
      this.lblWarningIcon.Location = new System.Drawing.Point(13, 99);
      this.lblWarningIcon.Name = "lblWarningIcon";
      this.lblWarningIcon.Size = new System.Drawing.Size(36, 35);
      this.lblWarningIcon.TabIndex = 20;
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // Form1
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(519, 412);
      this.Controls.Add(this.lblWarningIcon);
      this.Controls.Add(this.txtWarningMessage);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnApply);
      this.Controls.Add(this.grpDetails);
      this.Controls.Add(this.lblUsbName);
      this.Controls.Add(this.txtUsbName);
      this.Controls.Add(this.lblPortTelnet);
      this.Controls.Add(this.txtPortTelnet);
      this.Controls.Add(this.btnDetails);
      this.Controls.Add(this.lblPortSocket);
      this.Controls.Add(this.txtPortSocket);
      this.Controls.Add(this.lblPrimaryAddress);
      this.Controls.Add(this.txtPrimaryAddress);
      this.Controls.Add(this.lblBoardId);
      this.Controls.Add(this.txtAddress);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.lblChannel);
      this.Controls.Add(this.txtBoardId);
      this.Controls.Add(this.cmbChannel);
      this.Controls.Add(this.chkEnableOnStartup);
      this.Controls.Add(this.btnStop);
      this.Controls.Add(this.btnConflict);
      this.Controls.Add(this.btnStart);
      this.HelpButton = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(535, 38);
      this.Name = "Form1";
      this.Text = "VSA SCPI Configuration";
      this.Load += new System.EventHandler(this.Form1_Load);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form1_HelpRequested);
      this.grpDetails.ResumeLayout(false);
      this.grpDetails.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button btnStart;
    private System.Windows.Forms.ImageList imgLstButtons;
    private System.Windows.Forms.Button btnStop;
    private System.Windows.Forms.CheckBox chkEnableOnStartup;
    private System.Windows.Forms.ComboBox cmbChannel;
    private System.Windows.Forms.Button btnConflict;
    private System.Windows.Forms.TextBox txtBoardId;
    private System.Windows.Forms.Label lblChannel;
    private System.Windows.Forms.Label lblBoardId;
    private System.Windows.Forms.Label lblPrimaryAddress;
    private System.Windows.Forms.TextBox txtPrimaryAddress;
    private System.Windows.Forms.Label lblPortSocket;
    private System.Windows.Forms.TextBox txtPortSocket;
    private System.Windows.Forms.Label lblUsbName;
    private System.Windows.Forms.TextBox txtUsbName;
    private System.Windows.Forms.Button btnApply;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnDetails;
    private System.Windows.Forms.Label lblPortTelnet;
    private System.Windows.Forms.TextBox txtPortTelnet;
    private System.Windows.Forms.GroupBox grpDetails;
    private System.Windows.Forms.TextBox txtVsaScpiVersion;
    private System.Windows.Forms.TextBox txtIoAdaptorVersion;
    private System.Windows.Forms.TextBox txtTranslatorVersion;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox txtIoAdaptorPath;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox txtTranslatorPath;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtVsaRemotePort;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label lblVsaPath;
    private System.Windows.Forms.TextBox txtVsaScpiPath;
    private System.Windows.Forms.ComboBox cmbVsaVersion;
    private System.Windows.Forms.Button btnIoAdaptorDetails;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TextBox txtScpiConfigPath;
    private System.Windows.Forms.TextBox txtAddress;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox txtWarningMessage;
    private System.Windows.Forms.Label lblWarningIcon;
    private System.Windows.Forms.ErrorProvider errorProvider1;
  }
}
