/*
 * Read-only event data that reports whether a change review was canceled, together with XML
 * describing the changes; both values are fixed at construction.
 */
using System;
using System.Windows.Forms;

namespace EhastaksharCommon.UI.Forms
{
    public class ViewChangesEventArgs : EventArgs
    {
        #region Declarations

        private bool m_bolCanceled;
        private string m_sXMLData;

        #endregion Declarations

        #region Constructor

        /// <summary>
        /// Both arguments are stored as given, so a null XML string stays null in XMLData.
        /// </summary>
        public ViewChangesEventArgs(bool p_vbolCanceled, string p_vsXMLData)
        {
            m_bolCanceled = p_vbolCanceled;
            m_sXMLData = p_vsXMLData;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the canceled state.
        /// </summary>
        /// <value>True if cancelled. False, otherwise.</value>
        public bool Canceled
        {
            get
            {
                return m_bolCanceled;
            }
        }

        /// <summary>
        /// Gets the XML data which shows the changes made in the UI.
        /// </summary>
        public string XMLData
        {
            get
            {
                return m_sXMLData;
            }
        }

        #endregion Properties
    }
}
