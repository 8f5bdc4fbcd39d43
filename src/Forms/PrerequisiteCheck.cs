/*
 * Once the dialog is shown, runs each prerequisite check in turn and adds a row for each program
 * as its result arrives: green "found" or red "missing". Then it sets AllOk and a one-line
 * summary. The three command checks start a process through ProcessUtility and pass when it
 * reports success. The Visual Studio check only looks for devenv.com in the Visual Studio 2022
 * folder that Utility returns. AllOk keeps its default false until every check has finished.
 */
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    /// <summary>
    /// Checks that the programs the workspaces need are there (git, git flow, dotnet and Visual
    /// Studio where Utility looks for it) and says which are missing; AllOk when none is.
    /// </summary>
    public class PrerequisiteCheck : MaterialForm
    {
        private readonly ElteraApplication elteraApplication;
        private IContainer components;
        private ListView lstChecks;
        private MaterialLabel lblMessage;
        private MaterialRaisedButton btnOk;

        public bool AllOk { get; private set; }

        public PrerequisiteCheck(ElteraApplication elteraApplication)
        {
            this.elteraApplication = elteraApplication;
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The order of this array is the order of the rows in the list.
            var checks = new (string Name, Func<Task<bool>> Check)[]
            {
                ("Git", () => Runs("git.exe", "--version")),
                ("Git flow", () => Runs("git.exe", "flow version")),
                (".NET SDK", () => Runs("dotnet.exe", "--version")),
                ("Visual Studio", () => Task.FromResult(File.Exists(Path.Combine(Utility.GetVisualStudioPath(VisualStudio.Vs2022), "devenv.com"))))
            };
            bool allOk = true;
            foreach (var check in checks)
            {
                // Each check is awaited before the next starts, so at most one process runs at a
                // time.
                bool ok = await check.Check();
                // Once any check fails, &= keeps the result false; for example found, missing,
                // found, found gives false.
                allOk &= ok;
                lstChecks.Items.Add(new ListViewItem(new[] { check.Name, ok ? "found" : "missing" }) { ForeColor = ok ? Color.Green : Color.Red });
            }
            AllOk = allOk;
            // Names are taken from rows whose State column reads "missing", so the summary relies
            // on that exact text from the row above. The query is lazy and only runs inside
            // string.Join.
            var missing = lstChecks.Items.Cast<ListViewItem>().Where(item => item.SubItems[1].Text == "missing").Select(item => item.Text);
            lblMessage.Text = allOk ? "Everything needed is installed" : "Missing: " + string.Join(", ", missing);
        }

        private static async Task<bool> Runs(string program, string arguments)
        {
            return await new ProcessUtility("").ProcessRequestAsync(new ProcessStartInfo(program, arguments));
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // This pairs with the registration in the constructor, so each open form is registered
            // with the skin only while it is open.
            MateriaSkinFactory.RemoveFromMaterial(this);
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
            var resources = new ComponentResourceManager(typeof(PrerequisiteCheck));
            lstChecks = new ListView();
            lblMessage = new MaterialLabel();
            btnOk = new MaterialRaisedButton();
            SuspendLayout();
            // 
            // lstChecks
            // 
            lstChecks.Columns.Add("Program", 220);
            lstChecks.Columns.Add("State", 120);
            lstChecks.Location = new Point(16, 78);
            lstChecks.Name = "lstChecks";
            lstChecks.Size = new Size(420, 130);
            lstChecks.TabIndex = 1;
            lstChecks.View = View.Details;
            // 
            // lblMessage
            // 
            lblMessage.Font = new Font("Roboto", 10f);
            lblMessage.Location = new Point(12, 216);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(424, 40);
            lblMessage.Text = "Checking...";
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(356, 262);
            btnOk.Name = "btnOk";
            btnOk.Primary = true;
            btnOk.Size = new Size(80, 36);
            btnOk.TabIndex = 2;
            btnOk.Text = "OK";
            // 
            // PrerequisiteCheck
            // 
            AcceptButton = btnOk;
            ClientSize = new Size(450, 312);
            Controls.Add(lstChecks);
            Controls.Add(lblMessage);
            Controls.Add(btnOk);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "PrerequisiteCheck";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Prerequisites";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
