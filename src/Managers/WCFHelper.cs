/*
 * Finds the Windows share named after the workspace folder plus Resources.Standard, using WMI.
 * From the share path it derives the root folder, then runs ClickOnceDeployer's registerwcf
 * command for the NetworkService account. The calling thread blocks until that command exits.
 * Failures after the path check are logged, not thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using GitElteraLibrary.Properties;

namespace GitElteraLibrary.Managers
{
    class WCFHelper
    {
        internal static void RegisterWcfNamespaces(string workspaceFolder)
        {
            // The workspace name is the last path segment, so a folder ending in a backslash
            // yields an empty name.
            int pos = workspaceFolder.LastIndexOf(@"\");

            if (pos < 0)
            {
                LogManager.LogMessage("Invalid path during shared folder creation", workspaceFolder, LogMessageType.Error);
                return;
            }

            try
            {
                string workspace = workspaceFolder.Substring(pos + 1);
                string user = "NetworkService";
                string shareNameRoot = String.Format("{0}_{1}", workspace, Resources.Standard);

                String path = String.Empty;
                // Backslashes and single quotes are escaped because the share name sits inside a
                // quoted WQL string.
                using (var searcher = new ManagementObjectSearcher(string.Format("Select * from Win32_Share where Name = '{0}'", shareNameRoot.Replace("\\", "\\\\").Replace("'", "\\'"))))
                using (ManagementObjectCollection resultSearch = searcher.Get())
                {
                    // Exactly one matching share is required; otherwise the method returns without
                    // logging.
                    if (resultSearch.Count == 0 || resultSearch.Count > 1)
                        return;

                    foreach (var share in resultSearch)
                    {
                        path = (String)share["Path"];
                    }
                }

                // Every occurrence of the backslash plus Resources.Standard is removed from the
                // share path to get the root.
                string root = path.Replace(@"\" + Resources.Standard, String.Empty);
                string clickOnceDaemonPath = Path.Combine(root, "Apps", "ClickOnceDeployer", "ClickOnceDeployer.Exe");
                string arg = string.Format("registerwcf  /root \"{0}\" /user \"{1}\"", root, user);

                // Start the child process.
                using (Process p = Process.Start(clickOnceDaemonPath, arg))
                {
                    // Blocks until the deployer exits; the exit code is not checked.
                    p.WaitForExit();
                }
            }
            catch (Exception e)
            {
                LogManager.LogMessage("RegisterWcf Failed: " + e.Message, workspaceFolder, LogMessageType.Error);
            }
        }
    }
}
