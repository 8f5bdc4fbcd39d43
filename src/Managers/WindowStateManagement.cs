/*
 * Disables a workspace control while a long procedure runs, logs its start and duration, and
 * raises static started and completed events. Construction disables the control and raises the
 * start event. Dispose re-enables the control, regenerates its log and raises the completion
 * event.
 */
using GitDevelopmentCreator;
using System;
using System.Windows.Forms;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// With this class can deactivate window controls while an industrial intensive procedure is taking place.
    /// </summary>
    public class WindowStateManagement : IDisposable
    {
        /// <summary>
        /// Static, so subscribers hear about procedures on every workspace; the sender passed is
        /// always null.
        /// </summary>
        public static event EventHandler<EventArgs> ProcedureStarted;
        public static event EventHandler<EventArgs> ProcedureCompleted;
        SingleWorkspaceUserControl control;
        private string message = string.Empty;
        private DateTime startDate;
        private DateTime endDate;
        public WindowStateManagement(SingleWorkspaceUserControl control, string message = "")
        {
            this.message = message;
            this.control = control;
            control.SetEnabledAll(false);
            ProcedureStarted?.Invoke(null, EventArgs.Empty);
            startDate = DateTime.Now;
            LogManager.LogMessage("Procedure " + message + " started at: " + startDate.ToLongTimeString(), control.WorkspaceFolder, LogMessageType.Info);
        }

        public void Dispose()
        {
            if (control == null) return;
            // BeginInvoke posts the finish to the control's UI thread, so Dispose can run on a
            // worker thread and returns without waiting; the measured duration therefore includes
            // any time the post spends queued.
            control.BeginInvoke(new MethodInvoker(() =>
            {
                endDate = DateTime.Now;
                double seconds = (endDate - startDate).TotalSeconds;
                LogManager.LogMessage($"____Procedure  {message} completed in {seconds} seconds, at: {endDate.ToLongTimeString()}____", control.WorkspaceFolder, LogMessageType.Info);
                control.SetEnabledAll(true);
                this.control.GenerateLog();

                ProcedureCompleted?.Invoke(null, EventArgs.Empty);
            }));

        }
    }
}
