using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PelmeLio.Tests
{
    /// <summary>
    /// Runs test bodies on one long-lived UI thread, so every form and control lives on the
    /// thread that made it, and reaches the forms' private controls and handlers.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            var thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); } catch (Exception ex) { error = ex; }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                throw new Exception(error.Message, error);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Calls a private handler such as bt_save_Click(sender, e); the sender is the
        /// owner unless given.</summary>
        public static void Call(object owner, string handler, EventArgs e = null, object sender = null)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(owner, new object[] { sender ?? owner, e ?? EventArgs.Empty });
        }

        /// <summary>
        /// Application.Exit leaves a quit message behind that would end the next message loops at
        /// once (a modal loop passes it on); a throw-away main loop takes it.
        /// </summary>
        public static void TakeQuit()
        {
            using (var dialogs = new Dialogs())
            using (var form = new Form())
            {
                dialogs.Handle = f => f == form ? f.Close : (Action)null;
                Application.Run(form);
            }
        }
    }

    /// <summary>
    /// Closes every modal window that opens while it lives (message boxes and dialogs), answering
    /// each with the next of the given answers (then with the last one), and records what it saw:
    /// a message box as "caption|text", any other window as its type name. For a window that Handle
    /// gives an action, that action runs instead.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private static readonly FieldInfo messageText = typeof(Form).Assembly
            .GetType("System.Windows.Forms.MessageBox+MessageBoxForm")
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        private readonly Queue<DialogResult> answers;
        private DialogResult last = DialogResult.OK;
        public readonly List<string> Seen = new List<string>();
        private readonly List<Form> seenForms = new List<Form>();
        public Func<Form, Action> Handle = f => null;

        public Dialogs(params DialogResult[] answers)
        {
            this.answers = new Queue<DialogResult>(answers);
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                foreach (Form f in open.Where(f => !done.Contains(f)))
                {
                    // A window without a modal loop waits until no modal window is open above it.
                    if (!f.Modal && open.Any(o => o.Modal)) continue;
                    done.Add(f);
                    seenForms.Add(f);
                    bool isMessage = messageText.DeclaringType.IsInstanceOfType(f);
                    Seen.Add(isMessage ? f.Text + "|" + messageText.GetValue(f) : f.GetType().Name);
                    // Mono does not run a timer again while its Tick runs, so what the test does
                    // with the window (and any message box that opens from it) runs afterwards.
                    Action act = Handle(f);
                    if (act != null) f.BeginInvoke(act);
                    if (act != null || !f.Modal) continue;
                    if (this.answers.Count > 0) last = this.answers.Dequeue();
                    f.DialogResult = isMessage ? last : DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        public string Messages => string.Join("\n", Seen);

        /// <summary>Also disposes the windows it saw: Mono's finalizer of an owned dialog that
        /// was never disposed touches its disposed owner and ends the process.</summary>
        public void Dispose()
        {
            timer.Dispose();
            foreach (Form f in seenForms.Where(f => !f.IsDisposed))
                f.Dispose();
        }
    }
}

namespace PelmeLio.Tests
{
    /// <summary>The program's static Program class, which is internal to it.</summary>
    public static class Prog
    {
        public static readonly Type Type = typeof(Core.cs_accessories).Assembly.GetType("PelmeLio.Program");

        public static T Get<T>(string name)
        {
            var field = Type.GetField(name);
            return (T)(field != null ? field.GetValue(null) : Type.GetProperty(name).GetValue(null));
        }

        public static void Set(string name, object value)
        {
            Type.GetField(name).SetValue(null, value);
        }

        public static void Main()
        {
            Type.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }
    }
}

namespace PelmeLio.Tests
{
    /// <summary>
    /// Every test class is in this one collection, so the tests run one at a time, behind the
    /// licence gate through a started trial, from a working folder under the throw-away HOME where
    /// the program's C:\ZALNEVEL\ files land (the runner itself starts in the tests' own folder).
    /// </summary>
    [Xunit.CollectionDefinition("ui")]
    public class UiCollection : Xunit.ICollectionFixture<WorkFolder> { }

    public class WorkFolder
    {
        public WorkFolder()
        {
            string folder = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "work");
            System.IO.Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            Core.LicenseManager.StartTrial();
        }
    }
}
