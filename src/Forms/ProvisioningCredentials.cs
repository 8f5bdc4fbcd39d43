/*
 * Collects an account and a password, with the account prefilled from the stored provisioning
 * user, and on OK asks ConsoleCredentialsManager.ValidateUser for credentials. While that call
 * runs, it listens to LogManager for error messages logged without a workspace folder and keeps
 * the latest one. It shows that message when the result is null or not valid. Only a valid result
 * sets DialogResult to OK and closes the dialog; Cancel closes it through its button's
 * DialogResult.
 */
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    /// <summary>
    /// Login to the provisioning console: OK closes the dialog only when the service accepts the
    /// account and password, and shows the service's message otherwise.
    /// </summary>
    public class ProvisioningCredentials : MaterialForm
    {
        private IContainer components;
        private MaterialRaisedButton btnCancel;
        private MaterialRaisedButton btnOk;
        private MaterialLabel lblAccountName;
        private MaterialSingleLineTextField txtAccountName;
        private MaterialLabel lblPassword;
        private MaterialSingleLineTextField txtPassword;
        private MaterialLabel lblMessage;

        public Credentials Credentials { get; private set; }

        public ProvisioningCredentials()
        {
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);
            // With no settings manager, the null-conditional gives null and the field stays empty.
            txtAccountName.Text = GenericSettings.SettingsManager?.ProvisioningUser;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            string serviceMessage = null;
            // ValidateUser logs the service's answer without a workspace; the last error is shown
            // here when the login is refused.
            EventHandler<LogMessageToOutputEventArgs> keepMessage = (s, args) =>
            {
                // Each matching message overwrites the previous one, so the last error logged
                // during the call is the one shown.
                if (string.IsNullOrEmpty(args.WorkspaceFolder) && args.LogMessageType == LogMessageType.Error)
                    serviceMessage = args.Output;
            };
            // OK stays disabled until the call returns, so Enter or a second click cannot start a
            // second validation.
            btnOk.Enabled = false;
            LogManager.LogToOutput += keepMessage;
            try
            {
                Credentials = await ConsoleCredentialsManager.ValidateUser(txtAccountName.Text, txtPassword.Text);
            }
            finally
            {
                // The finally block removes the handler and re-enables OK even when ValidateUser
                // throws, so the static event keeps no reference to this dialog.
                LogManager.LogToOutput -= keepMessage;
                btnOk.Enabled = true;
            }

            // A null result and a result with Valid false both fall through to the message.
            if (Credentials != null && Credentials.Valid)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            lblMessage.Text = string.IsNullOrEmpty(serviceMessage) ? "Invalid credentials" : serviceMessage;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Unlike Cancel, OK has no DialogResult, so only btnOk_Click can close the dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ProvisioningCredentials));
            btnCancel = new MaterialRaisedButton();
            btnOk = new MaterialRaisedButton();
            lblAccountName = new MaterialLabel();
            txtAccountName = new MaterialSingleLineTextField();
            lblPassword = new MaterialLabel();
            txtPassword = new MaterialSingleLineTextField();
            lblMessage = new MaterialLabel();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(383, 200);
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(80, 36);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Location = new Point(295, 200);
            btnOk.Name = "btnOk";
            btnOk.Primary = true;
            btnOk.Size = new Size(80, 36);
            btnOk.TabIndex = 3;
            btnOk.Text = "OK";
            btnOk.Click += btnOk_Click;
            // 
            // lblAccountName
            // 
            lblAccountName.AutoSize = true;
            lblAccountName.Font = new Font("Roboto", 11f);
            lblAccountName.Location = new Point(12, 80);
            lblAccountName.Name = "lblAccountName";
            lblAccountName.Text = "Account:";
            // 
            // txtAccountName
            // 
            txtAccountName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtAccountName.Font = new Font("Microsoft Sans Serif", 11f);
            txtAccountName.Location = new Point(110, 78);
            txtAccountName.Name = "txtAccountName";
            txtAccountName.Size = new Size(353, 23);
            txtAccountName.TabIndex = 1;
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Font = new Font("Roboto", 11f);
            lblPassword.Location = new Point(12, 116);
            lblPassword.Name = "lblPassword";
            lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPassword.Font = new Font("Microsoft Sans Serif", 11f);
            txtPassword.Location = new Point(110, 114);
            txtPassword.Name = "txtPassword";
            txtPassword.Size = new Size(353, 23);
            txtPassword.TabIndex = 2;
            txtPassword.UseSystemPasswordChar = true;
            // 
            // lblMessage
            // 
            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblMessage.Font = new Font("Roboto", 10f);
            lblMessage.ForeColor = Color.Red;
            lblMessage.Location = new Point(12, 152);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(451, 40);
            // 
            // ProvisioningCredentials
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(476, 250);
            Controls.Add(lblMessage);
            Controls.Add(txtPassword);
            Controls.Add(lblPassword);
            Controls.Add(txtAccountName);
            Controls.Add(lblAccountName);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ProvisioningCredentials";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Provisioning login";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
