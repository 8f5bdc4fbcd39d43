namespace GitElteraLibrary.Forms
{
    partial class ManageSubscriptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageSubscriptions));
            this.btnOk = new MaterialSkin.Controls.MaterialRaisedButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.materialLabel4 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel3 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel1 = new MaterialSkin.Controls.MaterialLabel();
            this.lblSubscriptionKey = new MaterialSkin.Controls.MaterialLabel();
            this.lblDatabaseServer = new MaterialSkin.Controls.MaterialLabel();
            this.btnCreateSubscription = new MaterialSkin.Controls.MaterialRaisedButton();
            this.lblDatabaseName = new MaterialSkin.Controls.MaterialLabel();
            this.cmbSubscriptions = new System.Windows.Forms.ComboBox();
            this.btnDeleteSubscription = new GitDevelopmentCreator.MenuButton();
            this.btnImportDataFromZip = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnImportData = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnUpdateList = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnCheckDatabase = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnActivatedModule = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnUpgradeDB = new MaterialSkin.Controls.MaterialRaisedButton();
            this.logger = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.loadingPicture = new System.Windows.Forms.PictureBox();
            this.btnExportToZip = new MaterialSkin.Controls.MaterialRaisedButton();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOk.Depth = 0;
            this.btnOk.Icon = null;
            this.btnOk.Location = new System.Drawing.Point(564, 599);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnOk.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnOk.Name = "btnOk";
            this.btnOk.Primary = true;
            this.btnOk.Size = new System.Drawing.Size(86, 36);
            this.btnOk.TabIndex = 28;
            this.btnOk.Text = "Close";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.materialLabel4);
            this.groupBox3.Controls.Add(this.materialLabel3);
            this.groupBox3.Controls.Add(this.materialLabel1);
            this.groupBox3.Controls.Add(this.lblSubscriptionKey);
            this.groupBox3.Controls.Add(this.lblDatabaseServer);
            this.groupBox3.Controls.Add(this.btnCreateSubscription);
            this.groupBox3.Controls.Add(this.lblDatabaseName);
            this.groupBox3.Controls.Add(this.cmbSubscriptions);
            this.groupBox3.Controls.Add(this.btnDeleteSubscription);
            this.groupBox3.Controls.Add(this.btnExportToZip);
            this.groupBox3.Controls.Add(this.btnImportDataFromZip);
            this.groupBox3.Controls.Add(this.btnImportData);
            this.groupBox3.Controls.Add(this.btnUpdateList);
            this.groupBox3.Controls.Add(this.btnCheckDatabase);
            this.groupBox3.Controls.Add(this.btnActivatedModule);
            this.groupBox3.Controls.Add(this.btnUpgradeDB);
            this.groupBox3.Location = new System.Drawing.Point(11, 77);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(639, 328);
            this.groupBox3.TabIndex = 74;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Subscription management";
            // 
            // materialLabel4
            // 
            this.materialLabel4.Depth = 0;
            this.materialLabel4.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel4.Location = new System.Drawing.Point(8, 167);
            this.materialLabel4.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel4.Name = "materialLabel4";
            this.materialLabel4.Size = new System.Drawing.Size(127, 22);
            this.materialLabel4.TabIndex = 71;
            this.materialLabel4.Text = "Database server:";
            // 
            // materialLabel3
            // 
            this.materialLabel3.Depth = 0;
            this.materialLabel3.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel3.Location = new System.Drawing.Point(8, 139);
            this.materialLabel3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel3.Name = "materialLabel3";
            this.materialLabel3.Size = new System.Drawing.Size(127, 22);
            this.materialLabel3.TabIndex = 71;
            this.materialLabel3.Text = "Database name:";
            // 
            // materialLabel1
            // 
            this.materialLabel1.Depth = 0;
            this.materialLabel1.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel1.Location = new System.Drawing.Point(8, 112);
            this.materialLabel1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel1.Name = "materialLabel1";
            this.materialLabel1.Size = new System.Drawing.Size(137, 22);
            this.materialLabel1.TabIndex = 71;
            this.materialLabel1.Text = "Subscription key:";
            // 
            // lblSubscriptionKey
            // 
            this.lblSubscriptionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubscriptionKey.Depth = 0;
            this.lblSubscriptionKey.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblSubscriptionKey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblSubscriptionKey.Location = new System.Drawing.Point(144, 112);
            this.lblSubscriptionKey.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblSubscriptionKey.Name = "lblSubscriptionKey";
            this.lblSubscriptionKey.Size = new System.Drawing.Size(484, 19);
            this.lblSubscriptionKey.TabIndex = 71;
            // 
            // lblDatabaseServer
            // 
            this.lblDatabaseServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDatabaseServer.Depth = 0;
            this.lblDatabaseServer.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblDatabaseServer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDatabaseServer.Location = new System.Drawing.Point(144, 167);
            this.lblDatabaseServer.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblDatabaseServer.Name = "lblDatabaseServer";
            this.lblDatabaseServer.Size = new System.Drawing.Size(484, 19);
            this.lblDatabaseServer.TabIndex = 71;
            // 
            // btnCreateSubscription
            // 
            this.btnCreateSubscription.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCreateSubscription.Depth = 0;
            this.btnCreateSubscription.Icon = null;
            this.btnCreateSubscription.Location = new System.Drawing.Point(12, 22);
            this.btnCreateSubscription.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnCreateSubscription.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnCreateSubscription.Name = "btnCreateSubscription";
            this.btnCreateSubscription.Primary = true;
            this.btnCreateSubscription.Size = new System.Drawing.Size(305, 28);
            this.btnCreateSubscription.TabIndex = 72;
            this.btnCreateSubscription.Text = "Create new development subscription";
            this.btnCreateSubscription.UseVisualStyleBackColor = true;
            this.btnCreateSubscription.Click += new System.EventHandler(this.btnCreateSubscription_Click);
            // 
            // lblDatabaseName
            // 
            this.lblDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDatabaseName.Depth = 0;
            this.lblDatabaseName.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblDatabaseName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDatabaseName.Location = new System.Drawing.Point(144, 139);
            this.lblDatabaseName.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblDatabaseName.Name = "lblDatabaseName";
            this.lblDatabaseName.Size = new System.Drawing.Size(484, 19);
            this.lblDatabaseName.TabIndex = 71;
            // 
            // cmbSubscriptions
            // 
            this.cmbSubscriptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSubscriptions.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSubscriptions.FormattingEnabled = true;
            this.cmbSubscriptions.Location = new System.Drawing.Point(12, 73);
            this.cmbSubscriptions.Name = "cmbSubscriptions";
            this.cmbSubscriptions.Size = new System.Drawing.Size(304, 28);
            this.cmbSubscriptions.TabIndex = 67;
            this.cmbSubscriptions.SelectedIndexChanged += new System.EventHandler(this.cmbSubscriptions_SelectedIndexChanged);
            // 
            // btnDeleteSubscription
            // 
            this.btnDeleteSubscription.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDeleteSubscription.Depth = 0;
            this.btnDeleteSubscription.Icon = null;
            this.btnDeleteSubscription.Location = new System.Drawing.Point(375, 69);
            this.btnDeleteSubscription.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnDeleteSubscription.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnDeleteSubscription.Name = "btnDeleteSubscription";
            this.btnDeleteSubscription.Primary = true;
            this.btnDeleteSubscription.Size = new System.Drawing.Size(253, 36);
            this.btnDeleteSubscription.TabIndex = 33;
            this.btnDeleteSubscription.Text = "Delete current subscription";
            this.btnDeleteSubscription.UseVisualStyleBackColor = true;
            // 
            // btnImportDataFromZip
            // 
            this.btnImportDataFromZip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnImportDataFromZip.Depth = 0;
            this.btnImportDataFromZip.Icon = null;
            this.btnImportDataFromZip.Location = new System.Drawing.Point(324, 233);
            this.btnImportDataFromZip.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnImportDataFromZip.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnImportDataFromZip.Name = "btnImportDataFromZip";
            this.btnImportDataFromZip.Primary = true;
            this.btnImportDataFromZip.Size = new System.Drawing.Size(304, 28);
            this.btnImportDataFromZip.TabIndex = 33;
            this.btnImportDataFromZip.Text = "Import Data From zip";
            this.btnImportDataFromZip.UseVisualStyleBackColor = true;
            this.btnImportDataFromZip.Click += new System.EventHandler(this.btnImportDataFromZip_Click);
            // 
            // btnImportData
            // 
            this.btnImportData.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnImportData.Depth = 0;
            this.btnImportData.Icon = null;
            this.btnImportData.Location = new System.Drawing.Point(324, 205);
            this.btnImportData.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnImportData.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnImportData.Name = "btnImportData";
            this.btnImportData.Primary = true;
            this.btnImportData.Size = new System.Drawing.Size(304, 28);
            this.btnImportData.TabIndex = 33;
            this.btnImportData.Text = "Import Data";
            this.btnImportData.UseVisualStyleBackColor = true;
            this.btnImportData.Click += new System.EventHandler(this.btnImportData_Click);
            // 
            // btnUpdateList
            // 
            this.btnUpdateList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnUpdateList.Depth = 0;
            this.btnUpdateList.Icon = global::GitElteraLibrary.Properties.Resources.Inbound;
            this.btnUpdateList.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnUpdateList.Location = new System.Drawing.Point(323, 69);
            this.btnUpdateList.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnUpdateList.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnUpdateList.Name = "btnUpdateList";
            this.btnUpdateList.Primary = true;
            this.btnUpdateList.Size = new System.Drawing.Size(44, 36);
            this.btnUpdateList.TabIndex = 33;
            this.toolTip1.SetToolTip(this.btnUpdateList, "Refresh List");
            this.btnUpdateList.UseVisualStyleBackColor = true;
            this.btnUpdateList.Click += new System.EventHandler(this.btnUpdateList_Click);
            // 
            // btnCheckDatabase
            // 
            this.btnCheckDatabase.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCheckDatabase.Depth = 0;
            this.btnCheckDatabase.Icon = null;
            this.btnCheckDatabase.Location = new System.Drawing.Point(12, 205);
            this.btnCheckDatabase.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnCheckDatabase.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnCheckDatabase.Name = "btnCheckDatabase";
            this.btnCheckDatabase.Primary = true;
            this.btnCheckDatabase.Size = new System.Drawing.Size(304, 28);
            this.btnCheckDatabase.TabIndex = 33;
            this.btnCheckDatabase.Text = "Check database";
            this.btnCheckDatabase.UseVisualStyleBackColor = true;
            this.btnCheckDatabase.Click += new System.EventHandler(this.btnCheckDatabase_Click);
            // 
            // btnActivatedModule
            // 
            this.btnActivatedModule.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnActivatedModule.Depth = 0;
            this.btnActivatedModule.Icon = null;
            this.btnActivatedModule.Location = new System.Drawing.Point(324, 289);
            this.btnActivatedModule.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnActivatedModule.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnActivatedModule.Name = "btnActivatedModule";
            this.btnActivatedModule.Primary = true;
            this.btnActivatedModule.Size = new System.Drawing.Size(304, 28);
            this.btnActivatedModule.TabIndex = 33;
            this.btnActivatedModule.Text = "Modify Activation and Country";
            this.btnActivatedModule.UseVisualStyleBackColor = true;
            this.btnActivatedModule.Click += new System.EventHandler(this.btnActivatedModule_Click);
            // 
            // btnUpgradeDB
            // 
            this.btnUpgradeDB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnUpgradeDB.Depth = 0;
            this.btnUpgradeDB.Icon = null;
            this.btnUpgradeDB.Location = new System.Drawing.Point(12, 234);
            this.btnUpgradeDB.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnUpgradeDB.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnUpgradeDB.Name = "btnUpgradeDB";
            this.btnUpgradeDB.Primary = true;
            this.btnUpgradeDB.Size = new System.Drawing.Size(304, 28);
            this.btnUpgradeDB.TabIndex = 33;
            this.btnUpgradeDB.Text = "Upgrade database";
            this.btnUpgradeDB.UseVisualStyleBackColor = true;
            this.btnUpgradeDB.Click += new System.EventHandler(this.btnUpgradeDB_Click);
            // 
            // logger
            // 
            this.logger.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.logger.BackColor = System.Drawing.Color.WhiteSmoke;
            this.logger.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.logger.HideSelection = false;
            this.logger.Location = new System.Drawing.Point(10, 411);
            this.logger.Name = "logger";
            this.logger.ReadOnly = true;
            this.logger.Size = new System.Drawing.Size(641, 179);
            this.logger.TabIndex = 75;
            this.logger.Text = "";
            this.logger.WordWrap = false;
            // 
            // loadingPicture
            // 
            this.loadingPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loadingPicture.Image = global::GitElteraLibrary.Properties.Resources.loading;
            this.loadingPicture.Location = new System.Drawing.Point(511, 598);
            this.loadingPicture.Name = "loadingPicture";
            this.loadingPicture.Size = new System.Drawing.Size(46, 37);
            this.loadingPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.loadingPicture.TabIndex = 73;
            this.loadingPicture.TabStop = false;
            this.loadingPicture.Visible = false;
            // 
            // btnExportToZip
            // 
            this.btnExportToZip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExportToZip.Depth = 0;
            this.btnExportToZip.Icon = null;
            this.btnExportToZip.Location = new System.Drawing.Point(324, 261);
            this.btnExportToZip.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnExportToZip.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnExportToZip.Name = "btnExportToZip";
            this.btnExportToZip.Primary = true;
            this.btnExportToZip.Size = new System.Drawing.Size(304, 28);
            this.btnExportToZip.TabIndex = 33;
            this.btnExportToZip.Text = "Export Data To Zip";
            this.btnExportToZip.UseVisualStyleBackColor = true;
            this.btnExportToZip.Click += new System.EventHandler(this.btnExportToZip_Click);
            // 
            // ManageSubscriptions
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(665, 644);
            this.Controls.Add(this.loadingPicture);
            this.Controls.Add(this.logger);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(480, 548);
            this.Name = "ManageSubscriptions";
            this.Text = "Manage Subscriptions";
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicture)).EndInit();
            this.ResumeLayout(false);

        }

        private MaterialSkin.Controls.MaterialRaisedButton btnOk;
        private System.Windows.Forms.GroupBox groupBox3;
        private MaterialSkin.Controls.MaterialRaisedButton btnCreateSubscription;
        private MaterialSkin.Controls.MaterialLabel lblDatabaseName;
        private System.Windows.Forms.ComboBox cmbSubscriptions;
        private GitDevelopmentCreator.MenuButton btnDeleteSubscription;
        private MaterialSkin.Controls.MaterialRaisedButton btnImportData;
        private MaterialSkin.Controls.MaterialRaisedButton btnCheckDatabase;
        private MaterialSkin.Controls.MaterialRaisedButton btnActivatedModule;
        private MaterialSkin.Controls.MaterialRaisedButton btnUpgradeDB;
        private System.Windows.Forms.RichTextBox logger;
        private MaterialSkin.Controls.MaterialRaisedButton btnUpdateList;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox loadingPicture;
        private MaterialSkin.Controls.MaterialLabel materialLabel1;
        private MaterialSkin.Controls.MaterialLabel materialLabel3;
        private MaterialSkin.Controls.MaterialLabel lblSubscriptionKey;
        private MaterialSkin.Controls.MaterialLabel materialLabel4;
        private MaterialSkin.Controls.MaterialLabel lblDatabaseServer;
        private MaterialSkin.Controls.MaterialRaisedButton btnImportDataFromZip;
        private MaterialSkin.Controls.MaterialRaisedButton btnExportToZip;
    }
}
