using System;

namespace CallaLio
{
    /// <summary>
    ///     Class to hold an SQL statement and the result of running it.
    /// </summary>
    [Serializable]
    public class Command : MarshalByRefObject
    {
        /// <summary> Holds the Sql Command. </summary>
        private string m_sSqlText;

        /// <summary> Holds the result of executing Sql statement. </summary>
        private string m_sResult;

        /// <summary>
        ///     This attribute is to define an SQL STATEMENT.
        /// </summary>
        public string SqlText
        {
            get
            {
                return m_sSqlText;
            }
            set
            {
                m_sSqlText = value;
            }
        }

        /// <summary>
        ///     This attribute is to define the result of SQL Execution.
        /// </summary>
        public string Result
        {
            get
            {
                return m_sResult;
            }
            set
            {
                m_sResult = value;
            }
        }
    }
}
