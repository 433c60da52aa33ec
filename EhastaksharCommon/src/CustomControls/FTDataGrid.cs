/*
 * A C1FlexGrid with fixed colours, fonts and behaviour that can also track rows marked as deleted.
 * The tracking works only when EnableAutoDeleteCol is true and the grid is bound to a DataTable,
 * directly or through a BindingSource whose DataSource is a DataTable. GetDataSource resolves that
 * table, and AddRowStateColumn adds a hidden column to it whose value is "0" by default or "1"
 * once marked. MarkUnmarkSelectedRowsAsDeleted writes that value and paints the rows with the
 * DeletedRow style. The AfterSort handler paints the style again after sorting, and
 * GetDeletedRowsTable copies the marked rows into a new table. Ctrl+Shift+E can export the grid to
 * an Excel file when an app setting allows it.
 */
namespace EhastaksharCommon.CustomControls
{
    using System;
    using System.Configuration;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;

    using LogHandler;

    using C1.Win.C1FlexGrid;

    [System.ComponentModel.DesignerCategory("FilterRow")]
    public class FTDataGrid : C1FlexGrid
	{
        #region constructors
        #region Component Designer generated code

        /// <summary>
        /// Disposes the container made in InitializeComponent when called from Dispose(), then lets
        /// the base grid release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Sets the look and defaults of an unbound grid: 10 rows and 5 columns, of which column 0
        /// is the 30-pixel fixed column.
        /// </summary>
        public FTDataGrid()
        {
            m_bolEnableAutoDeleteCol = false;
            InitializeComponent();

            AllowAddNew = false;
            AllowDelete = false;
            AllowDragging = AllowDraggingEnum.Columns;
            AllowEditing = false;
            AllowResizing = AllowResizingEnum.Both;
            AllowSorting = AllowSortingEnum.SingleColumn;
            BackColor = Color.FromArgb(255, 234, 234, 234);
            BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            FocusRect = FocusRectEnum.None;
            ForeColor = Color.FromArgb(255, 0, 0, 0);
            HighLight = HighLightEnum.WithFocus;
            KeyActionEnter = KeyActionEnum.MoveDown;
            KeyActionTab = KeyActionEnum.MoveAcrossOut;
            Rows.Count = 10;
            Cols.Count = 5;
            Rows.MinSize = 25;
            SelectionMode = SelectionModeEnum.ListBox;
            Text = "";
            VisualStyle = VisualStyle.Custom;
            if (Cols.Count > 0)
            {
                Cols[0].Width = 30;
            }
            Styles.Normal.Font = new Font("Microsoft Sans Serif", 8.25F);
            Styles.Normal.BackColor = Color.FromArgb(234, 234, 234);
            Styles.Normal.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Flat;
            Styles.Normal.Border.Color = Color.White;
            this.Font = new System.Drawing.Font("Tahoma", 10, FontStyle.Regular, GraphicsUnit.Pixel);
            Styles.Fixed.BackColor = System.Drawing.Color.FromArgb(6, 54, 123);
            Styles.Fixed.ForeColor = System.Drawing.Color.White;
            Styles.Fixed.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Flat;
            Styles.Fixed.Border.Color = System.Drawing.SystemColors.ControlDark;
            Styles.Highlight.BackColor = Color.FromArgb(194, 217, 250);
            Styles.Highlight.ForeColor = Color.FromArgb(93, 93, 93);
            Styles.EmptyArea.BackColor = Color.FromArgb(234, 234, 234);
            Styles.EmptyArea.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
            Styles.EmptyArea.Border.Color = Color.Black;

            // The handlers are attached after the font and styles are set, so the font assignment
            // on the line above runs before FTDataGrid_FontChanged is listening; any later Font
            // assignment is replaced by Tahoma 8.25 pixels.
            this.Enter += new EventHandler(FTDataGrid_Enter);
            this.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(FTDataGrid_AfterDataRefresh);
            this.FontChanged += new EventHandler(FTDataGrid_FontChanged);
            this.AfterSort += new SortColEventHandler(FTDataGrid_AfterSort);
            this.KeyUp += new KeyEventHandler(FTDataGrid_KeyUp);
            txtFilterValue = new TextBox();
            txtFilterValue.Name = "txtFilterValue";
            txtFilterValue.Multiline = true;
            // The filter row gets the grid and a multiline TextBox that is created here but not
            // added to any control collection.
            m_objFilterRow = new FilterRow(this, txtFilterValue);
            // Starts empty; CellEditorValues hands out this same instance, and callers fill it.
            m_hstCellEditorValues = new Hashtable();
        }

