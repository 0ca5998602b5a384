using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Brirorio;
using GnuPGK;

namespace Tests
{
    /// <summary>
    /// Runs a test's forms on the one thread that runs them all, as Mono's WinForms reports the
    /// workers' results to the first thread that made a control, and pumps their messages.
    /// Meanwhile it answers the message boxes they show, from whatever thread, keeping their
    /// texts, and fills in the file dialogs with the names queued in Files.
    /// </summary>
    static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        public static readonly Queue<string> Files = new Queue<string>();
        private static Control thread;

        public static void Run(Action body)
        {
            Messages.Clear();
            Answers.Clear();
            Files.Clear();
            if (thread == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread ui = new Thread(() =>
                {
                    thread = new Control();
                    thread.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                ui.IsBackground = true;
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                ready.WaitOne();
            }
            Exception error = null;
            bool done = false;
            thread.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                foreach (Form form in OpenForms())
                {
                    form.Dispose();
                }
                done = true;
            }));
            DateTime end = DateTime.Now.AddMinutes(2);
            while (!done)
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("the forms did not finish");
                }
                Thread.Sleep(50);
                foreach (Form form in OpenForms())
                {
                    string type = form.GetType().Name;
                    if ((type == "MessageBoxForm" || type == "DialogForm") && form.Visible && form.Tag == null)
                    {
                        form.Tag = "answered";
                        if (type == "MessageBoxForm")
                        {
                            lock (Messages)
                            {
                                Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                            }
                            DialogResult answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                            form.BeginInvoke(new MethodInvoker(() => form.DialogResult = answer));
                        }
                        else
                        {
                            string file = Files.Count > 0 ? Files.Dequeue() : null;
                            form.BeginInvoke(new MethodInvoker(() => FillIn(form, file)));
                        }
                    }
                }
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>Types the names into Mono's file dialog and opens or saves them, else cancels.</summary>
        private static void FillIn(Control dialog, string file)
        {
            List<Control> controls = Descendants(dialog);
            if (file != null)
            {
                controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            }
            controls.OfType<Button>().First(button => file == null ? button.Text == "Cancel" : button.Text == "Open" || button.Text == "Save").PerformClick();
        }

        public static List<Control> Descendants(Control control)
        {
            List<Control> all = new List<Control>();
            foreach (Control child in control.Controls)
            {
                all.Add(child);
                all.AddRange(Descendants(child));
            }
            return all;
        }

        /// <summary>The form's control of that name, private ones too.</summary>
        public static T Find<T>(Control form, string name) where T : Control
        {
            return Descendants(form).OfType<T>().First(control => control.Name == name);
        }

        public static Form[] OpenForms()
        {
            try
            {
                Form[] forms = new Form[Application.OpenForms.Count];
                ((ICollection)Application.OpenForms).CopyTo(forms, 0);
                // A form that closed meanwhile on the forms' thread leaves its place empty.
                return Array.FindAll(forms, form => form != null);
            }
            catch (Exception)
            {
                return new Form[0];
            }
        }

        /// <summary>Pumps the thread's messages until the condition holds.</summary>
        public static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException();
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Open<T>() where T : Form
        {
            foreach (Form form in OpenForms())
            {
                if (form is T && form.Visible)
                {
                    return (T)form;
                }
            }
            return null;
        }

        public static GnuPGKKeyManager ShowKeyManager()
        {
            globalVar.SelectedPgpKey = null;
            GnuPGKKeyManager manager = new GnuPGKKeyManager();
            manager.Show();
            Pump(() => manager.lstKeys.Items.Count == 0 || globalVar.SelectedPgpKey != null);
            return manager;
        }

        /// <summary>Clicks the item of that name in the Key Manager's menus, toolbar or tray menu.</summary>
        public static void Click(GnuPGKKeyManager manager, string name)
        {
            ToolStripItem item = null;
            foreach (ToolStrip strip in new ToolStrip[] { manager.mnuKeyManager, manager.tolKeyManager, manager.lstKeys.ContextMenuStrip, manager.noiGnuPG.ContextMenuStrip })
            {
                item = item ?? Find(strip.Items, name);
            }
            item.PerformClick();
        }

        private static ToolStripItem Find(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                ToolStripItem found = item.Name == name ? item : menu == null ? null : Find(menu.DropDownItems, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static OLVListItem Row(GnuPGKKeyManager manager, string keyId)
        {
            foreach (OLVListItem row in manager.lstKeys.Items)
            {
                if (((PGPKey)row.RowObject).KeyId == keyId)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>Selects the key's row as a click does, and waits for the Key Manager to take it.</summary>
        public static void Select(GnuPGKKeyManager manager, string keyId)
        {
            manager.lstKeys.SelectedItem = Row(manager, keyId);
            Pump(() => globalVar.SelectedPgpKey != null && globalVar.SelectedPgpKey.KeyId == keyId);
        }

        /// <summary>Activates the selected row as a double click does.</summary>
        public static void Activate(GnuPGKKeyManager manager)
        {
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager.lstKeys, new object[] { EventArgs.Empty });
        }

        /// <summary>Waits until the Key Manager's worker is done and it is enabled again.</summary>
        public static void Idle(GnuPGKKeyManager manager)
        {
            Pump(() => manager.tslblStatus.Text == "Idle" && manager.lstKeys.Enabled);
        }

        /// <summary>Starts a copy of the program beside the test's keyring with those arguments.</summary>
        public static Process Start(params string[] args)
        {
            string folder = Path.GetDirectoryName(Gpg.Home);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "GnuPGK.exe") + "\" " + string.Join(" ", args));
            start.UseShellExecute = false;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        /// <summary>Runs xdotool, e.g. to find a window of the program, and gives what it printed.</summary>
        public static string Xdotool(string args)
        {
            ProcessStartInfo start = new ProcessStartInfo("xdotool", args);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process xdotool = Process.Start(start))
            {
                string output = xdotool.StandardOutput.ReadToEnd().Trim();
                xdotool.WaitForExit();
                if (xdotool.ExitCode != 0)
                {
                    throw new Exception("xdotool " + args + " failed");
                }
                return output;
            }
        }

        /// <summary>Waits for the program's window of that title to show and gives its id.</summary>
        public static string Window(string title)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try
                {
                    return Xdotool("search --onlyvisible --name \"" + title + "\"").Split('\n')[0];
                }
                catch (Exception)
                {
                    // Not shown yet, or a window went away while xdotool looked at it.
                    if (DateTime.Now > end)
                    {
                        throw;
                    }
                    Thread.Sleep(200);
                }
            }
        }
    }
}
