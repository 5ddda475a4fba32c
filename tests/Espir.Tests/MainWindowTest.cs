using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Data;
using Rentetix;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The main window as Main creates it, started on a fresh empty supplier database; its menu jobs
    /// run through their handlers, and a timer answers the dialogs they open.
    /// </summary>
    public abstract class MainWindowTest : IDisposable
    {
        protected readonly mdiMainForm main;
        private readonly List<string> unexpected = new List<string>();
        protected readonly List<string> savedFiles = new List<string>();

        static MainWindowTest()
        {
            // The jobs show their logs in Notepad, whose stand-in the start command puts on the PATH.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "bin"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // Mono's file dialogs open in the folder they used last, kept for the user; the tests'
            // dialogs start without it, as a folder removed since would stop them at a message.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("RemoveClass").Invoke(null, new object[] { "FileDialog" });
        }

        protected MainWindowTest()
        {
            TestDatabase.Open();
            main = new mdiMainForm();
        }

        public void Dispose()
        {
            main.Dispose();
            Database.CloseConnection();
            savedFiles.ForEach(File.Delete);
        }

        protected static string DatabaseFile(string name)
        {
            return Path.Combine(TestDatabase.Folder, name);
        }

        protected void Handler(string name)
        {
            typeof(mdiMainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action; each dialog it opens is handed to the next step, an unexpected one is
        /// closed and its texts kept, as is a step's exception, which ends its dialog, and a dialog
        /// still open ten seconds after its step, which is ended too.
        /// </summary>
        protected void Run(Action action, params Action<Form>[] steps)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            HashSet<Form> seen = new HashSet<Form>();
            Dictionary<Form, DateTime> stepped = new Dictionary<Form, DateTime>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form stuck in stepped.Where(s => s.Key.Visible && s.Value < DateTime.Now).Select(s => s.Key).ToList())
                {
                    unexpected.Add(stuck.Text + ": still open after its step");
                    stepped.Remove(stuck);
                    stuck.Dispose();
                }
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                {
                    if (queue.Count == 0)
                    {
                        unexpected.Add(dialog.Text + ": " + string.Join(" ", Controls(dialog).OfType<Label>().Select(l => l.Text)));
                    }
                    Action<Form> step = queue.Count == 0 ? f => f.Close() : queue.Dequeue();
                    dialog.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            step(dialog);
                        }
                        catch (Exception e)
                        {
                            unexpected.Add(dialog.Text + ": " + e);
                            dialog.Dispose();
                        }
                        stepped[dialog] = DateTime.Now.AddSeconds(10);
                    }));
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            Assert.Empty(unexpected);
            Assert.Empty(queue);
        }

        protected static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in Controls(control))
                {
                    yield return child;
                }
            }
        }

        protected static Action<Form> Click(params string[] names)
        {
            return dialog => Array.ForEach(names, name => ((Button)Controls(dialog).First(c => c.Name == name || c.Text == name)).PerformClick());
        }

        /// <summary>
        /// Types the path as file name in a file dialog and accepts it.
        /// </summary>
        protected static Action<Form> FileName(string path)
        {
            return dialog =>
            {
                Controls(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
        }

        /// <summary>
        /// Types the text into an input box and presses OK.
        /// </summary>
        protected static Action<Form> Input(string text)
        {
            return dialog =>
            {
                Controls(dialog).OfType<TextBox>().Single().Text = text;
                Click("OK")(dialog);
            };
        }

        /// <summary>
        /// The user settings of the program kept in the Properties of the namespace.
        /// </summary>
        protected static ApplicationSettingsBase Settings(string ns)
        {
            return (ApplicationSettingsBase)typeof(mdiMainForm).Assembly.GetType(ns + ".Properties.Settings").GetProperty("Default").GetValue(null);
        }

        /// <summary>
        /// Lets DbSelect offer the file as the last one used, runs the action that opens DbSelect and
        /// presses OK there.
        /// </summary>
        protected void SelectDatabase(string file, Action open)
        {
            Settings("Espir")["LastUsedConnections"] = new StringCollection { file };
            Settings("Rentetix")["DatabasePath"] = file;
            Run(open, Click("btnOk"));
        }

        /// <summary>
        /// Shows the main window, as Application.Run does; it asks for the database when shown.
        /// </summary>
        protected void Start()
        {
            SelectDatabase(DatabaseFile("Espir.mdb"), () => Show(main));
        }

        protected static void Show(mdiMainForm form)
        {
            form.Show();
            for (DateTime end = DateTime.Now.AddSeconds(30); form.childOverview == null && DateTime.Now < end;)
            {
                Application.DoEvents();
            }
        }

        protected static int Number(string sql)
        {
            Database database = Database.GetInstance();
            return Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(sql)));
        }
    }
}
