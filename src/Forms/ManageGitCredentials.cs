/*
 * A dialog for the static Git credential state held by CredentialsProxy and GitManager. It shows
 * the personal access token's expiration date when one is known. It also offers buttons to open
 * the token management page, install Git SCM, or clear the stored token and prompt for new
 * credentials. After re-prompting, it refreshes the shown date.
 */
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    public class ManageGitCredentials : MaterialForm
    {
        private IContainer components;
        private MaterialRaisedButton btnOk;
        private MaterialSingleLineTextField txtPATExpirationDate;
        private MaterialLabel lblMessage;
        private MaterialRaisedButton btnUpdateGitScm;
        private MaterialRaisedButton btnGoToPatManagement;
        private MaterialRaisedButton btnReinsertCredentials;

        public ManageGitCredentials()
        {
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);
            // Must come after InitializeComponent, because it writes to the designer-created
            // controls.
            UpdateInterface();
        }

        private void UpdateInterface()
        {
            // DateTime.MinValue stands for an unknown date; in that case the label and the box are
            // hidden and the text is cleared.
            var visible = CredentialsProxy.PatExpirationDate > DateTime.MinValue;
            txtPATExpirationDate.Text = visible ? CredentialsProxy.PatExpirationDate.ToString() : string.Empty;
            lblMessage.Visible = visible;
            txtPATExpirationDate.Visible = visible;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private async void btnGoToPatManagement_Click(object sender, EventArgs e) => await GitManager.GoToGitHubPatManagement();

        private async void btnUpdateGitScm_Click(object sender, EventArgs e) => await GitManager.InstallGitScm();

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void btnReinsertCredentials_Click(object sender, EventArgs e)
        {
            // The stored token is deleted first so that the forced insert prompts for new
            // credentials. CheckCredentials then runs before UpdateInterface so that the new
            // expiration date is shown.
            CredentialsProxy.DeleteGithubPersonalAccessToken();
            await GitManager.ForceInsertGitCredentials();
            await CredentialsProxy.CheckCredentials();
            UpdateInterface();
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
            var resources = new ComponentResourceManager(typeof(ManageGitCredentials));
            btnOk = new MaterialRaisedButton();
            txtPATExpirationDate = new MaterialSingleLineTextField();
            lblMessage = new MaterialLabel();
            btnUpdateGitScm = new MaterialRaisedButton();
            btnGoToPatManagement = new MaterialRaisedButton();
            btnReinsertCredentials = new MaterialRaisedButton();
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.AutoSize = true;
            btnOk.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnOk.Depth = 0;
            btnOk.Icon = null;
            btnOk.Location = new Point(324, 297);
            btnOk.Margin = new Padding(4, 6, 4, 6);
            btnOk.MouseState = MaterialSkin.MouseState.HOVER;
            btnOk.Name = "btnOk";
            btnOk.Primary = true;
            btnOk.Size = new Size(63, 36);
            btnOk.TabIndex = 28;
            btnOk.Text = "Close";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // txtPATExpirationDate
            // 
            txtPATExpirationDate.BackColor = Color.White;
            txtPATExpirationDate.Depth = 0;
            txtPATExpirationDate.Enabled = false;
            txtPATExpirationDate.Font = new Font("Microsoft Sans Serif", 11f);
            txtPATExpirationDate.Hint = "";
            txtPATExpirationDate.Location = new Point(19, 108);
            txtPATExpirationDate.MaxLength = 32767;
            txtPATExpirationDate.MouseState = MaterialSkin.MouseState.HOVER;
            txtPATExpirationDate.Name = "txtPATExpirationDate";
            txtPATExpirationDate.PasswordChar = '\0';
            txtPATExpirationDate.SelectedText = "";
            txtPATExpirationDate.SelectionLength = 0;
            txtPATExpirationDate.SelectionStart = 0;
            txtPATExpirationDate.Size = new Size(367, 23);
            txtPATExpirationDate.TabIndex = 26;
            txtPATExpirationDate.TabStop = false;
            txtPATExpirationDate.UseSystemPasswordChar = false;
            // 
            // lblMessage
            // 
            lblMessage.Depth = 0;
            lblMessage.Font = new Font("Roboto", 11f);
            lblMessage.ForeColor = Color.FromArgb(222, 0, 0, 0);
            lblMessage.Location = new Point(18, 86);
            lblMessage.MouseState = MaterialSkin.MouseState.HOVER;
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(368, 19);
            lblMessage.TabIndex = 29;
            lblMessage.Text = "Your Git personal access token will expire on: ";
            // 
            // btnUpdateGitScm
            // 
            btnUpdateGitScm.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnUpdateGitScm.Depth = 0;
            btnUpdateGitScm.Icon = null;
            btnUpdateGitScm.Location = new Point(19, 199);
            btnUpdateGitScm.Margin = new Padding(4, 6, 4, 6);
            btnUpdateGitScm.MouseState = MaterialSkin.MouseState.HOVER;
            btnUpdateGitScm.Name = "btnUpdateGitScm";
            btnUpdateGitScm.Primary = true;
            btnUpdateGitScm.Size = new Size(367, 36);
            btnUpdateGitScm.TabIndex = 28;
            btnUpdateGitScm.Text = "Update GitScm";
            btnUpdateGitScm.UseVisualStyleBackColor = true;
            btnUpdateGitScm.Click += btnUpdateGitScm_Click;
            // 
            // btnGoToPatManagement
            // 
            btnGoToPatManagement.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnGoToPatManagement.Depth = 0;
            btnGoToPatManagement.Icon = null;
            btnGoToPatManagement.Location = new Point(19, 156);
            btnGoToPatManagement.Margin = new Padding(4, 6, 4, 6);
            btnGoToPatManagement.MouseState = MaterialSkin.MouseState.HOVER;
            btnGoToPatManagement.Name = "btnGoToPatManagement";
            btnGoToPatManagement.Primary = true;
            btnGoToPatManagement.Size = new Size(367, 36);
            btnGoToPatManagement.TabIndex = 28;
            btnGoToPatManagement.Text = "Go to Github personal access token page";
            btnGoToPatManagement.UseVisualStyleBackColor = true;
            btnGoToPatManagement.Click += btnGoToPatManagement_Click;
            // 
            // btnReinsertCredentials
            // 
            btnReinsertCredentials.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnReinsertCredentials.Depth = 0;
            btnReinsertCredentials.Icon = null;
            btnReinsertCredentials.Location = new Point(19, 243);
            btnReinsertCredentials.Margin = new Padding(4, 6, 4, 6);
            btnReinsertCredentials.MouseState = MaterialSkin.MouseState.HOVER;
            btnReinsertCredentials.Name = "btnReinsertCredentials";
            btnReinsertCredentials.Primary = true;
            btnReinsertCredentials.Size = new Size(367, 36);
            btnReinsertCredentials.TabIndex = 28;
            btnReinsertCredentials.Text = "Clear credentials and prompt for credentials";
            btnReinsertCredentials.UseVisualStyleBackColor = true;
            btnReinsertCredentials.Click += btnReinsertCredentials_Click;
            // 
            // ManageGitCredentials
            // 
            AcceptButton = btnOk;
            ClientSize = new Size(400, 348);
            Controls.Add(lblMessage);
            Controls.Add(btnGoToPatManagement);
            Controls.Add(btnReinsertCredentials);
            Controls.Add(btnUpdateGitScm);
            Controls.Add(btnOk);
            Controls.Add(txtPATExpirationDate);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ManageGitCredentials";
            Text = "Manage your Git credentials";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
