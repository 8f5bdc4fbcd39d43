/*
 * Tests for the settings file round trip, the instance key file and filtering of the repository
 * catalog. The constructor calls TestEnvironment.Init before each test, since xUnit creates a new
 * instance per test.
 */
using System.IO;
using GitElteraLibrary;
using GitElteraLibrary.Managers;
using Xunit;

namespace GitDevelopmentCreator.Tests
{
    public class SettingsTests
    {
        public SettingsTests()
        {
            TestEnvironment.Init();
        }

        [Fact]
        public void SettingsAreSavedAndLoadedWithThePasswordEncrypted()
        {
            // Load, change, Save and a second Load must give back every edited value, including
            // nested workspace preferences and activations.
            var settings = SettingsManager.Load();
            settings.ProvisioningUser = "dev@example.com";
            settings.DecryptedProvisioningPassword = "s3cret-Pa55";
            settings.LastThemeName = "Light";
            settings.WorkspacePreferences.Add(new SingleWorkspacePreferences("/work/ws1") { AngularServerPort = 4300 });
            settings.MyActivations.Add(new Activations("SUB", new System.Collections.Generic.List<string> { "Sales" }, "IT"));
            settings.Save();

            var loaded = SettingsManager.Load();

            // The Guid is persisted too, so the reloaded settings count as the same ones.
            Assert.Equal(settings.Guid, loaded.Guid);
            Assert.Equal("dev@example.com", loaded.ProvisioningUser);
            Assert.Equal("s3cret-Pa55", loaded.DecryptedProvisioningPassword);
            Assert.Equal("Light", loaded.LastThemeName);
            Assert.Equal(4300, loaded.WorkspacePreferences.Find(p => p.WorkspaceFolder == "/work/ws1").AngularServerPort);
            Assert.Equal("Sales", loaded.MyActivations.Find(a => a.SubscriptionKey == "SUB").Modules[0]);
            string file = Path.Combine(TestEnvironment.Root, ".config", "GitDevelopmentCreator", "settings.xml");
            // Only DecryptedProvisioningPassword yields the plain password; the XML on disk must
            // not contain it.
            Assert.DoesNotContain("s3cret-Pa55", File.ReadAllText(file));
        }

        [Fact]
        public void TheInstanceKeyFileIsWrittenAndReadBack()
        {
            string workspace = TestEnvironment.NewFolder("instance");
            // Before any key file exists, GetInstanceInfos returns null rather than an empty
            // object.
            Assert.Null(InstanceInfoManager.GetInstanceInfos(workspace));

            // The second call overwrites the first, so only "def-456" and "other" are read back.
            InstanceInfoManager.CreateInstanceKeyConfig(workspace, "abc-123", "secure");
            InstanceInfoManager.CreateInstanceKeyConfig(workspace, "def-456", "other");

            InstanceInfo info = InstanceInfoManager.GetInstanceInfos(workspace);
            // The key comes back upper-cased ("def-456" becomes "DEF-456"), while the security
            // value is kept as written.
            Assert.Equal("DEF-456", info.InstanceKey);
            Assert.Equal("other", info.SecurityValue);
        }

        [Fact]
        public void ReposAreFilteredByCloudOrDesktop()
        {
            // true selects cloud repos, false desktop repos, and null all of them.
            var cloud = Repos.GetAllAvailableRepos(true);
            var desktop = Repos.GetAllAvailableRepos(false);

            Assert.Contains(cloud, r => r.Name == ConstStrings.TbwClient);
            Assert.DoesNotContain(cloud, r => r.RepoType == ConstStrings.Desktop);
            Assert.DoesNotContain(desktop, r => r.RepoType == ConstStrings.Cloud);
            Assert.Contains(desktop, r => r.Name == ConstStrings.TaskBuilder && r.Mandatory);
            Assert.Contains(cloud, r => r.Name == ConstStrings.TaskBuilder);
            Assert.Contains(cloud, r => r.WorkingDir == "Applications");
            // Repos with no RepoType appear in both filtered lists, so they are subtracted once;
            // e.g. cloud 5 with 2 untyped plus desktop 4 gives 5 + 4 - 2 = 7 in all.
            Assert.Equal(Repos.GetAllAvailableRepos(null).Count, cloud.Count + desktop.Count - cloud.FindAll(r => string.IsNullOrEmpty(r.RepoType)).Count);
        }
    }
}
