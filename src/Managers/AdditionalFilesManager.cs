/*
 * Writes a Windows batch script to the user's desktop that runs iisreset, updates each repo with
 * git, builds each repo that has a solution with devenv.com, then calls the web-deploy script. The
 * batch variables Installation, Build, VisualStudioPath and BuildSorgenti are set once at the top,
 * and every later command is built from them. The repos are walked twice: the first pass writes
 * every pull and the second writes every build, so all sources are updated before any solution
 * compiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// AdditionalFilesManager
    /// </summary>
    internal class AdditionalFilesManager
    {
        #region static methods

        /// <summary>
        /// Create Bat Files
        /// </summary>
        /// <param name="repos"></param>
        /// <param name="workspaceFolder"></param>
        /// <param name="preferences"></param>
        internal static void CreateBatFiles(List<Repo> repos, string workspaceFolder, SingleWorkspacePreferences preferences)
        {
            LogManager.LogMessage("Creating Bat files...", workspaceFolder, LogMessageType.None);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("@echo off");
            sb.AppendLine("");
            sb.AppendLine("iisreset");
            sb.AppendLine("");

            // Installation ends with a backslash, so later lines can append folder names with no
            // separator; for example, workspace C:\W gives "set Installation=C:\W\", and
            // %Installation%Standard becomes C:\W\Standard.
            sb.AppendFormat("set Installation={0}\\{1}", workspaceFolder, Environment.NewLine);
            sb.AppendFormat("set Build={0}{1}", preferences.LastBuildOutput, Environment.NewLine);

            string vspath = Utility.GetVisualStudioPath(preferences.VisualStudio);

            sb.AppendFormat("set VisualStudioPath={0}{1}", vspath, Environment.NewLine);

            sb.AppendLine("");
            // The executable name is appended with no separator, so VisualStudioPath must already
            // end with one for this to form a valid path.
            sb.AppendLine("set BuildSorgenti=\"%VisualStudioPath%devenv.com\"");
            sb.AppendLine("erase %Installation%*.log");

            #region set Applicazioni path
            //se viene compilato tutto allora pulisco i vari bin
            sb.AppendLine("erase %Installation%Apps\\*.* /S /Q");
            sb.AppendLine("");

            #endregion

            #region Aggiornamento
            foreach (Repo item in repos)
            {
                // The path is built only from the parts that are set; for example, WorkingDir
                // "Apps" and FolderName "Core" give "cd %Installation%Standard\Apps\Core\", and
                // with both empty the line is "cd %Installation%Standard\".
                string workingDir = "";

                if (!string.IsNullOrEmpty(item.WorkingDir))
                    workingDir += "\\" + item.WorkingDir;

                if (!string.IsNullOrEmpty(item.FolderName))
                    workingDir += "\\" + item.FolderName;

                sb.AppendFormat("cd %Installation%Standard{0}\\ {1}", workingDir, Environment.NewLine);
                // --autostash stashes local uncommitted changes before the rebase and reapplies
                // them afterwards.
                sb.AppendFormat("git pull --rebase --autostash{0}", Environment.NewLine);
            }


            #endregion

            foreach (Repo item in repos)
            {
                // Repos with no SolutionName are pulled in the first pass but get no build line
                // here.
                if (!string.IsNullOrEmpty(item.SolutionName))
                {
                    string workingDir = "";

                    if (!string.IsNullOrEmpty(item.WorkingDir))
                        workingDir += "\\" + item.WorkingDir;

                    if (!string.IsNullOrEmpty(item.FolderName))
                        workingDir += "\\" + item.FolderName;

                    // item.Name fills {0} and names the log file, SolutionName fills {1}, and
                    // workingDir is concatenated outside the format; for example, Name "Core" and
                    // build "Debug" write the log to %Installation%BUILDCore.log and pass "/build
                    // Debug".
                    sb.AppendFormat("%BuildSorgenti%  \"%Installation%Standard" + workingDir + "\\{1}\" /out %Installation%BUILD{0}.log /build %Build%{2}", item.Name, item.SolutionName, Environment.NewLine);
                }
            }

            sb.AppendLine("cd %Installation%Standard\\TaskBuilder\\script");
            sb.AppendLine("build-web-deploy.bat");

            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var di = new DirectoryInfo(workspaceFolder);
            
            // The file name comes from the last folder of the workspace path, so C:\Work\Main
            // gives "Main Build.bat" on the desktop, and any existing file with that name is
            // overwritten.
            File.WriteAllText(Path.Combine(desktop, di.Name + " Build.bat"), sb.ToString());

            LogManager.LogMessage("Bat files created", workspaceFolder, LogMessageType.None);
        }

        #endregion
    }
}
