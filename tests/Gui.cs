using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AddOverlayPlugin.Tests
{
    /// <summary>
    /// A test's own folders (profiles, printers, program files) and printer name. The registry
    /// keys of that printer and the window position go when it is disposed.
    /// </summary>
    public class Sandbox : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "aop-" + Guid.NewGuid().ToString("N"));
        public readonly string Printer = "Test" + Guid.NewGuid().ToString("N");

        public Sandbox()
        {
            Directory.CreateDirectory(Dir);
            MyUtils.argPrinter = Printer;
            XMLProfile.profilesFolder = Path.Combine(Dir, "profiles");
            Environment.SetEnvironmentVariable("EDOCPORT32_ROOT", Path.Combine(Dir, "ports"));
            Environment.SetEnvironmentVariable("ProgramFiles", Path.Combine(Dir, "pf"));
            Registry.CurrentUser.DeleteSubKeyTree(MyUtils.CoordsKey, false);
        }

        /// <summary>
        /// Runs the program's start with these arguments and this test's printer.
        /// </summary>
        public void Start(params string[] args)
        {
            Program.Main(args.Concat(new[] { "/printer=" + Printer }).ToArray());
        }

        public string InDir(params string[] parts)
        {
            return Path.Combine(new[] { Dir }.Concat(parts).ToArray());
        }

        public RegistryKey PrinterKey()
        {
            return Registry.CurrentUser.OpenSubKey(MyUtils.regPath + "\\" + Printer);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(MyUtils.regPath + "\\" + Printer, false);
            Registry.CurrentUser.DeleteSubKeyTree(MyUtils.CoordsKey, false);
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Drives the program's dialogs as a person would, from timers while the start runs.
    /// </summary>
    public static class Gui
    {
        /// <summary>
        /// Runs start; each step in turn acts on the newest visible form once it is another form
        /// than the previous step's and than those of the steps still running (waiting on a modal
        /// dialog that a later step answers). Every step must have run when start returns.
        /// </summary>
        public static void Run(Action start, params Action<Form>[] steps)
        {
            int next = 0;
            Form last = null;
            List<Form> running = new List<Form>();
            ExceptionDispatchInfo failure = null;
            List<Timer> timers = new List<Timer>();

            Action<Exception> fail = delegate(Exception e)
            {
                if ( failure == null ) failure = ExceptionDispatchInfo.Capture(e);
                foreach ( Form f in Application.OpenForms.Cast<Form>().ToList() ) f.Close();
            };

            for ( int i = 0; i < steps.Length; i++ )
            {
                int index = i;
                Timer timer = new Timer();
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if ( next != index || form == null || form == last || running.Contains(form) ) return;
                    timer.Stop();
                    next++;
                    last = form;
                    running.Add(form);
                    try { steps[index](form); }
                    catch ( Exception e ) { fail(e); }
                    running.Remove(form);
                };
                timers.Add(timer);
            }

            Timer watchdog = new Timer();
            watchdog.Interval = 20000;
            watchdog.Tick += delegate { watchdog.Stop(); fail(new TimeoutException("a dialog was left open at step " + next)); };
            timers.Add(watchdog);

            timers.ForEach(t => t.Start());
            try { start(); }
            finally { timers.ForEach(t => t.Dispose()); }

            if ( failure != null ) failure.Throw();
            Assert.Equal(steps.Length, next);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        /// <summary>
        /// Clicks the button of a message box (or any form) whose text, without "&amp;", is given.
        /// </summary>
        public static void Answer(Form box, string button)
        {
            AllControls(box).OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        /// <summary>
        /// A step that checks a message box's message and clicks one of its buttons.
        /// </summary>
        public static Action<Form> Says(string message, string button)
        {
            return box =>
            {
                Assert.Equal(message, MessageText(box));
                Answer(box, button);
            };
        }

        /// <summary>
        /// The message of a Mono message box.
        /// </summary>
        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach ( Control c in parent.Controls )
            {
                yield return c;
                foreach ( Control child in AllControls(c) ) yield return child;
            }
        }
    }
}