        private void FTDataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Export needs both the app setting "ExportGridDataToExcel" equal to "Y" and
                // exactly Ctrl+Shift with E. If the setting is absent, Get returns null, Equals
                // throws, and the catch below logs it.
                if (ConfigurationManager.AppSettings.Get("ExportGridDataToExcel").Equals("Y") && (e.KeyCode == Keys.E && e.Modifiers == (Keys.Control | Keys.Shift)))
                {
                    // Every export writes the same file in the application base directory, so each
                    // one replaces the one before.
                    string strexcelPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"GridData.xls");
                    this.SaveExcel(strexcelPath, FileFlags.IncludeFixedCells);
                }                
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "EhastaksharCommon",
                    "", "", ex.Message, ex);
            }
        }

        #endregion

        #region event handlers

        private void FTDataGrid_FontChanged(object sender, EventArgs e)
        {
            // Mono raises FontChanged for every new Font, equal or not: pin it only when it differs.
            if (!this.Font.Equals(new Font("Tahoma", 8.25F, GraphicsUnit.Pixel)))
            {
                this.Font = new Font("Tahoma", 8.25F, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Runs after every data refresh, so a newly bound DataTable gets the deleted rows column
        /// as well, but only while auto delete tracking is on.
        /// </summary>
        private void FTDataGrid_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (m_bolEnableAutoDeleteCol)
            {
                AddRowStateColumn();
            }
        }

        private void FTDataGrid_Enter(object sender, EventArgs e)
        {
            try
            {
                CellRange r = GetCellRange(Rows.Fixed, Cols.Fixed);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sorting reorders the rows, so styles set on rows by MarkUnmarkSelectedRowsAsDeleted no
        /// longer fit their data. The DeletedRow style is dropped and added again, and every row
        /// whose hidden column holds "1" gets it back.
        /// </summary>
        private void FTDataGrid_AfterSort(object sender, SortColEventArgs e)
        {
            if (this.Styles.Contains(DeletedRowStyleName))
            {
                this.Styles.Remove(DeletedRowStyleName);
            }
            if (DataSource != null)
            {
                DataTable objDataSource = this.GetDataSource();
                if (objDataSource != null)
                {
                    DataRow[] arrObjDataRow = null;
                    // Without the tracking column nothing can be marked, so the handler stops here
                    // with the style already removed.
                    if (objDataSource.Columns.Contains(RowStateCol))
                    {
                        arrObjDataRow = objDataSource.Select("[" + RowStateCol + "]='1'");
                    }
                    else
                    {
                        return;
                    }

                    // The style is made again only when at least one data row is marked "1".
                    if (arrObjDataRow.Length > 0 && !this.Styles.Contains(DeletedRowStyleName))
                    {
                        // add new style for deleted rows
                        CellStyle sty = this.Styles.Add(DeletedRowStyleName);
                        sty.BackColor = Color.LightPink;
                        sty.Font = new Font("Tahoma", 10.0f, FontStyle.Strikeout, GraphicsUnit.Pixel);
                    }
                    if (objDataSource.Columns.Contains(RowStateCol))
                    {
                        // Loops over all grid rows, fixed rows included, and reads the tracking
                        // column by name.
                        for (int i = 0; i < Rows.Count; i++)
                        {
                            if (this.Rows[i][RowStateCol].ToString() == "1")
                            {
                                this.Rows[i].Style = this.Styles[DeletedRowStyleName];
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region overridden methods
        #endregion

        #region private methods
        #endregion

        #region private members

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Serves as the column name in the DataTable and as the key of the matching grid column.
        /// </summary>
        private static string RowStateCol = @"b41fb053-b116-4705-9f38-201e25b0921a";

        /// <summary>
        /// recommended setting is false to speed up grid population.
        /// </summary>
        private bool m_bolEnableAutoDeleteCol;

        private FilterRow m_objFilterRow;
        private TextBox txtFilterValue;
        private Hashtable m_hstCellEditorValues;

        #endregion

        #region public Properties

        /// <summary>
        /// gets style name used for rows that are marked as deleted
        /// </summary>
        public string DeletedRowStyleName
        {
            get
            {
                return "DeletedRow";
            }
        }
                
        /// <summary>
        /// Content serialization makes the designer write the properties of the FilterRow object
        /// rather than replace the object.
        /// </summary>
        [System.ComponentModel.Description("Filter row settings")]
        [System.ComponentModel.Category("Filter Row settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FilterRow RowsFilter
        {
            get
            {
                return m_objFilterRow;
            }
            set
            {
                m_objFilterRow = value;
            }
        }

        /// <summary>
        /// recommended setting is false to speed up grid population.
        /// </summary>
        [System.ComponentModel.Description("If set to true, adds deleted rows track column to grid")]
        [System.ComponentModel.DefaultValue(false)]
        public bool EnableAutoDeleteCol
        {
            get
            {
                return m_bolEnableAutoDeleteCol;
            }
            set
            {
                m_bolEnableAutoDeleteCol = value;
            }
        }

        /// <summary>
        /// gets column name used by grid to track deleted rows in resultset
        /// </summary>
        public string DeletedRowColumnName
        {
            get
            {
                return RowStateCol;
            }
        }

        /// <summary>
        /// allows to store custom values for cells
        /// </summary>
        public Hashtable CellEditorValues
        {
            get {return m_hstCellEditorValues;}
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns false, with no change, when tracking is off, no row is selected, or the grid has
        /// no tracking column after AddRowStateColumn. Otherwise every selected row is marked ("1"
        /// with the DeletedRow style) or unmarked ("0" with the Normal style), all are deselected,
        /// and it returns true.
        /// </summary>
        public bool MarkUnmarkSelectedRowsAsDeleted(bool p_vbolMarkAsDeleted)
        {
            if (!m_bolEnableAutoDeleteCol)
            {
                return false;
            }
            if (Rows.Selected.Count
                < 1)
            {
                return false;
            }
            if (!this.Styles.Contains(DeletedRowStyleName))
            {
                CellStyle sty = this.Styles.Add(DeletedRowStyleName);
                sty.BackColor = Color.LightPink;
                sty.Font = new Font("Tahoma", 10.0f, FontStyle.Strikeout, GraphicsUnit.Pixel);
            }
            // Adds the column when it is missing; needed for grids where AfterDataRefresh ran
            // while tracking was still off.
            AddRowStateColumn();
            // An unbound grid, or one bound to no DataTable, has no deleted rows column to mark.
            if (!Cols.Contains(RowStateCol))
            {
                return false;
            }
            for (int i = 0; i < Rows.Selected.Count; i++)
            {
                if (p_vbolMarkAsDeleted)
                {
                    this.Rows.Selected[i].Style = this.Styles[DeletedRowStyleName];
                    this.Rows.Selected[i][RowStateCol] = "1";
                }
                else
                {
                    this.Rows.Selected[i].Style = this.Styles.Normal;
                    this.Rows.Selected[i][RowStateCol] = "0";
                }
            }
            this.Invalidate();
            // Indexes are collected first and deselected in a second pass, because deselecting a
            // row changes Rows.Selected while it is being walked.
            List<int> intrw = new List<int>();
            for (int i = 0; i < Rows.Selected.Count; i++)
            {
                intrw.Add(Rows.Selected[i].Index);
            }
            for (int i = 0; i < intrw.Count; i++)
            {
                Rows[intrw[i]].Selected = false;
            }
            intrw.Clear();
            intrw = null;
            return true;
        }

        /// <summary>
        /// Returns null when tracking is off, the grid has no tracking column, or the data source
        /// does not resolve to a DataTable. Otherwise it returns a new table with the same schema,
        /// holding a copy of each row whose tracking value is "1".
        /// </summary>
        public DataTable GetDeletedRowsTable()
        {
            if (!m_bolEnableAutoDeleteCol)
            {
                return null;
            }
            if (!Cols.Contains(RowStateCol))
            {
                return null;
            }
            if (DataSource != null)
            {
                DataTable objDataSource = this.GetDataSource();
                if (objDataSource != null)
                {
                    // Commits every pending change in the bound table, not only in the marked
                    // rows, so all of its rows become Unchanged before the copy.
                    objDataSource.AcceptChanges();
                    DataTable objClonedTable = objDataSource.Clone();
                    DataRow[] arrObjDataRow = objDataSource.Select("[" + RowStateCol + "]='1'");
                    for (int i = 0; i < arrObjDataRow.Length; i++)
                    {
                        // ItemArray adds the values as new rows, so the result is separate from
                        // the source rows.
                        objClonedTable.Rows.Add(arrObjDataRow[i].ItemArray);
                    }
                    // The copied rows are committed too, so they show as Unchanged rather than
                    // Added.
                    objClonedTable.AcceptChanges();
                    return objClonedTable;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Does nothing when no DataTable is resolved or the column already exists, so calling it
        /// more than once is harmless.
        /// </summary>
        private void AddRowStateColumn()
        {
            DataTable objDataSource = this.GetDataSource();
            if (objDataSource == null)
            {
                return;
            }
            if (!objDataSource.Columns.Contains(RowStateCol))
            {
                DataColumn objDataCol = new DataColumn(RowStateCol);
                // The default value fills existing rows too, so every row starts unmarked as "0".
                objDataCol.DefaultValue = "0";
                objDataSource.Columns.Add(objDataCol);
                // Looks up the grid column by the same name, so the grid must already show the
                // column just added to the table.
                Cols[RowStateCol].Visible = false;
            }
        }

        /// <summary>
        /// Types are compared exactly, so a subclass of DataTable, a DataView, or a BindingSource
        /// over anything other than a plain DataTable gives null, as does a null DataSource.
        /// </summary>
        private DataTable GetDataSource()
        {
            DataTable objDataSource = null;
            if (DataSource == null)
            {
                return objDataSource;
            }
            if (DataSource.GetType() == typeof(DataTable))
            {
                objDataSource = (DataTable)DataSource;
            }
            else if (DataSource.GetType() == typeof(BindingSource))
            {
                BindingSource objBindingSource = (BindingSource)DataSource;
                if (objBindingSource.DataSource != null)
                {
                    if (objBindingSource.DataSource.GetType() == typeof(DataTable))
                    {
                        objDataSource = (DataTable)objBindingSource.DataSource;
                    }
                }
            }
            return objDataSource;
        }
    }
}
