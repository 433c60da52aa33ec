/*
 * Event logic for a report filter dialog: client and family code range boxes resolved through a
 * modal single-selection lookup window, an exchange grid that filters a security group grid, a
 * branch grid kept in step with a select-all check box, a transaction type panel, and Apply/Cancel
 * handling. Each range box has a "previous value" field holding the last code confirmed by a
 * lookup, so leaving a box searches again only when its text has changed. Lookup results come back
 * through AfterUserAction callbacks, which write both boxes and both remembered values together.
 * Two flags stop the branch grid and its check box from feeding each other's change events.
 * m_bIsApplyButtonClick tells FormClosing whether the close followed a successful Apply or counts
 * as a cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using LogHandler;
using EhastaksharCommon;
using System.Data;
using EhastaksharCommon.CustomControls;
namespace EhastaksharCommon.UI.Forms
{
    public partial class frmFilter : Form
    {
        #region "Client From to Client To Control events"

        /// <summary>
        /// Runs when focus leaves the From client box. For example, with m_sPrevClientFrom "C100"
        /// and the text changed to "C1", a lookup opens for clients beginning with "C1". Tabbing
        /// past an unchanged "C100" opens nothing.
        /// </summary>
        private void txtClientFrom_Leave(object sender, EventArgs e)
        {
            // A blank From also clears To and its remembered value, so the range is left empty
            // rather than half filled.
            if (txtClientFrom.Text.Trim().Equals(""))
            {
                txtClientTo.Text = "";
                m_sPrevClientTo = "";
            }
            else if (!m_sPrevClientFrom.Equals(txtClientFrom.Text.Trim()))
            {
                // The search is set up for one client matching the typed prefix. Its result goes
                // to l_objClientFromSearch_AfterUserAction, which fills both ends of the range.
                frmEhastaksharSearch l_objClientFromSearch = new frmEhastaksharSearch();
                l_objClientFromSearch.InputType = InputTypes.FIXED;
                l_objClientFromSearch.GetData = true;
                l_objClientFromSearch.SearchType = SearchTypes.CLIENT;
                l_objClientFromSearch.Condition = Conditions.BEGINWITH;
                l_objClientFromSearch.KeywordFrom = txtClientFrom.Text.Trim();

                l_objClientFromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                // The check box decides whether the typed text is matched against dealer codes or
                // dealer names. Either way the callback reads the DealerCode column, so the box
                // always ends up holding a code.
                if (chkClientCode.Checked)
                {
                    l_objClientFromSearch.SearchBy = "DealerCode";
                }
                else
                {
                    l_objClientFromSearch.SearchBy = "DealerName";
                }
                // The code-or-name choice is stored in the filter value object here, on the From
                // lookup path.
                m_objFilterValue.m_FVchkClientCode = chkClientCode.Checked;
                l_objClientFromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objClientFromSearch_AfterUserAction);

                // ShowDialog is modal, so Leave does not return until the search window has
                // closed.
                l_objClientFromSearch.ShowDialog();
                l_objClientFromSearch.Dispose();
            }
        }

        /// <summary>
        /// F3 opens the same client lookup on demand, whether or not the text has changed since the
        /// last lookup.
        /// </summary>
        private void txtClientFrom_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                frmEhastaksharSearch l_objClientFromSearch = new frmEhastaksharSearch();
                l_objClientFromSearch.InputType = InputTypes.FIXED;
                l_objClientFromSearch.SearchType = SearchTypes.CLIENT;
                l_objClientFromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                l_objClientFromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objClientFromSearch_AfterUserAction);

                l_objClientFromSearch.GetData = true;
                l_objClientFromSearch.Condition = Conditions.BEGINWITH;
                if (chkClientCode.Checked)
                {
                    l_objClientFromSearch.SearchBy = "DealerCode";
                }
                else
                {
                    l_objClientFromSearch.SearchBy = "DealerName";
                }
                // A blank box sends % as the keyword instead of an empty prefix.
                if (txtClientFrom.Text.Trim().Equals(""))
                {
                    l_objClientFromSearch.KeywordFrom = "%";
                }
                else
                {
                    l_objClientFromSearch.KeywordFrom = txtClientFrom.Text.Trim();

                }
                l_objClientFromSearch.ShowDialog();
                l_objClientFromSearch.Dispose();
            }
        }

        private void l_objClientFromSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            // A non-zero ReturnCode shows the search's error text. A null Data with no error gets
            // the same reset without a message. Both cases clear the whole range and both
            // remembered values, then return focus to From.
            if (e.ReturnCode != 0 || e.Data == null)
            {
                if (e.ReturnCode != 0)
                {
                    MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                txtClientFrom.Text = "";
                txtClientTo.Text = "";
                m_sPrevClientFrom = "";
                m_sPrevClientTo = "";
                txtClientFrom.Focus();
                return;
            }
            // The first row's DealerCode becomes both ends of the range, so one pick gives a
            // one-client range such as C100 to C100 until To is edited. An empty result, or one
            // without a DealerCode column, clears the range as on failure.
            if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains("DealerCode"))
            {
                txtClientFrom.Text = e.Data.Rows[0]["DealerCode"].ToString().Trim();
                txtClientTo.Text = e.Data.Rows[0]["DealerCode"].ToString().Trim();
                m_sPrevClientFrom = e.Data.Rows[0]["DealerCode"].ToString().Trim();
                m_sPrevClientTo = e.Data.Rows[0]["DealerCode"].ToString().Trim();
            }
            else
            {
                txtClientFrom.Text = "";
                txtClientTo.Text = "";
                m_sPrevClientFrom = "";
                m_sPrevClientTo = "";
                txtClientFrom.Focus();
            }
        }

        /// <summary>
        /// Leaving To: a blank To copies From, and a To equal to From needs no lookup. Otherwise a
        /// lookup runs only when the text differs from m_sPrevClientTo.
        /// </summary>
        private void txtClientTo_Leave(object sender, EventArgs e)
        {
            if (txtClientTo.Text.Trim().Equals(""))
            {
                txtClientTo.Text = txtClientFrom.Text.Trim();
                m_sPrevClientTo = txtClientFrom.Text.Trim();
            }
            else if (!txtClientTo.Text.Trim().Equals(txtClientFrom.Text.Trim()))
            {
                // For example, with From "C100", prev To "C100" and "C2" typed, a lookup runs for
                // prefix C2. Tabbing again after it set To to "C200" does nothing.
                if (!m_sPrevClientTo.Equals(txtClientTo.Text.Trim()))
                {

                    frmEhastaksharSearch l_objClientToSearch = new frmEhastaksharSearch();
                    l_objClientToSearch.InputType = InputTypes.FIXED;
                    l_objClientToSearch.GetData = true;
                    l_objClientToSearch.SearchType = SearchTypes.CLIENT;
                    l_objClientToSearch.Condition = Conditions.BEGINWITH;
                    l_objClientToSearch.KeywordFrom = txtClientTo.Text.Trim();
                    l_objClientToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                    if (chkClientCode.Checked)
                    {
                        l_objClientToSearch.SearchBy = "DealerCode";
                    }
                    else
                    {
                        l_objClientToSearch.SearchBy = "DealerName";
                    }
                    l_objClientToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objClientToSearch_AfterUserAction);

                    l_objClientToSearch.ShowDialog();
                    l_objClientToSearch.Dispose();
                }
            }
        }

        /// <summary>
        /// F3 on To opens the To lookup regardless of the remembered values. The result goes
        /// through l_objClientToSearch_AfterUserAction, which also enforces the range order.
        /// </summary>
        private void txtClientTo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                frmEhastaksharSearch l_objClientToSearch = new frmEhastaksharSearch();
                l_objClientToSearch.InputType = InputTypes.FIXED;
                l_objClientToSearch.SearchType = SearchTypes.CLIENT;
                l_objClientToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                l_objClientToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objClientToSearch_AfterUserAction);

                l_objClientToSearch.GetData = true;
                l_objClientToSearch.Condition = Conditions.BEGINWITH;
                if (chkClientCode.Checked)
                {
                    l_objClientToSearch.SearchBy = "DealerCode";
                }
                else
                {
                    l_objClientToSearch.SearchBy = "DealerName";
                }

                if (txtClientTo.Text.Trim().Equals(""))
                {
                    l_objClientToSearch.KeywordFrom = "%";
                }
                else
                {
                    l_objClientToSearch.KeywordFrom = txtClientTo.Text.Trim();
                }
                l_objClientToSearch.ShowDialog();
                l_objClientToSearch.Dispose();
            }
        }

        /// <summary>
        /// Receives the To lookup result. Unlike the From handler, failure does not clear the
        /// range. It resets To to a copy of From and selects the text so the user can type over it.
        /// </summary>
        private void l_objClientToSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            if (e.ReturnCode != 0 || e.Data == null)
            {
                if (e.ReturnCode != 0)
                {
                    MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                txtClientTo.Text = txtClientFrom.Text.Trim();
                m_sPrevClientTo = txtClientFrom.Text.Trim();
                txtClientTo.Select(0, txtClientTo.Text.Trim().Length);
                txtClientTo.Focus();
                return;
            }
            if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains("DealerCode"))
            {

                // When From is still blank, the picked code fills From as well, giving a
                // one-client range.
                if (txtClientFrom.Text.Trim().Equals(""))
                {
                    txtClientFrom.Text = e.Data.Rows[0]["DealerCode"].ToString().Trim();
                    m_sPrevClientFrom = e.Data.Rows[0]["DealerCode"].ToString().Trim();
                }
                txtClientTo.Text = e.Data.Rows[0]["DealerCode"].ToString().Trim();
                m_sPrevClientTo = e.Data.Rows[0]["DealerCode"].ToString().Trim();

                // CompareTo is a culture-sensitive string comparison, not a numeric one. With From
                // "C20", a To of "C100" compares lower because "1" sorts before "2", so it is
                // rejected and replaced by From.
                if (txtClientTo.Text.Trim().CompareTo(txtClientFrom.Text.Trim()) < 0)
                {
                    MessageBox.Show("To Client can not be less than From Client", m_sMsgBox);
                    txtClientTo.Text = txtClientFrom.Text.Trim();
                    m_sPrevClientTo = txtClientFrom.Text.Trim();
                    txtClientTo.Select(0, txtClientTo.Text.Trim().Length);
                    txtClientTo.Focus();
                    return;
                }
            }
            else
            {
                // A result with no rows or no DealerCode column leaves To equal to From.
                txtClientTo.Text = txtClientFrom.Text.Trim();
                m_sPrevClientTo = txtClientFrom.Text.Trim();
            }


        }

        #endregion




        #region"Custom2 from To Control"




        /// <summary>
        /// The Custom2 boxes act only while lblCustom2 reads "Family"; for any other label text, F3
        /// and Leave do nothing. The search type comes from m_objCustom2SearchType and matches on
        /// FamilyCode.
        /// </summary>
        private void txtCustom2From_KeyUp(object sender, KeyEventArgs e)
        {
           // if selected item is Family
            if (lblCustom2.Text == "Family" )
            {
                if (e.KeyCode == Keys.F3)
                {
                    frmEhastaksharSearch l_objCustom2FromSearch = new frmEhastaksharSearch();
                    l_objCustom2FromSearch.InputType = InputTypes.FIXED;
                    l_objCustom2FromSearch.SearchType = m_objCustom2SearchType;
                    l_objCustom2FromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                    l_objCustom2FromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustom2FromSearch_AfterUserAction);

                    l_objCustom2FromSearch.GetData = true;
                    l_objCustom2FromSearch.SearchBy = "FamilyCode";
                    l_objCustom2FromSearch.Condition = Conditions.BEGINWITH;
                    if (txtCustom2From.Text.Trim().Equals(""))
                    {
                        l_objCustom2FromSearch.KeywordFrom = "%";
                    }
                    else
                    {
                        l_objCustom2FromSearch.KeywordFrom = txtCustom2From.Text.Trim();

                    }
                    l_objCustom2FromSearch.ShowDialog();
                    l_objCustom2FromSearch.Dispose();
                }
            }
        }
        

        /// <summary>
        /// Follows the client From flow, gated on the Family label: a blank box clears To, and
        /// changed text starts a prefix lookup.
        /// </summary>
        private void txtCustom2From_Leave(object sender, EventArgs e)
        {
            if (lblCustom2.Text == "Family")
            {
                if (txtCustom2From.Text.Trim().Equals(""))
                {
                    txtCustom2To.Text = "";
                    m_sPrevCustom2To = "";
                }
                else if (!m_sPrevCustom2From.Equals(txtCustom2From.Text.Trim()))
                {
                    frmEhastaksharSearch l_objCustom2FromSearch = new frmEhastaksharSearch();
                    l_objCustom2FromSearch.InputType = InputTypes.FIXED;
                    l_objCustom2FromSearch.GetData = true;
                    l_objCustom2FromSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                    l_objCustom2FromSearch.Condition = Conditions.BEGINWITH;
                    l_objCustom2FromSearch.KeywordFrom = txtCustom2From.Text.Trim();
                    // The switch has only the Family case, which the enclosing check already
                    // ensures, so SearchType and SearchBy are always set here.
                    switch (lblCustom2.Text)
                    {
                        case "Family":
                            l_objCustom2FromSearch.SearchType = m_objCustom2SearchType;
                            l_objCustom2FromSearch.SearchBy = "FamilyCode";
                            break;
                    }
                    l_objCustom2FromSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustom2FromSearch_AfterUserAction);

                    l_objCustom2FromSearch.ShowDialog();
                    l_objCustom2FromSearch.Dispose();
                }
            }
        }

        /// <summary>
        /// The search matches on FamilyCode, but the value written to both boxes is read from the
        /// column named by m_sCustom2ColumnNameForValue. If the result lacks that column, the range
        /// is cleared.
        /// </summary>
        private void l_objCustom2FromSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            if (lblCustom2.Text == "Family")
            {
                if (e.ReturnCode != 0 || e.Data == null)
                {
                    if (e.ReturnCode != 0)
                    {
                        MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    txtCustom2From.Text = "";
                    txtCustom2To.Text = "";
                    m_sPrevCustom2From = "";
                    m_sPrevCustom2To = "";
                    txtCustom2From.Focus();
                    return;
                }
                if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains(m_sCustom2ColumnNameForValue))
                {
                    txtCustom2From.Text = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();
                    txtCustom2To.Text = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();
                    m_sPrevCustom2From = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();
                    m_sPrevCustom2To = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();
                }
                else
                {
                    txtCustom2From.Text = "";
                    txtCustom2To.Text = "";
                    m_sPrevCustom2From = "";
                    m_sPrevCustom2To = "";
                    txtCustom2From.Focus();
                }
            }
        }

        /// <summary>
        /// F3 on the To family box opens a FamilyCode prefix lookup; a blank box sends % as the
        /// keyword.
        /// </summary>
        private void txtCustom2To_KeyUp(object sender, KeyEventArgs e)
        {
            if (lblCustom2.Text == "Family")
            {
                if (e.KeyCode == Keys.F3)
                {
                    frmEhastaksharSearch l_objCustom2ToSearch = new frmEhastaksharSearch();
                    l_objCustom2ToSearch.InputType = InputTypes.FIXED;
                    l_objCustom2ToSearch.SearchType = m_objCustom2SearchType;
                    l_objCustom2ToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                    l_objCustom2ToSearch.Condition = Conditions.BEGINWITH;
                    l_objCustom2ToSearch.GetData = true;
                    l_objCustom2ToSearch.SearchBy = "FamilyCode";
                    if (txtCustom2To.Text != "")
                    {
                        l_objCustom2ToSearch.KeywordFrom = txtCustom2To.Text;
                    }
                    else
                    {
                        l_objCustom2ToSearch.KeywordFrom = "%";
                    }

                    l_objCustom2ToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustom2ToSearch_AfterUserAction);

                    l_objCustom2ToSearch.ShowDialog();
                    l_objCustom2ToSearch.Dispose();
                }
            }
        }

        /// <summary>
        /// Mirrors txtClientTo_Leave for family codes: a blank To copies From, a To equal to From
        /// skips the lookup, and otherwise a search runs only when the text differs from
        /// m_sPrevCustom2To.
        /// </summary>
        private void txtCustom2To_Leave(object sender, EventArgs e)
        {
            if (lblCustom2.Text == "Family")
            {
                if (txtCustom2To.Text.Trim().Equals(""))
                {
                    txtCustom2To.Text = txtCustom2From.Text.Trim();
                    m_sPrevCustom2To = txtCustom2From.Text.Trim();
                }
                else if (!txtCustom2To.Text.Trim().Equals(txtCustom2From.Text.Trim()))
                {
                    if (!m_sPrevCustom2To.Equals(txtCustom2To.Text.Trim()))
                    {
                        frmEhastaksharSearch l_objCustom2ToSearch = new frmEhastaksharSearch();
                        l_objCustom2ToSearch.InputType = InputTypes.FIXED;
                        l_objCustom2ToSearch.GetData = true;
                        l_objCustom2ToSearch.SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION;
                        l_objCustom2ToSearch.Condition = Conditions.BEGINWITH;
                        l_objCustom2ToSearch.KeywordFrom = txtCustom2To.Text.Trim();
                        switch (lblCustom2.Text)
                        {
                            case "Family":
                                l_objCustom2ToSearch.SearchType = m_objCustom2SearchType;
                                l_objCustom2ToSearch.SearchBy = "FamilyCode";
                                break;

                        }
                        l_objCustom2ToSearch.AfterUserAction += new frmEhastaksharSearch.dlgAfterUserAction(l_objCustom2ToSearch_AfterUserAction);
                        l_objCustom2ToSearch.ShowDialog();
                        l_objCustom2ToSearch.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the client To handler: failure copies From into To, and a blank From is filled
        /// from the pick. A To that sorts before From is replaced by From.
        /// </summary>
        private void l_objCustom2ToSearch_AfterUserAction(object sender, EhastaksharSearchEventArgs e)
        {
            if (lblCustom2.Text == "Family")
            {
                if (e.ReturnCode != 0 || e.Data == null)
                {
                    if (e.ReturnCode != 0)
                    {
                        MessageBox.Show(e.ErrorMsg, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    txtCustom2To.Text = txtCustom2From.Text.Trim();
                    m_sPrevCustom2To = txtCustom2From.Text.Trim();
                    txtCustom2To.Select(0, txtCustom2To.Text.Trim().Length);
                    txtCustom2To.Focus();
                    return;
                }
                if (e.Data.Rows.Count > 0 && e.Data.Columns.Contains(m_sCustom2ColumnNameForValue))
                {
                    if (txtCustom2From.Text.Trim().Equals(""))
                    {
                        txtCustom2From.Text = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();
                        m_sPrevCustom2From = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();
                    }
                    txtCustom2To.Text = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();
                    m_sPrevCustom2To = e.Data.Rows[0][m_sCustom2ColumnNameForValue].ToString().Trim();

                    // Uses the same string ordering as for clients: with From "F5", a To of "F10"
                    // compares lower and reverts to "F5".
                    if (txtCustom2To.Text.Trim().CompareTo(txtCustom2From.Text.Trim()) < 0)
                    {
                        MessageBox.Show("To Client can not be less than From Client", m_sMsgBox);
                        txtCustom2To.Text = txtCustom2From.Text.Trim();
                        m_sPrevCustom2To = txtCustom2From.Text.Trim();
                        txtCustom2To.Select(0, txtCustom2To.Text.Trim().Length);
                        txtCustom2To.Focus();
                        return;
                    }
                }
                else
                {
                    txtCustom2To.Text = txtCustom2From.Text.Trim();
                    m_sPrevCustom2To = txtCustom2From.Text.Trim();
                }
            }
        }


        #endregion

        #region "Exchange / Security Group Events"

        /// <summary>
        /// Rebuilds the security group grid whenever the exchange selection changes. It builds a
        /// RowFilter over ExchangeNo from the selected exchanges and applies it to m_dtSecGrp. It
        /// then rebinds a filtered copy and reselects the security groups that were selected
        /// before. No filtering happens while m_bFormLoad is set.
        /// </summary>
        private void dgExchange_SelChange(object sender, EventArgs e)
        {
            // Selected security groups are captured by their SecGrp value before the rebind,
            // because the new table produces fresh grid rows and the old selection would be lost.
            List<string> l_lstSecGrpSel = new List<string>();
            for (int i = 0; i < dgSecGrp.Rows.Selected.Count; i++)
            {
                // Index + 1 > Fixed is the same as Index >= Fixed, which skips header rows. With
                // one fixed row, index 0 is excluded and index 1 is the first data row.
                if ((dgSecGrp.Rows.Selected[i].Index + 1) > dgSecGrp.Rows.Fixed)
                    l_lstSecGrpSel.Add(dgSecGrp.Rows.Selected[i]["SecGrp"].ToString());
            }
            // These two actions run on every exchange selection change, before the load check, so
            // they also run while the form is loading.
            BenEntryPoolClientCustomAction(dgExchange);
            ExcessShareAllocCustomAction();
            string l_strFilter = "ExchangeNo = '";
            if (!m_bFormLoad)
            {
                DataTable l_objDT = m_bsExch.DataSource as DataTable;
                //for single selection   
                if (dgExchange.Rows.Selected.Count <= 0)
                {

                    // With no multi-selection, the current row is used. Subtracting the fixed rows
                    // maps the grid row to the DataTable row: Row 3 with one fixed row gives table
                    // row 2. The filter becomes ExchangeNo = 'N' when that column exists.
                    DataRow l_objExchDR = l_objDT.Rows[dgExchange.Row - dgExchange.Rows.Fixed];
                    if (l_objExchDR.Table.Columns.Contains("ExchangeNo"))
                    {
                        l_strFilter += l_objExchDR["ExchangeNo"].ToString() + "'";
                    }
                }
                //for multi selection
                else
                {
                    if (l_objDT != null && dgExchange != null)
                    {
                        // Each selected exchange is OR-ed into the filter, relying on the trailing
                        // space left after each value. For example, exchanges 1 and 3 give:
                        // ExchangeNo = '1' OR ExchangeNo = '3' .
                        for (int j = 0; j < dgExchange.Rows.Selected.Count; j++)
                        {
                            if (j > 0)
                                l_strFilter += "OR ExchangeNo = '";
                            DataRow l_objExchDR = l_objDT.Rows[dgExchange.Rows.Selected[j].Index - dgExchange.Rows.Fixed];
                            if (l_objExchDR.Table.Columns.Contains("ExchangeNo"))
                            {
                                l_strFilter += l_objExchDR["ExchangeNo"].ToString() + "' ";
                            }
                        }
                    }
                }
                
                // The filter is applied only when m_dtSecGrp has an ExchangeNo column; otherwise
                // the security group grid keeps its current rows.
                if (m_dtSecGrp.Columns.Contains("ExchangeNo"))
                {
                    // Clearing the filter first resets the view. ToTable then copies only the
                    // filtered rows, sorted by Security Group, into a new table for the binding
                    // source.
                    m_dtSecGrp.DefaultView.RowFilter = "";
                    m_dtSecGrp.DefaultView.RowFilter = l_strFilter;
                    m_dtSecGrp.DefaultView.Sort = "[Security Group]";
                    m_bsSecGrp.DataSource = m_dtSecGrp.DefaultView.ToTable();
                    dgSecGrp.DataSource = m_bsSecGrp;
                    if (dgSecGrp != null && m_bsSecGrp != null)
                    {
                        // ExchangeNo, SecurityGroup, SecurityDesc and SecGrp are hidden again after
                        // every rebind, as on load, leaving only the display columns visible.
                        m_bsSecGrp.Position = 0;
                        if (dgSecGrp.Cols.Contains("ExchangeNo"))
                            dgSecGrp.Cols["ExchangeNo"].Visible = false;
                        if (dgSecGrp.Cols.Contains("SecurityGroup"))
                            dgSecGrp.Cols["SecurityGroup"].Visible = false;
                        if (dgSecGrp.Cols.Contains("SecurityDesc"))
                            dgSecGrp.Cols["SecurityDesc"].Visible = false;
                        if (dgSecGrp.Cols.Contains("SecGrp"))
                            dgSecGrp.Cols["SecGrp"].Visible = false;
                        // Selection is restored by SecGrp value. Groups belonging to exchanges
                        // that are no longer selected are filtered out and drop from the
                        // selection.
                        for (int iindx = dgSecGrp.Rows.Fixed; iindx < dgSecGrp.Rows.Count; iindx++)
                        {
                            if (l_lstSecGrpSel.Contains(dgSecGrp.Rows[iindx]["SecGrp"].ToString()))
                                dgSecGrp.Rows[iindx].Selected = true;
                            else
                                dgSecGrp.Rows[iindx].Selected = false;
                        }
                        // In ListBox mode, if nothing matched, the first data row is selected, so
                        // at least one security group stays chosen whenever any exist.
                        if (dgSecGrp.SelectionMode == SelectionModeEnum.ListBox && dgSecGrp.Rows.Selected.Count < 1 && dgSecGrp.Rows.Count >= dgSecGrp.Rows.Fixed + 1)
                            dgSecGrp.Rows[dgSecGrp.Rows.Fixed].Selected = true;
                        dgSecGrp.Invalidate(true);
                    }
                }
            }
            
        }
        #endregion
        #region "Apply/Cancel Button"
        /// <summary>
        /// Moving focus to the button makes the focused range box fire its Leave handler, so any
        /// pending lookup finishes before validation. A non-zero ValidateData result keeps the
        /// dialog open with nothing stored.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            btnApply.Focus();
            if (ValidateData() != 0)
                return;
            SetPropertyData();
            // Set before Close so FormClosing treats this close as an Apply and does not mark the
            // dialog cancelled.
            m_bIsApplyButtonClick = true;
            this.Close();
        }

        /// <summary>
        /// Cancel marks the dialog cancelled; FormClosing would do the same, because the Apply flag
        /// is false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_bPropIsCancelled = true;
            this.Close();
        }
        #endregion

        #region chkBranchSelAll Handling

        /// <summary>
        /// A branch selection change first runs the same two custom actions as the exchange grid.
        /// Unless the select-all box is itself selecting rows, it then updates the select-all box.
        /// </summary>
        private void dgBranch_SelChange(object sender, EventArgs e)
        {
            BenEntryPoolClientCustomAction(dgBranch);
            ExcessShareAllocCustomAction();
            if (m_bBranchUpdationInProgress)
                return;

            // The flag is raised around UpdateBranchSelectAll. If that call changes the check box,
            // chkBranchSelAll_CheckedChanged returns early instead of reselecting every branch.
            // The finally block lowers the flag even if the update throws.
            m_bBrSelAllUpdationInProgress = true;
            try
            {
                UpdateBranchSelectAll();
            
            }
            finally
            {
                m_bBrSelAllUpdationInProgress = false;
            }
        }

        #region cboCustom5
        /// <summary>
        /// Changing cboCustom5 reruns the two custom actions that the exchange and branch grids
        /// also trigger.
        /// </summary>
        private void cboCustom5_SelectedIndexChanged(object sender, EventArgs e)
        {
            BenEntryPoolClientCustomAction(cboCustom5);
            ExcessShareAllocCustomAction();
        }
        #endregion

        /// <summary>
        /// Selects or deselects every non-header branch row to match the check box.
        /// </summary>
        private void chkBranchSelAll_CheckedChanged(object sender, EventArgs e)
        {
            if (dgBranch.DataSource == null)
                return;

            // Returns when the change came from UpdateBranchSelectAll, which only mirrors the
            // grid's state.
            if (m_bBrSelAllUpdationInProgress)
                return;

            try
            {
                // While this loop runs, each row change fires dgBranch_SelChange. The flag makes
                // that handler stop after its custom actions, so the check box is not recalculated
                // partway through.
                m_bBranchUpdationInProgress = true;
                bool l_bChk = chkBranchSelAll.Checked;
                for (int i = dgBranch.Rows.Fixed; i < dgBranch.Rows.Count; i++)
                {
                    dgBranch.Rows[i].Selected = l_bChk;
                }
            }
            catch (Exception l_exc)
            {
                // Errors are logged and not shown to the user; finally still lowers the flag.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "chkBranchSelAll_CheckedChanged() Error performing select all branch operaration. Exc Msg: " + l_exc.Message, l_exc);
            }
            finally
            {
                m_bBranchUpdationInProgress = false;
            }
        }
        #endregion
        #region TransactionType Panel
        /// <summary>
        /// Shared handler for the transaction type check boxes. It swaps the chk prefix for txt to
        /// find the paired text box in pnlTranType, so chkPriorityOn pairs with txtPriorityOn. The
        /// text box's current Enabled state, not the check box state, decides the toggle, and
        /// disabling also resets the value to "0".
        /// </summary>
        private void chkPriorityOn_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                FTCheckBox l_objCheckBox = (FTCheckBox)sender; 
                string l_sname = l_objCheckBox.Name;
                string l_sTextName = "txt" + l_sname.Substring(3);
                // The control collection's string indexer returns null when no control has that
                // name. A missing pair, like a failed cast, therefore ends in the catch and is
                // only logged.
                FTTextBox l_objTextBox = (FTTextBox)pnlTranType.Controls[l_sTextName];
                if (l_objTextBox.Enabled == true)
                {
                    l_objTextBox.Enabled = false;
                    l_objTextBox.Text = "0";
                }
                else
                {
                    l_objTextBox.Enabled = true;
                }
            }
            catch (Exception l_exc)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "chkPriorityOn_CheckedChanged() Error performing select Transaction Type operaration. Exc Msg: " + l_exc.Message, l_exc);

            }
        }
        #endregion
        #region frmForm Event Handling
        /// <summary>
        /// Any close not preceded by a successful Apply, including the title bar close button,
        /// marks the dialog cancelled. The Apply flag is then reset, so the next close starts out
        /// as not applied.
        /// </summary>
        private void frmFilter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bIsApplyButtonClick == false)
            {
                m_bPropIsCancelled = true;
            }
            m_bIsApplyButtonClick = false;
           
        }
        #endregion

        /// <summary>
        /// Disposes the designer-created components when managed resources are being released, then
        /// lets the base form release its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
