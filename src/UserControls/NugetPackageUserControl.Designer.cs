namespace GitElteraLibrary.UserControls
{
    partial class NugetPackageUserControl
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
            this.checkBoxGenerateLocalNuget = new MaterialSkin.Controls.MaterialCheckBox();
            this.textBoxLocalNugetVersion = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.materialLabel2 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel1 = new MaterialSkin.Controls.MaterialLabel();
            this.textBoxLocalNugetOutput = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBoxPublishNuget = new MaterialSkin.Controls.MaterialCheckBox();
            this.comboBoxVersioningIncrement = new System.Windows.Forms.ComboBox();
            this.materialLabel3 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel4 = new MaterialSkin.Controls.MaterialLabel();
            this.textBoxNugetVersionInizialize = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.errorProviderLocalNugetVersion = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderPublishNugetVersionInizialize = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuButtonLocalNugetOutput = new GitDevelopmentCreator.MenuButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLocalNugetVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPublishNugetVersionInizialize)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxGenerateLocalNuget
            // 
            this.checkBoxGenerateLocalNuget.AutoSize = true;
            this.checkBoxGenerateLocalNuget.Depth = 0;
            this.checkBoxGenerateLocalNuget.Font = new System.Drawing.Font("Roboto", 10F);
            this.checkBoxGenerateLocalNuget.Location = new System.Drawing.Point(0, 0);
            this.checkBoxGenerateLocalNuget.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxGenerateLocalNuget.MouseLocation = new System.Drawing.Point(-1, -1);
            this.checkBoxGenerateLocalNuget.MouseState = MaterialSkin.MouseState.HOVER;
            this.checkBoxGenerateLocalNuget.Name = "checkBoxGenerateLocalNuget";
            this.checkBoxGenerateLocalNuget.Ripple = true;
            this.checkBoxGenerateLocalNuget.Size = new System.Drawing.Size(227, 30);
            this.checkBoxGenerateLocalNuget.TabIndex = 0;
            this.checkBoxGenerateLocalNuget.Text = "Generate Local Nuget Packages";
            this.checkBoxGenerateLocalNuget.UseVisualStyleBackColor = true;
            this.checkBoxGenerateLocalNuget.CheckedChanged += new System.EventHandler(this.checkBoxGenerateLocalNuget_CheckedChanged);
            // 
            // textBoxLocalNugetVersion
            // 
            this.textBoxLocalNugetVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocalNugetVersion.Depth = 0;
            this.textBoxLocalNugetVersion.Hint = "";
            this.textBoxLocalNugetVersion.Location = new System.Drawing.Point(155, 30);
            this.textBoxLocalNugetVersion.MaxLength = 32767;
            this.textBoxLocalNugetVersion.MouseState = MaterialSkin.MouseState.HOVER;
            this.textBoxLocalNugetVersion.Name = "textBoxLocalNugetVersion";
            this.textBoxLocalNugetVersion.PasswordChar = '\0';
            this.textBoxLocalNugetVersion.SelectedText = "";
            this.textBoxLocalNugetVersion.SelectionLength = 0;
            this.textBoxLocalNugetVersion.SelectionStart = 0;
            this.textBoxLocalNugetVersion.Size = new System.Drawing.Size(145, 23);
            this.textBoxLocalNugetVersion.TabIndex = 2;
            this.textBoxLocalNugetVersion.TabStop = false;
            this.textBoxLocalNugetVersion.Text = "*.*.*-local";
            this.textBoxLocalNugetVersion.UseSystemPasswordChar = false;
            this.textBoxLocalNugetVersion.Validated += new System.EventHandler(this.textBoxLocalNugetVersion_Validated);
            this.textBoxLocalNugetVersion.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxLocalNugetVersion_Validating);
            // 
            // materialLabel2
            // 
            this.materialLabel2.AutoSize = true;
            this.materialLabel2.Depth = 0;
            this.materialLabel2.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel2.Location = new System.Drawing.Point(3, 57);
            this.materialLabel2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new System.Drawing.Size(138, 19);
            this.materialLabel2.TabIndex = 3;
            this.materialLabel2.Text = "Local Nuget Output";
            // 
            // materialLabel1
            // 
            this.materialLabel1.AutoSize = true;
            this.materialLabel1.Depth = 0;
            this.materialLabel1.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel1.Location = new System.Drawing.Point(3, 30);
            this.materialLabel1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel1.Name = "materialLabel1";
            this.materialLabel1.Size = new System.Drawing.Size(146, 19);
            this.materialLabel1.TabIndex = 4;
            this.materialLabel1.Text = "Local Nuget Version";
            // 
            // textBoxLocalNugetOutput
            // 
            this.textBoxLocalNugetOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocalNugetOutput.Depth = 0;
            this.textBoxLocalNugetOutput.Enabled = false;
            this.textBoxLocalNugetOutput.Hint = "";
            this.textBoxLocalNugetOutput.Location = new System.Drawing.Point(155, 53);
            this.textBoxLocalNugetOutput.MaxLength = 32767;
            this.textBoxLocalNugetOutput.MouseState = MaterialSkin.MouseState.HOVER;
            this.textBoxLocalNugetOutput.Name = "textBoxLocalNugetOutput";
            this.textBoxLocalNugetOutput.PasswordChar = '\0';
            this.textBoxLocalNugetOutput.SelectedText = "";
            this.textBoxLocalNugetOutput.SelectionLength = 0;
            this.textBoxLocalNugetOutput.SelectionStart = 0;
            this.textBoxLocalNugetOutput.Size = new System.Drawing.Size(145, 23);
            this.textBoxLocalNugetOutput.TabIndex = 5;
            this.textBoxLocalNugetOutput.TabStop = false;
            this.textBoxLocalNugetOutput.UseSystemPasswordChar = false;
            // 
            // checkBoxPublishNuget
            // 
            this.checkBoxPublishNuget.AutoSize = true;
            this.checkBoxPublishNuget.Depth = 0;
            this.checkBoxPublishNuget.Font = new System.Drawing.Font("Roboto", 10F);
            this.checkBoxPublishNuget.Location = new System.Drawing.Point(349, 0);
            this.checkBoxPublishNuget.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxPublishNuget.MouseLocation = new System.Drawing.Point(-1, -1);
            this.checkBoxPublishNuget.MouseState = MaterialSkin.MouseState.HOVER;
            this.checkBoxPublishNuget.Name = "checkBoxPublishNuget";
            this.checkBoxPublishNuget.Ripple = true;
            this.checkBoxPublishNuget.Size = new System.Drawing.Size(180, 30);
            this.checkBoxPublishNuget.TabIndex = 6;
            this.checkBoxPublishNuget.Text = "Publish Nuget Packages";
            this.checkBoxPublishNuget.UseVisualStyleBackColor = true;
            this.checkBoxPublishNuget.CheckedChanged += new System.EventHandler(this.checkBoxPublishNuget_CheckedChanged);
            // 
            // comboBoxVersioningIncrement
            // 
            this.comboBoxVersioningIncrement.FormattingEnabled = true;
            this.comboBoxVersioningIncrement.Location = new System.Drawing.Point(518, 30);
            this.comboBoxVersioningIncrement.Name = "comboBoxVersioningIncrement";
            this.comboBoxVersioningIncrement.Size = new System.Drawing.Size(149, 21);
            this.comboBoxVersioningIncrement.TabIndex = 7;
            this.comboBoxVersioningIncrement.SelectedValueChanged += new System.EventHandler(this.comboBoxVersioningIncrement_SelectedValueChanged);
            // 
            // materialLabel3
            // 
            this.materialLabel3.AutoSize = true;
            this.materialLabel3.Depth = 0;
            this.materialLabel3.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel3.Location = new System.Drawing.Point(345, 30);
            this.materialLabel3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel3.Name = "materialLabel3";
            this.materialLabel3.Size = new System.Drawing.Size(152, 19);
            this.materialLabel3.TabIndex = 8;
            this.materialLabel3.Text = "Versioning Increment";
            // 
            // materialLabel4
            // 
            this.materialLabel4.AutoSize = true;
            this.materialLabel4.Depth = 0;
            this.materialLabel4.Font = new System.Drawing.Font("Roboto", 11F);
            this.materialLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel4.Location = new System.Drawing.Point(345, 57);
            this.materialLabel4.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel4.Name = "materialLabel4";
            this.materialLabel4.Size = new System.Drawing.Size(167, 19);
            this.materialLabel4.TabIndex = 9;
            this.materialLabel4.Text = "Nuget Version Inizialize";
            // 
            // textBoxNugetVersionInizialize
            // 
            this.textBoxNugetVersionInizialize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNugetVersionInizialize.Depth = 0;
            this.textBoxNugetVersionInizialize.Hint = "";
            this.textBoxNugetVersionInizialize.Location = new System.Drawing.Point(518, 57);
            this.textBoxNugetVersionInizialize.MaxLength = 32767;
            this.textBoxNugetVersionInizialize.MouseState = MaterialSkin.MouseState.HOVER;
            this.textBoxNugetVersionInizialize.Name = "textBoxNugetVersionInizialize";
            this.textBoxNugetVersionInizialize.PasswordChar = '\0';
            this.textBoxNugetVersionInizialize.SelectedText = "";
            this.textBoxNugetVersionInizialize.SelectionLength = 0;
            this.textBoxNugetVersionInizialize.SelectionStart = 0;
            this.textBoxNugetVersionInizialize.Size = new System.Drawing.Size(149, 23);
            this.textBoxNugetVersionInizialize.TabIndex = 10;
            this.textBoxNugetVersionInizialize.TabStop = false;
            this.textBoxNugetVersionInizialize.UseSystemPasswordChar = false;
            this.textBoxNugetVersionInizialize.Validated += new System.EventHandler(this.textBoxNugetVersionInizialize_Validated);
            this.textBoxNugetVersionInizialize.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxNugetVersionInizialize_Validating);
            // 
            // errorProviderLocalNugetVersion
            // 
            this.errorProviderLocalNugetVersion.ContainerControl = this;
            // 
            // errorProviderPublishNugetVersionInizialize
            // 
            this.errorProviderPublishNugetVersionInizialize.ContainerControl = this;
            // 
            // menuButtonLocalNugetOutput
            // 
            this.menuButtonLocalNugetOutput.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.menuButtonLocalNugetOutput.Depth = 0;
            this.menuButtonLocalNugetOutput.Icon = null;
            this.menuButtonLocalNugetOutput.Location = new System.Drawing.Point(297, 57);
            this.menuButtonLocalNugetOutput.MouseState = MaterialSkin.MouseState.HOVER;
            this.menuButtonLocalNugetOutput.Name = "menuButtonLocalNugetOutput";
            this.menuButtonLocalNugetOutput.Primary = true;
            this.menuButtonLocalNugetOutput.Size = new System.Drawing.Size(23, 19);
            this.menuButtonLocalNugetOutput.TabIndex = 11;
            this.menuButtonLocalNugetOutput.Text = "...";
            this.menuButtonLocalNugetOutput.UseVisualStyleBackColor = true;
            this.menuButtonLocalNugetOutput.Click += new System.EventHandler(this.menuButtonLocalNugetOutput_Click);
            // 
            // NugetPackageUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.menuButtonLocalNugetOutput);
            this.Controls.Add(this.textBoxNugetVersionInizialize);
            this.Controls.Add(this.materialLabel4);
            this.Controls.Add(this.materialLabel3);
            this.Controls.Add(this.comboBoxVersioningIncrement);
            this.Controls.Add(this.checkBoxPublishNuget);
            this.Controls.Add(this.textBoxLocalNugetOutput);
            this.Controls.Add(this.materialLabel1);
            this.Controls.Add(this.materialLabel2);
            this.Controls.Add(this.textBoxLocalNugetVersion);
            this.Controls.Add(this.checkBoxGenerateLocalNuget);
            this.Name = "NugetPackageUserControl";
            this.Size = new System.Drawing.Size(827, 101);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLocalNugetVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPublishNugetVersionInizialize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private MaterialSkin.Controls.MaterialCheckBox checkBoxGenerateLocalNuget;
        private MaterialSkin.Controls.MaterialSingleLineTextField textBoxLocalNugetVersion;
        private MaterialSkin.Controls.MaterialLabel materialLabel2;
        private MaterialSkin.Controls.MaterialLabel materialLabel1;
        private MaterialSkin.Controls.MaterialSingleLineTextField textBoxLocalNugetOutput;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private MaterialSkin.Controls.MaterialCheckBox checkBoxPublishNuget;
        private System.Windows.Forms.ComboBox comboBoxVersioningIncrement;
        private MaterialSkin.Controls.MaterialLabel materialLabel3;
        private MaterialSkin.Controls.MaterialLabel materialLabel4;
        private MaterialSkin.Controls.MaterialSingleLineTextField textBoxNugetVersionInizialize;
        private System.Windows.Forms.ErrorProvider errorProviderLocalNugetVersion;
        private System.Windows.Forms.ErrorProvider errorProviderPublishNugetVersionInizialize;
        private GitDevelopmentCreator.MenuButton menuButtonLocalNugetOutput;
    }
}
