using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using CallaLio;

namespace MatchConnection
{
    /// <summary>
    ///     Data-access class of the application.
    ///     Runs SQL text and stored procedures on the database named by the
    ///     "Ehastakshar" entry of the application's connectionStrings section,
    ///     through the ADO.NET provider that entry names (DbProviderFactories).
    ///     Every method returns 0 on success and -1 on failure; the error text is "" on success.
    ///     One lock per instance: an instance may be shared across threads.
    /// </summary>
    public class Connection : IDisposable
    {
        /// <summary> Name of the connectionStrings entry the class reads. </summary>
        private const string m_sConnectionName = "Ehastakshar";

        /// <summary> Guards the connection and its commands; one per instance. </summary>
        private readonly object m_objLock = new object();

        /// <summary> Provider factory of the connection-string entry. </summary>
        private DbProviderFactory m_objFactory;

        /// <summary> Open connection, made on first use. </summary>
        private DbConnection m_cnConnection;

        /// <summary> Holds the web URL given by SetWebURL ("" for none). </summary>
        private string m_sWebURL = "";

        /// <summary> Holds the command time-out in seconds (-1: provider default). </summary>
        private int m_iTimeOut = -1;

        /// <summary> Whether Dispose has been called. </summary>
        private bool m_bDisposed = false;

        /// <summary>
        ///     Time-out in seconds for the commands this instance runs.
        /// </summary>
        public int ConnectionandCommandTimeOut
        {
            get
            {
                return m_iTimeOut;
            }
            set
            {
                m_iTimeOut = value;
            }
        }

        /// <summary>
        ///     Sets the web URL of the data service. An empty URL means none.
        /// </summary>
        /// <param name="p_vsWebURL">Absolute URL, or "".</param>
        /// <param name="p_rsErrorMsg">Error text; "" on success.</param>
        /// <returns>0 on success, -1 for a malformed URL.</returns>
        public long SetWebURL(string p_vsWebURL, ref string p_rsErrorMsg)
        {
            p_rsErrorMsg = "";
            string l_sURL = p_vsWebURL == null ? "" : p_vsWebURL.Trim();
            if (l_sURL != "" && !Uri.IsWellFormedUriString(l_sURL, UriKind.Absolute))
            {
                p_rsErrorMsg = "Invalid web URL: " + l_sURL;
                return -1;
            }
            m_sWebURL = l_sURL;
            return 0;
        }

        #region GetDataset

        /// <summary>
        ///     Runs an SQL text or a stored procedure and returns its result sets.
        /// </summary>
        /// <param name="p_vsSql">SQL text or stored procedure name.</param>
        /// <param name="p_vCommandType">SP or TEXT.</param>
        /// <param name="p_rdsData">Receives the result sets (Table, Table1, ...).</param>
        /// <param name="p_rsErrorMsg">Error text; "" on success.</param>
        /// <returns>0 on success, -1 on failure.</returns>
        public int GetDataset(string p_vsSql, MatchCommandType p_vCommandType, ref DataSet p_rdsData, ref string p_rsErrorMsg)
        {
            return (int)Fill(p_vsSql, p_vCommandType, null, null, ref p_rdsData, ref p_rsErrorMsg);
        }

        /// <summary>
        ///     Runs an SQL text or a stored procedure with parameters and returns its result sets.
        ///     Output parameters (ParamInOut "O") get their value in ParamOutPut.
        /// </summary>
        /// <param name="p_vsSql">SQL text or stored procedure name.</param>
        /// <param name="p_vCommandType">SP or TEXT.</param>
        /// <param name="p_vaParameters">Input and output parameters.</param>
        /// <param name="p_rdsData">Receives the result sets (Table, Table1, ...).</param>
        /// <param name="p_rsErrorMsg">Error text; "" on success.</param>
        /// <returns>0 on success, -1 on failure.</returns>
        public long GetDataset(string p_vsSql, MatchCommandType p_vCommandType, InOutParameter[] p_vaParameters, ref DataSet p_rdsData, ref string p_rsErrorMsg)
        {
            return Fill(p_vsSql, p_vCommandType, p_vaParameters, null, ref p_rdsData, ref p_rsErrorMsg);
        }

