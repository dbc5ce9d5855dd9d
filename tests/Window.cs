using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MaildirMigrator.Tests
{
    /// <summary>
    /// The real MainWindow, shown as the program shows it, on the tests' one STA thread; members are reached by reflection.
    /// Modal dialogs that open meanwhile are answered with <see cref="Answer"/> and their texts kept in <see cref="Dialogs"/>.
    /// </summary>
    public sealed class Window : IDisposable
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Static, so the UI thread and its control live for the whole test process. The assembly
        /// attribute turns off parallel tests, so only one window is current at a time.
        /// </summary>
        private static Control ui;
        /// <summary>
        /// The window whose dialogs the timer answers; null between tests.
        /// </summary>
        private static Window current;
        public MainWindow Form;
        public readonly List<string> Dialogs = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        /// <summary>Answers Mono's <see cref="FileDialog"/> with <see cref="FileAnswer"/>, typed into its name box and opened.</summary>
        public FileDialog FileDialog;
        public string FileAnswer;

        private static void StartUiThread()
        {
            // The UI thread is started only once per process.
            if (ui != null)
                return;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                ui = new Control();
                // A handle is needed before Invoke can marshal calls onto this thread.
                ui.CreateControl();
                // This timer ticks on the UI thread every 100 ms, even inside a modal dialog's
                // loop, since that loop runs this thread's messages.
                var watcher = new System.Windows.Forms.Timer { Interval = 100 };
                watcher.Tick += (s, e) => AnswerDialogs();
                watcher.Start();
                ready.Set();
                Application.Run();
            });
            // Windows Forms dialogs and drag and drop need an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            // Background, so the never-ending message loop does not keep the test process alive.
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public Window()
        {
            StartUiThread();
            current = this;
            Ui(() =>
            {
                Form = new MainWindow();
                Form.Show();
            });
        }

        private static void AnswerDialogs()
        {
            var w = current;
            if (w == null)
                return;
            var open = new List<Form>();
            // Collected first, because closing forms while enumerating OpenForms would change the
            // collection under the loop.
            foreach (Form f in Application.OpenForms)
                if (f != w.Form && f.Modal)
                    open.Add(f);
            foreach (var f in open)
            {
                var text = f.Text;
                // A message box keeps its text in string fields, not only in Text, so every string
                // field is recorded.
                foreach (var field in f.GetType().GetFields(All))
                    if (field.FieldType == typeof(string))
                        text += "\n" + field.GetValue(f);
                lock (w.Dialogs)
                    w.Dialogs.Add(text);
                // Mono's file dialog is answered by typing FileAnswer and pressing open; it is not
                // closed with Answer.
                if (w.FileDialog != null && f.GetType().Name == "DialogForm")
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(w.FileDialog)).Text = w.FileAnswer;
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", All).Invoke(w.FileDialog, new object[] { null, EventArgs.Empty });
                    continue;
                }
                var answer = w.Answer;
                // Answer is copied now, so a later change in the test does not alter a close that
                // is already queued.
                Action close = () => { f.DialogResult = answer; f.Close(); };
                if (f.InvokeRequired)
                    f.BeginInvoke(close);   // a box a run shows on its own thread
                else
                    close();
            }
        }

        /// <summary>Runs on the window's thread.</summary>
        public static T Ui<T>(Func<T> f)
        {
            // Invoke blocks until the call is done; an exception it throws comes back to the
            // caller.
            return (T)ui.Invoke(f);
        }

        public static void Ui(Action a)
        {
            ui.Invoke(a);
        }

        public object Get(string name)
        {
            var t = typeof(MainWindow);
            var field = t.GetField(name, All);
            if (field != null)
                return field.GetValue(Form);
            // Falls back to a property. A name that is neither a field nor a property fails here
            // with a null reference.
            return t.GetProperty(name, All).GetValue(Form);
        }

        public T Get<T>(string name)
        {
            return (T)Get(name);
        }

        public void Set(string name, object value)
        {
            var t = typeof(MainWindow);
            var field = t.GetField(name, All);
            if (field != null)
                field.SetValue(Form, value);
            else
                t.GetProperty(name, All).SetValue(Form, value);
        }

        /// <summary>Calls a member method on the window's thread.</summary>
        public object Call(string name, params object[] args)
        {
            var method = typeof(MainWindow).GetMethod(name, All);
            return Ui(() => method.Invoke(method.IsStatic ? null : Form, args));
        }

        /// <summary>
        /// Starts a run with <paramref name="start"/> on the window's thread and returns the run's thread, read there before a run
        /// that has already ended can set workThread back to null: at once after the start, or, for the starts that make the thread
        /// later (after the Office 365 sign-in, or from the wizard's background worker) as they mark the Start button "Please wait...".
        /// </summary>
        public Thread Run(Action start)
        {
            Thread run = null;
            // Runs on the UI thread when the Start button's text changes, and keeps the first
            // thread seen.
            EventHandler started = (s, e) => run = run ?? Get<Thread>("workThread");
            var button = Get<Button>("btnConvert");
            Ui(() =>
            {
                button.TextChanged += started;
                start();
                run = run ?? Get<Thread>("workThread");
            });
            // Waits up to 600 × 50 ms = 30 s. run is read on the UI thread, where the handler
            // writes it.
            for (int i = 0; i < 600 && Ui(() => run) == null; i++)
                Thread.Sleep(50);
            // Unhooked, so later text changes no longer touch this run.
            Ui(() => button.TextChanged -= started);
            Assert.NotNull(run);
            return run;
        }

        public void Dispose()
        {
            Ui(() => Form.Dispose());
            // Cleared before the collection, so the timer stops answering for this disposed
            // window.
            current = null;
            // finalize the window's fonts now, while the UI thread waits: libgdiplus can crash when
            // the finalizer frees fonts while another thread is in fontconfig
            Ui(() => { GC.Collect(); GC.WaitForPendingFinalizers(); });
        }
    }
}
