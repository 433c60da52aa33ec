using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ProcessClasses.Tests
{
    /// <summary>Presses OK on each message box the code under test shows (under Mono a MessageBox is a
    /// modal Form in Application.OpenForms, its text in the field msgbox_text); returns the texts, one a line.</summary>
    internal static class Dialogs
    {
        public static string Dismiss(Action p_objAction)
        {
            string l_sShown = "";
            using (Timer l_objTimer = new Timer { Interval = 100 })
            {
                l_objTimer.Tick += (s, e) =>
                {
                    foreach (Form l_frmBox in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToArray())
                    {
                        FieldInfo l_objText = l_frmBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        l_sShown += (l_objText == null ? l_frmBox.Text : l_objText.GetValue(l_frmBox)) + "\n";
                        l_frmBox.DialogResult = DialogResult.OK;
                    }
                };
                l_objTimer.Start();
                p_objAction();
            }
            return l_sShown;
        }
    }
}
