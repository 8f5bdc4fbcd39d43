/*
 * Event data carrying one workspace folder path, used by the WorkspaceRemoved events and set in
 * the constructor.
 */
using System;

namespace GitElteraLibrary
{
    public class WorkspaceActionEventArgs : EventArgs
    {
        public WorkspaceActionEventArgs(string workspaceFolder)
        {
            WorkspaceFolder = workspaceFolder;
        }
        public string WorkspaceFolder { get; set; }
    }
}
