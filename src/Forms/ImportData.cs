/*
 * Imports one kind of data into the given subscription database through the database-management
 * wrapper. The data-type and country combos decide which configurations are offered. A change to
 * either, and the first showing of the form, reloads the list the wrapper returns for that pair.
 * Import stays disabled until at least one configuration is listed. Import then sends the chosen
 * data type, country, configuration and both check boxes, logs the outcome, and closes the form on
 * success.
 */
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    /// <summary>
    /// Imports default or sample data into a subscription database, for a country and one of the
    /// configurations the database-management service lists for them.
    /// </summary>
    public class ImportData : MaterialForm
    {
        private readonly MDMWrapper mDMWrapper;
        private readonly SubscriptionDatabase subscriptionDatabase;
        private readonly string workspaceFolder = string.Empty;
        private IContainer components;
        private MaterialRaisedButton btnCancel;
        private MaterialRaisedButton btnImport;
        private MaterialCheckBox chkDeleteTableContents;
        private MaterialCheckBox chkOverwriteData;
        private MaterialLabel lblDataType;
        private ComboBox cmbDataType;
        private MaterialLabel lblCountry;
        private ComboBox cmbCountry;
        private MaterialLabel lblConfiguration;
        private ComboBox cmbConfiguration;

        public ImportData(MDMWrapper mDMWrapper, SubscriptionDatabase subscriptionDatabase, string workspaceFolder)
        {
            this.mDMWrapper = mDMWrapper;
            this.subscriptionDatabase = subscriptionDatabase;
            this.workspaceFolder = workspaceFolder;
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);

            // Binds the enum values themselves, so SelectedItem is an ImportDataEnum that DataType
            // casts back.
            cmbDataType.DataSource = Enum.GetValues(typeof(ImportDataEnum));
            cmbCountry.DataSource = new BindingSource(Countries.AllCountries(), null);
            cmbCountry.ValueMember = "Value";
            cmbCountry.DisplayMember = "Key";
            cmbCountry.SelectedValue = "IT";
            // These handlers are attached only after the combos are bound and preselected, so
            // binding triggers no load; the first load happens in OnShown.
            cmbDataType.SelectedIndexChanged += async (sender, e) => await LoadConfigurations();
            cmbCountry.SelectedIndexChanged += async (sender, e) => await LoadConfigurations();
        }

        private ImportDataEnum DataType => (ImportDataEnum)cmbDataType.SelectedItem;

        /// <summary>
        /// Null when nothing is selected; LoadConfigurations treats null or empty as nothing to
        /// load.
        /// </summary>
        private string Country => cmbCountry.SelectedValue as string;

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            await LoadConfigurations();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private async System.Threading.Tasks.Task LoadConfigurations()
        {
            if (cmbDataType.SelectedItem == null || string.IsNullOrEmpty(Country))
                return;
            // The data type is sent as the lower-cased enum name; for example, a member named
            // Sample would be sent as "sample".
            List<Configuration> configurations = await mDMWrapper.GetConfigurations(DataType.ToString().ToLower(), Country, workspaceFolder);
            // Only the names are bound, which is why btnImport_Click reads SelectedItem as a
            // string. A null list gives a null DataSource, which empties the combo, so Items.Count
            // is 0 and Import is disabled.
            cmbConfiguration.DataSource = configurations?.Select(c => c.Name).ToList();
            btnImport.Enabled = cmbConfiguration.Items.Count > 0;
        }

        private async void btnImport_Click(object sender, EventArgs e)
        {
            // Returns silently when no configuration is selected.
            if (!(cmbConfiguration.SelectedItem is string configuration))
                return;
            try
            {
                LogManager.LogMessage("Data import started, please wait...", workspaceFolder, LogMessageType.Info);
                // Both buttons are disabled for the duration of the import, so it cannot be
                // restarted or dismissed through the dialog while it runs. The finally block
                // re-enables them on every path.
                btnImport.Enabled = btnCancel.Enabled = false;
                var result = await mDMWrapper.ImportData(DataType, subscriptionDatabase, Country, configuration, chkOverwriteData.Checked, chkDeleteTableContents.Checked);
                LogManager.LogMessage(result.Messages, workspaceFolder, result.Result ? LogMessageType.Success : LogMessageType.Error);
                // On failure the dialog stays open for another attempt; the outcome is in the log
                // either way.
                if (result.Result) Close();
            }
            catch (Exception exception)
            {
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
            }
            finally
            {
                btnImport.Enabled = btnCancel.Enabled = true;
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

        /// <summary>
        /// Import starts disabled and is enabled only by LoadConfigurations. The three combos sit
        /// at 78, 112 and 146, and the check boxes at 186 and 216.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ImportData));
            btnCancel = new MaterialRaisedButton();
            btnImport = new MaterialRaisedButton();
            chkDeleteTableContents = new MaterialCheckBox();
            chkOverwriteData = new MaterialCheckBox();
            lblDataType = new MaterialLabel();
            cmbDataType = new ComboBox();
            lblCountry = new MaterialLabel();
            cmbCountry = new ComboBox();
            lblConfiguration = new MaterialLabel();
            cmbConfiguration = new ComboBox();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(393, 260);
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(80, 36);
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Cancel";
            // 
            // btnImport
            // 
            btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnImport.Enabled = false;
            btnImport.Location = new Point(295, 260);
            btnImport.Name = "btnImport";
            btnImport.Primary = true;
            btnImport.Size = new Size(90, 36);
            btnImport.TabIndex = 5;
            btnImport.Text = "Import";
            btnImport.Click += btnImport_Click;
            // 
            // lblDataType
            // 
            lblDataType.AutoSize = true;
            lblDataType.Font = new Font("Roboto", 11f);
            lblDataType.Location = new Point(12, 80);
            lblDataType.Name = "lblDataType";
            lblDataType.Text = "Data:";
            // 
            // cmbDataType
            // 
            cmbDataType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDataType.Location = new Point(140, 78);
            cmbDataType.Name = "cmbDataType";
            cmbDataType.Size = new Size(333, 23);
            cmbDataType.TabIndex = 1;
            // 
            // lblCountry
            // 
            lblCountry.AutoSize = true;
            lblCountry.Font = new Font("Roboto", 11f);
            lblCountry.Location = new Point(12, 114);
            lblCountry.Name = "lblCountry";
            lblCountry.Text = "Country:";
            // 
            // cmbCountry
            // 
            cmbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCountry.Location = new Point(140, 112);
            cmbCountry.Name = "cmbCountry";
            cmbCountry.Size = new Size(333, 23);
            cmbCountry.TabIndex = 2;
            // 
            // lblConfiguration
            // 
            lblConfiguration.AutoSize = true;
            lblConfiguration.Font = new Font("Roboto", 11f);
            lblConfiguration.Location = new Point(12, 148);
            lblConfiguration.Name = "lblConfiguration";
            lblConfiguration.Text = "Configuration:";
            // 
            // cmbConfiguration
            // 
            cmbConfiguration.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbConfiguration.Location = new Point(140, 146);
            cmbConfiguration.Name = "cmbConfiguration";
            cmbConfiguration.Size = new Size(333, 23);
            cmbConfiguration.TabIndex = 3;
            // 
            // chkDeleteTableContents
            // 
            chkDeleteTableContents.Font = new Font("Roboto", 10f);
            chkDeleteTableContents.Location = new Point(16, 186);
            chkDeleteTableContents.Name = "chkDeleteTableContents";
            chkDeleteTableContents.Size = new Size(300, 20);
            chkDeleteTableContents.TabIndex = 4;
            chkDeleteTableContents.Text = "Delete table contents before import";
            // 
            // chkOverwriteData
            // 
            chkOverwriteData.Font = new Font("Roboto", 10f);
            chkOverwriteData.Location = new Point(16, 216);
            chkOverwriteData.Name = "chkOverwriteData";
            chkOverwriteData.Size = new Size(300, 20);
            chkOverwriteData.TabIndex = 4;
            chkOverwriteData.Text = "Overwrite data if already present";
            // 
            // ImportData
            // 
            AcceptButton = btnImport;
            CancelButton = btnCancel;
            ClientSize = new Size(486, 310);
            Controls.Add(cmbConfiguration);
            Controls.Add(lblConfiguration);
            Controls.Add(cmbCountry);
            Controls.Add(lblCountry);
            Controls.Add(cmbDataType);
            Controls.Add(lblDataType);
            Controls.Add(chkOverwriteData);
            Controls.Add(chkDeleteTableContents);
            Controls.Add(btnImport);
            Controls.Add(btnCancel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ImportData";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import Data";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
