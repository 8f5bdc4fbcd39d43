/*
 * Shows the subscriptions of one instance in a drop-down and runs database tasks on the selected
 * one: checking and upgrading its structure, importing, exporting to zip, changing modules, and
 * deleting its data, its objects or the whole subscription. When the dialog is shown it builds the
 * delete menu, subscribes to the log and loads the list. Choosing an entry fetches that
 * subscription's database record into subscriptionDatabase, which fills the labels and, through
 * SetButtons, decides which actions are enabled. Each database action starts MDM through
 * CommonTasks, passes the record to mDMWrapper or a child dialog, and reports through LogManager,
 * whose entries this form shows only for its own workspace folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using GitElteraLibrary.Managers;
using GitElteraLibrary.Properties;

namespace GitElteraLibrary.Forms
{
    public partial class ManageSubscriptions : MaterialSkin.Controls.MaterialForm
    {
        /// <summary>
        /// Folder of the workspace the dialog works on; every log message from this form is tagged
        /// with it, and the log handler shows only entries whose folder matches it, compared
        /// without regard to case.
        /// </summary>
        private string workspaceFolder = String.Empty;
        private SingleWorkspacePreferences preferences;
        private ToolStripMenuItem deleteDataOnly;
        private ToolStripMenuItem deleteDatabaseObjects;
        /// <summary>
        /// Database record of the subscription selected in the combo box, loaded by
        /// cmbSubscriptions_SelectedIndexChanged; it stays null until a first load succeeds, and
        /// SetButtons enables the database actions only while it is set.
        /// </summary>
        private SubscriptionDatabase subscriptionDatabase = null;
        private ProvisioningManager provisioningManager = null;
        private ToolStripMenuItem deleteEntireSubscription;
        /// <summary>
        /// The list bound as the combo box's data source; RemoveSubscriptionFromList edits it in
        /// place and rebinds it, while ReloadSubscriptions replaces it with a freshly fetched list.
        /// </summary>
        private IList<SubscriptionInfo> subscriptionInfoList = new List<SubscriptionInfo>();
        private InstanceInfo instanceInfo;
        private MDMWrapper mDMWrapper;
        private ElteraApplication elteraApplication;

        /// <summary>
        /// Returns null when nothing is selected, when the combo box has not been created yet, or
        /// when the selected item is not a SubscriptionInfo.
        /// </summary>
        public SubscriptionInfo SelectedSubscription
        {
            get
            {
                return cmbSubscriptions?.SelectedItem as SubscriptionInfo;
            }
        }

        public ManageSubscriptions(ElteraApplication elteraApplication, SingleWorkspacePreferences preferences, InstanceInfo instanceInfo)
        {
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);
            this.workspaceFolder = preferences.WorkspaceFolder;
            this.preferences = preferences;
            this.instanceInfo = instanceInfo;
            this.elteraApplication = elteraApplication;
            // Both helpers are built once from the same preferences and instance, so every action
            // of the dialog works on that one instance and workspace folder.
            this.mDMWrapper = new MDMWrapper(preferences, instanceInfo);
            this.provisioningManager = new ProvisioningManager(instanceInfo, this.workspaceFolder);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // This pairs with AddFormToMaterial in the constructor, so the MaterialSkin manager
            // stops tracking this form, and the log stops writing to it.
            MateriaSkinFactory.RemoveFromMaterial(this);
            LogManager.LogToOutput -= LogManager_LogToOutput;
        }
        /// <summary>
        /// Opens SelectModules for the selected subscription and reloads the list only when it
        /// returns OK; the reload moves the selection back to the first entry.
        /// </summary>
        private async void btnActivatedModule_Click(object sender, EventArgs e)
        {
            try
            {
                var frm = new SelectModules(this.preferences.WorkspaceFolder, SelectedSubscription, instanceInfo);
                var res = frm.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    await ReloadSubscriptions();
                    SetButtons();
                }
            }
            catch
            {
            }
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // SetButtons sets the visibility of the menu items that PrepareOthersMenu creates, so
            // the menu must exist before the first SetButtons call, here or in any handler.
            PrepareOthersMenu();
            LogManager.LogToOutput += LogManager_LogToOutput;
            // When the SetButtons below runs, the selection handler may still be waiting for the
            // database record, so the buttons can start out disabled; that handler calls
            // SetButtons again once the record is loaded.
            await ReloadSubscriptions();
            SetButtons();

        }
        /// <summary>
        /// Fetches the instance's subscriptions and binds them to the combo box, showing each by
        /// its Description. Errors are logged and not rethrown, so after a failed fetch the combo
        /// box keeps its earlier list.
        /// </summary>
        private async Task ReloadSubscriptions()
        {
            try
            {
                this.subscriptionInfoList = await this.provisioningManager.GetSubscriptionsForInstance();
                this.cmbSubscriptions.DataSource = this.subscriptionInfoList;
                this.cmbSubscriptions.DisplayMember = "Description";
                // Binding the list and selecting the first entry drive
                // cmbSubscriptions_SelectedIndexChanged, which loads that subscription's database
                // record.
                if (this.cmbSubscriptions.Items.Count > 0)
                {
                    this.cmbSubscriptions.SelectedIndex = 0;
                }
            }
            catch (Exception exception)
            {
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
            }
        }

        /// <summary>
        /// Removes one subscription from the bound list by key, compared without regard to case,
        /// then rebinds the combo box. Because the scan runs from the end and stops at the first
        /// hit, only the last matching entry goes; for keys [A, B, C] and "b", index 1 is removed
        /// and the list becomes [A, C].
        /// </summary>
        private void RemoveSubscriptionFromList(string subscriptionKey)
        {
            for (int i = subscriptionInfoList.Count - 1; i >= 0; i--)
            {
                if (String.Compare(subscriptionInfoList[i].SubscriptionKey, subscriptionKey, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    subscriptionInfoList.RemoveAt(i);
                    break;
                }
            }
            // A plain list raises no change notifications, and assigning the same list again does
            // not refresh the items, so the data source is cleared first; clearing it also resets
            // DisplayMember, which is why that is set again.
            cmbSubscriptions.DataSource = null;
            cmbSubscriptions.DataSource = this.subscriptionInfoList;
            cmbSubscriptions.DisplayMember = "Description";
        }

        /// <summary>
        /// Enables the database actions only while a database record is loaded. Creating a
        /// subscription is always possible, and the entire-subscription delete stays visible
        /// because it works from the selected list entry rather than from the record.
        /// </summary>
        private void SetButtons()
        {
            this.btnActivatedModule.Enabled = subscriptionDatabase != null;
            this.btnCreateSubscription.Enabled = true;
            this.btnCheckDatabase.Enabled = subscriptionDatabase != null;
            this.btnUpgradeDB.Enabled = subscriptionDatabase != null;
            this.btnImportData.Enabled = subscriptionDatabase != null;
            this.btnImportDataFromZip.Enabled = subscriptionDatabase != null;
            this.btnExportToZip.Enabled = subscriptionDatabase != null;
            deleteDataOnly.Visible = subscriptionDatabase != null;
            deleteDatabaseObjects.Visible = subscriptionDatabase != null;
            deleteEntireSubscription.Visible = true;
        }
        private void LogManager_LogToOutput(object sender, LogMessageToOutputEventArgs e)
        {
            // LogToOutput may be raised off the UI thread, so the work is posted to the form's
            // thread. BeginInvoke needs a window handle, which is why the handler is attached only
            // in OnShown, before its first await, so that closing the dialog during the first
            // load detaches it.
            BeginInvoke(new MethodInvoker(() =>
            {
                // The event carries entries for any workspace folder, so entries for other folders
                // are dropped here.
                if (String.Compare(e.WorkspaceFolder, workspaceFolder, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    return;
                }
                if (e.Output != null)
                {
                    // Each line is colored and styled by its message type, with the log box's own
                    // font as the base, so error and info entries can be told apart.
                    this.logger.AppendText(e.Output + Environment.NewLine, LogManager.GetColorFromMessageType(e.LogMessageType), LogManager.GetFontFromMessageType(e.LogMessageType, this.logger.Font));
                }
            }
           ));
        }
        /// <summary>
        /// Builds the drop-down of the delete button with three entries and keeps references to
        /// them so SetButtons can show or hide them; OnShown runs it before any SetButtons call.
        /// </summary>
        private void PrepareOthersMenu()
        {
            btnDeleteSubscription.Menu = Utility.CreateDefaultContextMenuStrip();
            this.deleteDataOnly = Utility.CreateDefaultMenuItem();
            this.deleteDataOnly.Name = "DeleteDataOnly";
            this.deleteDataOnly.Text = "Delete data only";
            this.deleteDataOnly.Click += DeleteOnlyData_Click;
            btnDeleteSubscription.Menu.Items.Add(this.deleteDataOnly);
            this.deleteDatabaseObjects = Utility.CreateDefaultMenuItem();
            this.deleteDatabaseObjects.Name = "DeleteDatabaseObjects";
            this.deleteDatabaseObjects.Text = "Delete database objects";
            this.deleteDatabaseObjects.Click += DeleteDatabaseObjects_Click;
            btnDeleteSubscription.Menu.Items.Add(this.deleteDatabaseObjects);

            this.deleteEntireSubscription = Utility.CreateDefaultMenuItem();
            this.deleteEntireSubscription.Name = "DeleteEntireSubscription";
            this.deleteEntireSubscription.Text = "Delete entire subscription";
            this.deleteEntireSubscription.Click += DeleteEntireSubscription_Click;
            btnDeleteSubscription.Menu.Items.Add(this.deleteEntireSubscription);
        }

        /// <summary>
        /// Unlinks the selected subscription in two steps, first through provisioningManager and
        /// then through GwamManager. It stops and logs at the first failure, and only when both
        /// steps succeed is the entry removed from the combo box. With no subscription selected,
        /// reading its key throws, and the exception message is logged.
        /// </summary>
        async void DeleteEntireSubscription_Click(object sender, EventArgs e)
        {
            try
            {
                var answ = MessageBox.Show(this, "This operation will unlink the selected subscription from you current instance\nbut the database will not be deleted\nAre you really sure?",
                                    "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (answ != DialogResult.OK)
                {
                    return;
                }
                var res = await provisioningManager.DeleteSubscription(SelectedSubscription.SubscriptionKey, "");
                if (!res.Result)
                {
                    LogManager.LogMessage("error deleting subscriptiondatabase entry " + res.Messages, workspaceFolder, LogMessageType.Error);
                    return;
                }
                res = await GwamManager.DeleteSubscription(workspaceFolder, instanceInfo, SelectedSubscription.SubscriptionKey);
                if (!res.Result)
                {
                    LogManager.LogMessage("error deleting gwam subscription" + res.Messages, workspaceFolder, LogMessageType.Error);
                    return;
                }
                LogManager.LogMessage("Subscription succesfully deleted", workspaceFolder, LogMessageType.Info);
                // The argument is read before the list changes, so the key is that of the entry
                // just deleted; rebinding the list can then move the selection to another entry.
                RemoveSubscriptionFromList(SelectedSubscription.SubscriptionKey);
                SetButtons();

            }
            catch (Exception exception)
            {
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
            }
        }
        /// <summary>
        /// Asks for confirmation, removes the database objects of the loaded subscription through
        /// mDMWrapper, and logs the returned messages as info or error according to the result
        /// flag. Exceptions are swallowed without a log entry.
        /// </summary>
        async void DeleteDatabaseObjects_Click(object sender, EventArgs e)
        {
            try
            {
                var answ = MessageBox.Show(this, "Are you really sure?",
                                    "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (answ != DialogResult.OK)
                {
                    return;
                }
                if (this.subscriptionDatabase == null)
                {
                    return;
                }

                // Every handler in this form calls CheckAndStartMDM before it uses mDMWrapper.
                CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);

                // The request is built from the loaded record, but the instance key comes from the
                // dialog's instance rather than from the record.
                var database = new DatabaseClass()
                {
                    InstanceKey = instanceInfo.InstanceKey,
                    SubscriptionKey = subscriptionDatabase.SubscriptionKey,
                    Name = subscriptionDatabase.Name,
                    Dbserver = subscriptionDatabase.Dbserver,
                    Dbname = subscriptionDatabase.Dbname,
                    Dbowner = subscriptionDatabase.Dbowner,
                    Dbpassword = subscriptionDatabase.Dbpassword,
                    Provider = subscriptionDatabase.Provider
                };

                var res = await mDMWrapper.DeleteSubscriptionObjects(database);
                LogManager.LogMessage(res.Messages, workspaceFolder, res.Result ? LogMessageType.Info : LogMessageType.Error);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Follows the same flow as DeleteDatabaseObjects_Click, but checks for a loaded record
        /// before asking and sends the database wrapped in a content request that carries the
        /// current account name.
        /// </summary>
        async void DeleteOnlyData_Click(object sender, EventArgs e)
        {
            if (this.subscriptionDatabase == null)
            {
                return;
            }
            try
            {
                var answ = MessageBox.Show(this, "Are you really sure?",
                                    "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (answ != DialogResult.OK)
                {
                    return;
                }

                CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);

                // AccountName is null when ConsoleCredentialsManager holds no credentials, and the
                // request is sent anyway.
                var databaseContent = new DeleteDatabaseContentClass()
                {
                    Database = new DatabaseClass()
                    {
                        InstanceKey = instanceInfo.InstanceKey,
                        SubscriptionKey = subscriptionDatabase.SubscriptionKey,
                        Name = subscriptionDatabase.Name,
                        Dbserver = subscriptionDatabase.Dbserver,
                        Dbname = subscriptionDatabase.Dbname,
                        Dbowner = subscriptionDatabase.Dbowner,
                        Dbpassword = subscriptionDatabase.Dbpassword,
                        Provider = subscriptionDatabase.Provider
                    },
                    AccountName = ConsoleCredentialsManager.Credentials?.AccountName
                };

                var res = await mDMWrapper.DeleteSubscriptionContent(databaseContent, this.workspaceFolder);
                LogManager.LogMessage(res.Messages, workspaceFolder, res.Result ? LogMessageType.Info : LogMessageType.Error);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the ImportData dialog modally on the loaded database, passing it this form's
        /// mDMWrapper and workspace folder; errors are ignored.
        /// </summary>
        private void btnImportData_Click(object sender, EventArgs e)
        {
            if (this.subscriptionDatabase == null)
            {
                return;
            }
            try
            {
                CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);

                var frm = new ImportData(mDMWrapper, subscriptionDatabase, this.workspaceFolder);
                frm.ShowDialog(this);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Upgrades the structure of the loaded database and shows the loading picture while the
        /// call runs; both the normal path and the exception path hide it again.
        /// </summary>
        private async void btnUpgradeDB_Click(object sender, EventArgs e)
        {
            if (this.subscriptionDatabase == null)
            {
                return;
            }
            try
            {
                this.SetLoading(true);

                CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);


                var res = await mDMWrapper.UpgradeStructure(this.subscriptionDatabase, this.workspaceFolder);
                if (res.Result)
                {
                    LogManager.LogMessage("Upgrade completed", this.workspaceFolder, LogMessageType.Info);
                }
                else
                {
                    LogManager.LogMessage(res.Message, this.workspaceFolder, LogMessageType.Error);
                }
                this.SetLoading(false);
            }
            catch (Exception exception)
            {
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
                this.SetLoading(false);
            }
        }

        /// <summary>
        /// Checks the loaded database's structure and logs the returned messages, at info level
        /// when the result flag is set and at error level otherwise.
        /// </summary>
        private async void btnCheckDatabase_Click(object sender, EventArgs e)
        {
            if (this.subscriptionDatabase == null)
            {
                return;
            }
            try
            {
                this.SetLoading(true);

                CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);

                var res = await mDMWrapper.CheckStructure(this.subscriptionDatabase, this.workspaceFolder);
                LogManager.LogMessage(res.Messages, workspaceFolder, res.Result ? LogMessageType.Info : LogMessageType.Error);
                this.SetLoading(false);
            }
            catch (Exception exception)
            {
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
                this.SetLoading(false);
            }
        }
        /// <summary>
        /// The loading picture stays visible while the ConfigureDatabase dialog is open. The list
        /// is reloaded whatever the dialog returns, so a subscription it created appears, and the
        /// reload selects the first entry again.
        /// </summary>
        private async void btnCreateSubscription_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetLoading(true);

                CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);

                var frm = new ConfigureDatabase(mDMWrapper, provisioningManager, this.instanceInfo, this.elteraApplication, this.workspaceFolder);
                frm.ShowDialog(this);

                await this.ReloadSubscriptions();
                SetButtons();
                this.SetLoading(false);
            }
            catch (Exception exception)
            {
                LogManager.LogMessage(exception.Message, workspaceFolder, LogMessageType.Error);
                this.SetLoading(false);
            }
        }
        /// <summary>
        /// Loads the database record of the newly selected subscription and shows its key, database
        /// name and server. The early return skips the fetch when the selection still points at the
        /// record already loaded, compared by exact key, as happens when a rebind reselects the
        /// same entry.
        /// </summary>
        private async void cmbSubscriptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (subscriptionDatabase != null)
            {
                if (subscriptionDatabase.SubscriptionKey == this.SelectedSubscription?.SubscriptionKey)
                {
                    return;
                }
            }
            try
            {
                // A failed fetch is ignored, so the labels keep their previous text.
                subscriptionDatabase = await provisioningManager.GetSubscriptionDatabase(this.SelectedSubscription?.SubscriptionKey);
                this.lblSubscriptionKey.Text = subscriptionDatabase.SubscriptionKey;
                this.lblDatabaseName.Text = subscriptionDatabase.Dbname;
                this.lblDatabaseServer.Text = subscriptionDatabase.Dbserver;
                SetButtons();
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Sets the dialog result to OK before closing, so the caller sees OK whether or not any
        /// action ran.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Failures of the fetch itself are already logged inside ReloadSubscriptions; SetButtons
        /// runs afterwards to match the buttons to the current record.
        /// </summary>
        private async void btnUpdateList_Click(object sender, EventArgs e)
        {
            try
            {
                await ReloadSubscriptions();
                SetButtons();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only shows or hides the loading picture; no control is disabled, so other actions can be
        /// started while one runs.
        /// </summary>
        private void SetLoading(bool loading)
        {
            this.loadingPicture.Visible = loading;
        }

        /// <summary>
        /// Follows the same flow as btnImportData_Click, but opens the ImportDataFromZip dialog.
        /// </summary>
        private void btnImportDataFromZip_Click(object sender, EventArgs e)
        {
            if (this.subscriptionDatabase == null)
            {
                return;
            }
            try
            {
                CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);

                var frm = new ImportDataFromZip(this.mDMWrapper, this.subscriptionDatabase, this.workspaceFolder);
                frm.ShowDialog(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exports the loaded database to a zip through mDMWrapper and logs the result. It does not
        /// check subscriptionDatabase itself; SetButtons keeps this button disabled while that
        /// field is null.
        /// </summary>
        private async void btnExportToZip_Click(object sender, EventArgs e)
        {
            CommonTasks.CheckAndStartMDM(this.preferences, this.workspaceFolder, elteraApplication);
            this.SetLoading(true);
            try
            {
                var res = await mDMWrapper.ExportToZip(this.subscriptionDatabase);
                LogManager.LogMessage(res.Messages, workspaceFolder, res.Result ? LogMessageType.Info : LogMessageType.Error);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block hides the loading picture whether the export succeeds, fails
                // or throws; exceptions are dropped without a log entry.
                this.SetLoading(false);
            }
        }
    }
}
