/*
 * Sets up IIS for a workspace on a worker thread. It reads the virtual-folder list next to the
 * executing assembly and keeps the entries for this repository type. It makes sure an application
 * named after the workspace folder exists under the default site, and adds each missing virtual
 * directory mapped to a subfolder of the workspace. All changes are committed together. It returns
 * true on success, or false after logging any error.
 */
using GitElteraLibrary.Properties;
using Microsoft.Web.Administration;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// Creates a workspace's IIS application, named as the workspace folder, and its virtual
    /// folders, listed in the file beside the program that Resources.VirtualDirectoriesFileName names.
    /// </summary>
    public static class IisManager
    {
        public static async Task<bool> CreateIISVirtualFolders(string workspaceFolder, bool isCloud)
        {
            return await Task.Run(() =>
            {
                try
                {
                    // Location is the assembly's file path, so its Parent is the folder that holds
                    // the list.
                    string listFile = Path.Combine(new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName, Resources.VirtualDirectoriesFileName);
                    string repoType = isCloud ? ConstStrings.Cloud : ConstStrings.Desktop;
                    var folders = XDocument.Load(listFile).Root.Elements("VirtualDirectory")
                        .Where(f => string.IsNullOrEmpty((string)f.Attribute("RepoType")) || (string)f.Attribute("RepoType") == repoType);

                    using (ServerManager serverManager = new ServerManager())
                    {
                        // A missing "Default Web Site" gives null and falls back to the first
                        // site. With no sites at all, Sites[0] throws and ends in the catch.
                        Site site = serverManager.Sites["Default Web Site"] ?? serverManager.Sites[0];
                        // For example, a workspace folder C:\Work\Alpha gives the application path
                        // "/Alpha".
                        string applicationPath = "/" + new DirectoryInfo(workspaceFolder).Name;
                        // An existing application is reused and its physical path is left as it
                        // is.
                        Application application = site.Applications[applicationPath] ?? site.Applications.Add(applicationPath, workspaceFolder);
                        foreach (XElement folder in folders)
                        {
                            string path = "/" + (string)folder.Attribute("Name");
                            // Existing directories are skipped without updating their path, so
                            // running this again adds only new entries.
                            if (application.VirtualDirectories[path] != null)
                                continue;
                            application.VirtualDirectories.Add(path, Path.Combine(workspaceFolder, (string)folder.Attribute("Path")));
                            LogManager.LogMessage("Virtual folder " + site.Name + applicationPath + path + " created", workspaceFolder, LogMessageType.Info);
                        }
                        // Nothing reaches IIS until this commit; an exception before it discards
                        // every addition.
                        serverManager.CommitChanges();
                    }
                    return true;
                }
                catch (Exception e)
                {
                    LogManager.LogMessage("Unable to create IIS virtual folders: " + e.Message, workspaceFolder, LogMessageType.Error);
                    return false;
                }
            });
        }
    }
}
