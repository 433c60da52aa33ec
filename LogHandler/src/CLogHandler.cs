/*
 * Public entry point of the component. A caller sets the properties, then each WriteLog call
 * routes one error to the file queue, a database insert, or the Windows event log according to
 * enLogMode. Each instance starts its own FileLogHandler and writer thread on construction.
 * Database and event-log failures are not reported to the caller; the same entry is queued for the
 * file instead, with a CustomException explaining why. LogName is shared by all three modes as a
 * file path, an event log name, or an open SqlConnection or OleDbConnection object.
 */
using System;

namespace LogHandler
{
    public sealed class CLogHandler
    {
        private FileLogHandler m_objFileLogHandler;
        private LogMode m_enumLogMode;
        private DatabaseProvider m_enumDbProvider;
        private string m_sUserName=null;
        private string m_sEventSource=null;
        private object m_objLogName=null;
        private string m_sApplicationId=null;

        public CLogHandler()
        {
            // The writer thread starts here, so every CLogHandler adds one thread that runs until
            // StopLogging is called.
            m_objFileLogHandler = new FileLogHandler(this);
        }


        public string EventSource
        {
            get { return m_sEventSource; }
            set { m_sEventSource = value; }
        }
        public LogMode enLogMode
        {
            set { m_enumLogMode = value; }
            get { return m_enumLogMode; }
        }
        public DatabaseProvider DbProvider
        {
            set { m_enumDbProvider = value; }
            get { return m_enumDbProvider; }
        }
        public string UserName
        {
            set { m_sUserName = value; }
            get { return m_sUserName; }
        }
        /// <summary>
        /// Accepts any object. In database mode WriteToDatabase casts it to the connection type
        /// that matches DbProvider, so there it must hold that connection object rather than a
        /// string.
        /// </summary>
        public object LogName
        {
            set { m_objLogName = value; }
            get { return m_objLogName; }
        }
        public string ApplicationId
        {
            set { m_sApplicationId = value; }
            get { return m_sApplicationId; }
        }
        /// <summary>
        /// Members start at 1, so a mode or provider that was never set holds 0 and matches no
        /// member.
        /// </summary>
        public enum LogMode { WriteToFile = 1, WriteToDB, WriteToEventLog };
        public enum DatabaseProvider { Sql = 1, OLEDB }


