using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using Xunit;

namespace CHTEditor.Tests
{
    /// <summary>
    /// Puts the registry in the state of a device with the home tab installed, and lets a test act
    /// on the screens as a user would: click rows, pick menu items, answer dialogs.
    /// </summary>
    public abstract class EditorTest : IDisposable
    {
        /// <summary>
        /// Covers private and static members alike, so the lookups below reach fields and handlers
        /// whatever their access.
        /// </summary>
        protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        protected static readonly string Folder = Path.GetDirectoryName(typeof(CHTEditor_MainWindow).Assembly.Location);
        /// <summary>
        /// Deleted before and after each test, so a language chosen in one test never carries into
        /// the next.
        /// </summary>
        protected static readonly string LanguageFile = Path.Combine(Folder, "language.txt");

        protected EditorTest()
        {
            // The false argument makes each delete do nothing when the key is absent, as on a
            // first run.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\HTC", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\HTC", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Jordan Sample", false);
            Registry.ClassesRoot.DeleteSubKeyTree(".cht", false);
            Registry.ClassesRoot.DeleteSubKeyTree("chtfile", false);
            File.Delete(LanguageFile);
            SetHome("Pebble.HomeVersion", "1.8.5.1");
            SetHome("CHTE.Language", "english");
        }

        public virtual void Dispose()
        {
            File.Delete(LanguageFile);
        }

        protected static void SetHome(string Name, object Value)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");
            // SetValue picks the registry kind from the value's type: an int becomes a DWORD and a
            // string a string value.
            key.SetValue(Name, Value);
            key.Close();
        }

        protected static object GetHome(string Name)
        {
            // OpenSubKey returns null for a missing key; the constructor's seeding creates this
            // one, so it exists.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\HTC\Manila");
            object value = key.GetValue(Name);
            key.Close();
            return value;
        }

        protected static void SetQuickLink(int Index, int ServiceType, string ExePath)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\HTC\Manila\Home\" + Index);
            key.SetValue("ContactFavorType", 0);
            key.SetValue("ContactOid", "");
            key.SetValue("DispName", "Link " + Index);
            key.SetValue("ExePath", ExePath);
            key.SetValue("HomeServiceType", ServiceType);
            key.SetValue("IconPath", "");
            key.SetValue("Index", Index);
            key.SetValue("IsNeedRefresh", 0);
            key.SetValue("IsReadOnly", 0);
            key.SetValue("IsSet", 1);
            key.Close();
        }

        protected static T Get<T>(object Owner, string Name)
        {
            return (T)Owner.GetType().GetField(Name, Any).GetValue(Owner);
        }

        protected static CHTSettings Settings(CHTEditor_MainWindow Window)
        {
            return Get<CHTSettings>(Window, "mSettings");
        }

        protected static object Call(object Owner, string Name, params object[] Args)
        {
            return Owner.GetType().GetMethod(Name, Any).Invoke(Owner, Args);
        }

        /// <summary>The user's click on a row of a list.</summary>
        protected static void Click(SensePanelBase Item)
        {
            typeof(SensePanelBase).GetMethod("UserClick", Any).Invoke(Item, null);
        }

        /// <summary>The user's - or + on a number.</summary>
        protected static void Press(SensePanelNumericItem Item, bool Plus)
        {
            // Asks for a value one step from the current one, e.g. Value 3 with Plus false asks
            // for 2; UserSetValue decides what is done with it.
            typeof(SensePanelNumericItem).GetMethod("UserSetValue", Any).Invoke(Item, new object[] { Item.Value + (Plus ? 1 : -1) });
        }

        /// <summary>Opens the Menu, as the user does before picking an item.</summary>
        protected static void Pick(CHTEditor_MainWindow Window, string Item)
        {
            // Runs the popup handler first, as opening the menu would, so any state it updates is
            // in place before the item's Enabled is checked and its click performed.
            Call(Window, "mnuMenu_Popup", null, EventArgs.Empty);
            MenuItem item = Get<MenuItem>(Window, Item);
            Assert.True(item.Enabled, Item + " is disabled");
            item.PerformClick();
        }

        /// <summary>
        /// Runs Action; each dialog it opens is answered in turn by the next of Answers. Returns the
        /// texts and captions of the dialogs seen.
        /// </summary>
        protected static List<string> Answering(Action Action, params Action<Form>[] Answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(Answers);
            List<string> seen = new List<string>();
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            Form last = null;
            // A Windows Forms timer ticks through this thread's message loop, so it still fires
            // while Action sits in a modal dialog's loop and can act on that dialog.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // The newest visible form that was not open before Action counts as the dialog;
                // remembering it in last keeps one dialog from taking two answers.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
                if (top == null || top == last || queue.Count == 0) return;
                last = top;
                // msgbox_text is read only when the dialog type has it; otherwise just the caption
                // is recorded, e.g. "Title: ".
                FieldInfo text = top.GetType().GetField("msgbox_text", Any);
                seen.Add(top.Text + ": " + (text == null ? "" : text.GetValue(top)));
                queue.Dequeue()(top);
            };
            timer.Start();
            try
            {
                Action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            // Every answer must have been used, so a dialog that never appeared fails the test.
            Assert.Empty(queue);
            return seen;
        }

        /// <summary>Presses the button of a message box that shows Text.</summary>
        protected static Action<Form> Button(string Text)
        {
            // Ampersands mark access keys and are removed, so "&Yes" matches "Yes"; First throws
            // when no button matches.
            return f => Controls(f).OfType<System.Windows.Forms.Button>().First(b => b.Text.Replace("&", "") == Text).PerformClick();
        }

        protected static IEnumerable<Control> Controls(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c)) yield return child;
            }
        }

        /// <summary>Runs a program of build/ as its own process and returns its exit code.</summary>
        protected static int RunProgram(string Exe, string Arguments)
        {
            // The path is quoted so that a folder containing spaces stays one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, Exe) + "\" " + Arguments);
            info.UseShellExecute = false;
            info.WorkingDirectory = Folder;
            Process process = Process.Start(info);
            Assert.True(process.WaitForExit(60000), Exe + " did not end");
            return process.ExitCode;
        }

        /// <summary>
        /// The processes that run Exe under Mono (whose process names are all mono's). A program
        /// just started may not have loaded yet, so an empty answer is given only after 3 seconds.
        /// </summary>
        protected static List<Process> Running(string Exe)
        {
            Stopwatch waited = Stopwatch.StartNew();
            List<Process> found;
            while ((found = RunningNow(Exe)).Count == 0 && waited.ElapsedMilliseconds < 3000)
            {
                System.Threading.Thread.Sleep(100);
            }
            return found;
        }

        private static List<Process> RunningNow(string Exe)
        {
            List<Process> found = new List<Process>();
            foreach (Process p in Process.GetProcesses())
            {
                // Every such process carries mono's name, so the command line, whose arguments are
                // separated by NUL characters, shows which assembly is running.
                string cmdline = "/proc/" + p.Id + "/cmdline";
                try
                {
                    // A process that has ended by the time its file is read raises an IOException
                    // and is left out.
                    if (File.ReadAllText(cmdline).Split('\0').Any(a => a.EndsWith(Exe))) found.Add(p);
                }
                catch (IOException)
                {
                }
            }
            return found;
        }

        protected static void KillAll(string Exe)
        {
            foreach (Process p in RunningNow(Exe))
            {
                p.Kill();
                // Waiting after Kill makes sure the process is gone before a test starts another.
                p.WaitForExit();
            }
        }
    }
}
