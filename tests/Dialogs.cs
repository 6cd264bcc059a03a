/*
 * Runs a caller's action while a Windows Forms timer, polling every 50 ms, closes each modal form
 * that opened after the call began and records its text. A modal dialog runs its own message loop,
 * so the timer keeps ticking while the action is blocked inside it. Forms that were already open
 * are left alone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs an action that may show modal message boxes and closes each one as it appears,
    /// returning the texts they showed.
    /// </summary>
    internal static class Dialogs
    {
        internal static List<string> Close(Action action, DialogResult answer = DialogResult.OK)
        {
            var seen = new List<string>();
            var before = new HashSet<Form>();
            foreach (Form f in Application.OpenForms)
                before.Add(f);
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The open forms are copied first because closing one changes
                // Application.OpenForms during the loop.
                foreach (Form f in new List<Form>(ToList(Application.OpenForms)))
                    if (!before.Contains(f) && f.Modal)
                    {
                        seen.Add(MessageText(f) ?? f.Text);
                        f.DialogResult = answer;
                        f.Close();
                    }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        private static List<Form> ToList(FormCollection forms)
        {
            var list = new List<Form>();
            foreach (Form f in forms) list.Add(f);
            return list;
        }

        private static string MessageText(Form f)
        {
            // Reads a private field of that name when the form's type has one; null makes the
            // caller fall back to the window title.
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return fi == null ? null : fi.GetValue(f) as string;
        }
    }
}
