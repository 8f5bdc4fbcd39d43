namespace GitElteraLibrary.Forms
{
    partial class SelectModules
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectModules));
            this.btnCancel = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnValidate = new MaterialSkin.Controls.MaterialRaisedButton();
            this.materialLabel1 = new MaterialSkin.Controls.MaterialLabel();
            this.labelError = new MaterialSkin.Controls.MaterialLabel();
            this.TabCntr = new System.Windows.Forms.TabControl();
            this.ComboBoxCountry = new System.Windows.Forms.ComboBox();
            this.LabelCountry = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel2 = new MaterialSkin.Controls.MaterialLabel();
            this.CBProvider = new System.Windows.Forms.ComboBox();
            this.lblSubscription = new MaterialSkin.Controls.MaterialLabel();
            this.CkbAudt = new MaterialSkin.Controls.MaterialCheckBox();
            this.CkbVisi = new MaterialSkin.Controls.MaterialCheckBox();
            this.CkbCGM = new MaterialSkin.Controls.MaterialCheckBox();
            this.CkbSec = new MaterialSkin.Controls.MaterialCheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancel.Depth = 0;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Icon = null;
            this.btnCancel.Location = new System.Drawing.Point(518, 725);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnCancel.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Primary = false;
            this.btnCancel.Size = new System.Drawing.Size(73, 36);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Tag = "v";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValidate.AutoSize = true;
            this.btnValidate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnValidate.Depth = 0;
            this.btnValidate.Icon = null;
            this.btnValidate.Location = new System.Drawing.Point(426, 725);
            this.btnValidate.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnValidate.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Primary = true;
            this.btnValidate.Size = new System.Drawing.Size(84, 36);
            this.btnValidate.TabIndex = 28;
            this.btnValidate.Tag = "3";
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // materialLabel1
            // 
            this.materialLabel1.AutoSize = true;
            this.materialLabel1.Depth = 0;
            this.materialLabel1.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel1.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.materialLabel1.Location = new System.Drawing.Point(12, 71);
            this.materialLabel1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel1.Name = "materialLabel1";
            this.materialLabel1.Size = new System.Drawing.Size(361, 19);
            this.materialLabel1.TabIndex = 29;
            this.materialLabel1.Text = "Select all the fragments to activate for subscription: ";
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.Depth = 0;
            this.labelError.Font = new System.Drawing.Font("Roboto", 11F);
            this.labelError.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.labelError.Location = new System.Drawing.Point(12, 233);
            this.labelError.MouseState = MaterialSkin.MouseState.HOVER;
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(0, 19);
            this.labelError.TabIndex = 29;
            // 
            // TabCntr
            // 
            this.TabCntr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabCntr.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabCntr.Location = new System.Drawing.Point(16, 116);
            this.TabCntr.Name = "TabCntr";
            this.TabCntr.SelectedIndex = 0;
            this.TabCntr.Size = new System.Drawing.Size(575, 519);
            this.TabCntr.TabIndex = 31;
            // 
            // ComboBoxCountry
            // 
            this.ComboBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ComboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxCountry.DropDownWidth = 200;
            this.ComboBoxCountry.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxCountry.ItemHeight = 15;
            this.ComboBoxCountry.Location = new System.Drawing.Point(106, 724);
            this.ComboBoxCountry.Name = "ComboBoxCountry";
            this.ComboBoxCountry.Size = new System.Drawing.Size(177, 23);
            this.ComboBoxCountry.Sorted = true;
            this.ComboBoxCountry.TabIndex = 33;
            // 
            // LabelCountry
            // 
            this.LabelCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelCountry.AutoSize = true;
            this.LabelCountry.Depth = 0;
            this.LabelCountry.Font = new System.Drawing.Font("Roboto", 11F);
            this.LabelCountry.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.LabelCountry.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LabelCountry.Location = new System.Drawing.Point(21, 728);
            this.LabelCountry.MouseState = MaterialSkin.MouseState.HOVER;
            this.LabelCountry.Name = "LabelCountry";
            this.LabelCountry.Size = new System.Drawing.Size(61, 19);
            this.LabelCountry.TabIndex = 34;
            this.LabelCountry.Text = "Country";
            // 
            // materialLabel2
            // 
            this.materialLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.materialLabel2.AutoSize = true;
            this.materialLabel2.Depth = 0;
            this.materialLabel2.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel2.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.materialLabel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.materialLabel2.Location = new System.Drawing.Point(21, 753);
            this.materialLabel2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new System.Drawing.Size(87, 19);
            this.materialLabel2.TabIndex = 34;
            this.materialLabel2.Text = "DB Provider";
            // 
            // CBProvider
            // 
            this.CBProvider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CBProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBProvider.DropDownWidth = 200;
            this.CBProvider.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBProvider.ItemHeight = 15;
            this.CBProvider.Location = new System.Drawing.Point(106, 753);
            this.CBProvider.Name = "CBProvider";
            this.CBProvider.Size = new System.Drawing.Size(177, 23);
            this.CBProvider.Sorted = true;
            this.CBProvider.TabIndex = 33;
            // 
            // lblSubscription
            // 
            this.lblSubscription.AutoSize = true;
            this.lblSubscription.Depth = 0;
            this.lblSubscription.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblSubscription.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.lblSubscription.Location = new System.Drawing.Point(12, 94);
            this.lblSubscription.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblSubscription.Name = "lblSubscription";
            this.lblSubscription.Size = new System.Drawing.Size(0, 19);
            this.lblSubscription.TabIndex = 29;
            // 
            // CkbAudt
            // 
            this.CkbAudt.AutoSize = true;
            this.CkbAudt.Depth = 0;
            this.CkbAudt.Enabled = false;
            this.CkbAudt.Font = new System.Drawing.Font("Roboto", 10F);
            this.CkbAudt.Location = new System.Drawing.Point(21, 23);
            this.CkbAudt.Margin = new System.Windows.Forms.Padding(0);
            this.CkbAudt.MouseLocation = new System.Drawing.Point(-1, -1);
            this.CkbAudt.MouseState = MaterialSkin.MouseState.HOVER;
            this.CkbAudt.Name = "CkbAudt";
            this.CkbAudt.Ripple = true;
            this.CkbAudt.Size = new System.Drawing.Size(81, 30);
            this.CkbAudt.TabIndex = 35;
            this.CkbAudt.Tag = "AUDITINGENABLED";
            this.CkbAudt.Text = "Auditing";
            this.CkbAudt.UseVisualStyleBackColor = true;
            // 
            // CkbVisi
            // 
            this.CkbVisi.AutoSize = true;
            this.CkbVisi.Depth = 0;
            this.CkbVisi.Enabled = false;
            this.CkbVisi.Font = new System.Drawing.Font("Roboto", 10F);
            this.CkbVisi.Location = new System.Drawing.Point(478, 23);
            this.CkbVisi.Margin = new System.Windows.Forms.Padding(0);
            this.CkbVisi.MouseLocation = new System.Drawing.Point(-1, -1);
            this.CkbVisi.MouseState = MaterialSkin.MouseState.HOVER;
            this.CkbVisi.Name = "CkbVisi";
            this.CkbVisi.Ripple = true;
            this.CkbVisi.Size = new System.Drawing.Size(82, 30);
            this.CkbVisi.TabIndex = 36;
            this.CkbVisi.Tag = "VISIBILITYENABLED";
            this.CkbVisi.Text = "Visibility";
            this.CkbVisi.UseVisualStyleBackColor = true;
            // 
            // CkbCGM
            // 
            this.CkbCGM.AutoSize = true;
            this.CkbCGM.Depth = 0;
            this.CkbCGM.Enabled = false;
            this.CkbCGM.Font = new System.Drawing.Font("Roboto", 10F);
            this.CkbCGM.Location = new System.Drawing.Point(335, 23);
            this.CkbCGM.Margin = new System.Windows.Forms.Padding(0);
            this.CkbCGM.MouseLocation = new System.Drawing.Point(-1, -1);
            this.CkbCGM.MouseState = MaterialSkin.MouseState.HOVER;
            this.CkbCGM.Name = "CkbCGM";
            this.CkbCGM.Ripple = true;
            this.CkbCGM.Size = new System.Drawing.Size(60, 30);
            this.CkbCGM.TabIndex = 37;
            this.CkbCGM.Tag = "CGMENABLED";
            this.CkbCGM.Text = "CGM";
            this.CkbCGM.UseVisualStyleBackColor = true;
            // 
            // CkbSec
            // 
            this.CkbSec.AutoSize = true;
            this.CkbSec.Depth = 0;
            this.CkbSec.Enabled = false;
            this.CkbSec.Font = new System.Drawing.Font("Roboto", 10F);
            this.CkbSec.Location = new System.Drawing.Point(178, 23);
            this.CkbSec.Margin = new System.Windows.Forms.Padding(0);
            this.CkbSec.MouseLocation = new System.Drawing.Point(-1, -1);
            this.CkbSec.MouseState = MaterialSkin.MouseState.HOVER;
            this.CkbSec.Name = "CkbSec";
            this.CkbSec.Ripple = true;
            this.CkbSec.Size = new System.Drawing.Size(80, 30);
            this.CkbSec.TabIndex = 38;
            this.CkbSec.Tag = "SECURITYENABLED";
            this.CkbSec.Text = "Security";
            this.CkbSec.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.CkbCGM);
            this.groupBox3.Controls.Add(this.CkbVisi);
            this.groupBox3.Controls.Add(this.CkbSec);
            this.groupBox3.Controls.Add(this.CkbAudt);
            this.groupBox3.Location = new System.Drawing.Point(16, 644);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(575, 62);
            this.groupBox3.TabIndex = 75;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Fragments to enable";
            // 
            // SelectModules
            // 
            this.AcceptButton = this.btnValidate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(615, 793);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.CBProvider);
            this.Controls.Add(this.materialLabel2);
            this.Controls.Add(this.ComboBoxCountry);
            this.Controls.Add(this.LabelCountry);
            this.Controls.Add(this.TabCntr);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.lblSubscription);
            this.Controls.Add(this.materialLabel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnValidate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectModules";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage your Subscriptions";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MaterialSkin.Controls.MaterialRaisedButton btnCancel;
        private MaterialSkin.Controls.MaterialRaisedButton btnValidate;
        private MaterialSkin.Controls.MaterialLabel materialLabel1;
        private MaterialSkin.Controls.MaterialLabel labelError;
        private System.Windows.Forms.TabControl TabCntr;
        private System.Windows.Forms.ComboBox ComboBoxCountry;
        private MaterialSkin.Controls.MaterialLabel LabelCountry;
        private MaterialSkin.Controls.MaterialLabel materialLabel2;
        private System.Windows.Forms.ComboBox CBProvider;
        private MaterialSkin.Controls.MaterialLabel lblSubscription;
        private MaterialSkin.Controls.MaterialCheckBox CkbAudt;
        private MaterialSkin.Controls.MaterialCheckBox CkbVisi;
        private MaterialSkin.Controls.MaterialCheckBox CkbCGM;
        private MaterialSkin.Controls.MaterialCheckBox CkbSec;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
