/*
 * Hosts one tab per saved workspace folder and keeps three things in step: the workspace list in
 * the static GenericSettings.SettingsManager, the tabs in tabber, and the last selected folder.
 * The constructor loads settings, applies the theme, runs the prerequisite check, subscribes to
 * static procedure and credentials events, and checks credentials. Init should be called before
 * the form is shown, because OnHandleCreated builds the tabs with the application kind it stores.
 * The Workspaces menu and the tab removal events add and remove folders in memory. OnClosed writes
 * the settings back, together with the window size and position.
 */
using GitDevelopmentCreator;
using GitElteraLibrary.Forms;
using GitElteraLibrary.Managers;
using GitElteraLibrary.Properties;
using GitElteraLibrary.UserControls;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GitElteraLibrary.Forms
{
    public class ManageWorkspace : MaterialSkin.Controls.MaterialForm
    {
        #region import user32.dll

        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(Keys vKey);

        // This function will return true if the given key is being held down right now
        private bool KeyIsDown(Keys key)
        {
            // While a key is held, the high-order bit of the returned short is set, which makes
            // the value negative, so this tests the live key state rather than a queued message.
            return GetAsyncKeyState(key) < 0;
        }
        #endregion

        /// <summary>
        /// Set by Init. It chooses the folder validation rule and is passed to every tab and to the
        /// start statistics.
        /// </summary>
        ElteraApplication elteraApplication;
        /// <summary>
        /// True between ProcedureStarted and ProcedureCompleted. It is written on the UI thread
        /// through BeginInvoke, and OnClosing asks for confirmation while it is set.
        /// </summary>
        bool isWorking = false;
        ThemeManager themeManager;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// materialTabSelector1 draws the headers of tabber through its BaseTabControl link. tabber
        /// is expected to hold only WorkspaceItemTabPage pages.
        /// </summary>
        private MaterialSkin.Controls.MaterialTabSelector materialTabSelector1;
        private MaterialSkin.Controls.MaterialTabControl tabber;
        private GitDevelopmentCreator.MenuButton btnWorkspaces;
        private System.Windows.Forms.ToolTip toolTip1;
        private GitElteraLibrary.UserControls.ThemeChanger themeChanger;
        private GitDevelopmentCreator.MenuButton btnLoginLogout;
        private GitDevelopmentCreator.MenuButton btnGitManagement;
        private MaterialSkin.Controls.MaterialLabel lblVersion;

        public ManageWorkspace()
        {
            // Must run first, because the lines below use themeChanger and lblVersion, which it
            // creates.
            InitializeComponent();

            this.DoubleBuffered = true;

            MateriaSkinFactory.AddFormToMaterial(this);

            // Settings are loaded here, before CheckPrerequisites, OnHandleCreated and
            // LoadWindowSettings read them through this static property.
            GenericSettings.SettingsManager = SettingsManager.Load();

            themeManager = ThemeManager.CreateAndInitThemeManager();
            themeChanger.LoadColorSchemes(themeManager);

            // May show a modal dialog while the form is still being constructed, before it is
            // visible.
            CheckPrerequisites();

            ConfigManager.Init();

            // These are static events, so they keep a reference to this form until OnClosing
            // detaches them.
            WindowStateManagement.ProcedureCompleted += WindowStateManagement_ProcedureCompleted;
            WindowStateManagement.ProcedureStarted += WindowStateManagement_ProcedureStarted;

            ConsoleCredentialsManager.CredentialsChanged += ConsoleCredentialsManager_CredentialsChanged;
            // The handler is attached first, so if the check raises CredentialsChanged the button
            // text is already updated.
            ConsoleCredentialsManager.CheckCredentials(this);
            CredentialsProxy.CheckCredentials();

            lblVersion.Text = $"Version: v{Utility.GetVersion()}";
        }

        private void ConsoleCredentialsManager_CredentialsChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// OnHandleCreated builds the tabs with this value, so a call made after the handle exists
        /// does not affect tabs that are already built.
        /// </summary>
        public void Init(ElteraApplication elteraApplication)
        {
            this.elteraApplication = elteraApplication;
        }

        /// <summary>
        /// Tabs and menus are built here instead of in the constructor because SetEnabledAll calls
        /// BeginInvoke, which needs a window handle.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            PreparePanelWorkspaces();

            this.PrepareMenuButtons();

            this.SetEnabledAll(true);
            UpdateButtons();

            // Runs after the tabs are added, so the new pages get the theme as well.
            // AddAndSetWorkspace reapplies it for the same reason.
            themeManager.ApplyTheme();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadWindowSettings();

            // Sends the start statistics with the application kind that Init set.
            StatisticsManager.CollectAndSendStartStatistics(elteraApplication);
        }

        /// <summary>
        /// A stored value replaces the current one only when it looks set: width or height above 0,
        /// WindowState other than -1, or a location other than (0,0). For example, a stored
        /// location of (0,0) keeps the CenterScreen position.
        /// </summary>
        private void LoadWindowSettings()
        {
            this.Width = GenericSettings.SettingsManager.Width > 0 ? GenericSettings.SettingsManager.Width : this.Width;
            this.Height = GenericSettings.SettingsManager.Height > 0 ? GenericSettings.SettingsManager.Height : this.Height;
            // The stored int is cast straight back to FormWindowState. OnClosed never stores
            // Minimized, so a restored window does not start minimized.
            this.WindowState = GenericSettings.SettingsManager.WindowState != -1 ? (FormWindowState)GenericSettings.SettingsManager.WindowState : this.WindowState;

            this.Location = GenericSettings.SettingsManager.Location.X != 0 || GenericSettings.SettingsManager.Location.Y != 0 ?
                GenericSettings.SettingsManager.Location :
                this.Location;

            // check if in schermo
            if (!IsOnScreen(this))
            {
                // Used when the restored bounds do not fit inside any single screen, for example a
                // window saved on a monitor that is no longer attached.
                this.Location = new Point(10, 10);
            }

        }

        /// <summary>
        /// Rectangle.Contains requires full containment, so this returns true only when the whole
        /// form fits inside one screen's working area. A form that spans two monitors or sits
        /// partly under the taskbar returns false.
        /// </summary>
        public bool IsOnScreen(Form form)
        {
            Screen[] screens = Screen.AllScreens;
            Rectangle formRectangle = new Rectangle(form.Left, form.Top, form.Width, form.Height);

            foreach (Screen screen in screens)
            {
                if (screen.WorkingArea.Contains(formRectangle))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the Workspaces drop-down with three items. Each item's Click handler forwards to
        /// the matching workspace method below.
        /// </summary>
        private void PrepareMenuButtons()
        {
            this.btnWorkspaces.Menu = Utility.CreateDefaultContextMenuStrip();
            btnWorkspaces.Menu.ShowImageMargin = true;
            ToolStripMenuItem tsmiNewWorkspace = new ToolStripMenuItem("New Workspace", Resources.add) { };
            tsmiNewWorkspace.Click += TsmiNewWorkspace_Click;
            btnWorkspaces.Menu.Items.Add(tsmiNewWorkspace);

            ToolStripMenuItem tsmiAddExistingWorkspace = new ToolStripMenuItem("Add Existing Workspace", Resources.add2) { };
            tsmiAddExistingWorkspace.Click += TsmiAddExistingWorkspace_Click;
            btnWorkspaces.Menu.Items.Add(tsmiAddExistingWorkspace);

            ToolStripMenuItem tsmiClearWorkspaces = new ToolStripMenuItem("Clear Workspaces", Resources.Delete) { };
            tsmiClearWorkspaces.Click += TsmiClearWorkspaces_Click;
            btnWorkspaces.Menu.Items.Add(tsmiClearWorkspaces);
        }

        #region MenuItem
        private void TsmiClearWorkspaces_Click(object sender, EventArgs e)
        {
            this.ClearWorkspaces();
        }

        private void TsmiAddExistingWorkspace_Click(object sender, EventArgs e)
        {
            AddExistingWorkspace();
        }

        private void TsmiNewWorkspace_Click(object sender, EventArgs e)
        {
            this.NewWorkspace();
        }
        #endregion

        /// <summary>
        /// Answering No cancels the close and returns before base.OnClosing. Closing subscribers
        /// are then not notified, and the static events stay attached, so the form keeps receiving
        /// notifications.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.isWorking && MessageBox.Show("Procedure still running. Do you want to close it anyway?", "Warning", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;

                return;
            }

            base.OnClosing(e);

            MateriaSkinFactory.RemoveFromMaterial(this);

            // These are static events. Detaching them stops a closed form from receiving procedure
            // and credentials notifications.
            WindowStateManagement.ProcedureCompleted -= WindowStateManagement_ProcedureCompleted;
            WindowStateManagement.ProcedureStarted -= WindowStateManagement_ProcedureStarted;
            ConsoleCredentialsManager.CredentialsChanged -= ConsoleCredentialsManager_CredentialsChanged;
        }

        /// <summary>
        /// Size is always stored. State and location are stored only when the form is not
        /// minimized, because a minimized window reports an off-screen location. This Save is the
        /// only one in this form, so workspace list changes made during the session are persisted
        /// here.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            GenericSettings.SettingsManager.Width = base.Width;
            GenericSettings.SettingsManager.Height = base.Height;

            if (this.WindowState != FormWindowState.Minimized)
            {
                GenericSettings.SettingsManager.WindowState = (int)this.WindowState;
                GenericSettings.SettingsManager.Location = base.Location;
            }

            GenericSettings.SettingsManager.Save();

            base.OnClosed(e);
        }

        /// <summary>
        /// SetEnabledAll posts its work to the UI thread, so this handler and ProcedureCompleted
        /// can be raised from any thread.
        /// </summary>
        void WindowStateManagement_ProcedureStarted(object sender, EventArgs e)
        {
            SetEnabledAll(false);
        }

        void WindowStateManagement_ProcedureCompleted(object sender, EventArgs e)
        {
            SetEnabledAll(true);
        }
        /// <summary>
        /// Only updates isWorking and keeps btnWorkspaces enabled. The work is queued, so isWorking
        /// changes after pending messages are processed, not when this method returns.
        /// </summary>
        private void SetEnabledAll(bool enable)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                this.isWorking = !enable;

                btnWorkspaces.Enabled = true; // sempre attivo
            });
        }

        /// <summary>
        /// Detaches each page's removal handler before clearing, so discarded pages no longer call
        /// back. Cast throws if a page is not a WorkspaceItemTabPage; the null check only skips
        /// null entries.
        /// </summary>
        private void ClearPanelWorkspace()
        {
            foreach (WorkspaceItemTabPage wi in this.tabber.TabPages.Cast<WorkspaceItemTabPage>())
            {
                if (wi == null)
                {
                    continue;
                }

                wi.WorkspaceRemoved -= Wi_WorkspaceRemoved;
            }

            this.tabber.TabPages.Clear();
        }
        /// <summary>
        /// Adds one tab per saved preference in list order, then reselects the last used folder.
        /// </summary>
        private void PreparePanelWorkspaces()
        {
            this.tabber.TabPages.Clear();

            foreach (SingleWorkspacePreferences item in GenericSettings.SettingsManager.WorkspacePreferences)
            {
                WorkspaceItemTabPage wi = new WorkspaceItemTabPage(item.WorkspaceFolder, this.elteraApplication);
                wi.WorkspaceRemoved += Wi_WorkspaceRemoved;

                this.tabber.TabPages.Add(wi);
            }
            SetInitialWorkspace();
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift any index that is still to be visited.
        /// The folder match ignores case, and the loop stops at the first match.
        /// </summary>
        private void Wi_WorkspaceRemoved(object sender, WorkspaceActionEventArgs e)
        {
            for (int i = this.tabber.TabPages.Count - 1; i >= 0; i--)
            {
                WorkspaceItemTabPage wi = this.tabber.TabPages[i] as WorkspaceItemTabPage;
                if (wi == null)
                {
                    continue;
                }

                if (string.Compare(wi.Workspace, e.WorkspaceFolder, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    // Besides dropping the preference, this resets LastWorkspaceFolder to the
                    // first remaining folder, or to empty when none remain.
                    this.RemoveWorkspaceFromFavorites(wi.Workspace);

                    wi.WorkspaceRemoved -= Wi_WorkspaceRemoved;
                    this.tabber.TabPages.RemoveAt(i);

                    break;
                }
            }
        }

        /// <summary>
        /// Resetting to -1 first turns the later assignment into a real change, so
        /// SelectedIndexChanged fires even when the same index was selected before. The match uses
        /// ==, which is case-sensitive, unlike the removal path. For example, with folders [A, B]
        /// and last folder B, index 1 is selected; when nothing matches, no tab is selected.
        /// </summary>
        private void SetInitialWorkspace()
        {
            tabber.SelectedIndex = -1;

            int result = -1;

            for (int i = 0; i < tabber.TabPages.Count; i++)
            {
                WorkspaceItemTabPage wi = this.tabber.TabPages[i] as WorkspaceItemTabPage;
                if (wi == null)
                {
                    continue;
                }

                if (wi.Workspace == GenericSettings.SettingsManager.LastWorkspaceFolder)
                {
                    result = i;
                    break;
                }
            }
            if (result >= 0)
            {
                this.tabber.SelectedIndex = result;
            }
        }

        /// <summary>
        /// Returns the first saved folder, or empty when the list is empty.
        /// </summary>
        private string GetDefaultSelectedWorkspace()
        {
            if (GenericSettings.SettingsManager.WorkspacePreferences.Count <= 0)
            {
                return string.Empty;
            }

            return GenericSettings.SettingsManager.WorkspacePreferences[0].WorkspaceFolder;
        }

        #region Keyboards
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }
        /// <summary>
        /// KeyPreview is on, so the form sees the keys before its child controls. Ctrl comes from
        /// the event, while C and N are polled, so all three must be held at the same time. Nothing
        /// happens when no tab is selected.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Control &&
                this.KeyIsDown(Keys.C) &&
                this.KeyIsDown(Keys.N))
            {
                WorkspaceItemTabPage wi = this.tabber.SelectedTab as WorkspaceItemTabPage;
                if (wi == null)
                {
                    return;
                }

                wi.SingleWorkspaceUserControl.GodMode();
            }
        }
        #endregion

        #region Workspace
        /// <summary>
        /// Whether or not a matching entry was found, LastWorkspaceFolder is reset to the first
        /// remaining folder.
        /// </summary>
        private void RemoveWorkspaceFromFavorites(string workspace)
        {
            SingleWorkspacePreferences item = SettingsManager.GetSingleWorkspacePreference(workspace);
            if (item != null)
            {
                GenericSettings.SettingsManager.WorkspacePreferences.Remove(item);
            }

            GenericSettings.SettingsManager.LastWorkspaceFolder = this.GetDefaultSelectedWorkspace();
        }

        /// <summary>
        /// Returns false for a folder that is already saved, leaving the list and
        /// LastWorkspaceFolder unchanged. A new folder becomes the last folder, so a following
        /// SetInitialWorkspace selects its tab.
        /// </summary>
        private bool AddWorkspaceToFavorites(string workspace)
        {
            SingleWorkspacePreferences item = SettingsManager.GetSingleWorkspacePreference(workspace);
            if (item != null)
            {
                return false;
            }

            item = new SingleWorkspacePreferences(workspace);
            GenericSettings.SettingsManager.WorkspacePreferences.Add(item);

            GenericSettings.SettingsManager.LastWorkspaceFolder = workspace;

            return true;
        }

        /// <summary>
        /// Provisioning accepts any path without checks. Otherwise the folder must exist and
        /// contain Standard\TaskBuilder\.git, either directly or under the part of the path before
        /// "\Standard".
        /// </summary>
        private bool CheckIfValidWorkspace(string selectedPath, out string validPath)
        {
            validPath = string.Empty;

            if (elteraApplication == ElteraApplication.Provisioning)
            {
                validPath = selectedPath;

                return true;
            }

            if (!Directory.Exists(selectedPath))
            {
                return false;
            }

            // IndexOf is case-sensitive here, and it also matches a segment that only begins with
            // Standard. For example, C:\Ws\Standard\TaskBuilder gives C:\Ws, which is valid if
            // C:\Ws\Standard\TaskBuilder\.git exists.
            int posStandard = selectedPath.IndexOf(@"\Standard");
            // A match at position 0 has no prefix, so that path falls through to the direct check
            // below.
            if (posStandard > 0)
            {
                string workspacePath = selectedPath.Substring(0, posStandard);
                if (Directory.Exists(Path.Combine(workspacePath, @"Standard", "TaskBuilder", ".git")))
                {
                    validPath = workspacePath;
                    return true;
                }

                return false;
            }

            if (Directory.Exists(Path.Combine(selectedPath, @"Standard", "TaskBuilder", ".git")))
            {
                validPath = selectedPath;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empty paths, missing folders and duplicates return silently without adding a tab. Even
        /// Provisioning paths must exist here. Because AddWorkspaceToFavorites set
        /// LastWorkspaceFolder, SetInitialWorkspace selects the new tab.
        /// </summary>
        private void AddAndSetWorkspace(string workspace)
        {
            if (string.IsNullOrEmpty(workspace) || !Directory.Exists(workspace))
            {
                return;
            }

            if (!this.AddWorkspaceToFavorites(workspace))
            {
                return;
            }

            WorkspaceItemTabPage wi = new WorkspaceItemTabPage(workspace, elteraApplication);
            wi.WorkspaceRemoved += Wi_WorkspaceRemoved;

            this.tabber.TabPages.Add(wi);
            this.themeManager.ApplyTheme();

            this.SetInitialWorkspace();
        }

        private void AddExistingWorkspace()
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog()
            {
                RootFolder = System.Environment.SpecialFolder.Desktop,
                SelectedPath = @"c:\",
                ShowNewFolderButton = false
            })
            {
                // The validated path may be a parent of the chosen folder when the user picked a
                // folder inside Standard.
                if (fbd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    string workspace;
                    if (!this.CheckIfValidWorkspace(fbd.SelectedPath, out workspace))
                    {
                        MessageBox.Show("The selected folder does not contain a valid taskbuilder workspace");
                        return;
                    }

                    this.AddAndSetWorkspace(workspace);
                }
            }
        }

        /// <summary>
        /// The tab is built and initialized before it is added and selected. This method does not
        /// touch the preference list. Any exception, including one from the dialog, is shown in a
        /// message box.
        /// </summary>
        private void NewWorkspace()
        {
            try
            {
                AddNewWorkspace form = new AddNewWorkspace(elteraApplication);
                if (form.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                if (string.IsNullOrEmpty(form.WorkspaceFolder))
                {
                    return;
                }
                WorkspaceItemTabPage wi = new WorkspaceItemTabPage(form.WorkspaceFolder, this.elteraApplication, true, form.UseDefaultBranches, form.IsCloud, form.ImportSettingsFileFileName);
                wi.Inizialize();
                wi.WorkspaceRemoved += Wi_WorkspaceRemoved;
                this.tabber.TabPages.Add(wi);
                // Selecting the tab raises SelectedIndexChanged, which records it as the last
                // folder and calls Inizialize again.
                this.tabber.SelectedTab = wi;
                this.themeManager.ApplyTheme();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the list only in memory; the change is written by the Save in OnClosed.
        /// </summary>
        private void ClearWorkspaces()
        {
            if (MessageBox.Show("Do you want to remove all workspaces?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                GenericSettings.SettingsManager.WorkspacePreferences.Clear();
                GenericSettings.SettingsManager.LastWorkspaceFolder = string.Empty;

                ClearPanelWorkspace();
            }
        }

        /// <summary>
        /// Runs for every selection, including ones set in code. An index of -1 gives a null tab
        /// and returns early. Errors are shown in a message box instead of escaping the event.
        /// </summary>
        private void Tabber_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                WorkspaceItemTabPage wi = this.tabber.SelectedTab as WorkspaceItemTabPage;
                if (wi == null)
                {
                    return;
                }

                GenericSettings.SettingsManager.LastWorkspaceFolder = wi.Workspace;
                wi.Inizialize();
                wi.SingleWorkspaceUserControl.CheckActiveBranches();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Login
        /// <summary>
        /// Logs in when there are no valid credentials and logs out otherwise. The button text is
        /// then refreshed either way.
        /// </summary>
        private void btnLoginLogout_Click(object sender, EventArgs e)
        {
            if (ConsoleCredentialsManager.Credentials == null || !ConsoleCredentialsManager.Credentials.Valid)
            {
                ConsoleCredentialsManager.AskForCredentials(this);
            }
            else
            {
                ConsoleCredentialsManager.Logout();
            }

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Shows the account name only while valid credentials exist.
            btnLoginLogout.Text = ConsoleCredentialsManager.Credentials == null || !ConsoleCredentialsManager.Credentials.Valid ? "Login" : $"Logout ({ConsoleCredentialsManager.Credentials?.AccountName})";
        }
        #endregion

        #region Check
        /// <summary>
        /// The flag is set only when every check passes, so a failed check runs again at the next
        /// start. The flag is persisted only when OnClosed saves the settings. The check always
        /// uses Development, whatever Init later sets.
        /// </summary>
        private void CheckPrerequisites()
        {
            if (GenericSettings.SettingsManager.PrerequisiteAlreadyChecked)
            {
                return;
            }

            PrerequisiteCheck form = new PrerequisiteCheck(ElteraApplication.Development);
            form.ShowDialog(this);
            if (!form.AllOk)
            {
                return;
            }

            GenericSettings.SettingsManager.PrerequisiteAlreadyChecked = true;
        }
        #endregion

        private void btnGitManagement_Click(object sender, EventArgs e)
        {
            ManageGitCredentials f = new ManageGitCredentials();
            f.ShowDialog(this);
        }

        /// <summary>
        /// Disposes the designer container, which owns toolTip1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Wires tabber.SelectedIndexChanged, which every later tab selection depends on. It also
        /// turns on KeyPreview, which the OnKeyDown shortcut needs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageWorkspace));
            this.tabber = new MaterialSkin.Controls.MaterialTabControl();
            this.materialTabSelector1 = new MaterialSkin.Controls.MaterialTabSelector();
            this.btnWorkspaces = new GitDevelopmentCreator.MenuButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnGitManagement = new GitDevelopmentCreator.MenuButton();
            this.themeChanger = new GitElteraLibrary.UserControls.ThemeChanger();
            this.btnLoginLogout = new GitDevelopmentCreator.MenuButton();
            this.lblVersion = new MaterialSkin.Controls.MaterialLabel();
            this.SuspendLayout();
            // 
            // tabber
            // 
            this.tabber.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabber.Depth = 0;
            this.tabber.Location = new System.Drawing.Point(3, 99);
            this.tabber.MouseState = MaterialSkin.MouseState.HOVER;
            this.tabber.Name = "tabber";
            this.tabber.SelectedIndex = 0;
            this.tabber.Size = new System.Drawing.Size(1105, 623);
            this.tabber.TabIndex = 26;
            this.tabber.SelectedIndexChanged += new System.EventHandler(this.Tabber_SelectedIndexChanged);
            // 
            // materialTabSelector1
            // 
            this.materialTabSelector1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.materialTabSelector1.BaseTabControl = this.tabber;
            this.materialTabSelector1.Depth = 0;
            this.materialTabSelector1.Location = new System.Drawing.Point(0, 61);
            this.materialTabSelector1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialTabSelector1.Name = "materialTabSelector1";
            this.materialTabSelector1.Size = new System.Drawing.Size(1110, 38);
            this.materialTabSelector1.TabIndex = 25;
            // 
            // btnWorkspaces
            // 
            this.btnWorkspaces.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnWorkspaces.Depth = 0;
            this.btnWorkspaces.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.btnWorkspaces.Icon = null;
            this.btnWorkspaces.Location = new System.Drawing.Point(6, 24);
            this.btnWorkspaces.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWorkspaces.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnWorkspaces.Name = "btnWorkspaces";
            this.btnWorkspaces.Primary = true;
            this.btnWorkspaces.Size = new System.Drawing.Size(148, 36);
            this.btnWorkspaces.TabIndex = 27;
            this.btnWorkspaces.Text = "Workspaces";
            // 
            // btnGitManagement
            // 
            this.btnGitManagement.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnGitManagement.Depth = 0;
            this.btnGitManagement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.btnGitManagement.Icon = null;
            this.btnGitManagement.Location = new System.Drawing.Point(619, 24);
            this.btnGitManagement.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnGitManagement.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnGitManagement.Name = "btnGitManagement";
            this.btnGitManagement.Primary = true;
            this.btnGitManagement.Size = new System.Drawing.Size(40, 36);
            this.btnGitManagement.TabIndex = 27;
            this.btnGitManagement.Text = "Git";
            this.toolTip1.SetToolTip(this.btnGitManagement, "Git Management");
            this.btnGitManagement.Click += new System.EventHandler(this.btnGitManagement_Click);
            // 
            // themeChanger
            // 
            this.themeChanger.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.themeChanger.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.themeChanger.BackColor = System.Drawing.Color.Transparent;
            this.themeChanger.Location = new System.Drawing.Point(735, 24);
            this.themeChanger.Name = "themeChanger";
            this.themeChanger.Size = new System.Drawing.Size(371, 38);
            this.themeChanger.TabIndex = 0;
            // 
            // btnLoginLogout
            // 
            this.btnLoginLogout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnLoginLogout.Depth = 0;
            this.btnLoginLogout.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.btnLoginLogout.Icon = null;
            this.btnLoginLogout.Location = new System.Drawing.Point(215, 24);
            this.btnLoginLogout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnLoginLogout.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnLoginLogout.Name = "btnLoginLogout";
            this.btnLoginLogout.Primary = true;
            this.btnLoginLogout.Size = new System.Drawing.Size(359, 36);
            this.btnLoginLogout.TabIndex = 27;
            this.btnLoginLogout.Text = "Login/Logout";
            this.btnLoginLogout.Click += new System.EventHandler(this.btnLoginLogout_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Depth = 0;
            this.lblVersion.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.lblVersion.Location = new System.Drawing.Point(6, 2);
            this.lblVersion.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(0, 19);
            this.lblVersion.TabIndex = 28;
            // 
            // ManageWorkspace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(1110, 725);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.themeChanger);
            this.Controls.Add(this.tabber);
            this.Controls.Add(this.materialTabSelector1);
            this.Controls.Add(this.btnLoginLogout);
            this.Controls.Add(this.btnGitManagement);
            this.Controls.Add(this.btnWorkspaces);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1110, 725);
            this.Name = "ManageWorkspace";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Git Eltera";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
