/*
 * Finds Git repositories among a workspace's folders and records them as start statistics.
 * GetRepoDetails gathers candidate folders from one or two parent directories. It then checks each
 * one in parallel through ExtractRepoDetails, which keeps only folders holding a .git directory
 * and asks GitManager for their URL and branch. CollectStartStatistics copies those details into
 * Repo objects and passes them, with the workspace folder, to the shared statistics manager
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GitElteraLibrary.Managers
{
    class RepoDetailsManager
    {
        public static void CollectStartStatistics(GitManager gitManager)
        {
            List<RepoDetails> repoDetails = GetRepoDetails(gitManager);
            if (repoDetails == null)
                return;
            // Each RepoDetails becomes a Repo with the same name, branch and URL, in the collected
            // list's order.
            var repos = repoDetails.Select(x =>
            {
                if (x == null)
                    return null;
                else
                    return new Repo()
                    {
                        Name = x.Name,
                        Branch = x.Branch,
                        Url = x.Url
                    };
            }).ToList();
            StatisticsManager.statisticsManagerInstance.AddStartWorkspace(new Workspace
            {
                Name = gitManager.WorkspaceFolder,
                Repos = repos
            }); ;

        }
        public static List<RepoDetails> GetRepoDetails(GitManager gitManager)
        {
            #region Variables

            string workspaceFolder = gitManager.WorkspaceFolder;
            // For WebStudio with workspace C:\ws, the subfolders of C:\ws\Standard are scanned;
            // otherwise those of C:\ws itself.
            string folderPath = (gitManager.ElteraApplication == ElteraApplication.WebStudio) ? System.IO.Path.Combine(workspaceFolder,"Standard") : workspaceFolder;
            // The subfolders of Standard\Applications are added for any application, whenever that
            // folder exists.
            string applicationsPath = System.IO.Path.Combine(workspaceFolder, "Standard", "Applications");

            // Lista przechowujaca nazwy repo.
            List<RepoDetails> repoNames = new List<RepoDetails>();

            #endregion

            #region Szukanie aplikacji

            var directoryInfo = new System.IO.DirectoryInfo(folderPath);
            List<System.IO.DirectoryInfo> appsDirectories = new List<System.IO.DirectoryInfo>();
            System.IO.DirectoryInfo[] appsDirectoriesInfo = null;

            // A missing folder adds nothing instead of making GetDirectories throw.
            if(directoryInfo.Exists)
            {  
                // Interesują nas tylko katalogi.
                appsDirectoriesInfo= directoryInfo.GetDirectories();

                appsDirectories.AddRange(appsDirectoriesInfo);
            }

            var apps = new System.IO.DirectoryInfo(applicationsPath);

            if(apps.Exists)
            {
                var appsInfo = apps.GetDirectories();
                appsDirectories.AddRange(appsInfo);
            }

            #endregion

            // Przechodzi po tablicy z aplikacjami.
            Parallel.ForEach(appsDirectories, singleApp =>
            {
                RepoDetails repoDetails = ExtractRepoDetails(singleApp.FullName, gitManager);

                // Null means the folder vanished or has no .git directory, so it is skipped.
                if (repoDetails == null)
                    return;

                // Szukamy i pobieramy nazwe Repo na podstawie pliku .git.
                lock (repoNames)
                {
                    // Parallel.ForEach runs this body on several threads, and List<T> is not safe
                    // for concurrent Add, hence the lock.
                    repoNames.Add(repoDetails);
                }
            });

            // Entries come in the order the parallel workers finished, not in directory order.
            return repoNames;
        }

        private static RepoDetails ExtractRepoDetails(string path, GitManager gitManager)
        {
            var directoryInfo = new System.IO.DirectoryInfo(path);

            if (!directoryInfo.Exists)
                return null;

            // From here path points at the .git directory, and that is what GetCurrentRepoUrl and
            // GetBranchName receive.
            path = System.IO.Path.Combine(path, ".git");

            var gitDirecotryInfo = new System.IO.DirectoryInfo(path);

            // Sprawdzam czy jest .git
            if (gitDirecotryInfo.Exists == false)
                return null;

            // Pobieram url dla aktualnej sciezki
            string url = gitManager.GetCurrentRepoUrl(path);

            string branch = gitManager.GetBranchName(path);

            // Name is the repository folder's own name, not its full path.
            return new RepoDetails
            {
                Name = directoryInfo.Name,
                Branch =  branch,
                Url = url
            };
        }
    }
}
