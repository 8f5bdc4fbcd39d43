/*
 * Runs external processes on behalf of one workspace folder and waits for them to exit, either
 * hidden with stdout and stderr forwarded line by line to LogManager, or in a visible window or
 * through the shell. Each started process is recorded in the static ActiveProcesses map from
 * process id to workspace folder, and the Exited handler removes the entry again.
 * RemoveProcessesByWorkspace uses that map to kill devenv or cmd process trees still running for a
 * workspace. The map is shared by all instances and guarded by locking on itself, and
 * ProcessRequestAsync moves the blocking wait onto the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GitElteraLibrary.Managers;

namespace GitElteraLibrary
{
    public class ProcessUtility
    {
        /// <summary>
        /// Yields true only when the process starts and exits with code 0; any exception is logged
        /// and yields false.
        /// </summary>
        public async Task<bool> ProcessRequestAsync(ProcessStartInfo info, string workingFolder = "", bool createWindow = false, string title = "", bool useShellExecute = false)
        {
            return await Task.Run<bool>(() => ProcessRequest(info, workingFolder, createWindow, title, useShellExecute));
        }

        /// <summary>
        /// Keyed by process id; Add throws on an id that is already present, which ProcessRequest
        /// catches, logs and reports as false.
        /// </summary>
        public static Dictionary<int, string> ActiveProcesses { get; } = new Dictionary<int, string>();

        /// <summary>
        /// Tags every log message and every ActiveProcesses entry made by this instance.
        /// </summary>
        private readonly string workspaceFolder;

        public ProcessUtility(string workspaceFolder)
        {
            this.workspaceFolder = workspaceFolder;
        }

        private bool ProcessRequest(ProcessStartInfo info, string workingFolder = "", bool createWindow = false, string title = "", bool useShellExecute = false)
        {
            Process proc = null;
            try
            {
                // Streams are redirected only in hidden, non-shell mode, because redirection
                // cannot be combined with UseShellExecute; the flags must be set before
                // Process.Start reads them.
                if (!createWindow && !useShellExecute)
                {
                    info.RedirectStandardOutput = true;
                    info.RedirectStandardError = true;
                }
                info.UseShellExecute = useShellExecute;                 // se true usa finestra di prompt, se false non è possibile redirigere il log
                info.CreateNoWindow = !createWindow;                    // se true la finestra di prompt viene nascosta se attivado l'opzione deploy non bisogna usare createnowindow

                // The folder is replaced by its on-disk casing from GetExactPathName.
                if (!string.IsNullOrEmpty(workingFolder))
                    info.WorkingDirectory = GetExactPathName(workingFolder);                // foldere con lettere maiuscole fanno scapottare nel caso di cd di running per client

                using (proc = Process.Start(info))
                {
                    if (!string.IsNullOrEmpty(title))
                        proc.SetProcessTitle(title);
                    // Added under the lock because Proc_Exited and RemoveProcessesByWorkspace
                    // change the same map from other threads.
                    lock (ActiveProcesses)
                        ActiveProcesses.Add(proc.Id, workspaceFolder);
                    // Exited is subscribed after the entry is added, so the handler's Remove finds
                    // it; EnableRaisingEvents is needed for Exited to be raised at all.
                    proc.Exited += Proc_Exited;
                    proc.EnableRaisingEvents = true;
                    if (!createWindow && !useShellExecute)
                    {
                        proc.OutputDataReceived += proc_OutputDataReceived;
                        proc.ErrorDataReceived += proc_OutputDataReceived;
                        // Asynchronous reads keep both pipes drained while WaitForExit blocks, so
                        // the child cannot stall on a full output buffer; both streams go to the
                        // same handler.
                        proc.BeginErrorReadLine();           // reindirizza output standard, altrimenti va in default su log base
                        proc.BeginOutputReadLine();
                    }

                    // With asynchronous reads active, the parameterless WaitForExit also waits
                    // until the redirected streams reach their end.
                    proc.WaitForExit();

                    return proc.ExitCode == 0;
                }
            }
            catch (Exception e)
            {
                LogManager.LogMessage(e.Message, workspaceFolder, LogMessageType.None);
                return false;
            }
            finally
            {
                // Handlers are detached whether the process succeeded, failed or threw.
                if (proc != null)
                {
                    if (!createWindow)
                    {
                        proc.OutputDataReceived -= proc_OutputDataReceived;
                        proc.ErrorDataReceived -= proc_OutputDataReceived;
                    }
                    proc.Exited -= Proc_Exited;
                }
            }
        }

        //------------------------------------------------------------------------------
        public static void RemoveProcessesByWorkspace(string workspaceFolder)
        {
            // Quick exit before taking the lock when nothing is tracked.
            if (ActiveProcesses.Count <= 0)
                return;

            lock (ActiveProcesses)
            {
                // Walks indices from the end while entries may be removed; ElementAt re-enumerates
                // the dictionary for each index.
                for (int i = ActiveProcesses.Count - 1; i >= 0; i--)
                {
                    var proc = ActiveProcesses.ElementAt(i);
                    // Only entries whose folder equals workspaceFolder, ignoring case, are
                    // handled.
                    if (string.Compare(proc.Value, workspaceFolder, StringComparison.InvariantCultureIgnoreCase) != 0)
                        continue;

                    Process p = null;
                    try
                    {
                        // Throws ArgumentException when no process has that id; the error is
                        // logged and p stays null, so the stale entry is dropped below.
                        p = Process.GetProcessById(proc.Key);
                    }
                    catch (Exception e)
                    {
                        LogManager.LogMessage("RemoveProcessesByWorkspace exception: " + e.Message, workspaceFolder, LogMessageType.Error);
                    }
                    if (p == null)
                    {
                        ActiveProcesses.Remove(proc.Key);
                        continue;
                    }

                    // Only devenv or cmd processes, compared ignoring case, get their whole tree
                    // killed; other matching processes keep running, and this loop does not remove
                    // any entry for a live process.
                    if (string.Compare(p.ProcessName, "devenv", StringComparison.InvariantCultureIgnoreCase) == 0 || string.Compare(p.ProcessName, "cmd", StringComparison.InvariantCultureIgnoreCase) == 0)
                        Utility.KillProcessAndChildren(proc.Key);
                    // Releases the handle obtained from GetProcessById.
                    p.Dispose();
                }
            }
        }

        //------------------------------------------------------------------------------
        private void Proc_Exited(object sender, EventArgs e)
        {
            // Raised on a worker thread when a tracked process ends; its id is removed under the
            // same lock used by the other methods.
            var proc = sender as Process;
            if (proc == null)
                return;
            proc.Exited -= Proc_Exited;
            lock (ActiveProcesses)
                ActiveProcesses.Remove(proc.Id);
        }

        //------------------------------------------------------------------------------
        private void proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Data is null when a stream closes, and that null is passed to LogMessage unchanged.
            LogManager.LogMessage(e.Data, workspaceFolder, LogMessageType.None);
        }

        //------------------------------------------------------------------------------
        private static string GetExactPathName(string pathName)
        {
            // Rebuilds the path with the casing stored on disk: each segment is looked up in its
            // parent and the root is upper-cased, so "c:\dev\ws1" with folders "Dev" and "WS1"
            // becomes "C:\Dev\WS1". A path that does not exist, or any exception, returns the
            // input unchanged.
            try
            {
                if (!File.Exists(pathName) && !Directory.Exists(pathName))
                    return pathName;

                var di = new DirectoryInfo(pathName);

                if (di.Parent != null)
                {
                    return Path.Combine(
                        GetExactPathName(di.Parent.FullName),
                        di.Parent.GetFileSystemInfos(di.Name)[0].Name);
                }
                else
                {
                    return di.Name.ToUpper();
                }
            }
            catch
            {
                return pathName;
            }
        }
    }
}