        /// <summary>
        /// Returns the queued entry's Status on the file route, the value left in lStatus on the
        /// other routes, or -1 if anything throws here. For example, a fresh CLogHandler has mode
        /// 0, so the default case queues the entry for the file.
        /// </summary>
        public long WriteLog(string p_vsErrorSource, string p_vsErrorModuleName, string p_vsSeverityLevel, string p_vsErrorNumber, string p_vsErrorDescription, System.Exception p_vobjException)
        {
            long lStatus = 0;
            try
            {
                switch (m_enumLogMode)
                {
                    case LogMode.WriteToFile:
                        {
                            CLogDetail objLogDetail = new CLogDetail(p_vsErrorSource, p_vsErrorModuleName, p_vsSeverityLevel, p_vsErrorNumber, p_vsErrorDescription, p_vobjException);
                            m_objFileLogHandler.WriteToFile(objLogDetail);
                            // Read right after queuing, before the writer thread has seen the
                            // entry.
                            lStatus = objLogDetail.Status;
                            break;
                        }
                    case LogMode.WriteToDB:
                        {
                            WriteToDatabase(p_vsErrorSource, p_vsErrorModuleName, p_vsSeverityLevel, p_vsErrorNumber, p_vsErrorDescription, p_vobjException, ref lStatus);
                            break;
                        }
                    case LogMode.WriteToEventLog:
                        {
                            WriteToEventLog(p_vsErrorSource, p_vsErrorModuleName, p_vsSeverityLevel, p_vsErrorNumber, p_vsErrorDescription, p_vobjException, ref lStatus);
                            break;
                        }
                    default:
                        {
                            CLogDetail objLogDetail = new CLogDetail(p_vsErrorSource, p_vsErrorModuleName, p_vsSeverityLevel, p_vsErrorNumber, p_vsErrorDescription, p_vobjException);
                            m_objFileLogHandler.WriteToFile(objLogDetail);
                            lStatus = objLogDetail.Status;
                            break;
                        }
                }
                return lStatus;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private void WriteToDatabase(string p_vsErrorSource, string p_vsErrorModuleName, string p_vsSeverityLevel, string p_vsErrorNumber, string p_vsErrorDescription, System.Exception p_vobjException,ref long p_rlStatus)
        {
            try
            {
                // Values are in column order for tblErrorLog. The insert names no columns, so the
                // table must take exactly these eleven values in this order. The time goes in as
                // formatted text, not as a date value.
                string[] lstrValues = new string[]
                {
                    System.DateTime.Now.ToString("dd-MM-yyyy h:mm:ss tt"),
                    (m_sUserName == null ? "" : m_sUserName.Trim()),
                    System.Net.Dns.GetHostName(),
                    (m_sApplicationId == null ? "" : m_sApplicationId.Trim()),
                    (p_vsSeverityLevel == null ? "" : p_vsSeverityLevel.Trim()),
                    (p_vsErrorNumber == null ? "" : p_vsErrorNumber.Trim()),
                    (p_vsErrorSource == null ? "" : p_vsErrorSource.Trim()),
                    (p_vsErrorModuleName == null ? "" : p_vsErrorModuleName.Trim()),
                    (p_vsErrorDescription == null ? "" : p_vsErrorDescription.Trim()),
                    (p_vobjException == null ? "" : p_vobjException.InnerException == null ? "" : p_vobjException.InnerException.Message),
                    (p_vobjException == null ? "" : p_vobjException.Message)
                };
                // With DbProvider left at 0, neither case matches, so nothing is inserted or
                // queued and lStatus stays 0.
                switch (m_enumDbProvider)
                {
                    case DatabaseProvider.Sql:
                        {
                            // The names @p0 to @p10 match the index that OpenSql appends to each
                            // parameter name.
                            this.OpenSql("Insert into tblErrorLog values( @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", lstrValues);
                            break;
                        }
                    case DatabaseProvider.OLEDB:
                        {
                            // OLE DB binds parameters by position, so only the order of lstrValues
                            // matters.
                            this.OpenOLEDB("Insert into tblErrorLog values( ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", lstrValues);
                            break;
                        }
                }

            }
            catch (Exception LGCException)
            {
                // Any failure, including a LogName that is not the expected connection type,
                // reroutes the same fields to the file queue.
                p_rlStatus = 2;
                CLogDetail objLogDetail = new CLogDetail(p_vsErrorSource, p_vsErrorModuleName, p_vsSeverityLevel, p_vsErrorNumber, p_vsErrorDescription, p_vobjException);
                // The file writer prints the inner exception's message as the banner title and
                // this message as the database error.
                objLogDetail.CustomException = new Exception(LGCException.Message, new Exception("Reason To Write Log in file instead of Database "));
                m_objFileLogHandler.WriteToFile(objLogDetail);
                p_rlStatus = objLogDetail.Status;
                
            }
        }

        private void WriteToEventLog(string p_vsErrorSource, string p_vsErrorModuleName, string p_vsSeverityLevel, string p_vsErrorNumber, string p_vsErrorDescription, System.Exception p_vobjException,ref long p_rlStatus)
        {
            System.Diagnostics.EventLog objEventLog = null;
            try
            {
                // When unset, the source defaults to AppException and the log to Application. The
                // source is created only when it is missing.
                if (!System.Diagnostics.EventLog.SourceExists(m_sEventSource == null ? "AppException" : m_sEventSource))
                {
                    System.Diagnostics.EventLog.CreateEventSource(m_sEventSource == null ? "AppException" : m_sEventSource, m_objLogName == null ? "Application" : Convert.ToString(m_objLogName));
                }

                // There is no time line here because the event log records each entry's time
                // itself.
                System.Text.StringBuilder objStrBuilder = new System.Text.StringBuilder();
                objStrBuilder.Append("\r\nUser/Machine Name : " + (m_sUserName == null ? "" : m_sUserName.Trim()) + " / " + System.Net.Dns.GetHostName());
                objStrBuilder.Append("\r\nApplication Id    : " + (m_sApplicationId == null ? "" : m_sApplicationId.Trim()));
                objStrBuilder.Append("\r\nSeverityLevel     : " + (p_vsSeverityLevel == null ? "" : p_vsSeverityLevel.Trim()));
                objStrBuilder.Append("\r\nError Number      : " + (p_vsErrorNumber == null ? "" : p_vsErrorNumber.Trim()));
                objStrBuilder.Append("\r\nSource/Module Name: " + (p_vsErrorSource == null ? "" : p_vsErrorSource.Trim()) + " / " + (p_vsErrorModuleName == null?"":p_vsErrorModuleName.Trim()));
               
                objStrBuilder.Append("\r\nError Description : " + (p_vsErrorDescription == null ? "" : p_vsErrorDescription.Trim()));
                objStrBuilder.Append("\r\nInner Exception   : " + (p_vobjException == null ? "" : p_vobjException.InnerException == null ? "" : p_vobjException.InnerException.Message));
                objStrBuilder.Append("\r\nSystem Exception  : " + (p_vobjException == null ? "" : p_vobjException.Message));

                objEventLog = new System.Diagnostics.EventLog();
                objEventLog.Source = m_sEventSource == null ? "AppException" : m_sEventSource;
                // Every entry is written with type Error, whatever SeverityLevel says; the level
                // appears only in the message text.
                objEventLog.WriteEntry(objStrBuilder.ToString(), System.Diagnostics.EventLogEntryType.Error);
                objEventLog.Close();
            }
            catch (Exception LGCException)
            {
                // Same file fallback as the database route, with its own reason text.
                p_rlStatus = 3;
                CLogDetail objLogDetail = new CLogDetail(p_vsErrorSource, p_vsErrorModuleName, p_vsSeverityLevel, p_vsErrorNumber, p_vsErrorDescription, p_vobjException);
                objLogDetail.CustomException = new Exception(LGCException.Message, new Exception("Reason To Write Log in file instead of EventLog "));
                m_objFileLogHandler.WriteToFile(objLogDetail);
                p_rlStatus = objLogDetail.Status;
            }
            finally
            {
                // Runs on both paths, so the EventLog object is released even when writing failed
                // after it was created.
                if (objEventLog != null)
                {
                    objEventLog.Dispose();
                }
            }
        }

        private void OpenSql(string sSqlQuery, string[] p_vsValues)
        {            
            System.Data.SqlClient.SqlConnection objDBConnection = null;
            System.Data.SqlClient.SqlCommand objDBRecordSetCommand = null;
            try
            {
                // The connection comes from LogName and belongs to the caller. It must already be
                // open, because this method neither opens nor closes it, and only the command is
                // disposed.
                objDBConnection = (System.Data.SqlClient.SqlConnection)m_objLogName;
                objDBRecordSetCommand = new System.Data.SqlClient.SqlCommand(sSqlQuery, objDBConnection);
                for (int iIndex = 0; iIndex < p_vsValues.Length; iIndex++)
                {
                    // Names are built from the index, so index 0 gives @p0 to match the query's
                    // placeholders.
                    objDBRecordSetCommand.Parameters.AddWithValue("@p" + iIndex, p_vsValues[iIndex]);
                }
                objDBRecordSetCommand.ExecuteNonQuery();
            }
            catch (Exception LGCException)
            {
                throw LGCException;
            }
            finally
            {
                if (objDBRecordSetCommand != null)
                {
                    objDBRecordSetCommand.Dispose();
                }
            }
        }

        private void OpenOLEDB(string sOLEDBQuery, string[] p_vsValues)
        {
            System.Data.OleDb.OleDbConnection objDBConnection = null;
            System.Data.OleDb.OleDbCommand objDBRecordSetCommand = null;
            try
            {
                // As in OpenSql, the caller's open connection is used and is left open.
                objDBConnection = (System.Data.OleDb.OleDbConnection)m_objLogName;
                objDBRecordSetCommand = new System.Data.OleDb.OleDbCommand(sOLEDBQuery, objDBConnection);
                for (int iIndex = 0; iIndex < p_vsValues.Length; iIndex++)
                {
                    // Every parameter gets the same name; OLE DB ignores it and fills the ?
                    // markers in the order the parameters are added.
                    objDBRecordSetCommand.Parameters.AddWithValue("?", p_vsValues[iIndex]);
                }
                objDBRecordSetCommand.ExecuteNonQuery();
                
            }
            catch (Exception LGCException)
            {
                throw LGCException;
            }
            finally
            {
                if (objDBRecordSetCommand != null)
                {
                    objDBRecordSetCommand.Dispose();
                }
            }
        }

        public long DeleteEventLog(string p_vsLogName)
        {
            try
            {
                // The name is compared trimmed and lower-cased, so " System " is refused just like
                // "system". A null name throws a NullReferenceException to the caller.
                switch (p_vsLogName.ToLower().Trim())
                {
                    case "application":
                        throw (new Exception("Access denied to delete systems Application log"));
                    case "security":
                        throw (new Exception("Access denied to delete systems Security log"));
                    case "system":
                        throw (new Exception("Access denied to delete systems System log"));
                    default:
                        break;
                }
                // Any other name is deleted as given, after trimming, and 0 means success. Every
                // failure, including the refusals above, reaches the caller as an exception,
                // unlike WriteLog.
                System.Diagnostics.EventLog.Delete(p_vsLogName.Trim());
                return 0;
            }
            catch (Exception objLGCException)
            {
                throw objLGCException;
            }
        }

        /// <summary>
        /// Affects every instance, because the stop flag in FileLogHandler is static.
        /// </summary>
        public static void StopLogging()
        {
            FileLogHandler.StopThread();
        }
    }
}
