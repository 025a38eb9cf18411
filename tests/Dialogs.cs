/*
 * While the action runs, a WinForms timer ticks every 50 ms on the UI thread, including inside a
 * modal dialog's own message loop. This lets a blocked ShowDialog call be ended from within.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs an action that may open modal dialogs (MessageBox) and closes each one, returning their texts.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Dismiss(Action action)
        {
            List<string> texts = new List<string>();
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // Copied first, because closing a form changes OpenForms during the loop.
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    if (!f.Modal) continue;
                    // Uses a private msgbox_text field when the form has one, otherwise the window
                    // title.
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    f.DialogResult = DialogResult.OK;
                    f.Close();
                }
            };
            t.Start();
            try
            {
                action();
            }
            finally
            {
                t.Stop();
                t.Dispose();
            }
            return texts;
        }
    }
}
