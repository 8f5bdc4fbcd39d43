/*
 * Runs GitManager against a remote repository that TestEnvironment sets up, and ProcessUtility
 * against git.exe, judging results by return values, files in the workspace and LogCapture. xUnit
 * builds a new class instance for every test, so each constructor prepares the environment again,
 * and each test works in its own new workspace folder, with clones landing in its Standard
 * subfolder under the repository name.
 */
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GitElteraLibrary;
using GitElteraLibrary.Managers;
using Xunit;

namespace GitDevelopmentCreator.Tests
{
    public class GitManagerTests
    {
        /// <summary>
        /// Asks for a TaskBuilder remote with the two branches named here; the tests also expect a
        /// develop branch on it, as the remote branch check and the develop clones show.
        /// </summary>
        public GitManagerTests()
        {
            TestEnvironment.Init();
            TestEnvironment.CreateRemote("TaskBuilder", "feature/login", "master");
        }

        /// <summary>
        /// Sets Branch on the object Clone returns; tests pass null where a call needs the
        /// repository but no branch, as with GetCurrentBranch and GetRemoteBranches.
        /// </summary>
        static Repo TaskBuilder(string branch)
        {
            var repo = (Repo)Repos.FindSpecificRepoByUrl("https://github.com/Alrorel/TaskBuilder.git").Clone();
            repo.Branch = branch;
            return repo;
        }

        static (GitManager, string) NewWorkspace()
        {
            string workspace = TestEnvironment.NewFolder("git");
            Directory.CreateDirectory(Path.Combine(workspace, "Standard"));
            return (new GitManager(workspace, ElteraApplication.Development), workspace);
        }

        static async Task<(GitManager, string)> ClonedWorkspace(string branch)
        {
            var (gitManager, workspace) = NewWorkspace();
            Assert.True(await gitManager.CloneAndInitRepo(TaskBuilder(branch)));
            return (gitManager, workspace);
        }

        [Fact]
        public async Task CloneWithABranchLeavesTheRepositoryOnItAndListsIt()
        {
            var (gitManager, workspace) = NewWorkspace();
            Assert.True(await gitManager.CloneRepo(TaskBuilder("feature/login")));

            Assert.Equal("feature/login", gitManager.GetCurrentBranch(TaskBuilder(null)));
            var repos = gitManager.GetWorkspaceRepos();
            Assert.Single(repos);
            Assert.Equal("feature/login", repos[0].Branch);
            Assert.True(File.Exists(Path.Combine(workspace, "Standard", "TaskBuilder", "README.md")));
            Assert.Contains("develop", await gitManager.GetRemoteBranches(TaskBuilder(null)));
            Assert.Contains("feature/login", await gitManager.GetRemoteBranches(TaskBuilder(null)));
        }

        [Fact]
        public async Task PullBringsNewCommitsAndCheckoutSwitchesBranch()
        {
            var (gitManager, workspace) = await ClonedWorkspace("develop");
            TestEnvironment.PushCommit("TaskBuilder", "develop", "pulled.txt");

            Assert.True(await gitManager.Pull(TaskBuilder("develop")));
            Assert.True(File.Exists(Path.Combine(workspace, "Standard", "TaskBuilder", "pulled.txt")));
            // A finished git process must no longer be listed for this workspace in
            // ProcessUtility.ActiveProcesses.
            Assert.DoesNotContain(workspace, ProcessUtility.ActiveProcesses.Values);

            Assert.True(await gitManager.CheckoutBranch(TaskBuilder("develop"), "feature/login"));
            // The branch is given in upper case, so the check must ignore case.
            Assert.True(gitManager.IsRepoOnDesiredBranch(TaskBuilder(null), "FEATURE/LOGIN"));
            // An unknown branch gives false rather than an exception.
            Assert.False(await gitManager.CheckoutBranch(TaskBuilder("develop"), "no-such-branch"));
        }

        [Fact]
        public async Task StatusAndDiscardChangesRunInTheRepository()
        {
            var (gitManager, workspace) = await ClonedWorkspace("develop");
            string readme = Path.Combine(workspace, "Standard", "TaskBuilder", "README.md");
            File.WriteAllText(readme, "changed");

            // Only messages logged for this workspace folder are captured, so output from other
            // tests' folders cannot satisfy the wait.
            using (var log = new LogCapture(workspace))
            {
                Assert.True(await gitManager.Status(TaskBuilder("develop")));
                Assert.True(log.WaitFor("modified:"));
            }
            Assert.True(await gitManager.DiscardChanges(TaskBuilder("develop")));
            // Discarding restores the README from the remote, whose content is the repository
            // name; Trim drops a trailing line break.
            Assert.Equal("TaskBuilder", File.ReadAllText(readme).Trim());
        }

        [Fact]
        public async Task ACloneOfAnUnknownRepositoryFails()
        {
            var (gitManager, _) = NewWorkspace();
            var repo = TaskBuilder("develop");
            // Keeps the TaskBuilder entry but points it at a URL the remote setup never created,
            // so the clone must report failure.
            repo.Url = "https://github.com/Alrorel/missing.git";

            Assert.False(await gitManager.CloneAndInitRepo(repo));
        }
    }

    public class ProcessOutputTests
    {
        public ProcessOutputTests()
        {
            TestEnvironment.Init();
        }

        [Fact]
        public async Task ProcessOutputReachesTheLogOfItsWorkspace()
        {
            string workspace = TestEnvironment.NewFolder("process");
            using (var log = new LogCapture(workspace))
            using (var other = new LogCapture("another-workspace"))
            {
                // A successful git command gives true and a failing one false; the second capture,
                // for another folder, must stay empty, so output reaches only the workspace the
                // process was started for.
                Assert.True(await new ProcessUtility(workspace).ProcessRequestAsync(new ProcessStartInfo("git.exe", "--version")));
                Assert.True(log.WaitFor("git version"));
                Assert.False(await new ProcessUtility(workspace).ProcessRequestAsync(new ProcessStartInfo("git.exe", "no-such-command")));
                Assert.Empty(other.Messages);
            }
        }

        [Fact]
        public void StartingTheDatabaseServiceIsLoggedInItsWorkspace()
        {
            string workspace = TestEnvironment.NewFolder("mdm");
            using (var log = new LogCapture(workspace))
            {
                // With the database service not running, the check must report that as an Info
                // message in the given workspace's log.
                CommonTasks.CheckAndStartMDM(new SingleWorkspacePreferences(workspace), workspace, ElteraApplication.Development);
                Assert.Contains(log.Messages, m => m.Output.Contains("MicroDatabaseManagement not running") && m.LogMessageType == LogMessageType.Info);
            }
        }
    }
}
