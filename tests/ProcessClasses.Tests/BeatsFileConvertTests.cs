/*
 * Checks CBeatsFileConvert against a database file that is rebuilt once per run. The static
 * constructor deletes that file and seeds it with one exchange, three BEAT templates (CN, LD, MG),
 * a client address, a segment with its company name and a default signer. Each test writes
 * pipe-separated BEATS lines to its own temp folder and converts them through Convert. It then
 * compares each .htm file with the template's placeholders filled from those lines. Parallel runs
 * are off for the assembly because message boxes are answered globally and the database file is
 * shared.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using CallaLio;
using EhastaksharCommon;
using EhastaksharCommon.UIClasses;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProcessClasses.Tests
{
    /// <summary>CBeatsFileConvert (J26) over the stand-in database (App.config; a new file per run).</summary>
    public class BeatsFileConvertTests : IDisposable
    {
        /// <summary>
        /// The template's file-name pattern for all three document types; the expected names below
        /// show the date as DDMMYYYY, e.g. 2024-01-15 becomes 15012024.
        /// </summary>
        private const string FileName = "<DocType>_<ClientCode>_<Date>_<Exchange><Segment>.htm";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named folder,
        /// and two runs never see each other's output.
        /// </summary>
        private readonly string m_sDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BeatsFileConvertTests", Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Runs once, before the first test, so every run starts from exactly the rows below; a
        /// reused file would collect duplicate rows, and the count of three document types would
        /// fail.
        /// </summary>
        static BeatsFileConvertTests()
        {
            // File.Delete does not throw when the file is absent, as on a first run.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProcessClassesTests.db"));
            Insert("ExchangeMaster", "ExchangeNo", 1, "ExchangeCode", "NSE");
            // The header fields are joined by '|' so the CN test can check each substituted value
            // in place.
            Insert("ConvertFileHTMLTemplates", "Exchange", "NSE", "Segment", "E", "DocumentType", "CN", "DocumentName", "Contract Note", "FileType", "BEAT", "FileNameConv", FileName,
                "HeaderSection", "<#CompanyName#>|<#ExchangeLine#>|<#Director1#>|<#DealOffice#>|<#H5#>", "DetailSection", "[<#D2#>:<#D6#>]", "FooterSection", "|<#F3#> <#DueTo#>", "TermsSection", "");
            Insert("ConvertFileHTMLTemplates", "Exchange", "NSE", "Segment", "E", "DocumentType", "LD", "DocumentName", "Ledger", "FileType", "BEAT", "FileNameConv", FileName,
                "HeaderSection", "<#CompanyName#> <#H2#> <#FromDate#> to <#ToDate#>", "DetailSection", "[<#D2#>:<#DBalance#>]", "FooterSection", "", "TermsSection", "");
            // The margin header holds only <#H3#>, so each margin file's text is just its client's
            // name.
            Insert("ConvertFileHTMLTemplates", "Exchange", "NSE", "Segment", "E", "DocumentType", "MG", "DocumentName", "Margin", "FileType", "BEAT", "FileNameConv", FileName,
                "HeaderSection", "<#H3#>", "DetailSection", "", "FooterSection", "", "TermsSection", "");
            // Directors is comma-separated; the CN test expects its first entry in <#Director1#>,
            // and this address is the fallback for a short dealing-office line.
            Insert("ClientRegistration", "AddressLine1", "1 Main Rd", "AddressCity", "Pune", "Directors", "A Shah,B Rao");
            Insert("ExchangeSegment", "ExchangeCode", "NSE", "SegmentCode", "E", "CompanyName", "Acme Broking", "Memberid", "M42");
            Insert("ListofSignature", "IssuedTo", "Acme Signer", "DefaultSign", "Y");
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        /// <summary>Adds one row: Insert("Table", "Column", value, ...), saved as UpdateData saves new rows.</summary>
        private static void Insert(string p_vsTable, params object[] p_vaColumnValues)
        {
            // Insert(table, column, value, column, value, ...); an odd count of values throws at
            // p_vaColumnValues[i + 1].
            MatchConnection.Connection l_cnCon = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection;
            DataSet l_ds = new DataSet();
            string l_sMsg = "";
            // "Where 1 = 2" returns no rows but gives the table's columns, so NewRow has the right
            // schema.
            Assert.Equal(0L, l_cnCon.GetDataset("Select * From " + p_vsTable + " Where 1 = 2", MatchCommandType.TEXT, ref l_ds, new[] { p_vsTable }, ref l_sMsg));
            DataRow l_dr = l_ds.Tables[0].NewRow();
            for (int i = 0; i < p_vaColumnValues.Length; i += 2)
                l_dr[(string)p_vaColumnValues[i]] = p_vaColumnValues[i + 1];
            l_ds.Tables[0].Rows.Add(l_dr);
            // The command text is the table name; UpdateData writes the added row, and any
            // non-zero result fails the test.
            Assert.Equal(0L, l_cnCon.UpdateData(new[] { new Command { SqlText = p_vsTable } }, l_ds, out l_sMsg));
        }

        /// <summary>Writes the BEATS lines and converts them; returns the message boxes shown.</summary>
        private string Convert(string p_sDocType, Hashtable p_htVariables, params string[] p_arrLines)
        {
            // The BEATS file is named after the document type, so a second call with the same type
            // overwrites the first.
            string l_sBeat = Path.Combine(m_sDir, p_sDocType + ".txt"), l_sMsg = "";
            File.WriteAllLines(l_sBeat, p_arrLines);
            bool l_bOk = false;
            // A timer inside Dismiss answers each box while the conversion runs on this thread;
            // the result is captured in the lambda.
            string l_sShown = Dialogs.Dismiss(() => l_bOk = new CBeatsFileConvert().GetBeatFileValues("NSE", "E", p_sDocType, l_sBeat, m_sDir, ref p_htVariables, ref l_sMsg));
            // On failure the texts of the boxes shown become the assertion message.
            Assert.True(l_bOk, l_sShown);
            return l_sShown;
        }

        [Fact]
        public void J26_ListsAndCompanyVariablesComeFromTheDatabaseAndBeatFilesBecomeHtmlDocuments()
        {
            CBeatsFileConvert l_objConvert = new CBeatsFileConvert();
            DataTable l_dt = null;
            Hashtable l_htVariables = null;
            string l_sMsg = "";
            Assert.Equal(0, l_objConvert.GetExchangeData(ref l_dt, ref l_sMsg));
            Assert.Equal("NSE", l_dt.Rows[0][CBeatsFileConvert.EXCHANGE]);
            Assert.Equal(0, l_objConvert.GetSegmentData("NSE", ref l_dt, ref l_sMsg));
            Assert.Equal("EQ", l_dt.Rows[0][CBeatsFileConvert.SEGMENTDESC]);
            Assert.Equal(0, l_objConvert.GetDocTypeData("NSE", "E", ref l_dt, ref l_sMsg));
            // The three templates seeded for NSE/E.
            Assert.Equal(3, l_dt.Rows.Count);
            Assert.True(l_objConvert.GetCompanyVariables("NSE", "E", ref l_htVariables, ref l_sMsg), l_sMsg);
            Assert.Equal("Acme Broking", l_htVariables["CompanyName"]);

            // Contract note: header 10 (client at 4), header information 11 (dealing office at 8-15), detail 20, footer 30.
            Assert.Equal("1 files converted.\n", Convert("CN", l_htVariables,
                "10|2024-01-15|N1|1|C001|Client One|||||||0",
                "11|||||||| 2 Park St|Fort||Mumbai|400001|MH|2222|deal@acme.in",
                "12|",
                "20|1|INFY|10|100|0.1|B|1000|x|",
                "30|1000|1|1001|0.5"));
            // H5 is the client name from header field 5, and F3 is field 3 of the footer line
            // (1001). The file name takes the client code C001 and the date 15012024 from the
            // header line.
            Assert.Equal("Acme Broking|MEMBER : National Stock Exchange of India Ltd.|A Shah|DEALING OFFICE : 2 Park St, Fort, Mumbai, 400001 - MH Tel. No. : 2222 Email : deal@acme.in|Client One"
                + "[INFY:1000]|1001 Net Amount Due from You / to Us    ", File.ReadAllText(Path.Combine(m_sDir, "CN_C001_15012024_NSEC.htm")));

            // Ledger: header 10 (client at 1), entries 20 (date at 1, debit at 6, credit at 7) with a running balance, closing line "50 |".
            Convert("LD", l_htVariables,
                "10|C002|Client Two||||||||||0",
                "20|2024-01-10|Bill|||||250",
                "20|2024-01-12|Receipt||||100|",
                "50 |Closing balance");
            // Running balance, as traced: 0 + 250 (field 7 of the Bill line) = 250, then 250 − 100
            // (field 6 of the Receipt line) = 150. The From and To dates are the first and last
            // entry dates, and the file takes the last one, 12012024.
            Assert.Equal("Acme Broking Client Two 2024-01-10 to 2024-01-12[Bill:250][Receipt:150]<tr><td colspan = 10> <font face='Arial' size='1'> Closing balance </font> </td></tr>",
                File.ReadAllText(Path.Combine(m_sDir, "LD_C002_12012024_NSEC.htm")));
        }

        [Fact]
        public void HeaderInformationWithoutAllSixteenFieldsTakesTheCompanyAddress_BlankLinesAreSkipped()
        {
            Hashtable l_htVariables = null;
            string l_sMsg = "";
            Assert.True(new CBeatsFileConvert().GetCompanyVariables("NSE", "E", ref l_htVariables, ref l_sMsg), l_sMsg);

            Convert("CN", l_htVariables,
                "10|2024-01-16|N2|1|C003|Client Three|||||||1",
                "11|||||||| 2 Park St|Fort||Mumbai|400001|MH|2222",
                "",
                "20|1|TCS|5|10|0|S|50|x|",
                "30|50|1|-49|0.5");
            Assert.Contains("|DEALING OFFICE : 1 Main Rd, , Pune - ", File.ReadAllText(Path.Combine(m_sDir, "CN_C003_16012024_NSEC.htm")));
        }

        [Fact]
        public void MarginFileWithTwoClientsNamesEachFileByItsClient()
        {
            Hashtable l_htVariables = null;
            string l_sMsg = "";
            Assert.True(new CBeatsFileConvert().GetCompanyVariables("NSE", "E", ref l_htVariables, ref l_sMsg), l_sMsg);

            // Margin: header 10 (date at 1, client at 2); the next header writes the previous client, the last footer line the last one.
            Assert.Equal("2 files converted.\n", Convert("MG", l_htVariables,
                "10|2024-01-17|M001|Margin One",
                "20|x|y",
                "30|1|2|3|4",
                "10|2024-01-17|M002|Margin Two",
                "20|x|y",
                "30|5|6|7|8"));
            Assert.Equal("Margin One", File.ReadAllText(Path.Combine(m_sDir, "MG_M001_17012024_NSEC.htm")));
            Assert.Equal("Margin Two", File.ReadAllText(Path.Combine(m_sDir, "MG_M002_17012024_NSEC.htm")));
        }
    }
}
