/*
 * Runs git commands as external processes through ProcessUtility, against repositories laid out
 * under a workspace folder, and reads HEAD and config files inside .git directly for branch and
 * remote URL. A repo's folder is basePath + WorkingDir + FolderName, where basePath adds a
 * Standard subfolder for every application except Provisioning. Batch methods start one task per
 * repo at once through ExecuteMultipleTask and report true only when every repo succeeded. Most
 * single-repo methods catch exceptions, log them against the workspace folder and return false.
 * GetWorkspaceRepos scans workspace subfolders for .git directories and keeps those whose remote
 * URL matches a known repo.
 */
using Microsoft.Web.Administration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace GitElteraLibrary.Managers
{
    public class GitManager
    {
        /// <summary>
        /// Fixed at construction; it decides basePath and which folders GetAllGitFoldersOnWorkspace
        /// scans.
        /// </summary>
        readonly ElteraApplication elteraApplication;
        public ElteraApplication ElteraApplication => elteraApplication;
        string workspaceFolder = string.Empty;
        string basePath = string.Empty;
     
        public GitManager(string workspaceFolder, ElteraApplication elteraApplication)
        {
            this.workspaceFolder = workspaceFolder;
            this.elteraApplication = elteraApplication;
            // With workspace C:\ws, Development gives basePath C:\ws\Standard while Provisioning
            // gives C:\ws.
            this.basePath = elteraApplication != ElteraApplication.Provisioning ? Path.Combine(workspaceFolder, "Standard"): workspaceFolder;
        }

        /// <summary>
        /// Wraps the value in double quotes and backslash-escapes embedded quotes, so my "x"
        /// becomes "my \"x\""; null becomes "".
        /// </summary>
        static string Quote(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Opens GitHub's token settings page by passing its address to explorer.exe.
        /// </summary>
        public static async Task<bool> GoToGitHubPatManagement()
        {
            ProcessUtility process = new ProcessUtility("");
            ProcessStartInfo piExplorer = new ProcessStartInfo("explorer.exe", "https://github.com/settings/tokens");
            return await process.ProcessRequestAsync(piExplorer, "", false);
        }

        public static async Task<bool> InstallGitScm()
        {
            ProcessUtility process = new ProcessUtility("");
            // -h runs winget silently and -e requires an exact match on the package id.
            ProcessStartInfo piWinget = new ProcessStartInfo("winget", "install -h --id Git.Git -e --source winget");
            return await process.ProcessRequestAsync(piWinget, "", true, "Installing Get Scm");
        }

        public static async Task<bool> ForceInsertGitCredentials()
        {
            ProcessUtility process = new ProcessUtility("");
            // A read-only ls-remote against a fixed GitHub remote needs authentication, so git's
            // own credential prompt appears; the command's output is not used.
            ProcessStartInfo piLsRemote = new ProcessStartInfo("git", " ls-remote --heads https://github.com/Alrorel/internal-tools.git");
            return await process.ProcessRequestAsync(piLsRemote, "", false, "Insert credentials");
        }

        public List<Repo> GetWorkspaceRepos()
        {
            // Local folders are already limited to URLs known to Repos; the loop below orders them
            // by the available list.
            List<Repo> allWorkspaceRepos = GetAllGitFoldersOnWorkspace();
            List<Repo> allAvailableRepos = Repos.GetAllAvailableRepos(null);
            List<Repo> workspaceRepos = new List<Repo>();
            // A local repo appears once for each available entry whose URL it matches, in the
            // order of the available list.
            foreach (Repo availableRepo in allAvailableRepos)
            {
                Repo workspaceRepo = Repos.FindSpecificRepoByUrl(allWorkspaceRepos, availableRepo.Url);
                if (workspaceRepo != null)
                    workspaceRepos.Add(workspaceRepo);
            }
            return workspaceRepos;
        }


        List<Repo> GetAllGitFoldersOnWorkspace()
        {
            // This uses Standard only for Development, while basePath uses it for every application
            // except Provisioning.
            string standard = elteraApplication == ElteraApplication.Development ? Path.Combine(workspaceFolder, "Standard") : workspaceFolder;
            // Standard\Applications is scanned under the workspace for every application type.
            string standardApplications = Path.Combine(workspaceFolder, "Standard", "Applications");
            DirectoryInfo diStandard = new DirectoryInfo(standard);
            List<DirectoryInfo> allDirectories = new List<DirectoryInfo>();
            if (diStandard.Exists)
            {
                DirectoryInfo[] repoDiArray = diStandard.GetDirectories();
                allDirectories.AddRange(repoDiArray);
            }
            DirectoryInfo diStandardApplications = new DirectoryInfo(standardApplications);
            if (diStandardApplications.Exists)
            {
                DirectoryInfo[] repoDiArray = diStandardApplications.GetDirectories();
                allDirectories.AddRange(repoDiArray);
            }
            // Only immediate subfolders that hold a .git folder are considered; nested repos are
            // not found, and folders with no readable or known URL are dropped.
            return allDirectories
                .Where(currentDi => currentDi.Exists && new DirectoryInfo(Path.Combine(currentDi.FullName, ".git")).Exists)
                .Select(s => Path.Combine(s.FullName, ".git"))
                .Select(g => ExtractRepoDetails(g))
                .Where(re => re != null)
                .ToList();
        }
  
        private Repo ExtractRepoDetails(string repoMainGitPath)
        {
            string url = GetCurrentRepoUrl(repoMainGitPath);
            if (string.IsNullOrEmpty(url))
                return null;

            // The catalog entry found by URL is cloned, and the branch read from HEAD is set on
            // the copy.
            Repo originalRepo = Repos.FindSpecificRepoByUrl(url);
            if (originalRepo == null)
                return null;

            Repo cloneRepo = originalRepo.Clone() as Repo;
           
            cloneRepo.Branch = GetBranchName(repoMainGitPath);
            
            return cloneRepo;
        }

        internal async Task<bool> CloneRepos(List<Repo> repos)
        {
            // All clones run concurrently, one task per repo.
            return await ExecuteMultipleTask(repos, CloneAndInitRepo);

        }

        internal async Task<bool> GitHouseKeeping(List<Repo> repos, bool aggressive)
        {
            try
            {
                // Statistics are sent before any gc starts; an exception there aborts the batch
                // and returns false.
                StatisticsManager.SendOtherStatistics(StatisticType.HouseCleaning, workspaceFolder, repos);
                return await ExecuteMultipleTask(repos, aggressive, GitHouseKeeping);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("GitHouseKeeping exception " + ex.Message, workspaceFolder);
                return false;
            }
        }

        public async Task<bool> GitHouseKeeping(Repo repo, bool aggressive)
        {
            try
            {
                string repoPath = Path.Combine(basePath, repo.WorkingDir, repo.FolderName);
                // Without aggressive the argument is just "gc " with a trailing space.
                ProcessStartInfo piGc = new ProcessStartInfo("git.exe", "gc " + (aggressive ? "--aggressive" : ""));
                ProcessUtility process = new ProcessUtility(workspaceFolder);
                return await process.ProcessRequestAsync(piGc, repoPath, true, repo.Name);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("GitHouseKeeping exception " + ex.Message, workspaceFolder);
                return false;
            }
        }

        private async Task<bool> ExecuteMultipleTask(List<Repo> repos, bool aggressive, Func<Repo, bool, Task<bool>> function)
        {
            // Task.WhenAll starts every repo at once with no limit; an empty list yields true
            // because there is no false to find, and an exception from any task is rethrown to the
            // caller.
            bool[] downloadRepoResults = await Task.WhenAll(Enumerable.Range(0, repos.Count).Select(async (i) =>
            {
                return await function.Invoke(repos[i], aggressive);
            }));
            return !downloadRepoResults.Contains(false);
        }

        private async Task<bool> ExecuteMultipleTask(List<Repo> repos, Func<Repo, Task<bool>> function)
        {
            bool[] downloadRepoResults = await Task.WhenAll(Enumerable.Range(0, repos.Count).Select(async (i) =>
            {
                return await function.Invoke(repos[i]);
            }));
            return !downloadRepoResults.Contains(false);
        }

        internal async Task<bool> GitPrune(List<Repo> repos)
        {
            try
            {
                // Prunes every repo concurrently; an exception rethrown from the batch is logged
                // here.
                return await ExecuteMultipleTask(repos, GitPrune);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("GitPrune exception " + ex.Message, workspaceFolder);
                return false;
            }
        }

 
        public async Task<bool> GitPrune(Repo repo)
        {
            try
            {
                string repoPath = Path.Combine(basePath, repo.WorkingDir, repo.FolderName);
                // Runs plain git prune in the repo's folder.
                ProcessStartInfo piPrune = new ProcessStartInfo("git.exe", "prune");
                ProcessUtility processUtility = new ProcessUtility(workspaceFolder);
                return await processUtility.ProcessRequestAsync(piPrune, repoPath, true);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("GitPrune exception " + ex.Message, workspaceFolder);
                return false;
            }
        }

        async Task<bool> InitRepoFlow(Repo repo)
        {
            // Needs the repo already cloned into this folder; otherwise it logs and returns false.
            string repoWorkingDir = Path.Combine(basePath, repo.WorkingDir);
            string repoFolder = Path.Combine(repoWorkingDir, repo.FolderName);
            if (!Directory.Exists(repoFolder))
            {
                LogManager.LogMessage("Unable to init git flow: folder " + repoFolder +  " not found", workspaceFolder);
                return false;
            }
            ProcessUtility processUtility = new ProcessUtility(workspaceFolder);
            ProcessStartInfo pi = new ProcessStartInfo("git.exe");
            pi.WorkingDirectory = repoFolder;
            // The -d flag makes git flow init accept its default branch names without prompting.
            pi.Arguments = "flow init -d";
            return await processUtility.ProcessRequestAsync(pi, repoFolder);
        }

        public async Task<bool> CloneRepo(Repo repo)
        {
            string repoWorkingDir = Path.Combine(basePath, repo.WorkingDir);
            ProcessStartInfo piClone = new ProcessStartInfo("git.exe")
            {
                WorkingDirectory = repoWorkingDir
            };

            // A blank branch is defaulted to develop and written back to the repo, so the
            // CheckoutBranch step in CloneAndInitRepo uses the same name.
            if (string.IsNullOrEmpty(repo.Branch))
                repo.Branch = "develop";

            // For url U, folder F and no branch this builds: clone --progress "U" "F" -b
            // "develop".
            piClone.Arguments = "clone --progress " + Quote(repo.Url) + " " + Quote(repo.FolderName) + " -b " + Quote(repo.Branch);
            ProcessUtility process = new ProcessUtility(workspaceFolder);
            return await process.ProcessRequestAsync(piClone, repoWorkingDir);


        }

        public async Task<bool> CloneAndInitRepo(Repo repo)
        {
            try
            {
                // The &= operator does not short-circuit, so every step runs even after an earlier
                // one failed; the result is true only if all three succeeded.
                bool success = true;                
                success &= await CloneRepo(repo);
                success &= await InitRepoFlow(repo);
				// Puts the working copy on repo.Branch after flow init.
				success &= await CheckoutBranch(repo, repo.Branch);
				return success;
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("CloneRepo exception " + ex.Message, workspaceFolder);
                return false;
            }
       
        }

        public async Task<bool> Pull(Repo repo)
        {
            try
            {
                string repoPath = Path.Combine(basePath, repo.WorkingDir, repo.FolderName);
                                                              
                LogManager.LogMessage(string.Format("git pull {0} {1} {2}", workspaceFolder, repo.Name, repo.Branch), workspaceFolder);

                ProcessStartInfo piPull = new ProcessStartInfo("git.exe")
                {
                    WorkingDirectory = repoPath,
                    //policy is set by devops. Can be set also on all the repos with:
                    //git config pull.rebase true
                    //or in the folder .git must be created a file config with following line
                    //[pull]
                    //    rebase = true
                    Arguments = "pull --rebase --autostash"
                };
                ProcessUtility process = new ProcessUtility(workspaceFolder);
                bool success = await process.ProcessRequestAsync(piPull, repoPath);                                 
                // The log level follows the pull result: Information on success, Error otherwise.
                LogManager.LogMessage(success ? "Pull completed " + workspaceFolder + " " + repo.Name + " " + repo.Branch : "Error during pull " + workspaceFolder + " " + repo.Name + " " + repo.Branch, workspaceFolder, success ? LogMessageType.Information : LogMessageType.Error);
                return success;
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Pull exception " + ex.Message, workspaceFolder);
                return false;
            }

            
        }

        public async Task<bool> DiscardChanges(Repo repo)
        {

            try
            {
                string repoPath = Path.Combine(basePath, repo.WorkingDir, repo.FolderName);
                LogManager.LogMessage(string.Format("git discard changes {0} {1} {2}", workspaceFolder, repo.Name, repo.Branch), workspaceFolder);
                // reset --hard drops staged and unstaged changes to tracked files; untracked files
                // stay.
                ProcessStartInfo piReset = new ProcessStartInfo("git.exe", "reset --hard")
                {
                    WorkingDirectory = repoPath,               
                };
                ProcessUtility process = new ProcessUtility(workspaceFolder);
                return await process.ProcessRequestAsync(piReset, repoPath);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("DiscardChanges exception " + ex.Message, workspaceFolder);
                return false;
            }

        }

        public async Task<bool> Status(Repo repo)
        {
            try
            {
                string repoPath = Path.Combine(basePath, repo.WorkingDir, repo.FolderName);
                LogManager.LogMessage(string.Format("git status {0} {1} {2}", workspaceFolder, repo.Name, repo.Branch), workspaceFolder);
                ProcessStartInfo piStatus = new ProcessStartInfo("git.exe", "status")
                {
                    WorkingDirectory = repoPath,
                };
                ProcessUtility process = new ProcessUtility(workspaceFolder);
                // Only the success flag is returned; the status text goes wherever ProcessUtility
                // sends output.
                return await process.ProcessRequestAsync(piStatus, repoPath);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("git status exception: " + ex.Message, workspaceFolder);
                return false;
            }
        }

        /// <summary>
        /// Gets the current branch of the repo
        /// </summary>
        /// <param name="path">Path to the .git folder</param>        
        string GetBranchName(string path)
        {
            // For a HEAD file holding "ref: refs/heads/develop\n" the prefix is cut and line
            // breaks removed, giving "develop"; a missing file gives "".
            string headFilePath = Path.Combine(path, "HEAD");
            if (!File.Exists(headFilePath))
                return string.Empty;

            return File.ReadAllText(headFilePath).Substring("ref: refs/heads/".Length).Replace("\r", "").Replace("\n", "");
        }

        /// <summary>
        /// Gets the current branch of the repo
        /// </summary>
        /// <param name="repo">Repo whose working folder holds the .git folder</param>        
        public string GetCurrentBranch(Repo repo)
        {
            // Same parse as GetBranchName, but starting from the repo's working folder rather than
            // from the .git folder.
            string headPath = Path.Combine(Path.Combine(basePath, repo.WorkingDir, repo.FolderName), ".git", "HEAD");
            if (!File.Exists(headPath))
                return string.Empty;

            return File.ReadAllText(headPath).Substring("ref: refs/heads/".Length).Replace("\n", "").Replace("\r", "");
        }

        private string GetCurrentRepoUrl(string path)
        {
            try
            {
                string configFilePath = Path.Combine(path, "config");
                if (!File.Exists(configFilePath))
                    return string.Empty;


                string[] configLines = File.ReadAllLines(configFilePath);
                foreach (string s in configLines)
                {
                    // The first line containing "url =" wins, and its first six characters are
                    // dropped, so "\turl = U" gives "U".
                    if (s.IndexOf("url =") >= 0)
                        return s.Substring("\turl = ".Length);

                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("GetCurrentRepoUrl exception " + ex.Message, workspaceFolder);
                return string.Empty;
            }

        }

        public bool IsRepoOnDesiredBranch(Repo repo, string desiredBranch)
        {
            // Case-insensitive; a missing HEAD yields "", so the result is false unless
            // desiredBranch is also empty.
            return string.Compare(desiredBranch, GetCurrentBranch(repo), StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        public async Task<List<string>> GetRemoteBranches(Repo repo)
        {
            List<string> branches = new List<string>();
            try
            {
                string repoPath = Path.Combine(basePath, repo.WorkingDir, repo.FolderName);
                // Runs git directly, not through ProcessUtility, so standard output can be
                // captured; no console window is shown.
                ProcessStartInfo piLsRemote = new ProcessStartInfo("git.exe", "ls-remote --heads " + Quote(repo.Url))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                };
                using (Process proc = Process.Start(piLsRemote))
                {
                    // Standard output is read to the end before WaitForExit so that a full pipe
                    // buffer cannot block the child process.
                    string listHeadsResult = await proc.StandardOutput.ReadToEndAsync();
                    proc.WaitForExit();
                    LogManager.LogMessage(listHeadsResult, workspaceFolder);
                    // Each line reads "<hash>\trefs/heads/<name>", so "abc\trefs/heads/feature/x"
                    // gives "feature/x"; duplicate names are kept once.
                    foreach (string line in listHeadsResult.Split('\n'))
                    {
                        int index = line.IndexOf("refs/heads/");
                        if (index >= 0)
                        {
                            int indexStart = (index + "refs/heads/".Length);
                            string branch = line.Substring(indexStart, line.Length - indexStart);

                            if (!branches.Contains(branch))
                                branches.Add(branch);
                        }
                    }
                    return branches;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("GetRemoteBranches exception " + ex.Message, workspaceFolder);
                // On an exception, returns whatever branches were collected before it.
                return branches;
            }
        }

        internal async Task<bool> PullRepos(List<Repo> repos)
        {
            // Pulls every repo concurrently; each Pull already logs and returns false on its own
            // errors.
            try { return await ExecuteMultipleTask(repos, Pull); } catch (Exception ex) { LogManager.LogMessage("PullRepos exception " + ex.Message, workspaceFolder); return false; }

        }

        internal async Task<bool> CheckoutBranch(Repo repo, string branch)
        {
            try
            {
                string repoPath = Path.Combine(basePath, repo.WorkingDir, repo.FolderName);
                // A missing repo folder returns false without running git.
                if (!Directory.Exists(repoPath))
                    return false;

                ProcessStartInfo piBranch = new ProcessStartInfo("git.exe", "checkout " + Quote(branch));
                ProcessUtility process = new ProcessUtility(workspaceFolder);
                return await process.ProcessRequestAsync(piBranch, repoPath, true);
            }
            catch (Exception ex) { LogManager.LogMessage("CheckoutBranch exception " + ex.Message, workspaceFolder); return false; }
        }
    }
}
