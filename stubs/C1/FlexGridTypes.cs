// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): the row, column, style, range and event
// types that the project's grids call, over the WinForms grid in C1FlexGrid.cs. Only the members the
// project uses; cosmetic settings are kept and not acted on.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    #region enums
    /// <summary>
    /// Each enum here holds only some of the library's values. For instance, the library's
    /// SelectionModeEnum also has Cell, ColumnRange and MultiRange, and its HighLightEnum also has
    /// Never and Always, so code that uses those values will not compile against this stub.
    /// </summary>
    public enum AllowDraggingEnum { None, Columns }
    public enum AllowResizingEnum { None, Columns, Both }
    public enum AllowSortingEnum { None, SingleColumn }
    public enum AutoSearchEnum { None, FromTop }
    public enum BorderStyleEnum { None, Flat }
    public enum FocusRectEnum { None, Solid }
    public enum HighLightEnum { WithFocus }
    public enum KeyActionEnum { None, MoveDown, MoveDownWithoutWrap, MoveAcrossOut }
    public enum SelectionModeEnum { Default, CellRange, Row, RowRange, Column, ListBox }
    public enum VisualStyle { Custom }
    /// <summary>
    /// This FileFlags has only None and IncludeFixedCells, while the library's enum has further
    /// flags such as AsDisplayed.
    /// </summary>
    [Flags]
    public enum FileFlags { None = 0, IncludeFixedCells = 1 }
    #endregion

    #region events
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    /// <summary>
    /// Unlike the library's RowColEventArgs, this one has no Cancel property, so a handler that
    /// sets e.Cancel to veto an edit will not compile here; Row and Col are fixed when the args are
    /// built.
    /// </summary>
    public class RowColEventArgs : EventArgs
    {
        private readonly int m_iRow;
        private readonly int m_iCol;

        public RowColEventArgs(int row, int col)
        {
            m_iRow = row;
            m_iCol = col;
        }

        public int Row { get { return m_iRow; } }
        public int Col { get { return m_iCol; } }
    }

    public delegate void SortColEventHandler(object sender, SortColEventArgs e);

    /// <summary>
    /// Unlike the library's SortColEventArgs, this one carries only the column, with no sort order
    /// and no Handled or Cancel members.
    /// </summary>
    public class SortColEventArgs : EventArgs
    {
        private readonly int m_iCol;

        public SortColEventArgs(int col)
        {
            m_iCol = col;
        }

        public int Col { get { return m_iCol; } }
    }
    #endregion

    #region rows
    /// <summary>
    /// One grid row; row r of a bound grid shows list row r - Rows.Fixed.
    /// </summary>
    public class Row
    {
        private readonly C1FlexGrid m_objGrid;
        private CellStyle m_objStyle;
        private bool m_bSelected;
        internal int m_iIndex;
        // cells of an unbound row (or of the fixed columns), by column
        internal readonly Dictionary<Column, object> m_dicValues = new Dictionary<Column, object>();

        internal Row(C1FlexGrid p_vobjGrid, int p_viIndex)
        {
            m_objGrid = p_vobjGrid;
            m_iIndex = p_viIndex;
        }

        public int Index { get { return m_iIndex; } }

        public object this[int col]
        {
            get { return m_objGrid.GetData(m_iIndex, col); }
            set { m_objGrid.SetData(m_iIndex, col, value); }
        }

        public object this[string colName]
        {
            get { return m_objGrid.GetData(m_iIndex, m_objGrid.Cols.IndexOf(colName, true)); }
            set { m_objGrid.SetData(m_iIndex, m_objGrid.Cols.IndexOf(colName, true), value); }
        }

        public CellStyle Style
        {
            get { return m_objStyle; }
            set
            {
                m_objStyle = value;
                m_objGrid.RepaintGrid();
            }
        }

        /// <summary>
        /// Row selection of ListBox mode; it is kept whatever the selection mode.
        /// </summary>
        public bool Selected
        {
            get { return m_bSelected; }
            set
            {
                if (m_bSelected == value)
                {
                    return;
                }
                m_bSelected = value;
                m_objGrid.RepaintGrid();
                m_objGrid.RaiseSelChange();
            }
        }

        internal void SetSelectedQuiet(bool p_vbolSelected)
        {
            m_bSelected = p_vbolSelected;
        }
    }

    public class RowCollection
    {
        private readonly C1FlexGrid m_objGrid;
        internal readonly List<Row> m_lstRows = new List<Row>();
        private int m_iDefaultSize = 17;
        private int m_iMinSize;

        internal RowCollection(C1FlexGrid p_vobjGrid)
        {
            m_objGrid = p_vobjGrid;
        }

        /// <summary>
        /// One fixed (header) row: the column captions.
        /// </summary>
        public int Fixed { get { return 1; } }

        /// <summary>
        /// Fixed rows plus data rows. Only an unbound grid takes a new count; a bound grid has one
        /// row per list row.
        /// </summary>
        public int Count
        {
            get { return m_lstRows.Count; }
            set
            {
                if (m_objGrid.IsBound)
                {
                    return;
                }
                SetCount(Math.Max(value, Fixed));
                m_objGrid.RefreshGrid();
            }
        }

        public int DefaultSize
        {
            get { return m_iDefaultSize; }
            set { m_iDefaultSize = value; m_objGrid.ApplyRowSizes(); }
        }

        public int MinSize
        {
            get { return m_iMinSize; }
            set { m_iMinSize = value; m_objGrid.ApplyRowSizes(); }
        }

        public Row this[int index] { get { return m_lstRows[index]; } }

        /// <summary>
        /// The selected data rows in row order.
        /// </summary>
        public List<Row> Selected
        {
            get
            {
                List<Row> l_lstSelected = new List<Row>();
                for (int i = Fixed; i < m_lstRows.Count; i++)
                {
                    if (m_lstRows[i].Selected)
                    {
                        l_lstSelected.Add(m_lstRows[i]);
                    }
                }
                return l_lstSelected;
            }
        }

        /// <summary>
        /// Removes count rows from index on; in a bound grid it deletes their list rows.
        /// </summary>
        public void RemoveRange(int index, int count)
        {
            if (index < Fixed || count < 0 || index + count > m_lstRows.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            if (m_objGrid.IsBound)
            {
                m_objGrid.RemoveListRows(index - Fixed, count);
                return;
            }
            m_lstRows.RemoveRange(index, count);
            Renumber();
            m_objGrid.RefreshGrid();
        }

        internal void SetCount(int p_viCount)
        {
            while (m_lstRows.Count > p_viCount)
            {
                m_lstRows.RemoveAt(m_lstRows.Count - 1);
            }
            while (m_lstRows.Count < p_viCount)
            {
                m_lstRows.Add(new Row(m_objGrid, m_lstRows.Count));
            }
        }

        internal void Renumber()
        {
            for (int i = 0; i < m_lstRows.Count; i++)
            {
                m_lstRows[i].m_iIndex = i;
            }
        }
    }
    #endregion

    #region columns
    public class Column
    {
        private readonly C1FlexGrid m_objGrid;
        private string m_sName = "";
        private string m_sCaption = "";
        private bool m_bVisible = true;
        private int m_iWidth = -1;
        private bool m_bAllowEditing = true;
        private bool m_bAllowSorting = true;
        internal bool m_bBound;
        internal Type m_typData = typeof(object);

        internal Column(C1FlexGrid p_vobjGrid)
        {
            m_objGrid = p_vobjGrid;
        }

        /// <summary>
        /// Column name; in a bound grid the DataColumn it shows.
        /// </summary>
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value ?? ""; }
        }

        public string Caption
        {
            get { return m_sCaption; }
            set { m_sCaption = value ?? ""; m_objGrid.RefreshColumn(this); }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; m_objGrid.RefreshColumn(this); }
        }

        /// <summary>
        /// Width in pixels; -1 for the default width.
        /// </summary>
        public int Width
        {
            get { return m_iWidth; }
            set { m_iWidth = value; m_objGrid.RefreshColumn(this); }
        }

        public bool AllowEditing
        {
            get { return m_bAllowEditing; }
            set { m_bAllowEditing = value; m_objGrid.RefreshColumn(this); }
        }

        public bool AllowSorting
        {
            get { return m_bAllowSorting; }
            set { m_bAllowSorting = value; }
        }

        public int Index { get { return m_objGrid.Cols.m_lstCols.IndexOf(this); } }

        /// <summary>
        /// Moves the column to the given position; the columns after it shift by one.
        /// </summary>
        public void Move(int indexNew)
        {
            List<Column> l_lstCols = m_objGrid.Cols.m_lstCols;
            if (indexNew < 0 || indexNew >= l_lstCols.Count)
            {
                throw new ArgumentOutOfRangeException("indexNew");
            }
            l_lstCols.Remove(this);
            l_lstCols.Insert(indexNew, this);
            m_objGrid.RefreshGrid();
        }

        internal void SetWidthQuiet(int p_viWidth)
        {
            m_iWidth = p_viWidth;
        }
    }

    public class ColumnCollection
    {
        private readonly C1FlexGrid m_objGrid;
        internal readonly List<Column> m_lstCols = new List<Column>();
        private int m_iFixed = 1;

        internal ColumnCollection(C1FlexGrid p_vobjGrid)
        {
            m_objGrid = p_vobjGrid;
        }

        /// <summary>
        /// Columns in front of the data columns, never bound.
        /// </summary>
        public int Fixed
        {
            get { return m_iFixed; }
            set
            {
                m_iFixed = Math.Max(0, value);
                if (m_objGrid.IsBound)
                {
                    m_objGrid.Rebind();
                    return;
                }
                if (m_lstCols.Count < m_iFixed)
                {
                    SetCount(m_iFixed);
                }
                m_objGrid.RefreshGrid();
            }
        }

        /// <summary>
        /// Column count; only an unbound grid takes a new count.
        /// </summary>
        public int Count
        {
            get { return m_lstCols.Count; }
            set
            {
                if (m_objGrid.IsBound)
                {
                    return;
                }
                SetCount(Math.Max(0, value));
                m_objGrid.RefreshGrid();
            }
        }

        public Column this[int index] { get { return m_lstCols[index]; } }

        /// <summary>
        /// The column of that name, or null.
        /// </summary>
        public Column this[string name]
        {
            get
            {
                int l_iIndex = IndexOf(name, false);
                return l_iIndex < 0 ? null : m_lstCols[l_iIndex];
            }
        }

        public bool Contains(string name)
        {
            return IndexOf(name, false) >= 0;
        }

        internal int IndexOf(string p_vsName, bool p_vbolMustExist)
        {
            for (int i = 0; i < m_lstCols.Count; i++)
            {
                if (string.Equals(m_lstCols[i].Name, p_vsName, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            if (p_vbolMustExist)
            {
                throw new ArgumentException("Column '" + p_vsName + "' not found.");
            }
            return -1;
        }

        internal void SetCount(int p_viCount)
        {
            while (m_lstCols.Count > p_viCount)
            {
                m_lstCols.RemoveAt(m_lstCols.Count - 1);
            }
            while (m_lstCols.Count < p_viCount)
            {
                m_lstCols.Add(new Column(m_objGrid));
            }
        }

        internal void SetFixedQuiet(int p_viFixed)
        {
            m_iFixed = Math.Max(0, p_viFixed);
        }
    }
    #endregion

    #region styles
    public class CellBorder
    {
        private readonly CellStyle m_objStyle;
        private BorderStyleEnum m_enmStyle = BorderStyleEnum.Flat;
        private Color m_clrColor = Color.Empty;

        internal CellBorder(CellStyle p_vobjStyle)
        {
            m_objStyle = p_vobjStyle;
        }

        public BorderStyleEnum Style
        {
            get { return m_enmStyle; }
            set { m_enmStyle = value; m_objStyle.Changed(); }
        }

        public Color Color
        {
            get { return m_clrColor; }
            set { m_clrColor = value; m_objStyle.Changed(); }
        }
    }

    /// <summary>
    /// Colours and font of a grid part or of the rows given it; Empty / null leave the grid's own.
    /// </summary>
    public class CellStyle
    {
        private readonly C1FlexGrid m_objGrid;
        private readonly string m_sName;
        private Color m_clrBack = Color.Empty;
        private Color m_clrFore = Color.Empty;
        private Font m_fntFont;
        private readonly CellBorder m_objBorder;

        internal CellStyle(C1FlexGrid p_vobjGrid, string p_vsName)
        {
            m_objGrid = p_vobjGrid;
            m_sName = p_vsName;
            m_objBorder = new CellBorder(this);
        }

        public string Name { get { return m_sName; } }

        public Color BackColor
        {
            get { return m_clrBack; }
            set { m_clrBack = value; Changed(); }
        }

        public Color ForeColor
        {
            get { return m_clrFore; }
            set { m_clrFore = value; Changed(); }
        }

        public Font Font
        {
            get { return m_fntFont; }
            set { m_fntFont = value; Changed(); }
        }

        public CellBorder Border { get { return m_objBorder; } }

        internal void Changed()
        {
            m_objGrid.ApplyStyles();
        }
    }

    public class CellStyleCollection
    {
        private readonly C1FlexGrid m_objGrid;
        private readonly Dictionary<string, CellStyle> m_dicStyles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);
        private readonly CellStyle m_objNormal;
        private readonly CellStyle m_objFixed;
        private readonly CellStyle m_objHighlight;
        private readonly CellStyle m_objEmptyArea;

        internal CellStyleCollection(C1FlexGrid p_vobjGrid)
        {
            m_objGrid = p_vobjGrid;
            m_objNormal = Add("Normal");
            m_objFixed = Add("Fixed");
            m_objHighlight = Add("Highlight");
            m_objEmptyArea = Add("EmptyArea");
        }

        public CellStyle Normal { get { return m_objNormal; } }
        public CellStyle Fixed { get { return m_objFixed; } }
        public CellStyle Highlight { get { return m_objHighlight; } }
        public CellStyle EmptyArea { get { return m_objEmptyArea; } }

        /// <summary>
        /// Adds a named style; a name already there gives back the style it has.
        /// </summary>
        public CellStyle Add(string name)
        {
            CellStyle l_objStyle;
            if (!m_dicStyles.TryGetValue(name, out l_objStyle))
            {
                l_objStyle = new CellStyle(m_objGrid, name);
                m_dicStyles.Add(name, l_objStyle);
            }
            return l_objStyle;
        }

        /// <summary>
        /// The style of that name, or null.
        /// </summary>
        public CellStyle this[string name]
        {
            get
            {
                CellStyle l_objStyle;
                return m_dicStyles.TryGetValue(name, out l_objStyle) ? l_objStyle : null;
            }
        }

        public bool Contains(string name)
        {
            return m_dicStyles.ContainsKey(name);
        }

        /// <summary>
        /// Removes a named style; rows that had it go back to the normal look.
        /// </summary>
        public void Remove(string name)
        {
            CellStyle l_objStyle = this[name];
            if (l_objStyle == null)
            {
                return;
            }
            m_dicStyles.Remove(name);
            foreach (Row l_objRow in m_objGrid.Rows.m_lstRows)
            {
                if (l_objRow.Style == l_objStyle)
                {
                    l_objRow.Style = null;
                }
            }
        }
    }
    #endregion

    #region ranges
    /// <summary>
    /// A block of cells; Data reads the top-left cell and writes every cell of the block.
    /// </summary>
    public class CellRange
    {
        private readonly C1FlexGrid m_objGrid;
        private readonly int m_iRow1, m_iCol1, m_iRow2, m_iCol2;

        internal CellRange(C1FlexGrid p_vobjGrid, int p_viRow1, int p_viCol1, int p_viRow2, int p_viCol2)
        {
            m_objGrid = p_vobjGrid;
            m_iRow1 = Math.Min(p_viRow1, p_viRow2);
            m_iRow2 = Math.Max(p_viRow1, p_viRow2);
            m_iCol1 = Math.Min(p_viCol1, p_viCol2);
            m_iCol2 = Math.Max(p_viCol1, p_viCol2);
        }

        public object Data
        {
            get { return m_objGrid.GetData(m_iRow1, m_iCol1); }
            set
            {
                for (int r = m_iRow1; r <= m_iRow2; r++)
                {
                    for (int c = m_iCol1; c <= m_iCol2; c++)
                    {
                        m_objGrid.SetData(r, c, value);
                    }
                }
            }
        }
    }
    #endregion
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, FixedSingle }
}
