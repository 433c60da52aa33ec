using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EhastaksharCommon.Tests
{
    /// <summary>
    /// A user's keys and clicks, delivered as the message loop delivers them (PreProcessMessage,
    /// then the control's WndProc): Xvfb has no window manager, so no window gets the X focus.
    /// A key's modifiers travel in the key code (Keys.Control | Keys.E), as ProcessCmdKey reads them.
    /// </summary>
    public static class UserInput
    {
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_CHAR = 0x102, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202;
        private static readonly MethodInfo s_objWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        private static void Send(Control p_vctl, int p_viMsg, int p_viWParam, int p_viLParam)
        {
            Message l_objMsg = Message.Create(p_vctl.Handle, p_viMsg, (IntPtr)p_viWParam, (IntPtr)p_viLParam);
            if (!p_vctl.PreProcessMessage(ref l_objMsg))
            {
                s_objWndProc.Invoke(p_vctl, new object[] { l_objMsg });
            }
            Application.DoEvents();
        }

        /// <summary>Presses and releases a key; a printable character also types it.</summary>
        public static void Key(Control p_vctl, Keys p_vkKey, char p_vchChar = '\0')
        {
            Send(p_vctl, WM_KEYDOWN, (int)p_vkKey, 0);
            if (p_vchChar != '\0')
            {
                Send(p_vctl, WM_CHAR, p_vchChar, 0);
            }
            Send(p_vctl, WM_KEYUP, (int)p_vkKey, 0);
        }

        /// <summary>Types each character with the key that gives it.</summary>
        public static void Type(Control p_vctl, string p_vsText)
        {
            foreach (char l_ch in p_vsText)
            {
                Keys l_kKey = char.IsDigit(l_ch) ? Keys.D0 + (l_ch - '0')
                    : l_ch < 128 && char.IsLetter(l_ch) ? Keys.A + (char.ToUpper(l_ch) - 'A')
                    : l_ch == ' ' ? Keys.Space : l_ch == '.' ? Keys.OemPeriod : Keys.None;
                Key(p_vctl, l_kKey, l_ch);
            }
        }

        /// <summary>A left click at a point of the control.</summary>
        public static void Click(Control p_vctl, int p_viX, int p_viY)
        {
            int l_iPos = (p_viY << 16) | p_viX;
            Send(p_vctl, WM_LBUTTONDOWN, 1, l_iPos);
            Send(p_vctl, WM_LBUTTONUP, 0, l_iPos);
        }

        /// <summary>A click on a C1 grid's cell (grid row and column; row 0 is the header).</summary>
        public static void ClickCell(C1.Win.C1FlexGrid.C1FlexGrid p_vobjGrid, int p_viRow, int p_viCol)
        {
            DataGridView l_dgv = (DataGridView)p_vobjGrid.Controls[0];
            System.Drawing.Rectangle l_rct = l_dgv.GetCellDisplayRectangle(p_viCol, p_viRow - p_vobjGrid.Rows.Fixed, true);
            Click(l_dgv, l_rct.X + l_rct.Width / 2, l_rct.Y + l_rct.Height / 2);
        }

        /// <summary>
        /// Does what the user does, answers the first message box it raises with its first button
        /// and returns that box's text (null when none came).
        /// </summary>
        public static string AnswerMessageBox(Action p_actUser)
        {
            using (UserAtScreen l_objUser = new UserAtScreen())
            {
                p_actUser();
                return l_objUser.Messages.FirstOrDefault();
            }
        }
    }
}
