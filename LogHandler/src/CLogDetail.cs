/*
 * Carries one log entry from CLogHandler to the file writer: the caller's error fields and
 * exception exactly as passed and untrimmed, plus two fields that CLogHandler handles itself.
 */
using System;

namespace LogHandler
{
    class CLogDetail
    {
        private string m_sErrorSource;
        private string m_sErrorModuleName;
        private string m_sSeverityLevel;
        private  string   m_sErrorNumber;
        private  string   m_sErrorDescription;
        private System.Exception m_objException;
        /// <summary>
        /// Set only when a database or event-log write failed. CLogHandler always gives it an
        /// InnerException holding the reason text, which the file writer prints as the banner
        /// title.
        /// </summary>
        private System.Exception m_objCustomException;
        /// <summary>
        /// Only read in this program and never assigned, so it stays 0, and that is what WriteLog
        /// returns through it.
        /// </summary>
        private  long m_lStatus;

        public CLogDetail(string p_vsErrorSource, string p_vsErrorModuleName, string p_vsSeverityLevel, string p_vsErrorNumber, string p_vsErrorDescription, System.Exception p_vobjException)
        {
            m_sErrorSource=p_vsErrorSource;
            m_sErrorModuleName = p_vsErrorModuleName;
            m_sSeverityLevel = p_vsSeverityLevel;
            m_sErrorNumber = p_vsErrorNumber;
            m_sErrorDescription = p_vsErrorDescription;
            m_objException = p_vobjException;
        }
        public string ErrorSource
        {
            set { m_sErrorSource = value; }
            get { return m_sErrorSource; }
        }
        public string ErrorModuleName 
        {
            set { m_sErrorModuleName = value; }
            get { return m_sErrorModuleName; }
        }
        public string SeverityLevel
        {
            set { m_sSeverityLevel = value; }
            get { return m_sSeverityLevel; }
        }
        public string ErrorNumber
        {
            set { m_sErrorNumber = value; }
            get { return m_sErrorNumber; }
        }
        public string ErrorDescription
        {
            set { m_sErrorDescription = value; }
            get { return m_sErrorDescription; }
        }

        public System.Exception Exception
        {
            set { m_objException = value; }
            get { return m_objException; }
        }
        public System.Exception CustomException
        {
            set { m_objCustomException = value; }
            get { return m_objCustomException; }
        }
        public long Status
        {
            set { m_lStatus = value; }
            get { return m_lStatus; }
        }        
    }
}
