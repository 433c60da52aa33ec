/*
 * Loads and maintains a filter dialog's inputs. On load it sets up tooltips and defaults, fills
 * the dropdowns and deserializes any saved bytes. SetPreviousValue writes a CFilterValue back into
 * the grids, ranges, dates, text boxes and checkboxes. The scrip and custodian From/To boxes each
 * open a modal single-selection frmEhastaksharSearch on Leave or F3, and its AfterUserAction
 * callback writes the pick into the boxes and into the m_sPrev* fields. Later Leave events compare
 * against those fields to skip repeat lookups. The settlement Leave handlers keep To no lower than
 * From and can recompute settlement dates, depending on the sixth character of m_sFlag.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace EhastaksharCommon.UI.Forms
{
    public partial class frmFilter : Form
    {
        #region Local Methods
        /// <summary>
        /// Copies every stored filter value back onto the controls. Grid selections are rebuilt
        /// from scratch: all data rows are deselected, then a row is reselected only when its key
        /// is found in the matching CFilterValue table. An empty table leaves that grid with
        /// nothing selected. The three grids are switched to Column selection mode while rows are
        /// marked and back to ListBox at the end.
        /// </summary>
        private void SetPreviousValue(CFilterValue p_vobjValue)
        {
            cboFAYear.Text = p_vobjValue.m_sFVPropFAYear;

            // Rows start at index 1, so row 0 is never touched by the clear or the reselect loops
            // below.
            for (int l_iRow = 1; l_iRow < dgBranch.Rows.Count; l_iRow++)
            {
                dgBranch.Rows[l_iRow].Selected = false;
            }
            for (int l_iRow = 1; l_iRow < dgSecGrp.Rows.Count; l_iRow++)
            {
                dgSecGrp.Rows[l_iRow].Selected = false;
            }
            for (int l_iRow = 1; l_iRow < dgExchange.Rows.Count; l_iRow++)
            {
                dgExchange.Rows[l_iRow].Selected = false;
            }

            dgBranch.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Column;
            dgExchange.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Column;
            dgSecGrp.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Column;

            // Each grid row's key is read with Convert.ToInt32 and put into a DataTable.Select
            // expression, e.g. "BranchNo = 12". Any match marks the row selected. A non-numeric
            // cell makes Convert.ToInt32 throw.
            if (p_vobjValue.m_dtFVPropBranch.Rows.Count > 0)
            {
                for (int l_iRow = 1; l_iRow < dgBranch.Rows.Count; l_iRow++)
                {
                    if (p_vobjValue.m_dtFVPropBranch.Select("BranchNo = " + Convert.ToInt32(dgBranch[l_iRow, "BranchNo"])).Length > 0)
                    {
                        dgBranch.Rows[l_iRow].Selected = true;
                    }
                }
            }
            if (p_vobjValue.m_dtFVPropExch.Rows.Count > 0)
            {
                for (int l_iRow = 1; l_iRow < dgExchange.Rows.Count; l_iRow++)
                {
                    if (p_vobjValue.m_dtFVPropExch.Select("ExchangeNo = " + Convert.ToInt32(dgExchange[l_iRow, "ExchangeNo"])).Length > 0)
                    {
                        dgExchange.Rows[l_iRow].Selected = true;
                    }
                }
            }
            // This runs only when security groups were saved. m_bFormLoad is cleared and
            // dgExchange_SelChange is invoked after the exchange rows are selected, so that
            // handler sees the restored exchange selection before the security group rows are
            // matched below.
            if (p_vobjValue.m_dtFVPropSecGrp.Rows.Count > 0)
            {
                m_bFormLoad = false;
                dgExchange_SelChange(this, null);
                for (int l_iRow = 1; l_iRow < dgSecGrp.Rows.Count; l_iRow++)
                {
                    if (p_vobjValue.m_dtFVPropSecGrp.Select("SecGrp = " + Convert.ToInt32(dgSecGrp[l_iRow, "SecGrp"])).Length > 0)
                    {
                        dgSecGrp.Rows[l_iRow].Selected = true;
                    }
                }
            }
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored settlement
            // number lies outside the control's Minimum/Maximum.
            nupdnSettlementFrom.Value = p_vobjValue.m_lFVPropSettFrom;
            nupdnSettlementTo.Value = p_vobjValue.m_lFVPropSettTo;
            // A date formatting as 01/01/0001 (the DateTime default) or 01/01/1900 is treated as
            // "no date" and shown as 00/00/0000. Any other date is shown in dd/MM/yyyy.
            if (p_vobjValue.m_datetimeFVPropDateFrom.ToString("dd/MM/yyyy").Equals("01/01/0001") || p_vobjValue.m_datetimeFVPropDateFrom.ToString("dd/MM/yyyy").Equals("01/01/1900"))
            {
                dtDateFrom.Text = "00/00/0000";
            }
            else
            {
                dtDateFrom.Text = p_vobjValue.m_datetimeFVPropDateFrom.ToString("dd/MM/yyyy");
            }
            if (p_vobjValue.m_datetimeFVPropDateTo.ToString("dd/MM/yyyy").Equals("01/01/0001") || p_vobjValue.m_datetimeFVPropDateTo.ToString("dd/MM/yyyy").Equals("01/01/1900"))
            {
                dtDateTo.Text = "00/00/0000";
            }
            else
            {
                dtDateTo.Text = p_vobjValue.m_datetimeFVPropDateTo.ToString("dd/MM/yyyy");
            }
            txtScripFrom.Text = p_vobjValue.m_sFVPropScripFrom;
            txtScripTo.Text = p_vobjValue.m_sFVPropScripTo;
            chkScripDesc.Checked = p_vobjValue.m_bFVchkScripDesc;
            chkCustodionDesc.Checked = p_vobjValue.m_bFVchkCustodionDesc;
            txtCustodionFrom.Text = p_vobjValue.m_sFVPropCustodionFrom;
            txtCustodionTo.Text = p_vobjValue.m_sFVPropCustodionTo;
            chkClientCode.Checked = p_vobjValue.m_FVchkClientCode;
            txtClientFrom.Text = p_vobjValue.m_sFVPropClientFrom;
            txtClientTo.Text = p_vobjValue.m_sFVPropClientTo;
            chkCustomCode.Checked = p_vobjValue.m_FVchkCustomCode;
            txtCustom1From.Text = p_vobjValue.m_sFVPropCustom1From;
            txtCustom1To.Text = p_vobjValue.m_sFVPropCustom1To;
            txtCustom2From.Text = p_vobjValue.m_sFVPropCustom2From;
            txtCustom2To.Text = p_vobjValue.m_sFVPropCustom2To;
            chkIncludeCFFrom.Checked = p_vobjValue.m_bFVPropInclCFFrom;
            chkIncludeCFTo.Checked = p_vobjValue.m_bFVPropInclCFTo;
            chkAllowGrping.Checked = p_vobjValue.m_bFVPropAllowGrp;
            cboParticipant.Text = p_vobjValue.m_sFVPropParticipant;
            // Only the first depository row's Name is shown, because the combo holds a single text
            // value. With no rows, the combo keeps whatever text it already had.
            if (p_vobjValue.m_dtFVPropDepository.Rows.Count > 0)
                cboDepository.Text = p_vobjValue.m_dtFVPropDepository.Rows[0]["Name"].ToString();
            cboCustom5.Text = p_vobjValue.m_sFVPropCustom5;
            cboCustom6.Text = p_vobjValue.m_sFVPropCustom6;
            cboCustom7.Text = p_vobjValue.m_sFVPropCustom7;
            cboCustom8.Text = p_vobjValue.m_sFVPropCustom8;
            cboCustom9.Text = p_vobjValue.m_sFVPropCustom9;
            // ListBox mode is restored only after all selections above are applied. This is the
            // mode the grids are left in for user interaction.
            dgBranch.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            dgExchange.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            dgSecGrp.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
        }

        /// <summary>
        /// Ticks chkBranchSelAll only when every non-fixed branch row is selected, and unticks it
        /// as soon as one unselected row is found. With no data rows the loop never runs, so the
        /// box is ticked. With no DataSource the checkbox is left unchanged.
        /// </summary>
        private void UpdateBranchSelectAll()
        {
            if (dgBranch.DataSource == null) return;
            bool l_bIsAllSelected = true;
            for (int l_iRow = dgBranch.Rows.Fixed; l_iRow < dgBranch.Rows.Count; l_iRow++)
            {
                if (dgBranch.Rows[l_iRow].Selected == false)
                {
                    l_bIsAllSelected = false;
                    break;
                }
            }
            chkBranchSelAll.Checked = l_bIsAllSelected;
        }
        #endregion

        #region Events
        /// <summary>
        /// m_bFormLoad stays true for the whole load sequence, and the finally block clears it even
        /// when FillDropDowns fails or an exception is thrown. The order matters: controls and
        /// defaults first, then the date setup chosen by m_sFlag, then dropdowns, and only then
        /// saved values. Deserialized values can therefore overwrite the defaults and select among
        /// already-filled lists.
        /// </summary>
        private void frmFilter_Load(object sender, EventArgs e)
        {
            m_bFormLoad = true;
            // Each pair of From/To lookup boxes shares one ToolTip advertising the F3 search
            // handled by the KeyUp events below.
            this.m_tpClient = new ToolTip();
            this.m_tpClient.SetToolTip(this.txtClientFrom, "Press F3 for search");
            this.m_tpClient.SetToolTip(this.txtClientTo, "Press F3 for search");

            this.m_tpCustodian = new ToolTip();
            this.m_tpCustodian.SetToolTip(this.txtCustodionFrom, "Press F3 for search");
            this.m_tpCustodian.SetToolTip(this.txtCustodionTo, "Press F3 for search");


            this.m_tpCustom2 = new ToolTip();
            this.m_tpCustom2.SetToolTip(this.txtCustom2From, "Press F3 for search");
            this.m_tpCustom2.SetToolTip(this.txtCustom2To, "Press F3 for search");


            this.m_tpScrip = new ToolTip();
            this.m_tpScrip.SetToolTip(this.txtScripFrom, "Press F3 for search");
            this.m_tpScrip.SetToolTip(this.txtScripTo, "Press F3 for search");
            try
            {
                SetControlsProperty();
                SetDefaults();
                // The sixth character of m_sFlag (index 5) picks the initial date setup. "5" calls
                // SetSystemDate and "1" calls SetSettDate(true, true); any other character calls
                // neither. Substring throws if m_sFlag has fewer than six characters.
                if (m_sFlag.Substring(5, 1).Equals("5"))
                    SetSystemDate();
                if (m_sFlag.Substring(5, 1).Equals("1"))
                    SetSettDate(true, true);
                // A non-zero return from FillDropDowns ends loading early. Saved values are not
                // restored and chkBranchSelAll is not ticked, though the finally block still runs.
                if (FillDropDowns() != 0) return;
                // DeSerialize runs only when a saved byte array was supplied; otherwise the
                // defaults set above remain.
                if (m_byObjectValue != null)
                {
                    DeSerialize(m_byObjectValue);
                }
                // This is set last, after any restored values, so the checkbox ends up ticked on
                // every successful load.
                chkBranchSelAll.Checked = true;
                
            }
            finally
            {
                m_bFormLoad = false;
            }
        }


        /// <summary>
        /// Once ValidateSett accepts the From settlement, To is overwritten with the same text and
        /// its digits are selected for retyping. For example, leaving From at 240 sets To to 240.
        /// When the m_sFlag mode is "1", SetSettDate(true, false) then refreshes the From side.
        /// </summary>
        private void nupdnSettlementFrom_Leave(object sender, EventArgs e)
        {
            if (ValidateSett(true, false) != 0) return;
            nupdnSettlementTo.Text = nupdnSettlementFrom.Text;
            nupdnSettlementTo.Select(0, nupdnSettlementTo.Value.ToString().Length);
            if (m_sFlag.Substring(5, 1).Equals("1"))
                SetSettDate(true, false);
        }

        /// <summary>
        /// Enforces To &gt;= From, but only while the To control is visible. If both are blank
        /// nothing happens. A blank From is first filled from To. For example, From 300 and To 295
        /// shows the warning, resets To to From's Value (300), reselects it and keeps focus there
        /// without recomputing dates.
        /// </summary>
        private void nupdnSettlementTo_Leave(object sender, EventArgs e)
        {
            if (ValidateSett(false, true) != 0) return;
            if (nupdnSettlementTo.Visible)
            {
                if (nupdnSettlementFrom.Text.Trim().Equals("") && nupdnSettlementTo.Text.Trim().Equals("")) return;
                if (nupdnSettlementFrom.Text.Trim().Equals(""))
                {
                    nupdnSettlementFrom.Text = nupdnSettlementTo.Text;
                }
                // Text is parsed with Convert.ToDecimal rather than read from Value, so the
                // comparison uses what is currently typed. A non-numeric entry makes this throw.
                if (Convert.ToDecimal(nupdnSettlementTo.Text.Trim()) < Convert.ToDecimal(nupdnSettlementFrom.Text.Trim()))
                {
                    System.Windows.Forms.MessageBox.Show("To Settlement can not be less than From Settlement", m_sMsgBox);
                    nupdnSettlementTo.Value = nupdnSettlementFrom.Value;
                    nupdnSettlementTo.Select(0, nupdnSettlementTo.Value.ToString().Length);
                    nupdnSettlementTo.Focus();
                    return;
                }
                // SetSettDate(false, true) runs only after the range passed, and only in the "1"
                // mode of m_sFlag.
                if (m_sFlag.Substring(5, 1).Equals("1"))
                    SetSettDate(false, true);
            }
        }

        /// <summary>
        /// Runs a lookup on the typed scrip prefix when focus leaves From. Clearing From also
        /// clears To and its remembered value. If the text equals m_sPrevScripFrom, which the
        /// callback sets after a successful pick, no dialog opens, so tabbing through an already
        /// resolved box is silent.
        /// </summary>
        private void txtScripFrom_Leave(object sender, EventArgs e)
        {
            if (txtScripFrom.Text.Trim().Equals(""))
            {
                txtScripTo.Text = "";
                this.m_sPrevScripTo = "";
                return;
            }
            if (this.m_sPrevScripFrom.Equals(txtScripFrom.Text.Trim()))
            {
                return;
            }
            frmEhastaksharSearch l_objScripFromSearch = new frmEhastaksharSearch();
            l_objScripFromSearch.InputType = InputTypes.FIXED;
            l_objScripFromSearch.GetData = true;
            l_objScripFromSearch.SearchType = SearchTypes.SCRIP;
            l_objScripFromSearch.Condition = Conditions.BEGINWITH;
            l_objScripFromSearch.KeywordFrom = txtScripFrom.Text.Trim();
            l_objScripFromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            // With chkScripDesc ticked the search matches on ScripDesc, otherwise on ScripName.
            // Either way the callback fills the boxes from ScripDesc.
            if (chkScripDesc.Checked)
            {
                l_objScripFromSearch.SearchBy = "ScripDesc";
            }
            else
            {
                l_objScripFromSearch.SearchBy = "ScripName";
            }
            // The checkbox state is stored in m_objFilterValue here, unlike the F3 path, which
            // leaves it unchanged.
            m_objFilterValue.m_bFVchkScripDesc = chkScripDesc.Checked;
            // The callback runs while the modal dialog is open. The dialog is disposed once
            // ShowDialog returns, so nothing outlives this handler.
            l_objScripFromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objScripFromSearch_AfterUserAction);
            l_objScripFromSearch.ShowDialog();
            l_objScripFromSearch.Dispose();
        }

        /// <summary>
        /// F3 opens the same scrip search on demand and ignores m_sPrevScripFrom, so it always
        /// shows the dialog. An empty box sends "%" as the keyword, listing all scrips; otherwise
        /// the trimmed text is a BEGINWITH prefix.
        /// </summary>
        private void txtScripFrom_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F3) return;
            frmEhastaksharSearch l_objScripFromSearch = new frmEhastaksharSearch();
            l_objScripFromSearch.InputType = InputTypes.FIXED;
            l_objScripFromSearch.SearchType = SearchTypes.SCRIP;
            l_objScripFromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            l_objScripFromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objScripFromSearch_AfterUserAction);
            l_objScripFromSearch.GetData = true;
            if (chkScripDesc.Checked)
            {
                l_objScripFromSearch.SearchBy = "ScripDesc";
            }
            else
            {
                l_objScripFromSearch.SearchBy = "ScripName";
            }
            l_objScripFromSearch.Condition = Conditions.BEGINWITH;
            if (txtScripFrom.Text.Trim().Equals(""))
            {
                l_objScripFromSearch.KeywordFrom = "%";
            }
            else
            {
                l_objScripFromSearch.KeywordFrom = txtScripFrom.Text.Trim();
            }
            l_objScripFromSearch.ShowDialog();
            l_objScripFromSearch.Dispose();
        }

        /// <summary>
        /// Handles the From scrip search result. An error return shows ErrorMsg. An error, null
        /// data, or no usable ScripDesc row clears both scrip boxes and their remembered values and
        /// puts focus back on From. A good result copies the first row's ScripDesc into From and
        /// To, making a one-scrip range, and records it in both m_sPrev fields.
        /// </summary>
        private void l_objScripFromSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            if (e.ReturnCode != 0 || e.Data == null)
            {
                if (e.ReturnCode != 0)
                {
                    System.Windows.Forms.MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                txtScripFrom.Text = "";
                txtScripTo.Text = "";
                this.m_sPrevScripFrom = "";
                this.m_sPrevScripTo = "";
                txtScripFrom.Focus();
                return;
            }
            // Only row 0 is read, which fits the SINGLE_SELECTION mode set when the dialog was
            // opened.
            if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains("ScripDesc"))
            {
                txtScripFrom.Text = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
                txtScripTo.Text = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
                this.m_sPrevScripFrom = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
                this.m_sPrevScripTo = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
            }
            else
            {
                txtScripFrom.Text = "";
                txtScripTo.Text = "";
                this.m_sPrevScripFrom = "";
                this.m_sPrevScripTo = "";
                txtScripFrom.Focus();
            }
        }

        /// <summary>
        /// When To is left blank it inherits From, making a single-scrip range. No lookup runs when
        /// To equals From or equals the last value the callback resolved into To.
        /// </summary>
        private void txtScripTo_Leave(object sender, EventArgs e)
        {
            if (txtScripTo.Text.Trim().Equals(""))
            {
                txtScripTo.Text = txtScripFrom.Text.Trim();
                this.m_sPrevScripTo = txtScripFrom.Text.Trim();
                return;
            }
            // The two checks are or'ed, so a To value typed identical to From is accepted without
            // being looked up.
            if (txtScripTo.Text.Trim().Equals(txtScripFrom.Text.Trim()) || this.m_sPrevScripTo.Equals(txtScripTo.Text.Trim()))
            {
                return;
            }
            frmEhastaksharSearch l_objScripToSearch = new frmEhastaksharSearch();
            l_objScripToSearch.InputType = InputTypes.FIXED;
            l_objScripToSearch.GetData = true;
            l_objScripToSearch.SearchType = SearchTypes.SCRIP;
            l_objScripToSearch.Condition = Conditions.BEGINWITH;
            l_objScripToSearch.KeywordFrom = txtScripTo.Text.Trim();
            l_objScripToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            if (chkScripDesc.Checked)
            {
                l_objScripToSearch.SearchBy = "ScripDesc";
            }
            else
            {
                l_objScripToSearch.SearchBy = "ScripName";
            }
            l_objScripToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objScripToSearch_AfterUserAction);
            l_objScripToSearch.ShowDialog();
            l_objScripToSearch.Dispose();
        }

        /// <summary>
        /// F3 on To opens the scrip search with "%" for an empty box or the typed prefix otherwise.
        /// The result goes to l_objScripToSearch_AfterUserAction, which applies the To-side range
        /// check.
        /// </summary>
        private void txtScripTo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F3) return;
            frmEhastaksharSearch l_objScripToSearch = new frmEhastaksharSearch();
            l_objScripToSearch.InputType = InputTypes.FIXED;
            l_objScripToSearch.SearchType = SearchTypes.SCRIP;
            l_objScripToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            l_objScripToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objScripToSearch_AfterUserAction);
            l_objScripToSearch.GetData = true;
            if (chkScripDesc.Checked)
            {
                l_objScripToSearch.SearchBy = "ScripDesc";
            }
            else
            {
                l_objScripToSearch.SearchBy = "ScripName";
            }
            l_objScripToSearch.Condition = Conditions.BEGINWITH;
            if (txtScripTo.Text.Trim().Equals(""))
            {
                l_objScripToSearch.KeywordFrom = "%";
            }
            else
            {
                l_objScripToSearch.KeywordFrom = txtScripTo.Text.Trim();
            }
            l_objScripToSearch.ShowDialog();
            l_objScripToSearch.Dispose();
        }

        /// <summary>
        /// Handles the To scrip result. On error or null data, To falls back to From's text and is
        /// selected for editing. On a match, an empty From is filled too, then To is set. If the
        /// picked ScripDesc sorts before From under string.CompareTo (culture-sensitive), the user
        /// is warned and To is reset to From. For example, From "TATA" and a pick "ABB" gives a
        /// negative compare and is rejected.
        /// </summary>
        private void l_objScripToSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            if (e.ReturnCode != 0 || e.Data == null)
            {
                if (e.ReturnCode != 0)
                {
                    System.Windows.Forms.MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                txtScripTo.Text = txtScripFrom.Text.Trim();
                this.m_sPrevScripTo = txtScripFrom.Text.Trim();
                txtScripTo.Select(0, txtScripTo.Text.Trim().Length);
                txtScripTo.Focus();
                return;
            }
            // A result with no rows or no ScripDesc column quietly makes To equal From, with no
            // message.
            if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains("ScripDesc"))
            {
                if (txtScripFrom.Text.Trim().Equals(""))
                {
                    txtScripFrom.Text = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
                    this.m_sPrevScripFrom = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
                }
                txtScripTo.Text = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
                this.m_sPrevScripTo = e.Data.Rows[0]["ScripDesc"].ToString().Trim();
                if (txtScripTo.Text.Trim().CompareTo(txtScripFrom.Text.Trim()) < 0)
                {
                    System.Windows.Forms.MessageBox.Show("To Scrip can not be less than From Scrip", m_sMsgBox);
                    txtScripTo.Text = txtScripFrom.Text.Trim();
                    this.m_sPrevScripTo = txtScripFrom.Text.Trim();
                    txtScripTo.Select(0, txtScripTo.Text.Trim().Length);
                    txtScripTo.Focus();
                    return;
                }
            }
            else
            {
                txtScripTo.Text = txtScripFrom.Text.Trim();
                this.m_sPrevScripTo = txtScripFrom.Text.Trim();
            }
        }

        /// <summary>
        /// F3 search for the From custodian-style code. What is searched depends on lblCustodian's
        /// text: Dealer, Custodian, Group or Family. chkCustodionDesc ticked searches by the code
        /// column; unticked searches by name or description. Any other label text leaves SearchBy
        /// unset. SearchType comes from m_objCustodianSearchType, assigned before the switch and
        /// again inside each case.
        /// </summary>
        private void txtCustodionFrom_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F3) return;
            frmEhastaksharSearch l_objCustodianFromSearch = new frmEhastaksharSearch();
            l_objCustodianFromSearch.InputType = InputTypes.FIXED;
            l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
            l_objCustodianFromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            l_objCustodianFromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustodianFromSearch_AfterUserAction);
            l_objCustodianFromSearch.Condition = Conditions.BEGINWITH;
            l_objCustodianFromSearch.GetData = true;
            switch (this.lblCustodian.Text)
            {
                case "Dealer":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "DealerCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "DealerName";
                    }
                    break;
                case "Custodian":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "CustodianCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "CustodianName";
                    }
                    // Only the Custodian case records chkCustodionDesc into m_objFilterValue; the
                    // other three labels do not.
                    m_objFilterValue.m_bFVchkCustodionDesc = chkCustodionDesc.Checked;
                    break;
                case "Group":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "GroupCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "GroupDesc";
                    }
                    break;
                case "Family":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "FamilyCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "FamilyName";
                    }
                    break;
            }
            // An empty box searches with "%" to list everything; otherwise the trimmed text is a
            // BEGINWITH prefix.
            if (txtCustodionFrom.Text.Trim().Equals(""))
            {
                l_objCustodianFromSearch.KeywordFrom = "%";
            }
            else
            {
                l_objCustodianFromSearch.KeywordFrom = txtCustodionFrom.Text.Trim();
            }
            l_objCustodianFromSearch.ShowDialog();
            l_objCustodianFromSearch.Dispose();
        }

        /// <summary>
        /// Leave-time lookup for the From custodian box, following the scrip pattern. A blank From
        /// also clears To. A value matching m_sPrevCustodionFrom skips the dialog. Unlike the F3
        /// path, SearchType is assigned only inside the switch, so a label outside the four cases
        /// opens the dialog without setting SearchType or SearchBy.
        /// </summary>
        private void txtCustodionFrom_Leave(object sender, EventArgs e)
        {
            if (txtCustodionFrom.Text.Trim().Equals(""))
            {
                txtCustodionTo.Text = "";
                this.m_sPrevCustodionTo = "";
                return;
            }
            if (this.m_sPrevCustodionFrom.Equals(txtCustodionFrom.Text.Trim()))
            {
                return;
            }
            frmEhastaksharSearch l_objCustodianFromSearch = new frmEhastaksharSearch();
            l_objCustodianFromSearch.InputType = InputTypes.FIXED;
            l_objCustodianFromSearch.GetData = true;
            l_objCustodianFromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            l_objCustodianFromSearch.Condition = Conditions.BEGINWITH;
            l_objCustodianFromSearch.KeywordFrom = txtCustodionFrom.Text.Trim();
            switch (this.lblCustodian.Text)
            {
                case "Dealer":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "DealerCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "DealerName";
                    }
                    break;
                case "Custodian":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "CustodianCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "CustodianName";
                    }
                    m_objFilterValue.m_bFVchkCustodionDesc = chkCustodionDesc.Checked;
                    break;
                case "Group":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "GroupCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "GroupDesc";
                    }
                    break;
                case "Family":
                    l_objCustodianFromSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianFromSearch.SearchBy = "FamilyCode";
                    }
                    else
                    {
                        l_objCustodianFromSearch.SearchBy = "FamilyName";
                    }
                    break;
            }
            l_objCustodianFromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustodianFromSearch_AfterUserAction);
            l_objCustodianFromSearch.ShowDialog();
            l_objCustodianFromSearch.Dispose();
        }

        /// <summary>
        /// Fills From and To with the first row's value from the column named by
        /// m_sCustodianColumnNameForValue, which need not be the SearchBy column. It records that
        /// value in both m_sPrev fields. Errors, null data, an empty result or a missing column
        /// clear both boxes and remembered values and refocus From, showing ErrorMsg only when
        /// ReturnCode is non-zero.
        /// </summary>
        private void l_objCustodianFromSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            if (e.ReturnCode != 0 || e.Data == null)
            {
                if (e.ReturnCode != 0)
                {
                    System.Windows.Forms.MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                txtCustodionFrom.Text = "";
                txtCustodionTo.Text = "";
                this.m_sPrevCustodionFrom = "";
                this.m_sPrevCustodionTo = "";
                txtCustodionFrom.Focus();
                return;
            }
            else if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains(m_sCustodianColumnNameForValue))
            {
                txtCustodionFrom.Text = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
                txtCustodionTo.Text = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
                this.m_sPrevCustodionFrom = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
                this.m_sPrevCustodionTo = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
            }
            else
            {
                txtCustodionFrom.Text = "";
                txtCustodionTo.Text = "";
                this.m_sPrevCustodionFrom = "";
                this.m_sPrevCustodionTo = "";
                txtCustodionFrom.Focus();
            }
        }

        /// <summary>
        /// F3 search for the To custodian box. It builds the same label-driven SearchBy as the From
        /// side, and its result goes through the To callback's range check.
        /// </summary>
        private void txtCustodionTo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F3) return;
            frmEhastaksharSearch l_objCustodianToSearch = new frmEhastaksharSearch();
            l_objCustodianToSearch.InputType = InputTypes.FIXED;
            l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
            l_objCustodianToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            l_objCustodianToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustodianToSearch_AfterUserAction); 
            l_objCustodianToSearch.Condition = Conditions.BEGINWITH;
            l_objCustodianToSearch.GetData = true;
            switch (this.lblCustodian.Text)
            {
                case "Dealer":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "DealerCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "DealerName";
                    }
                    break;
                case "Custodian":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "CustodianCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "CustodianName";
                    }
                    m_objFilterValue.m_bFVchkCustodionDesc = chkCustodionDesc.Checked;
                    break;
                case "Group":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "GroupCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "GroupDesc";
                    }
                    break;
                case "Family":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "FamilyCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "FamilyName";
                    }
                    break;
            }
            if (txtCustodionTo.Text.Trim().Equals(""))
            {
                l_objCustodianToSearch.KeywordFrom = "%";
            }
            else
            {
                l_objCustodianToSearch.KeywordFrom = txtCustodionTo.Text.Trim();
            }
            l_objCustodianToSearch.ShowDialog();
            l_objCustodianToSearch.Dispose();
        }

        /// <summary>
        /// A blank To inherits From. No lookup runs when To already equals From or the last value
        /// resolved into To. Otherwise the typed prefix is searched using the same label-driven
        /// switch as the From box.
        /// </summary>
        private void txtCustodionTo_Leave(object sender, EventArgs e)
        {
            if (txtCustodionTo.Text.Trim().Equals(""))
            {
                txtCustodionTo.Text = txtCustodionFrom.Text.Trim();
                this.m_sPrevCustodionTo = txtCustodionFrom.Text.Trim();
                return;
            }
            if (txtCustodionTo.Text.Trim().Equals(txtCustodionFrom.Text.Trim()) || this.m_sPrevCustodionTo.Equals(txtCustodionTo.Text.Trim()))
            {
                return;
            }
            frmEhastaksharSearch l_objCustodianToSearch = new frmEhastaksharSearch();
            l_objCustodianToSearch.InputType = InputTypes.FIXED;
            l_objCustodianToSearch.GetData = true;
            l_objCustodianToSearch.Condition = Conditions.BEGINWITH;
            l_objCustodianToSearch.KeywordFrom = txtCustodionTo.Text.Trim();
            l_objCustodianToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
            switch (this.lblCustodian.Text)
            {
                case "Dealer":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "DealerCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "DealerName";
                    }
                    break;
                case "Custodian":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "CustodianCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "CustodianName";
                    }
                    m_objFilterValue.m_bFVchkCustodionDesc = chkCustodionDesc.Checked;
                    break;
                case "Group":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "GroupCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "GroupDesc";
                    }
                    break;
                case "Family":
                    l_objCustodianToSearch.SearchType = m_objCustodianSearchType;
                    if (chkCustodionDesc.Checked)
                    {
                        l_objCustodianToSearch.SearchBy = "FamilyCode";
                    }
                    else
                    {
                        l_objCustodianToSearch.SearchBy = "FamilyName";
                    }
                    break;
            }
            l_objCustodianToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustodianToSearch_AfterUserAction);
            l_objCustodianToSearch.ShowDialog();
            l_objCustodianToSearch.Dispose();
        }

        /// <summary>
        /// Handles the To custodian result. On error or null data, To reverts to From and is
        /// selected. On a match, an empty From is filled from the same row, then To is set. If To
        /// sorts below From under string.CompareTo, a warning is shown and To is reset to From. For
        /// example, From "M100" and a picked "K200" compares negative and is rejected.
        /// </summary>
        private void l_objCustodianToSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            if (e.ReturnCode != 0 || e.Data == null)
            {
                if (e.ReturnCode != 0)
                {
                    System.Windows.Forms.MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                txtCustodionTo.Text = txtCustodionFrom.Text.Trim();
                this.m_sPrevCustodionTo = txtCustodionFrom.Text.Trim();
                txtCustodionTo.Select(0, txtCustodionTo.Text.Trim().Length);
                txtCustodionTo.Focus();
                return;
            }
            // The value is read from the column named by m_sCustodianColumnNameForValue, the same
            // one the From callback uses, so both ends of the range come from one column.
            if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains(m_sCustodianColumnNameForValue))
            {
                if (txtCustodionFrom.Text.Trim().Equals(""))
                {
                    txtCustodionFrom.Text = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
                    this.m_sPrevCustodionFrom = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
                }
                txtCustodionTo.Text = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
                this.m_sPrevCustodionTo = e.Data.Rows[0][m_sCustodianColumnNameForValue].ToString().Trim();
                if (txtCustodionTo.Text.Trim().CompareTo(txtCustodionFrom.Text.Trim()) < 0)
                {
                    System.Windows.Forms.MessageBox.Show("To Client can not be less than From Client", m_sMsgBox);
                    txtCustodionTo.Text = txtCustodionFrom.Text.Trim();
                    this.m_sPrevCustodionTo = txtCustodionFrom.Text.Trim();
                    txtCustodionTo.Select(0, txtCustodionTo.Text.Trim().Length);
                    txtCustodionTo.Focus();
                    return;
                }
            }
            else
            {
                txtCustodionTo.Text = txtCustodionFrom.Text.Trim();
                this.m_sPrevCustodionTo = txtCustodionFrom.Text.Trim();
            }
        }
        #endregion
    }
}
