/*
 * Dialog that asks for a comma-separated list of module names in a multiline text box and, on Ok,
 * exposes the parsed list through ListModules. The form registers itself with the skin manager
 * when it is constructed and unregisters while closing. Whitespace anywhere in the text is
 * stripped before splitting. Callers should read ListModules only after the dialog returns OK,
 * because it stays null until then.
 */
using GitElteraLibrary.Managers;
using MaterialSkin;
using MaterialSkin.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    public class LoadModulesFromString : MaterialForm
    {

        private IContainer components;
        private MaterialRaisedButton btnCancel;
        private MaterialRaisedButton btnOk;
        private MaterialSingleLineTextField txtNewWorkspace;
        private MaterialLabel label1;
        private MaterialSingleLineTextField txtImportRepoSettingFileName;
        private ToolTip toolTip1;
        private TextBox txtModules;
        public List<string> ListModules { get; private set; }
        private MaterialLabel lblMessage;

        public LoadModulesFromString() // comma separate values of MODULE
        {
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {            
            // Empty text leaves the dialog open and ListModules unchanged.
            if (string.IsNullOrEmpty(txtModules.Text))
                return;
            try
            {
                // Example: "A, B ,C" becomes "A,B,C" and then [A, B, C]. A trailing comma yields
                // an empty last entry, and spaces inside a name are removed as well.
                ListModules = RemoveWhitespace(txtModules.Text).Split(',').ToList();
                // Setting DialogResult closes the form when it is shown modally.
                DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
                lblMessage.Text = "Invalid string";
            }            
        }

        private static string RemoveWhitespace(string input)
        {
            return new string(input.ToCharArray()
                .Where(c => !Char.IsWhiteSpace(c))
                .ToArray());
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoadModulesFromString));
            btnCancel = new MaterialRaisedButton();
            btnOk = new MaterialRaisedButton();
            txtNewWorkspace = new MaterialSingleLineTextField();
            label1 = new MaterialLabel();
            txtImportRepoSettingFileName = new MaterialSingleLineTextField();
            toolTip1 = new ToolTip(components);
            txtModules = new TextBox();
            lblMessage = new MaterialLabel();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.AutoSize = true;
            btnCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnCancel.Depth = 0;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Icon = null;
            btnCancel.Location = new Point(604, 341);
            btnCancel.Margin = new Padding(4, 6, 4, 6);
            btnCancel.MouseState = MouseState.HOVER;
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(73, 36);
            btnCancel.TabIndex = 27;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.AutoSize = true;
            btnOk.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnOk.Depth = 0;
            btnOk.Icon = null;
            btnOk.Location = new Point(557, 341);
            btnOk.Margin = new Padding(4, 6, 4, 6);
            btnOk.MouseState = MouseState.HOVER;
            btnOk.Name = "btnOk";
            btnOk.Primary = true;
            btnOk.Size = new Size(39, 36);
            btnOk.TabIndex = 28;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // txtNewWorkspace
            // 
            txtNewWorkspace.Depth = 0;
            txtNewWorkspace.Hint = "";
            txtNewWorkspace.Location = new Point(0, 0);
            txtNewWorkspace.MaxLength = 32767;
            txtNewWorkspace.MouseState = MouseState.HOVER;
            txtNewWorkspace.Name = "txtNewWorkspace";
            txtNewWorkspace.PasswordChar = '\0';
            txtNewWorkspace.SelectedText = "";
            txtNewWorkspace.SelectionLength = 0;
            txtNewWorkspace.SelectionStart = 0;
            txtNewWorkspace.Size = new Size(0, 0);
            txtNewWorkspace.TabIndex = 32;
            txtNewWorkspace.TabStop = false;
            txtNewWorkspace.UseSystemPasswordChar = false;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.Depth = 0;
            label1.Font = new Font("Roboto", 11F);
            label1.ForeColor = Color.FromArgb(222, 0, 0, 0);
            label1.Location = new Point(19, 77);
            label1.MouseState = MouseState.HOVER;
            label1.Name = "label1";
            label1.Size = new Size(655, 39);
            label1.TabIndex = 29;
            label1.Text = "Paste below the string configuration for your framents selection\r\n(a comma separated list of fragments)\r\n";
            // 
            // txtImportRepoSettingFileName
            // 
            txtImportRepoSettingFileName.Depth = 0;
            txtImportRepoSettingFileName.Hint = "";
            txtImportRepoSettingFileName.Location = new Point(0, 0);
            txtImportRepoSettingFileName.MaxLength = 32767;
            txtImportRepoSettingFileName.MouseState = MouseState.HOVER;
            txtImportRepoSettingFileName.Name = "txtImportRepoSettingFileName";
            txtImportRepoSettingFileName.PasswordChar = '\0';
            txtImportRepoSettingFileName.SelectedText = "";
            txtImportRepoSettingFileName.SelectionLength = 0;
            txtImportRepoSettingFileName.SelectionStart = 0;
            txtImportRepoSettingFileName.Size = new Size(0, 0);
            txtImportRepoSettingFileName.TabIndex = 31;
            txtImportRepoSettingFileName.TabStop = false;
            txtImportRepoSettingFileName.UseSystemPasswordChar = false;
            // 
            // txtModules
            // 
            txtModules.Location = new Point(23, 127);
            txtModules.Multiline = true;
            txtModules.Name = "txtModules";
            txtModules.Size = new Size(654, 209);
            txtModules.TabIndex = 33;
            // 
            // lblMessage
            // 
            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblMessage.Depth = 0;
            lblMessage.Font = new Font("Roboto", 11F);
            lblMessage.ForeColor = Color.FromArgb(222, 0, 0, 0);
            lblMessage.Location = new Point(25, 341);
            lblMessage.MouseState = MouseState.HOVER;
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(525, 23);
            lblMessage.TabIndex = 29;
            // 
            // LoadModulesFromString
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(692, 387);
            Controls.Add(txtModules);
            Controls.Add(lblMessage);
            Controls.Add(label1);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(txtImportRepoSettingFileName);
            Controls.Add(txtNewWorkspace);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "LoadModulesFromString";
            Text = "Load modules configuration";
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
