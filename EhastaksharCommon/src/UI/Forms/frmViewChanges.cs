/*
 * Shows a conflict dialog in which every record of the stored-values table becomes a group of
 * three grid rows: the stored record, its matching original row and its matching edited row, found
 * by filtering on the columns marked Unique. The caller sets the three tables and
 * DatabaseOperation before the form loads. The load handler validates them, builds m_dtChanges,
 * binds it to the grid and colours each row from its hidden Color code. Ticking Select on one row
 * of a group ticks the whole group, while groups for deleted records stay unticked. Override turns
 * every ticked group into XML of old and new values and raises AfterUserAction with it. Cancel, or
 * closing the window any other way, raises the same event as a cancellation at most once.
 */
#region Import NameSpaces
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
#endregion
namespace EhastaksharCommon.UI.Forms
{
    /// <summary>
    /// This class opens a dialog to view the changes made to the rows of a table 
    /// </summary>
    public class frmViewChanges : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code

        /// <summary>
        /// Releases resources used by this form.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on explicit disposal; the base call
            // runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Panel pnlLegendGrid;
        private EhastaksharCommon.CustomControls.FTButton btnCancel;
        private EhastaksharCommon.CustomControls.FTButton btnOverride;
        /// <summary>
        /// Starts read-only in ListBox selection mode; the load handler later makes it editable,
        /// with only the Select column open for edits.
        /// </summary>
        private EhastaksharCommon.CustomControls.FTDataGrid dgvChanges;
        private System.Windows.Forms.Panel pnlLegends;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private EhastaksharCommon.CustomControls.FTLabel lblOriginal;
        private EhastaksharCommon.CustomControls.FTLabel lblDb;
        private EhastaksharCommon.CustomControls.FTLabel lblModified;
        private EhastaksharCommon.CustomControls.FTLabel lblDeletedRows;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewChanges));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new EhastaksharCommon.CustomControls.FTButton();
            this.btnOverride = new EhastaksharCommon.CustomControls.FTButton();
            this.pnlLegendGrid = new System.Windows.Forms.Panel();
            this.dgvChanges = new EhastaksharCommon.CustomControls.FTDataGrid();
            this.pnlLegends = new System.Windows.Forms.Panel();
            this.lblModified = new EhastaksharCommon.CustomControls.FTLabel();
            this.lblOriginal = new EhastaksharCommon.CustomControls.FTLabel();
            this.lblDb = new EhastaksharCommon.CustomControls.FTLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDeletedRows = new EhastaksharCommon.CustomControls.FTLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlButtons.SuspendLayout();
            this.pnlLegendGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChanges)).BeginInit();
            this.pnlLegends.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOverride);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 488);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(636, 48);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(343, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(113, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOverride
            // 
            this.btnOverride.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOverride.Location = new System.Drawing.Point(180, 13);
            this.btnOverride.Name = "btnOverride";
            this.btnOverride.Size = new System.Drawing.Size(113, 23);
            this.btnOverride.TabIndex = 0;
            this.btnOverride.Text = "Override";
            this.btnOverride.UseVisualStyleBackColor = true;
            this.btnOverride.Click += new System.EventHandler(this.btnOverride_Click);
            // 
            // pnlLegendGrid
            // 
            this.pnlLegendGrid.Controls.Add(this.dgvChanges);
            this.pnlLegendGrid.Controls.Add(this.pnlLegends);
            this.pnlLegendGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLegendGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlLegendGrid.Name = "pnlLegendGrid";
            this.pnlLegendGrid.Size = new System.Drawing.Size(636, 488);
            this.pnlLegendGrid.TabIndex = 2;
            // 
            // dgvChanges
            // 
            this.dgvChanges.AllowEditing = false;
            this.dgvChanges.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
            this.dgvChanges.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dgvChanges.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.dgvChanges.ColumnInfo = "10,1,0,0,0,85,Columns:0{Width:30;}\t";
            this.dgvChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvChanges.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgvChanges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dgvChanges.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.dgvChanges.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgvChanges.Location = new System.Drawing.Point(0, 45);
            this.dgvChanges.Name = "dgvChanges";
            this.dgvChanges.Rows.Count = 10;
            this.dgvChanges.Rows.DefaultSize = 17;
            this.dgvChanges.Rows.MinSize = 25;
            this.dgvChanges.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.dgvChanges.Size = new System.Drawing.Size(636, 443);
            this.dgvChanges.StyleInfo = resources.GetString("dgvChanges.StyleInfo");
            this.dgvChanges.TabIndex = 2;
            this.dgvChanges.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgvChanges_AfterEdit);
            // 
            // pnlLegends
            // 
            this.pnlLegends.Controls.Add(this.lblDeletedRows);
            this.pnlLegends.Controls.Add(this.label4);
            this.pnlLegends.Controls.Add(this.lblModified);
            this.pnlLegends.Controls.Add(this.lblOriginal);
            this.pnlLegends.Controls.Add(this.lblDb);
            this.pnlLegends.Controls.Add(this.label3);
            this.pnlLegends.Controls.Add(this.label2);
            this.pnlLegends.Controls.Add(this.label1);
            this.pnlLegends.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLegends.Location = new System.Drawing.Point(0, 0);
            this.pnlLegends.Name = "pnlLegends";
            this.pnlLegends.Size = new System.Drawing.Size(636, 45);
            this.pnlLegends.TabIndex = 1;
            // 
            // lblModified
            // 
            this.lblModified.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblModified.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblModified.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModified.Location = new System.Drawing.Point(326, 11);
            this.lblModified.Name = "lblModified";
            this.lblModified.Size = new System.Drawing.Size(48, 23);
            this.lblModified.TabIndex = 8;
            // 
            // lblOriginal
            // 
            this.lblOriginal.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblOriginal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblOriginal.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOriginal.Location = new System.Drawing.Point(192, 11);
            this.lblOriginal.Name = "lblOriginal";
            this.lblOriginal.Size = new System.Drawing.Size(48, 23);
            this.lblOriginal.TabIndex = 7;
            // 
            // lblDb
            // 
            this.lblDb.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblDb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDb.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDb.Location = new System.Drawing.Point(10, 11);
            this.lblDb.Name = "lblDb";
            this.lblDb.Size = new System.Drawing.Size(48, 23);
            this.lblDb.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(378, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Current Modified values";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(244, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Original values";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Current Database values";
            // 
            // lblDeletedRows
            // 
            this.lblDeletedRows.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblDeletedRows.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDeletedRows.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeletedRows.Location = new System.Drawing.Point(502, 11);
            this.lblDeletedRows.Name = "lblDeletedRows";
            this.lblDeletedRows.Size = new System.Drawing.Size(48, 23);
            this.lblDeletedRows.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(554, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Deleted rows";
            // 
            // frmViewChanges
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 536);
            this.Controls.Add(this.pnlLegendGrid);
            this.Controls.Add(this.pnlButtons);
            this.Name = "frmViewChanges";
            this.Text = "Ehastakshar - View Changes";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmViewChanges_FormClosing);
            this.Load += new System.EventHandler(this.frmViewChanges_Load);
            this.pnlButtons.ResumeLayout(false);
            this.pnlLegendGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvChanges)).EndInit();
            this.pnlLegends.ResumeLayout(false);
            this.pnlLegends.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
        #region Private Member Variables
        /// <summary>
        /// Name of the bool column in CurrentDbData that marks a stored record as deleted; it is
        /// hidden in the grid and is not expected in the other two tables.
        /// </summary>
        private static readonly string ISDELETED = "IsDeleted";
        /// <summary>
        /// Stored values as they are now; one column wider than the original table because of
        /// IsDeleted.
        /// </summary>
        private DataTable m_dtDbValues;
        private DataTable m_dtOriginalValues;
        private DataTable m_dtModifiedValues;
        /// <summary>
        /// Grid source built on load: the stored table's schema plus Select (bool, default true)
        /// and Color (string code: 0 stored, 1 original, 2 edited, -1 deleted group), filled in
        /// groups of three rows.
        /// </summary>
        private DataTable m_dtChanges = null;
        private DBOperation m_objDBOperation = DBOperation.Select;
        /// <summary>
        /// Set just before a button raises AfterUserAction, so the closing handler does not raise
        /// it a second time.
        /// </summary>
        private bool m_bolEventFired = false;
        #endregion
        #region Public Event
        /// <summary>
        /// Event declaration
        /// </summary>
        public event dlgAfterUserAction AfterUserAction;
        #endregion Public Event
        #region Public Properties
        /// <summary>
        /// Property to get or set current Database data
        /// </summary>
        public DataTable CurrentDbData
        {
            get
            {
                return (m_dtDbValues);
            }
            set
            {
                // The four inputs are read only when the form loads, so all of them must be set
                // before the dialog is shown.
                m_dtDbValues = value;
            }
        }
        /// <summary>
        /// Property to get or set Original data
        /// </summary>
        public DataTable OriginalData
        {
            get
            {
                return (m_dtOriginalValues);
            }
            set
            {
                m_dtOriginalValues = value;
            }
        }
        /// <summary>
        /// Property to get or set Current Modified data
        /// </summary>
        public DataTable CurrentModifiedData
        {
            get
            {
                return (m_dtModifiedValues);
            }
            set
            {
                m_dtModifiedValues = value;
            }
        }
        /// <summary>
        /// propert to get or set the database operation
        /// </summary>
        public DBOperation DatabaseOperation
        {
            get
            {
                return (m_objDBOperation);
            }
            set
            {
                m_objDBOperation = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the frmViewChanges class.
        /// </summary>
        public frmViewChanges()
            : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            ShowInTaskbar = false;

            m_dtDbValues = null;
            m_dtOriginalValues = null;
            m_dtModifiedValues = null;
            // Select is rejected by ValidateInputValues, so the caller has to set
            // DatabaseOperation to Update before the form loads.
            m_objDBOperation = DBOperation.Select;

            m_bolEventFired = false;
		}
        #endregion
        #region Private Methods
        /// <summary>
        /// Handles the Load  event of the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmViewChanges_Load(object sender, System.EventArgs e)
        {
            string strFilterExpression;

            int iRow, iCol;
            bool bIsDeleted;
            object[] oDbItemArray;
                    
            Dictionary<string,string> vobjDicUniqueColumns;

            // Throws before anything is built if the inputs are unusable; the exception escapes
            // the load handler.
            ValidateInputValues();

            // Legend colours are set here and reused below as the grid row styles, so the legend
            // and the rows always match.
            lblDb.BackColor = System.Drawing.Color.FromArgb(232, 224, 192);
            lblOriginal.BackColor = System.Drawing.Color.FromArgb(240, 224, 192);
            lblModified.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            lblDeletedRows.BackColor = System.Drawing.Color.LightPink;
            // Clone copies the schema without rows, so the changes table starts empty with the
            // stored table's columns.
            m_dtChanges = m_dtDbValues.Clone();

            // Select and Color are appended after all stored columns; the item arrays built below
            // rely on them being the final two columns.
            DataColumn oSelectCol = new DataColumn("Select", typeof(bool));
            oSelectCol.DefaultValue = true;
            m_dtChanges.Columns.Add(oSelectCol);

            DataColumn oColorCol = new DataColumn("Color");
            oColorCol.DefaultValue = "0";
            m_dtChanges.Columns.Add(oColorCol);

            //Get unique columns dictionary
            vobjDicUniqueColumns = GetUniqueColumnsList(m_dtDbValues);
            // Without a Unique column no filter could pair a stored record with its original and
            // edited rows.
            if (vobjDicUniqueColumns.Count == 0)
            {
                throw (new ApplicationException("No unique columns found in original table"));
            }
            // Each stored record adds its own row followed by its matches from the original and
            // edited tables, giving the group of three that the AfterEdit handler and GetXMLData
            // walk by position.
            for (iRow = 0; iRow < m_dtDbValues.Rows.Count; iRow++)
            {
                //Check for the deleted rows
                bIsDeleted = (bool)m_dtDbValues.Rows[iRow][ISDELETED];

                // Two slots wider than the stored row, to hold Select and Color; for example, a
                // 5-column stored table gives a 7-slot array with Select at index 5 and Color at
                // 6.
                oDbItemArray = new object[m_dtDbValues.Columns.Count + 2];
                //Copy new db row to the datatable used for changes
                m_dtDbValues.Rows[iRow].ItemArray.CopyTo(oDbItemArray, 0);

                oDbItemArray.SetValue(true, oDbItemArray.Length - 2);

                // -1 marks the group as deleted; 0 is the ordinary stored-row code.
                if (bIsDeleted)
                {
                    oDbItemArray.SetValue("-1", oDbItemArray.Length - 1);
                }
                else
                {
                    oDbItemArray.SetValue("0", oDbItemArray.Length - 1);
                }
                // A row that fails to add is logged and skipped, and its matches are still looked
                // up and added below.
                try
                {
                    m_dtChanges.Rows.Add(oDbItemArray);
                }
                catch (ArgumentException a)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", a.ToString(), a);
                }
                catch (InvalidCastException e1)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e1.ToString(), e1);
                }
                catch (ConstraintException e2)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e2.ToString(), e2);
                }
                catch (NoNullAllowedException e3)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e3.ToString(), e3);
                }
                catch (Exception e4)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e4.ToString(), e4);
                }

                //Find corresponding rows in original & modified tables
                strFilterExpression = BuildFilterExpression(vobjDicUniqueColumns, m_dtDbValues.Rows[iRow]);
                // Matches of a deleted record take its -1 code, so the whole group is painted as
                // deleted and left unticked.
                if (bIsDeleted)
                {
                    AddMatchingRow(strFilterExpression, m_dtOriginalValues, "-1");
                    AddMatchingRow(strFilterExpression, m_dtModifiedValues, "-1");
                }
                else
                {
                    AddMatchingRow(strFilterExpression, m_dtOriginalValues, "1");
                    AddMatchingRow(strFilterExpression, m_dtModifiedValues, "2");
                }
            }
            // Marks every added row Unchanged before the table is bound.
            m_dtChanges.AcceptChanges();
            dgvChanges.DataSource = m_dtChanges;
            // Select moves to column 1, right after the fixed column, which is the position
            // GetCellRange(iRow, 1) below relies on.
            dgvChanges.Cols["Select"].Move(1);
            // Color stays in the bound table because the AfterEdit handler reads it; it is only
            // hidden from the user.
            dgvChanges.Cols["Color"].Visible = false;
            dgvChanges.Cols[ISDELETED].Visible = false;
                       
            //Add styles
            C1.Win.C1FlexGrid.CellStyle oCellStyle;
            // Styles are named per code; the loop below maps 0, 1, 2 and -1 onto them.
            oCellStyle = dgvChanges.Styles.Add("Row1");
            oCellStyle.BackColor = lblDb.BackColor;
            oCellStyle = dgvChanges.Styles.Add("Row2");
            oCellStyle.BackColor = lblOriginal.BackColor;
            oCellStyle = dgvChanges.Styles.Add("Row3");
            oCellStyle.BackColor = lblModified.BackColor;
            oCellStyle = dgvChanges.Styles.Add("RowDeleted");
            oCellStyle.BackColor = lblDeletedRows.BackColor;

            // Grid rows start after the fixed header rows, so iRow here is a grid index, not a
            // table index.
            for (iRow = dgvChanges.Rows.Fixed; iRow < dgvChanges.Rows.Count; iRow++)
            {
                if (dgvChanges.Rows[iRow]["Color"].ToString().Equals("0"))
                {
                    dgvChanges.Rows[iRow].Style = dgvChanges.Styles["Row1"];
                }
                else if (dgvChanges.Rows[iRow]["Color"].ToString().Equals("1"))
                {
                    dgvChanges.Rows[iRow].Style = dgvChanges.Styles["Row2"];
                }
                else if (dgvChanges.Rows[iRow]["Color"].ToString().Equals("2"))
                {
                    dgvChanges.Rows[iRow].Style = dgvChanges.Styles["Row3"];
                }
                else if (dgvChanges.Rows[iRow]["Color"].ToString().Equals("-1"))
                {
                    dgvChanges.Rows[iRow].Style = dgvChanges.Styles["RowDeleted"];
                    //Deleted rows cannot be overriden. So uncheck the checkbox for such rows
                    C1.Win.C1FlexGrid.CellRange objTopCell = dgvChanges.GetCellRange(iRow, 1);                    
                    // Writing through the cell range clears Select for every row of a deleted
                    // group, overriding the default true.
                    objTopCell.Data = false;
                }
            }
            // The grid becomes editable only after the rows are styled, and the loop below leaves
            // only the Select column open for edits.
            dgvChanges.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Default;            
            dgvChanges.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            dgvChanges.AllowEditing = true;
            for (iCol = dgvChanges.Cols.Fixed; iCol < dgvChanges.Cols.Count; iCol++)
            {
                if (dgvChanges.Cols[iCol].Name.Equals("Select"))
                {
                    dgvChanges.Cols[iCol].AllowEditing = true ;
                }
                else
                {
                    dgvChanges.Cols[iCol].AllowEditing = false;
                }
            }                                         
        }
        /// <summary>
        /// This function notifies the caller with the rows selected to override
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOverride_Click(object sender, System.EventArgs e)
        {
            string strReturn;

            // With no subscriber the dialog just closes and no XML is built.
            if (AfterUserAction != null)
            {
                strReturn = GetXMLData();
                // GetXMLData returns only the enclosing tags when no group is ticked; the dialog
                // then stays open so the user can tick one.
                if (strReturn.Equals("<Master></Master>"))
                {
                    System.Windows.Forms.MessageBox.Show("No rows selected to override.", "Ehastakshar");
                    return;
                }

                // false marks the result as not cancelled; the XML carries the ticked groups.
                ViewChangesEventArgs args = new ViewChangesEventArgs(false, strReturn);
                // The flag is set before the event is raised, so the Close call below does not
                // raise a second, cancelling event from the closing handler.
                m_bolEventFired = true;
                AfterUserAction(this, args);
            }
            this.Close();
        }
        /// <summary>
        /// This function notifies the caller to cancel the operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (AfterUserAction != null)
            {
                // true marks the result as cancelled, with no XML.
                ViewChangesEventArgs args = new ViewChangesEventArgs(true, "");
                m_bolEventFired = true;
                AfterUserAction(this, args);
            }
            this.Close();
        }
        /// <summary>
        /// Handles the AfterEdit  event of the dgvChanges control.
        /// This functions toggles the color of the rows that are corresponding to the modified/edited row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvChanges_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            bool bChecked;

            // Negative indexes mean no cell was edited.
            if (e.Row < 0 || e.Col < 0)
            {
                return;
            }
            // The edited row's Color code tells where it sits in its group of three, so the other
            // two rows are reached by offset; for example, ticking the original row (code 1) at
            // grid row 5 sets rows 4 and 6 to the same value.
            bChecked = Convert.ToBoolean(dgvChanges.Rows[e.Row]["Select"]);
            if (dgvChanges.Rows[e.Row]["Color"].ToString().Equals("0"))
            {
                dgvChanges.Rows[e.Row + 1]["Select"] = bChecked;
                dgvChanges.Rows[e.Row + 2]["Select"] = bChecked;
            }
            else if (dgvChanges.Rows[e.Row]["Color"].ToString().Equals("1"))
            {
                dgvChanges.Rows[e.Row - 1]["Select"] = bChecked;
                dgvChanges.Rows[e.Row + 1]["Select"] = bChecked;
            }
            else if (dgvChanges.Rows[e.Row]["Color"].ToString().Equals("2"))
            {
                dgvChanges.Rows[e.Row - 1]["Select"] = bChecked;
                dgvChanges.Rows[e.Row - 2]["Select"] = bChecked;

            }
            else if (dgvChanges.Rows[e.Row]["Color"].ToString().Equals("-1"))
            {
                //Deleted rows cannot be selected for override
                if ((bool)dgvChanges.Rows[e.Row]["Select"])
                {
                    // A tick on a deleted group is undone at once, so Select stays false for every
                    // row of such a group.
                    System.Windows.Forms.MessageBox.Show("Deleted rows cannot be overriden", "Ehastakshar");
                    dgvChanges.Rows[e.Row]["Select"] = false;
                }
            }
        }        
        /// <summary>
        /// Handles the FormClosing  event of the form 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmViewChanges_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Raises a cancelling event only when neither button has already reported the outcome,
            // so closing the window with its system button also counts as Cancel.
            if (m_bolEventFired == false)
            {
                if (AfterUserAction != null)
                {
                    ViewChangesEventArgs args = new ViewChangesEventArgs(true, "");
                    AfterUserAction(this, args);
                }
            }
        }
        /// <summary>
        /// This function validates the input values of the property
        /// </summary>
        private void ValidateInputValues()
        {
            // Only Update is accepted, so the load handler fails for every other operation.
            if (m_objDBOperation != DBOperation.Update)
            {
                throw (new ApplicationException("Operation " + m_objDBOperation.ToString() + " not supported."));
            }
            //Check for null
            if ((m_dtDbValues == null) || (m_dtOriginalValues == null) || (m_dtModifiedValues == null))
            {
                throw (new ApplicationException("Invalid input values"));
            }
            //Check for column counts
            if ((m_dtDbValues.Columns.Count - 1) != m_dtOriginalValues.Columns.Count)
            {
                throw (new ApplicationException("Number of columns of both the tables do not match"));
            }
            //Check for IsDeleteColumn
            if (m_dtDbValues.Columns.Contains(ISDELETED) == false || m_dtDbValues.Columns[ISDELETED].DataType != typeof(bool))
            {
                throw (new ApplicationException("IsDeleted column not found or its datatype is not boolean"));
            }
            //Check for datatypes of all the columns from the first table except IsDeleted column 
            for (int i = 0; i < m_dtDbValues.Columns.Count; i++)
            {
                if (m_dtDbValues.Columns[i].ColumnName.Equals(ISDELETED) == false)
                {
                    if (m_dtOriginalValues.Columns.Contains(m_dtDbValues.Columns[i].ColumnName))
                    {
                        if (m_dtOriginalValues.Columns[m_dtDbValues.Columns[i].ColumnName].DataType != m_dtDbValues.Columns[i].DataType)
                        {
                            throw (new ApplicationException("Columns of both the tables do not match in data type"));
                        }
                    }
                    else
                    {
                        throw (new ApplicationException("Columns of both the tables do not match"));
                    }
                    if (m_dtModifiedValues.Columns.Contains(m_dtDbValues.Columns[i].ColumnName))
                    {
                        if (m_dtModifiedValues.Columns[m_dtDbValues.Columns[i].ColumnName].DataType != m_dtDbValues.Columns[i].DataType)
                        {
                            throw (new ApplicationException("Columns of both the tables do not match in data type"));
                        }
                    }
                    else
                    {
                        throw (new ApplicationException("Columns of both the tables do not match"));
                    }

                }
            }
        }
        /// <summary>
        /// This function build the filter string based on the unique columns
        /// </summary>
        /// <param name="p_vobjUniqueCols"></param>
        /// <param name="p_vobjRow"></param>
        /// <returns></returns>
        private string BuildFilterExpression(Dictionary<string, string> p_vobjUniqueCols, DataRow p_vobjRow)
        {
            StringBuilder strbFilterStr = new StringBuilder("");
            string strTransString;

            // Each Unique column adds one DataTable.Select condition followed by AND; for example,
            // Id (Number) = 7 and Code (String) = O'Neil give "Id=7 AND Code='O''Neil' AND  1 = 1
            // ".
            foreach (KeyValuePair<string, string> vobjPair in p_vobjUniqueCols)
            {
                // A column missing from the row is logged and left out, which makes the filter
                // match more rows.
                if (!p_vobjRow.Table.Columns.Contains(vobjPair.Key))
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "In BuildFilterExpression: Column " + vobjPair.Key + " does not exist in source row", null);
                    continue;
                }
                else if (p_vobjRow[vobjPair.Key].GetType() == typeof(System.DBNull)) 
                {
                    // DBNull becomes IS NULL, since an equality test against null would never
                    // match.
                    strTransString = vobjPair.Key + " IS NULL ";
                }
                else
                {
                    if (vobjPair.Value.Equals("Number"))
                    {
                        // A blank Number value is logged and left out, because "Id=" with nothing
                        // after it is not a valid expression.
                        if (p_vobjRow[vobjPair.Key].ToString().Trim().Equals(""))
                        {
                            CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "In BuildFilterExpression: Column " + vobjPair.Key + " is of type Number and has blank value for some row", null);
                            continue;
                        }
                    }
                    strTransString = vobjPair.Key + "=";                        
                    // String covers text, chars, dates and every other non-numeric type; its value
                    // is quoted and inner single quotes are doubled.
                    if (vobjPair.Value.Equals("String"))
                    {
                        strTransString = strTransString + "'";
                    }
                    try
                    {
                        if (vobjPair.Value.Equals("String"))
                        {
                            strTransString = strTransString + p_vobjRow[vobjPair.Key].ToString().Replace("'", "''");
                        }
                        else
                        {
                            strTransString = strTransString + p_vobjRow[vobjPair.Key].ToString();
                        }
                    }
                    catch (Exception e)
                    {
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e.ToString(), e);
                        continue;
                    }
                    if (vobjPair.Value.Equals("String"))
                    {
                        strTransString = strTransString + "'";
                    }
                }
                strbFilterStr.Append(strTransString);
                strbFilterStr.Append(" AND ");
            }
            // The closing 1 = 1 absorbs the trailing AND and, when every column was skipped,
            // matches all rows on its own.
            strbFilterStr.Append(" 1 = 1 ");
            return (strbFilterStr.ToString());
        }
        /// <summary>
        /// This functions adds the corresponding row from one table to another table
        /// </summary>
        /// <param name="p_vsFilterExpr"></param>
        /// <param name="p_vdtSource"></param>
        /// <param name="p_vsColor"></param>
        private void AddMatchingRow(string p_vsFilterExpr, DataTable p_vdtSource, string p_vsColor)
        {
            DataRow[] odrMatchingRows;

            // Every match is appended in the order Select returns them, so a group holds three
            // rows only when each table has exactly one match.
            odrMatchingRows = p_vdtSource.Select(p_vsFilterExpr);
            for (int i = 0; i < odrMatchingRows.Length; i++)
            {
                try
                {
                    // Sized from the source table, which lacks IsDeleted: source width + 3 equals
                    // the m_dtChanges width, and the last three slots are IsDeleted (false),
                    // Select (true) and Color. The values only line up when the source columns
                    // follow the stored table's order and IsDeleted is the stored table's last own
                    // column.
                    object[] oarrCopyToArray = new object[p_vdtSource.Columns.Count + 3];

                    odrMatchingRows[i].ItemArray.CopyTo(oarrCopyToArray, 0);

                    oarrCopyToArray.SetValue(false, oarrCopyToArray.Length - 3);
                    oarrCopyToArray.SetValue(true, oarrCopyToArray.Length - 2);
                    oarrCopyToArray.SetValue(p_vsColor, oarrCopyToArray.Length - 1);
                    m_dtChanges.Rows.Add(oarrCopyToArray);
                }
                catch (ArgumentException a)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", a.ToString(), a);
                }
                catch (InvalidCastException e1)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e1.ToString(), e1);
                }
                catch (ConstraintException e2)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e2.ToString(), e2);
                }
                catch (NoNullAllowedException e3)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e3.ToString(), e3);
                }
                catch (Exception e4)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", e4.ToString(), e4);
                }
            }
        }
        /// <summary>
        /// This function gets the list of unique columns in the table.
        /// The function returns an empty list if no unique column is found.
        /// </summary>
        /// <param name="p_vdtSource"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetUniqueColumnsList(DataTable p_vdtSource)
        {
            Dictionary<string, string>  vobjdicList = new Dictionary<string,string>();
            string strType;
            Type oType;
            
            for (int i = 0; i < p_vdtSource.Columns.Count; i++)
            {
                if (p_vdtSource.Columns[i].ExtendedProperties != null)
                {
                    strType = "String";
                    // Only columns whose extended properties contain the key Unique are returned;
                    // the value stored under that key is not read.
                    if (p_vdtSource.Columns[i].ExtendedProperties.ContainsKey("Unique"))
                    {
                        oType = p_vdtSource.Columns[i].DataType;
                        // Integer types, decimal and float become Number and are written unquoted;
                        // everything else, including double and bool, stays String and is quoted.
                        if (oType == typeof(decimal) ||
                            oType == typeof(float) ||
                            oType == typeof(byte) ||
                            oType == typeof(sbyte) ||
                            oType == typeof(short) ||
                            oType == typeof(int) ||
                            oType == typeof(long) ||
                            oType == typeof(ushort) ||
                            oType == typeof(uint) ||
                            oType == typeof(ulong))
                        {
                            strType = "Number";
                        }
                        else if (oType == typeof(string) ||
                            oType == typeof(char) ||
                            oType == typeof(DateTime))
                        {
                            strType = "String";
                        }
                        vobjdicList.Add(p_vdtSource.Columns[i].ColumnName, strType);
                    }
                }
            }
            // Empty when no column is marked, which the load handler rejects.
            return (vobjdicList);
        }
        /// <summary>
        /// This function returns a string variable with data rows that are to be override
        /// </summary>
        /// <returns></returns>
        private string GetXMLData()
        {
            StringBuilder strbTransStr = new StringBuilder("");
            bool bUpdatableCol;
            // 24-hour clock in the invariant culture, used for both Old and New date values.
            string strDT = "yyyyMMdd HH:mm:ss.fff";

            strbTransStr.Append("<Master>");
            // Steps by three from the first row of each group, relying on the layout built at
            // load. The stored row at iRow supplies Old values and the edited row at iRow + 2
            // supplies New values, while the original row is not read.
            for (int iRow = 0; iRow < m_dtChanges.Rows.Count; iRow = iRow + 3 )
            {
                // A group is exported when its first (stored) row is ticked; the AfterEdit handler
                // keeps the other two rows in step.
                if (Convert.ToBoolean(m_dtChanges.Rows[iRow]["Select"]))
                {
                    strbTransStr.Append("<ROW ");
                    switch (m_objDBOperation)
                    {
                        case DBOperation.Update:
                            for (int i = 0; i < m_dtChanges.Columns.Count; i++)
                            {
                                if (m_dtChanges.Columns[i].ExtendedProperties != null)
                                {
                                    bUpdatableCol = false;
                                    // A column is exported when it is marked Updatable with value
                                    // Y or marked Unique, so key columns always travel with the
                                    // changed ones; the markers come from the schema cloned from
                                    // CurrentDbData.
                                    if (m_dtChanges.Columns[i].ExtendedProperties.Contains("Updatable") && m_dtChanges.Columns[i].ExtendedProperties["Updatable"].Equals("Y"))
                                    {
                                            bUpdatableCol = true;
                                    }                                    
                                    else if (m_dtChanges.Columns[i].ExtendedProperties.Contains("Unique"))
                                    {
                                        bUpdatableCol = true;
                                    }
                                    if (bUpdatableCol)
                                    {
                                        // DateTime values are formatted with strDT and all others
                                        // with ToString. A DBNull value leaves its attribute out;
                                        // for example, Qty stored as 5 and edited to 8 adds
                                        // QtyOld="5" QtyNew="8".
                                        if (!m_dtChanges.Columns[i].DataType.ToString().Equals("System.DateTime"))
                                        {
                                            if (m_dtChanges.Rows[iRow][i].GetType() != typeof(System.DBNull))
                                            {
                                                strbTransStr.Append(m_dtChanges.Columns[i].ColumnName + "Old=\"" + CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).FormatXMLData(m_dtChanges.Rows[iRow][i].ToString()) + "\" ");
                                            }
                                            if (m_dtChanges.Rows[iRow + 2][i].GetType() != typeof(System.DBNull))
                                            {
                                                strbTransStr.Append(m_dtChanges.Columns[i].ColumnName + "New=\"" + CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).FormatXMLData(m_dtChanges.Rows[iRow + 2][i].ToString()) + "\" ");
                                            }
                                        }
                                        else
                                        {
                                            if (m_dtChanges.Rows[iRow][i].GetType() != typeof(System.DBNull))
                                            {
                                                strbTransStr.Append(m_dtChanges.Columns[i].ColumnName + "Old=\"" + CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).FormatXMLData(((DateTime)m_dtChanges.Rows[iRow][i]).ToString(strDT, System.Globalization.CultureInfo.InvariantCulture)) + "\" ");
                                            }
                                            if (m_dtChanges.Rows[iRow + 2][i].GetType() != typeof(System.DBNull))
                                            {
                                                strbTransStr.Append(m_dtChanges.Columns[i].ColumnName + "New=\"" + CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).FormatXMLData(((DateTime)m_dtChanges.Rows[iRow + 2][i]).ToString(strDT, System.Globalization.CultureInfo.InvariantCulture)) + "\" ");
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case DBOperation.Delete:
                            break;
                    }
                    // Each ticked group yields one ROW element, e.g. <Master><ROW QtyOld="5"
                    // QtyNew="8" /></Master>.
                    strbTransStr.Append("/>");
                }
            }
            strbTransStr.Append("</Master>");
            return (strbTransStr.ToString());
        }        
        #endregion
    }
}
