using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MobiNote.Tests
{
    /// <summary>
    /// Runs the program's forms on one UI thread, starts each test from a fresh database and
    /// fresh settings, and reaches the forms' controls as the user does.
    /// </summary>
    static class Ui
    {
        public const string SettingsKey = @"Software\EvbeBex\MobiNote";
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static string DatabasePath
        {
            get { return Path.Combine(MainForm.AppPath(), "notes.db"); }
        }

        /// <summary>Runs the test's body on the UI thread.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                if (!done.Wait(TimeSpan.FromSeconds(30)))
                {
                    string open = "";
                    foreach (Form form in Application.OpenForms)
                        open += " [" + form.GetType().Name + ": " + Dialogs.MessageText(form) + "]";
                    throw new TimeoutException("the UI thread is stuck in a dialog:" + open);
                }
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
        }

        /// <summary>No database, and only the given settings.</summary>
        public static void Fresh(params object[] nameValuePairs)
        {
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            File.Delete(DatabasePath);
            for (int i = 0; i < nameValuePairs.Length; i += 2)
                Registry.SetValue(@"HKEY_CURRENT_USER\" + SettingsKey, (string)nameValuePairs[i], nameValuePairs[i + 1]);
        }

        /// <summary>Runs SQL on the program's database, beside the program's own connection.</summary>
        public static object Query(string sql)
        {
            using (System.Data.SQLite.SQLiteConnection db = new System.Data.SQLite.SQLiteConnection("Data Source=" + DatabasePath))
            {
                db.Open();
                System.Data.SQLite.SQLiteCommand command = db.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        public static object Setting(string name)
        {
            return Registry.GetValue(@"HKEY_CURRENT_USER\" + SettingsKey, name, null);
        }

        /// <summary>Creates the main window as Program does and shows it.</summary>
        public static MainForm Start()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Closes the window and its database connection.</summary>
        public static void Stop(MainForm form)
        {
            Get<System.Data.SQLite.SQLiteConnection>(form, "currentConnection").Close();
            form.Dispose();
        }

        /// <summary>The themes the main list shows, top to bottom.</summary>
        public static string[] Themes(MainForm form)
        {
            System.Data.DataTable table = Get<System.Data.DataTable>(form, "table");
            string[] themes = new string[table.Rows.Count];
            for (int i = 0; i < themes.Length; i++)
                themes[i] = table.Rows[i][0].ToString();
            return themes;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, Any).Invoke(owner, args);
        }

        public static void Click(object form, string menuItem)
        {
            Get<MenuItem>(form, menuItem).PerformClick();
        }

        public static void Tool(object form, string button, string toolBar = "toolBar")
        {
            ToolBar bar = Get<ToolBar>(form, toolBar);
            Call(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(Get<ToolBarButton>(form, button)));
        }

        /// <summary>
        /// Presses a key in the control, or in the control inside it that has the focus, through
        /// the steps the message loop takes with the key's messages; down or up alone if asked.
        /// </summary>
        public static void Key(Control control, Keys key, bool down = true, bool up = true)
        {
            control.Focus();
            Control target = control;
            foreach (Control child in control.Controls)
                if (child.Focused)
                    target = child;
            foreach (int message in new[] { 0x100, 0x101 })    // WM_KEYDOWN, WM_KEYUP
            {
                if (message == 0x100 ? !down : !up)
                    continue;
                Message m = Message.Create(target.Handle, message, (IntPtr)key, IntPtr.Zero);
                if (target.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
                    Call(target, "WndProc", m);
            }
            Application.DoEvents();
        }

        public static void Type(object form, string textBox, string text)
        {
            Get<TextBox>(form, textBox).Text = text;
        }
    }

    /// <summary>
    /// Answers the modal dialogs and message boxes that come up, one step for each in turn,
    /// and keeps the texts of the message boxes.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public readonly List<string> Messages = new List<string>();
        Form last;
        ExceptionDispatchInfo failure;

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public int Pending
        {
            get { return steps.Count; }
        }

        public Dialogs Then<T>(Action<T> step) where T : Form
        {
            steps.Enqueue(form => step((T)form));
            return this;
        }

        /// <summary>The next one is a message box: its text is kept and it gets this answer.</summary>
        public Dialogs Answer(DialogResult answer = DialogResult.OK)
        {
            return Then<Form>(form =>
            {
                Messages.Add(MessageText(form));
                form.DialogResult = answer;
            });
        }

        public static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? form.Text : (string)text.GetValue(form);
        }

        void Tick(object sender, EventArgs e)
        {
            Form top = null;
            foreach (Form form in Application.OpenForms)
                if (form.Modal && form.Visible)
                    top = form;
            if (top == null || top == last)
                return;
            last = top;
            if (steps.Count == 0)
            {
                Messages.Add("unexpected: " + MessageText(top));
                top.DialogResult = DialogResult.Cancel;
                return;
            }
            Action<Form> step = steps.Dequeue();
            top.BeginInvoke(new Action(() =>
            {
                try { step(top); }
                catch (Exception error)
                {
                    failure = failure ?? ExceptionDispatchInfo.Capture(error);
                    top.DialogResult = DialogResult.Cancel;
                }
            }));
        }

        /// <summary>Throws what failed in a step.</summary>
        public void Dispose()
        {
            timer.Dispose();
            if (failure != null)
                failure.Throw();
        }
    }
}
