/*
 * UI tests drive the ManageWorkspace window end to end against the local bare remotes that
 * TestEnvironment creates. Each test first prepares workspace folders with real clones and saves
 * settings. Inside Ui.Run it then opens the window through Start, clicks controls and menu items
 * found by name, and answers dialogs with Ui.Answer. Ui.Until waits for asynchronous procedures to
 * show up in a LogCapture, in a control or on disk. Control, Row and Item find the selected
 * workspace control, a repository row and a row menu entry, and they are meant to be used after
 * Start has selected a tab. Settings are process-wide through SettingsManager and GenericSettings,
 * so each test overwrites them with SaveSettings first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using GitElteraLibrary;
using GitElteraLibrary.Forms;
using GitElteraLibrary.Managers;
using MaterialSkin;
using MaterialSkin.Controls;
using Xunit;

namespace GitDevelopmentCreator.Tests
{
    public class WorkspaceWindowTests
    {
        /// <summary>
        /// Each of these names gets a bare remote with develop, feature/login and master.
        /// </summary>
        static readonly string[] Remotes = { "TaskBuilder", "melsavia-tools", "ef-migration-tools", "Tbws-library", "tbw-server", "micro-database-management", "reporting-studio", "ERP", "TbAppManager" };

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each test; after the
        /// first time, CreateRemote only finds the existing folders.
        /// </summary>
        public WorkspaceWindowTests()
        {
            Services.Start();
            foreach (string name in Remotes)
                TestEnvironment.CreateRemote(name, "feature/login", "master");
        }

        /// <summary>A workspace holding clones of these repositories, made as Create makes them.</summary>
        static string Workspace(params string[] names)
        {
            // Each call makes a new folder, so two calls with the same names give two separate
            // workspaces.
            string workspace = TestEnvironment.NewFolder("workspace");
            var git = new GitManager(workspace, ElteraApplication.Development);
            foreach (string name in names)
            {
                // Single throws unless exactly one available repository has this name.
                var repo = (Repo)Repos.GetAllAvailableRepos(null).Single(r => r.Name == name).Clone();
                Directory.CreateDirectory(Path.Combine(workspace, "Standard", repo.WorkingDir));
                // Result blocks until the clone ends; this helper runs on the test thread, before
                // Ui.Run.
                Assert.True(git.CloneAndInitRepo(repo).Result);
            }
            return workspace;
        }

        /// <summary>Saves the settings a start reads: these workspaces, the last one selected, logged in.</summary>
        static void SaveSettings(Action<SettingsManager> change, params string[] workspaces)
        {
            // Loads, replaces and saves the settings, so nothing left from an earlier test
            // survives.
            var settings = SettingsManager.Load();
            settings.WorkspacePreferences.Clear();
            settings.WorkspacePreferences.AddRange(workspaces.Select(w => new SingleWorkspacePreferences(w)));
            // The last argument becomes the selected workspace: SaveSettings(null, first, second)
            // selects second. With no workspaces, the value is empty and the window starts without
            // tabs.
            settings.LastWorkspaceFolder = workspaces.LastOrDefault() ?? string.Empty;
            settings.PrerequisiteAlreadyChecked = true;
            settings.ProvisioningUser = Services.User;
            settings.DecryptedProvisioningPassword = Services.Password;
            // The change runs after the defaults above, so it can undo one of them, as the
            // prerequisite test does with PrerequisiteAlreadyChecked.
            change?.Invoke(settings);
            settings.Save();
        }

        static async Task<ManageWorkspace> Start()
        {
            // Resets static credentials that a previous test may have left, so the login state
            // comes from the saved settings.
            ConsoleCredentialsManager.Credentials = null;
            var window = new ManageWorkspace();
            window.Init(ElteraApplication.Development);
            window.Show();
            Services.Start();
            var tabber = Ui.Find<MaterialTabControl>(window, "tabber");
            // The user control of the selected tab can appear after Show returns, so this waits
            // for it. With no saved workspaces, the wait ends on zero tabs instead.
            await Ui.Until(() => tabber.TabCount == 0 || (tabber.SelectedTab as WorkspaceItemTabPage)?.SingleWorkspaceUserControl != null, "the selected workspace");
            return window;
        }

        static SingleWorkspaceUserControl Control(ManageWorkspace window)
        {
            // Expects the selected tab to be a WorkspaceItemTabPage.
            return (Ui.Find<MaterialTabControl>(window, "tabber").SelectedTab as WorkspaceItemTabPage).SingleWorkspaceUserControl;
        }

        static SingleItemCheck Row(Control control, string repository)
        {
            // Searches pnlRepositories at any depth, then only its direct row children; Single
            // fails when the name is missing or listed twice.
            return control.Controls.Find("pnlRepositories", true).Single().Controls.OfType<SingleItemCheck>().Single(r => r.Repo.Name == repository);
        }

        static ToolStripItem Item(SingleItemCheck row, string name)
        {
            var items = Ui.Find<MenuButton>(row, "menuButton").Menu.Items.Cast<ToolStripItem>();
            // Looks at the top-level items and one level of drop-down items, and returns the first
            // whose Name matches.
            return items.Concat(items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.Cast<ToolStripItem>())).First(i => i.Name == name);
        }

        /// <summary>Clicks the item once the previous procedure has enabled it again, and waits for its log line.</summary>
        static async Task Click(LogCapture log, SingleItemCheck row, string item, string expected)
        {
            // A running procedure disables the items, and a click on a disabled item would do
            // nothing, so this waits first.
            await Ui.Until(() => Item(row, item).Enabled, item + " enabled");
            Item(row, item).PerformClick();
            // The timeout message carries the log text so far, to show what the procedure wrote
            // instead.
            await Ui.Until(() => log.Text.Contains(expected), item + ": " + log.Text);
        }

        [Fact]
        public void TheStartRestoresWorkspacesLayoutAndTheme()
        {
            string first = Workspace("TaskBuilder");
            string second = Workspace("TaskBuilder", "ERP");
            // Only the second workspace's TaskBuilder moves to feature/login; its ERP stays on
            // develop.
            TestEnvironment.Git(Path.Combine(second, "Standard", "TaskBuilder"), "checkout -q feature/login");
            SaveSettings(s => { s.Width = 1200; s.Height = 800; s.Location = new System.Drawing.Point(20, 30); s.WindowState = 0; s.LastThemeName = "Light"; s.LastColorSchemeName = "Teal"; }, first, second);
            Ui.Run(async () =>
            {
                var window = await Start();

                Assert.Equal(new System.Drawing.Size(1200, 800), window.Size);
                // One tab for each saved workspace.
                Assert.Equal(2, Ui.Find<MaterialTabControl>(window, "tabber").TabCount);
                Assert.Equal(second, Control(window).WorkspaceFolder);
                // The branch each row shows is read from the clone on disk.
                Assert.Equal("feature/login", Row(Control(window), "TaskBuilder").Branch);
                Assert.Equal("develop", Row(Control(window), "ERP").Branch);
                Assert.Equal(MaterialSkinManager.Themes.LIGHT, MaterialSkinManager.Instance.Theme);
                Assert.Equal("Teal", ((ElteraColorScheme)MaterialSkinManager.Instance.ColorScheme).ColorSchemeName);
                await Ui.Until(() => Ui.Find<MenuButton>(window, "btnLoginLogout").Text.StartsWith("Logout"), "the stored login");

                window.Size = new System.Drawing.Size(1300, 820);
                // Closing writes the size and the selected workspace back; Load rereads the file,
                // so the asserts check what was persisted.
                window.Close();
                Assert.Equal(1300, SettingsManager.Load().Width);
                Assert.Equal(second, SettingsManager.Load().LastWorkspaceFolder);
            });
        }

        [Fact]
        public void TheFirstStartChecksThePrerequisitesUntilAllAreThere()
        {
            // No workspaces are passed, so the window starts with no tabs and Start stops waiting
            // on TabCount == 0.
            SaveSettings(s => s.PrerequisiteAlreadyChecked = false);
            Ui.Run(async () =>
            {
                string message = null;
                using (Ui.Answer<PrerequisiteCheck>(d =>
                {
                    var label = Ui.Find<MaterialLabel>(d, "lblMessage");
                    // The answerer calls this on every 50 ms tick; while the check is still
                    // running, it waits for a later tick.
                    if (label.Text == "Checking...")
                        return;
                    message = label.Text;
                    Ui.Find<MaterialRaisedButton>(d, "btnOk").PerformClick();
                }))
                {
                    var window = await Start();
                    window.Close();
                }
                Assert.Equal("Missing: Visual Studio", message);
                // The flag stays false after a failed check, so the check runs again at the next
                // start.
                Assert.False(SettingsManager.Load().PrerequisiteAlreadyChecked);
            });
        }

        [Fact]
        public void ThemeAndColorSchemeAreChangedAndKept()
        {
            SaveSettings(s => { s.LastThemeName = "Dark"; s.LastColorSchemeName = "BlueGrey"; });
            Ui.Run(async () =>
            {
                var window = await Start();
                // The theme starts Dark, so the toggle switches it to Light.
                Ui.Find<MaterialRaisedButton>(window, "btnToggleTheme").PerformClick();
                Ui.Find<MenuButton>(window, "btnChangeColorScheme").Menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Indigo").PerformClick();

                Assert.Equal(MaterialSkinManager.Themes.LIGHT, MaterialSkinManager.Instance.Theme);
                Assert.Equal(System.Drawing.Color.FromArgb(0x28, 0x35, 0x93), ((ElteraColorScheme)MaterialSkinManager.Instance.ColorScheme).Primary);
                // The toggle button must take the same color as the scheme's primary color.
                Assert.Equal(System.Drawing.Color.FromArgb(0x28, 0x35, 0x93), Ui.Find<MaterialRaisedButton>(window, "btnToggleTheme").BackColor);
                window.Close();
                Assert.Equal("Light", SettingsManager.Load().LastThemeName);
                Assert.Equal("Indigo", SettingsManager.Load().LastColorSchemeName);
            });
        }

        [Fact]
        public void AnExistingWorkspaceIsAddedOnlyWhenItHoldsTaskBuilder()
        {
            string valid = Workspace("TaskBuilder");
            string invalid = TestEnvironment.NewFolder("not-a-workspace");
            // The saved workspace is its own clone, separate from valid; invalid is an empty
            // folder.
            SaveSettings(null, Workspace("TaskBuilder"));
            Ui.Run(async () =>
            {
                var window = await Start();
                var old = Control(window);
                // Private methods are reached through reflection, so these names must match the
                // window's method names exactly.
                var check = typeof(ManageWorkspace).GetMethod("CheckIfValidWorkspace", BindingFlags.NonPublic | BindingFlags.Instance);
                var add = typeof(ManageWorkspace).GetMethod("AddAndSetWorkspace", BindingFlags.NonPublic | BindingFlags.Instance);
                // The second slot is the out parameter. Invoke writes the out value back into this
                // array, and the second call's value is then passed to AddAndSetWorkspace.
                var arguments = new object[] { invalid, null };
                Assert.False((bool)check.Invoke(window, arguments));
                arguments = new object[] { valid, null };
                Assert.True((bool)check.Invoke(window, arguments));

                add.Invoke(window, new[] { arguments[1] });
                await Ui.Until(() => Control(window)?.WorkspaceFolder == valid, "the added workspace");
                // One saved workspace plus the one just added.
                Assert.Equal(2, GenericSettings.SettingsManager.WorkspacePreferences.Count);
                Assert.True(Control(window).Visible);
                // Selecting the new workspace hides the previous control.
                Assert.False(old.Visible);
            });
        }

        [Fact]
        public void ANewWorkspaceClonesTheCheckedRepositoriesWithImportedBranches()
        {
            // The "ws" subfolder does not exist yet; the window has to create it.
            string workspace = Path.Combine(TestEnvironment.NewFolder("new"), "ws");
            string imported = Path.Combine(TestEnvironment.Root, "imported-" + Guid.NewGuid().ToString("N") + ".xml");
            using (var stream = File.Create(imported))
                new XmlSerializer(typeof(List<RepoSettings>)).Serialize(stream, new List<RepoSettings> { new RepoSettings { Name = "ERP", Branch = "feature/login", Url = "https://github.com/Alrorel/ERP.git" } });
            SaveSettings(null);
            Ui.Run(async () =>
            {
                var window = await Start();
                using (Ui.Answer<AddNewWorkspace>(d =>
                {
                    Ui.Find<MaterialSingleLineTextField>(d, "txtWorkspaceFolder").Text = workspace;
                    // Default branches are switched off so the imported branch is applied.
                    Ui.Find<MaterialCheckBox>(d, "chkUseDefaultBranches").Checked = false;
                    Ui.Find<MaterialSingleLineTextField>(d, "txtImportSettingsFile").Text = imported;
                    Ui.Find<MaterialRaisedButton>(d, "btnOk").PerformClick();
                }))
                {
                    // The first item opens AddNewWorkspace. The answerer fills it in and presses
                    // OK, and the using block ends only after the click returns.
                    Ui.Find<MenuButton>(window, "btnWorkspaces").Menu.Items[0].PerformClick();
                }
                var control = Control(window);
                Assert.True(Row(control, "TaskBuilder").Checked);
                // Before creation, a checked row without an imported branch shows an empty branch;
                // after creation it shows develop.
                Assert.Equal("", Row(control, "TaskBuilder").Branch);
                Assert.True(Row(control, "ERP").Checked);
                Assert.Equal("feature/login", Row(control, "ERP").Branch);
                Assert.False(Row(control, "reporting-studio").Checked);
                // Cloud repositories are not offered as rows at all.
                Assert.DoesNotContain(control.Controls.Find("pnlRepositories", true).Single().Controls.OfType<SingleItemCheck>(), r => r.Repo.RepoType == ConstStrings.Cloud);

                Ui.Find<MaterialRaisedButton>(control, "btnCreate").PerformClick();
                // The Create button is hidden once the creation has finished.
                await Ui.Until(() => !Ui.Find<MaterialRaisedButton>(control, "btnCreate").Visible, "the creation");

                // ERP is cloned under Standard/Applications and checked out on the imported
                // branch.
                Assert.Equal("feature/login", TestEnvironment.Git(Path.Combine(workspace, "Standard", "Applications", "ERP"), "branch --show-current").Trim());
                Assert.Equal("develop", Row(control, "TaskBuilder").Branch);
                // An unchecked repository is not cloned.
                Assert.False(Directory.Exists(Path.Combine(workspace, "Standard", "reporting-studio")));
                Assert.Equal(workspace, GenericSettings.SettingsManager.LastWorkspaceFolder);
                Assert.NotNull(SettingsManager.GetSingleWorkspacePreference(workspace));
            });
        }

        [Fact]
        public void WorkspacesAreRemovedOneByOneOrAllTogether()
        {
            string first = Workspace("TaskBuilder");
            string second = Workspace("TaskBuilder");
            string third = Workspace("TaskBuilder");
            SaveSettings(null, first, second, third);
            Ui.Run(async () =>
            {
                var window = await Start();
                var tabber = Ui.Find<MaterialTabControl>(window, "tabber");

                // The selected workspace is third, the last one saved, so third is the one
                // removed.
                Ui.Find<MaterialRaisedButton>(Control(window), "btnRemoveWorkspace").PerformClick();
                Assert.Equal(2, tabber.TabCount);
                Assert.Null(SettingsManager.GetSingleWorkspacePreference(third));
                Assert.NotEqual(third, GenericSettings.SettingsManager.LastWorkspaceFolder);

                // After the first tab is removed, the second becomes selected and visible.
                tabber.SelectedIndex = 0;
                Ui.Find<MaterialRaisedButton>(Control(window), "btnRemoveWorkspace").PerformClick();
                Assert.Equal(second, (tabber.SelectedTab as WorkspaceItemTabPage).Workspace);
                Assert.True(Control(window).Visible);

                using (Ui.AnswerMessageBoxes("Yes"))
                    Ui.Find<MenuButton>(window, "btnWorkspaces").Menu.Items[2].PerformClick();
                Assert.Equal(0, tabber.TabCount);
                Assert.Empty(GenericSettings.SettingsManager.WorkspacePreferences);
                await Task.CompletedTask;
            });
        }

        [Fact]
        public void GodModeOffersTheMissingRepositoriesToClone()
        {
            string workspace = Workspace("TaskBuilder");
            SaveSettings(null, workspace);
            Ui.Run(async () =>
            {
                var window = await Start();
                // God mode also lists repositories that are missing from the workspace; the
                // uncloned reporting-studio can only be cloned.
                Control(window).GodMode();
                var row = Row(Control(window), "reporting-studio");
                Assert.True(Item(row, "CloneRepository").Enabled);
                Assert.False(Item(row, "PullRebase").Enabled);

                Item(row, "CloneRepository").PerformClick();
                // Pull becomes enabled once the clone exists.
                await Ui.Until(() => Item(row, "PullRebase").Enabled, "the clone");
                Assert.True(File.Exists(Path.Combine(workspace, "Standard", "reporting-studio", "README.md")));
                Assert.False(Item(row, "CloneRepository").Enabled);
            });
        }

        [Fact]
        public void GitActionsRunAsProceduresThatDisableTheWindowAndWriteTheLog()
        {
            string workspace = Workspace("TaskBuilder");
            SaveSettings(null, workspace);
            // The commit is pushed after the workspace was cloned, so the pull has something new
            // to bring in.
            TestEnvironment.PushCommit("TaskBuilder", "develop", "window-pull-" + Guid.NewGuid().ToString("N") + ".txt");
            Ui.Run(async () =>
            {
                var window = await Start();
                var row = Row(Control(window), "TaskBuilder");
                bool disabledDuringProcedure = false;
                // Records whether the row's items were disabled at the moment a procedure started.
                EventHandler<EventArgs> started = (s, e) => disabledDuringProcedure = !Item(row, "Status").Enabled;
                WindowStateManagement.ProcedureStarted += started;
                try
                {
                    using (var log = new LogCapture(workspace))
                    {
                        await Click(log, row, "PullRebase", "Pull TaskBuilder completed");
                        Assert.True(disabledDuringProcedure);
                        await Ui.Until(() => Item(row, "Status").Enabled, "the window enabled again");
                        Assert.NotEmpty(Directory.GetFiles(Path.Combine(workspace, "Standard", "TaskBuilder"), "window-pull-*"));
                        // Changing README makes Status report "modified:". Discard then restores
                        // the seeded content, the name plus a newline, so the trimmed text is
                        // "TaskBuilder".
                        File.WriteAllText(Path.Combine(workspace, "Standard", "TaskBuilder", "README.md"), "changed");
                        await Click(log, row, "Status", "modified:");
                        string logFile = Path.Combine(workspace, "GitDevelopmentCreator.log");
                        await Ui.Until(() => File.Exists(logFile) && File.ReadAllText(logFile).Contains("Procedure  Status TaskBuilder completed"), "the status in the log file");
                        await Click(log, row, "History", "initial");
                        await Click(log, row, "DiscardChanges", "Discard changes TaskBuilder completed");
                        Assert.Equal("TaskBuilder", File.ReadAllText(Path.Combine(workspace, "Standard", "TaskBuilder", "README.md")).Trim());
                        string repository = Path.Combine(workspace, "Standard", "TaskBuilder");
                        await Ui.Until(() => Item(row, "GitBasicMaintenance").Enabled, "the maintenance enabled");
                        Item(row, "GitBasicMaintenance").PerformClick();
                        // count-objects reports "count: 0" when no loose objects are left, that is
                        // once maintenance has packed them.
                        await Ui.Until(() => TestEnvironment.Git(repository, "count-objects -v").Contains("count: 0"), "the packed objects");
                        // These two are clicked without waiting; the test only checks that a
                        // timing line reached the log.
                        Item(row, "GitBasicMaintenanceAdvanced").PerformClick();
                        Item(row, "GitPrune").PerformClick();
                        Assert.Contains("completed in", log.Text);
                    }
                }
                finally
                {
                    // ProcedureStarted is static, so the handler is removed here even when the
                    // test fails, to keep it out of later tests.
                    WindowStateManagement.ProcedureStarted -= started;
                }
            });
        }

        [Fact]
        public void ABranchIsChosenAndARefusedCheckoutKeepsTheOldOne()
        {
            string workspace = Workspace("TaskBuilder");
            SaveSettings(null, workspace);
            Ui.Run(async () =>
            {
                var window = await Start();
                var row = Row(Control(window), "TaskBuilder");
                string repository = Path.Combine(workspace, "Standard", "TaskBuilder");
                string blocker = "blocker-" + Guid.NewGuid().ToString("N") + ".txt";
                // The blocker file is committed on feature/login and fetched, and an untracked
                // file of the same name is written to the working tree, so git refuses the
                // checkout.
                TestEnvironment.PushCommit("TaskBuilder", "feature/login", blocker);
                TestEnvironment.Git(repository, "fetch -q");
                File.WriteAllText(Path.Combine(repository, blocker), "untracked");
                using (var boxes = Ui.AnswerMessageBoxes())
                using (Ui.Answer<SelectBranch>(d =>
                {
                    var list = Ui.Find<ListBox>(d, "lstBranches");
                    // The dialog can show before its list is filled; the handler acts only once
                    // the branch is listed.
                    if (list.Items.Contains("feature/login"))
                    {
                        list.SelectedItem = "feature/login";
                        Ui.Find<MaterialRaisedButton>(d, "btnOk").PerformClick();
                    }
                }))
                {
                    Item(row, "SelectBranch").PerformClick();
                    // The refusal shows one message box, and the row keeps develop.
                    await Ui.Until(() => boxes.Seen.Count == 1, "the refusal");
                    Assert.Equal("develop", row.Branch);

                    // With the untracked file gone, the same choice succeeds.
                    File.Delete(Path.Combine(repository, blocker));
                    Item(row, "SelectBranch").PerformClick();
                    await Ui.Until(() => row.Branch == "feature/login", "the checkout");
                }
                Assert.Equal("feature/login", TestEnvironment.Git(repository, "branch --show-current").Trim());
            });
        }

        [Fact]
        public void SolutionsAreBuiltRestoredAndOpened()
        {
            string workspace = Workspace("TaskBuilder", "ERP");
            SaveSettings(null, workspace);
            Ui.Run(async () =>
            {
                var window = await Start();
                var row = Row(Control(window), "TaskBuilder");
                using (var log = new LogCapture(workspace))
                using (Ui.AnswerMessageBoxes("Yes"))
                {
                    await Click(log, row, "Build", "Build TaskBuilder completed");
                    Assert.Contains("TaskBuilder.sln /build Debug", log.Text);
                    await Click(log, row, "Rebuild", "Rebuild TaskBuilder completed");
                    await Click(log, row, "Restore", "TaskBuilder.sln /t:restore");
                    // The expected log line names the editor command and the full solution path.
                    await Click(log, row, "OpenSolution", "devenv.exe " + Path.Combine(workspace, "Standard", "TaskBuilder", "TaskBuilder.sln"));

                    // Without its solution file, ERP's Build fails with a file-not-found line.
                    File.Delete(Path.Combine(workspace, "Standard", "Applications", "ERP", "ERP.sln"));
                    await Click(log, Row(Control(window), "ERP"), "Build", "Build ERP failed");
                    Assert.Contains("not completed, file not found", log.Text);
                }
            });
        }

        [Fact]
        public async Task SalesModulesAreCryptedFromAWorkspaceWhosePathHasASpace()
        {
            // The folder name contains a space.
            string workspace = TestEnvironment.NewFolder("crypted modules");
            string crypter = Path.Combine(workspace, "Standard", "TaskBuilder", "Framework", "TbUtility", "smCrypter", "smCrypter.exe");
            string modules = Path.Combine(workspace, "Standard\\Applications\\ERP\\Solutions\\Modules");
            Directory.CreateDirectory(Path.GetDirectoryName(crypter));
            Directory.CreateDirectory(modules);
            // The script prints each argument in brackets on its own line, so the log shows
            // whether the modules path arrived as a single argument.
            File.WriteAllText(crypter, "#!/bin/sh\nprintf '[%s]\\n' \"$@\"\n");
            // The script must be executable to run.
            System.Diagnostics.Process.Start("chmod", "+x \"" + crypter + "\"").WaitForExit();
            using (var log = new LogCapture(workspace))
            {
                Assert.True(await new BuildManager(new SingleWorkspacePreferences(workspace)).BuildCsmSolution(new Repo { Name = "ERP", CsmSolutionName = "Sales" }, workspace));
                // The log text is the failure message.
                Assert.True(log.WaitFor("[" + modules + "]"), log.Text);
            }
        }

        [Fact]
        public void ToolsStartInTheRepositoryFolders()
        {
            string workspace = Workspace("TaskBuilder", "micro-database-management");
            SaveSettings(null, workspace);
            Ui.Run(async () =>
            {
                var window = await Start();
                var row = Row(Control(window), "TaskBuilder");
                using (var log = new LogCapture(workspace))
                {
                    // Explorer is checked through its log line; the two console items are clicked
                    // without waiting.
                    await Click(log, row, "OpenExplorer", "explorer.exe " + Path.Combine(workspace, "Standard", "TaskBuilder"));
                    Item(row, "OpenCmd").PerformClick();
                    Item(row, "OpenCmdScript").PerformClick();
                    Item(Row(Control(window), "micro-database-management"), "RunMicroservice").PerformClick();
                    // The microservice run is expected to fail, and no console item may log an
                    // empty command failure.
                    await Ui.Until(() => log.Text.Contains("dotnet.exe run failed"), "the microservice: " + log.Text);
                    Assert.DoesNotContain("cmd.exe  failed", log.Text);
                }
            });
        }

        [Fact]
        public void LibraryOutputAndLocalPackagesAreSetForDebugging()
        {
            string workspace = Workspace("TaskBuilder", "ef-migration-tools", "Tbws-library");
            SaveSettings(null, workspace);
            Ui.Run(async () =>
            {
                var window = await Start();
                using (var log = new LogCapture(workspace))
                {
                    await Click(log, Row(Control(window), "ef-migration-tools"), "ModifyOutputForDebug", "Modify output ef-migration-tools completed");
                    string project = File.ReadAllText(Path.Combine(workspace, "Standard", "ef-migration-tools", "Framework", "TbJson", "TbJson.csproj"));
                    // The library project's OutputPath is rewritten to the workspace's Apps
                    // folder.
                    Assert.Contains("<OutputPath>" + Path.Combine(workspace, "Apps") + "</OutputPath>", project);

                    var library = Row(Control(window), "Tbws-library");
                    await Click(log, library, "EnableLocalPackageDebugging", "Local package debugging Tbws-library completed");
                    // NuGet.config under Standard must point at the workspace's Nuget folder.
                    Assert.Contains("value=\"" + Path.Combine(workspace, "Nuget") + "\"", File.ReadAllText(Path.Combine(workspace, "Standard", "NuGet.config")));
                    // A dotnet restore inside dotnet test would join its build nodes: a dotnet.exe
                    // that prints what it was asked stands in for it here.
                    string fake = TestEnvironment.NewFolder("fake-dotnet");
                    // The fake prints its arguments and working folder, so the expected line
                    // proves both the command and where it ran.
                    File.WriteAllText(Path.Combine(fake, "dotnet.exe"), "#!/bin/sh\necho \"dotnet $* in $(pwd)\"\n");
                    string path = Environment.GetEnvironmentVariable("PATH");
                    System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(fake, "dotnet.exe")).WaitForExit();
                    // PATH is process-wide, so the fake goes first and the old value is restored
                    // in finally.
                    Environment.SetEnvironmentVariable("PATH", fake + Path.PathSeparator + path);
                    try
                    {
                        await Click(log, library, "DotnetRestoreForce", "dotnet restore --force --no-cache in " + Path.Combine(workspace, "Standard", "Tbws-library"));
                    }
                    finally
                    {
                        Environment.SetEnvironmentVariable("PATH", path);
                    }
                }
            });
        }

        [Fact]
        public void MelsaviaGeneratorsRunWithTheirSettings()
        {
            string workspace = Workspace("TaskBuilder", "melsavia-tools");
            SaveSettings(null, workspace);
            Ui.Run(async () =>
            {
                var window = await Start();
                var row = Row(Control(window), "melsavia-tools");
                using (var log = new LogCapture(workspace))
                {
                    string refusal = null;
                    using (Ui.Answer<MelsaviaSettingsForm>(d =>
                    {
                        var message = Ui.Find<MaterialLabel>(d, "lblMessage");
                        // Keeps only the first non-empty message, which is the refusal of the
                        // first attempt.
                        refusal = refusal ?? (message.Text.Length > 0 ? message.Text : null);
                        Ui.Find<MaterialSingleLineTextField>(d, "txtEnumsDependency").Text = "release";
                        // The handler runs on every tick while the form is visible. Tag marks it
                        // as already tried, so the first OK sends "v2", which is refused, and the
                        // next sends "2.1".
                        Ui.Find<MaterialSingleLineTextField>(d, "txtTbdeOutputVersion").Text = d.Tag == null ? "v2" : "2.1";
                        d.Tag = "tried";
                        Ui.Find<MaterialRaisedButton>(d, "btnOk").PerformClick();
                    }))
                    {
                        Item(row, "Settings").PerformClick();
                    }
                    // "v2" is refused as an invalid output version.
                    Assert.StartsWith("invalid OutputVersion", refusal);
                    // The seeded dist script echoes its arguments, so the log shows the exact
                    // command line.
                    await Click(log, row, "Generate Enums Model", "melsavia ran with /em -create " + workspace);
                    // The dependency entered in the settings ("release") reaches the generator as
                    // its library option.
                    Assert.Contains("-tbflibrary:release", log.Text);
                    await Click(log, row, "Generate Tbde", "-v:2.1");
                }
            });
        }
    }
}
