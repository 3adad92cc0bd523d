/*
 * Every test reaches the program through these helpers. OpenMain resets Settings and the list in
 * frmAbout unless told not to, then shows a new main window. Field and Call reach members by name,
 * public or not. Answer runs a step while a timer collects the text of each modal dialog and
 * closes it. The New helpers write uniquely named folders, plain-text documents and small PNG
 * images. Answer works because a modal dialog runs its own message loop on the UI thread, in which
 * the Windows Forms timer still ticks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentLogoReplacer.Properties;

namespace DocumentLogoReplacer.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: opens the main window as Program does,
    /// answers the modal dialogs that a step opens and reads what they said.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// A new start: default settings, a fresh trial count and the main window shown.
        /// </summary>
        public static frmMain OpenMain(bool fresh = true)
        {
            if (fresh)
            {
                Settings.Default.Reset();
                Settings.Default.ExploreDocumentOnFinish = false;
                frmAbout.lstbufluf.Clear();
            }
            // Calling DoEvents after Show lets the window's start-up events run before a test
            // touches it.
            frmMain main = new frmMain();
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// Every 200 ms while step runs, each open modal form has its text recorded and is passed
        /// to fill, if one is given. Setting DialogResult to answer then closes the form. The list
        /// returns texts in the order they were collected, and it is empty if step opened no modal
        /// form.
        /// </summary>
        public static List<string> Answer(Action step, DialogResult answer = DialogResult.OK, Action<Form> fill = null)
        {
            List<string> said = new List<string>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy, because closing forms changes OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    said.Add(Texts(form));
                    fill?.Invoke(form);
                    form.DialogResult = answer;
                }
            };
            timer.Start();
            // The timer is stopped in finally even if step throws, so it cannot go on closing
            // dialogs opened by later tests.
            try { step(); }
            finally { timer.Stop(); timer.Dispose(); }
            return said;
        }

        static string Texts(Control control)
        {
            // Mono's message box paints its text instead of showing it in a control.
            FieldInfo painted = control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            // Collects text depth first: the control's own text, then the painted text if that
            // field exists (a null adds nothing), then the text of each child.
            return control.Text + "\n" + painted?.GetValue(control) + string.Join("\n", control.Controls.Cast<Control>().Select(Texts));
        }

        public static T Field<T>(object owner, string name)
        {
            // Only fields declared on the owner's runtime type are searched. A wrong name throws
            // NullReferenceException, and a wrong T throws InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            // The arguments are passed unchanged and the return value is dropped; several
            // overloads with the same name make GetMethod throw.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        public static string NewFolder()
        {
            // A GUID name gives every call its own folder; nothing here deletes it.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The default content "document" is the text RunTests checks to confirm that a run leaves
        /// the source unchanged.
        /// </summary>
        public static string NewFile(string folder, string name, string content = "document")
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        public static string NewImage(string folder, string name, System.Drawing.Color color)
        {
            string path = Path.Combine(folder, name);
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(8, 8))
            {
                // Only pixel (1,1) is coloured, so two images with the same colour get identical
                // content and images with different colours differ.
                bitmap.SetPixel(1, 1, color);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }
    }
}
