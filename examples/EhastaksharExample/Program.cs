/*
 * The library's example: a host program on the sample database (App.config, SampleData.sql). Its
 * window opens the search dialog, the report filter, the change-conflict dialog and a master
 * screen, and writes what each returns in its text box.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using EhastaksharCommon;
using EhastaksharCommon.CustomControls;
using EhastaksharCommon.UI.Forms;
using EhastaksharCommon.UserControls;

namespace EhastaksharExample
{
    /// <summary>
    /// Fills in the host session, runs the example window, and gives the window's handlers the
    /// client table and a text form of any table.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs the single-threaded apartment for its dialogs and clipboard, so Main
        /// keeps this attribute.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // The host's session: user 1 of the sample database, branch MUM, year 2024-2025.
            EhastaksharConstant l_objSession = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar);
            l_objSession.UserNo = 1;
            l_objSession.FAYear = "2024-2025";
            l_objSession.BranchCode = "MUM";
            l_objSession.ExchangeNo = 1;
            l_objSession.SecGrpNo = 1;
            l_objSession.SettlementNo = 2024101;
            // Application.Run returns only when the window closes. The session fields above are
            // set before it, so they are in place before any dialog the window opens.
            Application.Run(new frmExample());
        }

        /// <summary>The sample clients, read through the library's connection.</summary>
        public static DataTable Clients()
        {
            DataSet l_ds = new DataSet();
            string l_sErr = "";
            // GetDataset fills the DataSet by reference with the query's rows in ClientCode order.
            // Because of that order, row index 1 in btnViewChanges_Click is the second client
            // code.
            CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset(
                "Select ClientCode, ClientName, PANNo From ClientMaster Order By ClientCode", CallaLio.MatchCommandType.TEXT, ref l_ds, ref l_sErr);
            // When the DataSet holds no table, an empty DataTable comes back, so callers never get
            // null and simply see no rows.
            return l_ds.Tables.Count > 0 ? l_ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// Puts each row on its own line after a line break and four spaces, with its fields joined
        /// by " | ". For example, a row of C001, a name and a PAN gives "C001 | name | PAN". A null
        /// table gives an empty string.
        /// </summary>
        public static string Rows(DataTable p_vdt)
        {
            StringBuilder l_sb = new StringBuilder();
            foreach (DataRow l_dr in p_vdt == null ? new DataRow[0] : p_vdt.Select())
            {
                l_sb.Append("\r\n    ").Append(string.Join(" | ", l_dr.ItemArray));
            }
            return l_sb.ToString();
        }
    }

    /// <summary>
    /// The example's window has a row of buttons along the top, each opening one dialog, and a
    /// read-only text box below that collects what the dialogs return.
    /// </summary>
    class frmExample : Form
    {
        private TextBox txtResult = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
        private FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };

        public frmExample()
        {
            Text = "Ehastakshar example";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
            AddButton("Search...", btnSearch_Click);
            AddButton("Filter...", btnFilter_Click);
            AddButton("View changes...", btnViewChanges_Click);
            AddButton("Clients screen...", btnMaster_Click);
            // The panel is added last, so it is docked first and takes the top strip. The Fill
            // text box then takes the space that is left instead of lying under the panel.
            Controls.Add(txtResult);
            Controls.Add(pnlButtons);
        }

        private void AddButton(string p_vsText, EventHandler p_vobjClick)
        {
            // Buttons go into the flow panel from left to right, in the order they are added.
            FTButton l_btn = new FTButton { Text = p_vsText, Width = 140 };
            l_btn.Click += p_vobjClick;
            pnlButtons.Controls.Add(l_btn);
        }

        private void ShowResult(string p_vsDialog, string p_vsResult)
        {
            // Results are appended, so the box keeps a log of every dialog opened in this run.
            txtResult.AppendText(p_vsDialog + ": " + p_vsResult + "\r\n");
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The handler is attached before ShowDialog, so any AfterUserAction the dialog raises
            // while it is shown reaches it.
            using (frmEhastaksharSearch l_frm = new frmEhastaksharSearch { InputType = InputTypes.ALL, SearchSelectionMode = SearchSelectionModes.MULTI_SELECTION })
            {
                // a.Data is listed through Program.Rows, which gives nothing for a null table, so
                // a search with no data shows only the code and the message.
                l_frm.AfterUserAction += (s, a) => ShowResult("Search", "return code " + a.ReturnCode + " " + a.ErrorMsg + Program.Rows(a.Data));
                l_frm.ShowDialog(this);
            }
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            // Year and branches, exchanges and security groups, a date range and a client range.
            using (frmFilter l_frm = new frmFilter("1111011010"))
            {
                // ShowDialog blocks until the filter closes, so its properties are read only after
                // the user is done. A cancelled filter prints only "cancelled".
                l_frm.ShowDialog(this);
                ShowResult("Filter", l_frm.IsCancelled ? "cancelled" : "year " + l_frm.FAYear
                    + ", dates " + l_frm.DateFrom.ToString("dd/MM/yyyy") + " - " + l_frm.DateTo.ToString("dd/MM/yyyy")
                    + ", scrips " + l_frm.ScripFrom + " - " + l_frm.ScripTo + ", clients " + l_frm.ClientFrom + " - " + l_frm.ClientTo
                    + Program.Rows(l_frm.Branch) + Program.Rows(l_frm.Exchange) + Program.Rows(l_frm.SecGrp));
            }
        }

        private void btnViewChanges_Click(object sender, EventArgs e)
        {
            // The clients as this user read them, as this user edited them, and as they are stored
            // now after another user's save (C002 renamed, C004 deleted).
            DataTable l_dtOriginal = Program.Clients();
            // The column marks are set on the read table before the two Copy calls, so the edited
            // and stored tables carry them too.
            l_dtOriginal.Columns["ClientCode"].ExtendedProperties["Unique"] = "Y";
            l_dtOriginal.Columns["ClientName"].ExtendedProperties["Updatable"] = "Y";
            DataTable l_dtEdited = l_dtOriginal.Copy();
            DataTable l_dtStored = l_dtOriginal.Copy();
            // Only the stored table gets IsDeleted. Each row is then set to true when its
            // ClientCode is C004 and false otherwise, so C004 reads as deleted by the other user.
            l_dtStored.Columns.Add("IsDeleted", typeof(bool)).DefaultValue = false;
            foreach (DataRow l_dr in l_dtStored.Rows)
            {
                l_dr["IsDeleted"] = l_dr["ClientCode"].Equals("C004");
            }
            // This user's edit and the stored value give the same client two different names,
            // which gives the dialog a conflict to show.
            l_dtEdited.Rows[1]["ClientName"] = "Ravi K Rao";
            l_dtStored.Rows[1]["ClientName"] = "Ravi Kumar Rao";
            using (frmViewChanges l_frm = new frmViewChanges { CurrentDbData = l_dtStored, OriginalData = l_dtOriginal, CurrentModifiedData = l_dtEdited, DatabaseOperation = DBOperation.Update })
            {
                // The dialog's XMLData is written, or "cancelled" when the user cancels.
                l_frm.AfterUserAction += (s, a) => ShowResult("View changes", a.Canceled ? "cancelled" : a.XMLData);
                l_frm.ShowDialog(this);
            }
        }

        private void btnMaster_Click(object sender, EventArgs e)
        {
            using (frmClients l_frm = new frmClients())
            {
                l_frm.ShowDialog(this);
                // Result stays "closed" unless Apply set it before closing. Closing through the
                // menu or the Close button therefore reports just that.
                ShowResult("Clients screen", l_frm.Result);
            }
        }
    }

    /// <summary>A master screen: menu strip, button bar, grid and date box.</summary>
    class frmClients : frmEhastaksharBase
    {
        private FTMasterMenuStrip mnuMaster = new FTMasterMenuStrip();
        private FTUcButtons ucButtons = new FTUcButtons { Dock = DockStyle.Bottom };
        private FTDataGrid dgClients = new FTDataGrid { EnableAutoDeleteCol = true, Location = new Point(40, 40), Size = new Size(460, 180) };
        private FTLabel lblDate = new FTLabel { Text = "Trade date", Location = new Point(40, 12), AutoSize = true };
        private FTDateEdit dtTrade = new FTDateEdit { Format = Formats.Short, Location = new Point(130, 9), Width = 90 };
        public string Result = "closed";

        public frmClients()
        {
            Text = "Clients";
            // The menu id is set in the constructor, before Load passes it to both access-rights
            // calls.
            MenuId = 11;
            ClientSize = new Size(520, 280);
            Controls.AddRange(new Control[] { dgClients, lblDate, dtTrade, ucButtons, mnuMaster });
            Load += frmClients_Load;
            // Delete and Cancel only mark or unmark the selected rows. The rows stay in the grid
            // until Apply reads the marked ones.
            mnuMaster.Delete.Click += (s, e) => dgClients.MarkUnmarkSelectedRowsAsDeleted(true);
            mnuMaster.Cancel.Click += (s, e) => dgClients.MarkUnmarkSelectedRowsAsDeleted(false);
            mnuMaster.Exit.Click += (s, e) => Close();
            ucButtons.eClickApply += ucButtons_eClickApply;
            // The button bar's close event takes a handler with no parameters, so the form's own
            // Close method is attached as it is.
            ucButtons.eClickClose += Close;
        }

        private void frmClients_Load(object sender, EventArgs e)
        {
            string l_sErr = "";
            CCommon l_objCommon = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar);
            // Rights are fetched for this form's menu entry before they are applied to the menu
            // strip. The menu strip is passed by reference.
            l_objCommon.GetAceessRights(new EhastaksharTreeNode("Clients") { ParentMenuId = 10, MenuId = MenuId }, ref l_sErr);
            l_objCommon.SetFormAccessRights(ref mnuMaster, MenuId);
            ucButtons.OfVisible("ApplyCancel", true);
            // The date box starts empty, and Apply reports its text together with IsValidDate's
            // verdict.
            dtTrade.Text = "";
            // The grid is filled last, after the rights and the buttons are set.
            dgClients.DataSource = Program.Clients();
        }

        private void ucButtons_eClickApply()
        {
            // Rows marked by the menu's Delete come back as a separate table, which is listed in
            // the result one row per line.
            DataTable l_dtDeleted = dgClients.GetDeletedRowsTable();
            Result = Text + ", trade date " + dtTrade.Text + (dtTrade.IsValidDate() ? "" : " (invalid)")
                + ", rows marked deleted:" + Program.Rows(l_dtDeleted);
            Close();
        }
    }
}
