/*
 * Builds a workspace by running Visual Studio, the smCrypter tool and the deploy scripts as
 * external processes through ProcessUtility, and reports each step through LogManager. Build is
 * the entry point: it sets IsBuilding, starts the legacy-solution pass and the web deploy pass
 * together, and combines their two boolean results. The legacy pass goes through
 * BuildSingleSolution, which calls BuildSolution and, for some repos, BuildCsmSolution. The web
 * pass goes through BuildDesktopDeploy. Each deploy step, and the legacy pass before each legacy
 * repo, checks the shared static AbortManager.IsAborted flag; a step that sees the flag resets it
 * to false and returns false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// BuildManager class
    /// </summary>
    internal class BuildManager
    {
        #region properties

        /// <summary>
        /// Set to true only by Build, but cleared on many paths: after every single solution in
        /// BuildSolution, in the abort and missing-file branches, in BuildLegacySolutions' finally
        /// block, and at the end of Build.
        /// </summary>
        public bool IsBuilding { get; set; }

        #endregion

        #region constructors

        public BuildManager(SingleWorkspacePreferences preferences)
        {
            _preferences = preferences;
        }

        #endregion

        #region fields

        /// <summary>
        /// Supplies the workspace folder, Visual Studio choice, 64-bit flag and ClickOnce option
        /// used by every step.
        /// </summary>
        private readonly SingleWorkspacePreferences _preferences;

        #endregion

        #region methods
        #region private methods

        /// <summary>
        /// The solution argument already carries the devenv switches, so this method only wraps the
        /// whole command for cmd.exe and returns ProcessUtility's boolean result.
        /// </summary>
        private async Task<bool> BuildSolution(string solution)
        {
            string vspath = Utility.GetVisualStudioDevenvCom(_preferences.VisualStudio);

            LogManager.LogMessage(string.Concat("Building ", vspath, " ", solution), _preferences.WorkspaceFolder, LogMessageType.None);

            var factory = new ProcessUtility(_preferences.WorkspaceFolder);
            // Example: vspath C:\VS\devenv.com and solution "C:\W\X.sln /build Debug" give cmd.exe
            // /c "C:\VS\devenv.com C:\W\X.sln /build Debug".
            var psi = new ProcessStartInfo("cmd.exe ", string.Concat("/c \"",
                   vspath, " ", solution, "\""));

            var result = await factory.ProcessRequestAsync(psi);

            // This runs after each solution, so IsBuilding turns false while Build may still be
            // running other solutions or the web deploy.
            IsBuilding = false;
            return result;
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Build Single Solution
        /// </summary>
        /// <param name="item"></param>
        /// <param name="buildType"></param>
        /// <param name="buildOutput"></param>
        /// <param name="isWebRepo"></param>
        /// <returns></returns>
        internal async Task<bool> BuildSingleSolution(Repo item, string buildType, string buildOutput, bool isWebRepo)
        {
            // A repo without a solution counts as a success and also skips the crypting step
            // below.
            if (string.IsNullOrEmpty(item.SolutionName)) return true;

            var ok = true;

            // Example: WorkspaceFolder C:\W, WorkingDir "Apps", FolderName "Core" and SolutionName
            // "Core.sln" give C:\W\Standard\Apps\Core\Core.sln.
            string solution = Path.Combine(_preferences.WorkspaceFolder,
                "Standard\\" + item.WorkingDir,
                    item.FolderName, item.SolutionName);

            if (!File.Exists(solution))
            {
                LogManager.LogMessage("Build of " + solution + " not completed, file not found", _preferences.WorkspaceFolder, LogMessageType.Error);
                IsBuilding = false;
                return false;
            }
            else
            {
                // For web repos the switches go before the path and the platform is quoted with
                // the configuration; for example, buildType "build", buildOutput "Release" and
                // Build64Bit true give ' /build "Release|x64" C:\W\...\X.sln'. For other repos the
                // result is "C:\W\...\X.sln /build Release", with no platform.
                if (isWebRepo)
                {
                    var platform = _preferences.Build64Bit ? "x64" : "Win32";
                    string buildOutputPlatform = buildOutput + "|" + platform;
                    solution = " /" + buildType + " \"" + buildOutputPlatform + "\" " + solution;
                }
                else
                {
                    solution += $" /{buildType} {buildOutput}";
                }
            }

            // ok is still true at this point, so it equals the build result.
            ok = ok && await BuildSolution(solution);
            // Crypting runs for non-web repos with a CsmSolutionName even when the build failed,
            // and its result does not change the value returned.
            if (!string.IsNullOrEmpty(item.CsmSolutionName) && !isWebRepo)
                await BuildCsmSolution(item, _preferences.WorkspaceFolder);

            return ok;
        }

        /// <summary>
        /// Build Csm Solution
        /// </summary>
        /// <param name="item"></param>
        /// <param name="workspaceFolder"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        internal async Task<bool> BuildCsmSolution(Repo item, string workspaceFolder)
        {
            // A missing smCrypter.exe throws here, outside the try, so the exception reaches the
            // caller. Later failures are logged and return false instead. Inside
            // BuildLegacySolutions this exception is caught, logged, and the pass returns false.
            string smCrypterPath = Path.Combine(workspaceFolder, "Standard\\TaskBuilder\\Framework\\TbUtility\\smCrypter\\smCrypter.exe");
            if (!File.Exists(smCrypterPath)) throw new Exception("File not found: " + smCrypterPath);

            try
            {
                string crypterArguments = string.Empty;

                LogManager.LogMessage(string.Concat("Crypting sales modules for ", item.Name, "..."), workspaceFolder, LogMessageType.None);
                //Crittografo i moduli vendite: riprendendo il nome del progetto, lo cripto e lo metto nella cartella dei moduli esistenti

                crypterArguments = string.Format("/userName {0} /password {1} ", GenericSettings.CrypterUser, GenericSettings.CrypterPassword);

                // The sales modules folder is Standard\Applications\{Name}\Solutions\Modules under
                // the workspace. If it is missing, the method returns false without logging
                // anything.
                string salesModulesFolderPath = Path.Combine(workspaceFolder, string.Format("Standard\\Applications\\{0}\\Solutions\\Modules", item.Name));

                if (!Directory.Exists(salesModulesFolderPath))
                    return false;

                crypterArguments += string.Format("/crypterUrl {0} /salesModulesFolderPath \"{1}\" /solutionName {2} ", GenericSettings.CrypterUrl, salesModulesFolderPath, item.CsmSolutionName);


                ProcessStartInfo psicrypter = new ProcessStartInfo(smCrypterPath, crypterArguments);
                var factoryCsm = new ProcessUtility(workspaceFolder);
                return await factoryCsm.ProcessRequestAsync(psicrypter);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Crypting failed: " + ex.Message, workspaceFolder, LogMessageType.Error);
                return false;
            }
        }

        /// <summary>
        /// Build Deploy Server
        /// </summary>
        /// <param name="buildType"></param>
        /// <param name="buildOutput"></param>
        /// <returns></returns>
        internal async Task<bool> BuildDeployServer(string buildType, string buildOutput)
        {
            // Consumes the abort request: the flag is reset, so a later check by another step sees
            // false.
            if (AbortManager.IsAborted)
            {
                LogManager.LogMessage("___Build Aborted___", _preferences.WorkspaceFolder, LogMessageType.None);
                AbortManager.IsAborted = false;
                IsBuilding = false;
                return false;
            }

            string scriptPath = Path.Combine(_preferences.WorkspaceFolder, "Standard", "TaskBuilder", "script");
            // A missing script folder returns false without a log entry.
            if (!Directory.Exists(scriptPath)) return false;

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("cmd.exe", "/c dotnet-publish-desktop.bat");

                var factory = new ProcessUtility(_preferences.WorkspaceFolder);
                // The process result is not used. Any exception is logged and the method still
                // returns true.
                await factory.ProcessRequestAsync(psi, scriptPath, true);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Error during ng-run: " + ex.Message, _preferences.WorkspaceFolder, LogMessageType.Error);
            }
            return true;
        }

        /// <summary>
        /// Build Deploy Client
        /// </summary>
        /// <param name="buildType"></param>
        /// <param name="buildOutput"></param>
        /// <returns></returns>
        internal async Task<bool> BuildDeployClient(string buildType, string buildOutput)
        {
            // Same pattern as BuildDeployServer, but it runs ng-build-desktop.bat.
            if (AbortManager.IsAborted)
            {
                LogManager.LogMessage("___Build Aborted___", _preferences.WorkspaceFolder, LogMessageType.None);
                AbortManager.IsAborted = false;
                IsBuilding = false;
                return false;
            }

            string scriptPath = Path.Combine(_preferences.WorkspaceFolder,
                "Standard", "TaskBuilder", "script");

            if (!Directory.Exists(scriptPath)) return false;

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("cmd.exe", "/c ng-build-desktop.bat");

                var factory = new ProcessUtility(_preferences.WorkspaceFolder);
                await factory.ProcessRequestAsync(psi, scriptPath, true);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Error during ng-run: " + ex.Message, _preferences.WorkspaceFolder, LogMessageType.Error);
            }
            return true;
        }

        /// <summary>
        /// Gets the ProcessStartInfo for BuildWebDeploy
        /// </summary>
        /// <returns></returns>
        private ProcessStartInfo GetProcessStartInfoForBuildWebDeploy()
        {
            // The PowerShell script is preferred when build-web-deploy.ps1 exists; otherwise the
            // batch file is used. " -skipcod" is appended when ClickOnce manifest generation is
            // off. For example, with the .ps1 present and the option off, the arguments end
            // "build-web-deploy.ps1  -skipcod". Both script names are relative, so the process
            // must start in the script folder, which BuildDesktopDeploy passes.
            string skipCod;
            if (File.Exists(Path.Combine(_preferences.WorkspaceFolder, "Standard", "TaskBuilder", "script", "build-web-deploy.ps1")))
            {
                skipCod = _preferences.GenereateClickOnceManifest ? "" : " -skipcod";
                return new ProcessStartInfo("powershell.exe",
                    "-ExecutionPolicy Bypass -File build-web-deploy.ps1 " + skipCod);
            }
            else
            {
                skipCod = _preferences.GenereateClickOnceManifest ? "" : " -skipcod";
                var buildWebDeployPsi = "/c build-web-deploy.bat" + skipCod;
                return new ProcessStartInfo("cmd.exe", buildWebDeployPsi);
            }
        }

        /// <summary>
        /// Builds the Desktop Deployment
        /// </summary>
        /// <param name="buildType"></param>
        /// <param name="buildOutput"></param>
        /// <returns></returns>
        internal async Task<bool> BuildDesktopDeploy(string buildType, string buildOutput)
        {
            // Unlike the server and client steps, this one returns false when launching the script
            // throws.
            if (AbortManager.IsAborted)
            {
                LogManager.LogMessage("___Build Aborted___", _preferences.WorkspaceFolder, LogMessageType.None);
                AbortManager.IsAborted = false;
                IsBuilding = false;
                return false;
            }

            string scriptPath = Path.Combine(_preferences.WorkspaceFolder,
                "Standard", "TaskBuilder", "script");

            if (!Directory.Exists(scriptPath)) return false;

            try
            {
                var psi = GetProcessStartInfoForBuildWebDeploy();

                var factory = new ProcessUtility(_preferences.WorkspaceFolder);
                await factory.ProcessRequestAsync(psi, scriptPath, true);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Error during build-web-deploy: " + ex.Message, _preferences.WorkspaceFolder, LogMessageType.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Build Legacy Solutions
        /// </summary>
        /// <param name="repos"></param>
        /// <param name="workspaceFolder"></param>
        /// <param name="buildType"></param>
        /// <param name="buildOutput"></param>
        /// <param name="legacyBuild"></param>
        /// <param name="isWebRepo"></param>
        /// <returns></returns>
        internal async Task<bool> BuildLegacySolutions(List<Repo> repos, string workspaceFolder, string buildType, string buildOutput, bool legacyBuild, bool isWebRepo)
        {
            var ok = true;

            // Returns before the try, so when the legacy build is off, IsBuilding is not touched
            // here.
            if (!legacyBuild) return true;

            try
            {
                foreach (Repo item in repos)
                {
                    // Only repos marked IsLegacy are built. Before each one the abort flag is
                    // checked; if it is set, the flag is reset and the pass returns false, and the
                    // finally block still clears IsBuilding.
                    if (item.IsLegacy)
                    {
                        //Build Sln
                        if (AbortManager.IsAborted)
                        {
                            LogManager.LogMessage("___Build Aborted___", workspaceFolder, LogMessageType.None);
                            AbortManager.IsAborted = false;
                            return false;
                        }
                        // "ok &&" short-circuits, so after the first failed solution the await is
                        // skipped and no further legacy solutions are built or crypted.
                        ok = ok && await BuildSingleSolution(item, buildType, buildOutput, isWebRepo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any repo, including a missing smCrypter.exe, end the whole pass
                // with false.
                LogManager.LogMessage(ex.Message, workspaceFolder, LogMessageType.Error);
                return false;
            }
            finally
            {
                IsBuilding = false;
            }

            return ok;
        }

        /// <summary>
        /// Building Web repositories
        /// </summary>
        /// <param name="workspaceFolder"></param>
        /// <param name="buildType"></param>
        /// <param name="buildOutput"></param>
        /// <param name="webBuild"></param>
        /// <returns></returns>
        internal async Task<bool> BuildWebSolutions(string workspaceFolder, string buildType, string buildOutput, bool webBuild)
        {
            // When the web build is off, this counts as success. Otherwise only the desktop deploy
            // script runs, not BuildDeployServer or BuildDeployClient.
            if (!webBuild) return true;
            return await BuildDesktopDeploy(buildType, buildOutput);
        }
        /// <summary>
        /// Builds the legacy and web solutions
        /// </summary>
        /// <param name="repos"></param>
        /// <param name="workspaceFolder"></param>
        /// <param name="buildType"></param>
        /// <param name="buildOutput"></param>
        /// <param name="legacyBuild"></param>
        /// <param name="webBuild"></param>
        /// <param name="isWebRepo"></param>
        /// <returns></returns>
        internal async Task<bool> Build(List<Repo> repos, string workspaceFolder, string buildType, string buildOutput, bool legacyBuild, bool webBuild, bool isWebRepo)
        {
            // Both tasks are started before either is awaited, so the legacy pass and the web
            // deploy run at the same time. Whichever task checks a pending abort first resets the
            // flag, so the other task may keep going.
            IsBuilding = true;

            Task<bool> legacy = BuildLegacySolutions(repos, workspaceFolder, buildType, buildOutput, legacyBuild, isWebRepo);
            Task<bool> web = BuildWebSolutions(workspaceFolder, buildType, buildOutput, webBuild);

            await Task.WhenAll(legacy, web);
            // Result does not block here because WhenAll has already completed both tasks. For
            // example, legacy true and web false give ok false and the log message "___Build
            // completed With Errors___".
            var ok = legacy.Result && web.Result;

            LogManager.LogMessage("___Build completed" + (ok ? "___" : " With Errors___"),
                workspaceFolder, ok ? LogMessageType.Ok : LogMessageType.Error);

            IsBuilding = false;

            return ok;
        }

        #endregion
        #endregion
    }
}
