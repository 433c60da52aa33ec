/*
 * Copies the user's filter choices from the form's grids, boxes and check boxes into form fields,
 * and into the matching members of m_objFilterValue. It also refreshes the dependent custom combo
 * lists and turns m_objFilterValue into bytes and back. SetPropertyData does the copying. When the
 * m_sFlag character at index 22 is not "0", it also writes transaction-type priorities to the
 * AutoPayinPriority table through m_objFilter.ExecuteSQL. It returns -1 when that step fails and 0
 * otherwise. BuildExchBranchFilterExpr turns branch and exchange grid selections into a DataView
 * RowFilter, which the two custom-action methods apply to lists cached from
 * m_objFilter.GetClientBenID before binding them to combos. Serialize and DeSerialize use
 * BinaryFormatter on m_objFilterValue, and DeSerialize passes the restored object to
 * SetPreviousValue.
 */
using System;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CallaLio;
using MatchConnection;
using ZalsaLix;
using EhastaksharCommon;

namespace EhastaksharCommon.UI.Forms
{
    public partial class frmFilter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns 0 when the values were stored and -1 only when the AutoPayinPriority update
        /// fails. Exceptions thrown before that step, for example from the settlement number or
        /// date conversions, are not caught here and leave the method.
        /// </summary>
        private long SetPropertyData()
        {
            m_sPropFAYear = cboFAYear.Text;
            m_objFilterValue.m_sFVPropFAYear = cboFAYear.Text;

            // A null branch table skips the branch step entirely, so
            // m_objFilterValue.m_dtFVPropBranch keeps whatever it held before.
            if (m_dtPropBranch != null)
            {
                // Columns are added only when missing, so repeated calls keep one schema. Rows are
                // appended to whatever m_dtPropBranch already holds, because this method does not
                // clear it.
                if (!m_dtPropBranch.Columns.Contains("BranchNo"))
                {
                    m_dtPropBranch.Columns.Add("BranchNo", typeof(int));
                }
                if (!m_dtPropBranch.Columns.Contains("BranchName"))
                {
                    m_dtPropBranch.Columns.Add("BranchName", typeof(string));
                }
                // The grid is read through the DataTable behind m_bsBranch. A grid row index minus
                // Rows.Fixed gives the table row index: with one fixed header row, grid row 3 maps
                // to table row 2.
                DataTable dtDgBranch = m_bsBranch.DataSource as DataTable;
                if (dtDgBranch != null)
                {
                    // With no multi-selection, the cursor row is taken instead, but only when it
                    // sits below the fixed rows. If neither holds, no branch row is added.
                    if (dgBranch.Rows.Selected.Count <= 0 && dgBranch.Row >= dgBranch.Rows.Fixed)
                    {
                        DataRow dr = dtDgBranch.Rows[dgBranch.Row - dgBranch.Rows.Fixed];
                        DataRow drNew = m_dtPropBranch.NewRow();
                        // The columns were ensured above, so each copied value lands in a known
                        // column.
                        if (drNew.Table.Columns.Contains("BranchNo"))
                            drNew["BranchNo"] = dr["BranchNo"];
                        if (drNew.Table.Columns.Contains("BranchName"))
                            drNew["BranchName"] = dr["BranchName"];
                        m_dtPropBranch.Rows.Add(drNew);
                    }
                    else
                    {
                        // Each selected grid row adds one branch row, in selection order.
                        for (int iCount = 0; iCount < dgBranch.Rows.Selected.Count; iCount++)
                        {
                            DataRow dr = dtDgBranch.Rows[dgBranch.Rows.Selected[iCount].Index - dgBranch.Rows.Fixed];
                            DataRow drNew = m_dtPropBranch.NewRow();
                            if (drNew.Table.Columns.Contains("BranchNo"))
                                drNew["BranchNo"] = dr["BranchNo"];
                            if (drNew.Table.Columns.Contains("BranchName"))
                                drNew["BranchName"] = dr["BranchName"];
                            m_dtPropBranch.Rows.Add(drNew);
                        }
                    }
                    // A copy is stored, so later edits to m_dtPropBranch do not reach the saved
                    // filter value.
                    m_objFilterValue.m_dtFVPropBranch = m_dtPropBranch.Copy();
                }
            }
            // Same pattern as the branch step, applied to the exchange grid and m_bsExch.
            if (m_dtPropExch != null)
            {
                if (!m_dtPropExch.Columns.Contains("ExchangeNo"))
                {
                    m_dtPropExch.Columns.Add("ExchangeNo", typeof(int));
                }
                if (!m_dtPropExch.Columns.Contains("ExchangeCode"))
                {
                    m_dtPropExch.Columns.Add("ExchangeCode", typeof(string));
                }
                DataTable dtDgExch = m_bsExch.DataSource as DataTable;
                if (dtDgExch != null)
                {
                    // Falls back to the cursor row only when nothing is multi-selected and the
                    // cursor is outside the fixed header rows.
                    if (dgExchange.Rows.Selected.Count <= 0 && dgExchange.Row >= dgExchange.Rows.Fixed)
                    {
                        DataRow dr = dtDgExch.Rows[dgExchange.Row - dgExchange.Rows.Fixed];
                        DataRow drNew = m_dtPropExch.NewRow();
                        if (drNew.Table.Columns.Contains("ExchangeNo"))
                            drNew["ExchangeNo"] = dr["ExchangeNo"];
                        // The source grid table names this column "Exchange", while the stored
                        // table names it "ExchangeCode".
                        if (drNew.Table.Columns.Contains("ExchangeCode"))
                            drNew["ExchangeCode"] = dr["Exchange"];
                        m_dtPropExch.Rows.Add(drNew);
                    }
                    else
                    {
                        for (int iCount = 0; iCount < dgExchange.Rows.Selected.Count; iCount++)
                        {
                            DataRow dr = dtDgExch.Rows[dgExchange.Rows.Selected[iCount].Index - dgExchange.Rows.Fixed];
                            DataRow drNew = m_dtPropExch.NewRow();
                            if (drNew.Table.Columns.Contains("ExchangeNo"))
                                drNew["ExchangeNo"] = dr["ExchangeNo"];
                            if (drNew.Table.Columns.Contains("ExchangeCode"))
                                drNew["ExchangeCode"] = dr["Exchange"];
                            m_dtPropExch.Rows.Add(drNew);
                        }
                    }
                    m_objFilterValue.m_dtFVPropExch = m_dtPropExch.Copy();
                }
            }

            // Security groups carry four columns, including ExchangeNo, so each chosen group stays
            // linked to its exchange.
            if (m_dtPropSecGrp != null)
            {
                if (!m_dtPropSecGrp.Columns.Contains("SecGrp"))
                {
                    m_dtPropSecGrp.Columns.Add("SecGrp", typeof(int));
                }
                if (!m_dtPropSecGrp.Columns.Contains("SecurityGroup"))
                {
                    m_dtPropSecGrp.Columns.Add("SecurityGroup", typeof(string));
                }
                if (!m_dtPropSecGrp.Columns.Contains("SecurityDesc"))
                {
                    m_dtPropSecGrp.Columns.Add("SecurityDesc", typeof(string));
                }
                if (!m_dtPropSecGrp.Columns.Contains("ExchangeNo"))
                {
                    m_dtPropSecGrp.Columns.Add("ExchangeNo", typeof(int));
                }

                DataTable dtDgSecGrp = m_bsSecGrp.DataSource as DataTable;
                if (dtDgSecGrp != null)
                {
                    // Same single-row fallback as the branch and exchange steps, applied to the
                    // security-group grid.
                    if (dgSecGrp.Rows.Selected.Count <= 0 && dgSecGrp.Row >= dgSecGrp.Rows.Fixed)
                    {
                        DataRow dr = dtDgSecGrp.Rows[dgSecGrp.Row - dgSecGrp.Rows.Fixed];
                        DataRow drNew = m_dtPropSecGrp.NewRow();
                        if (drNew.Table.Columns.Contains("SecGrp"))
                            drNew["SecGrp"] = dr["SecGrp"];
                        if (drNew.Table.Columns.Contains("SecurityGroup"))
                            drNew["SecurityGroup"] = dr["SecurityGroup"];
                        if (drNew.Table.Columns.Contains("SecurityDesc"))
                            drNew["SecurityDesc"] = dr["SecurityDesc"];
                        if (drNew.Table.Columns.Contains("ExchangeNo"))
                            drNew["ExchangeNo"] = dr["ExchangeNo"];
                        m_dtPropSecGrp.Rows.Add(drNew);
                    }
                    else
                    {
                        for (int iCount = 0; iCount < dgSecGrp.Rows.Selected.Count; iCount++)
                        {
                            DataRow dr = dtDgSecGrp.Rows[dgSecGrp.Rows.Selected[iCount].Index - dgSecGrp.Rows.Fixed];
                            DataRow drNew = m_dtPropSecGrp.NewRow();
                            if (drNew.Table.Columns.Contains("SecGrp"))
                                drNew["SecGrp"] = dr["SecGrp"];
                            if (drNew.Table.Columns.Contains("SecurityGroup"))
                                drNew["SecurityGroup"] = dr["SecurityGroup"];
                            if (drNew.Table.Columns.Contains("SecurityDesc"))
                                drNew["SecurityDesc"] = dr["SecurityDesc"];
                            if (drNew.Table.Columns.Contains("ExchangeNo"))
                                drNew["ExchangeNo"] = dr["ExchangeNo"];
                            m_dtPropSecGrp.Rows.Add(drNew);
                        }
                    }
                    // A copy is stored for the same reason as the branch table.
                    m_objFilterValue.m_dtFVPropSecGrp = m_dtPropSecGrp.Copy();
                }
            }

            // Convert.ToInt64 throws a FormatException on empty or non-numeric text, and nothing
            // here catches it.
            m_lPropSettFrom = Convert.ToInt64(nupdnSettlementFrom.Text.Trim());
            m_objFilterValue.m_lFVPropSettFrom = m_lPropSettFrom;
            m_lPropSettTo = Convert.ToInt64(nupdnSettlementTo.Text.Trim());
            m_objFilterValue.m_lFVPropSettTo = m_lPropSettTo;
            // "00/00/0000" is the control's empty value and is replaced by 01/01/1900. Inside this
            // branch the conditional always picks 01/01/1900, which parses the same in day-first
            // and month-first cultures.
            if (dtDateFrom.Text == "00/00/0000")
            {
                m_datetimePropDateFrom = (dtDateFrom.Text == "00/00/0000") ? Convert.ToDateTime("01/01/1900") : Convert.ToDateTime(dtDateFrom.Text);
                // The round trip through a "dd/MM/yyyy" string keeps only the date part. Parsing
                // it back uses the current culture's date order.
                m_objFilterValue.m_datetimeFVPropDateFrom = Convert.ToDateTime(m_datetimePropDateFrom.ToString("dd/MM/yyyy"));
            }
            else if (dtDateFrom.Text != "00/00/0000")
            {
                m_datetimePropDateFrom = Convert.ToDateTime(dtDateFrom.Text);
                m_objFilterValue.m_datetimeFVPropDateFrom = Convert.ToDateTime(m_datetimePropDateFrom.ToString("dd/MM/yyyy"));
            }
            // Same empty-date handling as the from date, applied to the to date.
            if (dtDateTo.Text == "00/00/0000")
            {
                m_datetimePropDateTo = (dtDateTo.Text == "00/00/0000") ? Convert.ToDateTime("01/01/1900") : Convert.ToDateTime(dtDateTo.Text);
                m_objFilterValue.m_datetimeFVPropDateTo = Convert.ToDateTime(m_datetimePropDateTo.ToString("dd/MM/yyyy"));
            }
            else if (dtDateTo.Text != "00/00/0000")
            {
                m_datetimePropDateTo = Convert.ToDateTime(dtDateTo.Text);
                m_objFilterValue.m_datetimeFVPropDateTo = Convert.ToDateTime(m_datetimePropDateTo.ToString("dd/MM/yyyy"));
            }
            // The range text boxes are trimmed before storing, so values padded with spaces
            // compare as typed.
            m_sPropScripFrom = txtScripFrom.Text.Trim();
            m_objFilterValue.m_sFVPropScripFrom = m_sPropScripFrom;
            m_sPropScripTo = txtScripTo.Text.Trim();
            m_objFilterValue.m_sFVPropScripTo = m_sPropScripTo;

            m_sPropCustodionFrom = txtCustodionFrom.Text.Trim();
            m_objFilterValue.m_sFVPropCustodionFrom = m_sPropCustodionFrom;
            m_sPropCustodionTo = txtCustodionTo.Text.Trim();
            m_objFilterValue.m_sFVPropCustodionTo = m_sPropCustodionTo;

            m_sPropClientFrom = txtClientFrom.Text.Trim();
            m_objFilterValue.m_sFVPropClientFrom = m_sPropClientFrom;
            m_sPropClientTo = txtClientTo.Text.Trim();
            m_objFilterValue.m_sFVPropClientTo = m_sPropClientTo;
            m_sPropCustom1From = txtCustom1From.Text.Trim();
            m_objFilterValue.m_sFVPropCustom1From = m_sPropCustom1From;
            m_sPropCustom1To = txtCustom1To.Text.Trim();
            m_objFilterValue.m_sFVPropCustom1To = m_sPropCustom1To;
            m_sPropCustom2From = txtCustom2From.Text.Trim();
            m_objFilterValue.m_sFVPropCustom2From = m_sPropCustom2From;
            m_sPropCustom2To = txtCustom2To.Text.Trim();
            m_objFilterValue.m_sFVPropCustom2To = m_sPropCustom2To;
            // The check-box states are copied as they stand, with no dependency between them.
            m_bPropInclCFFrom = chkIncludeCFFrom.Checked;
            m_objFilterValue.m_bFVPropInclCFFrom = m_bPropInclCFFrom;
            m_bPropInclCFTo = chkIncludeCFTo.Checked;
            m_objFilterValue.m_bFVPropInclCFTo = m_bPropInclCFTo;
            m_bPropAllowGrp = chkAllowGrping.Checked;
            m_objFilterValue.m_bFVPropAllowGrp = m_bPropAllowGrp;
            m_bPropCustom3 = chkCustom3.Checked;
            m_objFilterValue.m_bFVPropCustom3 = m_bPropCustom3;
            m_bPropCustom4 = chkCustom4.Checked;
            m_objFilterValue.m_bFVPropCustom4 = m_bPropCustom4;
            m_sPropParticipant = cboParticipant.Text;
            m_objFilterValue.m_sFVPropParticipant = m_sPropParticipant;
            // Character 16 of m_sFlag gates the depository choice. Substring requires m_sFlag to
            // have at least 17 characters, and this read has no length check.
            if (m_sFlag.Substring(16, 1) != "0")
            {
                if (m_dtDepository != null && cboDepository.SelectedValue != null)
                {
                    // The filter is cleared first so the new expression replaces, rather than
                    // combines with, any earlier one. The selected value is inserted unquoted, so
                    // Id is compared as a number.
                    m_dtDepository.DefaultView.RowFilter = "";
                    m_dtDepository.DefaultView.RowFilter = "Id = " + cboDepository.SelectedValue.ToString();
                    // ToTable copies only the rows visible through the filter, giving the single
                    // chosen depository.
                    if (m_dtDepository.DefaultView.ToTable().Rows.Count > 0)
                    {
                        m_dtPropDepository = m_dtDepository.DefaultView.ToTable();
                        m_objFilterValue.m_dtFVPropDepository = m_dtPropDepository;
                    }
                    else
                    {
                        // With no match, only the form field is cleared; m_objFilterValue keeps
                        // its previous depository table.
                        m_dtPropDepository = null;
                    }
                    
                    // The filter is reset so that other readers of m_dtDepository.DefaultView see
                    // every row again.
                    m_dtDepository.DefaultView.RowFilter = "";
                }
            }
            
            m_sPropCustom5 = cboCustom5.Text;
            m_objFilterValue.m_sFVPropCustom5 = m_sPropCustom5;
            m_sPropCustom6 = cboCustom6.Text;
            m_objFilterValue.m_sFVPropCustom6 = m_sPropCustom6;
            m_sPropCustom7 = cboCustom7.Text;
            m_objFilterValue.m_sFVPropCustom7 = m_sPropCustom7;
            m_sPropCustom8 = cboCustom8.Text;
            m_objFilterValue.m_sFVPropCustom8 = m_sPropCustom8;
            m_sPropCustom9 = cboCustom9.Text;
            m_objFilterValue.m_sFVPropCustom9 = m_sPropCustom9;
       
            // This clears the cancelled flag on every call.
            m_bPropIsCancelled = false;
            m_objFilterValue.m_bFVchkCustodionDesc = chkCustodionDesc.Checked;
            m_objFilterValue.m_FVchkCustomCode = chkCustomCode.Checked;
            // For BenPoolClient, the whole list currently bound to cboCustom8 is saved, not just
            // the chosen item. That list was filtered by branch and exchange in
            // BenEntryPoolClientCustomAction.
            if (CustomFilterType == FilterCustomType.BenPoolClient)
            {
                m_dtBenIDSelected = null;
                // A failure here is logged, not rethrown, which leaves m_dtBenIDSelected null and
                // lets the method continue.
                try
                {
                    DataView dv = cboCustom8.DataSource as DataView;
                    if (dv != null)
                    {
                        m_dtBenIDSelected = dv.ToTable();
                        m_objFilterValue.m_dtFVBenIDSelected = m_dtBenIDSelected.Copy();
                    }
                }
                catch (Exception excep)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                    "", "", "", "btnApply_Click() Error setting client beneficiary list", excep);
                }
            }

            m_bAllBranchesSelected = chkBranchSelAll.Checked;

             // For ExcessShareAllocation, this builds a table with the same columns as
             // cboCustom6's list, holding only the row that matches the selected value. The key is
             // ExchangeNo for "Pool" and BeneficiaryNo for "Beneficiary", matching the ValueMember
             // set in ExcessShareAllocCustomAction.
             if (CustomFilterType == FilterCustomType.ExcessShareAllocation)
            {
                m_dtExcShareClientIDRet = null;
                try
                {
                    if (cboCustom5.Text == "Pool")
                    {
                        DataView dv = cboCustom6.DataSource as DataView;
                        if (dv != null)
                        {
                            DataTable dt = dv.ToTable();
                            if (dt != null && cboCustom6.SelectedValue != null)
                            {
                                // Clone copies the schema without rows, so the result holds at
                                // most the one row added below.
                                m_dtExcShareClientIDRet = dt.Clone();
                                DataRow[] dra = dt.Select("ExchangeNo = " + cboCustom6.SelectedValue.ToString());
                                if (dra.Length > 0)
                                {
                                    // Only the first match is kept, even when several rows share
                                    // the key.
                                    m_dtExcShareClientIDRet.Rows.Add(dra[0].ItemArray);
                                }
                            }
                        }

                    }
                    else if (cboCustom5.Text == "Beneficiary")
                    {
                        DataView dv = cboCustom6.DataSource as DataView;
                        if (dv != null)
                        {
                            DataTable dt = dv.ToTable();
                            m_dtExcShareClientIDRet = dt.Clone();
                            // Unlike the Pool branch, SelectedValue is not checked for null here.
                            // A null value throws, and the catch below logs it, leaving
                            // m_dtExcShareClientIDRet as an empty clone or null.
                            DataRow[] dra = dt.Select("BeneficiaryNo = " + cboCustom6.SelectedValue.ToString());
                            if (dra.Length > 0)
                            {
                                m_dtExcShareClientIDRet.Rows.Add(dra[0].ItemArray);
                            }
                        }
                    }
                }
                catch (Exception excep)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                    "", "", "", "btnApply_Click() Error setting excess share alloc client beneficiary list", excep);
                }
            }

            try
            {
                // The length check guards the Substring call at index 22, which needs at least 23
                // characters.
                if (m_sFlag.Length >= 23)                                       // for Auto Payin Priority Updation
                {
                    if (m_sFlag.Substring(22, 1) != "0")
                    {
                        if (m_dtTranType != null)
                        {
                            // The updates read from a copy of m_dtTranType, so the rows iterated
                            // are fixed when the loop starts.
                            m_dtPropTranType = m_dtTranType.Copy();
                            if (m_dtTranType.Rows.Count > 0)
                            {
                                // When chkDefault is checked, the temporary priority values are
                                // written to both the permanent and temporary columns. Otherwise
                                // only the temporary columns are updated.
                                if (chkDefault.Checked)
                                {
                                    for (int i = 0; i < m_dtPropTranType.Rows.Count; i++)
                                    {
                                        string sSql = "";
                                        Int64 lRetRowsAffected = -1;
                                        object objRetNoOfRows = new object();
                                        string sConStrReturn = "";

                                        // String values have single quotes doubled so they stay
                                        // inside SQL string literals. TempPriority is inserted
                                        // unquoted, so it must hold numeric text.
                                        sSql = "Update AutoPayinPriority Set Priority  = " + m_dtPropTranType.Rows[i]["TempPriority"].ToString() + ",  PriorityOn = '" + m_dtPropTranType.Rows[i]["TempPriorityOn"].ToString().Replace("'", "''") + "'" +
                                            ", TempPriority = " + m_dtPropTranType.Rows[i]["TempPriority"].ToString() + " , TempPriorityOn ='" + m_dtPropTranType.Rows[i]["TempPriorityOn"].ToString().Replace("'", "''") + "' where TransactionType = '" + m_dtPropTranType.Rows[i]["TranType"].ToString().Replace("'", "''") + "'";
                                        // Here ExecuteSQL returning 0 counts as success. Any other
                                        // value stops the loop with -1, and rows already updated
                                        // earlier in the loop stay updated.
                                        lRetRowsAffected = m_objFilter.ExecuteSQL(sSql, ref objRetNoOfRows, ref sConStrReturn);
                                        if (lRetRowsAffected != 0)
                                        {
                                            MessageBox.Show("Error while Saving Default Transaciton Type data. Conn Msg: " +
                                                sConStrReturn, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return -1;
                                        }
                                    }
                                }
                                else
                                {
                                    // Same per-row loop, writing only TempPriority and
                                    // TempPriorityOn for each transaction type.
                                    for (int i = 0; i < m_dtPropTranType.Rows.Count; i++)
                                    {
                                        string sSql = "";
                                        Int64 lRetRowsAffected = -1;
                                        object objRetNoOfRows = new object();
                                        string sConStrReturn = "";

                                        // Quoting follows the same rule as the default update:
                                        // strings are quoted with doubled single quotes, and
                                        // TempPriority is left unquoted.
                                        sSql = "Update AutoPayinPriority Set TempPriority = " + m_dtPropTranType.Rows[i]["TempPriority"].ToString() + " , TempPriorityOn = '" + m_dtPropTranType.Rows[i]["TempPriorityOn"].ToString().Replace("'", "''") + "' where TransactionType = '" + m_dtPropTranType.Rows[i]["TranType"].ToString().Replace("'", "''") + "'";
                                        lRetRowsAffected = m_objFilter.ExecuteSQL(sSql, ref objRetNoOfRows, ref sConStrReturn);
                                        if (lRetRowsAffected != 0)
                                        {
                                            MessageBox.Show("Error while saving default transaction type data. Conn Msg: " +
                                                sConStrReturn, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }                
            }
            catch (Exception Excp)
            {
                // Any exception in the priority step is logged and reported, and the method
                // returns -1 as for a failed update.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "SetPropertyData", "", "", "Exception error , " + Excp.Message, Excp);

                MessageBox.Show("Error while updating priority on transaction type. Conn Msg: ", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
             // Reached when every earlier step finished, including when the priority step was
             // skipped by the flags.
             return 0;
        }

        /// <summary>
        /// Builds a DataView RowFilter from the branch and exchange grids. With branches 5 and 7
        /// selected and the exchange cursor on a row holding 2, it returns " 1=1  AND BranchNo
        /// IN(-1, 5, 7)  AND ExchangeNo IN(-1, 2) ".
        /// </summary>
        private string BuildExchBranchFilterExpr()
        {
            // "1=1" lets each following part begin with AND unconditionally.
            string sFinalFilter = " 1=1 ";
            // The -1 seed keeps the IN list valid when nothing is chosen; the filter then matches
            // only rows whose value is -1.
            string sBranchFilter = " AND BranchNo IN(-1";
            if (dgBranch.Rows.Selected.Count > 0)
            {
                for (int iCount = 0; iCount < dgBranch.Rows.Selected.Count; iCount++)
                {
                    Row ritem = dgBranch.Rows.Selected[iCount];
                    sBranchFilter = sBranchFilter + ", " + ritem["BranchNo"];
                }
            }
            else if (dgBranch.Row >= dgBranch.Rows.Fixed)
            {
                // The cursor row's value is read straight from the grid cell, so no data-table
                // offset is needed here.
                sBranchFilter = sBranchFilter + ", " + dgBranch.Rows[dgBranch.Row]["BranchNo"];
            }
            sBranchFilter = sBranchFilter + ") ";
            sFinalFilter = sFinalFilter + sBranchFilter;

            // The exchange part uses the same seed and the same fallback from selection to cursor
            // row.
            string sExchFilter = " AND ExchangeNo IN(-1";
            if (dgExchange.Rows.Selected.Count > 0)
            {
                for (int iCount = 0; iCount < dgExchange.Rows.Selected.Count; iCount++)
                {
                    Row ritem = dgExchange.Rows.Selected[iCount];
                    sExchFilter = sExchFilter + ", " + ritem["ExchangeNo"];
                }
            }
            else if (dgExchange.Row >= dgExchange.Rows.Fixed)
            {
                sExchFilter = sExchFilter + ", " + dgExchange.Rows[dgExchange.Row]["ExchangeNo"];
            }
            sExchFilter = sExchFilter + ") ";
            sFinalFilter = sFinalFilter + sExchFilter;

            return sFinalFilter;
        }

        /// <summary>
        /// Acts only for BenPoolClient. A change in the branch or exchange grid rebinds cboCustom8,
        /// and a change in cboCustom5 switches which combos are enabled.
        /// </summary>
        private void BenEntryPoolClientCustomAction(Control p_vctrSourceControl)
        {
            if (m_objCustomType == FilterCustomType.BenPoolClient)
            {
                if (p_vctrSourceControl == dgBranch || p_vctrSourceControl == dgExchange)
                {
                    // Unbinding first lets DisplayMember and ValueMember be changed before the new
                    // source is attached.
                    cboCustom8.DataSource = null;
                    try
                    {
                        // The beneficiary list is fetched once and cached in m_dtBenID; later
                        // calls only refilter it.
                        if (m_dtBenID == null)
                        {
                            m_objFilter.GetClientBenID("Beneficiary", ref m_dtBenID);
                        }
                        // The list is checked again because the fetch can leave it null; the
                        // method then stops with a message and cboCustom8 stays unbound.
                        if (m_dtBenID == null)
                        {
                            MessageBox.Show("Error retrieving Client Beneficiary list", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // The filter lives on the cached table's DefaultView, so it persists until
                        // the next call replaces it.
                        DataView dv = m_dtBenID.DefaultView;
                        dv.RowFilter = "";
                        dv.RowFilter = BuildExchBranchFilterExpr();
                        cboCustom8.DisplayMember = "ClientId";
                        cboCustom8.ValueMember = "BeneficiaryNo";
                        cboCustom8.DataSource = dv;
                    }
                    catch (Exception excep)
                    {
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                        "", "", "", "BenEntryPoolClientCustomAction() Error setting client ben list.", excep);
                    }
                }

                // "Pool" enables cboCustom6 and cboCustom7 and clears cboCustom8; "Client" does
                // the reverse. Any other text leaves the enabled states unchanged.
                if (p_vctrSourceControl == cboCustom5)
                {
                    if (cboCustom5.Text == "Pool")
                    {
                        cboCustom6.Enabled = true;
                        cboCustom7.Enabled = true;
                        cboCustom8.Enabled = false;
                        cboCustom8.SelectedIndex = -1;
                    }
                    else if (cboCustom5.Text == "Client")
                    {
                        cboCustom6.Enabled = false;
                        cboCustom6.SelectedIndex = -1;
                        cboCustom7.Enabled = false;
                        cboCustom7.SelectedIndex = -1;
                        cboCustom8.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only for ExcessShareAllocation and rebinds cboCustom6 to the list for the mode
        /// chosen in cboCustom5. Each mode keeps its own cache, and other texts leave the combo
        /// unchanged.
        /// </summary>
        private void ExcessShareAllocCustomAction()
        {
            if (m_objCustomType == FilterCustomType.ExcessShareAllocation)
            {
                if (cboCustom5.Text == "Pool")
                {
                    cboCustom6.DataSource = null;
                    try
                    {
                        // The pool list is fetched once and cached in m_dtExcSharePoolID.
                        if (m_dtExcSharePoolID == null)
                        {
                            m_objFilter.GetClientBenID("Pool", ref m_dtExcSharePoolID);
                        }
                        if (m_dtExcSharePoolID == null)
                        {
                            MessageBox.Show("Error retrieving Client Beneficiary list", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // The pool list is filtered by exchange only, with the same -1 seed and
                        // cursor-row fallback as BuildExchBranchFilterExpr.
                        string sFilter = "  ExchangeNo IN(-1";
                        if (dgExchange.Rows.Selected.Count > 0)
                        {
                            for (int iCount = 0; iCount < dgExchange.Rows.Selected.Count; iCount++)
                            {
                                Row ritem = dgExchange.Rows.Selected[iCount];
                                sFilter = sFilter + ", " + ritem["ExchangeNo"];
                            }
                        }
                        else if (dgExchange.Row >= dgExchange.Rows.Fixed)
                        {
                            sFilter = sFilter + ", " + dgExchange.Rows[dgExchange.Row]["ExchangeNo"];
                        }
                        sFilter = sFilter + ") ";

                        DataView dv = m_dtExcSharePoolID.DefaultView;
                        dv.RowFilter = "";
                        dv.RowFilter = sFilter;
                        cboCustom6.DisplayMember = "ClientId";
                        // ExchangeNo as ValueMember is the key SetPropertyData uses to find the
                        // chosen pool row.
                        cboCustom6.ValueMember = "ExchangeNo";
                        cboCustom6.DataSource = dv;
                    }
                    catch (Exception excep)
                    {
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                        "", "", "", "ExcessShareAllocCustomAction() Error setting client ben list for excess share allocation.", excep);
                    }
                }
                else if (cboCustom5.Text == "Beneficiary")
                {
                    cboCustom6.DataSource = null;
                    try
                    {
                        // The beneficiary list for this mode has its own cache, separate from
                        // m_dtBenID.
                        if (m_dtExcShareBenID == null)
                        {
                            m_objFilter.GetClientBenID("Beneficiary", ref m_dtExcShareBenID);
                        }
                        if (m_dtExcShareBenID == null)
                        {
                            MessageBox.Show("Error retrieving Client Beneficiary list", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        DataView dv = m_dtExcShareBenID.DefaultView;
                        dv.RowFilter = "";
                        // Unlike pools, beneficiaries are filtered by both branch and exchange.
                        dv.RowFilter = BuildExchBranchFilterExpr();
                        cboCustom6.DisplayMember = "ClientId";
                        // BeneficiaryNo as ValueMember is the key SetPropertyData uses to find the
                        // chosen beneficiary row.
                        cboCustom6.ValueMember = "BeneficiaryNo";
                        cboCustom6.DataSource = dv;
                    }
                    catch (Exception excep)
                    {
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                        "", "", "", "ExcessShareAllocCustomAction() Error setting client ben list for excess share allocation.", excep);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the BinaryFormatter bytes of m_objFilterValue, or null when serialization
        /// throws; the error is logged and not rethrown.
        /// </summary>
        private byte[] Serialize()
        {
            byte[] baRetVal = null;
            MemoryStream mfiCurrent = null;
            BinaryFormatter bfWriter = null;
            try
            {
                mfiCurrent = new MemoryStream();
                bfWriter = new BinaryFormatter();
                bfWriter.Serialize(mfiCurrent, m_objFilterValue);
                // The bytes are taken with ToArray, which returns only the written length rather
                // than the whole internal buffer.
                baRetVal = mfiCurrent.ToArray();
                mfiCurrent.Flush();
                mfiCurrent.Close();
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(ex.Source.ToString(), @"FilterWindow\Seialize", "High", "", ex.Message, null);
            }
            finally
            {
                bfWriter = null;
                mfiCurrent = null;
            }
            return baRetVal;
        }

        /// <summary>
        /// Restores filter values from bytes made by Serialize and passes them to SetPreviousValue.
        /// Null, invalid or wrongly typed input throws inside the try, so SetPreviousValue is not
        /// called and the error is only logged.
        /// </summary>
        private void DeSerialize(byte[] p_vbyCurrent)
        {
            MemoryStream mfiCurrent = null;
            BinaryFormatter bfReader = null;

            try
            {
                mfiCurrent = new MemoryStream(p_vbyCurrent);
                bfReader = new BinaryFormatter();
                // The cast fails unless the stream holds a CFilterValue, and that failure is
                // caught below.
                CFilterValue oData = (CFilterValue)bfReader.Deserialize(mfiCurrent);
                mfiCurrent.Flush();
                mfiCurrent.Close();
                // Runs only after a successful read, so SetPreviousValue always receives a
                // complete object.
                SetPreviousValue(oData);
                oData = null;
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(ex.Source.ToString(), @"FilterWindow\DeSeialize", "High", "", ex.Message, null);
            }
            finally
            {
                bfReader = null;
                mfiCurrent = null;
            }
        }
    }
}
