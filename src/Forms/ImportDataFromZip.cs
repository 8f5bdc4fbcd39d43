/*
 * A dialog that imports data from a chosen zip file into the given subscription database through
 * the wrapper, with options to clear table contents first and to overwrite rows already present.
 * The select button fills the read-only filename box from a file picker, and Import awaits the
 * wrapper's import. While the import runs, both buttons are disabled and a loading image is shown.
 * The result messages are logged to the workspace folder as success or error, and the form closes
 * only when the import succeeds.
 */
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    public class ImportDataFromZip : MaterialForm
    {
        private readonly MDMWrapper mDMWrapper;
        private readonly SubscriptionDatabase subscriptionDatabase;
        private IContainer components;
        private MaterialRaisedButton btnCancel;
        private MaterialRaisedButton btnImport;
        private MaterialCheckBox chkDeleteTableContents;
        private MaterialCheckBox chkOverwriteData;
        private PictureBox loadingPicture;
        private MaterialSingleLineTextField txtFilename;
        private MaterialLabel lblLoggedAs;
        private MaterialRaisedButton btnSelectZipFile;
        private readonly string workspaceFolder = string.Empty;

        public ImportDataFromZip(MDMWrapper mDMWrapper, SubscriptionDatabase subscriptionDatabase, string workspaceFolder)
        {
            this.mDMWrapper = mDMWrapper;
            this.workspaceFolder = workspaceFolder;
            this.subscriptionDatabase = subscriptionDatabase;
            InitializeComponent();
            // Registers the form with the skin factory, which OnClosing undoes with
            // RemoveFromMaterial.
            MateriaSkinFactory.AddFormToMaterial(this);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private void SetImportState(bool isImporting)
        {
            // Import and Cancel share one enabled state: off while importing and, once it ends,
            // still off if no filename has been chosen.
            btnImport.Enabled = btnCancel.Enabled = !isImporting && !string.IsNullOrEmpty(txtFilename.Text);
            loadingPicture.Visible = isImporting;
        }

        private async void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Quietly returns with no log entry when no file is chosen or the chosen file no
                // longer exists, leaving the buttons as they were.
                if (string.IsNullOrEmpty(txtFilename.Text) || !File.Exists(txtFilename.Text)) return;

                LogManager.LogMessage("Data import started, please wait...", workspaceFolder, LogMessageType.Info);
                SetImportState(true);
                var result = await mDMWrapper.ImportDataFromZip(subscriptionDatabase, txtFilename.Text, chkOverwriteData.Checked, chkDeleteTableContents.Checked);
                LogManager.LogMessage(result.Messages, workspaceFolder, result.Result ? LogMessageType.Success : LogMessageType.Error);

                // On failure the form stays open, so the user can change the checkboxes and run
                // the import again.
                if (result.Result) Close();
            }
            catch (Exception exception)
            {
                // Only the exception message is logged, and the dialog stays open for another try.
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
            }
            finally
            {
                // Runs on every path, even after Close on success, so the loading image is always
                // hidden again.
                SetImportState(false);
            }
        }

        private void btnSelectZipFile_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                SupportMultiDottedExtensions = false,
                DefaultExt = ".zip",
                Filter = "Zip documents (.zip)|*.zip",
                CheckFileExists = true
            };

            if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;
            // The filename box is disabled in the designer, so this dialog is the only way its
            // text gets set.
            txtFilename.Text = openFileDialog.FileName;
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
            var resources = new ComponentResourceManager(typeof(ImportDataFromZip));
            btnCancel = new MaterialRaisedButton();
            btnImport = new MaterialRaisedButton();
            chkDeleteTableContents = new MaterialCheckBox();
            chkOverwriteData = new MaterialCheckBox();
            loadingPicture = new PictureBox();
            txtFilename = new MaterialSingleLineTextField();
            lblLoggedAs = new MaterialLabel();
            btnSelectZipFile = new MaterialRaisedButton();
            ((ISupportInitialize)loadingPicture).BeginInit();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.AutoSize = true;
            btnCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnCancel.Depth = 0;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Icon = null;
            btnCancel.Location = new Point(673, 219);
            btnCancel.Margin = new Padding(4, 6, 4, 6);
            btnCancel.MouseState = MaterialSkin.MouseState.HOVER;
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(73, 36);
            btnCancel.TabIndex = 27;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnImport
            // 
            btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnImport.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnImport.Depth = 0;
            btnImport.Icon = null;
            btnImport.Location = new Point(575, 219);
            btnImport.Margin = new Padding(4, 6, 4, 6);
            btnImport.MouseState = MaterialSkin.MouseState.HOVER;
            btnImport.Name = "btnImport";
            btnImport.Primary = true;
            btnImport.Size = new Size(90, 36);
            btnImport.TabIndex = 28;
            btnImport.Text = "Import";
            btnImport.UseVisualStyleBackColor = true;
            btnImport.Click += btnImport_Click;
            // 
            // chkDeleteTableContents
            // 
            chkDeleteTableContents.Depth = 0;
            chkDeleteTableContents.Font = new Font("Roboto", 10f);
            chkDeleteTableContents.Location = new Point(16, 134);
            chkDeleteTableContents.Margin = new Padding(0);
            chkDeleteTableContents.MouseLocation = new Point(-1, -1);
            chkDeleteTableContents.MouseState = MaterialSkin.MouseState.HOVER;
            chkDeleteTableContents.Name = "chkDeleteTableContents";
            chkDeleteTableContents.Ripple = true;
            chkDeleteTableContents.Size = new Size(257, 20);
            chkDeleteTableContents.TabIndex = 33;
            chkDeleteTableContents.Text = "Delete table contents before import";
            chkDeleteTableContents.UseVisualStyleBackColor = true;
            // 
            // chkOverwriteData
            // 
            chkOverwriteData.Depth = 0;
            chkOverwriteData.Font = new Font("Roboto", 10f);
            chkOverwriteData.Location = new Point(16, 165);
            chkOverwriteData.Margin = new Padding(0);
            chkOverwriteData.MouseLocation = new Point(-1, -1);
            chkOverwriteData.MouseState = MaterialSkin.MouseState.HOVER;
            chkOverwriteData.Name = "chkOverwriteData";
            chkOverwriteData.Ripple = true;
            chkOverwriteData.Size = new Size(257, 20);
            chkOverwriteData.TabIndex = 33;
            chkOverwriteData.Text = "Overwrite data if already present";
            chkOverwriteData.UseVisualStyleBackColor = true;
            // 
            // loadingPicture
            // 
            loadingPicture.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            loadingPicture.Image = GitElteraLibrary.Properties.Resources.loading;
            loadingPicture.Location = new Point(522, 218);
            loadingPicture.Name = "loadingPicture";
            loadingPicture.Size = new Size(46, 37);
            loadingPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            loadingPicture.TabIndex = 60;
            loadingPicture.TabStop = false;
            loadingPicture.Visible = false;
            // 
            // txtFilename
            // 
            txtFilename.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtFilename.Depth = 0;
            txtFilename.Enabled = false;
            txtFilename.Font = new Font("Microsoft Sans Serif", 11f);
            txtFilename.Hint = "";
            txtFilename.Location = new Point(16, 96);
            txtFilename.MaxLength = 32767;
            txtFilename.MouseState = MaterialSkin.MouseState.HOVER;
            txtFilename.Name = "txtFilename";
            txtFilename.PasswordChar = '\0';
            txtFilename.SelectedText = "";
            txtFilename.SelectionLength = 0;
            txtFilename.SelectionStart = 0;
            txtFilename.Size = new Size(605, 23);
            txtFilename.TabIndex = 68;
            txtFilename.TabStop = false;
            txtFilename.UseSystemPasswordChar = false;
            // 
            // lblLoggedAs
            // 
            lblLoggedAs.AutoSize = true;
            lblLoggedAs.Depth = 0;
            lblLoggedAs.Font = new Font("Roboto", 11f);
            lblLoggedAs.ForeColor = Color.FromArgb(222, 0, 0, 0);
            lblLoggedAs.Location = new Point(12, 74);
            lblLoggedAs.MouseState = MaterialSkin.MouseState.HOVER;
            lblLoggedAs.Name = "lblLoggedAs";
            lblLoggedAs.Size = new Size(82, 19);
            lblLoggedAs.TabIndex = 69;
            lblLoggedAs.Text = "Logged as:";
            // 
            // btnSelectZipFile
            // 
            btnSelectZipFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSelectZipFile.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnSelectZipFile.Depth = 0;
            btnSelectZipFile.Icon = null;
            btnSelectZipFile.Location = new Point(630, 96);
            btnSelectZipFile.Margin = new Padding(4, 6, 4, 6);
            btnSelectZipFile.MouseState = MaterialSkin.MouseState.HOVER;
            btnSelectZipFile.Name = "btnSelectZipFile";
            btnSelectZipFile.Primary = true;
            btnSelectZipFile.Size = new Size(118, 23);
            btnSelectZipFile.TabIndex = 28;
            btnSelectZipFile.Text = "Select zip file";
            btnSelectZipFile.UseVisualStyleBackColor = true;
            btnSelectZipFile.Click += btnSelectZipFile_Click;
            // 
            // ImportDataFromZip
            // 
            AcceptButton = btnImport;
            CancelButton = btnCancel;
            ClientSize = new Size(761, 270);
            Controls.Add(lblLoggedAs);
            Controls.Add(txtFilename);
            Controls.Add(loadingPicture);
            Controls.Add(chkOverwriteData);
            Controls.Add(chkDeleteTableContents);
            Controls.Add(btnCancel);
            Controls.Add(btnSelectZipFile);
            Controls.Add(btnImport);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ImportDataFromZip";
            Text = "Import Data";
            ((ISupportInitialize)loadingPicture).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
