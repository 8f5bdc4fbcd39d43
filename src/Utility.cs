/*
 * Static helpers for the developer tool: locating Visual Studio, MSBuild and VS Code executables,
 * reading the application version from its manifest, checking ports and administrator rights,
 * finding and killing processes tied to a workspace folder, adding a JSON MIME mapping to an IIS
 * application, building WinForms menus and relaunching elevated. Visual Studio 2022 paths are used
 * only when the 2022 IDE folder exists; otherwise the 2019 paths are returned. Process cleanup
 * walks child processes through WMI so that whole trees are killed. Several methods catch their
 * own errors, logging through LogManager or returning a fallback value.
 */
using Microsoft.Web.Administration;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Linq;
using GitElteraLibrary.Managers;

namespace GitElteraLibrary
{
    public class Utility
    {
        #region IdePath
        /// <summary>
        /// Fixed Professional-edition locations: 2022 under Program Files, 2019 under Program Files
        /// (x86).
        /// </summary>
        public const string vs2022MsBuildPath = @"C:\Program Files\Microsoft Visual Studio\2022\Professional\Msbuild\Current\Bin";
        public const string vs2022IdePath = @"C:\Program Files\Microsoft Visual Studio\2022\Professional\Common7\IDE\";
        public const string vs2019MsBuildPath = @"C:\Program Files (x86)\Microsoft Visual Studio\2019\Professional\MSBuild\Current\Bin";
        public const string vs2019IdePath = @"C:\Program Files (x86)\Microsoft Visual Studio\2019\Professional\Common7\IDE\";
        #endregion

        /// <summary>
        /// Null means either not searched yet or not found, so a missing VS Code is searched for
        /// again on every call.
        /// </summary>
        private static string visualStudioCodePath = null;
        internal static string GetVisualStudioCodePath()
        {
            if (visualStudioCodePath != null)
                return visualStudioCodePath;

            // The per-user install is checked first and the machine-wide one second; if both
            // exist, the second assignment wins.
            string fileName = Path.Combine(Environment.ExpandEnvironmentVariables("%localappdata%"), @"Programs\Microsoft VS Code\Code.exe");
            if (File.Exists(fileName))
                visualStudioCodePath = fileName;

            fileName = @"C:\Program Files\Microsoft VS Code\Code.exe";
            if (File.Exists(fileName))
                visualStudioCodePath = fileName;

            return visualStudioCodePath;
        }

