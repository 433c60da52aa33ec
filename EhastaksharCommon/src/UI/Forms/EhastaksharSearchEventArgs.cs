/*
 * Read-only event data that frmEhastaksharSearch hands to its AfterUserAction handlers: the rows
 * the user selected, the error text and the return code (0 ok, -1 failure); all three are fixed
 * at construction.
 */
using System;
using System.Data;

namespace EhastaksharCommon.UI.Forms
{
    public class EhastaksharSearchEventArgs : EventArgs
    {
        #region Declarations

        private DataTable m_dtData;
        private string m_sErrorMsg;
        private long m_lReturnCode;

        #endregion Declarations

        #region Constructor

        public EhastaksharSearchEventArgs(DataTable p_vdtData, string p_vsErrorMsg, long p_vlReturnCode)
        {
            m_dtData = p_vdtData;
            m_sErrorMsg = p_vsErrorMsg;
            m_lReturnCode = p_vlReturnCode;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the selected rows; null when nothing was selected.
        /// </summary>
        public DataTable Data
        {
            get
            {
                return m_dtData;
            }
        }

        /// <summary>
        /// Gets the error text; empty on success.
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return m_sErrorMsg;
            }
        }

        /// <summary>
        /// Gets the return code: 0 on success, otherwise a failure.
        /// </summary>
        public long ReturnCode
        {
            get
            {
                return m_lReturnCode;
            }
        }

        #endregion Properties
    }
}
