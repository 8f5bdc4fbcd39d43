/*
 * A user control that makes one row for a repository: a check box showing its name, a text field
 * holding its branch, and a "..." MenuButton whose context menu lists repository actions. Most
 * menu handlers only raise an event that carries the current Repo, and the hosting form does the
 * work. Prune, housekeeping and branch checkout run directly through a GitManager. The menu is
 * built when the window handle is created. Which items it holds depends on the repository name,
 * the solution name, the microservice flag and whether a script folder exists. SetMode and
 * UpdateAllButtons then enable or disable the items by their Name according to the current mode.
 */
using GitDevelopmentCreator;
using GitElteraLibrary;
using GitElteraLibrary.Forms;
using GitElteraLibrary.Managers;
using GitElteraLibrary.Managers.MelsaviaCli;
using GitElteraLibrary.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GitDevelopmentCreator
{
    public class SingleItemCheck : UserControl
    {
        /// <summary>
        /// Shared state: every event argument is built from this instance, and the Branch setter
        /// and textBox1_Leave write its Branch.
        /// </summary>
        public Repo Repo { get; set; }
        public string WorkspaceFolder { get; set; }

        private ElteraApplication elteraApplication;
        /// <summary>
        /// Created in the constructor for WorkspaceFolder and used for prune, housekeeping,
        /// checkout and the current-branch lookup.
        /// </summary>
        private GitManager git;
        /// <summary>
        /// Internal, so other code in the same assembly can reach it; it is set while the menu is
        /// being built.
        /// </summary>
        internal MelsaviaCliManager MelsaviaManager;

        private IContainer components;
        private MaterialSkin.Controls.MaterialCheckBox checkBox1;
        private MaterialSkin.Controls.MaterialSingleLineTextField textBox1;
        private MenuButton menuButton;

        /// <summary>
        /// Checked, CheckedEnable, RepositoryName and BranchEnabled pass straight through to the
        /// inner check box and text field.
        /// </summary>
        public bool Checked
        {
            get { return checkBox1.Checked; }
            set { checkBox1.Checked = value; }
        }

        public bool CheckedEnable
        {
            get { return checkBox1.Enabled; }
            set { checkBox1.Enabled = value; }
        }

        public string RepositoryName
        {
            get { return checkBox1.Text; }
            set { checkBox1.Text = value; }
        }

        public string Branch
        {
            get { return textBox1.Text; }
            // Also writes Repo.Branch, so Repo must already be assigned; the constructor sets Repo
            // before Branch for this reason.
            set
            {
                textBox1.Text = value;
                Repo.Branch = value;
            }
        }

        public string Url { get { return Repo.Url; } }

        public bool BranchEnabled
        {
            get { return textBox1.Enabled; }
            set { textBox1.Enabled = value; }
        }

        /// <summary>
        /// Each event is raised by its matching menu handler with a new RepositoryEventArgs for
        /// Repo; with no subscriber the ?.Invoke calls do nothing.
        /// </summary>
        public event EventHandler<RepositoryEventArgs> RepositoryPull;
        public event EventHandler<RepositoryEventArgs> RepositoryBuild;
        public event EventHandler<RepositoryEventArgs> RepositoryRebuild;
        public event EventHandler<RepositoryEventArgs> RepositoryRestore;
        public event EventHandler<RepositoryEventArgs> RepositoryOpenSolution;
        public event EventHandler<RepositoryEventArgs> RepositoryStatus;
        public event EventHandler<RepositoryEventArgs> RepositoryDiscardChanges;
        public event EventHandler<RepositoryEventArgs> RepositoryOpenCommand;
        public event EventHandler<RepositoryEventArgs> RepositoryOpenCommandScript;
        public event EventHandler<RepositoryEventArgs> RepositoryOpenFolder;
        public event EventHandler<RepositoryEventArgs> RepositoryHistory;
        public event EventHandler<RepositoryEventArgs> RepositoryClone;
        public event EventHandler<RepositoryEventArgs> RepositoryRunMicroservice;
        /// <summary>
        /// These two also carry the clicked item's Tag, which holds the repository name, as the
        /// second argument.
        /// </summary>
        public event EventHandler<ModifyLibraryOutputEventArgs> RepositoryModifyOutput;
        public event EventHandler<ModifyLibraryOutputEventArgs> RepositoryEnableLocalPackageDebugging;
        public event EventHandler<RepositoryEventArgs> RepositoryDotnetRestoreForce;

        /// <summary>
        /// Starts in Manage. ChangeBranch and UpdateAllButtons read it, and only SetMode changes
        /// it.
        /// </summary>
        private SingleItemMode singleItemMode = SingleItemMode.Manage;

        /// <summary>
        /// InitializeComponent must run first, because the Checked, RepositoryName and Branch
        /// setters write to controls it creates. The menu is not built here.
        /// </summary>
        public SingleItemCheck(Repo repo, string workspaceFolder, ElteraApplication elteraApplication)
        {
            InitializeComponent();
            this.elteraApplication = elteraApplication;
            WorkspaceFolder = workspaceFolder;
            Repo = repo;

            Checked = repo.Mandatory;
            RepositoryName = repo.Name;
            Branch = repo.Branch;
            git = new GitManager(WorkspaceFolder, elteraApplication);
        }

        /// <summary>
        /// Building the menu here means it reflects Repo and the file system as they are when the
        /// handle is created. A recreated handle replaces the strip with a fresh one.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            CreateContextMenu();
        }


        /// <summary>
        /// Items are collected into a list and added in a single AddRange at the end. The order is:
        /// git items, discard, clone, maintenance, the name-specific blocks (each followed by its
        /// own separator), build items, optional solution and microservice items, command prompts,
        /// explorer, then special items. UpdateAllButtons matches items by Name, so renaming one
        /// changes how it is enabled.
        /// </summary>
        private void CreateContextMenu()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            menuButton.Menu = Utility.CreateDefaultContextMenuStrip();
            {
                var tsPull = Utility.CreateDefaultMenuItem();
                tsPull.Name = "PullRebase";
                tsPull.Text = "Pull (rebase with autostash)";
                tsPull.Click += Pull_Click;
                tsPull.Image = Resources.DownArrow;
                items.Add(tsPull);
            }
            {
                var tsStatus = Utility.CreateDefaultMenuItem();
                tsStatus.Name = "Status";
                tsStatus.Text = "Status";
                tsStatus.Click += Status_Click;
                tsStatus.Image = Resources.Status;
                items.Add(tsStatus);
            }
            {
                var tsHistory = Utility.CreateDefaultMenuItem();
                tsHistory.Name = "History";
                tsHistory.Text = "History";
                tsHistory.Click += OpenHistory_Click;
                tsHistory.Image = Resources.History;
                items.Add(tsHistory);
            }
            {
                var tsSelectBranch = Utility.CreateDefaultMenuItem();
                tsSelectBranch.Name = "SelectBranch";
                tsSelectBranch.Text = "Select Branch";
                tsSelectBranch.Click += SelectBranch_Click;
                tsSelectBranch.Image = Resources.SelectBranch;
                items.Add(tsSelectBranch);
            }
            items.Add(new ToolStripSeparator());
            {
                var tsDiscardChanges = Utility.CreateDefaultMenuItem();
                tsDiscardChanges.Name = "DiscardChanges";
                tsDiscardChanges.Text = "Discard Changes";
                tsDiscardChanges.Click += DiscardChanges_Click;
                tsDiscardChanges.Image = Resources.Delete;
                items.Add(tsDiscardChanges);
            }
            items.Add(new ToolStripSeparator());
            {
                var tsCloneRepository = Utility.CreateDefaultMenuItem();
                tsCloneRepository.Name = "CloneRepository";
                tsCloneRepository.Text = "Clone Repository";
                tsCloneRepository.Click += CloneRepository_Click;
                tsCloneRepository.Image = Resources.add2;
                items.Add(tsCloneRepository);
            }
            items.Add(new ToolStripSeparator());
            {
                var tsGitBasicMaintenance = Utility.CreateDefaultMenuItem();
                tsGitBasicMaintenance.Name = "GitBasicMaintenance";
                tsGitBasicMaintenance.Text = "Git Basic Maintenance";
                tsGitBasicMaintenance.Click += Housekeeping_Click;
                tsGitBasicMaintenance.Image = Resources.BasicMaintenance;
                items.Add(tsGitBasicMaintenance);
            }
            {
                var tsGitBasicMaintenanceAdvanced = Utility.CreateDefaultMenuItem();
                tsGitBasicMaintenanceAdvanced.Name = "GitBasicMaintenanceAdvanced";
                tsGitBasicMaintenanceAdvanced.Text = "Git Advanced  Maintenance";
                tsGitBasicMaintenanceAdvanced.Click += HousekeepingAdvanced_Click;
                tsGitBasicMaintenanceAdvanced.Image = Resources.AdvancedMaintenance;
                items.Add(tsGitBasicMaintenanceAdvanced);
            }
            {
                var tsGitPrune = Utility.CreateDefaultMenuItem();
                tsGitPrune.Name = "GitPrune";
                tsGitPrune.Text = "Git Prune";
                tsGitPrune.Click += TsPrune_Click;
                tsGitPrune.Image = Resources.AdvancedMaintenance;
                items.Add(tsGitPrune);
            }
            items.Add(new ToolStripSeparator());
            // Repository names are compared ignoring case with the invariant culture, so
            // "MELSAVIA-LIBRARY" also gets this item.
            if (string.Compare(Repo.Name, "ef-migration-tools", StringComparison.InvariantCultureIgnoreCase) == 0 || string.Compare(Repo.Name, "Melsavia-library", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                {
                    var tsModifyOutputForDebug = Utility.CreateDefaultMenuItem();
                    tsModifyOutputForDebug.Name = "ModifyOutputForDebug";
                    tsModifyOutputForDebug.Text = "Modify output of projects for debug";
                    tsModifyOutputForDebug.Click += ModifyOutputForDebug_Click;
                    tsModifyOutputForDebug.Image = Resources.Build;
                    // ModifyOutputForDebug_Click reads this Tag back and passes it on as the
                    // folder argument.
                    tsModifyOutputForDebug.Tag = Repo.Name;
                    items.Add(tsModifyOutputForDebug);
                }
                items.Add(new ToolStripSeparator());
            }
            if (string.Compare(Repo.Name, "Tbws-library", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                {
                    var tsEnableLocalPackageDebugging = Utility.CreateDefaultMenuItem();
                    tsEnableLocalPackageDebugging.Name = "EnableLocalPackageDebugging";
                    tsEnableLocalPackageDebugging.Text = "Enable local package debugging";
                    tsEnableLocalPackageDebugging.Click += TsEnableLocalPackageDebugging_Click;
                    tsEnableLocalPackageDebugging.Image = Resources.Build;
                    tsEnableLocalPackageDebugging.Tag = Repo.Name;
                    items.Add(tsEnableLocalPackageDebugging);
                }
                items.Add(new ToolStripSeparator());
            }
            {
                var tsBuild = Utility.CreateDefaultMenuItem();
                tsBuild.Name = "Build";
                tsBuild.Text = "Build";
                tsBuild.Click += Build_Click;
                tsBuild.Image = Resources.Build;
                items.Add(tsBuild);
            }
            {
                var tsRebuild = Utility.CreateDefaultMenuItem();
                tsRebuild.Name = "Rebuild";
                tsRebuild.Text = "Rebuild";
                tsRebuild.Click += Rebuild_Click;
                tsRebuild.Image = Resources.Build;
                items.Add(tsRebuild);
            }
            {
                var tsNugetRestore = Utility.CreateDefaultMenuItem();
                tsNugetRestore.Name = "Restore";
                tsNugetRestore.Text = "Nuget restore";
                tsNugetRestore.Click += Restore_Click;
                tsNugetRestore.Image = Resources.Build;
                items.Add(tsNugetRestore);
            }
            // Tbws-library gets both this block and the local package debugging block above.
            if (string.Compare(Repo.Name, "Tbws-library", StringComparison.InvariantCultureIgnoreCase) == 0 || string.Compare(Repo.Name, "tbw-server", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                {
                    var tsDotnetRestoreForce = Utility.CreateDefaultMenuItem();
                    tsDotnetRestoreForce.Name = "DotnetRestoreForce";
                    tsDotnetRestoreForce.Text = "Dotnet restore force nocache";
                    tsDotnetRestoreForce.Click += TsDotnetRestoreForce_Click;
                    tsDotnetRestoreForce.Image = Resources.Build;
                    tsDotnetRestoreForce.Tag = Repo.Name;
                    items.Add(tsDotnetRestoreForce);
                }
                items.Add(new ToolStripSeparator());
            }
            // Skipped when SolutionName is null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(Repo.SolutionName))
            {
                var tsOpenSolution = Utility.CreateDefaultMenuItem();
                tsOpenSolution.Name = "OpenSolution";
                tsOpenSolution.Text = $"Open {Repo.SolutionName} Solution";
                tsOpenSolution.Click += OpenSolution_Click;
                tsOpenSolution.Image = Resources.CreateTb;
                items.Add(tsOpenSolution);
            }
            // Unlike the name-specific blocks above, this block puts its separator before the
            // item.
            if (Repo.AllowRunMicroservice)
            {
                items.Add(new ToolStripSeparator());
                var tsDotNetRun = Utility.CreateDefaultMenuItem();
                tsDotNetRun.Name = "RunMicroservice";
                tsDotNetRun.Text = "Run Microservice";
                tsDotNetRun.Click += RunMicroservice_Click;
                tsDotNetRun.Image = Resources.dotnet;
                items.Add(tsDotNetRun);
            }
            items.Add(new ToolStripSeparator());
            {
                var tsOpenCommand = Utility.CreateDefaultMenuItem();
                tsOpenCommand.Name = "OpenCmd";
                tsOpenCommand.Text = "Open Command Prompt";
                tsOpenCommand.Click += OpenCommand_Click;
                tsOpenCommand.Image = Resources.Open;
                items.Add(tsOpenCommand);
            }
            // Example: a workspace of C:\ws, WorkingDir a and FolderName b give
            // C:\ws\Standard\a\b\script. The item is added only if that directory exists when the
            // menu is built.
            if (Directory.Exists(Path.Combine(WorkspaceFolder, "Standard", Repo.WorkingDir, Repo.FolderName, "script")))
            {
                var tsOpenCommandScript = Utility.CreateDefaultMenuItem();
                tsOpenCommandScript.Name = "OpenCmdScript";
                tsOpenCommandScript.Text = "Open Command Prompt on Script Folder";
                tsOpenCommandScript.Click += OpenCommandScript_Click;
                tsOpenCommandScript.Image = Resources.Open;
                items.Add(tsOpenCommandScript);
            }
            items.Add(new ToolStripSeparator());
            {
                var tsOpenFolder = Utility.CreateDefaultMenuItem();
                tsOpenFolder.Name = "OpenExplorer";
                tsOpenFolder.Text = "Open Folder in Explorer";
                tsOpenFolder.Click += OpenExplorer_Click;
                tsOpenFolder.Image = Resources.Open;
                items.Add(tsOpenFolder);
            }

            // Repository-specific items go last, after Open Folder. They are null for every
            // repository except melsavia-tools.
            var repoSpecialItems = CreateRepoSpecialItems();
            if (repoSpecialItems != null) items.AddRange(repoSpecialItems);


            menuButton.Menu.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Only checks that the sender is a menu item; unlike the other Tag-based handlers, it does
        /// not read the Tag.
        /// </summary>
        private void TsDotnetRestoreForce_Click(object sender, System.EventArgs e)
        {
            if (!(sender is ToolStripItem)) return;
            RepositoryDotnetRestoreForce?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void TsEnableLocalPackageDebugging_Click(object sender, System.EventArgs e)
        {
            var tsItem = sender as ToolStripItem;
            if (tsItem == null) return;
            // The Tag was set to Repo.Name when the item was built, so this string is the
            // repository name.
            var perspectiveFolder = tsItem.Tag.ToString();
            RepositoryEnableLocalPackageDebugging?.Invoke(this, new ModifyLibraryOutputEventArgs(Repo, perspectiveFolder));
        }

        private List<ToolStripItem> CreateRepoSpecialItems()
        {
            // Uses ToLower with the current culture, not the invariant-culture comparisons used in
            // CreateContextMenu.
            if (Repo.Name.ToLower() == "melsavia-tools")
            {
                // Side effect: MelsaviaManager is assigned only for melsavia-tools and stays null for other
                // repositories.
                MelsaviaManager = new MelsaviaCliManager(WorkspaceFolder);
                return MelsaviaManager.CreateRepoSpecialItems();
            }
            return null;
        }

        private void RunMicroservice_Click(object sender, System.EventArgs e)
        {
            RepositoryRunMicroservice?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void Restore_Click(object sender, System.EventArgs e)
        {
            RepositoryRestore?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        /// <summary>
        /// This handler is async void: the UI thread is not blocked while git runs, and it has no
        /// try/catch, unlike SelectBranch_Click.
        /// </summary>
        private async void TsPrune_Click(object sender, System.EventArgs e)
        {
            await git.GitPrune(Repo);
        }

        /// <summary>
        /// The advanced and basic housekeeping handlers differ only in the bool passed: true here,
        /// false below.
        /// </summary>
        private async void HousekeepingAdvanced_Click(object sender, System.EventArgs e)
        {
            await git.GitHouseKeeping(Repo, true);
        }

        private async void Housekeeping_Click(object sender, System.EventArgs e)
        {
            await git.GitHouseKeeping(Repo, false);
        }

        /// <summary>
        /// In Manage mode it checks out the branch, then updates Branch only if git confirms the
        /// repository is on it; otherwise it shows a message and leaves Branch unchanged. In any
        /// other mode it only records the branch, with no checkout.
        /// </summary>
        private async Task ChangeBranch(string branch)
        {
            if (singleItemMode == SingleItemMode.Manage)
            {
                await git.CheckoutBranch(Repo, branch);
                if (git.IsRepoOnDesiredBranch(Repo, branch))
                {
                    Branch = branch;
                }
                else
                {
                    MessageBox.Show("Checkout operation failed, check output for details");
                    return;
                }
            }
            else
            {
                Branch = branch;
            }
        }

        /// <summary>
        /// Cancelling the dialog changes nothing. The await sits inside the using block, so the
        /// dialog is disposed only after the checkout finishes. Any exception is logged by its
        /// message to the workspace log and not rethrown.
        /// </summary>
        private async void SelectBranch_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (var dlg = new SelectBranch(Repo, WorkspaceFolder, elteraApplication))
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    await ChangeBranch(dlg.SelectedBranch);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogMessage(ex.Message, WorkspaceFolder, LogMessageType.Error);
            }
        }

        private void CloneRepository_Click(object sender, System.EventArgs e)
        {
            RepositoryClone?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void OpenHistory_Click(object sender, System.EventArgs e)
        {
            RepositoryHistory?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void OpenCommand_Click(object sender, System.EventArgs e)
        {
            RepositoryOpenCommand?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void OpenCommandScript_Click(object sender, System.EventArgs e)
        {
            RepositoryOpenCommandScript?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void ModifyOutputForDebug_Click(object sender, System.EventArgs e)
        {
            var tsItem = sender as ToolStripItem;
            if (tsItem == null) return;
            var perspectiveFolder = tsItem.Tag.ToString();
            RepositoryModifyOutput?.Invoke(this, new ModifyLibraryOutputEventArgs(Repo, perspectiveFolder));
        }

        private void OpenExplorer_Click(object sender, System.EventArgs e)
        {
            RepositoryOpenFolder?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void DiscardChanges_Click(object sender, System.EventArgs e)
        {
            RepositoryDiscardChanges?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void Status_Click(object sender, System.EventArgs e)
        {
            RepositoryStatus?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void Build_Click(object sender, System.EventArgs e)
        {
            RepositoryBuild?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void Rebuild_Click(object sender, System.EventArgs e)
        {
            // The rebuild event fires only after the user answers Yes.
            var dr = MessageBox.Show(this, "Are you really sure to perform a rebuild of the selected solution?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                RepositoryRebuild?.Invoke(this, new RepositoryEventArgs(Repo));
            }
        }

        private void OpenSolution_Click(object sender, System.EventArgs e)
        {
            RepositoryOpenSolution?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        private void Pull_Click(object sender, System.EventArgs e)
        {
            RepositoryPull?.Invoke(this, new RepositoryEventArgs(Repo));
        }

        /// <summary>
        /// Always passes true, so changing the mode also undoes any earlier
        /// UpdateAllButtons(false).
        /// </summary>
        public void SetMode(SingleItemMode mode)
        {
            singleItemMode = mode;
            UpdateAllButtons(true);
        }

        /// <summary>
        /// The check box and branch field are editable only in New mode. For menu items the later
        /// Name checks override the general rule. Manage with enable false: general items,
        /// SelectBranch and CloneRepository are off, while OpenSolution, OpenCmd,
        /// ModifyOutputForDebug and OpenExplorer are on. New with enable true: general items are
        /// off and SelectBranch is on. CloneRepository ignores enable and is on only in AllowClone.
        /// </summary>
        public void UpdateAllButtons(bool enable)
        {
            checkBox1.Enabled = enable && singleItemMode == SingleItemMode.New;
            textBox1.Enabled = enable && singleItemMode == SingleItemMode.New;
            // The button is enabled whatever enable is, so the always-on items can still be
            // reached.
            menuButton.Enabled = true;
            // Before the handle exists no menu has been built, so only the check box, field and
            // button are updated.
            if (menuButton.Menu == null) return;
            foreach (ToolStripItem item in menuButton.Menu.Items)
            {
                // Separators also pass through here. Items not named below, including the
                // melsavia-tools items, follow only this rule.
                item.Enabled = (singleItemMode == SingleItemMode.Manage) & enable;

                if (item.Name == "SelectBranch")
                {
                    item.Enabled = enable;
                }
                if (item.Name == "CloneRepository")
                {
                    item.Enabled = singleItemMode == SingleItemMode.AllowClone;
                }
                if (item.Name == "OpenSolution" || item.Name == "OpenCmd" || item.Name == "ModifyOutputForDebug" || item.Name == "OpenExplorer")
                {
                    item.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Typed text reaches Repo.Branch only when focus leaves the field; the Branch setter path
        /// does not go through here.
        /// </summary>
        private void textBox1_Leave(object sender, System.EventArgs e)
        {
            Repo.Branch = textBox1.Text;
        }

        /// <summary>
        /// Leaves Branch unchanged when git returns null, empty or whitespace; otherwise the Branch
        /// setter updates both the field and Repo.
        /// </summary>
        internal void CheckCurrentBranch()
        {
            var branch = git.GetCurrentBranch(Repo);
            if (!string.IsNullOrWhiteSpace(branch))
            {
                Branch = branch;
            }
        }

        /// <summary>
        /// Disposes the designer container if one exists, then lets the base class dispose the
        /// control and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one 424×20 row: the check box at the left, the branch field, then the "..."
        /// button. ShowMenuUnderCursor is set to true, so the menu opens at the click point.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new MaterialSkin.Controls.MaterialCheckBox();
            this.textBox1 = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.menuButton = new MenuButton();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.Depth = 0;
            this.checkBox1.Font = new Font("Roboto", 10F);
            this.checkBox1.Location = new Point(3, 1);
            this.checkBox1.Margin = new Padding(0);
            this.checkBox1.MouseLocation = new Point(-1, -1);
            this.checkBox1.MouseState = MaterialSkin.MouseState.HOVER;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Ripple = true;
            this.checkBox1.Size = new Size(221, 18);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Depth = 0;
            this.textBox1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Hint = "";
            this.textBox1.Location = new Point(227, -2);
            this.textBox1.Margin = new Padding(3, 4, 3, 4);
            this.textBox1.MaxLength = 32767;
            this.textBox1.MouseState = MaterialSkin.MouseState.HOVER;
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '\0';
            this.textBox1.SelectedText = "";
            this.textBox1.SelectionLength = 0;
            this.textBox1.SelectionStart = 0;
            this.textBox1.Size = new Size(151, 23);
            this.textBox1.TabIndex = 1;
            this.textBox1.TabStop = false;
            this.textBox1.UseSystemPasswordChar = false;
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // menuButton
            // 
            this.menuButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.menuButton.Depth = 0;
            this.menuButton.Icon = null;
            this.menuButton.Location = new Point(382, -2);
            this.menuButton.MouseState = MaterialSkin.MouseState.HOVER;
            this.menuButton.Name = "menuButton";
            this.menuButton.Primary = true;
            this.menuButton.ShowMenuUnderCursor = true;
            this.menuButton.Size = new Size(39, 21);
            this.menuButton.TabIndex = 3;
            this.menuButton.Text = "...";
            // 
            // SingleItemCheck
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.menuButton);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox1);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.Margin = new Padding(10, 3, 10, 3);
            this.Name = "SingleItemCheck";
            this.Size = new Size(424, 20);
            this.ResumeLayout(false);
        }
    }
}
