/*
 * Subscribes to the static LogManager.LogToOutput event on construction and keeps only messages
 * whose WorkspaceFolder equals the given folder, until Dispose unsubscribes; a capture left
 * undisposed would keep collecting from later tests.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using GitElteraLibrary;
using GitElteraLibrary.Managers;

namespace GitDevelopmentCreator.Tests
{
    /// <summary>Collects what LogManager hands to its listeners for one workspace.</summary>
    public sealed class LogCapture : IDisposable
    {
        readonly string workspaceFolder;
        /// <summary>
        /// A concurrent queue, since the event can be raised on another thread while the test
        /// reads.
        /// </summary>
        public ConcurrentQueue<LogMessageToOutputEventArgs> Messages { get; } = new ConcurrentQueue<LogMessageToOutputEventArgs>();

        public LogCapture(string workspaceFolder)
        {
            this.workspaceFolder = workspaceFolder;
            LogManager.LogToOutput += OnLog;
        }

        void OnLog(object sender, LogMessageToOutputEventArgs e)
        {
            if (e.WorkspaceFolder == workspaceFolder)
                Messages.Enqueue(e);
        }

        public string Text => string.Join("\n", Messages.Select(m => m.Output));

        /// <summary>Waits a little for output that a process hands on after it ended.</summary>
        public bool WaitFor(string text, int milliseconds = 5000)
        {
            // Polls every 50 ms; with the default 5000 that is up to 100 checks, then one final
            // check.
            for (int waited = 0; waited < milliseconds; waited += 50)
            {
                if (Text.Contains(text))
                    return true;
                Thread.Sleep(50);
            }
            return Text.Contains(text);
        }

        public void Dispose()
        {
            LogManager.LogToOutput -= OnLog;
        }
    }
}
