/*
 * Drives the credentials dialogs, the settings window and the IIS, statistics and token code
 * against Services, started before each test, with Ui running form code and finding controls by
 * name. Most results are read back from static state, such as
 * ConsoleCredentialsManager.Credentials and GenericSettings.SettingsManager, or from the saved
 * settings file, so each test resets what it uses and the credential tests start logged out.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GitElteraLibrary;
using GitElteraLibrary.Forms;
using GitElteraLibrary.Managers;
using MaterialSkin.Controls;
using Xunit;

namespace GitDevelopmentCreator.Tests
{
    public class ProvisioningTests
    {
        /// <summary>
        /// Clears the credentials held in memory and the saved provisioning user and password,
        /// which earlier tests may have set.
        /// </summary>
        public ProvisioningTests()
        {
            Services.Start();
            ConsoleCredentialsManager.Credentials = null;
            GenericSettings.SettingsManager.ProvisioningUser = string.Empty;
            GenericSettings.SettingsManager.DecryptedProvisioningPassword = string.Empty;
        }

        /// <summary>
        /// Read as raw text to check what the settings file holds in plain form.
        /// </summary>
        static string SettingsText => File.ReadAllText(Path.Combine(TestEnvironment.Root, ".config", "GitDevelopmentCreator", "settings.xml"));

        /// <summary>
        /// Fills the two fields and presses OK by control name; these names must match the dialog's
        /// controls.
        /// </summary>
        static void Login(ProvisioningCredentials dialog, string user, string password)
        {
            Ui.Find<MaterialSingleLineTextField>(dialog, "txtAccountName").Text = user;
            Ui.Find<MaterialSingleLineTextField>(dialog, "txtPassword").Text = password;
            Ui.Find<MaterialRaisedButton>(dialog, "btnOk").PerformClick();
        }

        [Fact]
        public void TheLoginDialogSavesAcceptedCredentialsAndTheyAreValidatedAtTheNextStart()
        {
            Ui.Run(async () =>
            {
                var parent = new Form();
                parent.Show();
                // Tag marks a dialog already answered, so the login runs only once even if the
                // handler sees the same dialog again.
                using (var answer = Ui.Answer<ProvisioningCredentials>(d => { if (d.Tag == null) { d.Tag = "answered"; Login(d, Services.User, Services.Password); } }))
                {
                    await ConsoleCredentialsManager.CheckCredentials(parent);
                    Assert.Single(answer.Seen);
                }
                Assert.True(ConsoleCredentialsManager.AreCredentialsValid);
                Assert.Equal(Services.User, SettingsManager.Load().ProvisioningUser);
                Assert.Equal(Services.Password, SettingsManager.Load().DecryptedProvisioningPassword);
                // Load gives the password back, yet the file text must not contain it in plain
                // form.
                Assert.DoesNotContain(Services.Password, SettingsText);

                // Only the copy in memory is cleared; the saved credentials must then be validated
                // without a dialog, which the empty Seen list proves, since the handler would
                // close any that opened.
                ConsoleCredentialsManager.Credentials = null;
                using (var answer = Ui.Answer<ProvisioningCredentials>(d => d.Close()))
                {
                    await ConsoleCredentialsManager.CheckCredentials(parent);
                    Assert.Empty(answer.Seen);
                }
                Assert.True(ConsoleCredentialsManager.AreCredentialsValid);
            });
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheServicesMessage()
        {
            Ui.Run(async () =>
            {
                var dialog = new ProvisioningCredentials();
                dialog.Show();
                Login(dialog, Services.User, "wrong");
                var message = Ui.Find<MaterialLabel>(dialog, "lblMessage");
                // The refusal appears asynchronously, so wait for the label to gain text.
                await Ui.Until(() => message.Text.Length > 0, "the refusal");

                Assert.Equal("Invalid user name or password", message.Text);
                // The dialog set no result, and neither valid credentials nor a user name were
                // stored.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.False(ConsoleCredentialsManager.AreCredentialsValid);
                Assert.True(string.IsNullOrEmpty(GenericSettings.SettingsManager.ProvisioningUser));
            });
        }

        [Fact]
        public void LogoutFromTheSettingsClearsTheCredentials()
        {
            Ui.Run(async () =>
            {
                // Logs in first, so logout has something to clear.
                Assert.True((await ConsoleCredentialsManager.ValidateUser(Services.User, Services.Password)).Valid);
                var window = new SettingsWindow(Services.Preferences(TestEnvironment.NewFolder("logout")), null, true);
                window.Show();

                Ui.Find<MaterialRaisedButton>(window, "btnLogout").PerformClick();

                Assert.Null(ConsoleCredentialsManager.Credentials);
                Assert.Equal(string.Empty, SettingsManager.Load().ProvisioningUser);
                // The user name must be gone from the saved file as well as from memory.
                Assert.DoesNotContain(Services.User, SettingsText);
            });
        }

        [Fact]
        public async Task TheGitTokenExpiryIsReadAndAnUnknownTokenGivesNoDate()
        {
            // Starts from MinValue, so the failing check can be seen to leave the date unset.
            CredentialsProxy.PatExpirationDate = DateTime.MinValue;
            CredentialsProxy.SetGithubPersonalAccessToken("ghp_unknown");
            Assert.False(await CredentialsProxy.CheckCredentials());
            Assert.Equal(DateTime.MinValue, CredentialsProxy.PatExpirationDate);

            CredentialsProxy.SetGithubPersonalAccessToken(Services.GitToken);
            Assert.True(await CredentialsProxy.CheckCredentials());
            Assert.Equal(new DateTime(2031, 5, 17, 23, 59, 20), CredentialsProxy.PatExpirationDate);
        }

        [Fact]
        public void TheGitCredentialsDialogOpensTheTokenPageInstallsGitAndPromptsAgain()
        {
            TestEnvironment.CreateRemote("internal-tools");
            Ui.Run(async () =>
            {
                CredentialsProxy.SetGithubPersonalAccessToken(Services.GitToken);
                await CredentialsProxy.CheckCredentials();
                // An empty folder captures the messages logged without a workspace, where these
                // actions write.
                using (var log = new LogCapture(""))
                {
                    var dialog = new ManageGitCredentials();
                    dialog.Show();
                    Assert.Equal(CredentialsProxy.PatExpirationDate.ToString(), Ui.Find<MaterialSingleLineTextField>(dialog, "txtPATExpirationDate").Text);

                    Ui.Find<MaterialRaisedButton>(dialog, "btnGoToPatManagement").PerformClick();
                    // The click is seen through the explorer.exe command it logs.
                    await Ui.Until(() => log.Text.Contains("explorer.exe https://github.com/settings/tokens"), "the token page: " + log.Text);
                    Assert.True(await GitManager.InstallGitScm());

                    Ui.Find<MaterialRaisedButton>(dialog, "btnReinsertCredentials").PerformClick();
                    // Reinserting runs git against the internal-tools remote made at the start,
                    // seen when a develop ref appears in the log; afterwards the stored token must
                    // be empty.
                    await Ui.Until(() => log.Text.Contains("refs/heads/develop"), "git asking for the credentials");
                    Assert.True(string.IsNullOrEmpty(CredentialsProxy.GetGithubPersonalAccessToken()));
                    // Errors are allowed only when they mention Token.
                    Assert.DoesNotContain(log.Messages, m => m.LogMessageType == LogMessageType.Error && !m.Output.Contains("Token"));
                }
            });
        }

        [Fact]
        public void WorkspaceSettingsAreSavedWithDefaultsForBadNumbers()
        {
            Ui.Run(() =>
            {
                var preferences = Services.Preferences(TestEnvironment.NewFolder("settings"));
                var window = new SettingsWindow(preferences, null, false);
                window.Show();
                // Neither value is a whole number, so closing must store the defaults 4200 and 4
                // while the other fields keep what was typed.
                Ui.Find<MaterialSingleLineTextField>(window, "txtServePort").Text = "abc";
                Ui.Find<MaterialSingleLineTextField>(window, "txtEveryHours").Text = "2h";
                Ui.Find<MaterialSingleLineTextField>(window, "txtMailRecipients").Text = "team@example.com";
                Ui.Find<MaterialCheckBox>(window, "chkActivateScheduling").Checked = true;
                Ui.Find<MaterialRaisedButton>(window, "btnClose").PerformClick();

                Assert.Equal(4200, preferences.AngularServerPort);
                Assert.Equal(4, preferences.SchedulingHours);
                Assert.Equal("team@example.com", preferences.MailRecipients);
                Assert.True(preferences.SchedulingActive);

                // A second window over the same preferences checks that valid numbers are stored
                // as typed.
                window = new SettingsWindow(preferences, null, false);
                window.Show();
                Ui.Find<MaterialSingleLineTextField>(window, "txtServePort").Text = "4300";
                Ui.Find<MaterialSingleLineTextField>(window, "txtEveryHours").Text = "6";
                Ui.Find<MaterialRaisedButton>(window, "btnClose").PerformClick();
                Assert.Equal(4300, preferences.AngularServerPort);
                Assert.Equal(6, preferences.SchedulingHours);
                // Ui.Run expects a task, so the synchronous body returns a completed one.
                return Task.CompletedTask;
            });
        }

        [Fact]
        public async Task IisVirtualFoldersAreCreatedOnceForTheWorkspace()
        {
            string workspace = TestEnvironment.NewFolder("iis");

            // Run twice: the stub's PathElementCollection.Add throws on a duplicate path, so the
            // second true result and the count of three below show that the second run adds
            // nothing.
            Assert.True(await IisManager.CreateIISVirtualFolders(workspace, false));
            Assert.True(await IisManager.CreateIISVirtualFolders(workspace, false));

            // A new ServerManager reads the file CommitChanges saved, so this checks what was
            // written; the application is named after the workspace folder.
            var application = new Microsoft.Web.Administration.ServerManager().Sites["Default Web Site"].Applications["/" + Path.GetFileName(workspace)];
            Assert.Equal(Path.Combine(workspace, "Standard\\TaskBuilder"), application.VirtualDirectories["/TaskBuilder"].PhysicalPath);
            Assert.NotNull(application.VirtualDirectories["/Apps"]);
            // Three directories in all, TaskBuilder and Apps among them and no /client.
            Assert.Null(application.VirtualDirectories["/client"]);
            Assert.Equal(3, application.VirtualDirectories.Count);
        }

        [Fact]
        public void RegisteringTheInstanceWritesItsKeyAndTheSubscriptionsOpenFromTheSettings()
        {
            Ui.Run(async () =>
            {
                Assert.True((await ConsoleCredentialsManager.ValidateUser(Services.User, Services.Password)).Valid);
                string workspace = TestEnvironment.NewFolder("register");
                var window = new SettingsWindow(Services.Preferences(workspace), null, true);
                window.Show();
                var register = Ui.Find<MaterialRaisedButton>(window, "btnRegisterInstance");
                // The register button shows only while no instance is registered; after the click
                // the shown key must match what InstanceInfoManager stored for the workspace.
                Assert.True(register.Visible);

                register.PerformClick();
                var key = Ui.Find<MaterialSingleLineTextField>(window, "txtCurrentInstance");
                await Ui.Until(() => !string.IsNullOrEmpty(key.Text), "the instance key");

                Assert.Equal(key.Text, InstanceInfoManager.GetInstanceInfos(workspace).InstanceKey);
                Assert.False(register.Visible);
                // The handler closes the subscriptions dialog at once; Seen shows that the button
                // opened exactly one.
                using (var answer = Ui.Answer<ManageSubscriptions>(d => d.Close()))
                {
                    Ui.Find<MaterialRaisedButton>(window, "btnManageSubscriptions").PerformClick();
                    Assert.Single(answer.Seen);
                }
            });
        }

        [Fact]
        public async Task StartStatisticsReachTheServerOnlyWhenOneIsSet()
        {
            string workspace = TestEnvironment.NewFolder("stats");
            // The workspace joins the global preferences and, like StatsServer, is reset in
            // finally so later tests don't see it.
            GenericSettings.SettingsManager.WorkspacePreferences.Add(new SingleWorkspacePreferences(workspace));
            try
            {
                // With StatsServer empty nothing may reach the server, so the count of received
                // items must stay the same.
                int before = Services.Get("stats/").Children().Count();
                await StatisticsManager.CollectAndSendStartStatistics(ElteraApplication.Development);
                Assert.Equal(before, Services.Get("stats/").Children().Count());

                ConfigManager.ConfigInstance.StatsServer = Services.BaseUrl + "stats/";
                await StatisticsManager.CollectAndSendStartStatistics(ElteraApplication.Development);
                // The latest item must be a start report carrying this program's Guid and the
                // added workspace.
                var received = Services.Get("stats/").Last;
                Assert.Equal("start", (string)received["kind"]);
                Assert.Equal(GenericSettings.SettingsManager.Guid.ToString(), (string)received["body"]["Guid"]);
                Assert.Contains(received["body"]["Workspaces"], w => (string)w["Name"] == workspace);
            }
            finally
            {
                ConfigManager.ConfigInstance.StatsServer = string.Empty;
                GenericSettings.SettingsManager.WorkspacePreferences.RemoveAll(p => p.WorkspaceFolder == workspace);
            }
        }
    }
}
