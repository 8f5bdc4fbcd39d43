/*
 * Edits the given SingleWorkspacePreferences object in place. The constructor loads its values
 * into the controls. Close parses the fields back into it and returns OK, while Cancel returns
 * Cancel and writes nothing. Which group box shows, provisioning or other, is decided in
 * SetButtons. SetButtons runs when the form is shown and again after instance registration or
 * logout, so visibility follows the current instance and credential state.
 */
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    public partial class SettingsWindow : MaterialForm
    {
        private readonly bool _isCloudRepo;
        private readonly SingleWorkspacePreferences _preferences;
        /// <summary>
        /// Not readonly because registration replaces it; null means no instance is registered yet.
        /// </summary>
        private InstanceInfo _instanceInfo;

        public SettingsWindow(SingleWorkspacePreferences preferences, InstanceInfo instanceInfo, bool isCloudRepo)
        {
            _preferences = preferences;
            _instanceInfo = instanceInfo;
            _isCloudRepo = isCloudRepo;
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);

            txtServePort.Text = preferences.AngularServerPort.ToString();
            txtAngularServerUrl.Text = preferences.AngularServerUrl;
            txtDotnetServerUrl.Text = preferences.DotnetServerUrl;
            txtMailRecipients.Text = preferences.MailRecipients;
            chkActivateScheduling.Checked = preferences.SchedulingActive;
            txtEveryHours.Enabled = chkActivateScheduling.Checked;
            txtEveryHours.Text = preferences.SchedulingHours.ToString();
            // Both groups stay hidden until SetButtons chooses one in OnShown.
            gbxOther.Visible = false;
            gbxProvisioning.Visible = false;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Undoes the AddFormToMaterial call made in the constructor. It runs even if a Closing
            // handler set e.Cancel.
            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SetButtons();
        }

        private void SetButtons()
        {
            txtCurrentInstance.Text = _isCloudRepo ? _instanceInfo?.InstanceKey : "";
            txtCurrentInstance.Visible = _isCloudRepo;
            btnRegisterInstance.Visible = _isCloudRepo;
            lblCurrentInstanceKey.Visible = _isCloudRepo;
            // This overrides the assignment two lines above. The button shows only when
            // credentials are valid and there is no instance key, whatever _isCloudRepo is. For a
            // non-cloud repo it still stays unseen, because its whole group is hidden below.
            btnRegisterInstance.Visible = ConsoleCredentialsManager.AreCredentialsValid && string.IsNullOrEmpty(_instanceInfo?.InstanceKey);

            gbxProvisioning.Visible = _isCloudRepo;
            gbxOther.Visible = !_isCloudRepo;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            var port = 4200;
            // TryParse sets port to 0 on failure, so it is reset to 4200; for example, "abc" saves
            // 4200.
            if (!int.TryParse(txtServePort.Text, out port))
            {
                port = 4200;
            }
            _preferences.AngularServerPort = port;
            _preferences.MailRecipients = txtMailRecipients.Text;
            _preferences.AngularServerUrl = txtAngularServerUrl.Text;
            _preferences.DotnetServerUrl = txtDotnetServerUrl.Text;
            _preferences.SchedulingActive = chkActivateScheduling.Checked;
            // Non-numeric text gives 4. Any parsed integer, including 0 or a negative number, is
            // kept as is.
            _preferences.SchedulingHours = GetHoursFromTextWithDefaultValue();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private int GetHoursFromTextWithDefaultValue()
        {
            var result = 0;
            if (!int.TryParse(txtEveryHours.Text, out result))
            {
                result = 4;
            }
            return result;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only the dialog result is set; the preferences object is left unchanged.
            this.DialogResult = DialogResult.Cancel;
        }

        private void chkActivateScheduling_CheckedChanged(object sender, EventArgs e)
        {
            txtEveryHours.Enabled = chkActivateScheduling.Checked;
        }

        private void txtEveryHours_Leave(object sender, EventArgs e)
        {
            // Rewrites the field with the value that will be saved, so "x" becomes "4" as soon as
            // focus leaves.
            txtEveryHours.Text = GetHoursFromTextWithDefaultValue().ToString();
        }

        private async void btnGenerateIISDirectories_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result produces a message box. An exception is only logged and shows
                // nothing to the user.
                if (await IisManager.CreateIISVirtualFolders(_preferences.WorkspaceFolder, _isCloudRepo))
                {
                    MessageBox.Show("Virtual folders created succesfully", "Info", MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("Error creating virtual folders", "Info", MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogMessage(ex.Message, _preferences.WorkspaceFolder, LogMessageType.Error);
            }
        }

        private void btnManageSubscriptions_Click(object sender, EventArgs e)
        {
            var w = new ManageSubscriptions(ElteraApplication.Development, _preferences, _instanceInfo);
            w.ShowDialog(this);
        }

        private async void btnRegisterInstance_Click(object sender, EventArgs e)
        {
            try
            {
                // A non-null instance means registration already happened, so nothing is repeated.
                if (_instanceInfo != null)
                {
                    LogManager.LogMessage("Instance already registered, no further actions are necessary", _preferences.WorkspaceFolder, LogMessageType.Info);
                    return;
                }

                if (!ConsoleCredentialsManager.AreCredentialsValid)
                {
                    // The credentials prompt may leave them invalid, so they are checked again
                    // before continuing.
                    ConsoleCredentialsManager.AskForCredentials(this);
                    if (!ConsoleCredentialsManager.AreCredentialsValid)
                    {
                        return;
                    }
                }

                // A null result means registration failed. It is stored anyway, so a later click
                // can try again.
                _instanceInfo = await GwamManager.InitializeInstance(_preferences.WorkspaceFolder);

                LogManager.LogMessage(_instanceInfo != null ? "Instance registration completed" : "Instance registration failed", _preferences.WorkspaceFolder, _instanceInfo != null ? LogMessageType.Success : LogMessageType.Error);
                txtCurrentInstance.Text = _instanceInfo?.InstanceKey;
                SetButtons();
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Instance registration failed: " + ex.Message, _preferences.WorkspaceFolder, LogMessageType.Error);
                // Refreshes the buttons after a failure too, so they match the unchanged state.
                SetButtons();
            }
        }

        private void btnLogout_Click(object sender, EventArgs e)
        {
            ConsoleCredentialsManager.Logout();
            // Re-evaluates the register button against the credential state left after logout.
            SetButtons();
        }
    }
}
