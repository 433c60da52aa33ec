/*
 * Filter-row settings of an FTDataGrid (its RowsFilter property). AddFilterRow tells the grid's
 * users that the first row below the fixed rows is a filter row rather than data, so data rows
 * start one row lower; it is off unless set. The grid and the text box the grid made for typing
 * filter values are kept with the setting.
 */
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace EhastaksharCommon.CustomControls
{
    public class FilterRow
    {
        #region private members

        private C1FlexGrid m_objGrid;
        private TextBox m_txtFilterValue;
        private bool m_bolAddFilterRow = false;

        #endregion

        #region constructors

        public FilterRow(C1FlexGrid p_vobjGrid, TextBox p_vtxtFilterValue)
        {
            m_objGrid = p_vobjGrid;
            m_txtFilterValue = p_vtxtFilterValue;
        }

        #endregion

        #region public Properties

        [System.ComponentModel.Description("If set to true, the first row below the fixed rows is a filter row")]
        [System.ComponentModel.DefaultValue(false)]
        public bool AddFilterRow
        {
            get
            {
                return m_bolAddFilterRow;
            }
            set
            {
                m_bolAddFilterRow = value;
            }
        }

        #endregion
    }
}