        /// <summary>
        ///     Runs an SQL text or a stored procedure and names its result sets
        ///     in order with the given table names.
        /// </summary>
        /// <param name="p_vsSql">SQL text or stored procedure name.</param>
        /// <param name="p_vCommandType">SP or TEXT.</param>
        /// <param name="p_rdsData">Receives the named result sets.</param>
        /// <param name="p_vaTableNames">Names of the result sets, in order.</param>
        /// <param name="p_rsErrorMsg">Error text; "" on success.</param>
        /// <returns>0 on success, -1 on failure.</returns>
        public long GetDataset(string p_vsSql, MatchCommandType p_vCommandType, ref DataSet p_rdsData, string[] p_vaTableNames, ref string p_rsErrorMsg)
        {
            return Fill(p_vsSql, p_vCommandType, null, p_vaTableNames, ref p_rdsData, ref p_rsErrorMsg);
        }

        /// <summary>
        ///     Fills a new DataSet from the command. On failure the given DataSet stays
        ///     (a new empty one when none was given).
        /// </summary>
        private long Fill(string p_vsSql, MatchCommandType p_vCommandType, InOutParameter[] p_vaParameters,
                          string[] p_vaTableNames, ref DataSet p_rdsData, ref string p_rsErrorMsg)
        {
            lock (m_objLock)
            {
                try
                {
                    p_rsErrorMsg = "";
                    using (DbCommand l_objCommand = CreateCommand(p_vsSql, p_vCommandType, p_vaParameters))
                    {
                        DbDataAdapter l_objAdapter = m_objFactory.CreateDataAdapter();
                        l_objAdapter.SelectCommand = l_objCommand;
                        if (p_vaTableNames != null)
                        {
                            for (int l_iCntr = 0; l_iCntr < p_vaTableNames.Length; l_iCntr++)
                            {
                                l_objAdapter.TableMappings.Add(l_iCntr == 0 ? "Table" : "Table" + l_iCntr, p_vaTableNames[l_iCntr]);
                            }
                        }
                        DataSet l_dsData = p_rdsData == null ? new DataSet() : new DataSet(p_rdsData.DataSetName);
                        l_objAdapter.Fill(l_dsData);
                        ReadOutputParameters(l_objCommand, p_vaParameters);
                        p_rdsData = l_dsData;
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    if (p_rdsData == null)
                    {
                        p_rdsData = new DataSet();
                    }
                    return Failed(ex, ref p_rsErrorMsg);
                }
            }
        }

        #endregion

        /// <summary>
        ///     Runs an SQL text and returns the first column of its first row
        ///     (null when no row comes back).
        /// </summary>
        /// <param name="p_vsSql">SQL text.</param>
        /// <param name="p_robjResult">Receives the value.</param>
        /// <param name="p_rsErrorMsg">Error text; "" on success.</param>
        /// <returns>0 on success, -1 on failure.</returns>
        public long ExecuteScalarQuery(string p_vsSql, ref object p_robjResult, ref string p_rsErrorMsg)
        {
            lock (m_objLock)
            {
                try
                {
                    p_rsErrorMsg = "";
                    using (DbCommand l_objCommand = CreateCommand(p_vsSql, MatchCommandType.TEXT, null))
                    {
                        p_robjResult = l_objCommand.ExecuteScalar();
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    return Failed(ex, ref p_rsErrorMsg);
                }
            }
        }

        /// <summary>
        ///     Runs an SQL text that returns no rows.
        /// </summary>
        /// <param name="p_vsSql">SQL text.</param>
        /// <param name="p_riRowsAffected">Receives the number of rows affected.</param>
        /// <param name="p_rsErrorMsg">Error text; "" on success.</param>
        /// <returns>0 on success, -1 on failure.</returns>
        public long ExecuteNonQuery(string p_vsSql, ref int p_riRowsAffected, ref string p_rsErrorMsg)
        {
            lock (m_objLock)
            {
                try
                {
                    p_rsErrorMsg = "";
                    using (DbCommand l_objCommand = CreateCommand(p_vsSql, MatchCommandType.TEXT, null))
                    {
                        p_riRowsAffected = l_objCommand.ExecuteNonQuery();
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    return Failed(ex, ref p_rsErrorMsg);
                }
            }
        }

        /// <summary>
        ///     Inserts the new rows of the DataSet's tables into the database tables of
        ///     the same names (SqlText of each Command), in one transaction.
        ///     A row's columns holding DBNull are left to the table's defaults.
        /// </summary>
        /// <param name="p_vaCommands">One Command per table; SqlText is the table name.</param>
        /// <param name="p_vdsData">DataSet holding the tables.</param>
        /// <param name="p_sErrorMsg">Error text; "" on success.</param>
        /// <returns>0 on success, -1 on failure.</returns>
        public long UpdateData(Command[] p_vaCommands, DataSet p_vdsData, out string p_sErrorMsg)
        {
            p_sErrorMsg = "";
            lock (m_objLock)
            {
                DbTransaction l_objTransaction = null;
                try
                {
                    OpenConnection();
                    l_objTransaction = m_cnConnection.BeginTransaction();
                    foreach (Command l_objCmd in p_vaCommands)
                    {
                        DataTable l_dtTable = p_vdsData.Tables[l_objCmd.SqlText];
                        if (l_dtTable == null)
                        {
                            throw new ArgumentException("Table " + l_objCmd.SqlText + " not found in the DataSet.");
                        }
                        foreach (DataRow l_drRow in l_dtTable.Rows)
                        {
                            if (l_drRow.RowState == DataRowState.Added)
                            {
                                InsertRow(l_objCmd.SqlText, l_drRow, l_objTransaction);
                            }
                        }
                        l_objCmd.Result = "";
                    }
                    l_objTransaction.Commit();
                    foreach (Command l_objCmd in p_vaCommands)
                    {
                        p_vdsData.Tables[l_objCmd.SqlText].AcceptChanges();
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    try
                    {
                        if (l_objTransaction != null)
                        {
                            l_objTransaction.Rollback();
                        }
                    }
                    catch
                    {
                    }
                    return Failed(ex, ref p_sErrorMsg);
                }
            }
        }

        /// <summary>
        ///     Closes the connection.
        /// </summary>
        public void Dispose()
        {
            lock (m_objLock)
            {
                CloseConnection();
                m_bDisposed = true;
            }
        }

        #region Helpers

        /// <summary>
        ///     Opens the connection of the "Ehastakshar" entry when it is not open.
        /// </summary>
        private void OpenConnection()
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            if (m_cnConnection != null && m_cnConnection.State == ConnectionState.Open)
            {
                return;
            }
            CloseConnection();
            ConnectionStringSettings l_objSettings = ConfigurationManager.ConnectionStrings[m_sConnectionName];
            if (l_objSettings == null)
            {
                throw new ConfigurationErrorsException("No connectionStrings entry named \"" + m_sConnectionName + "\" in the application's config file.");
            }
            m_objFactory = DbProviderFactories.GetFactory(l_objSettings.ProviderName);
            m_cnConnection = m_objFactory.CreateConnection();
            m_cnConnection.ConnectionString = l_objSettings.ConnectionString;
            m_cnConnection.Open();
        }

        /// <summary>
        ///     Closes and drops the connection.
        /// </summary>
        private void CloseConnection()
        {
            if (m_cnConnection != null)
            {
                try
                {
                    m_cnConnection.Dispose();
                }
                catch
                {
                }
                m_cnConnection = null;
            }
        }

        /// <summary>
        ///     Makes a command on the open connection, with its parameters.
        /// </summary>
        private DbCommand CreateCommand(string p_vsSql, MatchCommandType p_vCommandType, InOutParameter[] p_vaParameters)
        {
            OpenConnection();
            DbCommand l_objCommand = m_cnConnection.CreateCommand();
            l_objCommand.CommandText = p_vsSql;
            l_objCommand.CommandType = p_vCommandType == MatchCommandType.SP ? CommandType.StoredProcedure : CommandType.Text;
            if (m_iTimeOut >= 0)
            {
                l_objCommand.CommandTimeout = m_iTimeOut;
            }
            if (p_vaParameters != null)
            {
                foreach (InOutParameter l_objParam in p_vaParameters)
                {
                    DbParameter l_objDbParam = l_objCommand.CreateParameter();
                    l_objDbParam.ParameterName = l_objParam.ParamName.StartsWith("@") ? l_objParam.ParamName : "@" + l_objParam.ParamName;
                    l_objDbParam.DbType = l_objParam.ParamDbType;
                    if (l_objParam.ParamSize > 0)
                    {
                        l_objDbParam.Size = l_objParam.ParamSize;
                    }
                    if (l_objParam.ParamInOut == l_objParam.ParamOut)
                    {
                        l_objDbParam.Direction = ParameterDirection.Output;
                    }
                    else
                    {
                        l_objDbParam.Value = l_objParam.ParamValue ?? DBNull.Value;
                    }
                    l_objCommand.Parameters.Add(l_objDbParam);
                }
            }
            return l_objCommand;
        }

        /// <summary>
        ///     Copies the values of the output parameters into ParamOutPut.
        /// </summary>
        private static void ReadOutputParameters(DbCommand p_vobjCommand, InOutParameter[] p_vaParameters)
        {
            if (p_vaParameters == null)
            {
                return;
            }
            for (int l_iCntr = 0; l_iCntr < p_vaParameters.Length; l_iCntr++)
            {
                if (p_vaParameters[l_iCntr].ParamInOut == p_vaParameters[l_iCntr].ParamOut)
                {
                    object l_objValue = p_vobjCommand.Parameters[l_iCntr].Value;
                    p_vaParameters[l_iCntr].ParamOutPut = l_objValue == DBNull.Value ? null : l_objValue;
                }
            }
        }

        /// <summary>
        ///     Inserts one row into the named table with parameters.
        /// </summary>
        private void InsertRow(string p_vsTable, DataRow p_vdrRow, DbTransaction p_vobjTransaction)
        {
            using (DbCommand l_objCommand = m_cnConnection.CreateCommand())
            {
                l_objCommand.Transaction = p_vobjTransaction;
                if (m_iTimeOut >= 0)
                {
                    l_objCommand.CommandTimeout = m_iTimeOut;
                }
                string l_sColumns = "";
                string l_sValues = "";
                foreach (DataColumn l_dcColumn in p_vdrRow.Table.Columns)
                {
                    if (p_vdrRow.IsNull(l_dcColumn))
                    {
                        continue;
                    }
                    DbParameter l_objParam = l_objCommand.CreateParameter();
                    l_objParam.ParameterName = "@p" + l_objCommand.Parameters.Count;
                    l_objParam.Value = p_vdrRow[l_dcColumn];
                    l_objCommand.Parameters.Add(l_objParam);
                    l_sColumns += (l_sColumns == "" ? "" : ", ") + "[" + l_dcColumn.ColumnName + "]";
                    l_sValues += (l_sValues == "" ? "" : ", ") + l_objParam.ParameterName;
                }
                l_objCommand.CommandText = l_sColumns == ""
                    ? "INSERT INTO [" + p_vsTable + "] DEFAULT VALUES"
                    : "INSERT INTO [" + p_vsTable + "] (" + l_sColumns + ") VALUES (" + l_sValues + ")";
                l_objCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        ///     Sets the error text of a failure, drops a broken connection and returns -1.
        /// </summary>
        private long Failed(Exception p_vex, ref string p_rsErrorMsg)
        {
            p_rsErrorMsg = p_vex.Message;
            if (m_cnConnection != null && m_cnConnection.State != ConnectionState.Open)
            {
                CloseConnection();
            }
            return -1;
        }

        #endregion
    }
}
