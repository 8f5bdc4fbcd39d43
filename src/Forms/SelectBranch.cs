/*
 * Creates its own GitManager for the workspace folder. Once shown, it fills the list with the
 * repository's remote branches from GetRemoteBranches and preselects the repository's current
 * branch. OK and a double-click both go to btnOk_Click, which stores the selected string and
 * closes with OK.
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
    /// Lists the remote branches of a repository; OK returns the chosen one in SelectedBranch.
    /// </summary>
    public class SelectBranch : MaterialForm
    {
        private readonly Repo repo;
        private readonly GitManager git;
        private IContainer components;
        private MaterialLabel lblBranches;
        private ListBox lstBranches;
        private MaterialRaisedButton btnOk;
        private MaterialRaisedButton btnCancel;

        public string SelectedBranch { get; private set; }

        public SelectBranch(Repo repo, string workspaceFolder, ElteraApplication elteraApplication)
        {
            this.repo = repo;
            git = new GitManager(workspaceFolder, elteraApplication);
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);
            Text = "Select branch of " + repo.Name;
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The branches load after the window is shown, so the list stays empty while the git
            // call runs.
            lstBranches.DataSource = await git.GetRemoteBranches(repo);
            lstBranches.SelectedItem = repo.Branch;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no selection, or an item that is not a string, the handler returns and the
            // dialog stays open.
            if (!(lstBranches.SelectedItem is string branch))
                return;
            SelectedBranch = branch;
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
        /// OK has no DialogResult, unlike Cancel, so a double-click and OK both close the dialog
        /// only through btnOk_Click.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SelectBranch));
            lblBranches = new MaterialLabel();
            lstBranches = new ListBox();
            btnOk = new MaterialRaisedButton();
            btnCancel = new MaterialRaisedButton();
            SuspendLayout();
            // 
            // lblBranches
            // 
            lblBranches.AutoSize = true;
            lblBranches.Font = new Font("Roboto", 11f);
            lblBranches.Location = new Point(12, 74);
            lblBranches.Name = "lblBranches";
            lblBranches.Text = "Remote branches:";
            // 
            // lstBranches
            // 
            lstBranches.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBranches.Location = new Point(16, 100);
            lstBranches.Name = "lstBranches";
            lstBranches.Size = new Size(420, 220);
            lstBranches.TabIndex = 1;
            lstBranches.DoubleClick += btnOk_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(356, 332);
            btnCancel.Name = "btnCancel";
            btnCancel.Primary = false;
            btnCancel.Size = new Size(80, 36);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Location = new Point(268, 332);
            btnOk.Name = "btnOk";
            btnOk.Primary = true;
            btnOk.Size = new Size(80, 36);
            btnOk.TabIndex = 2;
            btnOk.Text = "OK";
            btnOk.Click += btnOk_Click;
            // 
            // SelectBranch
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(450, 382);
            Controls.Add(lstBranches);
            Controls.Add(lblBranches);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "SelectBranch";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
