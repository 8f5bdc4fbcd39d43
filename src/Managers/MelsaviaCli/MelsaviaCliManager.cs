/*
 * Adds a Melsavia menu to the workspace UI and runs the external melsavia.exe generator for the
 * chosen action. CreateRepoSpecialItems builds one menu item for each enabled command and tags it
 * with an action constant. Clicking an item hands that constant to ExecuteCommand on a worker
 * task. ExecuteCommand asks the shared settings for the argument string, finds the executable
 * under the workspace and starts it through ProcessUtility. The one MelsaviaSettings object
 * created in the constructor is shared by command execution and the Settings dialog.
 */
using GitElteraLibrary.Forms;
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using GitElteraLibrary.Managers.MelsaviaCli.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GitElteraLibrary.Managers.MelsaviaCli
{
    internal class MelsaviaCliManager
    {
        /// <summary>
        /// Root folder of the workspace; it anchors the executable path, the settings' output paths
        /// and the log target.
        /// </summary>
        private string workspaceFolder;

        private IMelsaviaSettings Settings { get; set; }

        internal MelsaviaCliManager(string workspaceFolder)
        {
            this.workspaceFolder = workspaceFolder;
            // Settings must exist before WorkspaceFolder is assigned, because that setter pushes
            // the folder into the nuget settings and every command, and they derive their output
            // folders from it.
            Settings = new MelsaviaSettings();
            Settings.WorkspaceFolder = this.workspaceFolder;
        }

        /// <summary>
        /// Returns false when the user cancels, the executable is missing or the argument string is
        /// empty; otherwise it returns whatever ProcessUtility reports. An action string that
        /// GetCommandArgs does not handle raises an exception rather than returning false.
        /// </summary>
        internal async Task<bool> ExecuteCommand(string command)
        {
            // Publishing to the server is the one setting that asks for confirmation; choosing No
            // stops before any process starts.
            if (Settings.MelsaviaNugetSettings.PublishNugetOnServer)
            {
                if (MessageBox.Show("PublishNugetOnServer is true. Do you want to continue?", "PublishNugetOnServer", MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
            }
            var args = Settings.GetCommandArgs(command);
            var exePath = GetDistributionMelsaviaExe();
            // An empty path means melsavia.exe was not found under the workspace, so nothing is
            // launched.
            if (string.IsNullOrEmpty(exePath) || string.IsNullOrEmpty(args)) return false;
            // The arguments are passed as one pre-built string, so paths inside it depend on the
            // quotes that the command classes add.
            ProcessStartInfo melsaviaProcessInfo = new ProcessStartInfo(exePath, args);
            ProcessUtility utility = new ProcessUtility(workspaceFolder);
            return await utility.ProcessRequestAsync(melsaviaProcessInfo, "");
        }

        /// <summary>
        /// Expects the tool at &lt;workspace&gt;\Standard\melsavia-tools\dist\melsavia.exe and returns an
        /// empty string when it is absent.
        /// </summary>
        private string GetDistributionMelsaviaExe()
        {
            string toolFolder = Path.Combine(workspaceFolder, "Standard", "melsavia-tools");
            string distributionMelsavia = Path.Combine(toolFolder, MelsaviaConsts.DistributionFolder);
            string distributionMelsaviaExe = Path.Combine(distributionMelsavia, MelsaviaConsts.ExeName);
            if (File.Exists(distributionMelsaviaExe))
                return distributionMelsaviaExe;
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds one "Melsavia" menu with an item for each enabled generator plus a Settings item that
        /// is always present.
        /// </summary>
        internal List<ToolStripItem> CreateRepoSpecialItems()
        {
            var main = new List<ToolStripItem>();
            ToolStripMenuItem melsaviaMenu = new ToolStripMenuItem() { Name = "Melsavia", Text = "Run Melsavia Commands " };
            // The null-conditional test skips an item when its command object is null or disabled;
            // Enabled defaults to true in BaseMelsaviaCommand.
            if (Settings.Enums?.Enabled == true)
            {
                var enumAction = Utility.CreateDefaultMenuItem();
                enumAction.Name = "Generate Enums Model";
                enumAction.Text = "Generate Enums Model";
                enumAction.Click += MelsaviaCommand_Click;
                enumAction.Image = Properties.Resources.History;
                // The Tag carries the action constant that MelsaviaCommand_Click passes on to
                // ExecuteCommand.
                enumAction.Tag = MelsaviaConsts.EnumsAction;
                melsaviaMenu.DropDownItems.Add(enumAction);
            }

            if (Settings.Model?.Enabled == true)
            {
                var modelAction = Utility.CreateDefaultMenuItem();
                modelAction.Name = "Generate Data Model";
                modelAction.Text = "Generate Data Model";
                modelAction.Click += MelsaviaCommand_Click;
                modelAction.Image = Properties.Resources.db;
                modelAction.Tag = MelsaviaConsts.DataModelAction;
                melsaviaMenu.DropDownItems.Add(modelAction);
            }

            if (Settings.WebMethods?.Enabled == true)
            {
                var webMethodsAction = Utility.CreateDefaultMenuItem();
                webMethodsAction.Name = "Generate Web Api Model";
                webMethodsAction.Text = "Generate Web Api Model";
                webMethodsAction.Click += MelsaviaCommand_Click;
                webMethodsAction.Image = Properties.Resources.Status;
                webMethodsAction.Tag = MelsaviaConsts.WebMethodsAction;
                melsaviaMenu.DropDownItems.Add(webMethodsAction);
            }

            if (Settings.Tbde?.Enabled == true)
            {
                var tbdeAction = Utility.CreateDefaultMenuItem();
                tbdeAction.Name = "Generate Tbde";
                tbdeAction.Text = "Generate Tb Development Environment";
                tbdeAction.Click += MelsaviaCommand_Click;
                tbdeAction.Image = Properties.Resources.Status;
                tbdeAction.Tag = MelsaviaConsts.TbdeAction;
                melsaviaMenu.DropDownItems.Add(tbdeAction);
            }
            // Added after all generator items, so it sits at the bottom of the drop-down.
            var configAction = Utility.CreateDefaultMenuItem();
            configAction.Name = "Settings";
            configAction.Text = "Settings";
            configAction.Click += MelsaviaSettings_Click;
            configAction.Image = Properties.Resources.Open;
            melsaviaMenu.DropDownItems.Add(configAction);

            // The returned list holds just this one top-level menu; the generator items live in
            // its drop-down.
            main.Add(melsaviaMenu);
            return main;
        }

        private void MelsaviaCommand_Click(object sender, EventArgs e)
        {
            // Only ToolStripItem senders carry a command Tag; any other sender is ignored.
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
                return;
            // For example the Generate Data Model item yields "/mm ", trailing space included,
            // which GetCommandArgs matches exactly.
            string melsaviaCommandString = item.Tag.ToString();
            // Runs off the UI thread and is not awaited, so the click returns at once and the
            // result is discarded; an exception is written to the workspace's log.
            Task.Run(async () =>
           {
               try
               {
                   return await ExecuteCommand(melsaviaCommandString);
               }
               catch (Exception ex)
               {
                   // Only the exception message is logged, not the stack trace.
                   LogManager.LogMessage(ex.Message, workspaceFolder, LogMessageType.Error);
                   return false;
               }
           });
        }
        private void MelsaviaSettings_Click(object sender, EventArgs e)
        {
            // Modal dialog that receives the same Settings instance ExecuteCommand reads; the
            // using block disposes the form once it closes.
            using (MelsaviaSettingsForm form = new MelsaviaSettingsForm(Settings))
                form.ShowDialog();
        }
    }
}
