/*
 * Rich text box that shows log messages for one workspace and category, batching them in a queue.
 * LogOutput filters each message and marshals it onto the UI thread, where it is queued. A 100 ms
 * timer drains the queue, gathering consecutive Simple messages into one plain append and writing
 * every other type in its own colour and font. The queue is also drained early once it holds 500
 * messages.
 */
using GitElteraLibrary.Managers;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GitElteraLibrary.UserControls
{
    public class EnhancedRichTextBox : RichTextBox
    {
        public string Category { get; set; }
        public string WorkspaceFolder { get; set; }
        private const int _maxCapacity = 500;
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private ConcurrentQueue<LogMessageToOutputEventArgs> _messageQueue = new ConcurrentQueue<LogMessageToOutputEventArgs>();
        private bool _queueEmptying;
        private StringBuilder _stringBuilder = new StringBuilder();

        public EnhancedRichTextBox()
        {
            _timer.Interval = 100;
            _timer.Tick += Timer_Tick;
            _timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            EmptyQueue();
        }

        /// <summary>
        /// Drops messages with null Output and messages tagged for another workspace; the
        /// comparison ignores case, and an empty tag matches any workspace. It also drops messages
        /// whose category differs from Category, and a category that is empty on one side but set
        /// on the other counts as a mismatch. BeginInvoke needs the control's handle to exist.
        /// </summary>
        public void LogOutput(LogMessageToOutputEventArgs e, string workspaceFolder)
        {
            if (e.Output == null || (!string.IsNullOrEmpty(e.WorkspaceFolder)
                && string.Compare(e.WorkspaceFolder, workspaceFolder, StringComparison.InvariantCultureIgnoreCase) != 0))
                return;
            if ((string.IsNullOrEmpty(Category) && !string.IsNullOrEmpty(e.Category)) || (!string.IsNullOrEmpty(Category) && string.IsNullOrEmpty(e.Category))
                || (!string.IsNullOrEmpty(Category) && !string.IsNullOrEmpty(e.Category) && string.Compare(Category, e.Category, StringComparison.InvariantCultureIgnoreCase) != 0))
                return;
            this.BeginInvoke(new MethodInvoker(() =>
            {
                QueueMessage(e);      
            }));
        }

        private void EmptyQueue()
        {
            // The _queueEmptying flag and the stopped timer guard against starting a second drain
            // while one runs. Both are restored at the end.
            if (_queueEmptying == false && _messageQueue.Count > 0)
            {
                _timer.Stop();
                _queueEmptying = true;
                while (_messageQueue.Count > 0)
                {
                    if (_messageQueue.TryDequeue(out LogMessageToOutputEventArgs output))
                    {
                        // Example: Simple, Simple, Error produces one append of two lines in the
                        // default style, then the error line in its own colour and font.
                        if (output.LogMessageType == LogMessageType.Simple)
                            _stringBuilder.AppendLine(output.Output);
                        else
                        {
                            AppendText(_stringBuilder.ToString());
                            _stringBuilder.Clear();
                            AppendText(output.Output + Environment.NewLine, LogManager.GetColorFromMessageType(output.LogMessageType), LogManager.GetFontFromMessageType(output.LogMessageType, Font));
                        }                          
                    }
                }
                // Flushes the Simple lines left after the last styled message.
                AppendText(_stringBuilder.ToString());
                _stringBuilder.Clear();
                _queueEmptying = false;
                _timer.Start();
            }
        }

        private void QueueMessage(LogMessageToOutputEventArgs e)
        {
            // Drains the queue at capacity before enqueuing. Because this runs on the UI thread
            // through BeginInvoke, the timer cannot tick at the same time.
            if (_messageQueue.Count >= _maxCapacity)
            {
                EmptyQueue();
            }
            _messageQueue.Enqueue(e);            
        }
      
        private void AppendText(string text, Color color, Font font)
        {
            // Moving the caret to the end with an empty selection makes the font and colour apply
            // only to the appended text.
            this.SelectionStart = this.TextLength;
            this.SelectionLength = 0;

            SelectionFont = font;
            SelectionColor = color;
            AppendText(text);
            // The colour and font are reset to ForeColor and Font for later text.
            SelectionColor = ForeColor;
            SelectionFont = Font;
        }

        private void AppendText(string text, Color color)
        {
            this.SelectionStart = this.TextLength;
            this.SelectionLength = 0;
            SelectionColor = color;
            AppendText(text);
            SelectionColor = ForeColor;
        }
    }
}
