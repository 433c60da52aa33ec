using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace EhastaksharCommon.Tests
{
    /// <summary>
    /// The user at the screen while a dialog runs: a UI timer answers each message box with its
    /// button (keeping its text), hands each other dialog that opens modally to a handler, and
    /// closes whatever is still open after 30 seconds so that a test fails rather than hangs.
    /// </summary>
    internal sealed class UserAtScreen : IDisposable
    {
        internal readonly List<string> Messages = new List<string>();
        private readonly Timer m_tmrTick = new Timer { Interval = 100 };
        private readonly HashSet<Form> m_hsSeen = new HashSet<Form>();
        private readonly DateTime m_dtGiveUp = DateTime.Now.AddSeconds(30);

        internal UserAtScreen(Action<Form> p_vfnDialog = null)
        {
            m_tmrTick.Tick += (s, e) =>
            {
                foreach (Form l_frm in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (l_frm.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo l_fiText = l_frm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Messages.Add(l_fiText == null ? l_frm.Text : (string)l_fiText.GetValue(l_frm));
                        l_frm.Controls.OfType<Button>().First().PerformClick();
                    }
                    else if (DateTime.Now > m_dtGiveUp)
                    {
                        l_frm.Close();
                    }
                    else if (p_vfnDialog != null && l_frm.Modal && m_hsSeen.Add(l_frm))
                    {
                        p_vfnDialog(l_frm);
                    }
                }
            };
            m_tmrTick.Start();
        }

        /// <summary>A control of a form, by its designer name.</summary>
        internal static T Find<T>(Control p_vctlForm, string p_vsName) where T : Control
        {
            return (T)p_vctlForm.Controls.Find(p_vsName, true).Single();
        }

        /// <summary>The user puts the cursor on a data cell of a grid row and presses Space.</summary>
        internal static void PressSpace(C1FlexGrid p_vgrdGrid, int p_viRow)
        {
            DataGridView l_dgvView = p_vgrdGrid.Controls.OfType<DataGridView>().Single();
            l_dgvView.CurrentCell = l_dgvView[1, p_viRow - p_vgrdGrid.Rows.Fixed];
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(l_dgvView, new object[] { new KeyEventArgs(Keys.Space) });
        }

        /// <summary>Focus moves from one control to another, as a Tab or a click would move it.</summary>
        internal static void MoveFocus(Control p_vctlFrom, Control p_vctlTo)
        {
            p_vctlFrom.FindForm().ActiveControl = p_vctlFrom;
            p_vctlFrom.FindForm().ActiveControl = p_vctlTo;
        }

        public void Dispose()
        {
            m_tmrTick.Dispose();
        }
    }
}
