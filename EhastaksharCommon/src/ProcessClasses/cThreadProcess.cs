/*
 * Signs and delivers the files of one document type. FileReadThreadManager expands the naming
 * template over a date range into wildcard searches, splits the matched files into contiguous
 * lots, starts one thread per lot on fnStartThreadOperation, polls availability flags every 500 ms
 * and reports totals through the OnThrdMgrCompleted callback. Each worker derives client code,
 * date and segment from a file name, checks them against the lookup tables, signs the file, then
 * mails it, copies it to FTP or web folders and moves files. Workers share counters, fiFiles, the
 * start-index array, the availability flags and the detail message, which is appended under
 * m_objDtlRtnMsgLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using CAPICOM;
using CallaLio;
using FTILemailing;
using ZalsaLix;
namespace EhastaksharCommon.ProcessClasses
{
    /// <summary>
    /// One instance serves one document type. The constructor captures the lookup tables, paths and
    /// signer. The string properties below act as settings: FileReadThreadManager reads them, and
    /// so do the worker threads it starts, so they need their values before that call.
    /// </summary>
    public class cThreadProcess
    {
        #region Public Member Variables
        /// <summary>
        /// Static, so it is shared by every instance and every thread of this class. The
        /// constructor and the final report both reset it to zero. Workers raise it once for each
        /// file that reaches a counted outcome, and the final report reconciles the mail, error and
        /// duplicate counts against it.
        /// </summary>
        public static long m_lTotalFilesProcessed = 0; 
        #endregion

        #region Public Attributes
        /// <summary>
        /// Compared with "Y" after Trim and ToUpper. It decides whether the dated "Original File"
        /// folder is created. It also decides whether each original is copied there and deleted
        /// from the source tree once every enabled delivery has succeeded.
        /// </summary>
        public string l_SchedulerMoveOriginal
        {
            get { return l_sSchedulerMoveOriginal; }
            set { l_sSchedulerMoveOriginal = value; }
        }
        /// <summary>
        /// Holds an exchange code or "ALL". "ALL" in any case turns &lt;Depository&gt; in the
        /// naming template into a wildcard, and any other value is inserted literally. When system
        /// param 22 is "Y" and this is neither "ALL" nor empty, files whose detected segment
        /// differs from it are skipped.
        /// </summary>
        public string l_SchedulerExchange
        {
            get { return l_sSchedulerExchange; }
            set { l_sSchedulerExchange = value; }
        }
        /// <summary>
        /// Mail is on when this upper-cases to "Y". Workers then build and send one message per
        /// file, the summary gains an emailed count, and the signed file may be copied into
        /// MailPath. The move step compares it with "Y" without upper-casing.
        /// </summary>
        public string l_SchedulerMail
        {
            get { return l_sSchedulerMail; }
            set { l_sSchedulerMail = value; }
        }
        /// <summary>
        /// When this upper-cases to "Y", FileReadThreadManager builds and creates the FTP folder
        /// from system param 24. Each worker then copies its signed file there and counts it as
        /// FTP-processed.
        /// </summary>
        public string l_SchedulerFTP
        {
            get { return l_sSchedulerFTP; }
            set { l_sSchedulerFTP = value; }
        }
        /// <summary>
        /// When this upper-cases to "Y", FileReadThreadManager builds the web download and view
        /// path templates from system param 25. Each worker then fills in the client code and
        /// segment and copies files into both folders.
        /// </summary>
        public string l_SchedulerWeb
        {
            get { return l_sSchedulerWeb; }
            set { l_sSchedulerWeb = value; }
        }
        /// <summary>
        /// When this upper-cases to "Y", dated FTIL, Original and Signature folders are created
        /// under the move root, and the outputs of each fully delivered file are copied there. It
        /// also turns off the copy into MailPath.
        /// </summary>
        public string l_SchedulerMoveToFolder
        {
            get { return l_sSchedulerMoveToFolder; }
            set { l_sSchedulerMoveToFolder = value; }
        }
        /// <summary>
        /// Run mode code. "P" limits the date range to the start date unless the application name
        /// is "eHastaksharDP". "R" skips the duplicate check, shortens the zero-file message, swaps
        /// the To/CC selection for two specific company names, and writes Status "R" with an empty
        /// OrgDocumentPath.
        /// </summary>
        public string l_RunMode
        {
            get { return l_sRunMode; }
            set { l_sRunMode = value; }
        }
        /// <summary>
        /// End of the date range as a parseable date string; empty means the current date only.
        /// FileReadThreadManager rewrites it in place in the system param 18 format, so after a run
        /// it holds the formatted text and no longer the value that was set.
        /// </summary>
        public string l_ToDate
        {
            get { return l_sToDate; }
            set { l_sToDate = value; }
        }
        /// <summary>
        /// Only the exact string "Y" adds the original source file to each mail's attachment list,
        /// after the signed file.
        /// </summary>
        public string l_AttachOrig
        {
            get { return l_sAttachOrig; }
            set { l_sAttachOrig = value; }
        }
        /// <summary>
        /// Folder that receives a copy of the signed file after mailing, when neither DelAfterMail
        /// nor MoveToFolder is "Y". It is also written as SignedDocumentPath in every mail row.
        /// </summary>
        public string l_MailPath
        {
            get { return l_sMailPath; }
            set { l_sMailPath = value; }
        }        
        /// <summary>
        /// When this upper-cases to "Y", the signed file is not copied into MailPath after mailing.
        /// That skipped copy is the only effect the shown code gives it.
        /// </summary>
        public string l_DelAfterMail
        {
            get { return l_sDelAfterMail; }
            set { l_sDelAfterMail = value; }
        }
        public string l_DelAfterWebFtp
        {
            get { return l_sDelAfterWebFtp; }
            set { l_sDelAfterWebFtp = value; }
        }
        /// <summary>
        /// Only the exact string "Y" bundles the mail attachments into one .zip named after the
        /// source file. That zip is deleted at the end of the file's processing.
        /// </summary>
        public string l_ZipAttach
        {
            get { return l_sZipAttach; }
            set { l_sZipAttach = value; }
        }
        /// <summary>
        /// Licence string handed to the Xceed component in ZipFile. If License rejects it, ZipFile
        /// returns false and the CAPICOM signing path reports a zipping error for that file.
        /// </summary>
        public string l_XceedLic
        {
            get { return l_sXceedLic; }
            set { l_sXceedLic = value; }
        }
        /// <summary>
        /// Only the exact string "Y" selects PDF mode. The search adds the extension ".pdf", files
        /// are signed with the PDF signer into *_Signed.PDF, and the web view copy is the signed
        /// PDF. The CAPICOM signing-time attribute is also not added at run start.
        /// </summary>
        public string l_PDFSigning
        {
            get { return l_sPDFSigning; }
            set { l_sPDFSigning = value; }
        }
        /// <summary>
        /// Log writing mode. "I" (any case, trimmed) writes the ErrorLog and tmp_PickNSend rows
        /// after each file. Any other value is forced to "C" when a worker starts, and the rows are
        /// then written once, when the worker's lot is done.
        /// </summary>
        public string l_DbLogEntryType
        {
            get { return l_sDbLogEntryType; }
            set { l_sDbLogEntryType = value; }
        }
        /// <summary>
        /// Number of files found for the whole date range. It is set before any worker starts and
        /// stays unchanged while they run.
        /// </summary>
        public int l_DocumentCnt
        {
            get { return l_iDocumentCnt; }

        }
        #endregion

        #region Private Member Variables
        /// <summary>
        /// Zip() result code treated as transient: ZipFile and ZipOrigFile retry the zip up to five
        /// more times only when the first attempt returns this value.
        /// </summary>
        private const int XceedZipRetryError = 518;
        private string l_sSchedulerMoveOriginal = "";
        private string l_sSchedulerExchange = "";
        private string l_sSchedulerMail = "";
        private string l_sSchedulerFTP = "";
        private string l_sSchedulerWeb = "";
        private string l_sSchedulerMoveToFolder = "";
        private string l_sRunMode = "";
        private string l_sToDate = "";
        /// <summary>
        /// These "N" defaults keep attaching the original, zipping attachments and PDF mode off
        /// until the properties are set.
        /// </summary>
        private string l_sAttachOrig = "N";
        private string l_sMailPath = "";
        private string l_sDelAfterMail = "N";
        private string l_sDelAfterWebFtp = "N";
        private string l_sZipAttach = "N";
        private string l_sPDFSigning = "N";
        private string l_sXceedLic = "";
        /// <summary>
        /// The "C" default means the ErrorLog and tmp_PickNSend rows are written once per worker,
        /// at the end of its lot.
        /// </summary>
        private string l_sDbLogEntryType = "C";
        private int l_iDocumentCnt;
        /// <summary>
        /// When true, a worker holds l_xLock while it fetches its empty dataset schema and while it
        /// adds FTP and web rows. When false those sections run without the lock. Outlook sending
        /// takes l_xLock regardless of this flag.
        /// </summary>
        private bool m_bUseMutex;
        /// <summary>
        /// Gates the schema fetch at worker start and the tmp_PickNSend rows for SMTP, FTP and web
        /// deliveries. The Outlook and MAPI rows are added without checking it.
        /// </summary>
        private bool m_bDoDbactions = true;
        /// <summary>
        /// Chooses the signing stack. True means p_DocSigner is a CAPICOM Signer and non-PDF files
        /// go through SignFile and ZipFile. False means it is an X509Certificate2 and non-PDF files
        /// go through SignFileNet and a gzip stream. PDF mode uses the PDF signer either way.
        /// </summary>
        private bool m_bFlagSupportBkwardComp;       
        public static string m_sToCCMail = "YY";
        /// <summary>
        /// When true, the whole signing block is skipped, yet the delivery steps still use the
        /// signed-file paths built for each file.
        /// </summary>
        private bool m_bNoSign;
        private string m_sDbLogXMLFilePath = "";
        /// <summary>
        /// Starts as "Y", but FileReadThreadManager overwrites it from the PDFPwdProtected setting
        /// and falls back to "N" when that key is absent. "Y" makes PDF signing protect the output
        /// with the client's decrypted password.
        /// </summary>
        private string m_sPDFPwdProtected = "Y";
        /// <summary>
        /// Seed passed to CEncryptDecrypDerivatives.Decrypt to recover each client's stored
        /// password before signing.
        /// </summary>
        private string m_sCapicomDecryptSeed = "";
        /// <summary>
        /// Name of the tmp_PickNSend column that receives the detected exchange segment;
        /// FileReadThreadManager sets it to "ExSegment".
        /// </summary>
        private string m_sExSegColumnName = "";
        private bool m_bSendEmail = true;

        /// <summary>
        /// One slot per configured thread. A slot stays null when no lot is left for it, and the
        /// manager nulls each slot once it sees that slot finished.
        /// </summary>
        private Thread[] m_objFileComprThreads;
        /// <summary>
        /// False while a slot's worker runs. The manager first sets every slot to true and flips
        /// one to false just before starting its thread. Each worker sets its flag back on its
        /// normal, early-return and exception exits, and the manager's poll finishes only when
        /// every entry is true.
        /// </summary>
        private bool[] m_bIsThreadAvailable;
        /// <summary>
        /// Per-slot connection references, all taken from CCommon's MyEhastaksharConnection, with
        /// the timeout property set to 30. A worker fetches its schema, checks unknown clients and
        /// writes its rows through its own slot, and sets the slot to null when it ends.
        /// </summary>
        private MatchConnection.Connection[] l_ArrcnDbEntries;
        /// <summary>
        /// First index into fiFiles for each slot's lot. With lot size 3 and 10 files, the started
        /// slots get 0, 3, 6 and 9. Each worker walks from its start to start plus lot size and
        /// skips indexes at or past fiFiles.Count.
        /// </summary>
        private int[] m_iFileInfoStartIndex;
        /// <summary>
        /// Receives the document type code, a success flag and the final message. It is called on
        /// the manager's thread at every ending of FileReadThreadManager: missing naming entry,
        /// naming error, zero files, status-update failure, completed run and exception.
        /// </summary>
        private dlgThrdMgr OnThrdMgrCompleted;
        /// <summary>
        /// Mail sender for param 26 modes "L" and "S". Each worker builds a new one at its start
        /// and sends through it.
        /// </summary>
        private Chilkat.MailMan l_objChilkatSMTP;
        /// <summary>
        /// True when the document note holds &lt;ClientCode&gt;, &lt;ClientName&gt; or
        /// &lt;Date&gt;. Workers then substitute those tokens into each mail body.
        /// </summary>
        private bool m_bReplaceEmailBody;
        /// <summary>
        /// Serializes Outlook sends across workers. When m_bUseMutex is true it also guards the
        /// schema fetch and the FTP and web row additions. A Mutex is owned by the thread that
        /// waited on it, so each release has to run on that same thread.
        /// </summary>
        private Mutex l_xLock = new Mutex();
        private int m_iTotalThreads;
        /// <summary>
        /// Overwritten by FileReadThreadManager: it equals the file count when there are fewer
        /// files than threads, and otherwise the file count divided by the thread count, rounded
        /// up.
        /// </summary>
        private int m_iFileLotSize;        
        /// <summary>
        /// Files matched over every date of the range, in search order. Workers only read it by
        /// index, and FileReadThreadManager sets it to null when it ends.
        /// </summary>
        private List<FileInfo> fiFiles = new List<FileInfo>();        
        /// <summary>
        /// Full document type name from the naming entry. With spaces removed it names the FTP and
        /// web subfolders, and it selects the mail subject label.
        /// </summary>
        private string m_sFullDoctype = "";
        /// <summary>
        /// Mail body text from the naming entry; it may contain placeholder tokens.
        /// </summary>
        private string m_sDocNote = "";
        /// <summary>
        /// Files from the extra-attachment folder, each preceded by "|", for example "|a|b" for two
        /// files. It is appended after another "|" to each mail's attachment list, and the empty
        /// pieces are dropped when that list is split.
        /// </summary>
        private string l_sExtraAttachments = "";
        private string m_sDocAttachment = "";
        /// <summary>
        /// m_sFileNameFormat holds the last expanded search pattern and appears in the zero-file
        /// message. m_sOrigFileNameFormat keeps the template with its placeholders, which workers
        /// use to locate the client code and date parts in each file name.
        /// </summary>
        private string m_sFileNameFormat = "";
        private string m_sOrigFileNameFormat = "";
        private string m_sDateFormat = "";
        /// <summary>
        /// Error text returned by the machine-status update. Any non-empty value aborts the run
        /// before threads start.
        /// </summary>
        private string m_sErrDesc = "";
        /// <summary>
        /// Detail log shared by all workers. Every worker append happens under m_objDtlRtnMsgLock,
        /// and the final report adds the whole log at the end of its message.
        /// </summary>
        private string l_sDtlRtnMsg = "";
        private readonly object m_objDtlRtnMsgLock = new object();
        /// <summary>
        /// Names mapped onto the two result sets of the schema query, so the DataSet tables can be
        /// reached as "ErrorLog" and "tmp_PickNSend".
        /// </summary>
        private string[] l_aTables = new string[] { "ErrorLog", "tmp_PickNSend" };
        private cSMTPEmail l_smEmail = new cSMTPEmail();
        /// <summary>
        /// Width of the client code and password fields used in signed-file headers and CAPICOM
        /// credentials. It comes from system param 43, and is 20 when that entry is missing or not
        /// a number.
        /// </summary>
        private Int32 m_iPwdLength;
        private string m_sSMTPServer = "";
        private int m_iSMTPServerPort = 25;
        /// <summary>
        /// Sender taken from field 10 of registration entry "1". Workers normalize it into a
        /// comma-separated list before using it for SMTP.
        /// </summary>
        private string m_sFromEmail = "";
        private string m_sMachineName = "";
        private string m_sCompanyName = "";
        private string m_sIssuedTo = "";
        private string m_sIssuedEmailId = "";
        /// <summary>
        /// Simple subject name of the signing certificate. It is set at run start and stored in the
        /// IssuedTo column of every delivery row.
        /// </summary>
        private string m_sCertIssuedTo = "";
        private string m_sDeliveryMode = "";
        private string m_sDoctypeCode = "";
        /// <summary>
        /// Run date as passed in. FileReadThreadManager parses it for the start of the range, then
        /// rewrites it in the param 18 format. The formatted text names the move subfolders and
        /// appears in messages.
        /// </summary>
        private string m_sCurrentDate = "";
        /// <summary>
        /// Padding of m_iPwdLength asterisks. Appending it and taking the first m_iPwdLength
        /// characters gives a fixed-width field: with width 5, "AB" becomes "AB***" and "ABCDEFG"
        /// becomes "ABCDE".
        /// </summary>
        private string l_sPwdStr = "";
        /// <summary>
        /// Root folder searched recursively for source files. Outside run mode "R" it is also
        /// recorded as OrgDocumentPath.
        /// </summary>
        private string m_sFromFilesFolderPath = "";
        /// <summary>
        /// Folder where every signed output of a file is written before being copied to the
        /// delivery folders.
        /// </summary>
        private string m_sFilesWorkingFolderPath = "";
        private string m_sMoveFilesFolderPath = "";
        private string m_sMoveFTILFilesFolderPath = "";
        private string m_sMoveOriginalFilesFolderPath = "";
        private string m_sMoveSignatureFilesFolderPath = "";
        /// <summary>
        /// Web path templates holding the '_ClientCode_' and DocType_ExSeg_DocType markers, which
        /// each worker replaces per file.
        /// </summary>
        private string m_sWebDownLoadPath = "";
        private string m_sWebViewPath = "";
        private string m_sFTPPath = "";
        /// <summary>
        /// Client table keyed by client code. Its string[] values are read at 1 (client number), 2
        /// (group number), 3 (To list), 4 (CC list), 5 (encrypted password), 6 (name), 10
        /// (want-to-send flag, "Y" to send) and 11 (two-letter To/CC selector).
        /// </summary>
        private Hashtable m_hClient = new Hashtable();
        /// <summary>
        /// Naming table keyed by document type code. Each string[] holds the file name template at
        /// 0, the mail note at 1, the full type name at 2 and the extra-attachment folder at 3.
        /// </summary>
        private Hashtable m_hDocNaming = new Hashtable();
        /// <summary>
        /// Registration table; key "1" is the only entry read. Its fields supply the sender (10),
        /// SMTP server (11), eml folder (13), Outlook password (15), SMTP user and password (25,
        /// 26) and the PDF signing settings (0, 3, 18 to 24).
        /// </summary>
        private Hashtable m_hClientRegistration = new Hashtable();
        /// <summary>
        /// System parameters keyed by number as a string, with the value at index 0: "18" date
        /// format, "22" segment-wise flag, "24" FTP root, "25" web root, "26" mail mode, "43"
        /// password width.
        /// </summary>
        private Hashtable m_hSystemParam = new Hashtable();
        /// <summary>
        /// File names already processed. Outside run mode "R", a source file whose name is a key
        /// here is skipped as a duplicate.
        /// </summary>
        private Hashtable m_hUserLog = new Hashtable();
        /// <summary>
        /// Segment table keyed "1", "2" and so on as strings. Element 0 is the text looked for in
        /// the folder path or file name, and element 1 is the download segment code.
        /// </summary>
        private Hashtable m_hExSeg = new Hashtable();
        /// <summary>
        /// Certificate for .NET CMS signing, set when backward compatibility is off.
        /// </summary>
        private X509Certificate2 m_objCert;
        /// <summary>
        /// CAPICOM signer, replaced by the passed signer when backward compatibility is on.
        /// </summary>
        private CAPICOM.Signer signer = new Signer();
        /// <summary>
        /// Signing-time attribute. It is stamped once at run start and re-added to the signer
        /// whenever SignFile has to rebuild its SignedData object.
        /// </summary>
        private CAPICOM.Attribute signingTime = new CAPICOM.Attribute();
        /// <summary>
        /// Per-instance delivery and outcome counters. Workers raise them, and the final report
        /// prints them.
        /// </summary>
        private long m_lTotalMailProcessed;
        private long m_lTotalWebProcessed;
        private long m_lTotalFTPProcessed;
        private long m_lTotalFilesError;
        private long m_lTotalFilesDuplicate;
        #endregion

        #region Constructor
        /// <summary>
        /// Captures the lookup tables and paths, and reads the sender and SMTP server from
        /// registration entry "1", so that entry must exist with at least 12 fields or the
        /// constructor throws. p_DocSigner must match p_bFlagSupportBkwardComp: a CAPICOM Signer
        /// when true, an X509Certificate2 when false, or the cast throws InvalidCastException.
        /// </summary>
        public cThreadProcess(string p_sDoctypeCode, string p_sCurrentDate, Hashtable p_hClient, Hashtable p_hDocNaming, Hashtable p_hClientRegistration
           , Hashtable p_hSystemParam, Hashtable p_hUserLog, Hashtable p_hListofSignature, Hashtable p_hExSeg, long p_iTotalThreads, long p_iFileLotSize, string p_sFilesFolderPath
           , string p_sFilesWorkingFolderPath, string p_sMoveFilesFolderPath, bool p_bFlagSupportBkwardComp,
           string p_sCapicomDecryptSeed, dlgThrdMgr p_OnThrdMgrCompleted, object p_DocSigner)
        {
            // Resetting the static total here means the count restarts whenever any instance is
            // built.
            m_lTotalFilesProcessed = 0;
            m_sDoctypeCode = p_sDoctypeCode;
            m_sCurrentDate = p_sCurrentDate;

            m_hClient = p_hClient;
            m_hDocNaming = p_hDocNaming;
            m_hClientRegistration = p_hClientRegistration;
            m_hSystemParam = p_hSystemParam;
            m_hUserLog = p_hUserLog;
            m_hExSeg = p_hExSeg;

            m_bFlagSupportBkwardComp = p_bFlagSupportBkwardComp;
            m_sCapicomDecryptSeed = p_sCapicomDecryptSeed;
            // Convert.ToInt32 throws OverflowException if either long is outside the int range.
            // The lot size stored here is recomputed by FileReadThreadManager in every case.
            m_iTotalThreads = Convert.ToInt32(p_iTotalThreads);
            m_iFileLotSize = Convert.ToInt32(p_iFileLotSize);
            m_sFromFilesFolderPath = p_sFilesFolderPath;
            m_sFilesWorkingFolderPath = p_sFilesWorkingFolderPath;
            m_sMoveFilesFolderPath = p_sMoveFilesFolderPath;
            m_sMachineName = Environment.MachineName;
            m_sFromEmail = ((string[])p_hClientRegistration["1"])[10];
            m_sSMTPServer = ((string[])p_hClientRegistration["1"])[11];
            // Only an entry keyed "Y" in the signature list is read, taking its fields 0, 1 and 3.
            // Without that entry the three issued-to fields stay empty.
            if (p_hListofSignature.Contains("Y"))
            {
                m_sIssuedTo = ((string[])p_hListofSignature["Y"])[0];
                m_sIssuedEmailId = ((string[])p_hListofSignature["Y"])[1];
                m_sCompanyName = ((string[])p_hListofSignature["Y"])[3];
            }
            // A present but non-numeric SMTPServerPort value makes TryParse fail, and the port
            // falls back to 25.
            if (!Int32.TryParse(ConfigurationManager.AppSettings.Get("SMTPServerPort").Trim(), out m_iSMTPServerPort))
                m_iSMTPServerPort = 25;
            l_smEmail = new cSMTPEmail();
            OnThrdMgrCompleted = p_OnThrdMgrCompleted;
            if (m_bFlagSupportBkwardComp)
            {
                signer = (Signer)p_DocSigner;
            }
            else
            {
                m_objCert = ((X509Certificate2)p_DocSigner);
            }
        }
        #endregion

        #region Public Member Functions
        /// <summary>
        /// Runs on the caller's thread and blocks until the workers finish. It reads settings,
        /// stamps the signer, collects matching files, sizes the lots, prepares output folders,
        /// marks the machine with status 'S', starts one thread per lot, then polls every 500 ms.
        /// Each exit reports through OnThrdMgrCompleted with a success flag.
        /// </summary>
        public void FileReadThreadManager()
        {
            string sMethodName = "cThreadProcess/FileReadThreadManager";
            Int32 iFileToProcessCntr = 0;
            Int32 iRowsAffected = 0;
            bool bAllThreadCompleted = false;
            try
            {
                // AppSettings.Get returns null for a missing key, so each value read here is
                // replaced with a default before later comparisons.
                m_sDbLogXMLFilePath = ConfigurationManager.AppSettings.Get("DbLogXMLFilePath");
                if (m_sDbLogXMLFilePath == null)
                    m_sDbLogXMLFilePath = "";

                m_sPDFPwdProtected = ConfigurationManager.AppSettings.Get("PDFPwdProtected");
                if (m_sPDFPwdProtected == null)
                    m_sPDFPwdProtected = "N";

                if (EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ApplicationName != "eHastaksharDP")
                    m_sExSegColumnName = "ExSegment";
                else
                    m_sExSegColumnName = "ExSegment";

                // Password-field width: system param 43 parsed after trimming, so " 12 " gives 12.
                // A missing entry or non-numeric text gives 20.
                if (m_hSystemParam.Contains("43"))
                {
                    if (!Int32.TryParse(((string[])m_hSystemParam["43"])[0].Trim(), out m_iPwdLength))
                        m_iPwdLength = 20;
                }
                else
                    m_iPwdLength = 20;

                // Builds the asterisk padding, for example 20 asterisks for width 20. A width of
                // zero or less leaves it empty.
                l_sPwdStr = "";
                for (Int32 lCntr = 0; lCntr < m_iPwdLength; lCntr++)
                {
                    l_sPwdStr += "*";
                }
                // In CAPICOM mode the certificate name comes from the signer, and the signing time
                // is fixed to the moment the run starts, so every file of this run carries the
                // same time. In PDF mode the attribute is prepared but not added to the signer
                // here.
                if (m_bFlagSupportBkwardComp)
                {
                    if (signer != null)
                    {
                        m_sCertIssuedTo = signer.Certificate.GetInfo(CAPICOM_CERT_INFO_TYPE.CAPICOM_CERT_INFO_SUBJECT_SIMPLE_NAME);
                    }
                    signingTime.Name = CAPICOM_ATTRIBUTE.CAPICOM_AUTHENTICATED_ATTRIBUTE_SIGNING_TIME;
                    signingTime.Value = System.DateTime.Now;
                    if (l_sPDFSigning != "Y")
                    {
                        signer.AuthenticatedAttributes.Add(signingTime);
                    }
                }
                else
                {
                    // In .NET mode the simple name comes from the certificate's subject, not its
                    // issuer.
                    if (m_objCert != null)
                    {
                        m_sCertIssuedTo = m_objCert.GetNameInfo(X509NameType.SimpleName, false);
                    }
                }

                // The arrays are sized to the configured thread count even when fewer lots are
                // needed; unused slots stay available.
                m_objFileComprThreads = new Thread[m_iTotalThreads];
                m_bIsThreadAvailable = new bool[m_iTotalThreads];
                m_iFileInfoStartIndex = new Int32[m_iTotalThreads];
                // Search root; the GetFiles calls below cover it and all of its subdirectories.
                DirectoryInfo di = new DirectoryInfo(m_sFromFilesFolderPath);
                m_sFileNameFormat = "";
                m_sDateFormat = "";
                m_sOrigFileNameFormat = "";
                m_sDocNote = "";
                m_sDocAttachment = "";
                m_sFullDoctype = "";
                string[] arrDocNaming = new string[3];

                try
                {
                    // A missing naming entry for this document type aborts the run with a failure
                    // callback before any thread starts.
                    if (m_hDocNaming.Contains(m_sDoctypeCode))
                    {
                        arrDocNaming = (string[])m_hDocNaming[m_sDoctypeCode];
                        m_sFullDoctype = arrDocNaming[2];
                        m_sDocNote = arrDocNaming[1];
                        // The placeholder check decides once per run whether mail bodies need
                        // token substitution.
                        if (m_sDocNote.Contains("<ClientCode>") || m_sDocNote.Contains("<ClientName>") || m_sDocNote.Contains("<Date>"))
                            m_bReplaceEmailBody = true;
                        m_sFileNameFormat = arrDocNaming[0];
                        // The table entry needs at least four elements; a shorter one throws here
                        // and ends the run through the naming-error catch below.
                        m_sDocAttachment = arrDocNaming[3].Trim();

                        // An empty to-date makes the range a single day.
                        if (l_sToDate == "")
                            l_sToDate = m_sCurrentDate;

                        DateTime dtStartDate, dtEndDate;
                        // Both dates are parsed with the current culture before either string is
                        // reformatted. Unparseable text throws into the naming-error catch.
                        dtStartDate = DateTime.Parse(m_sCurrentDate);
                        dtEndDate = DateTime.Parse(l_sToDate);
                        string sDateFormat = "";
                        // Param 18 picks the .NET pattern: "DDMMYYYY" in any case gives ddMMyyyy,
                        // "YYYYMMDD" gives yyyyMMdd, and any other value falls back to ddMMyyyy.
                        // Without param 18, sDateFormat stays empty, and DateTime.ToString("")
                        // uses the culture's general format for the <Date> and range tokens.
                        if (m_hSystemParam.Contains("18"))
                        {
                            m_sDateFormat = ((string[])m_hSystemParam["18"])[0];
                            if (m_sDateFormat.ToUpper() == "DDMMYYYY")
                                sDateFormat = "ddMMyyyy";
                            else if (m_sDateFormat.ToUpper() == "YYYYMMDD")
                                sDateFormat = "yyyyMMdd";
                            else
                                sDateFormat = "ddMMyyyy";

                            // From here m_sCurrentDate and l_sToDate hold formatted text, not
                            // parseable dates. The loop below uses the DateTime values parsed
                            // earlier.
                            m_sCurrentDate = DateTime.Parse(m_sCurrentDate).ToString(sDateFormat);
                            l_sToDate = DateTime.Parse(l_sToDate).ToString(sDateFormat);
                        }
                        else
                        {
                            l_sDtlRtnMsg += "\r\nSystem Param no 18 not found.";
                        }

                        // iCntr counts the underscore-separated parts of the template. For
                        // "CN_<ClientCode>_<Date>" it is 3, so of the files matching
                        // "CN_*_<date>.*" only names that also split into three parts are kept;
                        // "CN_A_B_<date>.pdf" splits into four and is dropped.
                        m_sOrigFileNameFormat = m_sFileNameFormat;
                        int iCntr = m_sOrigFileNameFormat.Split('_').Length;

                        // Run mode "P" outside the "eHastaksharDP" application collapses the range
                        // to the start date.
                        if (l_RunMode == "P" && EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ApplicationName != "eHastaksharDP")
                        {
                            dtEndDate = dtStartDate;
                        }

                        // One pass per day, with start and end included. Each pass rebuilds the
                        // pattern from the template: <Date> becomes that day, <StartDate> and
                        // <EndDate> the range ends, and <ClientCode>, <No>, <Custom1> and
                        // <Custom2> become "*". <Depository> depends on the exchange setting.
                        for (DateTime dtCurrdate = dtStartDate; dtCurrdate <= dtEndDate; dtCurrdate = dtCurrdate.AddDays(1))
                        {
                            m_sFileNameFormat = m_sOrigFileNameFormat;
                            m_sFileNameFormat = m_sFileNameFormat.Replace("<Date>", dtCurrdate.ToString(sDateFormat));
                            m_sFileNameFormat = m_sFileNameFormat.Replace("<ClientCode>", "*");
                            m_sFileNameFormat = m_sFileNameFormat.Replace("<EndDate>", dtEndDate.ToString(sDateFormat));
                            m_sFileNameFormat = m_sFileNameFormat.Replace("<No>", "*");
                            m_sFileNameFormat = m_sFileNameFormat.Replace("<Custom1>", "*");
                            m_sFileNameFormat = m_sFileNameFormat.Replace("<Custom2>", "*");
                            if (l_SchedulerExchange.ToUpper() == "ALL")
                            {
                                m_sFileNameFormat = m_sFileNameFormat.Replace("<Depository>", "*");
                            }
                            else
                            {
                                m_sFileNameFormat = m_sFileNameFormat.Replace("<Depository>", l_SchedulerExchange);
                            }
                            m_sFileNameFormat = m_sFileNameFormat.Replace("<StartDate>", dtStartDate.ToString(sDateFormat));
                            FileInfo[] fileArray = null;
                            // In PDF mode only names ending in ".pdf" are searched, and the
                            // pattern kept for messages gains that extension. Otherwise any
                            // extension matches. Both searches cover all subdirectories.
                            if (l_sPDFSigning == "Y")
                            {
                                fileArray = di.GetFiles(m_sFileNameFormat + ".pdf", SearchOption.AllDirectories);
                                m_sFileNameFormat = m_sFileNameFormat + ".pdf";
                            }
                            else
                            {
                                fileArray = di.GetFiles(m_sFileNameFormat + ".*", SearchOption.AllDirectories);
                            }

                            // A name containing "_Signed" anywhere is never collected. A template
                            // with no date token yields the same pattern every day, so over a
                            // range of several days the same file is added once for each day.
                            for (int i = 0; i <= fileArray.Length - 1; i++)
                            {
                                if (!fileArray[i].Name.Contains("_Signed"))
                                {
                                    if (iCntr == fileArray[i].Name.Split('_').Length)
                                    {
                                        fiFiles.Add(fileArray[i]);
                                    }
                                }
                            }
                            // A template with both range tokens covers the whole range in one
                            // pattern, so one pass is enough. If <Date> is also present, only the
                            // start day's files are collected.
                            if (m_sOrigFileNameFormat.Contains("<EndDate>") && m_sOrigFileNameFormat.Contains("<StartDate>"))
                            {
                                break;
                            }
                        }
                        // Counts every collected entry, including a file added on more than one
                        // day.
                        l_iDocumentCnt = fiFiles.Count;
                        di = null;
                    }
                    else
                    {
                        fiFiles = null;
                        OnThrdMgrCompleted(m_sDoctypeCode, false, "No Naming convention found for DocType:- " + m_sDoctypeCode + " in DocumentNaming table. Process aborted.\r\nServerName = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ServerName + "\r\nDatabase = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Database);
                        return;
                    }
                }
                catch (Exception exNaming)
                {
                    fiFiles = null;
                    OnThrdMgrCompleted(m_sDoctypeCode, false, "Error in settings in DocumentNaming table for DocType:- " + m_sDoctypeCode + ". Cannot continue process for document type " + m_sDoctypeCode + ", Process aborted. \r\nServerName = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ServerName + "\r\nDatabase = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Database + "\r\n" + exNaming.Message);
                    return;
                }

                // Finding no matching files is reported as success. Run mode "R" leaves the folder
                // path out of the message; both variants include the last pattern searched.
                if (fiFiles.Count <= 0)
                {
                    if (l_sRunMode == "R")
                    {
                        l_sDtlRtnMsg += "\r\nServerName = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ServerName + "\r\nDatabase = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Database + "\r\n\r\n" + "0 (Zero) files to process for document type:- " + m_sDoctypeCode + " for date:- '" + m_sCurrentDate + "' and for naming convention:- '" + m_sFileNameFormat + "'.";
                        OnThrdMgrCompleted(m_sDoctypeCode, true, "No files to process. Process ends.\r\n ========Message Log:======== \r\n" + l_sDtlRtnMsg);
                    }
                    else
                    {
                        l_sDtlRtnMsg += "\r\nServerName = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ServerName + "\r\nDatabase = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Database + "\r\n\r\n" + "0 (Zero) files to process for document type:- " + m_sDoctypeCode + " in folder path:- '" + m_sFromFilesFolderPath + "' for date:- '" + m_sCurrentDate + "' and for naming convention:- '" + m_sFileNameFormat + "'.";
                        OnThrdMgrCompleted(m_sDoctypeCode, true, "No files to process. Process ends.\r\n ========Message Log:======== \r\n" + l_sDtlRtnMsg);
                    }
                    fiFiles = null;
                    return;
                }

                // The lot size splits the files into contiguous ranges. With 3 files and 4 threads
                // it becomes 3, so the first thread takes all of them and no other thread starts.
                // With 10 files and 4 threads it is ceiling(10 / 4) = 3, giving lots that start at
                // 0, 3, 6 and 9, the last holding one file.
                if (fiFiles.Count < m_iTotalThreads)
                {
                    m_iFileLotSize = fiFiles.Count;
                }
                else
                {
                    int iTotalFiles;
                    iTotalFiles = fiFiles.Count;
                    // A thread count of zero reaches this division and throws
                    // DivideByZeroException, which the outer catch reports as a failure.
                    decimal dTotalFiles = iTotalFiles, dTotalThreads = m_iTotalThreads;

                    m_iFileLotSize = Int32.Parse(decimal.Ceiling(dTotalFiles / dTotalThreads).ToString());
                }

                // Web templates: the param 25 root, then the '_ClientCode_' marker, the document
                // type name without spaces, the DocType_ExSeg_DocType marker, and Download or
                // View. For root R and type "Contract Cum Bills", the download template is
                // R\'_ClientCode_'\ContractCumBills\DocType_ExSeg_DocType\Download\.
                if (l_sSchedulerWeb.ToUpper() == "Y")
                {
                    m_sWebDownLoadPath = ((string[])m_hSystemParam["25"])[0] + "\\'_ClientCode_'\\" + m_sFullDoctype.Replace(" ", "") + "\\DocType_ExSeg_DocType\\Download\\";
                    m_sWebViewPath = ((string[])m_hSystemParam["25"])[0] + "\\'_ClientCode_'\\" + m_sFullDoctype.Replace(" ", "") + "\\DocType_ExSeg_DocType\\View\\";
                }

                // FTP folder: the param 24 root, a backslash, the type name without spaces and
                // another backslash. The Replace then turns every doubled backslash anywhere in
                // the path into a single one, and the folder is created if it is absent.
                if (l_sSchedulerFTP.ToUpper() == "Y")
                {
                    m_sFTPPath = ((string[])m_hSystemParam["24"])[0] + "\\" + m_sFullDoctype.Replace(" ", "") + "\\";
                    m_sFTPPath = m_sFTPPath.Replace("\\\\", "\\");
                    if (!Directory.Exists(m_sFTPPath))
                    {
                        Directory.CreateDirectory(m_sFTPPath);
                    }
                }

                // Move folders are named with the formatted run date. "FTIL File\<date>\" and
                // "Signature File\<date>\" are created whenever moving is on; "Original
                // File\<date>\" is created only when originals are also moved.
                if (l_sSchedulerMoveToFolder.ToUpper() == "Y")
                {
                    m_sMoveFTILFilesFolderPath = Path.Combine(m_sMoveFilesFolderPath, "FTIL File\\" + m_sCurrentDate + "\\");
                    m_sMoveFTILFilesFolderPath = m_sMoveFTILFilesFolderPath.Replace("\\\\", "\\");
                    if (!Directory.Exists(m_sMoveFTILFilesFolderPath))
                    {
                        Directory.CreateDirectory(m_sMoveFTILFilesFolderPath);
                    }


                    m_sMoveOriginalFilesFolderPath = Path.Combine(m_sMoveFilesFolderPath, "Original File\\" + m_sCurrentDate + "\\");
                    m_sMoveOriginalFilesFolderPath = m_sMoveOriginalFilesFolderPath.Replace("\\\\", "\\");
                    if (!Directory.Exists(m_sMoveOriginalFilesFolderPath) && l_sSchedulerMoveOriginal.Trim().ToUpper() == "Y")
                    {
                        Directory.CreateDirectory(m_sMoveOriginalFilesFolderPath);
                    }

                    m_sMoveSignatureFilesFolderPath = Path.Combine(m_sMoveFilesFolderPath, "Signature File\\" + m_sCurrentDate + "\\");
                    m_sMoveSignatureFilesFolderPath = m_sMoveSignatureFilesFolderPath.Replace("\\\\", "\\");
                    if (!Directory.Exists(m_sMoveSignatureFilesFolderPath))
                    {
                        Directory.CreateDirectory(m_sMoveSignatureFilesFolderPath);
                    }

                }

                // Builds the extra-attachment list from the configured folder. A missing folder or
                // an empty setting adds nothing, and two files a and b give "|a|b".
                if (m_sDocAttachment.Trim() != "")
                {
                    if (Directory.Exists(m_sDocAttachment))
                    {
                        // Only files directly in the folder are listed; subfolders are not
                        // searched.
                        string[] arrFilesInDocAttachment = Directory.GetFiles(m_sDocAttachment, "*.*", SearchOption.TopDirectoryOnly);
                        if (arrFilesInDocAttachment.Length > 0)
                        {
                            for (int i = 0; i < arrFilesInDocAttachment.Length; i++)
                            {
                                l_sExtraAttachments = l_sExtraAttachments + "|" + arrFilesInDocAttachment[i];
                            }
                        }
                    }
                }


                // The machine is marked with status 'S' before any thread starts, with quotes in
                // the machine name doubled for the SQL text. A non-empty error text aborts the
                // run.
                iRowsAffected = 0;
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteNonQuery("stp_SetPickNSendMachineStatus '" + m_sMachineName.Replace("'", "''") + "','S'", ref iRowsAffected, ref m_sErrDesc);
                if (m_sErrDesc != "")
                {
                    l_sDtlRtnMsg += ".\r\nServerName = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ServerName + "\r\nDatabase = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Database + "\r\n\r\nError while Updating PickNSendMachineStatus table with status 'S'. ";
                    OnThrdMgrCompleted(m_sDoctypeCode, false, "Error while running process.\r\n ========Message Log:======== \r\n" + l_sDtlRtnMsg);
                    fiFiles = null;
                    return;
                }

                // Every slot is first marked available, so slots without a lot count as finished.
                // Lots are handed out in slot order, each one moving the next start index on by
                // the lot size, until that index reaches fiFiles.Count.
                l_ArrcnDbEntries = new MatchConnection.Connection[m_iTotalThreads];

                for (Int32 lCntr = 0; lCntr < m_iTotalThreads; lCntr++)
                {
                    m_bIsThreadAvailable[lCntr] = true;
                    l_ArrcnDbEntries[lCntr] = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection;
                    // Each slot's connection gets its timeout property set to 30 before the worker
                    // uses it.
                    l_ArrcnDbEntries[lCntr].ConnectionandCommandTimeOut = 30;
                    if (iFileToProcessCntr < fiFiles.Count)
                    {
                        m_iFileInfoStartIndex[lCntr] = iFileToProcessCntr;
                        iFileToProcessCntr = iFileToProcessCntr + m_iFileLotSize;
                        // The slot index is passed as the thread's start argument; it tells the
                        // worker which lot, availability flag and connection are its own.
                        m_objFileComprThreads[lCntr] = new Thread(fnStartThreadOperation);
                        m_bIsThreadAvailable[lCntr] = false;
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog("", sMethodName, "High", "", "Sending (thread)process started for doc type " + m_sDoctypeCode + ".", null);
                        m_objFileComprThreads[lCntr].Start(lCntr);
                    }
                }
                // Each poll walks the slots in order and stops at the first busy one, then sleeps
                // 500 ms. When every flag is true, the thread references are cleared and the
                // report is built.
                while (true)
                {
                    bAllThreadCompleted = false;
                    for (Int32 lCntr = 0; lCntr < m_iTotalThreads; lCntr++)
                    {
                        if (m_bIsThreadAvailable[lCntr])
                        {
                            bAllThreadCompleted = true;
                            m_objFileComprThreads[lCntr] = null;
                        }
                        else
                        {
                            bAllThreadCompleted = false;
                            break;
                        }
                    }
                    if (bAllThreadCompleted)
                    {
                        // fiFiles is released only after every worker has stopped reading it.
                        fiFiles = null;
                        string sMsg = "";

                        // The emailed count is reconciled to what remains after errors and
                        // duplicates. With 10 processed, 2 errors, 1 duplicate and 6 emailed the
                        // sum is 9, so the emailed count becomes 10 − 2 − 1 = 7. This runs even
                        // when mail is off, though the count is then not printed.
                        if ((m_lTotalMailProcessed + m_lTotalFilesError + m_lTotalFilesDuplicate) != m_lTotalFilesProcessed)
                        {
                            m_lTotalMailProcessed = m_lTotalFilesProcessed - m_lTotalFilesError - m_lTotalFilesDuplicate;
                        }

                        // The summary lists the processed count, then the emailed, FTP and web
                        // counts for the enabled channels, then the error and duplicate totals,
                        // and finally all worker detail lines.
                        sMsg = ((m_lTotalFilesProcessed <= 0) ? "No files to process. " : "") + "Process completed. \r\n ========Message Log:======== \r\nServerName = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ServerName + "\r\nDatabase = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Database + "\r\n\r\nTotal Files Processed :- " + m_lTotalFilesProcessed.ToString() + "\r\n" + ((l_sSchedulerMail.ToUpper() == "Y") ? "Total Files Emailed :- " + m_lTotalMailProcessed.ToString() + "\r\n" : "") + ((l_sSchedulerFTP.ToUpper() == "Y") ? "Total Files FTP :- " + m_lTotalFTPProcessed.ToString() + "\r\n" : "") + ((l_sSchedulerWeb.ToUpper() == "Y") ? "Total Files Web :- " + m_lTotalWebProcessed.ToString() + "\r\n" : "") + "\r\nTotal Files with Errors :- " + m_lTotalFilesError.ToString() + "\r\nTotal Duplicate Files :- " + m_lTotalFilesDuplicate.ToString() + "\r\n \r\n \r\n" + l_sDtlRtnMsg;
                        OnThrdMgrCompleted(m_sDoctypeCode, true, sMsg);
                        // The static total is cleared after reporting.
                        m_lTotalFilesProcessed = 0;
                        break;
                    }
                    System.Threading.Thread.Sleep(500);
                }

            }
            catch (Exception ex)
            {
                // Any exception escaping the steps above ends with a failure report carrying the
                // detail collected so far. Examples are a missing param 24 or 25 entry, a folder
                // that cannot be created or a thread that cannot start.
                OnThrdMgrCompleted(m_sDoctypeCode, false, "Exception error while processing for document type:- " + m_sDoctypeCode + ". Please check log files and contact support. \r\n ========Message Log:======== \r\nServerName = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ServerName + "\r\nDatabase = " + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Database + "\r\n\r\n" + l_sDtlRtnMsg + "\r\n Error:- " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Worker for one slot. It sets up a result DataSet and a mail transport, then processes
        /// each file of its lot inside a do/while(false) block, where every break abandons the rest
        /// of that file. Rows are written per file or once at the end, its log lines join the
        /// shared detail message, and it frees its slot last.
        /// </summary>
        private void fnStartThreadOperation(object p_vobjThreadIndex)
        {
            string sThreadMsgLog = "";
            string sDbErrMsg = "";
            string sTemp = "";
            // Holds the ErrorLog and tmp_PickNSend rows created by this worker. It is local, so
            // workers never share rows.
            DataSet l_dsDataSetInsert = new DataSet("InsertLogs");
            int iThreadIndex = Convert.ToInt32(p_vobjThreadIndex);
            MSMAPI.MAPISession objMAPISess = null;
            MSMAPI.MAPIMessages objMAPIMsg;
            StringBuilder sbClientCode = new StringBuilder();
            StringBuilder sbSoucePath = new StringBuilder();
            StringBuilder sbClientNo = new StringBuilder();
            StringBuilder sbClientGroupNo = new StringBuilder();
            StringBuilder sbClientEmailId = new StringBuilder();
            StringBuilder sbClientCCEmailId = new StringBuilder();
            StringBuilder sbClientPwd = new StringBuilder();
            StringBuilder sbClientName = new StringBuilder();
            string sFileName = "";
            string sFullFileName = "";
            string sSignedFileName = "";
            string sSignedFilePathFTIL = "";
            string sSignedFilePathOther = "";
            string sResultantSigningMessage = null;
            string sRetMsg = "";
            string[] sLocalArray = new string[1];
            string[] arrEmail = new string[1];
            string sDecrytedClientPWD = "";
            string sLocalExSegment = "";
            string sDownloadExSeg = "";
            // The user number is captured once per worker and stored as ProcessedBy in every
            // delivery row.
            string sProcessedBy = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo.ToString();
            int iIndexOfOrgFileNameFormatExSeg = 0;
            int iIndexOfOrgFileNameFormatDocDate = 0;
            string sZipFileNameAttached = "";
            string sNameAsPerReg = "";
            string sPdfCertificate = "";
            string sPdfSignContact = "";
            string sPdfSignLocation = "";
            string sPdfSignReason = "";
            string sEmailSubject = "";
            string sEmailBody = "";
            string sDocumentDate = "";
            string sTempDate;
            string sSegmentPrefix;
            string sDocType;
            string sFiletobeAttached;
            string sOutlookPwd;
            string sWebViewPath;
            string sWebDownloadPath;
            string[] sEmailToColl;
            string[] sEmailCcColl;
            int iCheckNull;
            // lRetValue keeps the PDF signer's init result. lr, lt, lb and ll hold the signature
            // rectangle read from registration fields 18 to 21.
            long lRetValue = -1;
            long lr = 0;
            long lt = 0;
            long lb = 0;
            long ll = 0;
            // Per-file delivery outcomes, reset before each file's signing. Later steps use them
            // to decide error counting and whether to move files.
            bool bSentonMail = false;
            bool bSentonWeb = false;
            bool bSentonFTP = false;
            bool bSignSuccess = false;
            try
            {
                // Fallback document date for rows logged before a file's own date is read. With
                // param 18 it is always today in ddMMyyyy: the "YYYYMMDD" branch formats yyyyMMdd
                // and then reorders it, taking characters 6–7 as day, 4–5 as month and 0–3 as
                // year.
                sDocumentDate = DateTime.Now.ToString();
                if (m_hSystemParam.Contains("18"))
                {
                    sTempDate = ((string[])m_hSystemParam["18"])[0];
                    if (sTempDate.ToUpper() == "DDMMYYYY")
                    {
                        sDocumentDate = DateTime.Now.ToString("ddMMyyyy");
                    }
                    else if (sTempDate.ToUpper() == "YYYYMMDD")
                    {
                        sDocumentDate = DateTime.Now.ToString("yyyyMMdd");
                        sDocumentDate = sDocumentDate.Substring(6, 2) + sDocumentDate.Substring(4, 2) + sDocumentDate.Substring(0, 4);
                    }
                    else
                    {
                        sDocumentDate = DateTime.Now.ToString("ddMMyyyy");
                    }
                }
                // With m_bUseMutex true, the schema fetch runs under l_xLock, which is released
                // after the fetch block.
                if (m_bUseMutex)
                {
                    l_xLock.WaitOne();
                }
                if (m_bDoDbactions)
                {
                    try
                    {
                        sDbErrMsg = "";
                        // The "where 1 = 2" queries return no rows, only the two tables' columns,
                        // so the DataSet gets the schema that the new rows below need. On a
                        // reported error the worker frees its slot, appends a failure line to the
                        // shared message and returns without touching its lot.
                        l_ArrcnDbEntries[iThreadIndex].GetDataset("select * from ErrorLog With (Nolock) where 1 = 2; Select * from tmp_PickNSend With (Nolock) where 1 = 2 ", MatchCommandType.TEXT, ref l_dsDataSetInsert, l_aTables, ref sDbErrMsg);
                        if (sDbErrMsg != "")
                        {
                            l_ArrcnDbEntries[iThreadIndex] = null;
                            m_bIsThreadAvailable[iThreadIndex] = true;
                            DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                            drow1["ClientCode"] = sbClientCode.ToString();
                            drow1["DocumentName"] = sbSoucePath.ToString();
                            drow1["DocumentDate"] = sDocumentDate;
                            drow1["Error"] = "FATAL Error while getting Dataset for ErrorLog and tmp_PickNSend table. Error:-" + sDbErrMsg;
                            l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while getting data from database. Process aborted. " + sDbErrMsg;
                            lock (m_objDtlRtnMsgLock)
                            {
                                l_sDtlRtnMsg = l_sDtlRtnMsg + "\r\n" + sThreadMsgLog + "\r\n";
                            }
                            return;
                        }
                    }
                    catch (Exception Ex)
                    {
                        l_ArrcnDbEntries[iThreadIndex] = null;
                        m_bIsThreadAvailable[iThreadIndex] = true;

                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while getting data from database. Process aborted. " + sDbErrMsg;
                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                        drow1["ClientCode"] = sbClientCode.ToString();
                        drow1["DocumentName"] = sbSoucePath.ToString();
                        drow1["DocumentDate"] = sDocumentDate;
                        drow1["Error"] = "FATAL Exception Error while getting Dataset for ErrorLog and tmp_PickNSend table. Error:-" + Ex.Message;
                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                        lock (m_objDtlRtnMsgLock)
                        {
                            l_sDtlRtnMsg = l_sDtlRtnMsg + "\r\n" + sThreadMsgLog + "\r\n";
                        }
                        return;
                    }
                }
                if (m_bUseMutex)
                {
                    l_xLock.ReleaseMutex();
                }
                if (l_sDbLogEntryType.ToUpper().Trim() != "I")
                    l_sDbLogEntryType = "C";

                // Mail transport setup from param 26, trimmed and in any case. "L" and "S" build a
                // Chilkat sender with and without SSL, and "M" opens a MAPI session. "O" needs no
                // setup here, and any other value or a missing entry sets nothing up.
                if (m_hSystemParam.Contains("26"))
                {
                    if (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "L")
                    {
                        // Normalizes the sender into a comma list: ';', '|' and spaces become
                        // commas, runs of commas collapse, and one leading and one trailing comma
                        // are removed, so " A; B|" becomes "A,B". A second pass gives the same
                        // result, so every worker repeating this on the shared field leaves the
                        // same value.
                        m_sFromEmail = m_sFromEmail == null ? "" : m_sFromEmail.Trim();
                        m_sFromEmail = m_sFromEmail.Replace(";", ",");
                        m_sFromEmail = m_sFromEmail.Replace("|", ",");
                        m_sFromEmail = m_sFromEmail.Replace(" ", ",");
                        while (m_sFromEmail.Contains(",,"))
                        {
                            m_sFromEmail = m_sFromEmail.Replace(",,", ",");
                        }
                        m_sFromEmail = m_sFromEmail == "," ? "" : m_sFromEmail;
                        m_sFromEmail = m_sFromEmail.EndsWith(",") == true ? m_sFromEmail.Substring(0, (m_sFromEmail.Length - 1)) : m_sFromEmail;
                        m_sFromEmail = m_sFromEmail.StartsWith(",") == true ? m_sFromEmail.Substring(1, (m_sFromEmail.Length - 1)) : m_sFromEmail;
                        // Unlocking: the CKString setting, with "___" turned into "<", is
                        // left-padded to 100 characters and decrypted with the Seed setting. An
                        // empty setting, or any exception on the way including a missing key,
                        // falls back to a fixed literal unlock string.
                        l_objChilkatSMTP = new Chilkat.MailMan();
                        l_objChilkatSMTP.SmtpHost = m_sSMTPServer;
                        l_objChilkatSMTP.SmtpPort = m_iSMTPServerPort;  
                        try
                        {
                            sTemp = ConfigurationManager.AppSettings.Get("CKString");
                            sTemp = sTemp.Replace("___", "<");
                            if (sTemp.Length > 0)
                            {
                                l_objChilkatSMTP.UnlockComponent(CEncryptDecrypDerivatives.Decrypt(sTemp.PadLeft(100, ' '), ConfigurationManager.AppSettings["Seed"].Trim()));
                            }
                            else
                                l_objChilkatSMTP.UnlockComponent("anything for 30-day trial");
                        }
                        catch { l_objChilkatSMTP.UnlockComponent("anything for 30-day trial"); }

                        // An authentication method is set only when SMTPAuthMethod is non-empty.
                        // Credentials come from registration fields 25 and 26, and only when field
                        // 25 is non-empty.
                        if (ConfigurationManager.AppSettings.Get("SMTPAuthMethod").Trim() != "")
                            l_objChilkatSMTP.SmtpAuthMethod = ConfigurationManager.AppSettings.Get("SMTPAuthMethod");
                        if (((string[])m_hClientRegistration["1"])[25].Trim() != "")
                        {
                            l_objChilkatSMTP.SmtpUsername = ((string[])m_hClientRegistration["1"])[25].Trim();
                            l_objChilkatSMTP.SmtpPassword = ((string[])m_hClientRegistration["1"])[26].Trim();
                        }
                        // Mode "L" turns SSL on; mode "S" below builds the same sender with SSL
                        // off.
                        l_objChilkatSMTP.SmtpSsl = true;
                    }
                    else if (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S")
                    {
                        m_sFromEmail = m_sFromEmail == null ? "" : m_sFromEmail.Trim();
                        m_sFromEmail = m_sFromEmail.Replace(";", ",");
                        m_sFromEmail = m_sFromEmail.Replace("|", ",");
                        m_sFromEmail = m_sFromEmail.Replace(" ", ",");
                        while (m_sFromEmail.Contains(",,"))
                        {
                            m_sFromEmail = m_sFromEmail.Replace(",,", ",");
                        }
                        m_sFromEmail = m_sFromEmail == "," ? "" : m_sFromEmail;
                        m_sFromEmail = m_sFromEmail.EndsWith(",") == true ? m_sFromEmail.Substring(0, (m_sFromEmail.Length - 1)) : m_sFromEmail;
                        m_sFromEmail = m_sFromEmail.StartsWith(",") == true ? m_sFromEmail.Substring(1, (m_sFromEmail.Length - 1)) : m_sFromEmail;

                        l_objChilkatSMTP = new Chilkat.MailMan();
                        l_objChilkatSMTP.SmtpHost = m_sSMTPServer;
                        try
                        {
                            sTemp = ConfigurationManager.AppSettings.Get("CKString");
                            sTemp = sTemp.Replace("___", "<");
                            if (sTemp.Length > 0)
                            {
                                l_objChilkatSMTP.UnlockComponent(CEncryptDecrypDerivatives.Decrypt(sTemp.PadLeft(100, ' '), ConfigurationManager.AppSettings["Seed"].Trim()));
                            }
                            else
                                l_objChilkatSMTP.UnlockComponent("anything for 30-day trial");
                        }
                        catch { l_objChilkatSMTP.UnlockComponent("anything for 30-day trial"); }

                        l_objChilkatSMTP.SmtpPort = m_iSMTPServerPort;
                        if (ConfigurationManager.AppSettings.Get("SMTPAuthMethod").Trim() != "")
                            l_objChilkatSMTP.SmtpAuthMethod = ConfigurationManager.AppSettings.Get("SMTPAuthMethod");
                        if (((string[])m_hClientRegistration["1"])[25].Trim() != "")
                        {
                            l_objChilkatSMTP.SmtpUsername = ((string[])m_hClientRegistration["1"])[25].Trim();
                            l_objChilkatSMTP.SmtpPassword = ((string[])m_hClientRegistration["1"])[26].Trim();
                        }
                        l_objChilkatSMTP.SmtpSsl = false;

                    }
                    else if (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "M")
                    {
                        // The MAPI sign-on uses empty credentials and turns off mail download; the
                        // session is signed off after the lot.
                        objMAPISess = new MSMAPI.MAPISession();
                        objMAPISess.UserName = "";
                        objMAPISess.Password = "";
                        objMAPISess.SignOn();
                        objMAPISess.DownLoadMail = false;
                    }
                }

                if (l_sPDFSigning == "Y")
                {
                    // PDF signing settings come from registration fields 22, 23, 0, 3 and 24. The
                    // four rectangle values in fields 18 to 21 must parse as integers, or the
                    // exception ends the whole worker through its outer catch.
                    sNameAsPerReg = ((string[])m_hClientRegistration["1"])[22].Trim();
                    sPdfCertificate = ((string[])m_hClientRegistration["1"])[23].Trim();
                    sPdfSignContact = ((string[])m_hClientRegistration["1"])[0].Trim();
                    sPdfSignLocation = ((string[])m_hClientRegistration["1"])[3].Trim();
                    sPdfSignReason = ((string[])m_hClientRegistration["1"])[24].Trim();
                    lr = Int64.Parse(((string[])m_hClientRegistration["1"])[18].Trim());
                    lt = Int64.Parse(((string[])m_hClientRegistration["1"])[19].Trim());
                    lb = Int64.Parse(((string[])m_hClientRegistration["1"])[20].Trim());
                    ll = Int64.Parse(((string[])m_hClientRegistration["1"])[21].Trim());
                }
                // Walks this slot's lot. For start 9, lot size 3 and 10 files, i runs from 9 to
                // 11, and only 9 is processed because of the Count check.
                for (int i = m_iFileInfoStartIndex[iThreadIndex]; i < (m_iFileInfoStartIndex[iThreadIndex] + m_iFileLotSize); i++)
                {
                    try
                    {
                        if (i < fiFiles.Count)
                        {
                            // The builders are reused across files, so each one is emptied before
                            // the new file's values go in.
                            sbSoucePath.Remove(0, sbSoucePath.Length);
                            sbClientCode.Remove(0, sbClientCode.Length);
                            sbClientNo.Remove(0, sbClientNo.Length);
                            sbClientGroupNo.Remove(0, sbClientGroupNo.Length);
                            sbClientEmailId.Remove(0, sbClientEmailId.Length);
                            sbClientCCEmailId.Remove(0, sbClientCCEmailId.Length);
                            sbClientPwd.Remove(0, sbClientPwd.Length);
                            sbClientName.Remove(0, sbClientName.Length);

                            // The full source path is kept for ErrorLog rows and as the file to
                            // sign.
                            sbSoucePath.Insert(0, fiFiles[i].FullName);
                            // Output names come from replacing the extension text. In PDF mode
                            // "X.pdf" gives "X_Signed.PDF" for both names. Otherwise "X.txt" gives
                            // "X_Signed.FTIL" and "X_Signed.txt". The case-sensitive
                            // "PDF"-to-"htm" swap turns "X.PDF" into "X_Signed.htm" but leaves
                            // "X.pdf" as "X_Signed.pdf". Replace acts on every occurrence, so the
                            // same text elsewhere in the name changes too.
                            if (l_sPDFSigning == "Y")
                            {
                                sFileName = fiFiles[i].Name.Replace(fiFiles[i].Extension, "_Signed.PDF");
                                sFullFileName = fiFiles[i].Name;
                                sSignedFileName = fiFiles[i].Name.Replace(fiFiles[i].Extension, "_Signed.PDF");
                                sSignedFilePathFTIL = Path.Combine(m_sFilesWorkingFolderPath, sFileName);
                                sSignedFilePathOther = Path.Combine(m_sFilesWorkingFolderPath, sSignedFileName);
                            }
                            else
                            {
                                sFileName = fiFiles[i].Name.Replace(fiFiles[i].Extension, "_Signed.FTIL");
                                sFullFileName = fiFiles[i].Name;
                                sSignedFileName = fiFiles[i].Name.Replace(fiFiles[i].Extension, "_Signed" + fiFiles[i].Extension);
                                sSignedFilePathFTIL = Path.Combine(m_sFilesWorkingFolderPath, sFileName);
                                sSignedFileName = sSignedFileName.Replace("PDF", "htm");
                                sSignedFilePathOther = Path.Combine(m_sFilesWorkingFolderPath, sSignedFileName);
                            }

                            // The do/while(false) body runs once. Each break skips the remaining
                            // steps for this file but still reaches the per-file log write after
                            // the block.
                            do
                            {
                                sSegmentPrefix = "";
                                try
                                {
                                    // Client code position: the template text before <ClientCode>
                                    // is counted in underscore parts. Prefix "CN_" is one part, so
                                    // part 1 of "CN_A123_<date>" is "A123". If the prefix does not
                                    // end in "_", its last piece is a literal attached to the
                                    // code: "CN_X<ClientCode>" removes one character, and an
                                    // attached <Depository> is replaced by a fixed four-letter
                                    // code, so four are removed.
                                    iIndexOfOrgFileNameFormatExSeg = m_sOrigFileNameFormat.IndexOf("<ClientCode>");
                                    sTemp = m_sOrigFileNameFormat.Substring(0, iIndexOfOrgFileNameFormatExSeg);
                                    string[] arrFileNameParts = sFullFileName.Replace(fiFiles[i].Extension, "").Split('_');
                                    if (sTemp.LastIndexOf("_") + 1 < sTemp.Length)
                                    {
                                        sSegmentPrefix = sTemp.Substring(sTemp.LastIndexOf("_") + 1);
                                        if (sSegmentPrefix == "<Depository>")
                                        {
                                            sSegmentPrefix = "NSDL";
                                        }
                                        sTemp = sTemp.Substring(0, sTemp.LastIndexOf("_") + 1);
                                        sbClientCode.Insert(0, arrFileNameParts[sTemp.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Length].Remove(0, sSegmentPrefix.Length));
                                    }
                                    else
                                    {
                                        sbClientCode.Insert(0, arrFileNameParts[sTemp.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Length]);
                                    }
                                }
                                catch (Exception ExceptionError)
                                {
                                    // Each log line carries the client code, file name, time, the
                                    // first enabled channel (Mail, then FTP, then Web, else "-"),
                                    // a status and a remark. A template without <ClientCode>, or a
                                    // file name with too few parts, throws above; the file is then
                                    // logged and skipped without raising any counter.
                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while extracting Client Code from filename. Document skipped. " + ExceptionError.Message;
                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                    drow1["ClientCode"] = sbClientCode.ToString();
                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                    drow1["DocumentDate"] = sDocumentDate;
                                    drow1["Error"] = "Exception error while extracting client code for client code:- '" + sbClientCode.ToString() + "' in file name:- " + sbSoucePath.ToString() + ". Error:- " + ExceptionError.Message;
                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                    break;
                                }
                                try
                                {
                                    // The document date is found the same way from <Date>, or from
                                    // <StartDate> when <Date> is absent; a template with neither
                                    // throws and the file is skipped. Template
                                    // "CN_<ClientCode>_<Date>" gives two prefix parts, so part 2
                                    // is taken.
                                    iIndexOfOrgFileNameFormatDocDate = m_sOrigFileNameFormat.IndexOf("<Date>");
                                    if (iIndexOfOrgFileNameFormatDocDate < 0)
                                        iIndexOfOrgFileNameFormatDocDate = m_sOrigFileNameFormat.IndexOf("<StartDate>");
                                    sTemp = m_sOrigFileNameFormat.Substring(0, iIndexOfOrgFileNameFormatDocDate);
                                    string[] arrFileNameParts = sFullFileName.Replace(fiFiles[i].Extension, "").Split('_');
                                    sDocumentDate = arrFileNameParts[sTemp.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Length];

                                    if (m_hSystemParam.Contains("18"))
                                    {
                                        sTempDate = ((string[])m_hSystemParam["18"])[0];

                                        // Only "YYYYMMDD" reorders the part into ddMMyyyy, taking
                                        // characters 6–7, 4–5 and 0–3. Any other format value
                                        // leaves the part as it is.
                                        if (sTempDate.ToUpper() != "DDMMYYYY" && sTempDate.ToUpper() == "YYYYMMDD")
                                        {
                                            sDocumentDate = sDocumentDate.Substring(6, 2) + sDocumentDate.Substring(4, 2) + sDocumentDate.Substring(0, 4);
                                        }
                                    }
                                    else
                                    {
                                        // Without param 18 the file is skipped, and no counter is
                                        // raised.
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Error while processing document date in filename because system param 18 not found. Document skipped.";
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "Exception error while processing Doc Date in file name:- '" + sbSoucePath.ToString() + ". Error:- system param 18 not found";
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                        break;
                                    }
                                }
                                catch (Exception ExceptionError)
                                {
                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while processing document date in file name. Document skipped. " + ExceptionError.Message;
                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                    drow1["ClientCode"] = sbClientCode.ToString();
                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                    drow1["DocumentDate"] = sDocumentDate;
                                    drow1["Error"] = "Exception error while processing Doc Date in file name:- '" + sbSoucePath.ToString() + ". Error:- " + ExceptionError.Message;
                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                    break;
                                }
                                try
                                {
                                    string[] arrClientDetails = new string[9];
                                    // Client lookup. A known client whose want-to-send flag is
                                    // anything but "Y" is skipped and counted as processed and as
                                    // an error.
                                    if (m_hClient.Contains(sbClientCode.ToString()))
                                    {
                                        arrClientDetails = (string[])m_hClient[sbClientCode.ToString()];
                                        if (arrClientDetails[10].ToString() != "Y")
                                        {
                                            DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                            drow1["ClientCode"] = sbClientCode.ToString();
                                            drow1["DocumentName"] = sbSoucePath.ToString();
                                            drow1["DocumentDate"] = sDocumentDate;
                                            drow1["Error"] = "Not WantToSend Client. ClientCode:- '" + sbClientCode.ToString() + "' in file name:- '" + sbSoucePath.ToString() + ". File not processed.";
                                            l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Client has Want-to-Send option disabled. File skipped.\r\n";

                                            m_lTotalFilesProcessed++;
                                            m_lTotalFilesError++;
                                            break;

                                        }
                                        // The client number goes into the ClientNo column of each
                                        // delivery row.
                                        sbClientNo.Insert(0, arrClientDetails[1].ToString());
                                        iCheckNull = 0;
                                        // A group number that does not parse as an int leaves the
                                        // builder empty, and the delivery rows later store DBNull
                                        // in GroupNo.
                                        if (int.TryParse(arrClientDetails[2].ToString().Trim(), out iCheckNull))
                                        {
                                            sbClientGroupNo.Insert(0, iCheckNull.ToString());
                                        }
                                        else
                                        {
                                            sbClientGroupNo.Remove(0, sbClientGroupNo.Length);
                                        }

                                        // For the two company names tested here, the two-letter
                                        // selector in field 11 picks the lists, and run mode "R"
                                        // swaps its meaning. In "R", "YN" sends only to CC and
                                        // "NY" only to To; otherwise "YN" sends only to To and
                                        // "NY" only to CC. Any other selector, and every other
                                        // company, uses both lists.
                                        if (EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Company.ToUpper() == "CONTOSO BROKING CO." || EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Company.ToUpper() == "FABRIKAM SOFTWARE CO.")
                                        {
                                            if (l_sRunMode == "R")
                                            {
                                                if (arrClientDetails[11].ToString() == "YN")
                                                {
                                                    sbClientEmailId.Insert(0, "");
                                                    sbClientCCEmailId.Insert(0, arrClientDetails[4].ToString());
                                                }
                                                else if (arrClientDetails[11].ToString() == "NY")
                                                {
                                                    sbClientEmailId.Insert(0, arrClientDetails[3].ToString());
                                                    sbClientCCEmailId.Insert(0, "");
                                                }
                                                else
                                                {
                                                    sbClientEmailId.Insert(0, arrClientDetails[3].ToString());
                                                    sbClientCCEmailId.Insert(0, arrClientDetails[4].ToString());
                                                }
                                            }
                                            else
                                            {
                                                if (arrClientDetails[11].ToString() == "YN")
                                                {
                                                    sbClientEmailId.Insert(0, arrClientDetails[3].ToString());
                                                    sbClientCCEmailId.Insert(0, "");
                                                }
                                                else if (arrClientDetails[11].ToString() == "NY")
                                                {
                                                    sbClientEmailId.Insert(0, "");
                                                    sbClientCCEmailId.Insert(0, arrClientDetails[4].ToString());
                                                }
                                                else
                                                {
                                                    sbClientEmailId.Insert(0, arrClientDetails[3].ToString());
                                                    sbClientCCEmailId.Insert(0, arrClientDetails[4].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            sbClientEmailId.Insert(0, arrClientDetails[3].ToString());
                                            sbClientCCEmailId.Insert(0, arrClientDetails[4].ToString());
                                        }
                                        // The stored password stays encrypted until signing; the
                                        // name fills <ClientName> in the mail body.
                                        sbClientPwd.Insert(0, arrClientDetails[5].ToString());
                                        sbClientName.Insert(0, arrClientDetails[6].ToString());
                                    }
                                    else
                                    {
                                        // An unknown client is checked against ClientMaster. A
                                        // count of 0 is logged as not found, and any other count
                                        // as outside the from-to filter. Every outcome of this
                                        // branch, including a database error, counts the file as
                                        // processed and as an error and skips it.
                                        try
                                        {
                                            object oClientCount = new Object();
                                            sDbErrMsg = "";
                                            // Quotes in the code are doubled for the SQL text, and
                                            // the comparison is made against the right-trimmed
                                            // stored code.
                                            l_ArrcnDbEntries[iThreadIndex].ExecuteScalarQuery("Select count(ClientCode) from ClientMaster With (Nolock)  where rtrim(ClientCode) = '" + sbClientCode.ToString().Trim().Replace("'", "''") + "'", ref oClientCount, ref sDbErrMsg);
                                            if (sDbErrMsg == "")
                                            {
                                                // The scalar has to arrive as a boxed int; any other
                                                // boxed type makes this unboxing throw, and the
                                                // catch below logs it.
                                                if ((int)oClientCount == 0)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Client not found in ClientMaster database. File Skipped.\r\n";
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Client not found in ClientMaster database for file name:- '" + sbSoucePath.ToString() + ". File not processed.";
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                                }
                                                else
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : NA.\tRemarks : Client not in from-to client filter. File Skipped.\r\n";
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Client not in from-to client filter. File name:- '" + sbSoucePath.ToString() + ". File not processed.";
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                }
                                            }
                                            else
                                            {
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while verifying client in database. File Skipped. " + sDbErrMsg;
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Fatal error while verifying client in database. File name:- '" + sbSoucePath.ToString() + ". File not processed.";
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                            }
                                        }
                                        catch (Exception Ex)
                                        {
                                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while verifying client in database. File Skipped. " + Ex.Message;
                                            DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                            drow1["ClientCode"] = sbClientCode.ToString();
                                            drow1["DocumentName"] = sbSoucePath.ToString();
                                            drow1["DocumentDate"] = sDocumentDate;
                                            drow1["Error"] = "Fatal error while verifying client in database. File name:- '" + sbSoucePath.ToString() + ". File not processed.";
                                            l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                        }
                                        m_lTotalFilesProcessed++;
                                        m_lTotalFilesError++;
                                        break;
                                    }
                                }
                                catch (Exception ExceptionError)
                                {
                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while getting Client details from database. File Skipped. " + ExceptionError.Message;
                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                    drow1["ClientCode"] = sbClientCode.ToString();
                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                    drow1["DocumentDate"] = sDocumentDate;
                                    drow1["Error"] = "Exception error while getting details for clientCode:- '" + sbClientCode.ToString() + "' in file name:- '" + sbSoucePath.ToString() + ". File not processed. Error:- " + ExceptionError.Message;
                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                    m_lTotalFilesProcessed++;
                                    m_lTotalFilesError++;
                                    break;

                                }
                                #region For NSE and BSE segmentwise (Except MAPIL)
                                try
                                {
                                    sLocalExSegment = "";
                                    sDownloadExSeg = "";
                                    // Segment detection walks the segment keys as strings from
                                    // Count − 1 down to 1, so with four entries it tries "3", "2"
                                    // and "1". The first entry whose text appears
                                    // case-insensitively in the folder path, or else in the file
                                    // name, supplies the segment and its download code. A key that
                                    // is absent throws into the catch below.
                                    for (int x = (m_hExSeg.Count - 1); x > 0; x--)
                                    {
                                        if ((fiFiles[i].Directory.FullName.Trim().ToUpper()).Contains(((string[])m_hExSeg[x.ToString()])[0].Trim().ToUpper()))
                                        {
                                            sLocalExSegment = ((string[])m_hExSeg[x.ToString()])[0].Trim();
                                            sDownloadExSeg = ((string[])m_hExSeg[x.ToString()])[1].Trim();
                                            break;
                                        }
                                        else if (sFullFileName.ToUpper().Contains(((string[])m_hExSeg[x.ToString()])[0].Trim().ToUpper()))
                                        {
                                            sLocalExSegment = ((string[])m_hExSeg[x.ToString()])[0].Trim();
                                            sDownloadExSeg = ((string[])m_hExSeg[x.ToString()])[1].Trim();
                                            break;
                                        }
                                    }
                                    // A download code that is not part of the configured ExSeg
                                    // constant clears both values, so the file is handled as
                                    // having no segment.
                                    if (sDownloadExSeg != "" && !(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg.Trim().Contains(sDownloadExSeg)))
                                    {
                                        sLocalExSegment = "";
                                        sDownloadExSeg = "";
                                    }

                                    if (m_hSystemParam.Contains("22"))
                                    {
                                        // With segment-wise mode "Y" and a specific exchange
                                        // filter, a file with no detected segment takes the
                                        // filter's value, and a file with a different segment is
                                        // skipped without raising any counter.
                                        if (((string[])m_hSystemParam["22"])[0] == "Y" && l_sSchedulerExchange.Trim().ToUpper() != "ALL" && l_sSchedulerExchange.Trim().ToUpper() != "")
                                        {
                                            if (sLocalExSegment == "")
                                            {
                                                sLocalExSegment = l_sSchedulerExchange.Trim().ToUpper();
                                            }

                                            if (sLocalExSegment.Trim().ToUpper() != l_sSchedulerExchange.Trim().ToUpper())
                                            {
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Exchange:- " + sLocalExSegment.Trim().ToUpper() + " in filename is not in exchange filter criteria. File Skipped.\r\n";
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Exchange '" + sLocalExSegment.Trim().ToUpper() + "' in file name:- '" + sbSoucePath.ToString() + "' not as exchange filter criteria:-'" + l_sSchedulerExchange.Trim().ToUpper() + "'. File not processed. ";
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A missing param 22 only logs a note row for this file
                                        // and lets it continue.
                                        sThreadMsgLog += "\r\nSystem param 22(Download Segmentwise) not set in database. Will process all files.";
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "System param 22(Download Segmentwise) not set in database. Will process all files.";
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                    }
                                }
                                catch (Exception ExceptionError)
                                {
                                    // An exception during segment detection also skips the file
                                    // without raising a counter.
                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while verifying exchange/Segment code in file name. File Skipped. " + ExceptionError.Message;
                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                    drow1["ClientCode"] = sbClientCode.ToString();
                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                    drow1["DocumentDate"] = sDocumentDate;
                                    drow1["Error"] = "Exception error while verifying exchange/Segment code in file name:- '" + sbSoucePath.ToString() + "'. File not processed. Error:- " + ExceptionError.Message;
                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                    break;

                                }
                                #endregion
                                // Outside run mode "R", a file name already in the user log is
                                // skipped and counted as processed and as a duplicate. An
                                // exception during the check counts it as processed, error and
                                // duplicate.
                                if (l_sRunMode != "R")
                                {
                                    try
                                    {
                                        if (m_hUserLog.Contains(sFullFileName))
                                        {
                                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : File already processed. File Skipped.\r\n";
                                            DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                            drow1["ClientCode"] = sbClientCode.ToString();
                                            drow1["DocumentName"] = sbSoucePath.ToString();
                                            drow1["DocumentDate"] = sDocumentDate;
                                            drow1["Error"] = "File already processed. Skipping file name:- '" + sbSoucePath.ToString() + ". File not processed.";
                                            l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                            m_lTotalFilesProcessed++;
                                            m_lTotalFilesDuplicate++;
                                            break;

                                        }
                                    }

                                    catch (Exception ExceptionError)
                                    {
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while checking file for duplication. Skipping file. " + ExceptionError.Message;
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "Exception error while checking file for duplication. Skipping file name:- " + sbSoucePath.ToString() + ". Error:- " + ExceptionError.Message;
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                        m_lTotalFilesProcessed++;
                                        m_lTotalFilesError++;
                                        m_lTotalFilesDuplicate++;
                                        break;
                                    }
                                }
                                // From this point the file counts once as processed, whatever the
                                // delivery outcome.
                                m_lTotalFilesProcessed++;
                                bSentonMail = false;
                                bSentonWeb = false;
                                bSentonFTP = false;
                                bSignSuccess = false;
                                //Sign the file
                                if (!m_bNoSign)
                                {
                                    sResultantSigningMessage = "";
                                    // Signing needs the client's stored password. A value shorter
                                    // than 100 characters is left-padded with spaces to 100 before
                                    // decryption. An empty password or a decryption failure fails
                                    // the signing step.
                                    if (sbClientPwd.ToString().Trim() != "")
                                    {
                                        try
                                        {
                                            if (sbClientPwd.ToString().Length < 100)
                                                sDecrytedClientPWD = CEncryptDecrypDerivatives.Decrypt(sbClientPwd.ToString().PadLeft(100, ' '), m_sCapicomDecryptSeed);
                                            else
                                                sDecrytedClientPWD = CEncryptDecrypDerivatives.Decrypt(sbClientPwd.ToString(), m_sCapicomDecryptSeed);
                                            bSignSuccess = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            sResultantSigningMessage = "Error while getting client Password in ClientMaster. " + ex.Message + ".";
                                            bSignSuccess = false;
                                        }
                                    }
                                    else
                                    {
                                        sResultantSigningMessage = "Client Password in ClientMaster cannot be blank.";
                                        bSignSuccess = false;
                                    }

                                    if (bSignSuccess)
                                    {
                                        if (l_sPDFSigning == "Y")
                                        {
                                            // PDF signing: InitSignPDF must return 0 before the
                                            // rectangle and signature are applied. An all-zero
                                            // rectangle from registration is replaced by (0, 0,
                                            // 100, 50). With PDFPwdProtected "Y", the decrypted
                                            // client password protects the output.
                                            FTILPDFSigning.SignPDF oPdfSign = new FTILPDFSigning.SignPDF();
                                            lRetValue = -1;
                                            // If InitSignPDF throws, lRetValue stays -1, and the
                                            // else branch below replaces the exception text with
                                            // "-1. Error while setting PDF signer.".
                                            try
                                            {
                                                lRetValue = oPdfSign.InitSignPDF(sbSoucePath.ToString(), sSignedFilePathFTIL, sNameAsPerReg, sPdfCertificate);
                                            }
                                            catch (Exception ex)
                                            {
                                                sResultantSigningMessage = "Error while setting PDF signer. " + ex.Message + ".";
                                                bSignSuccess = false;
                                            }

                                            if (lRetValue == 0)
                                            {
                                                try
                                                {
                                                    if (lr == 0 && lt == 0 && lb == 0 && ll == 0)
                                                    {
                                                        oPdfSign.SetSignatureLocation(0, 0, 100, 50);
                                                    }
                                                    else
                                                    {
                                                        oPdfSign.SetSignatureLocation(lr, lt, lb, ll);
                                                    }
                                                    if (m_sPDFPwdProtected.Trim().ToUpper() == "Y")
                                                    {
                                                        oPdfSign.Sign(sPdfSignReason, sPdfSignContact, sPdfSignLocation, true, true, sDecrytedClientPWD.Trim());
                                                    }
                                                    else
                                                    {
                                                        oPdfSign.Sign(sPdfSignReason, sPdfSignContact, sPdfSignLocation, true, false, "");
                                                    }
                                                    bSignSuccess = true;
                                                }
                                                catch (Exception ex)
                                                {
                                                    sResultantSigningMessage = "(PDF). " + ex.Message + ".";
                                                    bSignSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                // Return code -1100 gets a message about the
                                                // certificate password; any other non-zero code gets
                                                // a generic one.
                                                sResultantSigningMessage = lRetValue.ToString() + ((lRetValue == -1100) ? ". Incorrect PDF Certificate password. Check Registration details." : ". Error while setting PDF signer.");
                                                bSignSuccess = false;
                                            }
                                        }
                                        else if (!m_bFlagSupportBkwardComp)
                                        {
                                            // .NET signing: the whole source is read, wrapped in
                                            // an attached CMS signature by SignFileNet, and
                                            // written through gzip to the *_Signed.FTIL path.
                                            try
                                            {
                                                // The file is opened read-only with read sharing and
                                                // read into a buffer sized to its length.
                                                FileStream objInFileStream = new FileStream(sbSoucePath.ToString(), FileMode.Open, FileAccess.Read, FileShare.Read);
                                                byte[] toBeSigned = new byte[objInFileStream.Length];
                                                byte[] signedContent = null;
                                                objInFileStream.Read(toBeSigned, 0, toBeSigned.Length);
                                                objInFileStream.Close();
                                                objInFileStream = null;

                                                if (SignFileNet(ref toBeSigned, ref signedContent, out sResultantSigningMessage))
                                                {
                                                    // The output buffer is sized to the signed length
                                                    // plus twice the width. The gzip stream is closed
                                                    // before the file stream, so the compressed data is
                                                    // flushed into the file.
                                                    using (FileStream outfilestream = new FileStream(sSignedFilePathFTIL, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, signedContent.Length + m_iPwdLength + m_iPwdLength))
                                                    using (GZipStream zip = new GZipStream(outfilestream, CompressionMode.Compress))
                                                    {
                                                        // The gzip payload starts with a header of 2 ×
                                                        // m_iPwdLength characters: the client code, then the
                                                        // decrypted password, each padded with asterisks or
                                                        // cut to the width. With width 20, code "AB12"
                                                        // becomes "AB12" followed by 16 asterisks. The
                                                        // encoded signature follows the header.
                                                        zip.Write(Encoding.Default.GetBytes(((sbClientCode.ToString().Trim() + l_sPwdStr).Substring(0, m_iPwdLength) + (sDecrytedClientPWD.Trim() + l_sPwdStr).Substring(0, m_iPwdLength)).ToCharArray()), 0, m_iPwdLength + m_iPwdLength);
                                                        zip.Write(signedContent, 0, signedContent.Length);
                                                        zip.Close();
                                                        outfilestream.Close();
                                                    }
                                                    bSignSuccess = true;
                                                }
                                                else
                                                {
                                                    bSignSuccess = false;
                                                    sResultantSigningMessage = "(DotNet). " + sResultantSigningMessage + ".";
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                bSignSuccess = false;
                                                sResultantSigningMessage = "(DotNet). " + ex.Message + ".";
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // CAPICOM signing writes content and signature
                                                // together, base64-encoded, to the other signed
                                                // path, using the padded client code and password as
                                                // credentials. ZipFile then password-zips it into a
                                                // file with the same base name and extension .FTIL.
                                                // So "X_Signed.txt" in the working folder becomes
                                                // "X_Signed.FTIL", the path that mail and the later
                                                // copies use.
                                                if (SignFile(sbSoucePath.ToString(), sSignedFilePathOther, false, false, "", "_s.txt", signer, out sResultantSigningMessage, (sbClientCode.ToString().Trim() + l_sPwdStr).Substring(0, m_iPwdLength), (sDecrytedClientPWD.Trim() + l_sPwdStr).Substring(0, m_iPwdLength), true, "", "", "", ZalsaLix.Common.CDSF_HASH_ALGORITHM.HASH_ALGORITHM_SHA1, ZalsaLix.Common.CDSF_ENCRYPTION_ALGORITHM.ENCRYPTION_ALGORITHM_DES, true))
                                                {
                                                    if (!ZipFile(sSignedFilePathOther, (sDecrytedClientPWD.Trim() + l_sPwdStr).Substring(0, m_iPwdLength), out sResultantSigningMessage))
                                                    {
                                                        bSignSuccess = false;
                                                        sResultantSigningMessage = "(Capicom). Error while zipping signed file. " + sResultantSigningMessage + ".";
                                                    }
                                                    else
                                                    {
                                                        bSignSuccess = true;
                                                    }
                                                }
                                                else
                                                {
                                                    bSignSuccess = false;
                                                    sResultantSigningMessage = "(Capicom). " + sResultantSigningMessage + ".";
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                bSignSuccess = false;
                                                sResultantSigningMessage = "(Capicom). " + ex.Message + ".";
                                            }
                                        }
                                    }
                                    // A signing failure counts as an error and skips every
                                    // delivery for this file.
                                    if (!bSignSuccess)
                                    {
                                        m_lTotalFilesError++;
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Error while signing file. File Skipped. Error: " + sResultantSigningMessage;
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "Unsuccessful while signing  for file:-" + sbSoucePath.ToString() + ". File Skipped. Error:- " + sResultantSigningMessage;
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                        break;
                                    }
                                }
                                // Email. code 
                                if (l_sSchedulerMail.ToUpper() == "Y")
                                {
                                    // Mail subject label. Contracts, Bills and Contract Cum Bills
                                    // map to labels of their own; every other name, listed or not,
                                    // becomes its own upper-cased, trimmed text. The subject is
                                    // the label, ": " and the source file name.
                                    sDocType = "";
                                    if (m_sFullDoctype.ToUpper().Trim() == "Contracts".ToUpper())
                                    {
                                        sDocType = "CONTRACT NOTE";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "Bills".ToUpper())
                                    {
                                        sDocType = "BILL";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "Contract Cum Bills".ToUpper())
                                    {
                                        sDocType = "CONTRACT NOTE CUM BILL";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "Ledger".ToUpper())
                                    {
                                        sDocType = "LEDGER";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "Net Position".ToUpper())
                                    {
                                        sDocType = "NET POSITION";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "Margin Statement".ToUpper())
                                    {
                                        sDocType = "MARGIN STATEMENT";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "Other Documents".ToUpper())
                                    {
                                        sDocType = "OTHER DOCUMENTS";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "DP Statement".ToUpper())
                                    {
                                        sDocType = "DP STATEMENT";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "STT Annexure".ToUpper())
                                    {
                                        sDocType = "STT ANNEXURE";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "SECURITIES LEDGER".ToUpper())
                                    {
                                        sDocType = "SECURITIES LEDGER";
                                    }
                                    else if (m_sFullDoctype.ToUpper().Trim() == "STATEMENT OF SECURITIES".ToUpper())
                                    {
                                        sDocType = "STATEMENT OF SECURITIES";
                                    }
                                    else
                                    {
                                        sDocType = (m_sFullDoctype.ToUpper()).Trim();
                                    }
                                    sEmailSubject = sDocType + ": " + sFullFileName;
                                    sEmailBody = m_sDocNote;
                                    // Token substitution expects the document date in ddMMyyyy:
                                    // "<Date>" becomes dd/MM/yyyy, built from characters 0–1, 2–3
                                    // and 4–7. A shorter date string throws, and the per-file
                                    // catch logs the failure.
                                    if (m_bReplaceEmailBody)
                                    {
                                        sEmailBody = sEmailBody.Replace("<ClientCode>", sbClientCode.ToString());
                                        sEmailBody = sEmailBody.Replace("<ClientName>", sbClientName.ToString());
                                        sEmailBody = sEmailBody.Replace("<Date>", sDocumentDate.Substring(0, 2) + "/" + sDocumentDate.Substring(2, 2) + "/" + sDocumentDate.Substring(4, 4));
                                    }
                                    if (m_hSystemParam.Contains("26"))
                                    {
                                        // With neither a To nor a CC address, the file counts as
                                        // an error and no message is built. This check, and every
                                        // sending mode, needs param 26; without that entry the
                                        // file becomes an error in the final else branch.
                                        if (sbClientEmailId.ToString().Trim() == "" && sbClientCCEmailId.ToString().Trim() == "")
                                        {
                                            m_lTotalFilesError++;
                                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Error while emailing file. No To or CC email id found for this client.";
                                            DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                            drow1["ClientCode"] = sbClientCode.ToString();
                                            drow1["DocumentName"] = sbSoucePath.ToString();
                                            drow1["DocumentDate"] = sDocumentDate;
                                            drow1["Error"] = "Error while emailing file. No To or CC email id found for this client.";
                                            l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                        }
                                        else if (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "L")
                                        {
                                            // Chilkat path with SSL. The message requests a return
                                            // receipt, and it gets an HTML body only when the note
                                            // contains "<HTML>" in any case.
                                            try
                                            {
                                                Chilkat.Email oMessage;
                                                oMessage = new Chilkat.Email();
                                                oMessage.From = m_sFromEmail.Trim();
                                                oMessage.Subject = sEmailSubject;
                                                if (sEmailBody.ToUpper().Contains("<HTML>"))
                                                {
                                                    oMessage.SetHtmlBody(sEmailBody);
                                                }
                                                else
                                                {
                                                    oMessage.Body = sEmailBody;
                                                }
                                                // AddMultipleTo takes the whole To list in one call;
                                                // the CC list is added only when it has text.
                                                oMessage.AddMultipleTo(sbClientEmailId.ToString());
                                                if (sbClientCCEmailId.ToString().Trim().Length > 0)
                                                    oMessage.AddMultipleCC(sbClientCCEmailId.ToString().Trim());
                                                oMessage.ReturnReceipt = true;
                                                // Attachment list separated by "|": the signed FTIL
                                                // file, then the source file when AttachOrig is "Y",
                                                // then the extra files. With zipping on they go into
                                                // one zip beside the source file. If ZipOrigFile
                                                // returns false they are attached one by one, while
                                                // an exception from it lands in the outer catch and
                                                // the mail is not sent.
                                                sFiletobeAttached = sSignedFilePathFTIL;
                                                if (l_sAttachOrig == "Y")
                                                {
                                                    sFiletobeAttached += "|" + sbSoucePath.ToString();
                                                }
                                                if (m_sDocAttachment.Trim() != "")
                                                {
                                                    sFiletobeAttached += "|" + l_sExtraAttachments;
                                                }
                                                if (l_sZipAttach == "Y")
                                                {
                                                    sZipFileNameAttached = "";
                                                    // The zip path is the source path with its last
                                                    // extension replaced by .zip, so it sits beside the
                                                    // source file.
                                                    sZipFileNameAttached = sbSoucePath.ToString().Substring(0, sbSoucePath.ToString().LastIndexOf(".")) + ".zip";
                                                    sRetMsg = "";
                                                    if (ZipOrigFile(sFiletobeAttached, sZipFileNameAttached, out sRetMsg))
                                                    {
                                                        oMessage.AddFileAttachment(sZipFileNameAttached);
                                                    }
                                                    else
                                                    {
                                                        sThreadMsgLog = sThreadMsgLog + "\r\nError while zipping email attachment files. Emailing them as it is. Error:- " + sRetMsg;
                                                        sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                        for (int b = 0; b < sLocalArray.Length; b++)
                                                        {
                                                            oMessage.AddFileAttachment(sLocalArray[b]);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                    for (int b = 0; b < sLocalArray.Length; b++)
                                                    {
                                                        oMessage.AddFileAttachment(sLocalArray[b]);
                                                    }
                                                }
                                                try
                                                {
                                                    // A copy of each message is saved as
                                                    // clientcode_label_timestamp.eml, in a subfolder
                                                    // named by the document date under the folder in
                                                    // registration field 13. A failure here is logged,
                                                    // and sending still goes ahead.
                                                    if (((string[])m_hClientRegistration["1"])[13].Trim() != "")
                                                    {
                                                        if (!Directory.Exists(((string[])m_hClientRegistration["1"])[13] + "\\" + sDocumentDate + "\\"))
                                                        {
                                                            Directory.CreateDirectory(((string[])m_hClientRegistration["1"])[13] + "\\" + sDocumentDate + "\\");
                                                        }
                                                        oMessage.SaveEml(((string[])m_hClientRegistration["1"])[13] + "\\" + sDocumentDate + "\\" + sbClientCode.ToString() + "_" + sDocType + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".eml");
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    // The label in this message tests for mode "S", so
                                                    // in this SSL branch it always reads (SSMTP).
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while saving eml file " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). Error:-" : "(SSMTP). Error:-") + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Exception error saving eml file :-" + sFullFileName + " through SMTP. Error:-" + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                }

                                                try
                                                {
                                                    sRetMsg = "";
                                                    // SendEmail returning true marks mail as sent, adds
                                                    // a tmp_PickNSend row with SentTo "M" and Status "S"
                                                    // ("R" in run mode "R"), and raises the emailed
                                                    // count. False counts an error; sRetMsg was cleared
                                                    // and the call does not fill it, so the logged
                                                    // reason is empty.
                                                    if (l_objChilkatSMTP.SendEmail(oMessage))
                                                    {
                                                        bSentonMail = true;
                                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Success.\tRemarks : Successfully send On Mail" + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)." : "(SSMTP).");
                                                        if (m_bDoDbactions)
                                                        {
                                                            try
                                                            {
                                                                DataRow drow1 = l_dsDataSetInsert.Tables["tmp_PickNSend"].NewRow();
                                                                drow1["ClientNo"] = sbClientNo.ToString();
                                                                drow1["OrgDocumentType"] = m_sDoctypeCode;
                                                                // OrgDocumentPath is the source root outside run
                                                                // mode "R" and empty in it; SignedDocumentName is
                                                                // the FTIL name.
                                                                if (l_sRunMode != "R")
                                                                {
                                                                    drow1["OrgDocumentPath"] = m_sFromFilesFolderPath;
                                                                }
                                                                else
                                                                {
                                                                    drow1["OrgDocumentPath"] = "";
                                                                }
                                                                drow1["OrgDocumentName"] = sFullFileName;
                                                                drow1["SignedDocumentPath"] = l_sMailPath;
                                                                drow1["SignedDocumentName"] = sFileName;
                                                                if (l_sRunMode != "R")
                                                                {
                                                                    drow1["Status"] = "S";
                                                                }
                                                                else
                                                                {
                                                                    drow1["Status"] = "R";
                                                                }
                                                                drow1["SentTo"] = "M";
                                                                drow1["DocumentDate"] = sDocumentDate;
                                                                // The segment goes into the column named by
                                                                // m_sExSegColumnName.
                                                                drow1[m_sExSegColumnName] = sLocalExSegment;
                                                                if (sbClientGroupNo.ToString() == "")
                                                                {
                                                                    drow1["GroupNo"] = System.DBNull.Value;
                                                                }
                                                                else
                                                                {
                                                                    drow1["GroupNo"] = sbClientGroupNo.ToString();
                                                                }
                                                                drow1["ProcessedBy"] = sProcessedBy;
                                                                // ProcessedOn is stored as text in the 12-hour form
                                                                // "dd MMM yyyy hh:mm:ss tt".
                                                                drow1["ProcessedOn"] = (DateTime.Now).ToString("dd MMM yyyy hh:mm:ss tt");
                                                                drow1["MachineName"] = m_sMachineName;
                                                                // Address lists are stored with semicolons in place
                                                                // of commas.
                                                                drow1["EmailIdTo"] = sbClientEmailId.ToString().Replace(",", ";");
                                                                drow1["EmailIdCC"] = sbClientCCEmailId.ToString().Replace(",", ";");
                                                                drow1["IssuedTo"] = m_sCertIssuedTo;
                                                                drow1["FilePwd"] = "";
                                                                l_dsDataSetInsert.Tables["tmp_PickNSend"].Rows.Add(drow1);
                                                            }
                                                            catch (Exception Ex)
                                                            {
                                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating database with email send status. " + Ex.Message;
                                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                                drow1["DocumentDate"] = sDocumentDate;
                                                                drow1["Error"] = "Error while inserting record into tmp_PickNSend table with status S (Send). Error:-" + Ex.Message;
                                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                            }
                                                        }
                                                        m_lTotalMailProcessed++;
                                                    }
                                                    else
                                                    {
                                                        m_lTotalFilesError++;
                                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Error while emailing " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). " : "(SSMTP). ") + sRetMsg;
                                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                        drow1["ClientCode"] = sbClientCode.ToString();
                                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                                        drow1["DocumentDate"] = sDocumentDate;
                                                        drow1["Error"] = "Error while emailing file :-" + sFullFileName + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)" : "(SSMTP)") + ". Error:- " + sRetMsg;
                                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing" + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). Error:-" : "(SSMTP). Error:-") + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Exception error in emailing file :-" + sFullFileName + " through " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)" : "(SSMTP)") + ". Error:-" + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                                }

                                            }
                                            catch (Exception Ex)
                                            {
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing" + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). Error:-" : "(SSMTP). Error:-") + Ex.Message;
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Exception error in emailing file :-" + sFullFileName + " through " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)" : "(SSMTP)") + ". Error:-" + Ex.Message;
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                            }
                                        }
                                        else if (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S")
                                        {
                                            try
                                            {
                                                // Same flow as the SSL branch above, using the
                                                // sender built without SSL.
                                                Chilkat.Email oMessage;
                                                oMessage = new Chilkat.Email();
                                                oMessage.From = m_sFromEmail.Trim();
                                                oMessage.Subject = sEmailSubject;
                                                if (sEmailBody.ToUpper().Contains("<HTML>"))
                                                {
                                                    oMessage.SetHtmlBody(sEmailBody);
                                                }
                                                else
                                                {
                                                    oMessage.Body = sEmailBody;
                                                }
                                                oMessage.AddMultipleTo(sbClientEmailId.ToString());
                                                if (sbClientCCEmailId.ToString().Trim().Length > 0)
                                                    oMessage.AddMultipleCC(sbClientCCEmailId.ToString().Trim());
                                                oMessage.ReturnReceipt = true;
                                                sFiletobeAttached = sSignedFilePathFTIL;
                                                if (l_sAttachOrig == "Y")
                                                {
                                                    sFiletobeAttached += "|" + sbSoucePath.ToString();
                                                }
                                                if (m_sDocAttachment.Trim() != "")
                                                {
                                                    sFiletobeAttached += "|" + l_sExtraAttachments;
                                                }
                                                if (l_sZipAttach == "Y")
                                                {
                                                    sZipFileNameAttached = "";
                                                    sZipFileNameAttached = sbSoucePath.ToString().Substring(0, sbSoucePath.ToString().LastIndexOf(".")) + ".zip";
                                                    sRetMsg = "";
                                                    if (ZipOrigFile(sFiletobeAttached, sZipFileNameAttached, out sRetMsg))
                                                    {
                                                        oMessage.AddFileAttachment(sZipFileNameAttached);
                                                    }
                                                    else
                                                    {
                                                        sThreadMsgLog = sThreadMsgLog + "\r\nError while zipping email attachment files. Emailing them as it is. Error:- " + sRetMsg;
                                                        sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                        for (int b = 0; b < sLocalArray.Length; b++)
                                                        {
                                                            oMessage.AddFileAttachment(sLocalArray[b]);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                    for (int b = 0; b < sLocalArray.Length; b++)
                                                    {
                                                        oMessage.AddFileAttachment(sLocalArray[b]);
                                                    }
                                                }
                                                try
                                                {
                                                    if (((string[])m_hClientRegistration["1"])[13].Trim() != "")
                                                    {
                                                        if (!Directory.Exists(((string[])m_hClientRegistration["1"])[13] + "\\" + sDocumentDate + "\\"))
                                                        {
                                                            Directory.CreateDirectory(((string[])m_hClientRegistration["1"])[13] + "\\" + sDocumentDate + "\\");
                                                        }
                                                        oMessage.SaveEml(((string[])m_hClientRegistration["1"])[13] + "\\" + sDocumentDate + "\\" + sbClientCode.ToString() + "_" + sDocType + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".eml");
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while saving eml file " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). Error:-" : "(SSMTP). Error:-") + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Exception error saving eml file :-" + sFullFileName + " through SMTP. Error:-" + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                                }

                                                try
                                                {
                                                    sRetMsg = "";
                                                    if (l_objChilkatSMTP.SendEmail(oMessage))
                                                    {
                                                        bSentonMail = true;
                                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Success.\tRemarks : Successfully send On Mail" + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)." : "(SSMTP).");
                                                        if (m_bDoDbactions)
                                                        {
                                                            try
                                                            {
                                                                DataRow drow1 = l_dsDataSetInsert.Tables["tmp_PickNSend"].NewRow();
                                                                drow1["ClientNo"] = sbClientNo.ToString();
                                                                drow1["OrgDocumentType"] = m_sDoctypeCode;
                                                                if (l_sRunMode != "R")
                                                                {
                                                                    drow1["OrgDocumentPath"] = m_sFromFilesFolderPath;
                                                                }
                                                                else
                                                                {
                                                                    drow1["OrgDocumentPath"] = "";
                                                                }
                                                                drow1["OrgDocumentName"] = sFullFileName;
                                                                drow1["SignedDocumentPath"] = l_sMailPath;
                                                                drow1["SignedDocumentName"] = sFileName;
                                                                if (l_sRunMode != "R")
                                                                {
                                                                    drow1["Status"] = "S";
                                                                }
                                                                else
                                                                {
                                                                    drow1["Status"] = "R";
                                                                }
                                                                drow1["SentTo"] = "M";
                                                                drow1["DocumentDate"] = sDocumentDate;
                                                                drow1[m_sExSegColumnName] = sLocalExSegment;
                                                                if (sbClientGroupNo.ToString() == "")
                                                                {
                                                                    drow1["GroupNo"] = System.DBNull.Value;
                                                                }
                                                                else
                                                                {
                                                                    drow1["GroupNo"] = sbClientGroupNo.ToString();
                                                                }
                                                                drow1["ProcessedBy"] = sProcessedBy;
                                                                drow1["ProcessedOn"] = (DateTime.Now).ToString("dd MMM yyyy hh:mm:ss tt");
                                                                drow1["MachineName"] = m_sMachineName;
                                                                drow1["EmailIdTo"] = sbClientEmailId.ToString().Replace(",", ";");
                                                                drow1["EmailIdCC"] = sbClientCCEmailId.ToString().Replace(",", ";");
                                                                drow1["IssuedTo"] = m_sCertIssuedTo;
                                                                drow1["FilePwd"] = "";
                                                                l_dsDataSetInsert.Tables["tmp_PickNSend"].Rows.Add(drow1);
                                                            }
                                                            catch (Exception Ex)
                                                            {
                                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating database with email send status. " + Ex.Message;
                                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                                drow1["DocumentDate"] = sDocumentDate;
                                                                drow1["Error"] = "Error while inserting record into tmp_PickNSend table with status S (Send). Error:-" + Ex.Message;
                                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                            }
                                                        }
                                                        m_lTotalMailProcessed++;
                                                    }
                                                    else
                                                    {
                                                        m_lTotalFilesError++;
                                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Error while emailing " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). " : "(SSMTP). ") + sRetMsg;
                                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                        drow1["ClientCode"] = sbClientCode.ToString();
                                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                                        drow1["DocumentDate"] = sDocumentDate;
                                                        drow1["Error"] = "Error while emailing file :-" + sFullFileName + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)" : "(SSMTP)") + ". Error:- " + sRetMsg;
                                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing" + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). Error:-" : "(SSMTP). Error:-") + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Exception error in emailing file :-" + sFullFileName + " through " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)" : "(SSMTP)") + ". Error:-" + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                                }

                                            }
                                            catch (Exception Ex)
                                            {
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing" + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP). Error:-" : "(SSMTP). Error:-") + Ex.Message;
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Exception error in emailing file :-" + sFullFileName + " through " + (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "S" ? "(SMTP)" : "(SSMTP)") + ". Error:-" + Ex.Message;
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                            }
                                        }
                                        else if (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "O")
                                        {
                                            try
                                            {
                                                // Outlook path. The stored Outlook password is
                                                // decrypted with the Seed setting; if that fails, a
                                                // row is logged, the password is cleared, and
                                                // sending continues.
                                                sOutlookPwd = ((string[])m_hClientRegistration["1"])[15];
                                                if (sOutlookPwd.Trim() != "")
                                                {
                                                    try
                                                    {
                                                        sOutlookPwd = CEncryptDecrypDerivatives.Decrypt(sOutlookPwd, ConfigurationManager.AppSettings["Seed"].Trim());
                                                    }
                                                    catch (Exception ExDecryptErr)
                                                    {
                                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Error while decrypting Outlook password. Error:- " + ExDecryptErr.Message;
                                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                        drow1["ClientCode"] = sbClientCode.ToString();
                                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                                        drow1["DocumentDate"] = sDocumentDate;
                                                        drow1["Error"] = "Error while decrypting Outlook password. Error:-" + ExDecryptErr.Message;
                                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                        sOutlookPwd = "";
                                                    }
                                                }
                                                Outlook.Application objOutlook = new Outlook.ApplicationClass();
                                                Outlook._NameSpace myNameSpace = objOutlook.GetNamespace("MAPI");
                                                myNameSpace.Logon(null, null, false, true);
                                                myNameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderOutbox);
                                                Outlook._MailItem objMAIL = ((Outlook._MailItem)(objOutlook.CreateItem(Outlook.OlItemType.olMailItem)));
                                                // A To list containing commas adds each non-empty
                                                // address as a separate recipient; a list without
                                                // commas is assigned to To as a single string. In
                                                // the CC list, commas become semicolons.
                                                if (sbClientEmailId.ToString().Contains(","))
                                                {
                                                    arrEmail = sbClientEmailId.ToString().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                                    if (arrEmail.Length > 0)
                                                    {
                                                        for (int jCtr = 0; jCtr < arrEmail.Length; jCtr++)
                                                        {
                                                            objMAIL.Recipients.Add(arrEmail[jCtr].Trim());

                                                        }
                                                    }
                                                    else
                                                    {
                                                        objMAIL.Recipients.Add("");
                                                    }
                                                }
                                                else
                                                {
                                                    objMAIL.To = sbClientEmailId.ToString().Trim();
                                                }
                                                objMAIL.CC = sbClientCCEmailId.ToString().Replace(",", ";").Trim();
                                                objMAIL.Subject = sEmailSubject;
                                                if (sEmailBody.ToUpper().Contains("<HTML>"))
                                                {
                                                    objMAIL.HTMLBody = sEmailBody;
                                                }
                                                else
                                                {
                                                    objMAIL.Body = sEmailBody;
                                                }
                                                sFiletobeAttached = sSignedFilePathFTIL;
                                                if (l_sAttachOrig == "Y")
                                                {
                                                    sFiletobeAttached += "|" + sbSoucePath.ToString();
                                                }
                                                if (m_sDocAttachment.Trim() != "")
                                                {
                                                    sFiletobeAttached += "|" + l_sExtraAttachments;
                                                }
                                                if (l_sZipAttach == "Y")
                                                {
                                                    sZipFileNameAttached = "";
                                                    sZipFileNameAttached = sbSoucePath.ToString().Substring(0, sbSoucePath.ToString().LastIndexOf(".")) + ".zip";
                                                    sRetMsg = "";
                                                    if (ZipOrigFile(sFiletobeAttached, sZipFileNameAttached, out sRetMsg))
                                                    {
                                                        objMAIL.Attachments.Add(sZipFileNameAttached, Type.Missing, Type.Missing, Type.Missing);
                                                    }
                                                    else
                                                    {
                                                        sThreadMsgLog = sThreadMsgLog + "\r\nError while zipping attachment files. Emailing them as it is. Error:- " + sRetMsg;
                                                        sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                        for (int b = 0; b < sLocalArray.Length; b++)
                                                        {
                                                            objMAIL.Attachments.Add(sLocalArray[b], Type.Missing, Type.Missing, Type.Missing);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                    for (int b = 0; b < sLocalArray.Length; b++)
                                                    {
                                                        objMAIL.Attachments.Add(sLocalArray[b], Type.Missing, Type.Missing, Type.Missing);
                                                    }

                                                }

                                                // Read and delivery receipts are requested on every
                                                // Outlook message.
                                                objMAIL.ReadReceiptRequested = true;
                                                objMAIL.OriginatorDeliveryReportRequested = true;
                                                // Send runs under l_xLock whatever m_bUseMutex says,
                                                // so only one worker at a time sends through
                                                // Outlook.
                                                l_xLock.WaitOne();
                                                objMAIL.Send();
                                                l_xLock.ReleaseMutex();
                                                bSentonMail = true;
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Success.\tRemarks : Successfully send On Mail(Outlook).";
                                                try
                                                {
                                                    // The Outlook row is added without checking
                                                    // m_bDoDbactions.
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["tmp_PickNSend"].NewRow();
                                                    drow1["ClientNo"] = sbClientNo.ToString();
                                                    drow1["OrgDocumentType"] = m_sDoctypeCode;
                                                    if (l_sRunMode != "R")
                                                    {
                                                        drow1["OrgDocumentPath"] = m_sFromFilesFolderPath;
                                                    }
                                                    else
                                                    {
                                                        drow1["OrgDocumentPath"] = "";
                                                    }
                                                    drow1["OrgDocumentName"] = sFullFileName;
                                                    drow1["SignedDocumentPath"] = l_sMailPath;
                                                    drow1["SignedDocumentName"] = sFileName;
                                                    if (l_sRunMode != "R")
                                                    {
                                                        drow1["Status"] = "S";
                                                    }
                                                    else
                                                    {
                                                        drow1["Status"] = "R";
                                                    }
                                                    drow1["SentTo"] = "M";
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1[m_sExSegColumnName] = sLocalExSegment;
                                                    if (sbClientGroupNo.ToString() == "")
                                                    {
                                                        drow1["GroupNo"] = System.DBNull.Value;
                                                    }
                                                    else
                                                    {
                                                        drow1["GroupNo"] = sbClientGroupNo.ToString();
                                                    }
                                                    drow1["ProcessedBy"] = sProcessedBy;
                                                    drow1["ProcessedOn"] = (DateTime.Now).ToString("dd MMM yyyy hh:mm:ss tt");
                                                    drow1["MachineName"] = m_sMachineName;
                                                    drow1["EmailIdTo"] = sbClientEmailId.ToString().Replace(",", ";");
                                                    drow1["EmailIdCC"] = sbClientCCEmailId.ToString().Replace(",", ";");
                                                    drow1["IssuedTo"] = m_sCertIssuedTo;
                                                    drow1["FilePwd"] = "";
                                                    l_dsDataSetInsert.Tables["tmp_PickNSend"].Rows.Add(drow1);
                                                }
                                                catch (Exception Ex)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while updating database. Process aborted. " + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Error while inserting record into tmp_PickNSend table with status S (Send). Error:-" + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                }
                                                m_lTotalMailProcessed++;
                                            }
                                            catch (Exception Ex)
                                            {
                                                // The exception may come before WaitOne or after
                                                // ReleaseMutex, and in either case this thread does
                                                // not own the mutex, so ReleaseMutex throws; the
                                                // empty catch absorbs that.
                                                try
                                                {
                                                    l_xLock.ReleaseMutex();
                                                }
                                                catch { }
                                                m_lTotalFilesError++;
                                                // Outlook's unresolved-names message is rewritten to
                                                // say the To addresses are wrong.
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing(Outlook) file. Error:- " + (Ex.Message == "Outlook does not recognize one or more names." ? "Either any or all of the TO email ids are incorrect." : Ex.Message);
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Error exception while emailing file:-" + sbSoucePath.ToString() + " through outlook. Error:-" + (Ex.Message == "Outlook does not recognize one or more names." ? "Either any or all of the TO email ids are incorrect." : Ex.Message);
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                            }

                                        }
                                        else if (((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "M")
                                        {
                                            try
                                            {
                                                // MAPI path. To recipients fill indexes 0 to n − 1
                                                // with type 1, and CC recipients are appended at the
                                                // current recipient count with type 2. A recipient
                                                // that fails to resolve is only noted in the log,
                                                // and the message is still sent to the rest.
                                                objMAPIMsg = new MSMAPI.MAPIMessages();
                                                objMAPIMsg.SessionID = objMAPISess.SessionID;
                                                objMAPIMsg.Compose();

                                                sEmailToColl = sbClientEmailId.ToString().Trim().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int iTempCntr = 0; iTempCntr < sEmailToColl.Length; iTempCntr++)
                                                {
                                                    try
                                                    {
                                                        objMAPIMsg.RecipIndex = iTempCntr;
                                                        objMAPIMsg.RecipType = Convert.ToInt16(1);
                                                        objMAPIMsg.RecipAddress = sEmailToColl[iTempCntr].Trim();
                                                        objMAPIMsg.RecipDisplayName = sEmailToColl[iTempCntr].Trim();
                                                        objMAPIMsg.MsgSubject = sEmailSubject;
                                                        objMAPIMsg.ResolveName();
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing(MAPI) file. Error:- Incorrect To email id. " + Ex.Message;
                                                    }
                                                }
                                                if (sbClientCCEmailId.ToString().Trim() != "")
                                                {
                                                    sEmailCcColl = sbClientCCEmailId.ToString().Trim().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                                    for (int iTempCntr = 0; iTempCntr < sEmailCcColl.Length; iTempCntr++)
                                                    {
                                                        try
                                                        {
                                                            objMAPIMsg.RecipIndex = objMAPIMsg.RecipCount;
                                                            objMAPIMsg.RecipType = Convert.ToInt16(2);
                                                            objMAPIMsg.RecipAddress = sEmailCcColl[iTempCntr].Trim();
                                                            objMAPIMsg.RecipDisplayName = sEmailCcColl[iTempCntr].Trim();
                                                            objMAPIMsg.MsgSubject = sEmailSubject;
                                                            objMAPIMsg.ResolveName();

                                                        }
                                                        catch (Exception Ex)
                                                        {
                                                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing(MAPI) file. Error:- Incorrect CC email id. " + Ex.Message;
                                                        }
                                                    }
                                                }
                                                // The MAPI body is set as plain note text even when
                                                // it contains HTML.
                                                objMAPIMsg.MsgNoteText = sEmailBody;
                                                objMAPIMsg.MsgReceiptRequested = true;
                                                sFiletobeAttached = sSignedFilePathFTIL;
                                                if (l_sAttachOrig == "Y")
                                                {
                                                    sFiletobeAttached += "|" + sbSoucePath.ToString();
                                                }
                                                if (m_sDocAttachment.Trim() != "")
                                                {
                                                    sFiletobeAttached += "|" + l_sExtraAttachments;
                                                }
                                                if (l_sZipAttach == "Y")
                                                {
                                                    sZipFileNameAttached = "";
                                                    sZipFileNameAttached = sbSoucePath.ToString().Substring(0, sbSoucePath.ToString().LastIndexOf(".")) + ".zip";
                                                    sRetMsg = "";
                                                    if (ZipOrigFile(sFiletobeAttached, sZipFileNameAttached, out sRetMsg))
                                                    {
                                                        // Attachments are set by index and position; the
                                                        // display name is the part after the last backslash.
                                                        objMAPIMsg.AttachmentIndex = 0;
                                                        objMAPIMsg.AttachmentPosition = 0;
                                                        objMAPIMsg.AttachmentPathName = sZipFileNameAttached;
                                                        objMAPIMsg.AttachmentName = sZipFileNameAttached.Substring(sZipFileNameAttached.LastIndexOf("\\") + 1);
                                                    }
                                                    else
                                                    {
                                                        sThreadMsgLog = sThreadMsgLog + "\r\nError while zipping attachment files. Emailing them as it is. Error:- " + sRetMsg;
                                                        sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                        for (int b = 0; b < sLocalArray.Length; b++)
                                                        {
                                                            objMAPIMsg.AttachmentIndex = b;
                                                            objMAPIMsg.AttachmentPosition = b;
                                                            objMAPIMsg.AttachmentPathName = sLocalArray[b];
                                                            objMAPIMsg.AttachmentName = sLocalArray[b].Substring(sLocalArray[b].LastIndexOf("\\") + 1);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    sLocalArray = sFiletobeAttached.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                                    for (int b = 0; b < sLocalArray.Length; b++)
                                                    {
                                                        objMAPIMsg.AttachmentIndex = b;
                                                        objMAPIMsg.AttachmentPosition = b;
                                                        objMAPIMsg.AttachmentPathName = sLocalArray[b];
                                                        objMAPIMsg.AttachmentName = sLocalArray[b].Substring(sLocalArray[b].LastIndexOf("\\") + 1);
                                                    }

                                                }
                                                // Send(false) sends without showing a dialog.
                                                objMAPIMsg.Send(false);
                                                try
                                                {
                                                    // The MAPI row is also added without checking
                                                    // m_bDoDbactions, and success is logged only after
                                                    // that step.
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["tmp_PickNSend"].NewRow();
                                                    drow1["ClientNo"] = sbClientNo.ToString();
                                                    drow1["OrgDocumentType"] = m_sDoctypeCode;
                                                    if (l_sRunMode != "R")
                                                    {
                                                        drow1["OrgDocumentPath"] = m_sFromFilesFolderPath;
                                                    }
                                                    else
                                                    {
                                                        drow1["OrgDocumentPath"] = "";
                                                    }
                                                    drow1["OrgDocumentName"] = sFullFileName;
                                                    drow1["SignedDocumentPath"] = l_sMailPath;
                                                    drow1["SignedDocumentName"] = sFileName;
                                                    if (l_sRunMode != "R")
                                                    {
                                                        drow1["Status"] = "S";
                                                    }
                                                    else
                                                    {
                                                        drow1["Status"] = "R";
                                                    }
                                                    drow1["SentTo"] = "M";
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1[m_sExSegColumnName] = sLocalExSegment;
                                                    if (sbClientGroupNo.ToString() == "")
                                                    {
                                                        drow1["GroupNo"] = System.DBNull.Value;
                                                    }
                                                    else
                                                    {
                                                        drow1["GroupNo"] = sbClientGroupNo.ToString();
                                                    }
                                                    drow1["ProcessedBy"] = sProcessedBy;
                                                    drow1["ProcessedOn"] = (DateTime.Now).ToString("dd MMM yyyy hh:mm:ss tt");
                                                    drow1["MachineName"] = m_sMachineName;
                                                    drow1["EmailIdTo"] = sbClientEmailId.ToString().Replace(",", ";");
                                                    drow1["EmailIdCC"] = sbClientCCEmailId.ToString().Replace(",", ";");
                                                    drow1["IssuedTo"] = m_sCertIssuedTo;
                                                    drow1["FilePwd"] = "";
                                                    l_dsDataSetInsert.Tables["tmp_PickNSend"].Rows.Add(drow1);
                                                }
                                                catch (Exception Ex)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating database. Process aborted. " + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Error while inserting record into DocLog or DocPathLog table with status S (Send). Error:-" + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                }
                                                bSentonMail = true;
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Success.\tRemarks : Successfully send On Mail(MAPI).";
                                                m_lTotalMailProcessed++;
                                            }
                                            catch (Exception Ex)
                                            {
                                                m_lTotalFilesError++;
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing(MAPI) file. Error:-" + Ex.Message;
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Error exception while emailing file:-" + sbSoucePath.ToString() + " through MAPI. Error:-" + Ex.Message;
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                            }
                                        }
                                        else
                                        {
                                            // A param 26 value other than L, S, O or M counts the
                                            // file as an error.
                                            m_lTotalFilesError++;
                                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing file. Error:-Incorrect value for system Param No 26.";
                                            DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                            drow1["ClientCode"] = sbClientCode.ToString();
                                            drow1["DocumentName"] = sbSoucePath.ToString();
                                            drow1["DocumentDate"] = sDocumentDate;
                                            drow1["Error"] = "Incorrect value for system Param No 26. Cannot email document.";
                                            l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                        }
                                    }
                                    else
                                    {
                                        m_lTotalFilesError++;
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Failure.\tRemarks : Fatal error while emailing file. Error:- System Param No 26 not set.";
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "System Param No 26 not set. Cannot email document.";
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                    }
                                }
                                // The signed file is copied into MailPath when mail is on and
                                // neither DelAfterMail nor MoveToFolder is "Y". The copy runs
                                // whether or not sending succeeded, and a failure here is only a
                                // warning.
                                if (l_sSchedulerMail.ToUpper() == "Y" && l_sDelAfterMail.ToUpper() != "Y" && l_sSchedulerMoveToFolder.ToUpper() != "Y")
                                {
                                    try
                                    {
                                        File.Copy(sSignedFilePathFTIL, Path.Combine(l_sMailPath + "\\", sFileName), true);
                                    }
                                    catch (Exception Ex)
                                    {
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : To addresses - " + sbClientEmailId.ToString() + (sbClientCCEmailId.ToString().Trim() != "" ? " and CC addresses - " + sbClientCCEmailId.ToString() : "") + "\tSent on :Mail.\tStatus : Warning.\tRemarks : Error while moving file to MoveTo folder after emailing. " + Ex.Message;
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "Error while copying FTIL file :- '" + sSignedFilePathFTIL + "' to '" + Path.Combine(l_sMailPath + "\\", sFileName) + "'. Error:- " + Ex.Message;
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                    }
                                }
                                // FTP delivery is a copy of the signed FTIL file into the FTP
                                // folder, overwriting any earlier copy. Success adds a row with
                                // SentTo "F" and raises the FTP count.
                                if (l_sSchedulerFTP.ToUpper() == "Y")
                                {
                                    m_sDeliveryMode = "F";
                                    try
                                    {
                                        File.Copy(sSignedFilePathFTIL, Path.Combine(m_sFTPPath, sFileName), true);
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString("hh:mm:ss ffff") + ".\tEmailId : " + "\tSent on : FTP" + "\tStatus : Success.\tRemarks : Successfully send On FTP.";
                                        // With m_bUseMutex true, the FTP row is added under
                                        // l_xLock, which is released after the count is raised.
                                        if (m_bUseMutex)
                                        {
                                            l_xLock.WaitOne();
                                        }

                                        bSentonFTP = true;
                                        if (m_bDoDbactions)
                                        {
                                            try
                                            {
                                                DataRow drow1 = l_dsDataSetInsert.Tables["tmp_PickNSend"].NewRow();
                                                drow1["ClientNo"] = sbClientNo.ToString();
                                                drow1["OrgDocumentType"] = m_sDoctypeCode;
                                                if (l_sRunMode != "R")
                                                {
                                                    drow1["OrgDocumentPath"] = m_sFromFilesFolderPath;
                                                }
                                                else
                                                {
                                                    drow1["OrgDocumentPath"] = "";
                                                }
                                                drow1["OrgDocumentName"] = sFullFileName;
                                                drow1["SignedDocumentPath"] = m_sFTPPath;
                                                drow1["SignedDocumentName"] = sFileName;
                                                if (l_sRunMode != "R")
                                                {
                                                    drow1["Status"] = "S";
                                                }
                                                else
                                                {
                                                    drow1["Status"] = "R";
                                                }
                                                drow1["SentTo"] = "F";
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1[m_sExSegColumnName] = sLocalExSegment;
                                                if (sbClientGroupNo.ToString() == "")
                                                {
                                                    drow1["GroupNo"] = System.DBNull.Value;
                                                }
                                                else
                                                {
                                                    drow1["GroupNo"] = sbClientGroupNo.ToString();
                                                }
                                                drow1["ProcessedBy"] = sProcessedBy;
                                                drow1["ProcessedOn"] = (DateTime.Now).ToString("dd MMM yyyy hh:mm:ss tt");
                                                drow1["MachineName"] = m_sMachineName;
                                                drow1["EmailIdTo"] = "";
                                                drow1["EmailIdCC"] = "";
                                                drow1["IssuedTo"] = m_sCertIssuedTo;
                                                drow1["FilePwd"] = "";
                                                l_dsDataSetInsert.Tables["tmp_PickNSend"].Rows.Add(drow1);
                                            }
                                            catch (Exception Ex)
                                            {
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :FTP\tStatus : Failure.\tRemarks : Fatal error while updating database. Process aborted. " + Ex.Message;
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Error while inserting record into DocLog or DocPathLog or tmp_PickNSend table with status S (Send). Error:- " + Ex.Message;
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                            }
                                        }
                                        m_lTotalFTPProcessed++;
                                        if (m_bUseMutex)
                                        {
                                            l_xLock.ReleaseMutex();
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        // An FTP failure adds an error only when mail is on and
                                        // already succeeded. A file whose mail failed was counted
                                        // at that point, and with mail off an FTP failure raises
                                        // no counter.
                                        if (l_sSchedulerMail.ToUpper() == "Y")
                                        {
                                            if (bSentonMail) m_lTotalFilesError++;
                                        }
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on : FTP\tStatus : Failure.\tRemarks : Fatal error while sending On FTP. Error:-" + Ex.Message;
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "Error while FTPing FTIL file :- '" + sSignedFilePathFTIL + "' to '" + Path.Combine(m_sFTPPath, sFileName) + "'. Error:- " + Ex.Message;
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                    }
                                }
                                if (l_sSchedulerWeb.ToUpper() == "Y")
                                {
                                    m_sDeliveryMode = "W";
                                    // bSignSuccess is forced true so that, outside CAPICOM mode,
                                    // the web copy counts as delivered once the copies succeed.
                                    bSignSuccess = true;
                                    // The per-file paths start from the run-wide templates with
                                    // the client code filled in.
                                    sWebViewPath = m_sWebViewPath.Replace("'_ClientCode_'", sbClientCode.ToString());
                                    sWebDownloadPath = m_sWebDownLoadPath.Replace("'_ClientCode_'", sbClientCode.ToString());
                                    try
                                    {
                                        if (m_hSystemParam.Contains("22"))
                                        {
                                            if (((string[])m_hSystemParam["22"])[0] == "Y")
                                            {
                                                // With param 22 "Y", the marker becomes code +
                                                // segment + code, so type code "CN" with segment
                                                // "S1" gives "CNS1CN", and with no segment
                                                // "CNNormalCN". Otherwise the marker is removed,
                                                // which leaves a doubled backslash that the row path
                                                // later collapses.
                                                sWebViewPath = sWebViewPath.Replace("DocType_ExSeg_DocType", m_sDoctypeCode + (sLocalExSegment == "" ? "Normal" : sLocalExSegment) + m_sDoctypeCode);
                                                sWebDownloadPath = sWebDownloadPath.Replace("DocType_ExSeg_DocType", m_sDoctypeCode + (sLocalExSegment == "" ? "Normal" : sLocalExSegment) + m_sDoctypeCode);
                                            }
                                            else
                                            {
                                                sWebViewPath = sWebViewPath.Replace("DocType_ExSeg_DocType", "");
                                                sWebDownloadPath = sWebDownloadPath.Replace("DocType_ExSeg_DocType", "");
                                            }
                                        }
                                        else
                                        {
                                            sWebViewPath = sWebViewPath.Replace("DocType_ExSeg_DocType", "");
                                            sWebDownloadPath = sWebDownloadPath.Replace("DocType_ExSeg_DocType", "");
                                        }


                                        // Both folders are created on demand for each client and
                                        // segment.
                                        if (!Directory.Exists(sWebDownloadPath))
                                        {
                                            Directory.CreateDirectory(sWebDownloadPath);
                                        }
                                        if (!Directory.Exists(sWebViewPath))
                                        {
                                            Directory.CreateDirectory(sWebViewPath);
                                        }
                                        // The signed file goes to Download. View gets the signed
                                        // PDF under its unsigned name in PDF mode ("X_Signed.PDF"
                                        // becomes "X.PDF"), and otherwise the original source
                                        // file.
                                        File.Copy(sSignedFilePathFTIL, Path.Combine(sWebDownloadPath, sFileName), true);
                                        if (l_sPDFSigning == "Y")
                                        {
                                            File.Copy(sSignedFilePathFTIL, Path.Combine(sWebViewPath, sFileName.Replace("_Signed.PDF", ".PDF")), true);
                                        }
                                        else
                                        {
                                            File.Copy(sbSoucePath.ToString(), Path.Combine(sWebViewPath, sFullFileName), true);
                                        }
                                        // In CAPICOM mode a detached signature of the source is
                                        // also written to View. Its name comes from the other
                                        // signed name with "_Signed." changed to "_Signature." and
                                        // ".pdf" to ".html", so "X_Signed.htm" becomes
                                        // "X_Signature.htm".
                                        if (l_sPDFSigning != "Y" && m_bFlagSupportBkwardComp)
                                        {
                                            sResultantSigningMessage = "";
                                            if (SignFile(sbSoucePath.ToString(), Path.Combine(sWebViewPath, sSignedFileName.Replace("_Signed.", "_Signature.").Replace(".pdf", ".html")), true, false, "", "_s.txt", signer, out sResultantSigningMessage, (sbClientCode.ToString().Trim() + l_sPwdStr).Substring(0, m_iPwdLength), (sDecrytedClientPWD.Trim() + l_sPwdStr).Substring(0, m_iPwdLength), true, "", "", "", ZalsaLix.Common.CDSF_HASH_ALGORITHM.HASH_ALGORITHM_SHA1, ZalsaLix.Common.CDSF_ENCRYPTION_ALGORITHM.ENCRYPTION_ALGORITHM_DES, true))
                                            {
                                                bSignSuccess = true;
                                            }
                                            else
                                            {
                                                bSignSuccess = false;
                                            }
                                            if (!bSignSuccess)
                                            {
                                                // A web signing failure adds an error only when
                                                // every enabled channel among mail and FTP
                                                // succeeded, or both are "N"; an earlier failure was
                                                // already counted. The tests compare with "Y" and
                                                // "N", so a setting such as an empty string matches
                                                // neither and adds no error.
                                                if ((l_sSchedulerMail.ToUpper() == "Y" && bSentonMail != false &&
                                                     l_sSchedulerFTP.ToUpper() == "Y" && bSentonFTP != false)
                                                    ||
                                                    (l_sSchedulerMail.ToUpper() == "N" && l_sSchedulerFTP.ToUpper() == "N")
                                                    ||
                                                    (l_sSchedulerMail.ToUpper() == "N" && l_sSchedulerFTP.ToUpper() == "Y" && bSentonFTP != false)
                                                    ||
                                                    (l_sSchedulerMail.ToUpper() == "Y" && bSentonMail != false && l_sSchedulerFTP.ToUpper() == "N"))
                                                {
                                                    m_lTotalFilesError++;
                                                }
                                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on : Web\tStatus : Failure.\tRemarks : Fatal error while signing file. Error:-" + sResultantSigningMessage;
                                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                drow1["ClientCode"] = sbClientCode.ToString();
                                                drow1["DocumentName"] = sbSoucePath.ToString();
                                                drow1["DocumentDate"] = sDocumentDate;
                                                drow1["Error"] = "Unsucessful while CAPICOM signing web file  for file:-" + sbSoucePath.ToString() + ". File Skipped. Error:- " + sResultantSigningMessage;
                                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                            }
                                        }
                                        // Web success adds a row with SentTo "W" and the download
                                        // path with doubled backslashes collapsed. FilePwd
                                        // receives the stored encrypted password left-padded with
                                        // spaces to 100 characters.
                                        if (bSignSuccess)
                                        {
                                            bSentonWeb = true;
                                            sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString("hh:mm:ss ffff") + ".\tEmailId : " + "\tSent on : Web\tStatus : Success.\tRemarks : Successfully send On Web.";
                                            if (m_bUseMutex)
                                            {
                                                l_xLock.WaitOne();
                                            }

                                            if (m_bDoDbactions)
                                            {
                                                try
                                                {
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["tmp_PickNSend"].NewRow();
                                                    drow1["ClientNo"] = sbClientNo.ToString();
                                                    drow1["OrgDocumentType"] = m_sDoctypeCode;
                                                    if (l_sRunMode != "R")
                                                    {
                                                        drow1["OrgDocumentPath"] = m_sFromFilesFolderPath;
                                                    }
                                                    else
                                                    {
                                                        drow1["OrgDocumentPath"] = "";
                                                    }
                                                    drow1["OrgDocumentName"] = sFullFileName;
                                                    drow1["SignedDocumentPath"] = sWebDownloadPath.Replace("\\\\", "\\");
                                                    drow1["SignedDocumentName"] = sFileName;
                                                    if (l_sRunMode != "R")
                                                    {
                                                        drow1["Status"] = "S";
                                                    }
                                                    else
                                                    {
                                                        drow1["Status"] = "R";
                                                    }
                                                    drow1["SentTo"] = "W";
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1[m_sExSegColumnName] = sLocalExSegment;
                                                    if (sbClientGroupNo.ToString() == "")
                                                    {
                                                        drow1["GroupNo"] = System.DBNull.Value;
                                                    }
                                                    else
                                                    {
                                                        drow1["GroupNo"] = sbClientGroupNo.ToString();
                                                    }
                                                    drow1["ProcessedBy"] = sProcessedBy;
                                                    drow1["ProcessedOn"] = (DateTime.Now).ToString("dd MMM yyyy hh:mm:ss tt");
                                                    drow1["MachineName"] = m_sMachineName;
                                                    drow1["EmailIdTo"] = "";
                                                    drow1["EmailIdCC"] = "";
                                                    drow1["IssuedTo"] = m_sCertIssuedTo;
                                                    // FilePwd keeps the stored encrypted password, not
                                                    // the decrypted one.
                                                    if (sbClientPwd.ToString().Length < 100)
                                                        drow1["FilePwd"] = sbClientPwd.ToString().PadLeft(100, ' ');
                                                    else
                                                        drow1["FilePwd"] = sbClientPwd.ToString();
                                                    l_dsDataSetInsert.Tables["tmp_PickNSend"].Rows.Add(drow1);
                                                }
                                                catch (Exception Ex)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :Web\tStatus : Failure.\tRemarks : Fatal error while updating database. Process aborted. " + Ex.Message;
                                                }
                                            }
                                            if (m_bUseMutex)
                                            {
                                                l_xLock.ReleaseMutex();
                                            }
                                            m_lTotalWebProcessed++;
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        // Counts an error under the same rule as a web signing
                                        // failure.
                                        if ((l_sSchedulerMail.ToUpper() == "Y" && bSentonMail != false &&
                                             l_sSchedulerFTP.ToUpper() == "Y" && bSentonFTP != false)
                                            ||
                                            (l_sSchedulerMail.ToUpper() == "N" && l_sSchedulerFTP.ToUpper() == "N")
                                            ||
                                            (l_sSchedulerMail.ToUpper() == "N" && l_sSchedulerFTP.ToUpper() == "Y" && bSentonFTP != false)
                                            ||
                                            (l_sSchedulerMail.ToUpper() == "Y" && bSentonMail != false && l_sSchedulerFTP.ToUpper() == "N"))
                                        {
                                            m_lTotalFilesError++;
                                        }
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on : WEB\tStatus : Failure.\tRemarks : Fatal error while sending On WEB. Error:-" + Ex.Message;
                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                        drow1["ClientCode"] = sbClientCode.ToString();
                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                        drow1["DocumentDate"] = sDocumentDate;
                                        drow1["Error"] = "Error while copying Web FTIL file :- '" + sSignedFilePathFTIL + "' to '" + Path.Combine(m_sWebDownLoadPath, sFileName) + "'. Error:- " + Ex.Message;
                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);

                                    }
                                }
                                if (l_sSchedulerMoveToFolder.ToUpper() == "Y")
                                {
                                    // Moving happens only when each enabled channel succeeded.
                                    // These tests compare with "Y" exactly, so a lower-case "y"
                                    // that turned a channel on elsewhere counts here as off.
                                    if ((l_sSchedulerMail != "Y" || bSentonMail) && (l_sSchedulerFTP != "Y" || bSentonFTP) && (l_sSchedulerWeb != "Y" || bSentonWeb))
                                    {
                                        // Each copy below is tried up to five times back to back.
                                        // Only the fifth failure is logged, as a warning, and the
                                        // file's result does not change.
                                        if (l_sPDFSigning != "Y" && m_bFlagSupportBkwardComp && l_sSchedulerWeb.ToUpper() == "Y")
                                        {
                                            for (int iNumberOfRetries = 0; iNumberOfRetries < 5; iNumberOfRetries++)
                                            {
                                                try
                                                {
                                                    // In CAPICOM web mode, the mail-signed file at the
                                                    // other signed path is copied to the Signature
                                                    // folder, with "_Signed." in its name changed to
                                                    // "_Signature.".
                                                    File.Copy(sSignedFilePathOther, Path.Combine(m_sMoveSignatureFilesFolderPath, sSignedFileName.Replace("_Signed.", "_Signature.")), true);
                                                    break;
                                                }
                                                catch (Exception Ex)
                                                {
                                                    if (iNumberOfRetries >= 4)
                                                    {
                                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Warning.\tRemarks : Error while moving Signature file to MoveTo folder. " + Ex.Message;
                                                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                        drow1["ClientCode"] = sbClientCode.ToString();
                                                        drow1["DocumentName"] = sbSoucePath.ToString();
                                                        drow1["DocumentDate"] = sDocumentDate;
                                                        drow1["Error"] = "Error while moving Signature file :- '" + sSignedFilePathOther + "'. Error:- " + Ex.Message;
                                                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        for (int iNumberOfRetries = 0; iNumberOfRetries < 5; iNumberOfRetries++)
                                        {
                                            try
                                            {
                                                // The signed FTIL file is copied to the dated FTIL
                                                // folder under its signed name.
                                                File.Copy(sSignedFilePathFTIL, Path.Combine(m_sMoveFTILFilesFolderPath, sFileName), true);
                                                break;
                                            }
                                            catch (Exception Ex)
                                            {
                                                if (iNumberOfRetries >= 4)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Warning.\tRemarks : Error while moving FTIL file to MoveTo folder. " + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Error while moving FTIL file :- '" + sSignedFilePathFTIL + "'. Error:- " + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                    break;
                                                }
                                            }
                                        }
                                        for (int iNumberOfRetries = 0; iNumberOfRetries < 5; iNumberOfRetries++)
                                        {
                                            try
                                            {
                                                // Originals are copied and then deleted from the
                                                // source tree; when MoveOriginal is not "Y", the
                                                // loop exits at once. If the delete fails after a
                                                // successful copy, the retry copies again with
                                                // overwrite before trying the delete.
                                                if (l_sSchedulerMoveOriginal.Trim().ToUpper() == "Y")
                                                {
                                                    fiFiles[i].CopyTo(Path.Combine(m_sMoveOriginalFilesFolderPath, sFullFileName), true);
                                                    fiFiles[i].Refresh();
                                                    fiFiles[i].Delete();
                                                }
                                                break;
                                            }
                                            catch (Exception Ex)
                                            {
                                                if (iNumberOfRetries >= 4)
                                                {
                                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Warning.\tRemarks : Error while moving Original file to MoveTo folder. " + Ex.Message;
                                                    DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                                    drow1["ClientCode"] = sbClientCode.ToString();
                                                    drow1["DocumentName"] = sbSoucePath.ToString();
                                                    drow1["DocumentDate"] = sDocumentDate;
                                                    drow1["Error"] = "Error while moving Original file :- '" + sbSoucePath.ToString() + "'. Error:- " + Ex.Message;
                                                    l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The attachment zip is removed after each file; any failure,
                                // including one from an empty path, is ignored.
                                if (l_sZipAttach == "Y")
                                {
                                    try
                                    {
                                        File.Delete(sZipFileNameAttached);
                                    }
                                    catch { }
                                }
                                sThreadMsgLog = sThreadMsgLog + "\r\n";
                            } while (false);
                            //DataBase Insertion..
                            if (l_sDbLogEntryType.ToUpper().Trim() == "I")
                            {
                                try
                                {
                                    sDbErrMsg = "";
                                    // UpdateData receives the table names as the SqlText of two
                                    // commands, ErrorLog first.
                                    Command[] objCmds = new Command[2];
                                    objCmds[0] = new Command();
                                    objCmds[0].SqlText = "ErrorLog";
                                    objCmds[1] = new Command();
                                    objCmds[1].SqlText = "tmp_PickNSend";
                                    l_ArrcnDbEntries[iThreadIndex].UpdateData(objCmds, l_dsDataSetInsert, out sDbErrMsg);
                                    if (sDbErrMsg != "")
                                    {
                                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating database(I). Process aborted. " + sDbErrMsg;
                                        lock (m_objDtlRtnMsgLock)
                                        {
                                            l_sDtlRtnMsg = l_sDtlRtnMsg + "\r\n" + sThreadMsgLog + "\r\n";
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating database(I). Process aborted. " + Ex.Message;
                                    lock (m_objDtlRtnMsgLock)
                                    {
                                        l_sDtlRtnMsg = l_sDtlRtnMsg + "\r\n" + sThreadMsgLog + "\r\n";
                                    }

                                }
                                l_dsDataSetInsert.Clear();
                            }

                        }
                    }
                    catch (Exception Ex)
                    {
                        // An exception outside the inner catches, such as a short date string in
                        // the mail body, logs this file. In "I" mode it also writes and clears the
                        // rows, and the loop then moves on to the next file.
                        sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while running the process. Process aborted. " + Ex.Message;
                        DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                        drow1["ClientCode"] = sbClientCode.ToString();
                        drow1["DocumentName"] = sbSoucePath.ToString();
                        drow1["DocumentDate"] = sDocumentDate;
                        drow1["Error"] = "Error in for loop of fnStartThreadOperation() with thread number - " + iThreadIndex.ToString() + ". DocType:- " + m_sDoctypeCode + ". ClientCode:- " + sbClientCode.ToString() + ". FileName:- " + sFullFileName + ". Error:- " + Ex.Message;
                        l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                        if (l_sDbLogEntryType.ToUpper().Trim() == "I")
                        {
                            try
                            {
                                sDbErrMsg = "";
                                Command[] objCmds = new Command[2];
                                objCmds[0] = new Command();
                                objCmds[0].SqlText = "ErrorLog";
                                objCmds[1] = new Command();
                                objCmds[1].SqlText = "tmp_PickNSend";
                                l_ArrcnDbEntries[iThreadIndex].UpdateData(objCmds, l_dsDataSetInsert, out sDbErrMsg);
                                if (sDbErrMsg != "")
                                {
                                    sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating database(I). Process aborted. " + sDbErrMsg;
                                    lock (m_objDtlRtnMsgLock)
                                    {
                                        l_sDtlRtnMsg = l_sDtlRtnMsg + "\r\n" + sThreadMsgLog + "\r\n";
                                    }
                                }
                            }
                            catch (Exception ExUpdate)
                            {
                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating database(I). Process aborted. " + ExUpdate.Message;
                                lock (m_objDtlRtnMsgLock)
                                {
                                    l_sDtlRtnMsg = l_sDtlRtnMsg + "\r\n" + sThreadMsgLog + "\r\n";
                                }
                            }
                            l_dsDataSetInsert.Clear();
                        }
                    }
                }
                // The MAPI session opened at worker start is signed off after the lot.
                if (m_hSystemParam.Contains("26") && ((string[])m_hSystemParam["26"])[0].Trim().ToUpper() == "M")
                {
                    objMAPISess.SignOff();
                }

                //DataBase Insertion..
                if (l_sDbLogEntryType.ToUpper().Trim() == "C")
                {
                    // In "C" mode all rows of the lot are written at once, with up to five
                    // attempts. A reported error adds an ErrorLog row describing it before the
                    // next attempt, so each retry also writes that extra row; an exception does
                    // the same.
                    for (int iCntr = 0; iCntr <= 4; iCntr++)
                    {
                        try
                        {
                            sDbErrMsg = "";
                            Command[] objCmds = new Command[2];
                            objCmds[0] = new Command();
                            objCmds[0].SqlText = "ErrorLog";
                            objCmds[1] = new Command();
                            objCmds[1].SqlText = "tmp_PickNSend";
                            l_ArrcnDbEntries[iThreadIndex].UpdateData(objCmds, l_dsDataSetInsert, out sDbErrMsg);
                            if (sDbErrMsg != "")
                            {
                                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + sbClientCode.ToString() + "\tFileName : " + sFullFileName + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while updating (Consolidated)data in database. Process aborted. " + sDbErrMsg;
                                DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                                drow1["ClientCode"] = sbClientCode.ToString();
                                drow1["DocumentName"] = sbSoucePath.ToString();
                                drow1["DocumentDate"] = sDocumentDate;
                                drow1["Error"] = "Error while updating data in database. Error:- " + sDbErrMsg;
                                l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                                continue;
                            }
                            break;
                        }
                        catch (Exception Ex)
                        {
                            sThreadMsgLog = sThreadMsgLog + "\r\nException error while updating database. (Update dataset). Error:- " + Ex.Message;
                            DataRow drow1 = l_dsDataSetInsert.Tables["ErrorLog"].NewRow();
                            drow1["ClientCode"] = sbClientCode.ToString();
                            drow1["DocumentName"] = sbSoucePath.ToString();
                            drow1["DocumentDate"] = sDocumentDate;
                            drow1["Error"] = "Exception error while updating database. (Update dataset). Error:- " + Ex.Message;
                            l_dsDataSetInsert.Tables["ErrorLog"].Rows.Add(drow1);
                        }
                    }
                }
                // The worker's log joins the shared message before the slot is freed. The manager
                // builds its summary only after every flag is true, so the summary includes these
                // lines.
                lock (m_objDtlRtnMsgLock)
                {
                    l_sDtlRtnMsg = l_sDtlRtnMsg + sThreadMsgLog;
                }
                // The slot's connection reference is cleared before the flag, so a slot that reads
                // as finished no longer holds a connection.
                l_ArrcnDbEntries[iThreadIndex] = null;
                m_bIsThreadAvailable[iThreadIndex] = true;
            }
            catch (Exception Ex)
            {
                // Any exception escaping the lot loop, such as an unparseable PDF rectangle or a
                // failed MAPI sign-on, logs a failure without client details and still frees the
                // slot.
                sThreadMsgLog = sThreadMsgLog + "\r\n--- ClientCode : " + "" + "\tFileName : " + "" + "\tProcess Datetime : " + (System.DateTime.Now).ToString() + ".\tEmailId : -\tSent on :" + (l_sSchedulerMail.ToUpper() == "Y" ? "Mail" : (l_sSchedulerFTP.ToUpper() == "Y" ? "FTP" : (l_sSchedulerWeb.ToUpper() == "Y" ? "Web" : "-"))) + "\tStatus : Failure.\tRemarks : Fatal error while running process. Process aborted. " + Ex.Message;
                lock (m_objDtlRtnMsgLock)
                {
                    l_sDtlRtnMsg = l_sDtlRtnMsg + "\r\n" + sThreadMsgLog + "\r\n";
                }
                l_ArrcnDbEntries[iThreadIndex] = null;
                m_bIsThreadAvailable[iThreadIndex] = true;
            }
        }

        /// <summary>
        /// Gzips the given bytes into a file named like p_vsFileName, with its last extension
        /// replaced by .FTIL. Every exception is swallowed and nothing is reported to the caller.
        /// </summary>
        private void CompressFile(string p_vsFileName, byte[] p_vbyFileContent)
        {
            FileStream objfstream;
            GZipStream objgzstream;
            try
            {
                objfstream = new FileStream(p_vsFileName.Substring(0, p_vsFileName.LastIndexOf(".")) + ".FTIL", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, p_vbyFileContent.Length);
                objgzstream = new GZipStream(objfstream, CompressionMode.Compress);
                objgzstream.Write(p_vbyFileContent, 0, p_vbyFileContent.Length);
                objgzstream.Close();
                objfstream.Close();
            }
            catch (Exception)
            {
                objfstream = null;
                objgzstream = null;
            }
        }

        /// <summary>
        /// Builds an attached CMS signature, content included, over the input bytes with m_objCert,
        /// computing it silently so no key prompt appears, and returns the encoded bytes through
        /// p_rbyOut. A failure returns false with the exception text.
        /// </summary>
        private bool SignFileNet(ref byte[] p_rbyIn, ref byte[] p_rbyOut, out string p_sRtnMsg)
        {
            try
            {
                p_sRtnMsg = "";
                ContentInfo contentinfo = new ContentInfo(p_rbyIn);
                SignedCms signedcms = new SignedCms(contentinfo);
                CmsSigner csigner = new CmsSigner(m_objCert);
                signedcms.ComputeSignature(csigner, true);
                p_rbyOut = signedcms.Encode();
                return true;
            }
            catch (Exception ex)
            {
                p_sRtnMsg = ex.Message;
                return false;
            }


        }
        /// <summary>
        /// Signs a file with CAPICOM. When both credentials are given, it hashes their
        /// concatenation, using SHA-1 when HashAlgorithm is negative. It then reads the file,
        /// shapes the content for the chosen mode, signs it, optionally encrypts it, and writes the
        /// result. Each failure returns false with a message.
        /// </summary>
        private bool SignFile(string sInputFileName, string sOutFileName, bool bContentAndSignatureInSeparateFiles,
                              bool bBinaryEncoding, string sStoreName, string sSignedFileExtension,
                              Signer p_signer, out string ResultantSigningMessage, string sUserID, string sPassword,
                              bool bEncryptFile, string sIssuedToPerson, string sIssuedToMailId, string sIssuedToCompany,
                              ZalsaLix.Common.CDSF_HASH_ALGORITHM HashAlgorithm,
                              ZalsaLix.Common.CDSF_ENCRYPTION_ALGORITHM EncryptionAlgorithm, bool bZipFile)
        {
            HashedData objHashedData;
            SignedData signobj = new SignedData();
            string sSignedData = null;
            string sContent = null;
            string sHashedUidPwd = null;
            string sFilename = null;
            bool bDataToEncrypt = false;
            string sTemp = null;
            bool bSuccess = false;

            try
            {
                objHashedData = new HashedData();
                // Callers pass asterisk-padded credentials, which are non-empty whenever the width
                // is positive, so hashing runs for them.
                if (sUserID == "" || sPassword == "")
                {
                    bDataToEncrypt = false;
                }
                else
                {
                    sTemp = sUserID + sPassword;
                    if (HashAlgorithm < 0)
                    {
                        objHashedData.Algorithm = CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA1;
                    }
                    else
                    {
                        objHashedData.Algorithm = (CAPICOM_HASH_ALGORITHM)HashAlgorithm;
                    }
                    // Up to five hash attempts. Each failure builds a new HashedData with the same
                    // algorithm, and the fifth failure returns false.
                    for (Int32 iCntr = 0; iCntr < 5; iCntr++)
                    {
                        try
                        {
                            objHashedData.Hash(sTemp);
                            break;
                        }
                        catch (Exception Ex)
                        {
                            objHashedData = new HashedData();
                            if (HashAlgorithm < 0)
                            {
                                objHashedData.Algorithm = CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA1;
                            }
                            else
                            {
                                objHashedData.Algorithm = (CAPICOM_HASH_ALGORITHM)HashAlgorithm;
                            }
                            if (iCntr >= 4)
                            {
                                ResultantSigningMessage = "Cannot hash UserID and password. Error:- " + Ex.Message;
                                bSuccess = false;
                                return bSuccess;
                            }
                        }
                    }
                    // The hash value is what later prefixes the content and what keys any
                    // encryption.
                    sHashedUidPwd = objHashedData.Value;
                    bDataToEncrypt = true;
                }

                if (!ReadFile(sInputFileName, out sContent, bBinaryEncoding, out ResultantSigningMessage))
                {
                    return false;
                }


                sFilename = Path.GetFileName(sInputFileName);

                // Content layout depends on whether the input path contains "PDF" in any case,
                // anywhere in the path. Combined mode prepends the hash when not encrypting, then
                // appends the file name and its length as at least two digits: "a.pdf" adds
                // "a.pdf05", and a name of 100 or more characters gets three digits. Separate mode
                // on a PDF path replaces the content with the hash, user ID and password.
                if (sInputFileName.ToUpper().Contains("PDF"))
                {
                    if (!bContentAndSignatureInSeparateFiles)
                    {
                        if (!bEncryptFile && bDataToEncrypt)
                        {
                            sContent = sHashedUidPwd + sContent;
                        }
                        sContent += (sFilename + ((sFilename.Length <= 9) ? "0" + sFilename.Length.ToString() : sFilename.Length.ToString()));
                    }
                    else
                    {
                        sContent = sHashedUidPwd + sUserID + sPassword;
                    }
                }
                else
                {
                    if (!bContentAndSignatureInSeparateFiles)
                    {
                        if (!bEncryptFile && bDataToEncrypt)
                        {
                            sContent = sHashedUidPwd + sContent;
                        }
                        sContent += (sFilename + ((sFilename.Length <= 9) ? "0" + sFilename.Length.ToString() : sFilename.Length.ToString()));
                    }
                    else
                    {
                        // Separate mode on any other path keeps the content and prepends the hash
                        // when credentials were given.
                        if (bDataToEncrypt)
                        {
                            sContent = sHashedUidPwd + sContent;
                        }
                    }
                }
                for (Int32 iCntr = 0; iCntr < 5; iCntr++)
                {
                    try
                    {
                        // The content is first set to a single space and then to the real text. On
                        // failure a new SignedData is made and the field signer is reset to carry
                        // only the signing-time attribute; the fifth failure returns false.
                        signobj.Content = " ";
                        signobj.Content = sContent;
                        break;
                    }
                    catch (Exception Ex)
                    {
                        signobj = new SignedData();
                        p_signer = signer;
                        p_signer.AuthenticatedAttributes.Clear();
                        p_signer.AuthenticatedAttributes.Add(signingTime);
                        if (iCntr >= 4)
                        {
                            ResultantSigningMessage = "Cannot assign/reassign signer object for file:- " + sInputFileName + ". Error:-" + Ex.Message;
                            bSuccess = false;
                            return bSuccess;
                        }
                    }
                }
                try
                {
                    // Detached signing follows the separate-files flag; text mode gives base64
                    // output and binary mode the binary encoding.
                    sSignedData = signobj.Sign(p_signer, bContentAndSignatureInSeparateFiles, !bBinaryEncoding ? CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64 : CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BINARY);
                }
                catch (Exception Ex)
                {
                    ResultantSigningMessage = "Error while signing file:- " + sInputFileName + ". Error:-" + Ex.Message;
                    bSuccess = false;
                    return bSuccess;
                }
                // Encryption runs only for combined, non-zipped, encrypted output with
                // credentials. Both calls in fnStartThreadOperation pass bZipFile true, so they
                // skip it.
                if (!bZipFile && !bContentAndSignatureInSeparateFiles && bEncryptFile && bDataToEncrypt)
                {
                    if (!EncryptMessage(sSignedData, sHashedUidPwd, out sSignedData, EncryptionAlgorithm, out ResultantSigningMessage))
                    {
                        ResultantSigningMessage = "Cannot encrypt while signing message for file:-" + sInputFileName + ". " + ResultantSigningMessage;
                        bSuccess = false;
                        return bSuccess;
                    }
                }

                if (!WriteFile(sOutFileName, sSignedData, bBinaryEncoding, out ResultantSigningMessage))
                {
                    ResultantSigningMessage = "Cannot write signed data to file " + sOutFileName + ". " + ResultantSigningMessage;
                    bSuccess = false;
                    return bSuccess;
                }

                bSuccess = true;
                return bSuccess;

            }
            catch (Exception Ex)
            {
                ResultantSigningMessage = "Error in main exception. Error:- " + Ex.Message;

                bSuccess = false;
                return bSuccess;
            }
        }
        /// <summary>
        /// Reads the whole file as text. Text mode decodes the bytes with Encoding.Default, and
        /// binary mode decodes them as UTF-16 little-endian. A missing file returns false with a
        /// message and null content.
        /// </summary>
        private bool ReadFile(string sInputFileName, out string sContent, bool bBinaryEncoding, out string sRtnMsg)
        {
            sContent = null;
            try
            {
                sRtnMsg = "";
                if (!File.Exists(sInputFileName))
                {
                    sRtnMsg = "Source file:-" + sInputFileName + " does not exits.";
                    return false;
                }
                if (!bBinaryEncoding)
                {
                    using (FileStream objSSourceFileStream = new FileStream(sInputFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        byte[] FileContent = new byte[objSSourceFileStream.Length];
                        objSSourceFileStream.Read(FileContent, 0, Convert.ToInt32(objSSourceFileStream.Length));
                        objSSourceFileStream.Close();
                        sContent = new string(Encoding.Default.GetChars(FileContent));
                    }
                }
                else
                {
                    UnicodeEncoding UniEncoding = new UnicodeEncoding();
                    Byte[] FileBytes = File.ReadAllBytes(sInputFileName);
                    sContent = UniEncoding.GetString(FileBytes);
                }

                return true;
            }
            catch (Exception Ex)
            {
                sRtnMsg = "Error in main exception in ReadFile(). Error:- " + Ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Replaces the output file. Text mode writes the trimmed content through StreamWriter,
        /// which uses UTF-8 without a byte order mark. Binary mode writes UTF-16 little-endian
        /// bytes, also without one.
        /// </summary>
        private bool WriteFile(string sOutputFileName, string sContent, bool bBinaryEncoding, out string sRtnMsg)
        {
            try
            {
                sRtnMsg = "";
                if (File.Exists(sOutputFileName))
                {
                    File.Delete(sOutputFileName);
                }
                if (!bBinaryEncoding)
                {
                    using (StreamWriter outfile = new StreamWriter(sOutputFileName))
                    {
                        outfile.Write(sContent.Trim());
                        outfile.Close();
                    }
                }
                else
                {
                    UnicodeEncoding ObjUnicodeEncoding = new UnicodeEncoding();
                    File.WriteAllBytes(sOutputFileName, ObjUnicodeEncoding.GetBytes(sContent));
                }

                return true;

            }
            catch (Exception Ex)
            {
                sRtnMsg = "Error while Write File(). Error:- " + Ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Password-encrypts text with CAPICOM and returns base64 output. Empty text or an empty
        /// password returns false with the output left equal to the input. A negative algorithm
        /// value selects DES.
        /// </summary>
        private bool EncryptMessage(string sTobeEncrypted, string sUidPwd, out string sEncryptedMessage, ZalsaLix.Common.CDSF_ENCRYPTION_ALGORITHM EncryptionAlgorithm, out string sRtnMsg)
        {
            sEncryptedMessage = sTobeEncrypted;
            EncryptedData message = new EncryptedData();
            try
            {
                sRtnMsg = "";
                if (sTobeEncrypted == "")
                {
                    sRtnMsg = "Data to encrypt cannot be found.";
                    return false;
                }
                if (sUidPwd == "")
                {
                    sRtnMsg = "Password not provided to encrypt the message.";
                    return false;
                }
                // The content is set to a space before the real text, as in SignFile.
                message.Content = " ";
                message.Content = sTobeEncrypted;
                // The hashed credentials serve as the password secret.
                message.SetSecret(sUidPwd, CAPICOM_SECRET_TYPE.CAPICOM_SECRET_PASSWORD);
                if (EncryptionAlgorithm < 0)
                {
                    message.Algorithm.Name = CAPICOM_ENCRYPTION_ALGORITHM.CAPICOM_ENCRYPTION_ALGORITHM_DES;
                }
                else
                {
                    message.Algorithm.Name = (CAPICOM_ENCRYPTION_ALGORITHM)EncryptionAlgorithm;
                }
                sEncryptedMessage = message.Encrypt(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);

                return true;
            }
            catch (Exception Ex)
            {
                sRtnMsg = "Cannot Encrypt the message. Error:- " + Ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Password-zips one file with Xceed into a file beside it, named with its last extension
        /// replaced by .FTIL, deleting any existing one first. A first result equal to
        /// XceedZipRetryError triggers up to five more attempts. Any other failure returns false
        /// with the component's error description, and exceptions are rethrown as
        /// ApplicationException.
        /// </summary>
        private bool ZipFile(string sFileToZipName, string sPwd, out string sRtnMsg)
        {
            string sZipFileName = null;
            XceedZipLib.XceedZip objXceedZip = null;
            XceedZipLib.xcdError objErrors;
            int iCounter = 0;
            try
            {
                objXceedZip = new XceedZipLib.XceedZip();
                sRtnMsg = "";
                // High compression, no stored paths, the source kept, and files open elsewhere
                // still zipped.
                objXceedZip.CompressionLevel = XceedZipLib.xcdCompressionLevel.xclHigh;
                objXceedZip.DeleteZippedFiles = false;
                objXceedZip.ZipOpenedFiles = true;
                objXceedZip.PreservePaths = false;
                objXceedZip.RequiredFileAttributes = default(XceedZipLib.xcdFileAttributes);
                objXceedZip.ExtraHeaders = default(XceedZipLib.xcdExtraHeader);
                objXceedZip.UseTempFile = false;
                if (!objXceedZip.License(l_sXceedLic))
                {
                    sRtnMsg = "Xceed zip licence is either incorrect or expired.";
                    return false;
                }
                // A name without "." makes Substring throw, and the catch rethrows that exception
                // wrapped.
                sZipFileName = sFileToZipName.Substring(0, sFileToZipName.LastIndexOf(".")) + ".FTIL";
                if (File.Exists(sZipFileName))
                {
                    File.Delete(sZipFileName);
                }
                // The padded, decrypted client password protects the archive.
                objXceedZip.EncryptionPassword = sPwd;
                objXceedZip.FilesToProcess = sFileToZipName;
                objXceedZip.ZipFilename = sZipFileName;
                objErrors = objXceedZip.Zip();
                // Retries happen only for the retry code; after five more failed attempts the
                // message reports 5 attempts.
                if ((int)objErrors == XceedZipRetryError)
                {
                    iCounter = 0;
                    while (iCounter < 5)
                    {
                        objErrors = objXceedZip.Zip();
                        if (objErrors == XceedZipLib.xcdError.xerSuccess)
                        {
                            break;
                        }
                        iCounter++;
                        if (iCounter >= 5)
                        {
                            sRtnMsg = "Unable to zip file :-" + sFileToZipName + " after " + iCounter.ToString() + " attempts";
                            return false;
                        }
                    }
                }
                if (objErrors != XceedZipLib.xcdError.xerSuccess)
                {
                    sRtnMsg = "Unable to zip file :-" + sFileToZipName + ". Error:- " + objXceedZip.GetErrorDescription(XceedZipLib.xcdValueType.xvtError, (int)objErrors);
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                sRtnMsg = "Exception Error while zipping file:- '" + sFileToZipName + "'. Error:- " + ex.Message;
                throw new ApplicationException("Error while zipping file " + sFileToZipName, ex);
            }
            finally
            {
                objXceedZip = null;
            }
        }
        /// <summary>
        /// Zips a "|"-separated list of files into the given zip path, deleting any existing zip
        /// first and dropping one trailing "|". It follows the same retry and error rules as
        /// ZipFile, but sets no password and makes no licence call.
        /// </summary>
        private bool ZipOrigFile(string sOrigFileToZipName, string sZipfileName, out string sRtnMsg)
        {
            Int32 iCounter = 0;
            XceedZipLib.XceedZip objXceedZip = null;
            XceedZipLib.xcdError objErrors;
            try
            {
                objXceedZip = new XceedZipLib.XceedZip();
                sRtnMsg = "";
                if (File.Exists(sZipfileName))
                {
                    File.Delete(sZipfileName);
                }
                lock (objXceedZip)
                {
                    objXceedZip.CompressionLevel = XceedZipLib.xcdCompressionLevel.xclHigh;
                    objXceedZip.DeleteZippedFiles = false;
                    objXceedZip.ZipOpenedFiles = true;
                    objXceedZip.PreservePaths = false;
                    objXceedZip.RequiredFileAttributes = default(XceedZipLib.xcdFileAttributes);
                    objXceedZip.ExtraHeaders = default(XceedZipLib.xcdExtraHeader);
                    objXceedZip.UseTempFile = false;
                    objXceedZip.FilesToProcess = sOrigFileToZipName.EndsWith("|") ? sOrigFileToZipName.Substring(0, sOrigFileToZipName.Length - 1) : sOrigFileToZipName;
                    objXceedZip.ZipFilename = sZipfileName;
                    objErrors = objXceedZip.Zip();
                }
                if ((int)objErrors == XceedZipRetryError)
                {
                    iCounter = 0;
                    while (iCounter < 5)
                    {
                        objErrors = objXceedZip.Zip();
                        if (objErrors == XceedZipLib.xcdError.xerSuccess)
                        {
                            break;
                        }
                        iCounter++;
                        if (iCounter >= 5)
                        {
                            sRtnMsg = "Unable to zip original file :-" + sOrigFileToZipName + " after " + iCounter.ToString() + " attempts";
                            return false;
                        }
                    }
                }
                if (objErrors != XceedZipLib.xcdError.xerSuccess)
                {
                    sRtnMsg = "Unable to zip original file :-" + sOrigFileToZipName + ". Error:- " + objXceedZip.GetErrorDescription(XceedZipLib.xcdValueType.xvtError, (int)objErrors);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                sRtnMsg = "Error while zipping original file:- '" + sOrigFileToZipName + "'. Error:- " + ex.Message;
                throw new ApplicationException("Error while zipping original file " + sOrigFileToZipName, ex);
            }
            finally
            {
                objXceedZip = null;
            }
        } 
        #endregion

    }
}
