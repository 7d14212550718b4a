using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ObdeVik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObdeVik.Tests
{
    /// <summary>
    /// Runs the program's windows on one thread of their own, as Mono's WinForms needs, and answers
    /// its modal dialogs.
    /// </summary>
    static class App
    {
        static bool programStarted;

        /// <summary>
        /// Starts the program through Program.Main, which makes ObdeVik the entry assembly that
        /// FileIO reads, runs atFirstIdle on its main window and closes it.
        /// </summary>
        public static void RunProgram(Action<FMain> atFirstIdle)
        {
            OnUiThread(() =>
            {
                EventHandler idle = null;
                idle = (s, e) =>
                {
                    Application.Idle -= idle;
                    var form = Application.OpenForms.OfType<FMain>().Single();
                    try { atFirstIdle(form); }
                    finally { form.Close(); }
                };
                Application.Idle += idle;
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(FMain).Assembly.Location);
            });
            programStarted = true;
        }

        /// <summary>Opens a new main window, runs the scenario on its thread and closes it.</summary>
        public static void Run(Action<FMain> scenario)
        {
            if (!programStarted)
                RunProgram(f => { });
            OnUiThread(() =>
            {
                var form = new FMain();
                try
                {
                    form.Show();
                    Application.DoEvents();
                    scenario(form);
                }
                finally
                {
                    Analyser.CloseConnection();
                    form.windowLog?.Dispose();
                    form.Dispose();
                }
            });
        }

        static void OnUiThread(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure is TargetInvocationException && failure.InnerException != null)
                failure = failure.InnerException;
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>Pumps messages until the condition holds, or fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, string what, int timeoutMs = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Answers each modal window that opens while it is active: the handler sees the window and
        /// returns the button text to click, or null to close it. Every window is listed in Seen as
        /// "caption: message".
        /// </summary>
        public sealed class Dialogs : IDisposable
        {
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            public readonly List<string> Seen = new List<string>();

            public Dialogs(Func<Form, string> answer)
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        var message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                        Seen.Add(form.Text + ": " + message);
                        string button = answer(form);
                        var target = button == null ? null : Controls<Button>(form).FirstOrDefault(b => b.Text.Replace("&", "") == button);
                        if (target != null)
                            target.PerformClick();
                        else
                            form.Close();
                    }
                };
                timer.Start();
            }

            public Dialogs(string button) : this(f => button) { }

            public void Dispose() => timer.Dispose();
        }

        public static IEnumerable<T> Controls<T>(Control parent) where T : Control =>
            parent.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(Controls<T>(c)));

        public static T Find<T>(Control parent, string name) where T : Control =>
            (T)parent.Controls.Find(name, true).Single();

        public static ToolStripItem Menu(FMain form, string name) =>
            AllItems(form.Menus.Items).Single(i => i.Name == name);

        static IEnumerable<ToolStripItem> AllItems(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? AllItems(m.DropDownItems) : new ToolStripItem[0]));

        /// <summary>Raises a protected On... event method, as the control does when the user acts.</summary>
        public static void Raise(object control, string method) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null)
                .Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>Chooses the port in PORT as the user does.</summary>
        public static void ChoosePort(FMain form, string port)
        {
            form.CB_COMPort.SelectedItem = form.CB_COMPort.Items.Cast<object>().Single(p => p.ToString() == port);
            Application.DoEvents();
        }
    }
}
