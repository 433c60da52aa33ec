/*
 * Loads and checks the choices on the filter form. FillDropDowns takes the data set that
 * m_objFilter.FillData returns for the current user and binds its tables, in order, to the
 * financial year combo, the branch, exchange and security group grids, the depository combo and a
 * panel of transaction type rows it builds at run time. While binding it preselects the
 * m_sDefFAYear, m_sDefBranch, m_lDefExchangeNo and m_lDefSecGrp defaults. SetSettDate copies a
 * settlement's from date into the date pickers, and ValidateSett checks that the typed settlement
 * numbers exist for the chosen security groups. ValidateData checks the required selections and
 * writes the priority entries back into m_dtTranType. Characters at fixed positions of m_sFlag
 * switch parts of this on or off, and the long-returning methods report their outcome as a numeric
 * code.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EhastaksharCommon.UI.Class;
using EhastaksharCommon.CustomControls;

namespace EhastaksharCommon.UI.Forms
{
    public partial class frmFilter : Form
    {
        /// <summary>
        /// set the date
        /// </summary>
        private void SetSettDate(bool p_bFromDate, bool p_bToDate)
        {
            string sSQL = "";
            string sErrorMessage = "";
            object objResult = new object();
            string sSettlementNo = "";
            long lSettlementNo = 0;
            // p_bFromDate picks which box supplies the settlement number: the From box when true,
            // otherwise the To box. A call with both flags true therefore reads From and writes
            // the same date to both pickers. Text that does not parse leaves lSettlementNo at 0,
            // and converting the number back to a string means only a plain number is joined into
            // the SQL.
            long.TryParse(p_bFromDate ? nupdnSettlementFrom.Text : nupdnSettlementTo.Text, out lSettlementNo);
            sSettlementNo = lSettlementNo.ToString();
            sSQL = " Select FromDate From SettlementMast Where SettlementNo = " + sSettlementNo;
            // ExecuteScalarQuery signals failure with a nonzero code and fills sErrorMessage; the
            // method then shows that message and returns without touching either date picker.
            if (CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteScalarQuery(sSQL, ref objResult, ref sErrorMessage) != 0)
            {
                MessageBox.Show("Error while fetching settlement date. Conn Msg: " + sErrorMessage, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // a settlement not on file, or without a from date, leaves the date empty
            string sDate = (objResult == null || objResult == DBNull.Value) ? "00/00/0000" : Convert.ToDateTime(objResult).ToString("dd/MM/yyyy");
            // The two flags are independent, so either picker, both or neither can be set from the
            // one lookup.
            if (p_bFromDate == true)
            {
                dtDateFrom.Text = sDate;
            }
            if (p_bToDate == true)
            {
                dtDateTo.Text = sDate;
            }
        }

        /// <summary>
        /// Returns 0 once binding is done, or -1 when FillData fails (after a message box) or when
        /// any step throws (after logging). The tables are read by position: 0 financial years, 1
        /// branches, 2 exchanges, 3 security groups, 4 depositories and 5 transaction types, with 4
        /// and 5 used only when their m_sFlag switches allow.
        /// </summary>
        private long FillDropDowns()
        {
            long lRetCode = -1;
            DataSet objDataSet = new DataSet();
            string sErrorMessage = "";

            // FillData fills objDataSet and sErrorMessage; a nonzero return stops the method
            // before anything is bound.
            lRetCode = m_objFilter.FillData(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo, ref objDataSet,
                                            ref sErrorMessage);
            if (lRetCode != 0)
            {
                MessageBox.Show("Error while filling Data",m_sMsgBox,MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (-1);
            }

            try
            {
                if (objDataSet.Tables.Count > 0)
                {
                    if (objDataSet.Tables[0] != null)
                    {
                        cboFAYear.DataSource = objDataSet.Tables[0];
                        cboFAYear.DisplayMember = "FAYear";
                        // The combo items are DataRowViews. The default year is matched against
                        // the first column of each row and the first match becomes the selection,
                        // so no match leaves whatever selection the binding produced.
                        if (m_sDefFAYear != "")
                        {
                            for (int i = 0; i < cboFAYear.Items.Count; i++)
                            {
                                DataRowView drvCompany = (DataRowView)cboFAYear.Items[i];
                                if (drvCompany.Row.ItemArray[0].ToString().Equals(m_sDefFAYear))
                                {
                                    cboFAYear.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }

                    if (objDataSet.Tables[1] != null)
                    {
                        m_bsBranch.DataSource = objDataSet.Tables[1];
                        // The position is reset before the grid is bound and is moved only if the
                        // default branch code is found below.
                        m_bsBranch.Position = -1;                        

                        dgBranch.DataSource = m_bsBranch;

                        // Each column is hidden only if the returned table has it, so an absent
                        // column is not an error; hidden columns stay in the bound table.
                        if (dgBranch.Cols.Contains("CompanyNo"))                        
                        dgBranch.Cols["CompanyNo"].Visible = false;
                        if (dgBranch.Cols.Contains("CompanyName"))
                            dgBranch.Cols["CompanyName"].Visible = false;
                        if (dgBranch.Cols.Contains("BranchNo"))
                            dgBranch.Cols["BranchNo"].Visible = false;

                        if (dgBranch.Cols.Contains("BranchCode") && m_sDefBranch != "")
                        {
                            // Grid row 1 is taken as the first data row, so grid row iCtr
                            // corresponds to binding position iCtr - 1. For example, a match at
                            // grid row 3 moves the binding source to position 2.
                            for (int iCtr = 1; iCtr < dgBranch.Rows.Count; iCtr++)
                            {
                                if (dgBranch.Rows[iCtr]["BranchCode"].Equals(m_sDefBranch))
                                {
                                    m_bsBranch.Position = iCtr - 1;
                                    break;
                                }
                            }
                        }

                        dgBranch.AutoSizeCol(dgBranch.Cols["BranchCode"].Index);
                        dgBranch.Refresh();
                    }

                    if (objDataSet.Tables[2] != null)
                    {
                        m_bsExch.DataSource = objDataSet.Tables[2];
                        // The binding position is reset before the grid is bound; the default
                        // search below then decides the current row.
                        m_bsExch.Position = -1;

                        dgExchange.DataSource = m_bsExch;
                        // bRowSet records whether the default exchange was found. It stays false
                        // when m_lDefExchangeNo is 0, because the search is then skipped.
                        bool bRowSet = false;
                        if (dgExchange.Cols.Contains("ExchangeNo"))
                        dgExchange.Cols["ExchangeNo"].Visible = false;

                        if (dgExchange.Cols.Contains("ExchangeNo") && m_lDefExchangeNo != 0)
                        {
                            dgExchange.Cols["ExchangeNo"].Visible=false;                            

                            for (int iCtr = 1; iCtr < dgExchange.Rows.Count; iCtr++)
                            {
                                if (Convert.ToInt64(dgExchange.Rows[iCtr]["ExchangeNo"]) == m_lDefExchangeNo)
                                {                                    
                                    bRowSet = true;
                                    m_bsExch.Position = iCtr - 1;
                                    break;
                                }
                            }
                        } 

                        // Without a found default the first exchange becomes current, so, unlike
                        // the branch grid, the exchange grid starts on a row whenever it has data.
                        if (!bRowSet)
                        {
                            m_bsExch.Position = 0;    
                        }
                    }

                    if (objDataSet.Tables[3] != null)
                    {
                        if (m_dtSecGrp != null)                        
                        m_dtSecGrp = objDataSet.Tables[3];

                        // Clearing the filter first means an earlier filter on this view is not
                        // carried into this pass.
                        m_dtSecGrp.DefaultView.RowFilter = "";

                        // With a default exchange the groups are narrowed to that exchange.
                        // ToTable copies the filtered rows into a new table, so the binding source
                        // holds that copy, not m_dtSecGrp; for example, a default exchange of 2
                        // keeps only rows with ExchangeNo 2. Without a default exchange,
                        // m_bsSecGrp keeps whatever data source it already had.
                        if (objDataSet.Tables[3].Columns.Contains("ExchangeNo") && m_lDefExchangeNo != 0)
                        {                            
                            m_dtSecGrp.DefaultView.RowFilter = "ExchangeNo = " + m_lDefExchangeNo.ToString();
                            m_bsSecGrp.DataSource = m_dtSecGrp.DefaultView.ToTable();
                        }                        
                        dgSecGrp.DataSource = m_bsSecGrp;

                        if (dgSecGrp.Cols.Contains("ExchangeNo"))
                            dgSecGrp.Cols["ExchangeNo"].Visible = false;
                        if (dgSecGrp.Cols.Contains("SecurityGroup"))
                            dgSecGrp.Cols["SecurityGroup"].Visible = false;
                        if (dgSecGrp.Cols.Contains("SecurityDesc"))
                            dgSecGrp.Cols["SecurityDesc"].Visible = false;

                        if (dgSecGrp.Cols.Contains("SecGrp"))
                        {
                            dgSecGrp.Cols["SecGrp"].Visible = false;

                            // This uses the same grid-row to binding-position offset as the branch
                            // grid, matching m_lDefSecGrp numerically.
                            for (int iCtr = 1; iCtr < dgSecGrp.Rows.Count; iCtr++)
                            {
                                if (Convert.ToInt64(dgSecGrp.Rows[iCtr]["SecGrp"]) == m_lDefSecGrp)
                                {
                                    m_bsSecGrp.Position = iCtr - 1;
                                    break;
                                }
                            }
                        }   
                    }

                    // Character 16 of m_sFlag controls the depository list: 0 skips it, 2 adds an
                    // ALL entry, and any other value binds the list as returned.
                    if (m_sFlag.Substring(16, 1) != "0")
                    {
                        if (objDataSet.Tables[4] != null)
                        {

                            // The ALL row is added only when there are at least two depositories.
                            // For example, three rows become four, with ALL first carrying Id 0
                            // and Code A, so choosing it gives the combo a value of 0. Each field
                            // is set only if its column exists.
                            if (m_sFlag.Substring(16, 1).Equals("2") && objDataSet.Tables[4].Rows.Count > 1)
                            {
                                DataRow drAll = objDataSet.Tables[4].NewRow();

                                if (drAll.Table.Columns.Contains("Name"))
                                    drAll["Name"] = "ALL";

                                if (drAll.Table.Columns.Contains("Code"))
                                    drAll["Code"] = "A";

                                if (drAll.Table.Columns.Contains("Id"))
                                    drAll["Id"] = 0;

                                objDataSet.Tables[4].Rows.InsertAt(drAll, 0);
                            }

                            // The same table, including any ALL row, is kept in m_dtDepository and
                            // bound to the combo, with Name shown and Id as the value.
                            m_dtDepository = objDataSet.Tables[4];
                            cboDepository.DataSource = objDataSet.Tables[4];
                            cboDepository.DisplayMember = "Name";
                            cboDepository.ValueMember = "Id";
                        }
                    }

                    // When the security group grid has no rows beyond its fixed ones, every
                    // exchange data row is deselected.
                    if (dgSecGrp.Rows.Count <= dgSecGrp.Rows.Fixed)
                    {
                        for (int iCtr = dgExchange.Rows.Fixed; iCtr < dgExchange.Rows.Count; iCtr++)
                        {
                            dgExchange.Rows[iCtr].Selected = false;
                        }
                    }

                    // Filling Event Priority 
                    if ((m_sFlag.Length > 22) && (m_sFlag.Substring(22, 1)) != "0")
                    {
                        // The length test guards Substring, so a flag of 22 characters or fewer
                        // skips this panel entirely; character 22 other than 0 turns it on.
                        if (objDataSet.Tables[5] != null)
                        {
                            // m_dtTranType keeps the source rows in the same order as the controls
                            // created below, which is how ValidateData pairs each row with its
                            // controls.
                            m_dtTranType = objDataSet.Tables[5];
                            for (int iCtr = 0; iCtr < objDataSet.Tables[5].Rows.Count; iCtr++)
                            {
                                //Create Checkboxes
                                chkPriorityOn = new FTCheckBox();
                                chkPriorityOn.AutoSize = true;
                                // Each row gets a checkbox, label and textbox named chk, lbl and
                                // txt plus the row's TranType. ValidateData finds them again by
                                // those names, so TranType values need to be distinct within the
                                // table. Rows are stacked 25 pixels apart from lblTransactionType;
                                // for example, the third row (iCtr 2) sits 50 pixels lower.
                                chkPriorityOn.Name = "chk" + objDataSet.Tables[5].Rows[iCtr]["TranType"].ToString();
                                chkPriorityOn.Left = cboCustom9.Left;
                                chkPriorityOn.Top = lblTransactionType.Top + (iCtr * 25);
                                chkPriorityOn.Size = new System.Drawing.Size(15, 14);
                                chkPriorityOn.TabIndex = iCtr;
                                chkPriorityOn.UseVisualStyleBackColor = true;
                                if (objDataSet.Tables[5].Rows[iCtr]["TempPriorityOn"].ToString() == "Y")
                                {
                                    chkPriorityOn.Checked = true;
                                }
                                else
                                {
                                    chkPriorityOn.Checked = false;
                                }
                                chkPriorityOn.CheckedChanged += new EventHandler(this.chkPriorityOn_CheckedChanged);
                                     
                                pnlTranType.Controls.Add(chkPriorityOn);

                                //Create transaction Labels
                                lblTranType = new FTLabel();
                                lblTranType.Name = "lbl" + objDataSet.Tables[5].Rows[iCtr]["TranType"].ToString();                        
                                lblTranType.AutoSize = true;
                                lblTranType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                                lblTranType.Left = chkPriorityOn.Right + 30;
                                lblTranType.Top = chkPriorityOn.Top;
                                lblTranType.Text = objDataSet.Tables[5].Rows[iCtr]["Description"].ToString();
                                pnlTranType.Controls.Add(lblTranType);
                               
                                //Create Textbox
                                txtPriority = new FTTextBox();
                                txtPriority.Name = "txt" + objDataSet.Tables[5].Rows[iCtr]["TranType"].ToString();
                                // The textbox accepts digits only, and ValidateData later converts
                                // its text with Convert.ToInt64.
                                txtPriority.AllowAlpha = false;
                                txtPriority.AllowNumeric = true;
                                txtPriority.AllowSpace = false;
                                txtPriority.AllowSpecialChars = false;
                                txtPriority.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                                txtPriority.ForeColor = Color.FromArgb(93, 93, 93);
                                txtPriority.Left = txtScripTo.Left;
                                txtPriority.Top = chkPriorityOn.Top;
                                txtPriority.Size = new System.Drawing.Size(116, 20);
                                txtPriority.Text = objDataSet.Tables[5].Rows[iCtr]["TempPriority"].ToString();
                                // A priority is editable only while its row's TempPriorityOn flag
                                // is Y, matching the checkbox state set above.
                                if(objDataSet.Tables[5].Rows[iCtr]["TempPriorityOn"].ToString()== "Y")
                                {
                                    txtPriority.Enabled = true;
                                }
                                else
                                {
                                    txtPriority.Enabled = false;
                                }
                                
                                pnlTranType.Controls.Add(txtPriority);
                            }

                            // chkPriorityOn still refers to the last row's checkbox after the
                            // loop, so Set Default is placed one 25-pixel step below the last
                            // transaction type.
                            lblSetDefault = new FTLabel();
                            lblSetDefault.Name = "lblSetdefault";
                            lblSetDefault.AutoSize = true;
                            lblSetDefault.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                            lblSetDefault.Left = lblBranch.Left;
                            lblSetDefault.Top = chkPriorityOn.Top + 25;
                            lblSetDefault.Text = "Set Default";
                            pnlTranType.Controls.Add(lblSetDefault);

                            // The Set Default checkbox sits in the same column as the row
                            // checkboxes, beside its label.
                            chkDefault = new FTCheckBox();
                            chkDefault.AutoSize = true;
                            chkDefault.Name = "chkDefault" ;
                            chkDefault.Left = cboCustom9.Left;
                            chkDefault.Top = lblSetDefault.Top;
                            chkDefault.Size = new System.Drawing.Size(15, 14);
                            chkDefault.UseVisualStyleBackColor = true;
                            pnlTranType.Controls.Add(chkDefault);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception while binding is logged with the exception text and reported to
                // the caller as -1, without a message box.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                    "Ehastakshar Common\\Ehastakshar Filter", "", "", "Called Method: FillDropDowns" + Environment.NewLine
                    + "Exception: " + exc.ToString(), null);

                return (-1);
            }
            return (0);
        }

        /// <summary>
        /// Checks the visible settlement boxes and, for the flags given, confirms that each number
        /// exists in SettlementMast for the chosen security groups. Returns 1 or 2 for a blank or
        /// zero From or To box, and -1 for a lookup error, an unknown number or an exception.
        /// Returns 0 otherwise.
        /// </summary>
        private long ValidateSett(bool p_bFromSett, bool p_bToSett)
        {
            long lRetCode = -1;
            object objResult = new object();
            string sErrorMessage = "";

            try
            {
                if (nupdnSettlementFrom.Visible)
                {
                    // Blank and 0 are rejected alike, and character 4 of m_sFlag equal to 2
                    // switches the wording to a single settlement. The To box is then given the
                    // From text, which is the blank or zero value itself.
                    if (nupdnSettlementFrom.Text.Trim().Equals("") || Convert.ToInt64(nupdnSettlementFrom.Text).Equals(0))
                    {
                        if (m_sFlag.Substring(4, 1) != "2")
                        {
                            MessageBox.Show("From settlement no. can not be blank.",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show("Settlement no. can not be blank.",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        nupdnSettlementFrom.Select(0, nupdnSettlementFrom.Value.ToString().Length);
                        nupdnSettlementTo.Text = nupdnSettlementFrom.Text;                        
                        return 1;
                    }
                }

                if (nupdnSettlementTo.Visible)
                {
                    if (nupdnSettlementTo.Text.Trim().Equals("") || Convert.ToInt64(nupdnSettlementTo.Text).Equals(0))
                    {
                        if (m_sFlag.Substring(4, 1) != "2")
                        {
                            MessageBox.Show("To settlement no. can not be blank.", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show("Settlement no. can not be blank.", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        nupdnSettlementTo.Select(0, nupdnSettlementTo.Value.ToString().Length);
                        nupdnSettlementTo.Focus();
                        return 2;
                    }
                }

                if (nupdnSettlementFrom.Visible)
                {
                    if (p_bFromSett && nupdnSettlementFrom.Text.Equals(""))
                    {
                        if (p_bToSett)
                        {
                            nupdnSettlementTo.Text = nupdnSettlementFrom.Text;
                        }
                        return 0;
                    }
                }

                if (nupdnSettlementTo.Visible)
                {
                    if (p_bToSett && nupdnSettlementTo.Text.Trim().Equals(""))
                    {
                        nupdnSettlementTo.Text = nupdnSettlementFrom.Text;
                        return 0;
                    }
                }


                if (nupdnSettlementFrom.Visible || nupdnSettlementTo.Visible)
                {
                    // SELECT 1 only tests whether a matching row exists, and NOLOCK lets SQL
                    // Server read without waiting on locks.
                    string sSQL = "SELECT 1 FROM SettlementMast M WITH (NOLOCK) WHERE ";
                    string sWhere = "";

                    // When the group grid is hidden, the stored default group is the filter.
                    if (dgSecGrp.Visible == false)
                        sSQL += " M.SecGrp = " + m_lDefSecGrp.ToString();
                    else
                    {
                        DataTable dtSecGrp = m_bsSecGrp.DataSource as DataTable;
                        if (dtSecGrp != null)
                        {
                            // With no explicit selection the grid's current row is used. The grid
                            // row minus the fixed rows gives the table row; for example, grid row
                            // 3 with one fixed row is table row 2.
                            if (dgSecGrp.Rows.Selected.Count <= 0)
                            {
                                DataRow drSecGrp = dtSecGrp.Rows[dgSecGrp.Row - dgSecGrp.Rows.Fixed];
                                if (drSecGrp.Table.Columns.Contains("SecGrp"))
                                    sSQL += " M.SecGrp = " + drSecGrp["SecGrp"].ToString();
                            }
                            else
                            {
                                // Several selected groups are ORed inside brackets so the later
                                // AND applies to all of them; for groups 3 and 7 this gives (
                                // M.SecGrp = 3 OR M.SecGrp = 7 ).
                                sSQL += "  ( M.SecGrp = ";
                                for (int iCtr = 0; iCtr < dgSecGrp.Rows.Selected.Count; iCtr++)
                                {
                                    DataRow drSecGrp = dtSecGrp.Rows[dgSecGrp.Rows.Selected[iCtr].Index - dgSecGrp.Rows.Fixed];
                                    if (drSecGrp.Table.Columns.Contains("SecGrp"))
                                    {
                                        if (iCtr > 0)
                                            sSQL += " OR M.SecGrp = ";

                                        sSQL += drSecGrp["SecGrp"].ToString() + " ";
                                    }
                                } 
                                sSQL += " ) ";
                            }
                        }
                    }
                    
                    if (p_bFromSett)
                    {
                        // Convert.ToInt64 puts only a number into the SQL. Text that is not a
                        // number throws and ends in the catch below.
                        sWhere = sSQL + " AND M.SettlementNo = " + Convert.ToInt64(nupdnSettlementFrom.Text.Trim()).ToString();
                        lRetCode = m_objFilter.ExecuteSQL(sWhere, ref objResult, ref sErrorMessage);

                        if (lRetCode != 0)
                        {
                            MessageBox.Show("Error while validationg data. Conn Msg: " + sErrorMessage,m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return (-1);
                        }

                        // A null scalar is taken as no matching settlement. The From box is
                        // cleared, and the To box too when shown, before returning -1.
                        if (objResult == null)
                        {
                            if (m_sFlag.Substring(4, 1) != "2")
                            {
                                MessageBox.Show("Invalid from settlement no.",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                MessageBox.Show("Invalid settlement no.",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            nupdnSettlementFrom.Text = "";
                            
                            if (nupdnSettlementTo.Visible)
                            {
                                nupdnSettlementTo.Text = "";
                            }
                            return (-1);
                        }
                    }

                    // The To number is looked up only when requested and visible, with the same
                    // group filter; an unknown number clears only the To box.
                    if (p_bToSett && nupdnSettlementTo.Visible)
                    {
                        sWhere = sSQL + " AND M.SettlementNo = " + Convert.ToInt64(nupdnSettlementTo.Text.Trim()).ToString();
                        lRetCode = m_objFilter.ExecuteSQL(sWhere, ref objResult, ref sErrorMessage);

                        if (lRetCode != 0)
                        {
                            MessageBox.Show("Error while validationg data. Conn Msg: " + sErrorMessage,m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return (-1);
                        }

                        if (objResult == null)
                        {
                            if (m_sFlag.Substring(4, 1) != "2")
                            {
                                MessageBox.Show("Invalid to settlement no.", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                MessageBox.Show("Invalid settlement no.", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            nupdnSettlementTo.Text = "";
                            return (-1);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Unlike FillDropDowns, a failure here shows a message as well as writing the log.
                MessageBox.Show("Error while validationg data", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                    "Ehastakshar Common\\Ehastakshar Filter", "", "", "Called Method: ValidateData" + Environment.NewLine
                    + "Exception: " + exc.ToString(), null);
                return (-1);
            }
            return (0);
        }

        /// <summary>
        /// Checks the form before it is accepted and returns the first failure as a code: 1 and 2
        /// for the settlement boxes, 3 branch, 4 exchange, 5 security group, 6 priorities, or 0
        /// when all pass. Unlike ValidateSett, it does not query the database.
        /// </summary>
        private long ValidateData()
        {
            if (nupdnSettlementFrom.Visible)
            {
                if (nupdnSettlementFrom.Text.Trim().Equals("") || Convert.ToInt64(nupdnSettlementFrom.Text).Equals(0))
                {
                    if (m_sFlag.Substring(4, 1) != "2")
                    {
                        MessageBox.Show("Please specify from settlement no", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Please specify settlement no", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // Selecting the whole value and focusing the box lets the user type over it
                    // straight away.
                    nupdnSettlementFrom.Select(0, nupdnSettlementFrom.Value.ToString().Length);
                    nupdnSettlementFrom.Focus();
                    return 1;
                }
            }

            if (nupdnSettlementTo.Visible)
            {
                if (nupdnSettlementTo.Text.Trim().Equals("") || Convert.ToInt64(nupdnSettlementTo.Text).Equals(0))
                {
                    if (m_sFlag.Substring(4, 1) != "2")
                    {
                        MessageBox.Show("Please specify to settlement no", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Please specify settlement no", m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    nupdnSettlementTo.Select(0, nupdnSettlementTo.Value.ToString().Length);
                    nupdnSettlementTo.Focus();
                    return 2;
                }
            }

            // A grid passes if any row is selected or if IsRowValid accepts its current row as a
            // data row. A hidden or unbound grid is not checked.
            if (dgBranch.Visible && dgBranch.DataSource != null && dgBranch.Rows.Selected.Count < 1 && !IsRowValid(dgBranch, dgBranch.Row))
            {                
                MessageBox.Show("Please select a branch",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                dgBranch.Focus();
                return 3;
            }

            if (dgExchange.Visible && dgExchange.DataSource != null && dgExchange.Rows.Selected.Count < 1 && !IsRowValid(dgExchange, dgExchange.Row))
            {
                MessageBox.Show("Please select a exchange",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                dgExchange.Focus();
                return 4;
            }

            if (dgSecGrp.Visible && dgSecGrp.DataSource != null && dgSecGrp.Rows.Selected.Count < 1 && !IsRowValid(dgSecGrp, dgSecGrp.Row))
            {
                MessageBox.Show("Please select a security group",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                dgSecGrp.Focus();
                return 5;
            }

            // VAidation for Priority 
            if (m_dtTranType !=null && pnlTranType.Visible && m_dtTranType.Rows.Count>0)
            {
                // The priority check runs only when the panel was built and shown. Controls are
                // fetched by the names FillDropDowns gave them, so array index i matches
                // m_dtTranType row i. A blank priority is set to 0, which the duplicate check
                // ignores.
                FTCheckBox[] chkPriority = new FTCheckBox[m_dtTranType.Rows.Count];
                FTTextBox[] txtPriorityNo = new FTTextBox[m_dtTranType.Rows.Count];
                for (int iCtr = 0; iCtr < m_dtTranType.Rows.Count; iCtr++) 
                { 
                    chkPriority[iCtr] = (FTCheckBox)pnlTranType.Controls["chk" + m_dtTranType.Rows[iCtr]["TranType"].ToString()];
                    txtPriorityNo[iCtr] = (FTTextBox)pnlTranType.Controls["txt" + m_dtTranType.Rows[iCtr]["TranType"].ToString()];
                    if (txtPriorityNo[iCtr].Text.Trim().Equals(""))
                        txtPriorityNo[iCtr].Text = "0";
                }

                // Every pair is compared once. Two equal positive priorities fail and the later
                // one is reset to 0; for example, priorities 2, 0, 2 stop at the third box. Zeros
                // may repeat.
                for (int iCtr = 0; iCtr < txtPriorityNo.Length; iCtr++)
                {
                    for (int iCtr2 = iCtr+1; iCtr2 < txtPriorityNo.Length; iCtr2++)
                    {
                        if ((Convert.ToInt64(txtPriorityNo[iCtr].Text) > 0) && (Convert.ToInt64(txtPriorityNo[iCtr2].Text) > 0) && 
                            (Convert.ToInt64(txtPriorityNo[iCtr].Text) == Convert.ToInt64(txtPriorityNo[iCtr2].Text)) && (Convert.ToInt64(txtPriorityNo[iCtr].Text) != 0))
                        {
                            MessageBox.Show("Priority Should be Different",m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            txtPriorityNo[iCtr2].Text = "0";
                            txtPriorityNo[iCtr2].Focus();
                            return 6;
                        }
                    }
                }

                // Priorities above the number of transaction types fail; for example, with 3 types
                // a priority of 4 is reset to 0.
                for (int iCtr = 0; iCtr < txtPriorityNo.Length; iCtr++)
                {
                    if (Convert.ToInt64(txtPriorityNo[iCtr].Text) > m_dtTranType.Rows.Count)
                    {
                        MessageBox.Show("Priority can't be greater than" + m_dtTranType.Rows.Count, m_sMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtPriorityNo[iCtr].Text = "0";
                        txtPriorityNo[iCtr].Focus();
                        return 6;
                    } 
                }

                // The rows are updated only after every check has passed, so a failed validation
                // leaves m_dtTranType as it was.
                for (int iCtr = 0; iCtr < txtPriorityNo.Length; iCtr++)
                {
                    if (chkPriority[iCtr].Checked)
                    {
                        m_dtTranType.Rows[iCtr]["TempPriorityOn"] = "Y";                        
                    }
                    else
                    {
                        m_dtTranType.Rows[iCtr]["TempPriorityOn"] = "N";                        
                    }
                    m_dtTranType.Rows[iCtr]["TempPriority"] = Convert.ToInt64(txtPriorityNo[iCtr].Text);
                }
            }
            return 0;
        }

        /// <summary>
        /// Tells whether p_viRowIndex is a data row of the grid. An index below the fixed rows, or
        /// on the filter row when one is shown, is rejected, as is an index above Rows.Count. For
        /// example, with one fixed row and a filter row, row 1 fails and row 2 passes.
        /// </summary>
        private bool IsRowValid(FTDataGrid p_vdgSource, int p_viRowIndex)
        {
            if (p_vdgSource == null || p_vdgSource.DataSource == null)
            {
                return false;
            }

            //return false if the flex is empty 
            int iMinIndex = p_vdgSource.Rows.Fixed;

            if (p_vdgSource.RowsFilter.AddFilterRow)
            {
                iMinIndex = iMinIndex + 1;
            }

            if (p_viRowIndex < iMinIndex || p_viRowIndex > p_vdgSource.Rows.Count)
            {
                return false;
            }

            return true;
        }
    }
}
