using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GitDevelopmentCreator.Tests
{
    /// <summary>
    /// Runs a test on its own UI thread with a message loop, finds controls by name and answers the
    /// modal dialogs a click opens.
    /// </summary>
    public static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static Thread uiThread;

        /// <summary>
        /// Runs the body on the one UI thread of the run (Mono's WinForms synchronization context
        /// stays with the thread that first made it) and pumps its messages until the body ends.
        /// </summary>
        public static void Run(Func<Task> body)
        {
            lock (work)
            {
                if (uiThread == null)
                {
                    uiThread = new Thread(() =>
                    {
                        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                        foreach (Action action in work.GetConsumingEnumerable())
                            action();
                    }) { IsBackground = true };
                    uiThread.SetApartmentState(ApartmentState.STA);
                    uiThread.Start();
                }
            }
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    Task task = body();
                    while (!task.IsCompleted)
                    {
                        Application.DoEvents();
                        Thread.Sleep(5);
                        // A dialog that nobody answers would hang the run: it is closed, then the test fails.
                        if (watch.Elapsed > TimeSpan.FromSeconds(60))
                        {
                            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                                form.Close();
                            if (watch.Elapsed > TimeSpan.FromSeconds(70))
                                throw new TimeoutException("The test did not end");
                        }
                    }
                    task.GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Close();
                        form.Dispose();
                    }
                    done.Set();
                }
            });
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static async Task Until(Func<bool> condition, string what, int milliseconds = 20000)
        {
            for (int waited = 0; !condition(); waited += 20)
            {
                if (waited > milliseconds)
                    throw new TimeoutException("Waited in vain for " + what);
                await Task.Delay(20);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ToolStripItem MenuItem(Control parent, string buttonName, string itemName)
        {
            return Find<GitDevelopmentCreator.MenuButton>(parent, buttonName).Menu.Items[itemName];
        }

        /// <summary>
        /// Until disposed of, calls the handler for each open form of type T at every tick; the
        /// forms it was called for are counted.
        /// </summary>
        public static Answerer Answer<T>(Action<T> handler) where T : Form
        {
            return new Answerer(form => { if (form is T typed) { handler(typed); return true; } return false; });
        }

        /// <summary>Clicks the button with this text on every message box that appears.</summary>
        public static Answerer AnswerMessageBoxes(string buttonText = "OK")
        {
            return new Answerer(form =>
            {
                if (!form.GetType().Name.Contains("MessageBox"))
                    return false;
                form.Controls.OfType<Button>().First(b => b.Text == buttonText).PerformClick();
                return true;
            });
        }

        public sealed class Answerer : IDisposable
        {
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            public HashSet<Form> Seen { get; } = new HashSet<Form>();

            internal Answerer(Func<Form, bool> handler)
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form.Visible && handler(form))
                            Seen.Add(form);
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
