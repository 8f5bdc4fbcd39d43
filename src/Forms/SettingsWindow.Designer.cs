namespace GitElteraLibrary.Forms
{
    partial class SettingsWindow
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsWindow));
            this.btnClose = new MaterialSkin.Controls.MaterialRaisedButton();
            this.txtServePort = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.label1 = new MaterialSkin.Controls.MaterialLabel();
            this.txtMailRecipients = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.materialLabel1 = new MaterialSkin.Controls.MaterialLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtEveryHours = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.chkActivateScheduling = new MaterialSkin.Controls.MaterialCheckBox();
            this.materialLabel2 = new MaterialSkin.Controls.MaterialLabel();
            this.btnGenerateIISDirectories = new MaterialSkin.Controls.MaterialRaisedButton();
            this.materialLabel3 = new MaterialSkin.Controls.MaterialLabel();
            this.txtAngularServerUrl = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.materialLabel4 = new MaterialSkin.Controls.MaterialLabel();
            this.txtDotnetServerUrl = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gbxProvisioning = new System.Windows.Forms.GroupBox();
            this.btnRegisterInstance = new MaterialSkin.Controls.MaterialRaisedButton();
            this.lblCurrentInstanceKey = new MaterialSkin.Controls.MaterialLabel();
            this.txtCurrentInstance = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.gbxOther = new System.Windows.Forms.GroupBox();
            this.btnManageSubscriptions = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnLogout = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnCancel = new MaterialSkin.Controls.MaterialRaisedButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbxProvisioning.SuspendLayout();
            this.gbxOther.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoSize = true;
            this.btnClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClose.Depth = 0;
            this.btnClose.Icon = null;
            this.btnClose.Location = new System.Drawing.Point(912, 330);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnClose.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnClose.Name = "btnClose";
            this.btnClose.Primary = true;
            this.btnClose.Size = new System.Drawing.Size(63, 36);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtServePort
            // 
            this.txtServePort.BackColor = System.Drawing.Color.White;
            this.txtServePort.Depth = 0;
            this.txtServePort.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.txtServePort.Hint = "";
            this.txtServePort.Location = new System.Drawing.Point(170, 27);
            this.txtServePort.MaxLength = 32767;
            this.txtServePort.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtServePort.Name = "txtServePort";
            this.txtServePort.PasswordChar = '\0';
            this.txtServePort.SelectedText = "";
            this.txtServePort.SelectionLength = 0;
            this.txtServePort.SelectionStart = 0;
            this.txtServePort.Size = new System.Drawing.Size(218, 23);
            this.txtServePort.TabIndex = 1;
            this.txtServePort.TabStop = false;
            this.txtServePort.Text = "4200";
            this.txtServePort.UseSystemPasswordChar = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Depth = 0;
            this.label1.Font = new System.Drawing.Font("Roboto", 11F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.Location = new System.Drawing.Point(16, 27);
            this.label1.MouseState = MaterialSkin.MouseState.HOVER;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 19);
            this.label1.TabIndex = 29;
            this.label1.Text = "Angular server port:";
            // 
            // txtMailRecipients
            // 
            this.txtMailRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailRecipients.BackColor = System.Drawing.Color.White;
            this.txtMailRecipients.Depth = 0;
            this.txtMailRecipients.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.txtMailRecipients.Hint = "";
            this.txtMailRecipients.Location = new System.Drawing.Point(166, 53);
            this.txtMailRecipients.MaxLength = 32767;
            this.txtMailRecipients.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtMailRecipients.Name = "txtMailRecipients";
            this.txtMailRecipients.PasswordChar = '\0';
            this.txtMailRecipients.SelectedText = "";
            this.txtMailRecipients.SelectionLength = 0;
            this.txtMailRecipients.SelectionStart = 0;
            this.txtMailRecipients.Size = new System.Drawing.Size(387, 23);
            this.txtMailRecipients.TabIndex = 2;
            this.txtMailRecipients.TabStop = false;
            this.txtMailRecipients.UseSystemPasswordChar = false;
            // 
            // materialLabel1
            // 
            this.materialLabel1.Depth = 0;
            this.materialLabel1.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel1.Location = new System.Drawing.Point(12, 55);
            this.materialLabel1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel1.Name = "materialLabel1";
            this.materialLabel1.Size = new System.Drawing.Size(132, 23);
            this.materialLabel1.TabIndex = 29;
            this.materialLabel1.Text = "Mail Recipients:";
            this.toolTip1.SetToolTip(this.materialLabel1, "notify the following mail addresses (separeted by a \";\")\r\n");
            // 
            // txtEveryHours
            // 
            this.txtEveryHours.Depth = 0;
            this.txtEveryHours.Hint = "";
            this.txtEveryHours.Location = new System.Drawing.Point(205, 19);
            this.txtEveryHours.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtEveryHours.MaxLength = 32767;
            this.txtEveryHours.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtEveryHours.Name = "txtEveryHours";
            this.txtEveryHours.PasswordChar = '\0';
            this.txtEveryHours.SelectedText = "";
            this.txtEveryHours.SelectionLength = 0;
            this.txtEveryHours.SelectionStart = 0;
            this.txtEveryHours.Size = new System.Drawing.Size(41, 23);
            this.txtEveryHours.TabIndex = 4;
            this.txtEveryHours.TabStop = false;
            this.txtEveryHours.UseSystemPasswordChar = false;
            this.txtEveryHours.Leave += new System.EventHandler(this.txtEveryHours_Leave);
            // 
            // chkActivateScheduling
            // 
            this.chkActivateScheduling.Depth = 0;
            this.chkActivateScheduling.Font = new System.Drawing.Font("Roboto", 10F);
            this.chkActivateScheduling.Location = new System.Drawing.Point(15, 19);
            this.chkActivateScheduling.Margin = new System.Windows.Forms.Padding(0);
            this.chkActivateScheduling.MouseLocation = new System.Drawing.Point(-1, -1);
            this.chkActivateScheduling.MouseState = MaterialSkin.MouseState.HOVER;
            this.chkActivateScheduling.Name = "chkActivateScheduling";
            this.chkActivateScheduling.Ripple = true;
            this.chkActivateScheduling.Size = new System.Drawing.Size(186, 20);
            this.chkActivateScheduling.TabIndex = 3;
            this.chkActivateScheduling.Text = "Activate Scheduling every";
            this.chkActivateScheduling.UseVisualStyleBackColor = true;
            this.chkActivateScheduling.CheckedChanged += new System.EventHandler(this.chkActivateScheduling_CheckedChanged);
            // 
            // materialLabel2
            // 
            this.materialLabel2.AutoSize = true;
            this.materialLabel2.Depth = 0;
            this.materialLabel2.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel2.Location = new System.Drawing.Point(252, 20);
            this.materialLabel2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new System.Drawing.Size(47, 19);
            this.materialLabel2.TabIndex = 29;
            this.materialLabel2.Text = "hours";
            // 
            // btnGenerateIISDirectories
            // 
            this.btnGenerateIISDirectories.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnGenerateIISDirectories.Depth = 0;
            this.btnGenerateIISDirectories.Icon = null;
            this.btnGenerateIISDirectories.Location = new System.Drawing.Point(18, 22);
            this.btnGenerateIISDirectories.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnGenerateIISDirectories.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnGenerateIISDirectories.Name = "btnGenerateIISDirectories";
            this.btnGenerateIISDirectories.Primary = true;
            this.btnGenerateIISDirectories.Size = new System.Drawing.Size(254, 27);
            this.btnGenerateIISDirectories.TabIndex = 30;
            this.btnGenerateIISDirectories.Text = "Create IIS Virtual Folders";
            this.btnGenerateIISDirectories.UseVisualStyleBackColor = true;
            this.btnGenerateIISDirectories.Click += new System.EventHandler(this.btnGenerateIISDirectories_Click);
            // 
            // materialLabel3
            // 
            this.materialLabel3.AutoSize = true;
            this.materialLabel3.Depth = 0;
            this.materialLabel3.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel3.Location = new System.Drawing.Point(16, 56);
            this.materialLabel3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel3.Name = "materialLabel3";
            this.materialLabel3.Size = new System.Drawing.Size(130, 19);
            this.materialLabel3.TabIndex = 35;
            this.materialLabel3.Text = "Angular server url:";
            // 
            // txtAngularServerUrl
            // 
            this.txtAngularServerUrl.BackColor = System.Drawing.Color.White;
            this.txtAngularServerUrl.Depth = 0;
            this.txtAngularServerUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.txtAngularServerUrl.Hint = "";
            this.txtAngularServerUrl.Location = new System.Drawing.Point(170, 56);
            this.txtAngularServerUrl.MaxLength = 32767;
            this.txtAngularServerUrl.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtAngularServerUrl.Name = "txtAngularServerUrl";
            this.txtAngularServerUrl.PasswordChar = '\0';
            this.txtAngularServerUrl.SelectedText = "";
            this.txtAngularServerUrl.SelectionLength = 0;
            this.txtAngularServerUrl.SelectionStart = 0;
            this.txtAngularServerUrl.Size = new System.Drawing.Size(218, 23);
            this.txtAngularServerUrl.TabIndex = 34;
            this.txtAngularServerUrl.TabStop = false;
            this.txtAngularServerUrl.Text = "localhost";
            this.txtAngularServerUrl.UseSystemPasswordChar = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.materialLabel4);
            this.groupBox1.Controls.Add(this.materialLabel3);
            this.groupBox1.Controls.Add(this.txtDotnetServerUrl);
            this.groupBox1.Controls.Add(this.txtServePort);
            this.groupBox1.Controls.Add(this.txtAngularServerUrl);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(16, 80);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 124);
            this.groupBox1.TabIndex = 36;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Server parameters";
            // 
            // materialLabel4
            // 
            this.materialLabel4.AutoSize = true;
            this.materialLabel4.Depth = 0;
            this.materialLabel4.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel4.Location = new System.Drawing.Point(16, 88);
            this.materialLabel4.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel4.Name = "materialLabel4";
            this.materialLabel4.Size = new System.Drawing.Size(133, 19);
            this.materialLabel4.TabIndex = 35;
            this.materialLabel4.Text = "Netcore server url:";
            // 
            // txtDotnetServerUrl
            // 
            this.txtDotnetServerUrl.BackColor = System.Drawing.Color.White;
            this.txtDotnetServerUrl.Depth = 0;
            this.txtDotnetServerUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.txtDotnetServerUrl.Hint = "";
            this.txtDotnetServerUrl.Location = new System.Drawing.Point(170, 88);
            this.txtDotnetServerUrl.MaxLength = 32767;
            this.txtDotnetServerUrl.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtDotnetServerUrl.Name = "txtDotnetServerUrl";
            this.txtDotnetServerUrl.PasswordChar = '\0';
            this.txtDotnetServerUrl.SelectedText = "";
            this.txtDotnetServerUrl.SelectionLength = 0;
            this.txtDotnetServerUrl.SelectionStart = 0;
            this.txtDotnetServerUrl.Size = new System.Drawing.Size(218, 23);
            this.txtDotnetServerUrl.TabIndex = 34;
            this.txtDotnetServerUrl.TabStop = false;
            this.txtDotnetServerUrl.UseSystemPasswordChar = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkActivateScheduling);
            this.groupBox2.Controls.Add(this.materialLabel2);
            this.groupBox2.Controls.Add(this.txtEveryHours);
            this.groupBox2.Controls.Add(this.txtMailRecipients);
            this.groupBox2.Controls.Add(this.materialLabel1);
            this.groupBox2.Location = new System.Drawing.Point(416, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(559, 124);
            this.groupBox2.TabIndex = 37;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Scheduling parameters";
            // 
            // gbxProvisioning
            // 
            this.gbxProvisioning.Controls.Add(this.btnManageSubscriptions);
            this.gbxProvisioning.Controls.Add(this.btnLogout);
            this.gbxProvisioning.Controls.Add(this.btnRegisterInstance);
            this.gbxProvisioning.Controls.Add(this.lblCurrentInstanceKey);
            this.gbxProvisioning.Controls.Add(this.txtCurrentInstance);
            this.gbxProvisioning.Location = new System.Drawing.Point(16, 229);
            this.gbxProvisioning.Name = "gbxProvisioning";
            this.gbxProvisioning.Size = new System.Drawing.Size(677, 92);
            this.gbxProvisioning.TabIndex = 38;
            this.gbxProvisioning.TabStop = false;
            this.gbxProvisioning.Text = "Provisioning";
            // 
            // btnRegisterInstance
            // 
            this.btnRegisterInstance.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRegisterInstance.Depth = 0;
            this.btnRegisterInstance.Icon = null;
            this.btnRegisterInstance.Location = new System.Drawing.Point(12, 22);
            this.btnRegisterInstance.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnRegisterInstance.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnRegisterInstance.Name = "btnRegisterInstance";
            this.btnRegisterInstance.Primary = true;
            this.btnRegisterInstance.Size = new System.Drawing.Size(197, 43);
            this.btnRegisterInstance.TabIndex = 34;
            this.btnRegisterInstance.Text = "Register instance for provisioning";
            this.btnRegisterInstance.UseVisualStyleBackColor = true;
            this.btnRegisterInstance.Click += new System.EventHandler(this.btnRegisterInstance_Click);
            // 
            // btnManageSubscriptions
            // 
            this.btnManageSubscriptions.Location = new System.Drawing.Point(319, 52);
            this.btnManageSubscriptions.Name = "btnManageSubscriptions";
            this.btnManageSubscriptions.Primary = true;
            this.btnManageSubscriptions.Size = new System.Drawing.Size(170, 30);
            this.btnManageSubscriptions.TabIndex = 41;
            this.btnManageSubscriptions.Text = "Manage subscriptions";
            this.btnManageSubscriptions.Click += new System.EventHandler(this.btnManageSubscriptions_Click);
            // 
            // btnLogout
            // 
            this.btnLogout.Location = new System.Drawing.Point(497, 52);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Primary = false;
            this.btnLogout.Size = new System.Drawing.Size(90, 30);
            this.btnLogout.TabIndex = 42;
            this.btnLogout.Text = "Logout";
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(830, 330);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Primary = false;
            this.btnCancel.Size = new System.Drawing.Size(74, 36);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblCurrentInstanceKey
            // 
            this.lblCurrentInstanceKey.AutoSize = true;
            this.lblCurrentInstanceKey.Depth = 0;
            this.lblCurrentInstanceKey.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblCurrentInstanceKey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblCurrentInstanceKey.Location = new System.Drawing.Point(216, 24);
            this.lblCurrentInstanceKey.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblCurrentInstanceKey.Name = "lblCurrentInstanceKey";
            this.lblCurrentInstanceKey.Size = new System.Drawing.Size(97, 19);
            this.lblCurrentInstanceKey.TabIndex = 40;
            this.lblCurrentInstanceKey.Text = "Instance key:";
            // 
            // txtCurrentInstance
            // 
            this.txtCurrentInstance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCurrentInstance.BackColor = System.Drawing.Color.White;
            this.txtCurrentInstance.Depth = 0;
            this.txtCurrentInstance.Enabled = false;
            this.txtCurrentInstance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.txtCurrentInstance.Hint = "";
            this.txtCurrentInstance.Location = new System.Drawing.Point(319, 20);
            this.txtCurrentInstance.MaxLength = 32767;
            this.txtCurrentInstance.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtCurrentInstance.Name = "txtCurrentInstance";
            this.txtCurrentInstance.PasswordChar = '\0';
            this.txtCurrentInstance.SelectedText = "";
            this.txtCurrentInstance.SelectionLength = 0;
            this.txtCurrentInstance.SelectionStart = 0;
            this.txtCurrentInstance.Size = new System.Drawing.Size(345, 23);
            this.txtCurrentInstance.TabIndex = 39;
            this.txtCurrentInstance.TabStop = false;
            this.txtCurrentInstance.UseSystemPasswordChar = false;
            // 
            // gbxOther
            // 
            this.gbxOther.Controls.Add(this.btnGenerateIISDirectories);
            this.gbxOther.Location = new System.Drawing.Point(699, 229);
            this.gbxOther.Name = "gbxOther";
            this.gbxOther.Size = new System.Drawing.Size(276, 92);
            this.gbxOther.TabIndex = 39;
            this.gbxOther.TabStop = false;
            this.gbxOther.Text = "Others";
            // 
            // SettingsWindow
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(989, 383);
            this.Controls.Add(this.gbxOther);
            this.Controls.Add(this.gbxProvisioning);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbxProvisioning.ResumeLayout(false);
            this.gbxProvisioning.PerformLayout();
            this.gbxOther.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private MaterialSkin.Controls.MaterialRaisedButton btnClose;
        private MaterialSkin.Controls.MaterialSingleLineTextField txtServePort;
        private MaterialSkin.Controls.MaterialLabel label1;
        private MaterialSkin.Controls.MaterialSingleLineTextField txtMailRecipients;
        private MaterialSkin.Controls.MaterialLabel materialLabel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private MaterialSkin.Controls.MaterialSingleLineTextField txtEveryHours;
        private MaterialSkin.Controls.MaterialCheckBox chkActivateScheduling;
        private MaterialSkin.Controls.MaterialLabel materialLabel2;
        private MaterialSkin.Controls.MaterialRaisedButton btnGenerateIISDirectories;
        private MaterialSkin.Controls.MaterialLabel materialLabel3;
        private MaterialSkin.Controls.MaterialSingleLineTextField txtAngularServerUrl;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox gbxProvisioning;
        private System.Windows.Forms.GroupBox gbxOther;
        private MaterialSkin.Controls.MaterialLabel materialLabel4;
        private MaterialSkin.Controls.MaterialSingleLineTextField txtDotnetServerUrl;
        private MaterialSkin.Controls.MaterialLabel lblCurrentInstanceKey;
        private MaterialSkin.Controls.MaterialSingleLineTextField txtCurrentInstance;
        private MaterialSkin.Controls.MaterialRaisedButton btnRegisterInstance;
        private MaterialSkin.Controls.MaterialRaisedButton btnManageSubscriptions;
        private MaterialSkin.Controls.MaterialRaisedButton btnLogout;
        private MaterialSkin.Controls.MaterialRaisedButton btnCancel;
    }
}
