/*
 * Runs cThreadProcess.FileReadThreadManager the way a scheduler does, inside a temp folder tree
 * made fresh for each test. The constructor fills the client, naming, system-parameter and
 * registration tables that Run passes to cThreadProcess; tests edit them before Run and then set
 * the scheduler flags in its callback. Run signs with the test certificate, through either
 * X509Certificate2 or CAPICOM, and requires exactly one report callback. Results are read back
 * from the output folders, from the ErrorLog and tmp_PickNSend rows tied to this test's In folder,
 * and from the one SMTP receiver that all tests share and clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using CAPICOM;
using CallaLio;
using EhastaksharCommon;
using EhastaksharCommon.ProcessClasses;
using Xunit;

namespace ProcessClasses.Tests
{
    /// <summary>cThreadProcess.FileReadThreadManager (J25) run as a scheduler runs it: the constructor's
    /// Hashtables and folders (temp), the test certificate, the stand-in database (App.config) and an
    /// SMTP receiver on 127.0.0.1 at the port of the App.config key SMTPServerPort.</summary>
    [Collection("Message boxes")] // Dialogs.Dismiss answers every open message box: one class at a time.
    public class ThreadProcessTests : IDisposable
    {
        /// <summary>
        /// The same seed encrypts each client password in AddClient and is passed to
        /// cThreadProcess, which needs it to read those passwords.
        /// </summary>
        private const string Seed = "Decrypt-Seed";
        /// <summary>
        /// The client code and password, each padded with '*' to 20 characters, as
        /// VerifyX509CertFile expects with its length argument of 20.
        /// </summary>
        private const string Uid = "C001****************";
        private const string Pwd = "secret**************";
        /// <summary>
        /// Its password "test" is also registration slot 22.
        /// </summary>
        private static readonly string Pfx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "TestSigner.pfx");
        /// <summary>
        /// Static, so the fixed port from App.config is bound only once for the whole class; a
        /// second listener on that port would fail to start.
        /// </summary>
        private static readonly SmtpSink Smtp = new SmtpSink();
        private readonly string m_sDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ThreadProcessTests", Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Handed to the constructor by Run, so a test's edits before Run shape that run.
        /// </summary>
        private readonly Hashtable m_hClient = new Hashtable(), m_hUserLog = new Hashtable(), m_hSysParam = new Hashtable(), m_hDocNaming = new Hashtable();
        private readonly string[] m_arrRegistration = new string[27];
        private readonly List<string> m_lstReports = new List<string>();

        static ThreadProcessTests()
        {
            // BeatsFileConvertTests starts a new database file per run before its first use: let it do so before these tests
            // open the file (SQLite refuses writes to a file deleted while open).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BeatsFileConvertTests).TypeHandle);
        }

        public ThreadProcessTests()
        {
            // Source files go in In; Work, Move, Ftp, Web, Eml and Mail receive what the run
            // produces.
            foreach (string l_sFolder in new[] { "In", "Work", "Move", "Ftp", "Web", "Extra", "Eml", "Mail" })
                Directory.CreateDirectory(Dir(l_sFolder));
            // The CN naming entry points its fourth item at Extra, so this file is mailed with
            // every contract note.
            File.WriteAllText(Dir("Extra", "Terms.txt"), "Terms");
            AddClient("C001", "Y");
            // [file-name pattern, mail body, folder name under Ftp and Web, folder of extra
            // attachments]; J25 expects the body as "Dear Client C001, your note of 05/01/2024."
            m_hDocNaming["CN"] = new[] { "CN_<ClientCode>_<Date>", "Dear <ClientName>, your note of <Date>.", "Contracts", Dir("Extra") };
            // Parameter 18 is the date format in file names, so 2024-01-05 appears as 05012024;
            // one test switches to YYYYMMDD.
            m_hSysParam["18"] = new[] { "DDMMYYYY" };
            m_hSysParam["22"] = new[] { "N" };
            // Parameters 24 and 25 are the FTP and web root folders that the copies land in.
            m_hSysParam["24"] = new[] { Dir("Ftp") };
            m_hSysParam["25"] = new[] { Dir("Web") };
            // Parameter 26 picks the mail transport; "S" goes through the SMTP server (see the
            // transport theory).
            m_hSysParam["26"] = new[] { "S" };
            // Every slot starts as "" so slots no test sets are never null.
            for (int i = 0; i < m_arrRegistration.Length; i++)
                m_arrRegistration[i] = "";
            // Slot 11 is the SMTP host, where SmtpSink listens.
            m_arrRegistration[10] = "docs@broker.test";
            m_arrRegistration[11] = "127.0.0.1";
            // Saved .eml copies go under this folder, in a subfolder per date.
            m_arrRegistration[13] = Dir("Eml");
            m_arrRegistration[18] = m_arrRegistration[19] = m_arrRegistration[20] = m_arrRegistration[21] = "0";
            // Slot 22 is the certificate password; the PDF test sets it to "wrong" and expects the
            // password error.
            m_arrRegistration[22] = "test";
            m_arrRegistration[23] = Pfx;
            m_arrRegistration[24] = "Contract note";
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        private string Dir(params string[] p_arrParts)
        {
            // Dir("In", name) is the full path of name inside this test's In folder.
            return Path.Combine(new[] { m_sDir }.Concat(p_arrParts).ToArray());
        }

        /// <summary>A client row of the scheduler's client Hashtable; its password is kept encrypted with the seed.</summary>
        private void AddClient(string p_sCode, string p_sWantToSend, string p_sPassword = "secret")
        {
            string l_sParity = "";
            // The cipher text with its parity appended is the stored form that cThreadProcess
            // decrypts with Seed.
            string l_sEncrypted = new ZalsaLix.CEncryptDecrypt(true).FTAlgoEncrypt(Seed, p_sPassword, ref l_sParity) + l_sParity;
            // Slots as the runs show them: 1 is the client number ("C001" → "1001"), 2 the group
            // (7), 3 and 4 the To and CC addresses, 5 the encrypted password, 6 the name in the
            // mail body, 10 the WantToSend flag.
            m_hClient[p_sCode] = new[] { p_sCode, "1" + p_sCode.Substring(1), "7", p_sCode.ToLower() + "@client.test", "cc@client.test", l_sEncrypted, "Client " + p_sCode, "", "", "", p_sWantToSend, "" };
        }

        private string Source(string p_sName, string p_sText = "Contract note")
        {
            File.WriteAllText(Dir("In", p_sName), p_sText);
            return Dir("In", p_sName);
        }

        /// <summary>Constructs cThreadProcess as the scheduler does and runs it; returns the summary handed to dlgThrdMgr.</summary>
        private string Run(bool p_bCapicom = false, Action<cThreadProcess> p_objSettings = null, string p_sDocType = "CN", int p_iThreads = 2)
        {
            // Cleared first so Assert.Single counts only this run's callback.
            m_lstReports.Clear();
            object l_objSigner = new X509Certificate2(Pfx, "test");
            if (p_bCapicom)
            {
                // CAPICOM mode signs with a CAPICOM Signer loaded from the same pfx in place of
                // the X509Certificate2.
                Signer l_objCapicom = new Signer { Certificate = new Certificate() };
                l_objCapicom.Certificate.Load(Pfx, "test");
                l_objSigner = l_objCapicom;
            }
            Hashtable l_hRegistration = new Hashtable { { "1", m_arrRegistration } };
            // Key "Y" matches the default signer; "Test Signer" is what tmp_PickNSend logs as
            // IssuedTo.
            Hashtable l_hSignature = new Hashtable { { "Y", new[] { "Test Signer", "signer@broker.test", "", "Broker Co" } } };
            // The date 2024-01-05 is the day whose files are picked, written 05012024 in names;
            // the callback records "type|ok|message".
            cThreadProcess l_objProcess = new cThreadProcess(p_sDocType, "2024-01-05", m_hClient, m_hDocNaming, l_hRegistration, m_hSysParam, m_hUserLog, l_hSignature, new Hashtable(),
                p_iThreads, 10, Dir("In"), Dir("Work"), Dir("Move"), p_bCapicom, Seed, (p_sType, p_bOk, p_sMsg) => m_lstReports.Add(p_sType + "|" + p_bOk + "|" + p_sMsg), l_objSigner);
            // "P" processes only that one day; other modes are set by individual tests.
            l_objProcess.l_RunMode = "P";
            l_objProcess.l_SchedulerExchange = "ALL";
            l_objProcess.l_SchedulerMail = "Y";
            l_objProcess.l_MailPath = Dir("Mail");
            // Test settings run after these defaults, so they can override any of them.
            if (p_objSettings != null)
                p_objSettings(l_objProcess);
            l_objProcess.FileReadThreadManager();
            // Each run must end with exactly one report.
            Assert.Single(m_lstReports);
            return m_lstReports[0];
        }

        /// <summary>The rows this test's run saved (ErrorLog by document path, tmp_PickNSend by source folder).</summary>
        private DataRow[] Rows(string p_sTable)
        {
            DataSet l_ds = new DataSet();
            string l_sMsg = "";
            // The database file outlives each test, so older rows remain in these tables.
            Assert.Equal(0L, CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Select * From " + p_sTable, MatchCommandType.TEXT, ref l_ds, ref l_sMsg));
            string l_sColumn = p_sTable == "ErrorLog" ? "DocumentName" : "OrgDocumentPath";
            // Only rows whose path starts with this test's GUID-named In folder belong to this
            // run.
            return l_ds.Tables[0].Rows.Cast<DataRow>().Where(r => Convert.ToString(r[l_sColumn]).StartsWith(Dir("In"))).ToArray();
        }

        private string[] Errors()
        {
            // Each entry reads "ClientCode: Error", which the tests match by prefix.
            return Rows("ErrorLog").Select(r => r["ClientCode"] + ": " + r["Error"]).ToArray();
        }

        [Fact]
        public void J25_SignsMailsCopiesArchivesAndLogsTheDaysFiles()
        {
            string l_sSource = Source("CN_C001_05012024.txt");
            Smtp.Clear();

            string l_sReport = Run(false, p =>
            {
                // The chained assignment sets all four flags to "Y".
                p.l_SchedulerFTP = p.l_SchedulerWeb = p.l_SchedulerMoveToFolder = p.l_SchedulerMoveOriginal = "Y";
            });

            Assert.StartsWith("CN|True|Process completed.", l_sReport);
            Assert.Contains("Total Files Processed :- 1\r\nTotal Files Emailed :- 1\r\nTotal Files FTP :- 1\r\nTotal Files Web :- 1\r\n\r\nTotal Files with Errors :- 0", l_sReport);
            // .FTIL: GZip of the padded client code and password, then the PKCS#7 message of the file.
            string l_sFtil = Dir("Move", "FTIL File", "05012024", "CN_C001_05012024_Signed.FTIL"), l_sContent = "", l_sMsg = "", l_sCert = "";
            // The .FTIL opens only with the padded client code and the client's own password.
            Assert.True(new cVerifySign().VerifyX509CertFile(l_sFtil, Uid, Pwd, 20, ref l_sContent, ref l_sMsg, ref l_sCert), l_sMsg);
            Assert.Equal("Contract note", l_sContent);
            // The FTP and web download copies are byte-for-byte the archived signed file.
            Assert.Equal(File.ReadAllBytes(l_sFtil), File.ReadAllBytes(Dir("Ftp", "Contracts", "CN_C001_05012024_Signed.FTIL")));
            Assert.Equal(File.ReadAllBytes(l_sFtil), File.ReadAllBytes(Dir("Web", "C001", "Contracts", "Download", "CN_C001_05012024_Signed.FTIL")));
            // The web View folder holds the unsigned original under its own name.
            Assert.Equal("Contract note", File.ReadAllText(Dir("Web", "C001", "Contracts", "View", "CN_C001_05012024.txt")));
            Assert.Equal("Contract note", File.ReadAllText(Dir("Move", "Original File", "05012024", "CN_C001_05012024.txt")));
            // With l_SchedulerMoveOriginal the source leaves In and goes to Move/Original
            // File/<date>.
            Assert.False(File.Exists(l_sSource));
            // Mailed to the client with the signed file and the document type's extra attachment, and saved as .eml.
            string l_sMail = Assert.Single(Smtp.Messages);
            Assert.Contains("To: c001@client.test", l_sMail);
            Assert.Contains("Subject: CONTRACT NOTE: CN_C001_05012024.txt", l_sMail);
            Assert.Contains("Dear Client C001, your note of 05/01/2024.", l_sMail);
            Assert.Contains("CN_C001_05012024_Signed.FTIL", l_sMail);
            Assert.Contains("Terms.txt", l_sMail);
            Assert.Single(Directory.GetFiles(Dir("Eml", "05012024"), "C001_CONTRACT NOTE_*.eml"));
            // One tmp_PickNSend row per destination, in the order mail, FTP, web.
            Assert.Equal(new[] { "M", "F", "W" }, Rows("tmp_PickNSend").Select(r => (string)r["SentTo"]));
            Assert.All(Rows("tmp_PickNSend"), r => Assert.Equal("CN_C001_05012024.txt CN_C001_05012024_Signed.FTIL S 1001 7 Test Signer",
                string.Join(" ", r["OrgDocumentName"], r["SignedDocumentName"], r["Status"], r["ClientNo"], r["GroupNo"], r["IssuedTo"])));
            Assert.Empty(Errors());
        }

        [Theory]
        [InlineData("NET")]
        [InlineData("CAPICOM")]
        [InlineData("PDF")]
        public void EachThreadSignsItsOwnClientsDocument(string p_sMode)
        {
            // 40 clients, each with its own password, so a file signed or locked for the wrong
            // client fails its check below.
            string[] l_arrCodes = Enumerable.Range(1, 40).Select(i => "C" + i.ToString("000")).ToArray(); // enough files for the threads to overlap
            foreach (string l_sCode in l_arrCodes)
            {
                AddClient(l_sCode, "Y", "pw" + l_sCode);
                if (p_sMode != "PDF")
                {
                    Source("CN_" + l_sCode + "_05012024.txt", "Note of " + l_sCode);
                    continue;
                }
                PdfSharp.Pdf.PdfDocument l_objPdf = new PdfSharp.Pdf.PdfDocument();
                l_objPdf.Info.Title = "Note of " + l_sCode;
                l_objPdf.AddPage();
                l_objPdf.Save(Dir("In", "CN_" + l_sCode + "_05012024.pdf"));
            }

            // Mail is off and the web copy on, so each result is read from
            // Web/<code>/Contracts/Download.
            Run(p_sMode == "CAPICOM", p => { p.l_PDFSigning = p_sMode == "PDF" ? "Y" : "N"; p.l_SchedulerMail = "N"; p.l_SchedulerWeb = "Y"; }, p_iThreads: 3);
            foreach (string l_sCode in l_arrCodes)
            {
                string l_sName = "CN_" + l_sCode + "_05012024_Signed", l_sContent = "", l_sMsg = "", l_sCert = "";
                // A locked PDF opens only with its client's own password, and its title proves
                // which client's file it is.
                if (p_sMode == "PDF")
                    l_sContent = PdfSharp.Pdf.IO.PdfReader.Open(Dir("Web", l_sCode, "Contracts", "Download", l_sName + ".PDF"), "pw" + l_sCode, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).Info.Title;
                else if (p_sMode == "NET")
                    Assert.True(new cVerifySign().VerifyX509CertFile(Dir("Web", l_sCode, "Contracts", "Download", l_sName + ".FTIL"), (l_sCode + new string('*', 20)).Substring(0, 20), ("pw" + l_sCode + new string('*', 20)).Substring(0, 20), 20, ref l_sContent, ref l_sMsg, ref l_sCert), l_sMsg);
                else
                {
                    // The signed file that the zip step would take: content and file name.
                    SignedData l_objSigned = new SignedData();
                    // In CAPICOM mode the zip step fails (see
                    // CapicomModeSignsTheFileThenStopsAtTheZipLicence), so the signed base64 text
                    // left in Work is checked directly.
                    l_objSigned.Verify(File.ReadAllText(Dir("Work", l_sName + ".txt")), false, CAPICOM_SIGNED_DATA_VERIFY_FLAG.CAPICOM_VERIFY_SIGNATURE_ONLY);
                    // The signed content also carries this marker made from the source file name;
                    // removing it leaves only the note text.
                    l_sContent = l_objSigned.Content.Replace("CN_" + l_sCode + "_05012024.txt20", "");
                }
                Assert.Equal("Note of " + l_sCode, l_sContent);
            }
        }

        [Fact]
        public void ClientCodeAndDocumentDateComeFromTheNamingPattern()
        {
            // A segment prefix before <ClientCode> is cut off; dates follow system parameter 18; a run other
            // than "P" covers the days up to l_ToDate; names with other parts or days are left.
            ((string[])m_hDocNaming["CN"])[0] = "CN_NSE<ClientCode>_<Date>";
            m_hSysParam["18"] = new[] { "YYYYMMDD" };
            // Only the 05 and 06 files match the pattern in range; X and _Signed add a name part,
            // and 07 is past l_ToDate.
            foreach (string l_sName in new[] { "CN_NSEC001_20240105.txt", "CN_NSEC001_20240106.txt", "CN_NSEC001_X_20240105.txt", "CN_NSEC001_20240107.txt", "CN_NSEC001_20240105_Signed.txt" })
                Source(l_sName);

            Assert.Contains("Total Files Processed :- 2\r\n", Run(false, p => { p.l_RunMode = "S"; p.l_ToDate = "2024-01-06"; p.l_SchedulerMail = "N"; p.l_SchedulerFTP = "Y"; }));
            // DocumentDate is stored as DDMMYYYY even under YYYYMMDD names, and the NSE prefix is
            // cut, giving client C001 = 1001.
            Assert.Equal(new[] { "CN_NSEC001_20240105.txt 05012024 1001", "CN_NSEC001_20240106.txt 06012024 1001" },
                Rows("tmp_PickNSend").Select(r => r["OrgDocumentName"] + " " + r["DocumentDate"] + " " + r["ClientNo"]).OrderBy(r => r));
            Assert.Equal(new[] { "CN_NSEC001_20240105_Signed.FTIL", "CN_NSEC001_20240106_Signed.FTIL" }, Directory.GetFiles(Dir("Ftp", "Contracts")).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void MissingNamingOrNoFilesEndTheRunWithItsReport()
        {
            // CN is the only naming entry, so LD ends the run at once with a failed report.
            Assert.StartsWith("LD|False|No Naming convention found for DocType:- LD in DocumentNaming table.", Run(p_sDocType: "LD"));
            Assert.StartsWith("CN|True|No files to process.", Run());
            // The report shows the search pattern: <ClientCode> becomes * and <Date> becomes
            // 05012024.
            Assert.Contains("0 (Zero) files to process for document type:- CN in folder path:- '" + Dir("In") + "' for date:- '05012024' and for naming convention:- 'CN_*_05012024'.", m_lstReports[0]);
        }

        [Fact]
        public void UnwantedUnknownAndAlreadySentFilesAreReportedAndSkipped_AResendSendsAgain()
        {
            AddClient("C002", "N");
            string l_sFiltered = "C500";
            DataSet l_ds = new DataSet();
            string l_sMsg = "";
            MatchConnection.Connection l_cnCon = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection;
            Assert.Equal(0L, l_cnCon.GetDataset("Select * From ClientMaster Where 1 = 2", MatchCommandType.TEXT, ref l_ds, new[] { "ClientMaster" }, ref l_sMsg));
            // C500 is added to ClientMaster but not to the client Hashtable, which is the from-to
            // filter case; C999 is in neither.
            l_ds.Tables[0].Rows.Add(l_sFiltered);
            Assert.Equal(0L, l_cnCon.UpdateData(new[] { new Command { SqlText = "ClientMaster" } }, l_ds, out l_sMsg));
            foreach (string l_sCode in new[] { "C001", "C002", "C999", l_sFiltered })
                Source("CN_" + l_sCode + "_05012024.txt");
            // An entry in the user log marks C001's file as already sent.
            m_hUserLog["CN_C001_05012024.txt"] = "sent";
            Smtp.Clear();

            // Four files are seen: three are errors and C001 is a duplicate, yet all four are
            // logged in ErrorLog.
            Assert.Contains("Total Files Processed :- 4\r\nTotal Files Emailed :- 0\r\n\r\nTotal Files with Errors :- 3\r\nTotal Duplicate Files :- 1", Run());
            string[] l_arrErrors = Errors();
            Assert.Equal(4, l_arrErrors.Length);
            Assert.All(new[] { "C001: File already processed.", "C002: Not WantToSend Client.", "C999: Client not found in ClientMaster database", l_sFiltered + ": Client not in from-to client filter." },
                e => Assert.Contains(l_arrErrors, r => r.StartsWith(e)));
            Assert.Empty(Rows("tmp_PickNSend"));
            Assert.Empty(Smtp.Messages);

            // Resend mode "R" ignores the user log, so C001 is mailed this time; the other three
            // fail again.
            Assert.Contains("Total Files Emailed :- 1\r\n\r\nTotal Files with Errors :- 3\r\nTotal Duplicate Files :- 0", Run(false, p => p.l_RunMode = "R"));
            Assert.Contains("To: c001@client.test", Assert.Single(Smtp.Messages));
        }

        [Fact]
        public void CapicomModeSignsTheFileThenStopsAtTheZipLicence()
        {
            Source("CN_C001_05012024.txt");
            Smtp.Clear();

            // CAPICOM signs the file, but zipping it fails, so nothing is mailed or copied to FTP.
            Assert.Contains("Total Files with Errors :- 1", Run(true, p => p.l_SchedulerFTP = "Y"));
            Assert.Equal(new[] { "C001: Unsuccessful while signing  for file:-" + Dir("In", "CN_C001_05012024.txt") + ". File Skipped. Error:- (Capicom). Error while zipping signed file. Xceed zip licence is either incorrect or expired.." }, Errors());
            Assert.Empty(Smtp.Messages);
            Assert.Empty(Directory.GetFiles(Dir("Ftp", "Contracts")));
            // The signed file (PKCS#7, base64, content + embedded file name) is what the zip would hold: zipped by
            // the test as ZipFile would, cVerifySign gives the content back under its file name.
            string l_sZip = Dir("Work", "CN_C001_05012024_Signed.FTIL"), l_sErr = "";
            // The zip is made as the process would make it, with the padded client password as the
            // encryption password.
            XceedZipLib.XceedZip l_objZip = new XceedZipLib.XceedZip { PreservePaths = false, EncryptionPassword = Pwd, FilesToProcess = Dir("Work", "CN_C001_05012024_Signed.txt"), ZipFilename = l_sZip };
            Assert.Equal(XceedZipLib.xcdError.xerSuccess, l_objZip.Zip());
            string[] l_arrCerts = null;
            bool l_bOk = false;
            Dialogs.Dismiss(() => l_bOk = new cVerifySign().VerifyFile(l_sZip, false, false, ref l_arrCerts, "out", ref l_sErr, false, Uid, Pwd, false,
                ZalsaLix.Common.CDSF_HASH_ALGORITHM.HASH_ALGORITHM_SHA1, ZalsaLix.Common.CDSF_ENCRYPTION_ALGORITHM.ENCRYPTION_ALGORITHM_DES, true));
            // VerifyFile writes the content to the temp folder under the file name embedded in the
            // signed data.
            string l_sOut = Path.Combine(Path.GetTempPath(), "CN_C001_05012024.txt");
            Assert.True(l_bOk, l_sErr);
            Assert.Equal("Contract note", File.ReadAllText(l_sOut));
            // Deleted so a later run cannot pass on a stale file.
            File.Delete(l_sOut);
        }

        [Fact]
        public void PdfSigningSignsAndLocksThePdfWithTheClientPassword_AWrongCertificatePasswordIsReported()
        {
            PdfSharp.Pdf.PdfDocument l_objPdf = new PdfSharp.Pdf.PdfDocument();
            l_objPdf.AddPage();
            l_objPdf.Save(Dir("In", "CN_C001_05012024.pdf"));
            Smtp.Clear();

            Assert.Contains("Total Files Web :- 1\r\n\r\nTotal Files with Errors :- 0", Run(false, p => { p.l_PDFSigning = "Y"; p.l_SchedulerWeb = "Y"; }));
            string l_sSigned = File.ReadAllText(Dir("Web", "C001", "Contracts", "Download", "CN_C001_05012024_Signed.PDF"));
            // /ByteRange shows an embedded signature and /Encrypt the password lock.
            Assert.Contains("/ByteRange", l_sSigned);
            Assert.Contains("/Encrypt", l_sSigned);
            // The lock uses the client's password, "secret" by default in AddClient.
            Assert.Equal(1, PdfSharp.Pdf.IO.PdfReader.Open(Dir("Web", "C001", "Contracts", "Download", "CN_C001_05012024_Signed.PDF"), "secret", PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
            // For PDFs the View copy is the signed file, not the original.
            Assert.Equal(l_sSigned, File.ReadAllText(Dir("Web", "C001", "Contracts", "View", "CN_C001_05012024.PDF")));
            Assert.Contains("name=CN_C001_05012024_Signed.PDF", Assert.Single(Smtp.Messages));

            // With the wrong certificate password the PDF cannot be signed, and the file is logged
            // as an error.
            m_arrRegistration[22] = "wrong";
            Assert.Contains("Total Files with Errors :- 1", Run(false, p => p.l_PDFSigning = "Y"));
            Assert.EndsWith("Error:- -1100. Incorrect PDF Certificate password. Check Registration details.", Assert.Single(Errors()));
        }

        [Fact]
        public void AnAttachmentsZipThatCannotBeWrittenMailsTheFilesAsTheyAre()
        {
            Source("CN_C001_05012024.txt");
            // Zipping the attachments must fail here, so the run falls back to mailing each file
            // on its own.
            Directory.CreateDirectory(Dir("In", "CN_C001_05012024.zip")); // a folder holds the zip's name
            Smtp.Clear();

            Assert.Contains("Error while zipping email attachment files. Emailing them as it is.", Run(false, p => p.l_ZipAttach = "Y"));
            string l_sMail = Assert.Single(Smtp.Messages);
            Assert.Contains("CN_C001_05012024_Signed.FTIL", l_sMail);
            Assert.Contains("Terms.txt", l_sMail);
        }

        [Theory]
        [InlineData("L")]
        [InlineData("S")]
        [InlineData("O")]
        [InlineData("M")]
        public void EachMailTransportSendsTheSignedFileAndLogsIt(string p_sTransport)
        {
            // L, S, O and M are the transports the assertions below tell apart.
            m_hSysParam["26"] = new[] { p_sTransport };
            Source("CN_C001_05012024.txt");
            Smtp.Clear();

            Assert.Contains("Total Files Emailed :- 1\r\n\r\nTotal Files with Errors :- 0", Run());
            DataRow l_drSent = Assert.Single(Rows("tmp_PickNSend"));
            Assert.Equal("M c001@client.test cc@client.test CN_C001_05012024_Signed.FTIL", l_drSent["SentTo"] + " " + l_drSent["EmailIdTo"] + " " + l_drSent["EmailIdCC"] + " " + l_drSent["SignedDocumentName"]);
            // SignedDocumentPath names a folder that still holds the signed file.
            Assert.True(File.Exists(Path.Combine((string)l_drSent["SignedDocumentPath"], "CN_C001_05012024_Signed.FTIL")));
            // L and S go through the SMTP server (L over STARTTLS); Outlook and MAPI hand the mail to the host's mail program.
            Assert.Equal(p_sTransport == "L" || p_sTransport == "S" ? 1 : 0, Smtp.Messages.Length);
            // SmtpSink prefixes "TLS" to a message received after STARTTLS.
            Assert.Equal(p_sTransport == "L", Smtp.Messages.Any(m => m.StartsWith("TLS")));
        }
    }

    /// <summary>An SMTP receiver on 127.0.0.1 that offers STARTTLS (with the test certificate) and keeps each message's text.</summary>
    internal sealed class SmtpSink
    {
        private readonly List<string> m_lstMessages = new List<string>();
        /// <summary>
        /// The same pfx and password as the signer; it serves the STARTTLS handshake.
        /// </summary>
        private readonly X509Certificate2 m_objCert = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "TestSigner.pfx"), "test");

        public SmtpSink()
        {
            // Bound to loopback only, at the port cThreadProcess is configured to use.
            TcpListener l_objListener = new TcpListener(IPAddress.Loopback, int.Parse(System.Configuration.ConfigurationManager.AppSettings["SMTPServerPort"]));
            l_objListener.Start();
            // The mail server's certificate is trusted on this machine.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c != null && c.GetCertHashString() == m_objCert.GetCertHashString();
            // Background threads do not keep the test process alive; each connection is served on
            // its own thread so one slow client never blocks the next.
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient l_objClient = l_objListener.AcceptTcpClient();
                    new Thread(() => Serve(l_objClient)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public string[] Messages
        {
            // Returns a copy taken under the lock, since Serve threads add to the list
            // concurrently.
            get { lock (m_lstMessages) return m_lstMessages.ToArray(); }
        }

        public void Clear()
        {
            lock (m_lstMessages) m_lstMessages.Clear();
        }

        private void Serve(TcpClient p_objClient)
        {
            using (p_objClient)
            {
                Stream l_objStream = p_objClient.GetStream();
                StreamReader l_objIn = new StreamReader(l_objStream);
                StreamWriter l_objOut = new StreamWriter(l_objStream) { AutoFlush = true, NewLine = "\r\n" };
                bool l_bTls = false;
                // The 220 greeting must come first; the client sends nothing until it arrives.
                l_objOut.WriteLine("220 sink");
                for (string l_sLine = l_objIn.ReadLine(); l_sLine != null; l_sLine = l_objIn.ReadLine())
                {
                    string l_sVerb = l_sLine.Split(' ')[0].ToUpper();
                    if (l_sVerb == "EHLO")
                        l_objOut.WriteLine("250-sink\r\n250 STARTTLS");
                    else if (l_sVerb == "STARTTLS")
                    {
                        l_objOut.WriteLine("220 go");
                        // The handshake runs over the same socket. New reader and writer wrap the
                        // SslStream, because the old ones are bound to the plain stream.
                        SslStream l_objSsl = new SslStream(l_objStream);
                        // No client certificate is asked for and revocation is not checked.
                        l_objSsl.AuthenticateAsServer(m_objCert, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                        l_objStream = l_objSsl;
                        l_objIn = new StreamReader(l_objStream);
                        l_objOut = new StreamWriter(l_objStream) { AutoFlush = true, NewLine = "\r\n" };
                        l_bTls = true;
                    }
                    else if (l_sVerb == "DATA")
                    {
                        l_objOut.WriteLine("354 go");
                        string l_sMessage = l_bTls ? "TLS\r\n" : "";
                        // The body ends at a line holding only "."; lines are kept with CRLF.
                        for (string l_sData = l_objIn.ReadLine(); l_sData != "."; l_sData = l_objIn.ReadLine())
                            l_sMessage += l_sData + "\r\n";
                        lock (m_lstMessages) m_lstMessages.Add(l_sMessage);
                        l_objOut.WriteLine("250 OK");
                    }
                    else if (l_sVerb == "QUIT")
                    {
                        // Returning disposes the TcpClient through the using block.
                        l_objOut.WriteLine("221 bye");
                        return;
                    }
                    else
                        l_objOut.WriteLine("250 OK");
                }
            }
        }
    }
}
