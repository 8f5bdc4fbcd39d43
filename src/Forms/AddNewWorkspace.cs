/*
 * Collects the choices for a new workspace in a modal dialog and exposes them through read-only
 * properties that read straight from the controls, so the caller reads them once ShowDialog
 * returns OK. The two Browse buttons fill the folder and settings-file fields from standard
 * pickers. OK closes the dialog only when a workspace folder has been entered. The form registers
 * with the skin manager when built and unregisters while closing.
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
    /// Asks where a new workspace goes, whether it is a cloud or a desktop one, whether the
    /// repositories start on their default branches, and an optional repository-settings file.
    /// </summary>
    public class AddNewWorkspace : MaterialForm
    {
        private readonly ElteraApplication elteraApplication;
        private IContainer components;
        private MaterialLabel lblWorkspaceFolder;
        private MaterialSingleLineTextField txtWorkspaceFolder;
        private MaterialRaisedButton btnBrowseFolder;
        private RadioButton rdbCloud;
        private RadioButton rdbDesktop;
        private MaterialCheckBox chkUseDefaultBranches;
        private MaterialLabel lblImportSettingsFile;
        private MaterialSingleLineTextField txtImportSettingsFile;
        private MaterialRaisedButton btnBrowseSettingsFile;
        private MaterialLabel lblMessage;
        private MaterialRaisedButton btnOk;
        private MaterialRaisedButton btnCancel;

        /// <summary>
        /// These read the controls directly with no further checks; the settings-file path may be
        /// empty or typed by hand, and only the folder is required by btnOk_Click.
        /// </summary>
        public string WorkspaceFolder => txtWorkspaceFolder.Text;
        public bool UseDefaultBranches => chkUseDefaultBranches.Checked;
        public bool IsCloud => rdbCloud.Checked;
        public string ImportSettingsFileFileName => txtImportSettingsFile.Text;

        public AddNewWorkspace(ElteraApplication elteraApplication)
        {
            this.elteraApplication = elteraApplication;
            InitializeComponent();
            // Paired with RemoveFromMaterial in OnClosing, so the form is registered only while it
            // is open.
            MateriaSkinFactory.AddFormToMaterial(this);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            // ShowNewFolderButton lets the user make a new folder for the workspace; cancelling
            // the picker leaves the field as it was.
            var dialog = new FolderBrowserDialog { ShowNewFolderButton = true };
            if (dialog.ShowDialog(this) == DialogResult.OK)
                txtWorkspaceFolder.Text = dialog.SelectedPath;
        }

        private void btnBrowseSettingsFile_Click(object sender, EventArgs e)
        {
            // CheckFileExists makes the picker itself refuse a name that does not exist, so a
            // picked path always points at an existing file.
            var dialog = new OpenFileDialog { Filter = "Repository settings (.xml)|*.xml", CheckFileExists = true };
            if (dialog.ShowDialog(this) == DialogResult.OK)
                txtImportSettingsFile.Text = dialog.FileName;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Whitespace-only counts as empty: the red message is shown and the dialog stays open.
            // The folder is not checked for existence here.
            if (string.IsNullOrWhiteSpace(txtWorkspaceFolder.Text))
            {
                lblMessage.Text = "Choose the workspace folder";
                return;
            }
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
        /// Both text rows use ConfigureDatabase.PlaceRow with field left 180 and width 330, so each
        /// field spans x 180 to 510 and its Browse button at x 520 sits just to its right. Cancel
        /// has no handler and closes through its DialogResult and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AddNewWorkspace));
            lblWorkspaceFolder = new MaterialLabel();
            txtWorkspaceFolder = new MaterialSingleLineTextField();
            btnBrowseFolder = new MaterialRaisedButton();
            rdbCloud = new RadioButton();
            rdbDesktop = new RadioButton();
            chkUseDefaultBranches = new MaterialCheckBox();
            lblImportSettingsFile = new MaterialLabel();
            txtImportSettingsFile = new MaterialSingleLineTextField();
            btnBrowseSettingsFile = new MaterialRaisedButton();
            lblMessage = new MaterialLabel();
            btnOk = new MaterialRaisedButton();
            btnCancel = new MaterialRaisedButton();
            SuspendLayout();
            ConfigureDatabase.PlaceRow(lblWorkspaceFolder, txtWorkspaceFolder, "WorkspaceFolder", "Workspace folder:", 78, 1, 180, 330);
            ConfigureDatabase.PlaceRow(lblImportSettingsFile, txtImportSettingsFile, "ImportSettingsFile", "Repository settings:", 180, 6, 180, 330);
            // 
            // btnBrowseFolder
            // 
            btnBrowseFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowseFolder.Location = new Point(520, 76);
            btnBrowseFolder.Name = "btnBrowseFolder";
            btnBrowseFolder.Primary = true;
            btnBrowseFolder.Size = new Size(80, 27);
            btnBrowseFolder.TabIndex = 2;
            btnBrowseFolder.Text = "Browse";
            btnBrowseFolder.Click += btnBrowseFolder_Click;
            // 
            // rdbCloud
            // 
            rdbCloud.Location = new Point(16, 112);
            rdbCloud.Name = "rdbCloud";
            rdbCloud.Size = new Size(150, 24);
            rdbCloud.TabIndex = 3;
            rdbCloud.Text = "Cloud workspace";
            // 
            // rdbDesktop
            // 
            rdbDesktop.Checked = true;
            rdbDesktop.Location = new Point(180, 112);
            rdbDesktop.Name = "rdbDesktop";
            rdbDesktop.Size = new Size(170, 24);
            rdbDesktop.TabIndex = 4;
            rdbDesktop.Text = "Desktop workspace";
            // 
            // chkUseDefaultBranches
            // 
            chkUseDefaultBranches.Checked = true;
            chkUseDefaultBranches.Font = new Font("Roboto", 10f);
            chkUseDefaultBranches.Location = new Point(16, 146);
            chkUseDefaultBranches.Name = "chkUseDefaultBranches";
            chkUseDefaultBranches.Size = new Size(300, 20);
            chkUseDefaultBranches.TabIndex = 5;
            chkUseDefaultBranches.Text = "Use the default branches";
            // 
            // btnBrowseSettingsFile
            // 
            btnBrowseSettingsFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowseSettingsFile.Location = new Point(520, 178);
            btnBrowseSettingsFile.Name = "btnBrowseSettingsFile";
            btnBrowseSettingsFile.Primary = true;
            btnBrowseSettingsFile.Size = new Size(80, 27);
            btnBrowseSettingsFile.TabIndex = 7;
            btnBrowseSettingsFile.Text = "Browse";
            btnBrowseSettingsFile.Click += btnBrowseSettingsFile_Click;
            // 
            // lblMessage
            // 
            lblMessage.Font = new Font("Roboto", 10f);
            lblMessage.ForeColor = Color.Red;
            lblMessage.Location = new Point(12, 216);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(588, 20);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(520, 248);
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(80, 36);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Location = new Point(432, 248);
            btnOk.Name = "btnOk";
            btnOk.Primary = true;
            btnOk.Size = new Size(80, 36);
            btnOk.TabIndex = 8;
            btnOk.Text = "OK";
            btnOk.Click += btnOk_Click;
            // 
            // AddNewWorkspace
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(614, 298);
            Controls.AddRange(new Control[] { lblWorkspaceFolder, txtWorkspaceFolder, btnBrowseFolder, rdbCloud, rdbDesktop, chkUseDefaultBranches,
                lblImportSettingsFile, txtImportSettingsFile, btnBrowseSettingsFile, lblMessage, btnOk, btnCancel });
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "AddNewWorkspace";
            StartPosition = FormStartPosition.CenterParent;
            Text = "New Workspace";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
