/*
 * Event data for one log line: its text, the workspace folder it belongs to and a LogMessageType
 * fixed at construction; Category stays null unless set.
 */
using System;
using GitElteraLibrary.Managers;

namespace GitElteraLibrary
{
    public class LogMessageToOutputEventArgs : EventArgs
    {
        public LogMessageToOutputEventArgs(string output, string workspaceFolder, LogMessageType logMessageType)
        {
            Output = output;
            LogMessageType = logMessageType;
            WorkspaceFolder = workspaceFolder;
        }

        public string Output { get; set; }

        public string WorkspaceFolder { get; set; }

        public LogMessageType LogMessageType { get; }

        public string Category { get; set; }
    }
}
