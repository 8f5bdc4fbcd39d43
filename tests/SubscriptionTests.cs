/*
 * End-to-end tests of the ManageSubscriptions dialog, run against the services process that
 * Services.Start launches. Each test logs in, registers an instance for its own new workspace
 * folder, and creates subscriptions through MDMWrapper and ProvisioningManager. It then drives the
 * dialog's buttons and modal child forms with the Ui helpers inside Ui.Run. Results are checked on
 * labels, combo boxes, saved settings, or log text gathered by LogCapture. Answer callbacks on
 * child forms can fire many times, so they use the form's Tag as a step marker to act only once
 * per step.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using GitElteraLibrary;
using GitElteraLibrary.Forms;
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using Xunit;

namespace GitDevelopmentCreator.Tests
{
    public class SubscriptionTests
    {
        readonly string workspace;
        readonly SingleWorkspacePreferences preferences;
        /// <summary>
        /// Set lazily by LoginAndRegister and kept for the rest of the test, so every subscription
        /// a test creates belongs to the same instance.
        /// </summary>
        InstanceInfo instanceInfo;

        public SubscriptionTests()
        {
            // Must come before the preferences, which read Services.BaseUrl.
            Services.Start();
            workspace = TestEnvironment.NewFolder("subscriptions");
            preferences = Services.Preferences(workspace);
        }

        async Task LoginAndRegister()
        {
            // The login has to succeed before InitializeInstance can register the workspace.
            Assert.True((await ConsoleCredentialsManager.ValidateUser(Services.User, Services.Password)).Valid);
            instanceInfo = await GwamManager.InitializeInstance(workspace);
        }

        /// <summary>A subscription made the way ConfigureDatabase makes one.</summary>
        async Task<SubscriptionDatabase> CreateSubscription(string name)
        {
            // Only the first call in a test logs in; later calls reuse the instance key.
            if (instanceInfo == null)
                await LoginAndRegister();
            // The admin credentials match the database administrator seeded by Services, with
            // provider "1" on localhost.
            var database = await new MDMWrapper(preferences, instanceInfo).ConfigureNewSubscription(instanceInfo.InstanceKey, new ConfigureNewSubscriptionClass
            {
                AdminCredentials = new AdminCredentialsClass { Provider = "1", Server = "localhost", Login = Services.DbLogin, Password = Services.DbPassword },
                Database = new DatabaseClass { InstanceKey = instanceInfo.InstanceKey, Dbserver = "localhost", Dbname = name, Provider = "1" },
                Description = name + " description"
            }, workspace, ElteraApplication.Development);
            // Registering the new database must report success before its key is used by the
            // dialog.
            Assert.True((await new ProvisioningManager(instanceInfo, workspace).InsertSubscriptionDataBase(database)).Result);
            return database;
        }

        async Task<ManageSubscriptions> OpenDialog(string expectedKey)
        {
            // Needs instanceInfo, so OpenDialog is only called after CreateSubscription.
            var dialog = new ManageSubscriptions(ElteraApplication.Development, preferences, instanceInfo);
            dialog.Show();
            var key = Ui.Find<MaterialLabel>(dialog, "lblSubscriptionKey");
            // The key label shows the expected key only once the dialog's asynchronous load has
            // finished, so later lookups see loaded data.
            await Ui.Until(() => key.Text == expectedKey, "the subscription details");
            return dialog;
        }

        static void Click(Control parent, string name)
        {
            // Selects the control and then clicks it through IButtonControl; a control that does
            // not implement that interface makes the cast throw.
            Ui.Find<Control>(parent, name).Select();
            ((IButtonControl)Ui.Find<Control>(parent, name)).PerformClick();
        }

        [Fact]
        public void SubscriptionsAreListedWithTheDetailsOfTheSelectedOne()
        {
            Ui.Run(async () =>
            {
                var first = await CreateSubscription("listed_a");
                var dialog = await OpenDialog(first.SubscriptionKey);
                // Created after the dialog has loaded, so it shows up only after btnUpdateList
                // refreshes the list.
                var second = await CreateSubscription("listed_b");

                Click(dialog, "btnUpdateList");
                var list = Ui.Find<ComboBox>(dialog, "cmbSubscriptions");
                await Ui.Until(() => list.Items.Count == 2, "the refreshed list");
                // Index 1 is expected to be the second subscription, relying on the list keeping
                // creation order.
                list.SelectedIndex = 1;
                await Ui.Until(() => Ui.Find<MaterialLabel>(dialog, "lblSubscriptionKey").Text == second.SubscriptionKey, "the second subscription");
                Assert.Equal("listed_b", Ui.Find<MaterialLabel>(dialog, "lblDatabaseName").Text);
                Assert.Equal("localhost", Ui.Find<MaterialLabel>(dialog, "lblDatabaseServer").Text);
                Assert.Equal("listed_b description", ((SubscriptionInfo)list.SelectedItem).Description);
            });
        }

        [Fact]
        public void TheSubscriptionsClosedDuringTheirFirstLoadNoLongerTakeTheLog()
        {
            // The configuration is static and shared, so the URL is saved here and restored in
            // finally for the tests that follow.
            string provisioning = ConfigManager.ConfigInstance.ProvisioningApiUrl;
            // Port 0 gives a free loopback port; the listener accepts connections but never
            // answers, so the dialog's request hangs.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Ui.Run(async () =>
            {
                await LoginAndRegister();
                ConfigManager.ConfigInstance.ProvisioningApiUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
                try
                {
                    var dialog = new ManageSubscriptions(ElteraApplication.Development, preferences, instanceInfo);
                    dialog.Show();
                    // The list is still being fetched when the dialog closes; the fetch then fails.
                    using (await listener.AcceptTcpClientAsync())
                        dialog.Close();
                    // No assertion follows: the test fails only if something throws during this
                    // delay or the log call after it.
                    await Task.Delay(500);
                    LogManager.LogMessage("after closing", workspace);
                }
                finally
                {
                    listener.Stop();
                    ConfigManager.ConfigInstance.ProvisioningApiUrl = provisioning;
                }
            });
        }

        [Fact]
        public void ASubscriptionIsCreatedAfterAConnectionTest()
        {
            Ui.Run(async () =>
            {
                await LoginAndRegister();
                var dialog = new ManageSubscriptions(ElteraApplication.Development, preferences, instanceInfo);
                dialog.Show();
                // Holds the message shown after the refused connection test, checked once the
                // dialog has closed.
                var refused = "";
                // The callback steps through Tag values null, "refused", "accepted" and "created";
                // each later step waits until lblMessage shows the result of the previous test.
                using (Ui.Answer<ConfigureDatabase>(d =>
                {
                    var message = Ui.Find<MaterialLabel>(d, "lblMessage");
                    if (d.Tag == null)
                    {
                        Ui.Find<MaterialSingleLineTextField>(d, "txtServer").Text = "localhost";
                        Ui.Find<MaterialSingleLineTextField>(d, "txtLogin").Text = Services.DbLogin;
                        // A wrong password makes the first connection test fail on purpose.
                        Ui.Find<MaterialSingleLineTextField>(d, "txtPassword").Text = "wrong";
                        Ui.Find<MaterialSingleLineTextField>(d, "txtDatabaseName").Text = "created_db";
                        Ui.Find<MaterialSingleLineTextField>(d, "txtDescription").Text = "Created here";
                        d.Tag = "refused";
                        Click(d, "btnTestConnection");
                    }
                    else if ((string)d.Tag == "refused" && message.Text.Length > 0)
                    {
                        // A non-empty message here is the failure text of the first test; the
                        // correct seeded password is then entered and tested again.
                        refused = message.Text;
                        Ui.Find<MaterialSingleLineTextField>(d, "txtPassword").Text = Services.DbPassword;
                        d.Tag = "accepted";
                        Click(d, "btnTestConnection");
                    }
                    else if ((string)d.Tag == "accepted" && message.Text.Contains("succeeded"))
                    {
                        // The subscription is created only after a connection test reported
                        // success.
                        d.Tag = "created";
                        Click(d, "btnCreate");
                    }
                }))
                {
                    // The Answer registration ends once this click returns.
                    Click(dialog, "btnCreateSubscription");
                }
                Assert.StartsWith("Login failed", refused);
                var list = Ui.Find<ComboBox>(dialog, "cmbSubscriptions");
                // The workspace is new, so exactly one subscription is expected, the one just
                // created.
                await Ui.Until(() => list.Items.Count == 1 && Ui.Find<MaterialLabel>(dialog, "lblDatabaseName").Text == "created_db", "the new subscription");
                Assert.Equal("Created here", ((SubscriptionInfo)list.SelectedItem).Description);
            });
        }

        [Fact]
        public void TheStructureIsCheckedAndUpgraded()
        {
            Ui.Run(async () =>
            {
                var database = await CreateSubscription("structure_db");
                var dialog = await OpenDialog(database.SubscriptionKey);
                using (var log = new LogCapture(workspace))
                {
                    Click(dialog, "btnCheckDatabase");
                    // A freshly created database is reported as differing, with Currencies missing
                    // and an error-level entry in the log.
                    await Ui.Until(() => log.Text.Contains("Structure differs"), "the check");
                    Assert.Contains("Table Currencies missing", log.Text);
                    Assert.Contains(log.Messages, m => m.LogMessageType == LogMessageType.Error);

                    // After the upgrade, a second check must report the structure as up to date.
                    Click(dialog, "btnUpgradeDB");
                    await Ui.Until(() => log.Text.Contains("Upgrade completed"), "the upgrade");
                    Click(dialog, "btnCheckDatabase");
                    await Ui.Until(() => log.Text.Contains("Structure is up to date"), "the second check");
                }
            });
        }

        [Fact]
        public void ActivatedModulesAreSavedAsATokenAndShownOnReopening()
        {
            string fragments = Path.Combine(workspace, "Standard", "Applications", "ERP", "Fragments");
            Directory.CreateDirectory(fragments);
            File.WriteAllText(Path.Combine(workspace, "Standard", "Applications", "ERP", "Application.config"), "<Application />");
            // Server is a base-mode fragment, Sales is allowed only for DE, and Auditing has no
            // country rule.
            File.WriteAllText(Path.Combine(fragments, "Server.xml"), "<Applications mode=\"base\"><Application name=\"ERP\"><Module name=\"Server\"/></Application></Applications>");
            File.WriteAllText(Path.Combine(fragments, "Sales.xml"), "<Applications calType=\"WMRC\"><Application name=\"ERP\"><Module name=\"Sales\"><Allow iso=\"DE\"/></Module></Application></Applications>");
            File.WriteAllText(Path.Combine(fragments, "Auditing.xml"), "<Applications calType=\"WMRC\"><Application name=\"ERP\"><Module name=\"Auditing\"/></Application></Applications>");
            Ui.Run(async () =>
            {
                var database = await CreateSubscription("modules_db");
                var dialog = await OpenDialog(database.SubscriptionKey);
                using (Ui.Answer<SelectModules>(d =>
                {
                    // The callback can fire repeatedly; the Tag guard makes the selection and
                    // Validate happen once.
                    if (d.Tag != null)
                        return;
                    d.Tag = "answered";
                    // The module list is the first control on the first tab page.
                    var items = ((ListView)Ui.Find<TabControl>(d, "TabCntr").TabPages[0].Controls[0]).Items.Cast<ListViewItem>();
                    items.Single(i => i.Text == "Sales").Checked = true;
                    items.Single(i => i.Text == "Auditing").Checked = true;
                    Ui.Find<MaterialCheckBox>(d, "CkbAudt").Checked = true;
                    Ui.Find<ComboBox>(d, "ComboBoxCountry").SelectedValue = "DE";
                    Click(d, "btnValidate");
                }))
                {
                    Click(dialog, "btnActivatedModule");
                }
                // Validating saves an activation with country DE for this subscription in the
                // settings.
                Assert.Contains(GenericSettings.SettingsManager.MyActivations, a => a.SubscriptionKey == database.SubscriptionKey && a.Country == "DE");

                string[] checkedItems = null;
                bool auditing = false;
                string country = null;
                int ticks = 0;
                using (Ui.Answer<SelectModules>(d =>
                {
                    var items = ((ListView)Ui.Find<TabControl>(d, "TabCntr").TabPages[0].Controls[0]).Items.Cast<ListViewItem>();
                    // The first tick only marks the form, so reading starts on a later tick.
                    if (d.Tag == null)
                    {
                        d.Tag = "waiting";
                        return;
                    }
                    checkedItems = items.Where(i => i.Checked).Select(i => i.Text).OrderBy(t => t).ToArray();
                    auditing = Ui.Find<MaterialCheckBox>(d, "CkbAudt").Checked;
                    country = (string)Ui.Find<ComboBox>(d, "ComboBoxCountry").SelectedValue;
                    // Cancels once the saved country is shown, or after 100 further ticks so the
                    // test cannot wait forever on the modal form.
                    if (country == "DE" || ++ticks > 100)
                        Click(d, "btnCancel");
                }))
                {
                    Click(dialog, "btnActivatedModule");
                }
                // Server is expected checked although the test never selected it.
                Assert.Equal(new[] { "Auditing", "Sales", "Server" }, checkedItems);
                Assert.True(auditing);
                Assert.Equal("DE", country);
            });
        }

        [Fact]
        public void DefaultOrSampleDataIsImportedWithAListedConfiguration()
        {
            Ui.Run(async () =>
            {
                var database = await CreateSubscription("import_db");
                var dialog = await OpenDialog(database.SubscriptionKey);
                using (var log = new LogCapture(workspace))
                using (Ui.Answer<ImportData>(d =>
                {
                    var type = Ui.Find<ComboBox>(d, "cmbDataType");
                    var configurations = Ui.Find<ComboBox>(d, "cmbConfiguration");
                    // First switches the data type to Sample, then waits until the configuration
                    // list offers "Demo" before importing once.
                    if ((ImportDataEnum)type.SelectedItem != ImportDataEnum.Sample)
                        type.SelectedItem = ImportDataEnum.Sample;
                    else if (configurations.Items.Contains("Demo") && d.Tag == null)
                    {
                        d.Tag = "imported";
                        Click(d, "btnImport");
                    }
                }))
                {
                    Click(dialog, "btnImportData");
                    // Checked while the answer and the log capture are still active, after the
                    // click has returned.
                    Assert.Contains("Imported Companies: 3, Items: 3", log.Text);
                }
            });
        }

        [Fact]
        public void DataExportedToAZipIsImportedBackAfterDeletingIt()
        {
            Ui.Run(async () =>
            {
                var database = await CreateSubscription("zip_db");
                var dialog = await OpenDialog(database.SubscriptionKey);
                // Imports default data directly so the export has rows to write.
                await new MDMWrapper(preferences, instanceInfo).ImportData(ImportDataEnum.Default, database, "IT", "Full", false, false);
                using (var log = new LogCapture(workspace))
                using (Ui.AnswerMessageBoxes())
                {
                    Click(dialog, "btnExportToZip");
                    await Ui.Until(() => log.Text.Contains("Data exported to "), "the export");
                    // Takes the zip path from the log line, e.g. "Data exported to /x/a.zip"
                    // yields "/x/a.zip".
                    string zip = Regex.Match(log.Text, "Data exported to (.*\\.zip)").Groups[1].Value;
                    Assert.True(File.Exists(zip));

                    // AnswerMessageBoxes answers the confirmation prompts that the delete menu
                    // items raise.
                    Ui.MenuItem(dialog, "btnDeleteSubscription", "DeleteDataOnly").PerformClick();
                    // The re-import later counts 3 companies, 3 countries and no items, six rows
                    // in all, matching this count.
                    await Ui.Until(() => log.Text.Contains("6 rows deleted"), "the deletion: " + log.Text);

                    using (Ui.Answer<ImportDataFromZip>(d =>
                    {
                        if (d.Tag != null)
                            return;
                        d.Tag = "imported";
                        Ui.Find<MaterialSingleLineTextField>(d, "txtFilename").Text = zip;
                        Click(d, "btnImport");
                    }))
                    {
                        Click(dialog, "btnImportDataFromZip");
                    }
                    Assert.Contains("Imported Companies: 3, Countries: 3, Items: 0", log.Text);
                }
            });
        }

        [Fact]
        public void DeletingObjectsLeavesTheStructureToBeCreatedAgain()
        {
            Ui.Run(async () =>
            {
                var database = await CreateSubscription("objects_db");
                var dialog = await OpenDialog(database.SubscriptionKey);
                using (var log = new LogCapture(workspace))
                using (Ui.AnswerMessageBoxes())
                {
                    // Drops the database objects but keeps the subscription, so a following check
                    // reports Companies missing.
                    Ui.MenuItem(dialog, "btnDeleteSubscription", "DeleteDatabaseObjects").PerformClick();
                    await Ui.Until(() => log.Text.Contains("3 tables dropped"), "the drop: " + log.Text);
                    Click(dialog, "btnCheckDatabase");
                    await Ui.Until(() => log.Text.Contains("Table Companies missing"), "the check");
                }
            });
        }

        [Fact]
        public void DeletingTheWholeSubscriptionRemovesItFromTheList()
        {
            Ui.Run(async () =>
            {
                var database = await CreateSubscription("deleted_db");
                var dialog = await OpenDialog(database.SubscriptionKey);
                using (var log = new LogCapture(workspace))
                using (Ui.AnswerMessageBoxes())
                {
                    Ui.MenuItem(dialog, "btnDeleteSubscription", "DeleteEntireSubscription").PerformClick();
                    // The expected text must match the logged message exactly, spelling included.
                    await Ui.Until(() => log.Text.Contains("Subscription succesfully deleted"), "the deletion: " + log.Text);
                }
                // The dialog list and the provisioning service must both show no subscriptions
                // afterwards.
                Assert.Equal(0, Ui.Find<ComboBox>(dialog, "cmbSubscriptions").Items.Count);
                Assert.Empty(await new ProvisioningManager(instanceInfo, workspace).GetSubscriptionsForInstance());
            });
        }
    }
}
