/*
 * Shows the values held by an IMelsaviaSettings in editable fields and writes them back only when
 * OK succeeds. The constructor copies each value into its control and hands the NuGet settings
 * object to the hosted NugetPackageUserControl before calling its Init. On OK, the output version
 * is assigned first because its setter can throw ArgumentException. When it throws, the message is
 * shown and no other value is written. Cancel leaves the text-field and check-box edits unapplied.
 */
using GitElteraLibrary.Managers;
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using GitElteraLibrary.UserControls;
using MaterialSkin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    /// <summary>
    /// Edits the settings the Melsavia generators read; the NuGet options are edited in place by
    /// the hosted NugetPackageUserControl. OK refuses a version the settings refuse.
    /// </summary>
    public class MelsaviaSettingsForm : MaterialForm
    {
        /// <summary>
        /// Held by reference and written directly on OK, so the caller sees the changes on the same
        /// object it passed in.
        /// </summary>
        private readonly IMelsaviaSettings settings;
        private IContainer components;
        private MaterialLabel lblEnumsDependency;
        private MaterialSingleLineTextField txtEnumsDependency;
        private MaterialLabel lblModelDependency;
        private MaterialSingleLineTextField txtModelDependency;
        private MaterialLabel lblWebMethodsDependency;
        private MaterialSingleLineTextField txtWebMethodsDependency;
        private MaterialLabel lblTbdeOutputVersion;
        private MaterialSingleLineTextField txtTbdeOutputVersion;
        private MaterialCheckBox chkGenerateConversion;
        private MaterialCheckBox chkIgnoreDuplicateColumnNames;
        private NugetPackageUserControl nugetPackageUserControl;
        private MaterialLabel lblMessage;
        private MaterialRaisedButton btnOk;
        private MaterialRaisedButton btnCancel;

        public MelsaviaSettingsForm(IMelsaviaSettings settings)
        {
            this.settings = settings;
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);

            txtEnumsDependency.Text = settings.Enums.DependencyLibrary;
            txtModelDependency.Text = settings.Model.DependencyLibrary;
            txtWebMethodsDependency.Text = settings.WebMethods.DependencyLibrary;
            txtTbdeOutputVersion.Text = settings.Tbde.OutputVersion;
            chkGenerateConversion.Checked = settings.Model.GenerateConversion;
            chkIgnoreDuplicateColumnNames.Checked = settings.Model.IgnoreDuplicateColumnNames;
            nugetPackageUserControl.MelsaviaNugetSettings = settings.MelsaviaNugetSettings;
            nugetPackageUserControl.Init();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Assigned first and on its own inside the try: if the setter throws, the method
                // returns before any other value is written, and the dialog stays open. Only
                // ArgumentException and its subtypes are caught here.
                settings.Tbde.OutputVersion = txtTbdeOutputVersion.Text;
            }
            catch (ArgumentException exception)
            {
                lblMessage.Text = exception.Message;
                return;
            }
            // The remaining values have no checks and are copied as typed, empty strings included.
            settings.Enums.DependencyLibrary = txtEnumsDependency.Text;
            settings.Model.DependencyLibrary = txtModelDependency.Text;
            settings.WebMethods.DependencyLibrary = txtWebMethodsDependency.Text;
            settings.Model.GenerateConversion = chkGenerateConversion.Checked;
            settings.Model.IgnoreDuplicateColumnNames = chkIgnoreDuplicateColumnNames.Checked;
            DialogResult = DialogResult.OK;
            Close();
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
        /// The four text rows use PlaceRow with field left 260 and width 300, so each field ends at
        /// x 560. The rows sit at 78, 112, 146 and 180, followed by the check boxes at 216, the
        /// NuGet control at 246 and the message at 356.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MelsaviaSettingsForm));
            lblEnumsDependency = new MaterialLabel();
            txtEnumsDependency = new MaterialSingleLineTextField();
            lblModelDependency = new MaterialLabel();
            txtModelDependency = new MaterialSingleLineTextField();
            lblWebMethodsDependency = new MaterialLabel();
            txtWebMethodsDependency = new MaterialSingleLineTextField();
            lblTbdeOutputVersion = new MaterialLabel();
            txtTbdeOutputVersion = new MaterialSingleLineTextField();
            chkGenerateConversion = new MaterialCheckBox();
            chkIgnoreDuplicateColumnNames = new MaterialCheckBox();
            nugetPackageUserControl = new NugetPackageUserControl();
            lblMessage = new MaterialLabel();
            btnOk = new MaterialRaisedButton();
            btnCancel = new MaterialRaisedButton();
            SuspendLayout();
            ConfigureDatabase.PlaceRow(lblEnumsDependency, txtEnumsDependency, "EnumsDependency", "Enums framework library:", 78, 1, 260, 300);
            ConfigureDatabase.PlaceRow(lblModelDependency, txtModelDependency, "ModelDependency", "Data model library version:", 112, 2, 260, 300);
            ConfigureDatabase.PlaceRow(lblWebMethodsDependency, txtWebMethodsDependency, "WebMethodsDependency", "Web methods bridge library:", 146, 3, 260, 300);
            ConfigureDatabase.PlaceRow(lblTbdeOutputVersion, txtTbdeOutputVersion, "TbdeOutputVersion", "Tbde output version:", 180, 4, 260, 300);
            // 
            // chkGenerateConversion
            // 
            chkGenerateConversion.Font = new Font("Roboto", 10f);
            chkGenerateConversion.Location = new Point(16, 216);
            chkGenerateConversion.Name = "chkGenerateConversion";
            chkGenerateConversion.Size = new Size(260, 20);
            chkGenerateConversion.TabIndex = 5;
            chkGenerateConversion.Text = "Data model: generate conversion";
            // 
            // chkIgnoreDuplicateColumnNames
            // 
            chkIgnoreDuplicateColumnNames.Font = new Font("Roboto", 10f);
            chkIgnoreDuplicateColumnNames.Location = new Point(290, 216);
            chkIgnoreDuplicateColumnNames.Name = "chkIgnoreDuplicateColumnNames";
            chkIgnoreDuplicateColumnNames.Size = new Size(330, 20);
            chkIgnoreDuplicateColumnNames.TabIndex = 6;
            chkIgnoreDuplicateColumnNames.Text = "Data model: ignore duplicate column names";
            // 
            // nugetPackageUserControl
            // 
            nugetPackageUserControl.Location = new Point(12, 246);
            nugetPackageUserControl.Name = "nugetPackageUserControl";
            nugetPackageUserControl.Size = new Size(827, 101);
            nugetPackageUserControl.TabIndex = 7;
            // 
            // lblMessage
            // 
            lblMessage.Font = new Font("Roboto", 10f);
            lblMessage.ForeColor = Color.Red;
            lblMessage.Location = new Point(12, 356);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(600, 20);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(759, 384);
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(80, 36);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Location = new Point(671, 384);
            btnOk.Name = "btnOk";
            btnOk.Primary = true;
            btnOk.Size = new Size(80, 36);
            btnOk.TabIndex = 8;
            btnOk.Text = "OK";
            btnOk.Click += btnOk_Click;
            // 
            // MelsaviaSettingsForm
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(852, 434);
            Controls.AddRange(new Control[] { lblEnumsDependency, txtEnumsDependency, lblModelDependency, txtModelDependency, lblWebMethodsDependency, txtWebMethodsDependency,
                lblTbdeOutputVersion, txtTbdeOutputVersion, chkGenerateConversion, chkIgnoreDuplicateColumnNames, nugetPackageUserControl, lblMessage, btnOk, btnCancel });
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "MelsaviaSettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Melsavia settings";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
