using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Brirorio;
using GnuPGK;

namespace Tests
{
    /// <summary>
    /// Runs a test's forms on a thread of their own, pumps their messages and answers the message
    /// boxes they show, from whatever thread, keeping the texts.
    /// </summary>
    static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();

        public static void Run(Action body)
        {
            Messages.Clear();
            Answers.Clear();
            Exception error = null;
            bool done = false;
            Thread ui = new Thread(() =>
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
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            while (!done)
            {
                Thread.Sleep(50);
                foreach (Form form in OpenForms())
                {
                    if (form.GetType().Name == "MessageBoxForm" && !form.Disposing && form.Visible && form.Tag == null)
                    {
                        form.Tag = "answered";
                        lock (Messages)
                        {
                            Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        }
                        DialogResult answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                        form.BeginInvoke(new MethodInvoker(() => form.DialogResult = answer));
                    }
                }
            }
            ui.Join();
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        public static Form[] OpenForms()
        {
            try
            {
                Form[] forms = new Form[Application.OpenForms.Count];
                ((ICollection)Application.OpenForms).CopyTo(forms, 0);
                return forms;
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

        /// <summary>A fresh keyring that the program's classes find as their GPG folder.</summary>
        public static gpgKLib NewKeyring()
        {
            gpgKLib lib = Gpg.NewKeyring();
            globalVar.GpgHome = "\"" + Gpg.Home + "\"";
            return lib;
        }

        public static GnuPGKKeyManager ShowKeyManager()
        {
            GnuPGKKeyManager manager = new GnuPGKKeyManager();
            manager.Show();
            Pump(() => manager.lstKeys.Items.Count == 0 || globalVar.SelectedPgpKey != null);
            return manager;
        }
    }
}
