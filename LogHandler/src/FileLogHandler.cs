/*
 * Queues log entries from CLogHandler and appends them to a text file on a dedicated thread.
 * WriteToFile adds an entry to a shared pending list under a lock. The thread started in the
 * constructor wakes every 100 ms, moves everything pending into a local batch, and formats and
 * writes that batch outside the lock. The file path comes from the owning handler's LogName, with
 * a default under the application base directory when LogName is empty or its folder is not
 * writable. Handler properties such as UserName and ApplicationId are read at write time, not when
 * WriteLog was called, and StopThread ends the loop through a static flag.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace LogHandler
{
    internal class FileLogHandler
    {
        private System.Threading.Thread m_thrdFileLogWriter;
        /// <summary>
        /// Entries waiting for the writer thread. It is only touched while holding m_objSynch,
        /// because callers add from their own threads while the writer copies and clears it.
        /// </summary>
        private List<CLogDetail> m_objPendingLogs;
        private object m_objSynch;
        private CLogHandler m_objLogHandler;
        /// <summary>
        /// Static, so it is shared by every FileLogHandler: StopThread stops all writer threads at
        /// once, and constructing any new instance sets it back to false.
        /// </summary>
        private static bool m_bolStopThread;

        public FileLogHandler(CLogHandler p_vobjLogHandler)
        {
            m_objSynch = new object();
            m_bolStopThread = false;
            m_objPendingLogs = new List<CLogDetail>();
            // The thread is a foreground thread by default, so it keeps the process running until
            // StopThread is called.
            m_thrdFileLogWriter = new System.Threading.Thread(FileLogWrite); // Initialize thread with function FileLogWrite()
            m_thrdFileLogWriter.Start();
            m_objLogHandler = p_vobjLogHandler; // Set LogHandler object to internal object
        }

        /// <summary>
        /// Only enqueues and returns at once without touching the file, so a failure while writing
        /// the file is not reported to the caller of WriteLog.
        /// </summary>
        public void WriteToFile(CLogDetail p_vobjLogDetail)
        {
            lock (m_objSynch)
            {
                m_objPendingLogs.Add(p_vobjLogDetail);
            }
        }

        private void FileLogWrite()
        {
            // The batch list is reused on every pass and is touched only by this thread.
            List<CLogDetail> lstTemp = new List<CLogDetail>();
            bool bolLastPass = false;
            while (!bolLastPass)
            {
                // The flag is read before the copy, so the pass that sees StopThread still writes
                // what was queued before it, and then the loop ends.
                bolLastPass = m_bolStopThread;
                // Copying and clearing inside one lock means each entry lands either in this batch
                // or in a later one, so none is dropped between the copy and the clear or written
                // twice.
                lock (m_objSynch)
                {
                    for (int iIndex = 0; iIndex < m_objPendingLogs.Count; iIndex++) // Copies all logs to temp list
                    {
                        lstTemp.Add(m_objPendingLogs[iIndex]);  
                    }
                    
                    m_objPendingLogs.Clear(); // Clears PendingLog list
                }

                // The file is written after the lock is released, so callers of WriteToFile are
                // not held up by disk I/O.
                if (lstTemp.Count > 0)
                    WriteLogDetailsToFile(lstTemp); // Write all the logs to Log File recorded in temp list
                lstTemp.Clear();
                // Entries queued during the sleep are written together on the next pass.
                System.Threading.Thread.Sleep(100); // Sleep for 100 ms;
            }
        }

        private void WriteLogDetailsToFile(List<CLogDetail> p_vobjLogDetails)
        {
            try
            {
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                string[] lstrLogDetails = new string[p_vobjLogDetails.Count];
                string lsFilePath = "";
                string lsPath = "";

                // LogName is an object, and its string form is used as the full file path. For
                // example, a null or empty LogName gives the base directory plus
                // Logs\EventLog.txt.
                if (m_objLogHandler.LogName == null || string.IsNullOrEmpty(m_objLogHandler.LogName.ToString()))
                {
                    lsPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs" + Path.DirectorySeparatorChar + "EventLog.txt");                            
                }
                else
                    lsPath = Convert.ToString(m_objLogHandler.LogName);
            
                // The folder is created before validation, so ValidateLogPath's existence test
                // passes and its writability test decides whether the given path is kept. A name
                // with no folder (an event log name or a connection object) has nothing to create,
                // and a folder that cannot be created stays missing, so both fall back to the
                // default path.
                try
                {
                    if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(lsPath)) && !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(lsPath)))
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(lsPath));
                }
                catch (Exception)
                {
                }

                if (ValidateLogPath(lsPath))
                    lsFilePath = lsPath;
                else
                {
                     // Used when the given folder is read-only, denies writing, could not be made, or
                     // could not be checked.
                     lsPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs" + Path.DirectorySeparatorChar + "EventLog.txt");

                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(lsPath)))
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(lsPath));

                    lsFilePath = lsPath;                   
                }

                for (int iIndex = 0; iIndex < p_vobjLogDetails.Count; iIndex++)
                {
                    CLogDetail lobjLogDetail = p_vobjLogDetails[iIndex];
                    // Resetting Length reuses one builder for every entry.
                    str.Length = 0;
                    // Set only for entries rerouted after a database or event-log failure. The
                    // banner shows the reason text held in the inner exception, then the message
                    // of the error that made that write fail.
                    if (lobjLogDetail.CustomException != null)
                    { 
                        str.Append("\r\n========================================================================================");
                        str.Append("\r\n                        " + lobjLogDetail.CustomException.InnerException.Message + "                                     ");
                        str.Append("\r\n----------------------------------------------------------------------------------------");
                        str.Append("\r\nSystem Exception  : " + lobjLogDetail.CustomException.Message);
                    }
                    str.Append("\r\n=========================================================================================");
                    // This is the time of formatting, so it is slightly later than the WriteLog
                    // call. The AM/PM text follows the current culture.
                    str.Append("\r\nDateTime             : " + System.DateTime.Now.ToString("dd-MM-yyyy h:mm:ss tt"));
                    // Handler properties are read now, so a UserName or ApplicationId changed
                    // after WriteLog but before this pass shows up in the entry. Each value is
                    // tested for null and trimmed.
                    str.Append("\r\nUser/Machine Name    : " + (m_objLogHandler.UserName == null ? "" : m_objLogHandler.UserName.Trim()) + " / " + System.Net.Dns.GetHostName());
                    str.Append("\r\nApplication Id       : " + (m_objLogHandler.ApplicationId == null ? "" : m_objLogHandler.ApplicationId.Trim()));
                    str.Append("\r\nSeverityLevel        : " + (lobjLogDetail.SeverityLevel == null ? "" : lobjLogDetail.SeverityLevel.Trim()));
                    str.Append("\r\nError Number         : " + (lobjLogDetail.ErrorNumber == null ? "" : lobjLogDetail.ErrorNumber.Trim()));
                    str.Append("\r\nSrc/ModName/Event_Src: " + (lobjLogDetail.ErrorSource == null ? "" : lobjLogDetail.ErrorSource.Trim()) + " / " + (lobjLogDetail.ErrorModuleName == null ? "" : lobjLogDetail.ErrorModuleName.Trim()) + " / " + (m_objLogHandler.EventSource == null ? "" : m_objLogHandler.EventSource.Trim()));
                    str.Append("\r\nError Description    : " + (lobjLogDetail.ErrorDescription == null ? "" : lobjLogDetail.ErrorDescription.Trim()));
                    // Only the first level of InnerException is shown.
                    str.Append("\r\nInner Exception      : " + (lobjLogDetail.Exception == null ? "" : lobjLogDetail.Exception.InnerException == null ? "" : lobjLogDetail.Exception.InnerException.Message));
                    str.Append("\r\nSystem Exception     : " + (lobjLogDetail.Exception == null ? "" : lobjLogDetail.Exception.Message));
                    str.Append("\r\n=========================================================================================");

                    lstrLogDetails[iIndex] = str.ToString();
                }
                // Append creates the file when it is missing, and FileShare.ReadWrite lets other
                // readers and writers keep the file open meanwhile. The whole batch is written
                // while the file is open once.
                using (System.IO.FileStream lobjFileStream = new System.IO.FileStream(lsFilePath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
                {
                    System.IO.StreamWriter lobjStreamWriter = new System.IO.StreamWriter(lobjFileStream);
                    for (int iIndex = 0; iIndex < lstrLogDetails.Length; iIndex++)
                    {
                        lobjStreamWriter.WriteLine(lstrLogDetails[iIndex]);
                    }
                    lobjStreamWriter.Close();
                }
            }
            catch (Exception)
            {
                // This runs on the writer thread, where a rethrow would end the process. A batch
                // that cannot be written is dropped and the thread goes on with the next one.
            }
        }

        /// <summary>
        /// Returns true only when the folder exists, the path is not itself a folder, and IsWritable agrees. Any exception, for
        /// example from a malformed path, yields false and makes the caller use the default path.
        /// </summary>
        private bool ValidateLogPath(string p_vsPath)
        {
            try
            {
                // A folder standing at the file's own path (Mono's local event log makes one from
                // an event-log name that is a path) cannot take the entries either.
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(p_vsPath)) || System.IO.Directory.Exists(p_vsPath))
                {
                    return false;
                }

                if (!IsWritable(System.IO.Path.GetDirectoryName(p_vsPath)))
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool IsWritable(string p_vsPath)
        {
            try
            {
                // The attribute flags are tested by their text, so a folder carrying ReadOnly is
                // rejected.
                if (System.IO.File.GetAttributes(p_vsPath).ToString().ToLower().Contains("readonly"))
                {
                    return false;
                }

                System.Security.AccessControl.DirectorySecurity lobjSecurityRights = System.IO.Directory.GetAccessControl(p_vsPath);
                // Both explicit and inherited rules are read, with identities given as account
                // names.
                System.Security.AccessControl.AuthorizationRuleCollection rules = lobjSecurityRights.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                foreach (System.Security.AccessControl.FileSystemAccessRule rule in rules)
                {
                    // Every Deny rule counts, whatever account it names. A rule rejects the folder
                    // when its rights text contains a write right; for example, a Deny rule for
                    // AppendData gives false. Allow rules are not examined, so a folder with no
                    // matching Deny rule is treated as writable.
                    if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Deny)
                    {
                        if
                        (
                            rule.FileSystemRights.ToString().ToLower().Contains("writedata") ||
                            rule.FileSystemRights.ToString().ToLower().Contains("writeattributes") ||
                            rule.FileSystemRights.ToString().ToLower().Contains("writeextendedattributes") ||
                            rule.FileSystemRights.ToString().ToLower().Contains("appenddata") ||
                            rule.FileSystemRights.ToString().ToLower().Contains("write")
                          )
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (PlatformNotSupportedException)
            {
                // Mono keeps no access rules to read, so there the read-only test above decides.
                return true;
            }
            catch (Exception)
            {
                // Failing to read the attributes or the access rules also counts as not writable.
                return false;
            }
        }

        /// <summary>
        /// Sets the shared flag, so every writer thread finishes its current pass and then exits.
        /// </summary>
        public static void StopThread()
        {
            m_bolStopThread = true;
        }
    }
}
