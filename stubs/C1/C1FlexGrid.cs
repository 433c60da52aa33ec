// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid.C1FlexGrid), which no registry serves: a
// small grid control over a WinForms DataGridView with the members the project calls. Row 0 is the
// fixed header row, so grid row r of a bound grid is list row r - Rows.Fixed; the first Cols.Fixed
// columns are unbound, the others one per DataColumn. Cell reads and writes go to the bound DataRow.
// Cosmetic settings (StyleInfo, FocusRect, KeyAction*, VisualStyle, ...) are kept and not acted on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : Control, ISupportInitialize
    {
        #region private members
        private readonly DataGridView m_dgvGrid;
        private readonly RowCollection m_objRows;
        private readonly ColumnCollection m_objCols;
        private readonly CellStyleCollection m_objStyles;
        private object m_objDataSource;
        private BindingSource m_bsSource;
        private DataView m_dvData;
        private IBindingList m_lstHooked;
        private int m_iRow = -1;
        private int m_iCol = -1;
        private int m_iAnchorRow = -1;
        // above 0 while the grid itself refills or moves the cursor: no events then
        private int m_iUpdating;
        private bool m_bEditChanged;
        private Column m_objSortCol;
        private bool m_bSortDesc;
        private string m_sColumnInfo = "";
        private string m_sStyleInfo = "";
        private bool m_bAllowEditing = true;
        private bool m_bAutoResize;
        private SelectionModeEnum m_enmSelectionMode = SelectionModeEnum.Default;
        private AllowSortingEnum m_enmAllowSorting = AllowSortingEnum.SingleColumn;
        private AllowResizingEnum m_enmAllowResizing = AllowResizingEnum.Columns;
        private Util.BaseControls.BorderStyleEnum m_enmBorderStyle = Util.BaseControls.BorderStyleEnum.FixedSingle;
        #endregion

        #region events
        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler AfterEdit;
        public event SortColEventHandler AfterSort;
        public event ListChangedEventHandler AfterDataRefresh;
        public event EventHandler SelChange;
        #endregion

        #region constructor
        public C1FlexGrid()
        {
            m_objRows = new RowCollection(this);
            m_objCols = new ColumnCollection(this);
            m_objStyles = new CellStyleCollection(this);

            m_dgvGrid = new DataGridView();
            m_dgvGrid.Dock = DockStyle.Fill;
            m_dgvGrid.AllowUserToAddRows = false;
            m_dgvGrid.AllowUserToDeleteRows = false;
            m_dgvGrid.AllowUserToOrderColumns = false;
            m_dgvGrid.AllowUserToResizeRows = false;
            m_dgvGrid.AutoGenerateColumns = false;
            m_dgvGrid.RowHeadersVisible = false;
            m_dgvGrid.MultiSelect = false;
            m_dgvGrid.EnableHeadersVisualStyles = false;
            m_dgvGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            m_dgvGrid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

            m_dgvGrid.CellFormatting += Grid_CellFormatting;
            m_dgvGrid.CurrentCellChanged += Grid_CurrentCellChanged;
            m_dgvGrid.CellMouseDown += Grid_CellMouseDown;
            m_dgvGrid.CellMouseClick += Grid_CellMouseClick;
            m_dgvGrid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            m_dgvGrid.CellBeginEdit += Grid_CellBeginEdit;
            m_dgvGrid.CellValueChanged += Grid_CellValueChanged;
            m_dgvGrid.CellEndEdit += Grid_CellEndEdit;
            m_dgvGrid.ColumnWidthChanged += Grid_ColumnWidthChanged;
            m_dgvGrid.DataError += Grid_DataError;
            m_dgvGrid.KeyDown += Grid_KeyDown;
            m_dgvGrid.KeyUp += Grid_KeyUp;
            Controls.Add(m_dgvGrid);

            m_objRows.SetCount(m_objRows.Fixed);
            m_objCols.SetCount(m_objCols.Fixed);
            ApplyStyles();
            RefreshGrid();
        }
        #endregion

        #region public properties
        public RowCollection Rows { get { return m_objRows; } }
        public ColumnCollection Cols { get { return m_objCols; } }
        public CellStyleCollection Styles { get { return m_objStyles; } }

        /// <summary>
        /// A DataTable, a BindingSource over one, or null (unbound). The getter gives back what was set.
        /// </summary>
        public object DataSource
        {
            get { return m_objDataSource; }
            // Rows appear only for a DataTable, a DataView, or a BindingSource whose list is a
            // DataView. Any other source, such as a List of objects, leaves this stub with no data
            // columns or rows, while C1FlexGrid shows a row for each item of a bound list.
            set
            {
                Unhook();
                m_objDataSource = value;
                m_bsSource = value as BindingSource;
                Hook();
                Rebind();
            }
        }

        /// <summary>
        /// Grid row of the cursor, or -1.
        /// </summary>
        public int Row { get { return m_iRow; } }

        /// <summary>
        /// Grid column of the cursor, or -1.
        /// </summary>
        public int Col { get { return m_iCol; } }

        /// <summary>
        /// Other end row of the selection; selections here are single-cell ranges, so the cursor row.
        /// </summary>
        public int RowSel { get { return m_iRow; } }

        /// <summary>
        /// Designer layout: its first two comma fields give Cols.Count and Cols.Fixed, and
        /// "Columns:n{Width:w;}" entries the widths.
        /// </summary>
        public string ColumnInfo
        {
            get { return m_sColumnInfo; }
            // Only the column count, the fixed count and the widths are taken from the string
            // here. Names, captions, data types and other column settings in it are ignored,
            // whereas C1FlexGrid restores them from ColumnInfo.
            set
            {
                m_sColumnInfo = value ?? "";
                string[] l_arrFields = m_sColumnInfo.Split(',');
                int l_iCount, l_iFixed;
                if (l_arrFields.Length >= 2 && int.TryParse(l_arrFields[0], out l_iCount) && int.TryParse(l_arrFields[1], out l_iFixed))
                {
                    m_objCols.SetFixedQuiet(l_iFixed);
                    if (IsBound)
                    {
                        Rebind();
                    }
                    else
                    {
                        m_objCols.SetCount(Math.Max(l_iCount, l_iFixed));
                    }
                }
                int l_iPos = m_sColumnInfo.IndexOf("Columns:", StringComparison.Ordinal);
                if (l_iPos >= 0)
                {
                    foreach (Match l_objMatch in Regex.Matches(m_sColumnInfo.Substring(l_iPos + 8), @"(\d+)\{([^}]*)\}"))
                    {
                        int l_iCol = int.Parse(l_objMatch.Groups[1].Value);
                        Match l_objWidth = Regex.Match(l_objMatch.Groups[2].Value, @"Width:(\d+)");
                        if (l_objWidth.Success && l_iCol < m_objCols.Count)
                        {
                            m_objCols[l_iCol].SetWidthQuiet(int.Parse(l_objWidth.Groups[1].Value));
                        }
                    }
                }
                RefreshGrid();
            }
        }

        public bool AllowEditing
        {
            get { return m_bAllowEditing; }
            set { m_bAllowEditing = value; RefreshColumns(); }
        }

        public AllowSortingEnum AllowSorting
        {
            get { return m_enmAllowSorting; }
            set { m_enmAllowSorting = value; }
        }

        public AllowResizingEnum AllowResizing
        {
            get { return m_enmAllowResizing; }
            set
            {
                m_enmAllowResizing = value;
                // Any value but None turns on column resizing, and only Both turns on row
                // resizing. So AllowResizingEnum.Rows lets users resize columns and not rows in
                // this stub, unlike C1FlexGrid, where Rows allows resizing rows only.
                m_dgvGrid.AllowUserToResizeColumns = value != AllowResizingEnum.None;
                m_dgvGrid.AllowUserToResizeRows = value == AllowResizingEnum.Both;
            }
        }

        public SelectionModeEnum SelectionMode
        {
            get { return m_enmSelectionMode; }
            set
            {
                m_enmSelectionMode = value;
                m_iUpdating++;
                try
                {
                    // Only Row, RowRange and ListBox select whole rows here. Every other mode,
                    // including the cell-range and column modes, selects a single cell in this
                    // stub, unlike C1FlexGrid.
                    m_dgvGrid.SelectionMode = IsRowSelection ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
                }
                finally
                {
                    m_iUpdating--;
                }
                ApplyCursor();
                RepaintGrid();
            }
        }

        public Util.BaseControls.BorderStyleEnum BorderStyle
        {
            get { return m_enmBorderStyle; }
            set
            {
                m_enmBorderStyle = value;
                m_dgvGrid.BorderStyle = value == Util.BaseControls.BorderStyleEnum.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public ScrollBars ScrollBars
        {
            get { return m_dgvGrid.ScrollBars; }
            set { m_dgvGrid.ScrollBars = value; }
        }

        /// <summary>
        /// When set, data columns are sized to their contents each time data is bound.
        /// </summary>
        public bool AutoResize
        {
            get { return m_bAutoResize; }
            set { m_bAutoResize = value; }
        }

        // Designer settings kept as set and not acted on.
        public bool AllowAddNew { get; set; }
        /// <summary>
        /// Unlike C1FlexGrid, where AllowDelete lets the Delete key remove the selected row of a
        /// bound grid, this stub never removes a row on that key.
        /// </summary>
        public bool AllowDelete { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; }
        public AutoSearchEnum AutoSearch { get; set; }
        public FocusRectEnum FocusRect { get; set; }
        public HighLightEnum HighLight { get; set; }
        /// <summary>
        /// The Enter key keeps the DataGridView's own handling here whatever this is set to. In
        /// C1FlexGrid, KeyActionEnter decides where the cursor moves on Enter.
        /// </summary>
        public KeyActionEnum KeyActionEnter { get; set; }
        public KeyActionEnum KeyActionTab { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public string StyleInfo
        {
            get { return m_sStyleInfo; }
            // The text is only stored and no style is read from it here. In C1FlexGrid, setting
            // StyleInfo redefines the grid's styles.
            set { m_sStyleInfo = value ?? ""; }
        }

        /// <summary>
        /// Cell at a grid row and a column name; it reads and writes the bound DataRow.
        /// </summary>
        public object this[int row, string colName]
        {
            get { return GetData(row, m_objCols.IndexOf(colName, true)); }
            set { SetData(row, m_objCols.IndexOf(colName, true), value); }
        }
        #endregion

        #region public methods
        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(this, row, col, row, col);
        }

        /// <summary>
        /// Sizes a column to its caption and the text of its cells.
        /// </summary>
        public void AutoSizeCol(int col)
        {
            Column l_objCol = m_objCols[col];
            Font l_fntCells = m_objStyles.Normal.Font ?? Font;
            int l_iWidth = TextRenderer.MeasureText(l_objCol.Caption, m_objStyles.Fixed.Font ?? Font).Width;
            for (int r = m_objRows.Fixed; r < m_objRows.Count; r++)
            {
                string l_sText = Convert.ToString(GetData(r, col));
                l_iWidth = Math.Max(l_iWidth, TextRenderer.MeasureText(l_sText, l_fntCells).Width);
            }
            l_objCol.Width = l_iWidth + 8;
        }

        /// <summary>
        /// First row from rowStart on (then, with wrap, from the top) whose cell in col equals
        /// (fullMatch) or begins with strFind; -1 when none.
        /// </summary>
        public int FindRow(string strFind, int rowStart, int col, bool caseSensitive, bool fullMatch, bool wrap)
        {
            StringComparison l_enmCompare = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string l_sFind = strFind ?? "";
            int l_iStart = Math.Max(rowStart, m_objRows.Fixed);
            int l_iEnd = m_objRows.Count;
            for (int l_iPass = 0; l_iPass < 2; l_iPass++)
            {
                for (int r = l_iStart; r < l_iEnd; r++)
                {
                    string l_sCell = Convert.ToString(GetData(r, col));
                    if (fullMatch ? string.Equals(l_sCell, l_sFind, l_enmCompare) : l_sCell.StartsWith(l_sFind, l_enmCompare))
                    {
                        return r;
                    }
                }
                if (!wrap)
                {
                    break;
                }
                l_iEnd = l_iStart;
                l_iStart = m_objRows.Fixed;
            }
            return -1;
        }

        /// <summary>
        /// Commits a cell being edited.
        /// </summary>
        public void FinishEditing()
        {
            if (m_dgvGrid.IsCurrentCellInEditMode)
            {
                m_dgvGrid.EndEdit();
            }
        }

        /// <summary>
        /// Writes the visible cells to an Excel (.xls) file; IncludeFixedCells adds the header row
        /// and the fixed columns.
        /// </summary>
        public void SaveExcel(string fileName, FileFlags flags)
        {
            bool l_bolFixed = (flags & FileFlags.IncludeFixedCells) != 0;
            HSSFWorkbook l_objBook = new HSSFWorkbook();
            ISheet l_objSheet = l_objBook.CreateSheet(string.IsNullOrEmpty(Name) ? "Sheet1" : Name);
            int l_iOutRow = 0;
            for (int r = l_bolFixed ? 0 : m_objRows.Fixed; r < m_objRows.Count; r++)
            {
                IRow l_objRow = l_objSheet.CreateRow(l_iOutRow++);
                int l_iOutCol = 0;
                for (int c = l_bolFixed ? 0 : m_objCols.Fixed; c < m_objCols.Count; c++)
                {
                    // Hidden columns are always skipped here, and every flag but IncludeFixedCells
                    // is ignored. In C1FlexGrid, hidden cells are left out only when
                    // FileFlags.VisibleOnly is given.
                    if (!m_objCols[c].Visible)
                    {
                        continue;
                    }
                    ICell l_objCell = l_objRow.CreateCell(l_iOutCol++);
                    object l_objValue = GetData(r, c);
                    if (l_objValue == null || l_objValue is DBNull)
                    {
                        continue;
                    }
                    if (l_objValue is bool)
                    {
                        l_objCell.SetCellValue((bool)l_objValue);
                    }
                    else if (IsNumber(l_objValue))
                    {
                        l_objCell.SetCellValue(Convert.ToDouble(l_objValue));
                    }
                    else
                    {
                        l_objCell.SetCellValue(l_objValue.ToString());
                    }
                }
            }
            using (FileStream l_objStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                l_objBook.Write(l_objStream);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
        #endregion

        #region cell data
        internal bool IsBound { get { return m_objDataSource != null; } }

        private bool IsRowSelection
        {
            get
            {
                return m_enmSelectionMode == SelectionModeEnum.Row || m_enmSelectionMode == SelectionModeEnum.RowRange
                    || m_enmSelectionMode == SelectionModeEnum.ListBox;
            }
        }

        private bool IsListBox
        {
            // RowRange is handled as ListBox in this stub, so Ctrl+click can pick rows that are
            // not next to each other. In C1FlexGrid, RowRange keeps one contiguous block of rows.
            get { return m_enmSelectionMode == SelectionModeEnum.ListBox || m_enmSelectionMode == SelectionModeEnum.RowRange; }
        }

        private DataRow BoundRow(int p_viRow, Column p_vobjCol)
        {
            int l_iListRow = p_viRow - m_objRows.Fixed;
            if (!p_vobjCol.m_bBound || m_dvData == null || l_iListRow < 0 || l_iListRow >= m_dvData.Count)
            {
                return null;
            }
            return m_dvData[l_iListRow].Row;
        }

        /// <summary>
        /// A cell's value: the caption in the fixed row, the DataRow's value in a bound column
        /// (hidden or not), else what was stored in the cell (null when nothing).
        /// </summary>
        internal object GetData(int p_viRow, int p_viCol)
        {
            Column l_objCol = m_objCols[p_viCol];
            Row l_objRow = m_objRows[p_viRow];
            if (p_viRow < m_objRows.Fixed)
            {
                return l_objCol.Caption;
            }
            DataRow l_drData = BoundRow(p_viRow, l_objCol);
            if (l_drData != null)
            {
                return l_drData[l_objCol.Name];
            }
            object l_objValue;
            return l_objRow.m_dicValues.TryGetValue(l_objCol, out l_objValue) ? l_objValue : null;
        }

        internal void SetData(int p_viRow, int p_viCol, object p_vobjValue)
        {
            Column l_objCol = m_objCols[p_viCol];
            Row l_objRow = m_objRows[p_viRow];
            if (p_viRow < m_objRows.Fixed)
            {
                l_objCol.Caption = Convert.ToString(p_vobjValue);
                return;
            }
            DataRow l_drData = BoundRow(p_viRow, l_objCol);
            if (l_drData != null)
            {
                l_drData[l_objCol.Name] = p_vobjValue ?? DBNull.Value;
            }
            else
            {
                l_objRow.m_dicValues[l_objCol] = p_vobjValue;
            }
            RefreshRow(p_viRow);
        }

        internal void RemoveListRows(int p_viListIndex, int p_viCount)
        {
            IList l_lstData = m_bsSource != null ? (IList)m_bsSource : m_dvData;
            if (l_lstData == null)
            {
                return;
            }
            for (int i = p_viCount - 1; i >= 0; i--)
            {
                l_lstData.RemoveAt(p_viListIndex + i);
            }
        }

        private bool CanEdit(int p_viRow, int p_viCol)
        {
            return p_viRow >= m_objRows.Fixed && p_viCol >= m_objCols.Fixed && p_viCol < m_objCols.Count
                && m_bAllowEditing && m_objCols[p_viCol].AllowEditing && Enabled;
        }

        private static bool IsCheckColumn(Column p_vobjCol)
        {
            return p_vobjCol.m_typData == typeof(bool);
        }

        private static bool IsNumber(object p_vobjValue)
        {
            switch (Convert.GetTypeCode(p_vobjValue))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region binding
        private DataView CurrentView()
        {
            if (m_bsSource != null)
            {
                return m_bsSource.List as DataView;
            }
            DataTable l_dtData = m_objDataSource as DataTable;
            if (l_dtData != null)
            {
                return l_dtData.DefaultView;
            }
            return m_objDataSource as DataView;
        }

        private void Hook()
        {
            if (m_bsSource != null)
            {
                m_lstHooked = m_bsSource;
                m_bsSource.PositionChanged += Source_PositionChanged;
            }
            else
            {
                m_lstHooked = CurrentView();
            }
            if (m_lstHooked != null)
            {
                m_lstHooked.ListChanged += List_ListChanged;
            }
        }

        private void Unhook()
        {
            if (m_lstHooked != null)
            {
                m_lstHooked.ListChanged -= List_ListChanged;
            }
            if (m_bsSource != null)
            {
                m_bsSource.PositionChanged -= Source_PositionChanged;
            }
            m_lstHooked = null;
        }

        /// <summary>
        /// Builds columns and rows anew from the data source: the fixed columns, then one per
        /// DataColumn; the fixed row, then one per list row.
        /// </summary>
        internal void Rebind()
        {
            FinishEditing();
            m_dvData = CurrentView();
            m_objCols.m_lstCols.RemoveAll(c => c.m_bBound);
            m_objCols.SetCount(m_objCols.Fixed);
            MergeColumns();
            m_objRows.m_lstRows.Clear();
            m_objRows.SetCount(m_objRows.Fixed + (m_dvData == null ? 0 : m_dvData.Count));
            m_objSortCol = null;
            m_iAnchorRow = -1;
            m_iRow = -1;
            if (m_objRows.Count > m_objRows.Fixed)
            {
                int l_iPos = m_bsSource == null ? 0 : Math.Max(0, m_bsSource.Position);
                m_iRow = Math.Min(m_objRows.Fixed + l_iPos, m_objRows.Count - 1);
            }
            m_iCol = FirstVisibleCol(m_objCols.Fixed);
            RefreshGrid();
            if (m_bAutoResize && IsBound)
            {
                for (int c = m_objCols.Fixed; c < m_objCols.Count; c++)
                {
                    AutoSizeCol(c);
                }
            }
            if (IsBound && AfterDataRefresh != null)
            {
                AfterDataRefresh(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Keeps the bound columns whose DataColumn is still there (with their settings), drops the
        /// others and appends a column for each new DataColumn.
        /// </summary>
        private void MergeColumns()
        {
            DataTable l_dtData = m_dvData == null ? null : m_dvData.Table;
            m_objCols.m_lstCols.RemoveAll(c => c.m_bBound && (l_dtData == null || !l_dtData.Columns.Contains(c.Name)));
            if (l_dtData == null)
            {
                return;
            }
            foreach (DataColumn l_dcData in l_dtData.Columns)
            {
                Column l_objCol = m_objCols.m_lstCols.Find(c => c.m_bBound && string.Equals(c.Name, l_dcData.ColumnName, StringComparison.OrdinalIgnoreCase));
                if (l_objCol == null)
                {
                    l_objCol = new Column(this);
                    l_objCol.m_bBound = true;
                    l_objCol.Name = l_dcData.ColumnName;
                    l_objCol.Caption = l_dcData.Caption;
                    m_objCols.m_lstCols.Add(l_objCol);
                }
                l_objCol.m_typData = l_dcData.DataType;
            }
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            int l_iFixed = m_objRows.Fixed;
            List<Row> l_lstRows = m_objRows.m_lstRows;
            m_dvData = CurrentView();
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    if (e.NewIndex >= 0 && e.NewIndex + l_iFixed < l_lstRows.Count)
                    {
                        RefreshRow(e.NewIndex + l_iFixed);
                    }
                    break;
                case ListChangedType.ItemAdded:
                    l_lstRows.Insert(Math.Min(e.NewIndex + l_iFixed, l_lstRows.Count), new Row(this, 0));
                    break;
                case ListChangedType.ItemDeleted:
                    if (e.NewIndex + l_iFixed < l_lstRows.Count)
                    {
                        l_lstRows.RemoveAt(e.NewIndex + l_iFixed);
                    }
                    break;
                case ListChangedType.ItemMoved:
                    if (e.OldIndex + l_iFixed < l_lstRows.Count && e.NewIndex + l_iFixed < l_lstRows.Count)
                    {
                        Row l_objMoved = l_lstRows[e.OldIndex + l_iFixed];
                        l_lstRows.RemoveAt(e.OldIndex + l_iFixed);
                        l_lstRows.Insert(e.NewIndex + l_iFixed, l_objMoved);
                    }
                    break;
                case ListChangedType.Reset:
                    // sorted, filtered or a new list: fresh rows (styles and selection go)
                    MergeColumns();
                    l_lstRows.Clear();
                    m_iAnchorRow = -1;
                    break;
                default:
                    MergeColumns();
                    break;
            }
            if (e.ListChangedType != ListChangedType.ItemChanged)
            {
                m_objRows.SetCount(l_iFixed + (m_dvData == null ? 0 : m_dvData.Count));
                m_objRows.Renumber();
                if (m_bsSource != null && m_bsSource.Position >= 0 && m_bsSource.Position < m_objRows.Count - l_iFixed)
                {
                    m_iRow = m_bsSource.Position + l_iFixed;
                }
                else if (m_iRow >= m_objRows.Count || (m_iRow < l_iFixed && m_objRows.Count > l_iFixed))
                {
                    m_iRow = m_objRows.Count > l_iFixed ? Math.Min(Math.Max(m_iRow, l_iFixed), m_objRows.Count - 1) : -1;
                }
                if (m_iCol < 0 || m_iCol >= m_objCols.Count)
                {
                    m_iCol = FirstVisibleCol(m_objCols.Fixed);
                }
                RefreshGrid();
            }
            if (AfterDataRefresh != null)
            {
                AfterDataRefresh(this, e);
            }
        }

        private void Source_PositionChanged(object sender, EventArgs e)
        {
            if (m_iUpdating > 0)
            {
                return;
            }
            int l_iRow = m_bsSource.Position < 0 || m_bsSource.Position >= m_objRows.Count - m_objRows.Fixed
                ? -1 : m_bsSource.Position + m_objRows.Fixed;
            if (l_iRow == m_iRow)
            {
                return;
            }
            m_iRow = l_iRow;
            if (m_iCol < 0)
            {
                m_iCol = FirstVisibleCol(m_objCols.Fixed);
            }
            ApplyCursor();
            RepaintGrid();
            RaiseSelChange();
        }
        #endregion

        #region display
        internal void RepaintGrid()
        {
            if (m_dgvGrid != null)
            {
                m_dgvGrid.Invalidate();
            }
        }

        internal void RaiseSelChange()
        {
            if (m_iUpdating == 0 && SelChange != null)
            {
                SelChange(this, EventArgs.Empty);
            }
        }

        private int FirstVisibleCol(int p_viFrom)
        {
            for (int c = Math.Max(0, p_viFrom); c < m_objCols.Count; c++)
            {
                if (m_objCols[c].Visible)
                {
                    return c;
                }
            }
            return -1;
        }

        private static object ToDisplay(object p_vobjValue)
        {
            return p_vobjValue is DBNull ? null : p_vobjValue;
        }

        /// <summary>
        /// Rebuilds the shown columns and rows from the model.
        /// </summary>
        internal void RefreshGrid()
        {
            if (m_dgvGrid == null)
            {
                return;
            }
            m_iUpdating++;
            try
            {
                if (m_dgvGrid.IsCurrentCellInEditMode)
                {
                    m_dgvGrid.CancelEdit();
                }
                m_dgvGrid.Rows.Clear();
                m_dgvGrid.Columns.Clear();
                for (int c = 0; c < m_objCols.Count; c++)
                {
                    DataGridViewColumn l_dgcCol = IsCheckColumn(m_objCols[c])
                        ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                        : new DataGridViewTextBoxColumn();
                    l_dgcCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                    m_dgvGrid.Columns.Add(l_dgcCol);
                    ApplyColumn(c);
                }
                if (m_objCols.Count > 0)
                {
                    m_dgvGrid.RowTemplate.Height = RowHeight();
                    for (int r = m_objRows.Fixed; r < m_objRows.Count; r++)
                    {
                        object[] l_arrValues = new object[m_objCols.Count];
                        for (int c = 0; c < m_objCols.Count; c++)
                        {
                            l_arrValues[c] = ToDisplay(GetData(r, c));
                        }
                        m_dgvGrid.Rows.Add(l_arrValues);
                    }
                }
            }
            finally
            {
                m_iUpdating--;
            }
            ApplyCursor();
            RepaintGrid();
        }

        internal void RefreshRow(int p_viRow)
        {
            if (m_dgvGrid == null)
            {
                return;
            }
            if (p_viRow < m_objRows.Fixed)
            {
                RefreshColumns();
                return;
            }
            int l_iGridRow = p_viRow - m_objRows.Fixed;
            if (l_iGridRow >= m_dgvGrid.RowCount || m_dgvGrid.ColumnCount != m_objCols.Count)
            {
                return;
            }
            m_iUpdating++;
            try
            {
                DataGridViewRow l_dgrRow = m_dgvGrid.Rows[l_iGridRow];
                for (int c = 0; c < m_objCols.Count; c++)
                {
                    if (m_dgvGrid.IsCurrentCellInEditMode && m_dgvGrid.CurrentCell == l_dgrRow.Cells[c])
                    {
                        continue;
                    }
                    l_dgrRow.Cells[c].Value = ToDisplay(GetData(p_viRow, c));
                }
            }
            finally
            {
                m_iUpdating--;
            }
        }

        internal void RefreshColumn(Column p_vobjCol)
        {
            if (m_dgvGrid == null)
            {
                return;
            }
            int l_iCol = p_vobjCol.Index;
            if (l_iCol < 0 || l_iCol >= m_dgvGrid.ColumnCount || m_dgvGrid.ColumnCount != m_objCols.Count)
            {
                return;
            }
            m_iUpdating++;
            try
            {
                ApplyColumn(l_iCol);
            }
            finally
            {
                m_iUpdating--;
            }
            ApplyCursor();
        }

        private void RefreshColumns()
        {
            for (int c = 0; c < m_objCols.Count; c++)
            {
                RefreshColumn(m_objCols[c]);
            }
        }

        private void ApplyColumn(int p_viCol)
        {
            Column l_objCol = m_objCols[p_viCol];
            DataGridViewColumn l_dgcCol = m_dgvGrid.Columns[p_viCol];
            bool l_bolFixed = p_viCol < m_objCols.Fixed;
            l_dgcCol.Name = l_objCol.Name;
            l_dgcCol.HeaderText = l_objCol.Caption;
            l_dgcCol.Width = l_objCol.Width > 0 ? Math.Max(2, l_objCol.Width) : 100;
            // check boxes are toggled by the grid itself (Grid_CellMouseClick, Grid_KeyDown)
            l_dgcCol.ReadOnly = l_bolFixed || IsCheckColumn(l_objCol) || !(m_bAllowEditing && l_objCol.AllowEditing);
            if (l_bolFixed)
            {
                l_dgcCol.Frozen = true;
            }
            l_dgcCol.Visible = l_objCol.Visible;
        }

        /// <summary>
        /// Puts the shown current cell on the grid's cursor.
        /// </summary>
        private void ApplyCursor()
        {
            if (m_dgvGrid == null)
            {
                return;
            }
            m_iUpdating++;
            try
            {
                int l_iGridRow = m_iRow - m_objRows.Fixed;
                int l_iCol = m_iCol >= 0 && m_iCol < m_objCols.Count && m_objCols[m_iCol].Visible ? m_iCol : FirstVisibleCol(0);
                if (l_iGridRow < 0 || l_iGridRow >= m_dgvGrid.RowCount || l_iCol < 0 || l_iCol >= m_dgvGrid.ColumnCount)
                {
                    return;
                }
                DataGridViewCell l_dgcCell = m_dgvGrid.Rows[l_iGridRow].Cells[l_iCol];
                if (m_dgvGrid.CurrentCell != l_dgcCell)
                {
                    m_dgvGrid.CurrentCell = l_dgcCell;
                }
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                m_iUpdating--;
            }
        }

        internal void ApplyRowSizes()
        {
            if (m_dgvGrid == null)
            {
                return;
            }
            int l_iHeight = RowHeight();
            m_dgvGrid.RowTemplate.Height = l_iHeight;
            foreach (DataGridViewRow l_dgrRow in m_dgvGrid.Rows)
            {
                l_dgrRow.Height = l_iHeight;
            }
        }

        /// <summary>
        /// Rows.DefaultSize / MinSize, but at least the font's height + 5: Mono's grid draws no text
        /// in a lower row.
        /// </summary>
        private int RowHeight()
        {
            Font l_fntCells = m_objStyles.Normal.Font ?? Font;
            return Math.Max(l_fntCells.Height + 5, Math.Max(m_objRows.DefaultSize, m_objRows.MinSize));
        }

        /// <summary>
        /// Puts the Normal, Fixed and EmptyArea styles on the shown grid.
        /// </summary>
        internal void ApplyStyles()
        {
            if (m_dgvGrid == null || m_objStyles == null)
            {
                return;
            }
            CellStyle l_objNormal = m_objStyles.Normal;
            CellStyle l_objFixed = m_objStyles.Fixed;
            Color l_clrBack = l_objNormal.BackColor.IsEmpty ? BackColor : l_objNormal.BackColor;
            Color l_clrFore = l_objNormal.ForeColor.IsEmpty ? ForeColor : l_objNormal.ForeColor;
            m_dgvGrid.DefaultCellStyle.BackColor = l_clrBack;
            m_dgvGrid.DefaultCellStyle.ForeColor = l_clrFore;
            m_dgvGrid.DefaultCellStyle.Font = l_objNormal.Font ?? Font;
            m_dgvGrid.BackgroundColor = m_objStyles.EmptyArea.BackColor.IsEmpty ? l_clrBack : m_objStyles.EmptyArea.BackColor;
            Color l_clrFixedBack = l_objFixed.BackColor.IsEmpty ? SystemColors.Control : l_objFixed.BackColor;
            m_dgvGrid.ColumnHeadersDefaultCellStyle.BackColor = l_clrFixedBack;
            m_dgvGrid.ColumnHeadersDefaultCellStyle.SelectionBackColor = l_clrFixedBack;
            m_dgvGrid.ColumnHeadersDefaultCellStyle.ForeColor = l_objFixed.ForeColor.IsEmpty ? SystemColors.ControlText : l_objFixed.ForeColor;
            m_dgvGrid.ColumnHeadersDefaultCellStyle.Font = l_objFixed.Font ?? Font;
            m_dgvGrid.GridColor = l_objNormal.Border.Color.IsEmpty ? SystemColors.ControlDark : l_objNormal.Border.Color;
            m_dgvGrid.CellBorderStyle = l_objNormal.Border.Style == BorderStyleEnum.None
                ? DataGridViewCellBorderStyle.None : DataGridViewCellBorderStyle.Single;
            ApplyRowSizes();
            m_dgvGrid.Invalidate();
        }

        private bool IsHighlighted(int p_viRow, int p_viCol)
        {
            if (p_viCol < m_objCols.Fixed)
            {
                return false;
            }
            if (IsListBox)
            {
                return m_objRows[p_viRow].Selected;
            }
            if (m_enmSelectionMode == SelectionModeEnum.Row)
            {
                return p_viRow == m_iRow;
            }
            return p_viRow == m_iRow && p_viCol == m_iCol;
        }
        #endregion

        #region grid event handlers
        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int l_iRow = e.RowIndex + m_objRows.Fixed;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || l_iRow >= m_objRows.Count || e.ColumnIndex >= m_objCols.Count)
            {
                return;
            }
            DataGridViewCellStyle l_objStyle = e.CellStyle;
            CellStyle l_objRowStyle = e.ColumnIndex < m_objCols.Fixed ? m_objStyles.Fixed : m_objRows[l_iRow].Style;
            if (e.ColumnIndex < m_objCols.Fixed && l_objRowStyle.BackColor.IsEmpty)
            {
                l_objStyle.BackColor = SystemColors.Control;
            }
            if (l_objRowStyle != null)
            {
                if (!l_objRowStyle.BackColor.IsEmpty)
                {
                    l_objStyle.BackColor = l_objRowStyle.BackColor;
                }
                if (!l_objRowStyle.ForeColor.IsEmpty)
                {
                    l_objStyle.ForeColor = l_objRowStyle.ForeColor;
                }
                if (l_objRowStyle.Font != null)
                {
                    l_objStyle.Font = l_objRowStyle.Font;
                }
            }
            if (IsHighlighted(l_iRow, e.ColumnIndex))
            {
                CellStyle l_objHighlight = m_objStyles.Highlight;
                l_objStyle.BackColor = l_objHighlight.BackColor.IsEmpty ? SystemColors.Highlight : l_objHighlight.BackColor;
                l_objStyle.ForeColor = l_objHighlight.ForeColor.IsEmpty ? SystemColors.HighlightText : l_objHighlight.ForeColor;
            }
            l_objStyle.SelectionBackColor = l_objStyle.BackColor;
            l_objStyle.SelectionForeColor = l_objStyle.ForeColor;
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (m_iUpdating > 0 || m_dgvGrid.CurrentCell == null)
            {
                return;
            }
            int l_iRow = m_dgvGrid.CurrentCell.RowIndex + m_objRows.Fixed;
            int l_iCol = m_dgvGrid.CurrentCell.ColumnIndex;
            if (l_iRow == m_iRow && l_iCol == m_iCol)
            {
                return;
            }
            bool l_bolRowChanged = l_iRow != m_iRow;
            // an unbound grid's cursor placed as its view is created: no selection change (the control starts there)
            bool l_bolPlaced = m_iRow < 0 && !IsBound;
            m_iRow = l_iRow;
            m_iCol = l_iCol;
            if (l_bolRowChanged && m_bsSource != null && m_bsSource.Position != l_iRow - m_objRows.Fixed)
            {
                m_iUpdating++;
                try
                {
                    m_bsSource.Position = l_iRow - m_objRows.Fixed;
                }
                finally
                {
                    m_iUpdating--;
                }
            }
            // a keyboard move in ListBox mode selects the new row alone (mouse clicks: Grid_CellMouseDown)
            if (l_bolRowChanged && IsListBox && m_dgvGrid.Focused && Control.MouseButtons == MouseButtons.None)
            {
                SelectOnly(l_iRow);
            }
            RepaintGrid();
            if (!l_bolPlaced)
            {
                RaiseSelChange();
            }
        }

        private void SelectOnly(int p_viRow)
        {
            for (int r = m_objRows.Fixed; r < m_objRows.Count; r++)
            {
                m_objRows[r].SetSelectedQuiet(r == p_viRow);
            }
            m_iAnchorRow = p_viRow;
        }

        /// <summary>
        /// ListBox selection by mouse: a click selects the row alone, Ctrl+click toggles it and
        /// Shift+click selects the rows from the last clicked one.
        /// </summary>
        private void Grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0 || !IsListBox)
            {
                return;
            }
            int l_iRow = e.RowIndex + m_objRows.Fixed;
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                m_objRows[l_iRow].SetSelectedQuiet(!m_objRows[l_iRow].Selected);
                m_iAnchorRow = l_iRow;
            }
            else if ((Control.ModifierKeys & Keys.Shift) != 0 && m_iAnchorRow >= m_objRows.Fixed && m_iAnchorRow < m_objRows.Count)
            {
                int l_iFrom = Math.Min(m_iAnchorRow, l_iRow);
                int l_iTo = Math.Max(m_iAnchorRow, l_iRow);
                for (int r = m_objRows.Fixed; r < m_objRows.Count; r++)
                {
                    m_objRows[r].SetSelectedQuiet(r >= l_iFrom && r <= l_iTo);
                }
            }
            else
            {
                SelectOnly(l_iRow);
            }
            RepaintGrid();
            RaiseSelChange();
        }

        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.ColumnIndex < m_objCols.Count
                && IsCheckColumn(m_objCols[e.ColumnIndex]))
            {
                ToggleCheck(e.RowIndex + m_objRows.Fixed, e.ColumnIndex);
            }
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && e.Modifiers == Keys.None && m_iRow >= m_objRows.Fixed && m_iCol >= 0
                && m_iCol < m_objCols.Count && IsCheckColumn(m_objCols[m_iCol]) && !m_dgvGrid.IsCurrentCellInEditMode)
            {
                ToggleCheck(m_iRow, m_iCol);
                e.Handled = true;
            }
            OnKeyDown(e);
        }

        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        /// <summary>
        /// A user's tick on a bool cell: BeforeEdit, the new value into the cell, AfterEdit.
        /// </summary>
        private void ToggleCheck(int p_viRow, int p_viCol)
        {
            if (!CanEdit(p_viRow, p_viCol))
            {
                return;
            }
            if (BeforeEdit != null)
            {
                // The event arguments are built and then dropped without being read, so a
                // BeforeEdit handler cannot stop the tick in this stub. In C1FlexGrid, setting
                // Cancel in BeforeEdit stops the edit.
                BeforeEdit(this, new RowColEventArgs(p_viRow, p_viCol));
            }
            object l_objValue = GetData(p_viRow, p_viCol);
            SetData(p_viRow, p_viCol, !(l_objValue is bool && (bool)l_objValue));
            if (AfterEdit != null)
            {
                AfterEdit(this, new RowColEventArgs(p_viRow, p_viCol));
            }
        }

        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            int l_iRow = e.RowIndex + m_objRows.Fixed;
            if (!CanEdit(l_iRow, e.ColumnIndex) || IsCheckColumn(m_objCols[e.ColumnIndex]))
            {
                e.Cancel = true;
                return;
            }
            m_bEditChanged = false;
            if (BeforeEdit != null)
            {
                // As in ToggleCheck, nothing a handler sets on these arguments can stop the edit
                // here, unlike C1FlexGrid.
                BeforeEdit(this, new RowColEventArgs(l_iRow, e.ColumnIndex));
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_iUpdating == 0)
            {
                m_bEditChanged = true;
            }
        }

        /// <summary>
        /// A typed value goes to the cell (a blank one to a non-text column as DBNull); a value the
        /// column cannot take is dropped and the cell shows the old one again.
        /// </summary>
        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int l_iRow = e.RowIndex + m_objRows.Fixed;
            if (!m_bEditChanged || l_iRow >= m_objRows.Count || e.ColumnIndex >= m_objCols.Count)
            {
                return;
            }
            m_bEditChanged = false;
            Column l_objCol = m_objCols[e.ColumnIndex];
            object l_objValue = m_dgvGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (l_objCol.m_bBound && (l_objValue == null || (l_objValue as string) == "") && l_objCol.m_typData != typeof(string))
            {
                l_objValue = DBNull.Value;
            }
            try
            {
                SetData(l_iRow, e.ColumnIndex, l_objValue);
            }
            catch (Exception l_excValue) when (l_excValue is ArgumentException || l_excValue is FormatException
                || l_excValue is InvalidCastException || l_excValue is OverflowException)
            {
                RefreshRow(l_iRow);
                return;
            }
            if (AfterEdit != null)
            {
                AfterEdit(this, new RowColEventArgs(l_iRow, e.ColumnIndex));
            }
        }

        /// <summary>
        /// Header click on a sortable bound column: sorts the list by it (again: the other way),
        /// then raises AfterSort.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < m_objCols.Fixed || e.ColumnIndex >= m_objCols.Count)
            {
                return;
            }
            Column l_objCol = m_objCols[e.ColumnIndex];
            // Only bound columns sort on a header click in this stub, so an unbound grid never
            // sorts, whereas C1FlexGrid also sorts unbound columns.
            if (m_enmAllowSorting == AllowSortingEnum.None || !l_objCol.AllowSorting || !l_objCol.m_bBound || m_dvData == null)
            {
                return;
            }
            FinishEditing();
            m_bSortDesc = m_objSortCol == l_objCol && !m_bSortDesc;
            string l_sSort = "[" + l_objCol.Name.Replace("]", "\\]") + "]" + (m_bSortDesc ? " DESC" : " ASC");
            m_dvData.Sort = l_sSort;
            m_objSortCol = l_objCol;
            if (AfterSort != null)
            {
                AfterSort(this, new SortColEventArgs(l_objCol.Index));
            }
        }

        private void Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (m_iUpdating == 0 && e.Column.Index < m_objCols.Count)
            {
                m_objCols[e.Column.Index].SetWidthQuiet(e.Column.Width);
            }
        }

        private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }
        #endregion

        #region overridden methods
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_dgvGrid.Focus();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            ApplyStyles();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            ApplyStyles();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ApplyStyles();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unhook();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
