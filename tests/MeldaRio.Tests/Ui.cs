using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeldaRio.Tests
{
    /// <summary>
    /// Drives the real form under Mono: reaches its private controls and handlers, and answers
    /// the modal boxes it opens (message boxes, file and folder dialogs) from a WinForms timer,
    /// which keeps ticking inside their modal loops.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Both visibilities are needed because the form's controls and handlers are private.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public static readonly List<string> Shown = new List<string>();
        static readonly Queue<object> answers = new Queue<object>();
        [ThreadStatic] static System.Windows.Forms.Timer timer; // a WinForms timer ticks on the thread that made it

        /// <summary>Queues answers: a DialogResult for a message box, a path for a file or folder dialog.</summary>
        public static void Answer(params object[] next)
        {
            foreach (object a in next)
                answers.Enqueue(a);
            // Only one timer runs per thread, so later calls only add answers to the queue.
            if (timer != null)
                return;
            timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerOpenBoxes();
            timer.Start();
        }

        static void AnswerOpenBoxes()
        {
            // The list is copied first because setting DialogResult closes a box, which changes
            // OpenForms during the loop.
            foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
            {
                // Boxes are recognized only by type name and read through private fields, so this
                // depends on the WinForms implementation's internal names.
                if (box.GetType().Name == "MessageBoxForm")
                {
                    Shown.Add((string)Field(box, "msgbox_text"));
                    // A queued path at the front is left for a file dialog. With no DialogResult
                    // queued, the box gets OK.
                    box.DialogResult = answers.Count > 0 && answers.Peek() is DialogResult ? (DialogResult)answers.Dequeue() : DialogResult.OK;
                }
                else if (box.GetType().Name == "DialogForm" && box.Visible)
                {
                    object dialog = Field(box, "owner");
                    // With no path queued, the dialog is cancelled.
                    string path = answers.Count > 0 && answers.Peek() is string ? (string)answers.Dequeue() : null;
                    Shown.Add(dialog.GetType().Name);
                    if (path == null)
                        box.DialogResult = DialogResult.Cancel;
                    else if (dialog is FolderBrowserDialog)
                    {
                        SetField(dialog, "selectedPath", path);
                        box.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        ((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
                        // The name is typed and the Open/Save handler is run, so the dialog closes
                        // itself as it would on a user's click.
                        Call(dialog, "OnClickOpenSaveButton", null, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>Creates and shows the main form, as Program.Main does, and clears what was shown before.</summary>
        public static frmMailBoxFrdm Start()
        {
            Shown.Clear();
            answers.Clear();
            // Called with no answers, this only starts the timer, so boxes raised while the form
            // loads get OK.
            Answer();
            var form = new frmMailBoxFrdm();
            form.Show();
            // This gives the form's load events and any startup box time to run.
            Pump(300);
            return form;
        }

        public static void Close(Form form)
        {
            form.Close();
            Pump(100);
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)Field(owner, name);
        }

        static FieldInfo FieldOf(object owner, string name)
        {
            Type type = owner.GetType();
            // The name must exist on the type or one of its bases; otherwise the walk runs past
            // object and throws.
            while (type.GetField(name, Any) == null)
                type = type.BaseType;
            return type.GetField(name, Any);
        }

        public static object Field(object owner, string name)
        {
            return FieldOf(owner, name).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            FieldOf(owner, name).SetValue(owner, value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            Type type = owner.GetType();
            while (type.GetMethod(name, Any) == null)
                type = type.BaseType;
            return type.GetMethod(name, Any).Invoke(owner, args);
        }

        /// <summary>Clicks a button or menu item of the form and lets the events it starts run.</summary>
        public static void Click(Form form, string name)
        {
            object item = Field(form, name);
            if (item is ToolStripItem)
                ((ToolStripItem)item).PerformClick();
            else
            {
                // as the user does: bring its tab to the front first
                for (Control c = (Control)item; c != null; c = c.Parent)
                    if (c is TabPage)
                        ((TabControl)c.Parent).SelectedTab = (TabPage)c;
                ((Button)item).PerformClick();
            }
            Pump(100);
        }

        /// <summary>Opens the stand-in board's port from the Port tab, as the user does.</summary>
        public static void Connect(Form form, string port = Board.Port)
        {
            Get<ComboBox>(form, "comPortComboBox").Text = port;
            Click(form, "btnOpenComm");
            // This fails after the default five seconds if the version label stays empty.
            WaitFor(() => Get<Label>(form, "lblISFVer").Text != "", "the board's version");
        }

        /// <summary>Runs the message loop for a while.</summary>
        public static void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs the message loop until the condition holds; fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, string what, int ms = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The timeout is checked only while the condition is false, so a condition that
                // already holds never fails.
                Assert.True(watch.ElapsedMilliseconds < ms, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
