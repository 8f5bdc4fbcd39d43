/*
 * Starts the local micro-database-management service for a workspace and keeps that workspace's
 * instance-config.json. Before starting, the start methods treat port 53973 being in use as the
 * service already running. The source variant runs "dotnet run" through powershell.exe in the
 * project folder. The redist variant runs the built DLL with dotnet.exe from the first of two
 * folders that exists. GetInstanceInfos and CreateInstanceKeyConfig read and write the same two
 * JSON properties, InstanceKey and securityValue, so their names must change together.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GitElteraLibrary.Managers
{
    public class CommonTasks
    {
        /// <summary>
        /// Only the port check decides the result. The dotnet process list is used just to log
        /// whether the running instance belongs to another workspace, and true is returned in both
        /// cases.
        /// </summary>
        private static bool IsMdmAlreadyRunning(string workspaceFolder)
        {
            Process[] mdmProcesses = Process.GetProcessesByName("dotnet");

            if (Utility.IsPortInUse(53973))
            {
                LogManager.LogMessage("dotnet run already started", workspaceFolder, LogMessageType.None);

                if (!Utility.CheckRunOnSameWorkspace(mdmProcesses, workspaceFolder))
                    LogManager.LogMessage("dotnet already running on another workspace", workspaceFolder, LogMessageType.None);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Start MDM for the given application type
        /// </summary>
        public static void CheckAndStartMDM(SingleWorkspacePreferences preferences, string workspaceFolder, ElteraApplication elteraApplication)
        {
            LogManager.LogMessage("MicroDatabaseManagement not running, starting now...", workspaceFolder, LogMessageType.Info);

            // The DevelopmentRedist type starts the prebuilt DLL. Every other application type
            // runs the service from source.
            if (elteraApplication == ElteraApplication.DevelopmentRedist)
            {
                RunMdmDotnetRedist(preferences, workspaceFolder);
            }
            else
            {
                RunMdmDotnet(preferences, workspaceFolder);
            }
        }

        public static async Task<bool> RunMdmDotnet(SingleWorkspacePreferences preferences, string workspaceFolder)
        {
            if (IsMdmAlreadyRunning(workspaceFolder))
                return false;

            // This is a command line for powershell.exe, not for dotnet directly. The build
            // configuration name comes from the ToString of LastBuildOutput.
            string arguments = "dotnet.exe run --configuration " + preferences.LastBuildOutput.ToString();

            if (!string.IsNullOrEmpty(preferences.DotnetDBMngUrl))
                arguments += " --server.urls '" + preferences.DotnetDBMngUrl.Replace("'", "''") + "'";

            string mdmFolderPath = Path.Combine(workspaceFolder, "Standard", "micro-database-management", "micro-database-management");

            // A missing project folder returns false without logging anything.
            if (!Directory.Exists(mdmFolderPath))
                return false;

            var requestStartInfo = new ProcessStartInfo("powershell.exe", arguments);
            ProcessUtility processUtility = new ProcessUtility(workspaceFolder);

            return await processUtility.ProcessRequestAsync(requestStartInfo, mdmFolderPath, true, "micro-db-management " + workspaceFolder, false);
        }

        public static async Task<bool> RunMdmDotnetRedist(SingleWorkspacePreferences preferences, string workspaceFolder)
        {
            if (IsMdmAlreadyRunning(workspaceFolder))
                return false;

            // The DLL is named without a path, so it is looked up relative to the folder passed to
            // ProcessRequestAsync below.
            string arguments = " micro-database-management.dll";

            if (!string.IsNullOrEmpty(preferences.DotnetDBMngUrl))
                arguments += " --urls=\"" + preferences.DotnetDBMngUrl.Replace("\"", string.Empty) + "\"";

            string mdmFolderPath = Path.Combine(workspaceFolder, "Standard", "TaskBuilder", "WebFramework", "micro-database-management");

            // Falls back to the netcoreapp3.1 release build output of the source tree when the
            // redistributed TaskBuilder folder is absent.
            if (!Directory.Exists(mdmFolderPath))
                mdmFolderPath = Path.Combine(workspaceFolder, "Standard", "micro-database-management", "micro-database-management", "bin", "release", "netcoreapp3.1");

            if (!Directory.Exists(mdmFolderPath))
                return false;

            var requestStartInfo = new ProcessStartInfo("dotnet.exe", arguments);
            ProcessUtility processUtility = new ProcessUtility(workspaceFolder);

            return await processUtility.ProcessRequestAsync(requestStartInfo, mdmFolderPath, true, "micro-db-management " + workspaceFolder, false);
        }

        public static InstanceInfo GetInstanceInfos(string workspaceFolder)
        {
            string destPath = Path.Combine(workspaceFolder, "instance-config.json");

            // Returns null when the file is missing. Malformed JSON makes JObject.Parse throw, and
            // this method does not catch it.
            if (!File.Exists(destPath))
                return null;

            var jsonFromFile = File.ReadAllText(destPath);
            JObject jsonObj = JObject.Parse(jsonFromFile);
            // The key is upper-cased on read so comparisons do not depend on how it was stored; a
            // missing or null property yields null.
            string instanceKey = jsonObj["InstanceKey"]?.Value<string>()?.ToUpperInvariant();
            string securityValue = jsonObj["securityValue"]?.Value<string>();

            return new InstanceInfo()
            {
                InstanceKey = instanceKey,
                SecurityValue = securityValue
            };
        }

        /// <summary>
        /// Returns false when the file could not be written; delete or write failures are logged.
        /// The old file is deleted first so File.CreateText starts from an empty file.
        /// </summary>
        public static bool CreateInstanceKeyConfig(string workspaceFolder, string instanceKey, string securityValue)
        {
            string destPath = Path.Combine(workspaceFolder, "instance-config.json");

            try
            {
                // A failed delete is only logged; the write below is still attempted.
                if (File.Exists(destPath))
                {
                    File.Delete(destPath);
                }
            }
            catch (Exception e)
            {
                LogManager.LogMessage($"Error creating folder for register on provisioning system: {e.Message}", workspaceFolder, LogMessageType.Error);
            }

            try
            {
                // The JSON writer escapes both values. A null argument is written as JSON null,
                // which GetInstanceInfos reads back as null.
                using (var sw = File.CreateText(destPath))
                {
                    using (var jw = new JsonTextWriter(sw))
                    {
                        jw.WriteStartObject();
                        jw.WritePropertyName("InstanceKey");
                        jw.WriteValue(instanceKey);
                        jw.WritePropertyName("securityValue");
                        jw.WriteValue(securityValue);
                        jw.WriteEndObject();
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.LogMessage($"Error during register on provisioning system: {e.Message}", workspaceFolder, LogMessageType.Error);
                return false;
            }

            return true;
        }
    }
}
