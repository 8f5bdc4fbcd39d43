/*
 * Creates a subscription database in two remote steps: the database-management wrapper builds the
 * database from the admin login typed into the form, and the record it returns is then stored by
 * the provisioning manager. Test connection checks the same provider, server and login without
 * creating anything and shows the outcome in the message label. On the create path, a null result
 * from the first step is shown on the label, while exceptions and provisioning results go to the
 * workspace log. The form closes with OK only when both steps succeed. The static PlaceRow helper
 * also lays out rows for the other dialogs.
 */
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    /// <summary>
    /// Creates a subscription: the database-management service makes its database with the
    /// administrator's login, then the provisioning service records it for the instance.
    /// </summary>
    public class ConfigureDatabase : MaterialForm
    {
        private readonly MDMWrapper mDMWrapper;
        private readonly ProvisioningManager provisioningManager;
        /// <summary>
        /// May be null; btnCreate_Click reads its key through null-conditional access, so a null
        /// instance sends a null InstanceKey.
        /// </summary>
        private readonly InstanceInfo instanceInfo;
        private readonly ElteraApplication elteraApplication;
        /// <summary>
        /// Passed to every wrapper call and used as the target folder for LogManager messages.
        /// </summary>
        private readonly string workspaceFolder = string.Empty;
        private IContainer components;
        private MaterialRaisedButton btnCancel;
        private MaterialRaisedButton btnCreate;
        private MaterialRaisedButton btnTestConnection;
        private MaterialLabel lblProvider;
        private ComboBox cmbProvider;
        private MaterialLabel lblServer;
        private MaterialSingleLineTextField txtServer;
        private MaterialLabel lblLogin;
        private MaterialSingleLineTextField txtLogin;
        private MaterialLabel lblPassword;
        private MaterialSingleLineTextField txtPassword;
        private MaterialLabel lblDatabaseName;
        private MaterialSingleLineTextField txtDatabaseName;
        private MaterialLabel lblDescription;
        private MaterialSingleLineTextField txtDescription;
        private MaterialLabel lblMessage;

        public ConfigureDatabase(MDMWrapper mDMWrapper, ProvisioningManager provisioningManager, InstanceInfo instanceInfo, ElteraApplication elteraApplication, string workspaceFolder)
        {
            this.mDMWrapper = mDMWrapper;
            this.provisioningManager = provisioningManager;
            this.instanceInfo = instanceInfo;
            this.elteraApplication = elteraApplication;
            this.workspaceFolder = workspaceFolder;
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);

            // The provider list is bound as key/value pairs: Key is the text shown, and Value is
            // what SelectedValue matches and what Provider returns. Setting SelectedValue to "1"
            // selects the entry whose Value is "1".
            cmbProvider.DataSource = new BindingSource(Providers.AllProviders(), null);
            cmbProvider.ValueMember = "Value";
            cmbProvider.DisplayMember = "Key";
            cmbProvider.SelectedValue = "1";
        }

        /// <summary>
        /// Items are KeyValuePair&lt;string, string&gt; from the bound list. This returns the Value
        /// half, and the same string goes into both the admin credentials and the database record.
        /// </summary>
        private string Provider => ((KeyValuePair<string, string>)cmbProvider.SelectedItem).Value;

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        /// <summary>
        /// As an async void handler, this catches its own exceptions: any thrown by the wrapper are
        /// shown in red on the label instead of escaping to the UI thread.
        /// </summary>
        private async void btnTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                var result = await mDMWrapper.TestConnection(workspaceFolder, Provider, txtServer.Text, txtLogin.Text, txtPassword.Text);
                // Messages is shown whether or not the test passed; only the colour differs.
                lblMessage.ForeColor = result.Result ? Color.Green : Color.Red;
                lblMessage.Text = result.Messages;
            }
            catch (Exception exception)
            {
                lblMessage.ForeColor = Color.Red;
                lblMessage.Text = exception.Message;
            }
        }

        private async void btnCreate_Click(object sender, EventArgs e)
        {
            // Only the database name is checked locally. Server, login and password go to the
            // service as typed, even when empty.
            if (string.IsNullOrWhiteSpace(txtDatabaseName.Text))
            {
                lblMessage.ForeColor = Color.Red;
                lblMessage.Text = "The database name is required";
                return;
            }
            // Create stays disabled while the awaits run, so a second click cannot start another
            // creation. The finally block re-enables it on every path, including the early return
            // after a null result.
            btnCreate.Enabled = false;
            try
            {
                // The admin credentials carry an empty Database, and the new name appears only in
                // the DatabaseClass part. Server and provider are repeated in both parts.
                // AccountName is null when no console credentials are loaded.
                var configureNewSubscriptionClass = new ConfigureNewSubscriptionClass
                {
                    AdminCredentials = new AdminCredentialsClass
                    {
                        Provider = Provider,
                        Server = txtServer.Text,
                        Database = "",
                        Login = txtLogin.Text,
                        Password = txtPassword.Text
                    },
                    Database = new DatabaseClass
                    {
                        InstanceKey = instanceInfo?.InstanceKey,
                        Dbserver = txtServer.Text,
                        Dbname = txtDatabaseName.Text,
                        Provider = Provider
                    },
                    Description = txtDescription.Text,
                    AccountName = ConsoleCredentialsManager.Credentials?.AccountName
                };
                // A null return means no database was made; that case is reported on the label and
                // stops before provisioning.
                var subscriptionDatabase = await mDMWrapper.ConfigureNewSubscription(instanceInfo?.InstanceKey, configureNewSubscriptionClass, workspaceFolder, elteraApplication);
                if (subscriptionDatabase == null)
                {
                    lblMessage.ForeColor = Color.Red;
                    lblMessage.Text = "The subscription database was not created";
                    return;
                }
                var result = await provisioningManager.InsertSubscriptionDataBase(subscriptionDatabase);
                // Logged on both outcomes. On failure the dialog stays open with Create enabled
                // again.
                LogManager.LogMessage(result.Messages, workspaceFolder, result.Result ? LogMessageType.Success : LogMessageType.Error);
                if (result.Result)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception exception)
            {
                // Exceptions from either step are logged, not shown on the label, and leave the
                // dialog open.
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
            }
            finally
            {
                btnCreate.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Lays out a label and its field on one row of a dialog.</summary>
        internal static void PlaceRow(MaterialLabel label, Control field, string name, string text, int top, int tabIndex, int fieldLeft = 160, int fieldWidth = 313)
        {
            label.AutoSize = true;
            label.Font = new Font("Roboto", 11f);
            label.Location = new Point(12, top + 2);
            label.Name = "lbl" + name;
            label.Text = text;
            field.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            field.Font = new Font("Microsoft Sans Serif", 11f);
            field.Location = new Point(fieldLeft, top);
            field.Name = (field is ComboBox ? "cmb" : "txt") + name;
            field.Size = new Size(fieldWidth, 23);
            field.TabIndex = tabIndex;
        }

        /// <summary>
        /// Rows step 34 pixels from 78 (78, 112, 146, 180), leave 212 for the Test connection
        /// button, then continue at 248 and 282. Tab index 5 goes to that button, so tabbing
        /// follows the layout from top to bottom.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ConfigureDatabase));
            btnCancel = new MaterialRaisedButton();
            btnCreate = new MaterialRaisedButton();
            btnTestConnection = new MaterialRaisedButton();
            lblProvider = new MaterialLabel();
            cmbProvider = new ComboBox();
            lblServer = new MaterialLabel();
            txtServer = new MaterialSingleLineTextField();
            lblLogin = new MaterialLabel();
            txtLogin = new MaterialSingleLineTextField();
            lblPassword = new MaterialLabel();
            txtPassword = new MaterialSingleLineTextField();
            lblDatabaseName = new MaterialLabel();
            txtDatabaseName = new MaterialSingleLineTextField();
            lblDescription = new MaterialLabel();
            txtDescription = new MaterialSingleLineTextField();
            lblMessage = new MaterialLabel();
            SuspendLayout();
            PlaceRow(lblProvider, cmbProvider, "Provider", "Provider:", 78, 1);
            cmbProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            PlaceRow(lblServer, txtServer, "Server", "Server:", 112, 2);
            PlaceRow(lblLogin, txtLogin, "Login", "Admin login:", 146, 3);
            PlaceRow(lblPassword, txtPassword, "Password", "Admin password:", 180, 4);
            txtPassword.UseSystemPasswordChar = true;
            PlaceRow(lblDatabaseName, txtDatabaseName, "DatabaseName", "Database name:", 248, 6);
            PlaceRow(lblDescription, txtDescription, "Description", "Description:", 282, 7);
            // 
            // btnTestConnection
            // 
            btnTestConnection.Location = new Point(160, 212);
            btnTestConnection.Name = "btnTestConnection";
            btnTestConnection.Primary = true;
            btnTestConnection.Size = new Size(150, 28);
            btnTestConnection.TabIndex = 5;
            btnTestConnection.Text = "Test connection";
            btnTestConnection.Click += btnTestConnection_Click;
            // 
            // lblMessage
            // 
            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblMessage.Font = new Font("Roboto", 10f);
            lblMessage.Location = new Point(12, 316);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(461, 36);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(393, 360);
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(80, 36);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            // 
            // btnCreate
            // 
            btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCreate.Location = new Point(295, 360);
            btnCreate.Name = "btnCreate";
            btnCreate.Primary = true;
            btnCreate.Size = new Size(90, 36);
            btnCreate.TabIndex = 8;
            btnCreate.Text = "Create";
            btnCreate.Click += btnCreate_Click;
            // 
            // ConfigureDatabase
            // 
            AcceptButton = btnCreate;
            CancelButton = btnCancel;
            ClientSize = new Size(486, 410);
            Controls.AddRange(new Control[] { lblProvider, cmbProvider, lblServer, txtServer, lblLogin, txtLogin, lblPassword, txtPassword,
                btnTestConnection, lblDatabaseName, txtDatabaseName, lblDescription, txtDescription, lblMessage, btnCreate, btnCancel });
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ConfigureDatabase";
            StartPosition = FormStartPosition.CenterParent;
            Text = "New subscription";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