        //------------------------------------------------------------------------------
        public static string GetVersion()
        {
            try
            {
                // Reads the manifest next to the executing assembly; a missing file gives an empty
                // string.
                var filePath = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, @"GitDevelopmentCreator.exe.manifest");
                if (File.Exists(filePath))
                {
                    var x = XElement.Load(filePath);
                    XNamespace ns = "urn:schemas-microsoft-com:asm.v1";
                    // A missing element or attribute throws, and the catch below turns that into
                    // an empty string.
                    return x.Element(ns + "assemblyIdentity").Attribute("version").Value;
                }
                else
                    return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        //------------------------------------------------------------------------------
        internal static string GetVisualStudioPath(VisualStudio visualStudio)
        {
            // Vs2019 gives the 2019 folder, Vs2022 gives the 2022 folder only if it is installed,
            // and every other case falls back to 2019.
            if (visualStudio == VisualStudio.Vs2019)
                return vs2019IdePath;

            if (visualStudio == VisualStudio.Vs2022)
            {
                if (IsVisualStudio22Installed())
                    return vs2022IdePath;
            }
            return vs2019IdePath;
        }

        //------------------------------------------------------------------------------
        internal static string GetMSBuildPath(VisualStudio visualStudio)
        {
            // Same selection rule as GetVisualStudioPath, applied to the MSBuild folders.
            if (visualStudio == VisualStudio.Vs2022 && IsVisualStudio22Installed())
                return vs2022MsBuildPath;
            return vs2019MsBuildPath;
        }

        //----------------------------------------------------------------------------
        public static string GetVisualStudioDevenvCom(VisualStudio visualStudio)
        {
            // Quoted so the spaces in the Program Files path survive on a command line, for
            // example "\"C:\Program Files (x86)\...\Common7\IDE\devenv.com\"".
            return $"\"{Path.Combine(GetVisualStudioPath(visualStudio), "devenv.com")}\"";
        }

        public static string GetMsbuild(VisualStudio visualStudio)
        {
            // Joined with an explicit backslash because the MSBuild paths have no trailing
            // separator.
            return $"\"{GetMSBuildPath(visualStudio)}\\msbuild.exe\"";
        }

        //------------------------------------------------------------------------------
        public static bool IsVisualStudio22Installed()
        {
            // The existence of the IDE folder is the only test for an installed copy.
            return Directory.Exists(vs2022IdePath);
        }

        //------------------------------------------------------------------------------
        public static string GetFrameworkVersion()
        {
            // ImageRuntimeVersion is the CLR version string the calling assembly was built
            // against, such as "v4.0.30319", not a Framework release number.
            return Assembly.GetCallingAssembly().ImageRuntimeVersion;
        }

        //------------------------------------------------------------------------------
        public static bool IsPortInUse(int port)
        {
            bool isInUse = false;
            // Only active TCP listeners on any local address count; UDP endpoints and established
            // connections are ignored.
            IPEndPoint[] endPoints = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            foreach (IPEndPoint endPoint in endPoints)
            {
                if (endPoint.Port == port)
                {
                    isInUse = true;
                    break;
                }
            }
            return isInUse;
        }

        //------------------------------------------------------------------------------
        public static bool CheckRunOnSameWorkspace(Process[] procs, string workspaceFolder)
        {
            // Returns true at the first process whose command line contains the folder followed by
            // a backslash, compared case-sensitively; "C:\ws" matches "C:\ws\app.dll" but not
            // "C:\ws2\app.dll".
            foreach (Process proc in procs)
            {
                var output = proc.GetCommandLine();
                LogManager.LogMessage("dotnet running with cmd: " + output, workspaceFolder, LogMessageType.None);
                if (output.IndexOf(workspaceFolder + "\\") >= 0)
                    return true;
            }
            return false;
        }

        //------------------------------------------------------------------------------
        private static bool KillAllProcessesWithSameName(string workspaceFolder, string processName)
        {
            var retValue = true;
            foreach (Process runningProcess in Process.GetProcessesByName(processName))
            {
                try
                {
                    // Case-insensitive substring test on the executable's full path; reading
                    // MainModule can throw, which lands in the catch and counts as a failure.
                    if (runningProcess.MainModule.FileName.ToLower().IndexOf(workspaceFolder.ToLower()) < 0)
                        continue;

                    LogManager.LogMessage("Trying to kill " + processName, workspaceFolder, LogMessageType.None);
                    runningProcess.Kill();
                }
                catch (Exception e)
                {
                    retValue = false;
                    LogManager.LogMessage(string.Format("Unable to kill process {0}: {1}", runningProcess.Id, e.Message), workspaceFolder, LogMessageType.Error);
                }
            }

            // True only when no kill attempt threw.
            return retValue;
        }

        internal static bool KillAllLockedProcess(string workspaceFolder, bool isWebRepo)
        {
            // Only web repositories trigger killing TbServer processes; for any other repository
            // nothing is done and true is returned.
            if (isWebRepo && !KillAllProcessesWithSameName(workspaceFolder, "TbServer"))
                return false;
            return true;
        }
        //------------------------------------------------------------------------------
        public static void KillProcessAndChildren(int pid)
        {
            // Id 0 is the system idle process and is never walked or killed.
            if (pid == 0)
                return;
            // Depth first: every child found by ParentProcessID is killed, with its own children,
            // before the parent itself.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + pid))
            using (ManagementObjectCollection children = searcher.Get())
            {
                foreach (ManagementObject mo in children)
                {
                    KillProcessAndChildren(Convert.ToInt32(mo["ProcessID"]));
                }
            }

            try
            {
                Process proc = Process.GetProcessById(pid);
                proc.Kill();
            }
            catch (ArgumentException) { }// Process already exited.
        }

        /// <summary>
        /// Opens the IIS web configuration for application path "/" plus the folder, so "ws1"
        /// becomes "/ws1", under "Default Web Site" or else the first site. If no staticContent
        /// entry maps .json to application/json, one is added and committed; every outcome is
        /// logged, none is thrown.
        /// </summary>
        internal static void AddJsonMimeType(string workspaceFolder)
        {
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    string siteName = "Default Web Site";
                    if (serverManager.Sites[siteName] == null)
                    {
                        siteName = serverManager.Sites[0]?.Name;
                        LogManager.LogMessage("Default Web Site not found, using: " + siteName, workspaceFolder, LogMessageType.None);
                    }
                    Microsoft.Web.Administration.Configuration config =
                        serverManager.GetWebConfiguration(siteName, "/" + workspaceFolder);

                    if (config == null)
                    {
                        LogManager.LogMessage("Folder: " + siteName + "/" + workspaceFolder + " not found", workspaceFolder, LogMessageType.None);
                        return;
                    }
                    ConfigurationSection staticContentSection = config.GetSection("system.webServer/staticContent");

                    ConfigurationElementCollection staticContentCollection = staticContentSection.GetCollection();
                    foreach (ConfigurationElement contentElement in staticContentCollection)
                    {
                        // Both attributes must match exactly and case-sensitively for the mapping
                        // to count as already present.
                        if (contentElement.Attributes["mimeType"].Value.ToString() == "application/json" && contentElement.Attributes["fileExtension"].Value.ToString() == ".json")
                        {
                            LogManager.LogMessage("mimeType json already found", workspaceFolder, LogMessageType.None);
                            return;
                        }
                    }

                    LogManager.LogMessage("Adding mime type json", workspaceFolder, LogMessageType.None);
                    try
                    {
                        ConfigurationElement mimeMapElement = staticContentCollection.CreateElement("mimeMap");
                        mimeMapElement["fileExtension"] = ".json";
                        mimeMapElement["mimeType"] = "application/json";
                        staticContentCollection.Add(mimeMapElement);

                        // CommitChanges writes the change to the IIS configuration; a failure is
                        // logged by the catch below.
                        serverManager.CommitChanges();
                        LogManager.LogMessage("mime type json added ", workspaceFolder, LogMessageType.None);
                    }
                    catch (Exception e)
                    {
                        LogManager.LogMessage("mime type json error during add: " + e.Message, workspaceFolder, LogMessageType.None);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.LogMessage("unable to add mime type to workspace: " + e.Message, workspaceFolder, LogMessageType.None);
            }
        }

        public static ToolStripMenuItem CreateDefaultMenuItem()
        {
            return new ToolStripMenuItem();
        }

        public static ContextMenuStrip CreateDefaultContextMenuStrip()
        {
            // Hides the check margin and keeps the image margin for icons.
            return new ContextMenuStrip() { ShowCheckMargin = false, ShowImageMargin = true };
        }

        /// <summary>
        /// True when pointers are 8 bytes wide, that is, in a 64-bit process.
        /// </summary>
        public static bool Is64BitProcess { get { return IntPtr.Size == 8; } }

        //---------------------------------------------------------------------------------
        public static void RunAsAdministrator()
        {
            // Starts a second copy of the calling assembly with the "runas" verb, which with shell
            // execute asks Windows for elevation; the current process keeps running.
            ProcessStartInfo proc = new ProcessStartInfo(Assembly.GetCallingAssembly().CodeBase);
            proc.UseShellExecute = true;
            proc.Verb = "runas";

            try
            {
                Process.Start(proc);
            }
            catch (Exception)
            {
                // Lasciamo stare perchè è stato premuto il tasto NO su richiesta di privilegi amministrativi (UAC)
            }
        }

        //---------------------------------------------------------------------------------
        public static bool IsRunAsAdministrator()
        {
            // Under UAC, a member of Administrators running without elevation is reported as not
            // in the role.
            var wi = WindowsIdentity.GetCurrent();
            var wp = new WindowsPrincipal(wi);

            return wp.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }

    internal static class UtilityExtensions
    {
        /// <summary>
        /// Looks up a property by name on the runtime type and returns its attribute of type T, or
        /// null when it has none; an unknown property name gives null from GetProperty, and
        /// GetCustomAttribute then throws.
        /// </summary>
        public static T GetCustomAttribute<T>(this object obj, string propertyName) where T : Attribute
        {
            var attribute = Attribute.GetCustomAttribute(obj.GetType().GetProperty(propertyName), typeof(T));

            if (attribute != null)
                return (T)attribute;

            return default(T);
        }
    }
}
