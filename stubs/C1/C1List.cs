// Stand-in for ComponentOne C1List (C1.Win.C1List.C1List), which no registry serves: a multi-column
// list in AddItem mode over a WinForms ListView, with the members the project calls. Titles and rows
// are strings split on AddItemSeparator. Cosmetic settings (PropBag, heights, dividers, ...) are kept
// and not acted on.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1List
{
    public enum DataModeEnum { AddItem }
    public enum LineStyleEnum { None }

    /// <summary>
    /// A divider line setting, kept as set.
    /// </summary>
    public class GridLine
    {
        public Color Color { get; set; }
        public LineStyleEnum Style { get; set; }
    }

    public class C1List : Control, ISupportInitialize
    {
        #region private members
        private readonly ListView m_lvwList;
        private readonly Label m_lblCaption;
        private readonly List<string> m_lstTitles = new List<string>();
        private readonly List<Image> m_lstImages = new List<Image>();
        private readonly GridLine m_objRowDivider = new GridLine();
        private char m_chSeparator = ';';
        private int m_iCaptionHeight = 17;
        private string m_sPropBag = "";
        #endregion

        #region constructor
        public C1List()
        {
            m_lvwList = new ListView();
            m_lvwList.Dock = DockStyle.Fill;
            m_lvwList.View = View.Details;
            m_lvwList.FullRowSelect = true;
            m_lvwList.MultiSelect = false;
            m_lvwList.HideSelection = false;
            m_lvwList.HeaderStyle = ColumnHeaderStyle.Nonclickable;

            m_lblCaption = new Label();
            m_lblCaption.Dock = DockStyle.Top;
            m_lblCaption.Height = m_iCaptionHeight;
            m_lblCaption.TextAlign = ContentAlignment.MiddleCenter;
            m_lblCaption.Visible = false;

            Controls.Add(m_lvwList);
            Controls.Add(m_lblCaption);
        }
        #endregion

        #region public properties
        public DataModeEnum DataMode { get; set; }

        public char AddItemSeparator
        {
            get { return m_chSeparator; }
            set { m_chSeparator = value; }
        }

        /// <summary>
        /// Title shown above the columns; none when empty.
        /// </summary>
        public string Caption
        {
            get { return m_lblCaption.Text; }
            set
            {
                m_lblCaption.Text = value ?? "";
                m_lblCaption.Visible = m_lblCaption.Text.Length > 0;
            }
        }

        public int CaptionHeight
        {
            get { return m_iCaptionHeight; }
            set { m_iCaptionHeight = value; m_lblCaption.Height = value; }
        }

        public int ListCount { get { return m_lvwList.Items.Count; } }

        /// <summary>
        /// Index of the selected row, -1 when none; -1 also clears the selection.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_lvwList.SelectedIndices.Count > 0 ? m_lvwList.SelectedIndices[0] : -1; }
            set
            {
                if (value < -1 || value >= m_lvwList.Items.Count)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                foreach (ListViewItem l_lviItem in m_lvwList.Items)
                {
                    l_lviItem.Selected = l_lviItem.Index == value;
                }
                if (value >= 0)
                {
                    m_lvwList.Items[value].Focused = true;
                    m_lvwList.Items[value].EnsureVisible();
                }
            }
        }

        public List<Image> Images { get { return m_lstImages; } }
        public GridLine RowDivider { get { return m_objRowDivider; } }

        public string PropBag
        {
            get { return m_sPropBag; }
            set { m_sPropBag = value ?? ""; }
        }

        // Designer settings kept as set and not acted on.
        public bool AllowColMove { get; set; }
        public bool AllowSort { get; set; }
        public int ColumnCaptionHeight { get; set; }
        public int ColumnFooterHeight { get; set; }
        public Color DeadAreaBackColor { get; set; }
        public int ItemHeight { get; set; }
        public long MatchEntryTimeout { get; set; }
        public Color RowSubDividerColor { get; set; }
        #endregion

        #region public methods
        /// <summary>
        /// Sets the column titles, one per AddItemSeparator-separated field.
        /// </summary>
        public void AddItemTitles(string titles)
        {
            m_lstTitles.Clear();
            m_lstTitles.AddRange((titles ?? "").Split(m_chSeparator));
            m_lvwList.Columns.Clear();
            int l_iWidth = Math.Max(60, (ClientSize.Width - 4) / m_lstTitles.Count);
            foreach (string l_sTitle in m_lstTitles)
            {
                m_lvwList.Columns.Add(l_sTitle, l_iWidth);
            }
        }

        /// <summary>
        /// Adds a row whose cells are the AddItemSeparator-separated fields of item.
        /// </summary>
        public void AddItem(string item)
        {
            string[] l_arrFields = (item ?? "").Split(m_chSeparator);
            ListViewItem l_lviItem = new ListViewItem(l_arrFields[0]);
            for (int i = 1; i < Math.Max(l_arrFields.Length, m_lstTitles.Count); i++)
            {
                l_lviItem.SubItems.Add(i < l_arrFields.Length ? l_arrFields[i] : "");
            }
            m_lvwList.Items.Add(l_lviItem);
        }

        public void RemoveItem(int index)
        {
            m_lvwList.Items.RemoveAt(index);
        }

        public void ClearItems()
        {
            m_lvwList.Items.Clear();
        }

        /// <summary>
        /// Text of a row's cell under the column with that title.
        /// </summary>
        public string GetItemText(int row, string col)
        {
            int l_iCol = m_lstTitles.IndexOf(col);
            if (l_iCol < 0)
            {
                throw new ArgumentException("No column titled '" + col + "'.", "col");
            }
            ListViewItem l_lviItem = m_lvwList.Items[row];
            return l_iCol < l_lviItem.SubItems.Count ? l_lviItem.SubItems[l_iCol].Text : "";
        }

        /// <summary>
        /// Replaces the text of one cell of a row.
        /// </summary>
        public void SetAddItemData(int row, int col, string data)
        {
            ListViewItem l_lviItem = m_lvwList.Items[row];
            while (l_lviItem.SubItems.Count <= col)
            {
                l_lviItem.SubItems.Add("");
            }
            l_lviItem.SubItems[col].Text = data ?? "";
        }

        /// <summary>
        /// Selects or deselects a row; selecting one row deselects the others (single selection).
        /// </summary>
        public void SetSelected(int index, bool value)
        {
            if (value)
            {
                SelectedIndex = index;
            }
            else
            {
                m_lvwList.Items[index].Selected = false;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
        #endregion

        #region overridden methods
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_lvwList.Focus();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            m_lvwList.BackColor = BackColor;
        }
        #endregion
    }
}
