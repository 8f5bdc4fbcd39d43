/*
 * Shows one workspace folder, with its repository rows in the left panel and its log on the right.
 * The rows come in one of three sets: cloned repositories to manage (PrepareRepositories),
 * available repositories to check and create (PrepareNewRepository), or extra repositories to
 * clone (GodMode). AddRow wires every row event to a git, build, restore or process action. Long
 * actions go through RunProcedure, which holds a WindowStateManagement and logs a completed or
 * failed line; the open actions call Start directly. Messages reach the log box through
 * LogManager's static event, subscribed for the control's lifetime. isCloud, set by either Prepare
 * method, chooses which available repositories are listed and is passed to the builds and the
 * settings window.
 */
using GitElteraLibrary;
using GitElteraLibrary.Forms;
using GitElteraLibrary.Managers;
using GitElteraLibrary.UserControls;
using MaterialSkin.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace GitDevelopmentCreator
{
    /// <summary>
    /// One workspace: a row per repository with its actions, the workspace buttons and the
    /// workspace's log.
    /// </summary>
    public class SingleWorkspaceUserControl : UserControl
    {
        private readonly ElteraApplication elteraApplication;
        private readonly GitManager git;
        /// <summary>
        /// PrepareRepositories or PrepareNewRepository sets this, and GodMode, the builds and the
        /// settings window read it, so one of the two should run first.
        /// </summary>
        private bool isCloud;
        private FlowLayoutPanel pnlButtons;
        private MaterialRaisedButton btnSettings;
        private MaterialRaisedButton btnRemoveWorkspace;
        private MaterialRaisedButton btnCreate;
        private SplitContainer splitContainer;
        private FlowLayoutPanel pnlRepositories;
        private EnhancedRichTextBox logger;

        public event EventHandler<WorkspaceActionEventArgs> WorkspaceRemoved;

        public string WorkspaceFolder { get; }

        public SingleWorkspaceUserControl(string workspaceFolder, ElteraApplication elteraApplication)
        {
            InitializeComponent();
            WorkspaceFolder = workspaceFolder;
            this.elteraApplication = elteraApplication;
            git = new GitManager(workspaceFolder, elteraApplication);
            logger.WorkspaceFolder = workspaceFolder;
            LogManager.LogToOutput += LogManager_LogToOutput;
            // LogToOutput is static, so this handler removes the subscription when the control is
            // disposed; otherwise the event would keep calling into it.
            Disposed += (sender, e) => LogManager.LogToOutput -= LogManager_LogToOutput;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The rows build their menus with their handles; the enable rules reach them once they have one.
            BeginInvoke(new MethodInvoker(() => SetEnabledAll(true)));
        }

        /// <summary>
        /// The rows are recomputed from the panel's children on every read, so they reflect rows
        /// added or cleared since the last read.
        /// </summary>
        private IEnumerable<SingleItemCheck> Rows => pnlRepositories.Controls.OfType<SingleItemCheck>();

        /// <summary>
        /// A workspace with no stored preferences gets a new default instance on every read, and
        /// that instance is not added to the settings; btnCreate_Click is where one gets stored.
        /// </summary>
        private SingleWorkspacePreferences Preferences => SettingsManager.GetSingleWorkspacePreference(WorkspaceFolder) ?? new SingleWorkspacePreferences(WorkspaceFolder);

        /// <summary>
        /// Called for every logged message, whatever its workspace. Messages that arrive before the
        /// box has a handle are dropped, not kept for later.
        /// </summary>
        private void LogManager_LogToOutput(object sender, LogMessageToOutputEventArgs e)
        {
            // The box hands the message to its own thread, which needs its window.
            if (logger.IsHandleCreated)
                logger.LogOutput(e, WorkspaceFolder);
        }

        /// <summary>The repositories cloned in the workspace, ready to be managed.</summary>
        public bool PrepareRepositories()
        {
            // Rows are rebuilt from scratch from the workspace's cloned repositories, each in
            // Manage mode.
            pnlRepositories.Controls.Clear();
            foreach (Repo repo in git.GetWorkspaceRepos())
                AddRow(repo, SingleItemMode.Manage);
            // The workspace counts as cloud when at least one cloned repository has the Cloud
            // type; with no repositories cloned it is false.
            isCloud = Rows.Any(row => row.Repo.RepoType == ConstStrings.Cloud);
            btnCreate.Visible = false;
            return true;
        }

        /// <summary>
        /// The repositories a new workspace of this kind can have, to be checked and cloned with
        /// Create; a repository-settings file checks the ones it names, with their branches.
        /// </summary>
        public bool PrepareNewRepository(string workspace, bool? useDefaultBranches, bool? isCloud, string importRepoSettingsFileName)
        {
            // Only an explicit true makes the workspace cloud; null and false both list the
            // non-cloud repositories.
            this.isCloud = isCloud == true;
            List<RepoSettings> imported = null;
            // The file is read before the rows are cleared, so a missing or unreadable file throws
            // and the current rows stay in place.
            if (!string.IsNullOrEmpty(importRepoSettingsFileName))
            {
                using (var stream = File.OpenRead(importRepoSettingsFileName))
                    imported = (List<RepoSettings>)new XmlSerializer(typeof(List<RepoSettings>)).Deserialize(stream);
            }

            pnlRepositories.Controls.Clear();
            foreach (Repo available in Repos.GetAllAvailableRepos(this.isCloud))
            {
                // Each row works on the object Clone returns, not on the entry from the available
                // list.
                var repo = (Repo)available.Clone();
                // Unless useDefaultBranches is true, the branch starts empty. For example, with
                // null a repository that has a default branch shows none until the settings file
                // or the user sets one.
                if (useDefaultBranches != true)
                    repo.Branch = string.Empty;
                SingleItemCheck row = AddRow(repo, SingleItemMode.New);
                // A setting matches by URL, ignoring letter case, or by exact name, and the first
                // match in file order wins. Two URLs that differ only in case therefore match.
                RepoSettings settings = imported?.Find(s => string.Compare(s.Url, repo.Url, StringComparison.InvariantCultureIgnoreCase) == 0 || s.Name == repo.Name);
                if (settings == null)
                    continue;
                row.Checked = true;
                // An empty branch in the file keeps the row's current branch, which is empty
                // unless default branches were requested.
                if (!string.IsNullOrEmpty(settings.Branch))
                    row.Branch = settings.Branch;
            }
            // Create is shown only for a new workspace; PrepareRepositories hides it again.
            btnCreate.Visible = true;
            return true;
        }

        public void CheckActiveBranches()
        {
            foreach (SingleItemCheck row in Rows)
                row.CheckCurrentBranch();
        }

        /// <summary>
        /// Applies one enable state to every row's buttons and to the three workspace buttons.
        /// OnLoad and btnCreate_Click call it with true.
        /// </summary>
        public void SetEnabledAll(bool enable)
        {
            foreach (SingleItemCheck row in Rows)
                row.UpdateAllButtons(enable);
            btnSettings.Enabled = btnRemoveWorkspace.Enabled = btnCreate.Enabled = enable;
        }

        /// <summary>The available repositories of the workspace's kind that are not cloned yet, ready to clone.</summary>
        public void GodMode()
        {
            foreach (Repo available in Repos.GetAllAvailableRepos(isCloud))
            {
                // Repositories already shown are skipped by Repo.Equals, so a second call adds no
                // duplicates.
                if (!Rows.Any(row => row.Repo.Equals(available)))
                    AddRow((Repo)available.Clone(), SingleItemMode.AllowClone);
            }
        }

        /// <summary>
        /// The log box adds the lines queued so far, the procedure's completed line among them, at one of
        /// its flushes: the file is written once the lines posted before this call are queued, and again
        /// after the next flush.
        /// </summary>
        public void GenerateLog()
        {
            // BeginInvoke runs the block on the UI thread after the work already waiting in its
            // queue, and it can be called from any thread.
            BeginInvoke(new MethodInvoker(() =>
            {
                WriteLog();
                EventHandler flushed = null;
                // The handler removes itself on the first text change, so each call writes the
                // file at most twice.
                flushed = (s, e) =>
                {
                    logger.TextChanged -= flushed;
                    // The second write is posted rather than run inside the TextChanged event.
                    BeginInvoke(new MethodInvoker(WriteLog));
                };
                logger.TextChanged += flushed;
            }));
        }

        private void WriteLog()
        {
            // CreateDirectory does nothing when the folder already exists, and each write replaces
            // the file with the box's whole text.
            Directory.CreateDirectory(WorkspaceFolder);
            File.WriteAllText(Path.Combine(WorkspaceFolder, "GitDevelopmentCreator.log"), logger.Text);
        }

        private SingleItemCheck AddRow(Repo repo, SingleItemMode mode)
        {
            // Each handler below captures this row, so actions such as pull and clone can update
            // it when they finish.
            var row = new SingleItemCheck(repo, WorkspaceFolder, elteraApplication);
            // After a pull, the row re-reads its current branch whether or not the pull succeeded;
            // RunProcedure logs the pull's own result.
            row.RepositoryPull += async (s, e) => await RunProcedure("Pull " + e.Repository.Name, async () => { bool ok = await git.Pull(e.Repository); row.CheckCurrentBranch(); return ok; });
            row.RepositoryStatus += async (s, e) => await RunProcedure("Status " + e.Repository.Name, () => git.Status(e.Repository));
            row.RepositoryHistory += async (s, e) => await RunProcedure("History " + e.Repository.Name, () => Start(new ProcessStartInfo("git.exe", "log --oneline -n 50"), RepoFolder(e.Repository)));
            row.RepositoryDiscardChanges += async (s, e) => await RunProcedure("Discard changes " + e.Repository.Name, () => git.DiscardChanges(e.Repository));
            row.RepositoryClone += async (s, e) => await RunProcedure("Clone " + e.Repository.Name, async () =>
            {
                // The working directory is created before cloning. Afterwards the row switches to
                // Manage and re-reads its branch, even when the clone failed.
                Directory.CreateDirectory(Path.Combine(WorkspaceFolder, ConstStrings.Standard, e.Repository.WorkingDir));
                bool ok = await git.CloneAndInitRepo(e.Repository);
                row.SetMode(SingleItemMode.Manage);
                row.CheckCurrentBranch();
                return ok;
            });
            // A new BuildManager is made for each build from the current Preferences, and the last
            // build output setting is passed as text.
            row.RepositoryBuild += async (s, e) => await RunProcedure("Build " + e.Repository.Name, () => new BuildManager(Preferences).BuildSingleSolution(e.Repository, "build", Preferences.LastBuildOutput.ToString(), isCloud));
            row.RepositoryRebuild += async (s, e) => await RunProcedure("Rebuild " + e.Repository.Name, () => new BuildManager(Preferences).BuildSingleSolution(e.Repository, "rebuild", Preferences.LastBuildOutput.ToString(), isCloud));
            // The restore runs MSBuild with /t:restore on the solution through cmd /c. With no
            // SolutionName, the path is just the repository folder.
            row.RepositoryRestore += async (s, e) => await RunProcedure("Nuget restore " + e.Repository.Name, () => Start(new ProcessStartInfo("cmd.exe",
                "/c \"" + Utility.GetMsbuild(Preferences.VisualStudio) + " " + Path.Combine(RepoFolder(e.Repository), e.Repository.SolutionName ?? string.Empty) + " /t:restore\""), ""));
            row.RepositoryDotnetRestoreForce += async (s, e) => await RunProcedure("Dotnet restore " + e.Repository.Name, () => Start(new ProcessStartInfo("dotnet.exe", "restore --force --no-cache"), RepoFolder(e.Repository)));
            row.RepositoryModifyOutput += async (s, e) => await RunProcedure("Modify output " + e.Repository.Name, () => Task.FromResult(ModifyOutputForDebug(e.Repository)));
            row.RepositoryEnableLocalPackageDebugging += async (s, e) => await RunProcedure("Local package debugging " + e.Repository.Name, () => Task.FromResult(EnableLocalPackageDebugging()));
            // The open and run actions skip RunProcedure: the window stays enabled and no
            // completed line is logged, though Start still logs a failure.
            row.RepositoryOpenSolution += async (s, e) => await Start(new ProcessStartInfo("cmd.exe",
                "/c \"\"" + Path.Combine(Utility.GetVisualStudioPath(Preferences.VisualStudio), "devenv.exe") + "\" " + Path.Combine(RepoFolder(e.Repository), e.Repository.SolutionName) + "\""), "");
            // dotnet run starts in its own window, titled with the repository name, from the
            // repository's MicroserviceFolder under the Standard folder.
            row.RepositoryRunMicroservice += async (s, e) => await Start(new ProcessStartInfo("dotnet.exe", "run"), Path.Combine(WorkspaceFolder, ConstStrings.Standard, e.Repository.MicroserviceFolder), true, e.Repository.Name);
            row.RepositoryOpenCommand += async (s, e) => await Start(new ProcessStartInfo("cmd.exe"), RepoFolder(e.Repository), true);
            row.RepositoryOpenCommandScript += async (s, e) => await Start(new ProcessStartInfo("cmd.exe"), Path.Combine(RepoFolder(e.Repository), ConstStrings.Script), true);
            row.RepositoryOpenFolder += async (s, e) => await Start(new ProcessStartInfo("explorer.exe", "\"" + RepoFolder(e.Repository) + "\""), "");
            pnlRepositories.Controls.Add(row);
            row.SetMode(mode);
            return row;
        }

        private string RepoFolder(Repo repo)
        {
            // For example, a WorkingDir of A and a FolderName of B give the workspace folder, then
            // the Standard folder, then A, then B.
            return Path.Combine(WorkspaceFolder, ConstStrings.Standard, repo.WorkingDir, repo.FolderName);
        }

        private async Task<bool> Start(ProcessStartInfo info, string workingFolder, bool createWindow = false, string title = "")
        {
            // The process runs through a ProcessUtility made for this workspace, and a false
            // result is logged as an error naming the program and its arguments.
            bool ok = await new ProcessUtility(WorkspaceFolder).ProcessRequestAsync(info, workingFolder, createWindow, title);
            if (!ok)
                LogManager.LogMessage(info.FileName + " " + info.Arguments + " failed", WorkspaceFolder, LogMessageType.Error);
            return ok;
        }

        /// <summary>Runs a long action with the window disabled, logging its time and outcome.</summary>
        private async Task RunProcedure(string procedure, Func<Task<bool>> action)
        {
            using (new WindowStateManagement(this, procedure))
            {
                bool ok = false;
                try
                {
                    // An exception from the action logs its message and leaves ok false. For
                    // example, a pull that throws logs the message and then "Pull X failed".
                    ok = await action();
                }
                catch (Exception ex)
                {
                    LogManager.LogMessage(ex.Message, WorkspaceFolder, LogMessageType.Error);
                }
                LogManager.LogMessage(procedure + (ok ? " completed" : " failed"), WorkspaceFolder, ok ? LogMessageType.Success : LogMessageType.Error);
            }
        }

        /// <summary>Points the output of the repository's library projects at the workspace's Apps folder.</summary>
        private bool ModifyOutputForDebug(Repo repo)
        {
            string output = Path.Combine(WorkspaceFolder, ConstStrings.Apps);
            bool modified = false;
            // With no library projects configured, the loop is empty and the method returns false,
            // which RunProcedure logs as failed.
            foreach (Project project in ConfigManager.ConfigInstance.LibraryProjects ?? new LibraryProjects())
            {
                string projectFile = Path.Combine(RepoFolder(repo), project.Path);
                if (!File.Exists(projectFile))
                    continue;
                XDocument document = XDocument.Load(projectFile);
                // The namespace is taken from the root, so the lookup works whether or not the
                // project file uses the MSBuild namespace.
                XNamespace ns = document.Root.Name.Namespace;
                // Every OutputPath in the file is rewritten, in every property group, so all
                // configurations build into the same folder.
                var outputPaths = document.Descendants(ns + "OutputPath").ToList();
                // With no OutputPath, a new property group carrying one is appended. The ForEach
                // then changes nothing, because the list was taken before the append.
                if (outputPaths.Count == 0)
                    document.Root.Add(new XElement(ns + "PropertyGroup", new XElement(ns + "OutputPath", output)));
                outputPaths.ForEach(element => element.Value = output);
                document.Save(projectFile);
                LogManager.LogMessage(project.Name + " now builds into " + output, WorkspaceFolder, LogMessageType.Info);
                modified = true;
            }
            return modified;
        }

        /// <summary>Adds the workspace's local NuGet folder as a package source of the Standard folder.</summary>
        private bool EnableLocalPackageDebugging()
        {
            string localNuget = Path.Combine(WorkspaceFolder, ConstStrings.Nuget);
            string nugetConfig = Path.Combine(WorkspaceFolder, ConstStrings.Standard, "NuGet.config");
            Directory.CreateDirectory(localNuget);
            // A missing NuGet.config starts as an empty configuration element.
            XDocument document = File.Exists(nugetConfig) ? XDocument.Load(nugetConfig) : new XDocument(new XElement("configuration"));
            XElement sources = document.Root.Element("packageSources");
            if (sources == null)
                document.Root.Add(sources = new XElement("packageSources"));
            // An existing add entry with exactly the same value string prevents a duplicate
            // source, so repeated calls add the folder once.
            if (!sources.Elements("add").Any(add => (string)add.Attribute("value") == localNuget))
                sources.Add(new XElement("add", new XAttribute("key", "LocalDebug"), new XAttribute("value", localNuget)));
            // The file is saved even when nothing changed, and the method returns true whenever it
            // does not throw.
            document.Save(nugetConfig);
            LogManager.LogMessage("Package source " + localNuget + " added to " + nugetConfig, WorkspaceFolder, LogMessageType.Info);
            return true;
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // DevelopmentRedist reads the on-premise instance infos; any other application reads
            // the infos of this workspace.
            InstanceInfo instanceInfo = elteraApplication == ElteraApplication.DevelopmentRedist ? InstanceInfoManager.GetInstanceInfosOnPremise() : InstanceInfoManager.GetInstanceInfos(WorkspaceFolder);
            new SettingsWindow(Preferences, instanceInfo, isCloud).ShowDialog(this);
        }

        private void btnRemoveWorkspace_Click(object sender, EventArgs e)
        {
            // This only raises the event; acting on the removal is left to the subscriber.
            WorkspaceRemoved?.Invoke(this, new WorkspaceActionEventArgs(WorkspaceFolder));
        }

        private async void btnCreate_Click(object sender, EventArgs e)
        {
            // The checked repositories are collected before the procedure runs, because
            // PrepareRepositories below replaces all rows.
            List<Repo> repos = Rows.Where(row => row.Checked).Select(row => row.Repo).ToList();
            await RunProcedure("Create workspace", () =>
            {
                foreach (Repo repo in repos)
                    Directory.CreateDirectory(Path.Combine(WorkspaceFolder, ConstStrings.Standard, repo.WorkingDir));
                return git.CloneRepos(repos);
            });
            // The preferences are registered and the folder is remembered whether or not the
            // clones succeeded.
            if (SettingsManager.GetSingleWorkspacePreference(WorkspaceFolder) == null)
                GenericSettings.SettingsManager.WorkspacePreferences.Add(new SingleWorkspacePreferences(WorkspaceFolder));
            GenericSettings.SettingsManager.LastWorkspaceFolder = WorkspaceFolder;
            // The rows switch to the cloned repositories in Manage mode and Create is hidden;
            // SetEnabledAll then applies the enable rules to the new rows.
            PrepareRepositories();
            SetEnabledAll(true);
        }

        private static MaterialRaisedButton NewButton(string name, string text, bool primary, EventHandler click)
        {
            // AutoSize lets each button fit its text inside the flow panel.
            var button = new MaterialRaisedButton { Name = name, Text = text, Primary = primary, AutoSize = true, Margin = new Padding(4, 6, 4, 6) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The panels sit side by side: the repository list keeps a fixed 520-pixel width while
        /// resizing changes the log side, and the button bar is docked on top.
        /// </summary>
        private void InitializeComponent()
        {
            btnSettings = NewButton("btnSettings", "Settings", true, btnSettings_Click);
            btnRemoveWorkspace = NewButton("btnRemoveWorkspace", "Remove workspace", false, btnRemoveWorkspace_Click);
            btnCreate = NewButton("btnCreate", "Create", true, btnCreate_Click);
            pnlButtons = new FlowLayoutPanel { Name = "pnlButtons", Dock = DockStyle.Top, Height = 48 };
            pnlButtons.Controls.AddRange(new Control[] { btnSettings, btnRemoveWorkspace, btnCreate });
            pnlRepositories = new FlowLayoutPanel { Name = "pnlRepositories", Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            logger = new EnhancedRichTextBox { Name = "logger", Dock = DockStyle.Fill, ReadOnly = true, Font = new Font("Consolas", 9F) };
            splitContainer = new SplitContainer { Name = "splitContainer", Size = new Size(1100, 530), Orientation = Orientation.Vertical, FixedPanel = FixedPanel.Panel1 };
            splitContainer.SplitterDistance = 520;
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Panel1.Controls.Add(pnlRepositories);
            splitContainer.Panel2.Controls.Add(logger);
            SuspendLayout();
            Controls.Add(splitContainer);
            Controls.Add(pnlButtons);
            Name = "SingleWorkspaceUserControl";
            Size = new Size(1100, 580);
            ResumeLayout(false);
        }
    }
}
