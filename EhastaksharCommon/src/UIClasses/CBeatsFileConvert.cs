/*
 * Turns a line-based, pipe-delimited text file into HTML documents, one per group of records, by
 * filling HTML templates stored in the ConvertFileHTMLTemplates table. Three lookup methods return
 * the exchanges, segments and document types that have templates of file type BEAT.
 * GetCompanyVariables fills a Hashtable with company, exchange-segment and signature values.
 * GetBeatFileValues reads the file line by line and groups header, header-info, detail and footer
 * records by their two-character record code. It calls GenerateHTMLFile whenever a group closes;
 * that method fetches the matching template, replaces its <#...#> placeholders from the group and
 * the company Hashtable, and writes the file under a name built from the template's file-name
 * pattern.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using CallaLio;
using System.Collections;
using System.Runtime.CompilerServices;


namespace EhastaksharCommon.UIClasses
{
    /// <summary>
    /// Holds no instance state, so one instance can serve several lookups and conversions;
    /// GetType() supplies the class name used in every log entry.
    /// </summary>
    public class CBeatsFileConvert
    {
        /// <summary>
        /// Column names the lookup methods look for in a result table before handing it back:
        /// EXCHANGE, SEGMENT and DOCUMENTTYPE are checked, while SEGMENTDESC and DOCUMENTNAME match
        /// column names the queries produce.
        /// </summary>
        public static readonly String EXCHANGE = "ExchangeCode";
        public static readonly String SEGMENT = "Segment";
        public static readonly String SEGMENTDESC = "SegmentDesc";
        public static readonly String DOCUMENTTYPE = "DocumentType";
        public static readonly String DOCUMENTNAME = "DocumentName";
        
        public CBeatsFileConvert()
        {
        }

        /// <summary>
        /// Doubles every single quote so the value can sit between quotes in a SQL literal, e.g.
        /// a'b becomes a''b. A null value becomes an empty string, so the literal compares against
        /// ''.
        /// </summary>
        private static string EscapeSqlValue(string p_sValue)
        {
            if (p_sValue == null)
                return "";
            return p_sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns 0 with the distinct exchange codes, or -1 with a message. Both ref parameters
        /// are reset first, so on failure the table is always null and the message holds either the
        /// connection's text or a fixed format message.
        /// </summary>
        public short GetExchangeData(ref DataTable p_vdtInput, ref string p_vsMsg)
        {
            p_vdtInput = null;
            p_vsMsg = "";

            string sMsg = "";
            DataSet dsTemp = new DataSet();

            // The connection call reports success with 0 and fills dsTemp; any other value means
            // the query failed, and its text comes back in sMsg.
            if (CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Select Distinct ExchangeCode from ExchangeMaster", MatchCommandType.TEXT, ref dsTemp, ref sMsg) == 0)
            {
                // A success code is not enough on its own: the result must be exactly one table
                // that carries the ExchangeCode column, otherwise the format-error branch runs and
                // -1 is returned.
                if (dsTemp != null && dsTemp.Tables.Count == 1 && dsTemp.Tables[0].Columns.Contains(EXCHANGE))
                {
                    p_vdtInput = dsTemp.Tables[0];

                    return 0; 
                }
                else
                {
                    p_vsMsg = "Incorrect ExchangeMaster table format or table not found.";  
 				    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "Incorrect ExchangeMaster table format or table not found.");
                }
            }
            else
            {
                // The connection's own message is passed to the caller unchanged, so the caller
                // sees the database-level reason rather than a fixed text.
                p_vsMsg = sMsg;
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "Error retrieving ExchangeMaster.ExchangeCode list. error returned. Connection class msg: " + sMsg);
            }

            return -1; 
        }

        /// <summary>
        /// Lists DocumentType and DocumentName of BEAT templates for one exchange and segment,
        /// using the same 0/-1 and reset-first contract as GetExchangeData. Both arguments are
        /// trimmed, and the columns are right-trimmed in SQL, so trailing blanks on either side
        /// still match. A null argument throws from Trim before any query runs, and nothing in this
        /// method catches it.
        /// </summary>
        public short GetDocTypeData(string p_sExchange, string p_sSegment, ref DataTable p_vdtInput, ref string p_vsMsg)
        {
            p_vdtInput = null;
            p_vsMsg = "";
 
            string sMsg = "";
            DataSet dsTemp = new DataSet();

            // The escaped values are embedded directly in the SQL text. DISTINCT leaves one row
            // for each type and name pair among the matching templates.
            if (CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("SELECT Distinct DocumentType, DocumentName " +
                " FROM ConvertFileHTMLTemplates " +
                " WHERE rtrim(Exchange) = '" + EscapeSqlValue(p_sExchange.Trim()) + "'" +
                " And rtrim(Segment) = '" + EscapeSqlValue(p_sSegment.Trim()) + "'" +
                " And FileType = 'BEAT'", MatchCommandType.TEXT, ref dsTemp, ref sMsg) == 0)
            {
                // The table is accepted only if it is the single table returned and it has the
                // DocumentType column.
                if (dsTemp != null && dsTemp.Tables.Count == 1 && dsTemp.Tables[0].Columns.Contains(DOCUMENTTYPE))
                {
                    p_vdtInput = dsTemp.Tables[0];

                    return 0; 
                }
                else
                {
                    p_vsMsg = "Incorrect BeatFileLayout table format or table not found.";
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "Incorrect BeatFileLayout table format or table not found.");
                }
            }
            else
            {
                p_vsMsg = sMsg;
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "Error retrieving BeatFileLayout.DocumentType list. error returned. Connection class msg: " + sMsg);
            }

            return -1; 
        }

        /// <summary>
        /// Lists the segments that have BEAT templates for one exchange, plus a SegmentDesc label
        /// column. Unlike GetDocTypeData, the exchange is neither trimmed here nor right-trimmed in
        /// SQL, so the comparison is exact.
        /// </summary>
        public short GetSegmentData(string p_sExchange, ref DataTable p_vdtInput, ref string p_vsMsg)
        {
            p_vdtInput = null;
            p_vsMsg = "";
 
            string sMsg = "";
            DataSet dsTemp = new DataSet();

            // The CASE maps segment E to EQ, F to FO and X to CX, and gives any other code an
            // empty label. The NoLock table hint reads the template table without waiting for
            // locks held by other sessions.
            if (CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("SELECT Distinct Segment, " +    
              "case Segment " +
	            "   When 'E' then 'EQ' " +
	            "   When 'F' then 'FO' " +
	            "   When 'X' then 'CX' " +
	            "   Else '' " +
              "  End 'SegmentDesc' " + 
            " FROM ConvertFileHTMLTemplates with (NoLock) WHERE Exchange = '" + EscapeSqlValue(p_sExchange) + "'" +
            " And FileType = 'BEAT'", MatchCommandType.TEXT, ref dsTemp, ref sMsg) == 0)

            {
                if (dsTemp != null && dsTemp.Tables.Count == 1 && dsTemp.Tables[0].Columns.Contains(SEGMENT))
                {
                    p_vdtInput = dsTemp.Tables[0];

                    return 0; 
                }
                else
                {
                    p_vsMsg = "Incorrect BeatFileLayout table format or table not found.";
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "Incorrect BeatFileLayout table format or table not found.");
                }
            }
            else
            {
                p_vsMsg = sMsg;
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "", "", "", "Error retrieving BeatFileLayout.Segment list. error returned. Connection class msg: " + sMsg);
            }

            return -1; 
        }

        /// <summary>
        /// Builds a fresh Hashtable of company values that GenerateHTMLFile later writes into every
        /// document. Returns true only when all three result sets have at least one row. Each
        /// failure is logged, shown in a message box and returns false; any keys added before the
        /// failure stay in the table.
        /// </summary>
        public bool GetCompanyVariables(string p_sExchangeCode, string p_sSegment, ref Hashtable p_htCompanyVariables, ref string p_rstrReturnMsg)
        {
            DataSet rdsCompanyVariables = new DataSet();
            long nCnt = 0;
            string[] rsTableNames;
                        
            try
            {
                // Names given to the three result sets in query order, so later code can look each
                // one up by name. The order of this array must match the order of the three SELECT
                // statements.
                rsTableNames = new string[3] { "ClientRegistration", "ExchangeSegment", "ListofSignature" };
                // Replaces whatever table the caller passed in. Every Add below therefore starts
                // from an empty table and cannot hit an older key.
                p_htCompanyVariables = new Hashtable();

                // Both composed addresses are built in SQL. Each part goes through isnull, so a
                // missing part becomes empty but its separator stays; a null second line gives 'X,
                // , City - ...'. In the ExchangeSegment statement, segment F is looked up as D.
                // Only signatures flagged DefaultSign = 'Y' are read.
                string rsCompanyVariablesQuery = "SELECT [AddressLine1],[AddressLine2],[AddressCity] " +
                ",[AddressState],[AddressCountry],[AddressZipCode] ,[TelephoneNo1],[TelephoneNo2],[FaxNo] " +
                ",[ContectMailId],[Directors],[ServiceTaxRegNo] ,[PANGIRNo],[AdminAddressCity], " +
                "(isnull(AdminAddressLine1,'') + ', ' + " +
				  "isnull([AdminAddressLine2],'') + ', ' + " +
				  "isnull([AdminAddressCity],'') + ' - ' + " +
				  "isnull([AdminAddressZipCode],'') + ', ' + " +
				  "isnull([AdminAddressState],'') + ', Tel. No. : ' + " +
				  "isnull([AdminTelephoneNo1],'') + ' /' + " +
				  "isnull([AdminTelephoneNo2],'') + ', Fax No. : ' + " +
				  "isnull([AdminFaxNo],'') + ', Email ID. : ' + " +
				  "isnull([AdminContectMailId],'')) AdminAddress, " +
				" (isnull([AddressLine1],'') + ', ' + " +
				  "isnull([AddressLine2],'') + ', ' + " +
				  "isnull([AddressCity],'') + ' - ' + " +
				  "isnull([AddressZipCode],'') + ', ' + " +
				  "isnull([AddressState],'') + ', Tel. No. : ' + " +
				  "isnull([TelephoneNo1],'') + ' /' + " +
				  "isnull([TelephoneNo2],'') + ', Fax No. : ' + " +
				  "isnull([FaxNo],'') + ', Email ID. : ' + " +
				  "isnull([ContectMailId],'')) ClientAddress " +
                " FROM [ClientRegistration] ; " +
                " SELECT [CompanyName],[SEBIRegnNo],[Memberid] " +
                ",[PANGIRNo],[DPID],[DPName],[CMBPID],[ClientId] FROM [ExchangeSegment] WHERE [ExchangeCode] = '" + EscapeSqlValue(p_sExchangeCode) + "'" +
                " AND [SegmentCode] = '" + EscapeSqlValue(p_sSegment == "F" ? "D" : p_sSegment) + "' " +
                " ; SELECT [IssuedTo] FROM [ListofSignature] Where DefaultSign = 'Y'";

                // Runs all three statements in one batch and names the resulting tables from
                // rsTableNames. The return code comes back in nCnt, and any message is written
                // straight into the caller's p_rstrReturnMsg.
                nCnt = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset(rsCompanyVariablesQuery, MatchCommandType.TEXT, ref rdsCompanyVariables, rsTableNames, ref p_rstrReturnMsg);

                // Success needs a zero code and at least one table; the lookups by name below then
                // assume that all three named tables exist.
                if (nCnt == 0 && rdsCompanyVariables.Tables.Count > 0)
                {

                    // Only the first ClientRegistration row is read; any further rows are ignored.
                    if (rdsCompanyVariables.Tables["ClientRegistration"].Rows.Count > 0)
                    {
                        p_htCompanyVariables.Add("AddressLine1", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AddressLine1"].ToString());
                        p_htCompanyVariables.Add("AddressLine2", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AddressLine2"].ToString());
                        p_htCompanyVariables.Add("AddressCity", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AddressCity"].ToString());
                        p_htCompanyVariables.Add("AddressState", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AddressState"].ToString());
                        p_htCompanyVariables.Add("AddressCountry", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AddressCountry"].ToString());
                        p_htCompanyVariables.Add("AddressZipCode", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AddressZipCode"].ToString());
                        p_htCompanyVariables.Add("TelephoneNo1", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["TelephoneNo1"].ToString());
                        p_htCompanyVariables.Add("TelephoneNo2", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["TelephoneNo2"].ToString());
                        p_htCompanyVariables.Add("FaxNo", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["FaxNo"].ToString());
                        p_htCompanyVariables.Add("ContectMailId", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["ContectMailId"].ToString());
                        //If Directors has list with ",", then seperate them and add to configuration
                        if (rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["Directors"].ToString().Contains(","))
                        {
                            // Splits on commas without trimming, so 'A, B' gives 'A' and ' B'
                            // (GenerateHTMLFile trims later). All six keys are created empty
                            // first, because the loop below assigns them by index and a list
                            // shorter than six must still leave every DirectorsN key present.
                            var Directors = rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["Directors"].ToString().Split(',');
                            p_htCompanyVariables.Add("Directors1", "");
                            p_htCompanyVariables.Add("Directors2", "");
                            p_htCompanyVariables.Add("Directors3", "");
                            p_htCompanyVariables.Add("Directors4", "");
                            p_htCompanyVariables.Add("Directors5", "");
                            p_htCompanyVariables.Add("Directors6", "");
                            // Fills at most six keys. With 'A,B,C', Directors1 to 3 get A, B and C
                            // and Directors4 to 6 stay empty; a seventh name and any after it are
                            // dropped by the break.
                            for (int cnt = 0; cnt < Directors.Length; cnt++)
                            {
                                if (cnt > 5) break;
                                p_htCompanyVariables["Directors" + (cnt + 1)] = Directors[cnt];
                            }
                        }
                        else
                        {
                            // A value without commas goes whole into Directors1 and the other five
                            // stay empty, so all six keys exist in both branches.
                            p_htCompanyVariables.Add("Directors1", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["Directors"].ToString());
                            p_htCompanyVariables.Add("Directors2", "");
                            p_htCompanyVariables.Add("Directors3", "");
                            p_htCompanyVariables.Add("Directors4", "");
                            p_htCompanyVariables.Add("Directors5", "");
                            p_htCompanyVariables.Add("Directors6", "");

                        }
                        p_htCompanyVariables.Add("ServiceTaxRegNo", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["ServiceTaxRegNo"].ToString());
                        p_htCompanyVariables.Add("PANGIRNo", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["PANGIRNo"].ToString());
                        p_htCompanyVariables.Add("AdminAddressCity", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AdminAddressCity"].ToString());
                        // AdminAddress and ClientAddress come from the columns composed in the
                        // query, not from stored table fields.
                        p_htCompanyVariables.Add("AdminAddress", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["AdminAddress"].ToString());
                        p_htCompanyVariables.Add("ClientAddress", rdsCompanyVariables.Tables["ClientRegistration"].Rows[0]["ClientAddress"].ToString());
                    }
                    else
                    {
                        // Each missing result set ends the method with its own message; keys added
                        // before this point remain in the Hashtable.
                        p_rstrReturnMsg = "Error While Retreiving Client Registration Details. Please Contact your Vendor #1";
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetCompanyVariables", "", "", p_rstrReturnMsg);
                        MessageBox.Show("Error while setting company variables. " + p_rstrReturnMsg, "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                   
                    // ExchangeSegment is filtered by exchange and by the mapped segment, so an
                    // empty set means no row exists for that pair.
                    if (rdsCompanyVariables.Tables["ExchangeSegment"].Rows.Count > 0)
                    {
                        p_htCompanyVariables.Add("CompanyName", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["CompanyName"].ToString());
                        p_htCompanyVariables.Add("SEBIRegnNo", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["SEBIRegnNo"].ToString());
                        p_htCompanyVariables.Add("Memberid", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["Memberid"].ToString());
                        // The ExchangeSegment PANGIRNo value is stored under PANNo. The PANGIRNo
                        // key already holds the ClientRegistration value, and Hashtable.Add throws
                        // on a duplicate key.
                        p_htCompanyVariables.Add("PANNo", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["PANGIRNo"].ToString());
                        p_htCompanyVariables.Add("DPID", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["DPID"].ToString());
                        p_htCompanyVariables.Add("DPName", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["DPName"].ToString());
                        p_htCompanyVariables.Add("CMBPID", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["CMBPID"].ToString());
                        p_htCompanyVariables.Add("ClientId", rdsCompanyVariables.Tables["ExchangeSegment"].Rows[0]["ClientId"].ToString());
                    }
                    else
                    {
                        p_rstrReturnMsg = "Error While Retreiving Exchange Segment Details. Please Contact your Vendor #1";
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetCompanyVariables", "", "", p_rstrReturnMsg);
                        MessageBox.Show("Error while setting company variables. " + p_rstrReturnMsg, "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    
                    //Select the default signature
                    if (rdsCompanyVariables.Tables["ListofSignature"].Rows.Count > 0)
                    {
                        // Only the first flagged signature is used when several rows carry
                        // DefaultSign = 'Y'.
                        p_htCompanyVariables.Add("IssuedTo", rdsCompanyVariables.Tables["ListofSignature"].Rows[0]["IssuedTo"].ToString());
                    }
                    else
                    {
                        p_rstrReturnMsg = "Signatures Information Missing. Please Contact Vendor.";
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetCompanyVariables", "", "", p_rstrReturnMsg);
                        MessageBox.Show("Error while setting company variables. " + p_rstrReturnMsg, "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                    }

                }
                else
                {
                    // Covers a nonzero return code or a result with no tables. The connection's
                    // message goes to the log, while the dialog shows a fixed text.
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetCompanyVariables", "", "", "No table returned for company variables ," + p_rstrReturnMsg);
                    MessageBox.Show("Error while setting company variables.(No table returned). Please contact vendor.", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a missing named table or column, is logged together with
                // the message gathered so far and turned into false.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetCompanyVariables", "", "", p_rstrReturnMsg + "," + e.Message, e);
                MessageBox.Show("Error while setting company variables. Please contact vendor.", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts one file into HTML documents, one per record group, and reports the counts in
        /// message boxes. Returns false only when the file does not exist or an exception escapes
        /// the loop; a run that writes no document still returns true. The grouping rules depend on
        /// the document type code, so the same record code can open, extend or close a group
        /// depending on p_sDocType.
        /// </summary>
        public bool GetBeatFileValues(string p_sExchange, string p_sSegment, string p_sDocType, string p_sBeatFileName, string p_sCopyToPath, ref Hashtable p_htCompanyVariables, ref string p_rstrReturnMsg)
        {
            string[] aFileArr;
            string sText = "";
            long nDetailSecNo = 0;
            string sClientCode = "";
            string sDate = "";
            int nCnt = 0;
            int nCntConverted = 0;
            int nCntFailed = 0;
            string[] aHeader = new string[0];
            string[] aHeaderInfo = new string[0];
            string[] aHeaderInfo1 = new string[0];
            string[] aDetail = new string[0];
            // Detail rows of the current group, keyed by a long sequence number starting at 1.
            // GenerateHTMLFile walks keys 1 to Count, so the keys must stay contiguous long
            // values.
            Hashtable htDetail = new Hashtable();
            string[] aFooter = new string[0];
            string sExchange = "";
            // Used only in the failure log text; the file actually written is named inside
            // GenerateHTMLFile from the template pattern.
            string sFilePath = "";
            // Settlement-type letter passed on for the file name. It is set by the field-12
            // mapping for some document types and cleared for others.
            string sSettType = "";
            try
            {
                if (!File.Exists(p_sBeatFileName))
                {
                    MessageBox.Show("Beat file - " + p_sBeatFileName + " \r\n does not exist.", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Reads the whole file into memory at once, one array element per line without its
                // line terminator.
                aFileArr = File.ReadAllLines(p_sBeatFileName);
                // Maps the segment to the letter appended to the exchange code: D becomes F, E
                // becomes C, and any other code is kept. For example, exchange NSE with segment E
                // gives the combined code NSEC.
                switch (p_sSegment)
                {
                    case "D":
                        sExchange = "F";
                        break;
                    case "E":
                        sExchange = "C";
                        break;
                    default:
                        sExchange = p_sSegment;
                        break;
                }

                // nCnt is compared with the last index to detect the final line, which some types
                // need in order to write a group that no later record would close. A group still
                // open when the loop ends is not written.
                for (nCnt = 0; nCnt < aFileArr.Length; nCnt++)
                {
                    // Padding to two characters lets Substring(0, 2) run on blank or one-character
                    // lines; such lines match no record code and are skipped.
                    sText = aFileArr[nCnt].PadRight(2);

                    if (sText.Substring(0, 2) == "10")//---> Header 
                    {
                        // A new header while detail rows are pending closes the previous group,
                        // whose document is written before the header arrays are replaced.
                        if (nDetailSecNo > 0)//Code to generate previous client if details are there
                        {
                            // For LD the client code and date are those set while reading its 20
                            // lines; only the path used in the log message is rebuilt here.
                            if (p_sDocType == "LD")
                            {
                                sFilePath = Path.Combine(p_sCopyToPath, p_sDocType + "_" + aHeader[1].ToString().Trim() + "_" + DateTime.Parse(aDetail[1].ToString().Trim()).ToString("ddMMyyyy") + "_" + p_sExchange + sExchange + ".htm");
                            }
                            else if (p_sDocType == "MG")
                            {
                                // MG takes the client code from header field 2 and the date from
                                // header field 1, and never passes a settlement type.
                                sSettType = "";
                                sFilePath = Path.Combine(p_sCopyToPath, p_sDocType + "_" + aHeader[2].ToString().Trim() + "_" + DateTime.Parse(aHeader[1].ToString().Trim()).ToString("ddMMyyyy") + "_" + p_sExchange + sExchange + ".htm");
                                sClientCode = aHeader[2].ToString().Trim();
                                sDate = DateTime.Parse(aHeader[1].ToString().Trim()).ToString("ddMMyyyy");
                            }
                            else
                            {
                                // Other types take the client code from header field 2 and the
                                // date from field 1 of the last detail line read.
                                sClientCode = aHeader[2].ToString().Trim();
                                sDate = DateTime.Parse(aDetail[1].ToString().Trim()).ToString("ddMMyyyy");
                            }

                            if (GenerateHTMLFile(p_sExchange, p_sSegment, p_sDocType, sClientCode, sDate, p_sExchange + sExchange, p_sCopyToPath, p_htCompanyVariables, aHeader, aHeaderInfo, htDetail, aFooter, aHeaderInfo1, sSettType))
                            {
                                nCntConverted++;
                            }
                            else
                            {
                                nCntFailed++;
                                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Error while generating HTML file - " + sFilePath);
                            }
                            // Resets the counter and arrays so the next group starts empty.
                            // htDetail is replaced with a new table because its keys restart at 1.
                            nDetailSecNo = 0;
                            aHeader = new string[0];
                            aHeaderInfo = new string[0];
                            aHeaderInfo1 = new string[0];
                            aDetail = new string[0];
                            htDetail = new Hashtable();
                        }

                        // The header is kept as split fields. Field 0 is the record code itself,
                        // so the header data starts at index 1.
                        aHeader = sText.Split('|');

                        // SS documents take their date from the header, because their detail rows
                        // come from 12 and 30 lines rather than from 20 lines.
                        if (p_sDocType == "SS")
                        {
                            // DateTime.Parse uses the current culture, so the dates in the file
                            // must be in a format that culture accepts. A date that cannot be
                            // parsed throws and ends the run.
                            DateTime usDate = DateTime.Parse(aHeader[1].ToString().Trim());
                            
                            sDate = usDate.ToString("ddMMyyyy");
                            
                        }
                        //if Calender Book.
                        if (p_sDocType == "CB")
                        {
                            // Header field 12 holds a settlement code that is replaced in place by
                            // its label, so <#H12#> shows the label while sSettType gets the
                            // letter for the file name. Code 0 gives NORMAL/N for NSE, ROLLING/R
                            // for BSE and blanks elsewhere; 1 gives AUCTION/A, 2 gives T2T/T, 3
                            // gives CLOSE OUT/C, and any other value blanks both. A header with
                            // fewer than 13 fields throws here.
                            switch (aHeader[12].ToString().Trim())
                            {
                                case "0":
                                    if (p_sExchange == "NSE")
                                    {
                                        aHeader[12] = "NORMAL";
                                        sSettType = "N";
                                    }
                                    else if (p_sExchange == "BSE")
                                    {
                                        aHeader[12] = "ROLLING";
                                        sSettType = "R";
                                    }
                                    else
                                    {
                                        aHeader[12] = "";
                                        sSettType = "";
                                    }
                                    break;
                                case "1":
                                    sSettType = "A";
                                    aHeader[12] = "AUCTION";
                                    break;
                                case "2":
                                    sSettType = "T";
                                    aHeader[12] = "T2T";
                                    break;
                                case "3":
                                    sSettType = "C";
                                    aHeader[12] = "CLOSE OUT";
                                    break;
                                default:
                                    sSettType = "";
                                    aHeader[12] = "";
                                    break;
                            }
                        }
                    }
                    else if (sText.Substring(0, 2) == "11")//---> Header Information
                    {
                        // A second 11 line while one is already held closes the group built so
                        // far. For SS the header is kept, so several header-info blocks under one
                        // 10 line share it.
                        if (aHeaderInfo.Length > 0)
                        {
                            if (GenerateHTMLFile(p_sExchange, p_sSegment, p_sDocType, sClientCode, sDate, p_sExchange + sExchange, p_sCopyToPath, p_htCompanyVariables, aHeader, aHeaderInfo, htDetail, aFooter, aHeaderInfo1, sSettType))
                            {
                                nCntConverted++;
                            }
                            else
                            {
                                nCntFailed++;
                                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Error while generating HTML file - " + sFilePath);
                            }
                            nDetailSecNo = 0;
                            if (p_sDocType != "SS")
                                aHeader = new string[0];
                            aHeaderInfo = new string[0];
                            aHeaderInfo1 = new string[0];
                            aDetail = new string[0];
                            htDetail = new Hashtable();
                        }

                        aHeaderInfo = sText.Split('|');
                    }
                    else if (sText.Substring(0, 2) == "12") //---> Header Information 2
                    {
                        // SS treats 12 lines as detail rows. Six pipes are appended so that even a
                        // short line splits into enough fields for the layout's placeholder
                        // indexes.
                        if (p_sDocType == "SS")
                        {
                            nDetailSecNo++;
                            sText = sText + "||||||";
                            aDetail = sText.Split('|');
                            htDetail.Add(nDetailSecNo, aDetail);
                        }
                        else
                        {
                            // Other types keep the 12 line as a second header-info array; only the
                            // most recent one is held.
                            aHeaderInfo1 = sText.Split('|');
                        }
                    }
                    else if (sText.Substring(0, 2) == "20")//---> Detail
                    {
                        // Each 20 line is stored as the next detail row, in the order it appears
                        // in the file.
                        nDetailSecNo++;
                        aDetail = sText.Split('|');
                        htDetail.Add(nDetailSecNo, aDetail);
                        if (p_sDocType == "LD")
                        {
                            // LD uses header field 1 as the client code and the date of the
                            // group's first detail row. htDetail is read with the long key 1L,
                            // because a boxed int key would not match the stored long keys.
                            sClientCode = aHeader[1].ToString().Trim();
                            DateTime usDate = DateTime.Parse(((string[])htDetail[1L])[1].ToString().Trim());
                            sDate = usDate.ToString("ddMMyyyy");
                            //Generate HTML on Ledger here also.."20".
                            if (nCnt == aFileArr.Length - 1 /*If Last Line in the file*/ && nDetailSecNo > 0)
                            {
                                // A 20 line that ends the file has no later 10 or 50 line to close
                                // its group, so the LD document is written here, after the same
                                // settlement mapping used for CB headers.
                                sSettType = "";
                                switch (aHeader[12].ToString().Trim())
                                {
                                    case "0":
                                        if (p_sExchange == "NSE")
                                        {
                                            aHeader[12] = "NORMAL";
                                            sSettType = "N";
                                        }
                                        else if (p_sExchange == "BSE")
                                        {
                                            aHeader[12] = "ROLLING";
                                            sSettType = "R";
                                        }
                                        else
                                        {
                                            aHeader[12] = "";
                                            sSettType = "";
                                        }
                                        break;
                                    case "1":
                                        sSettType = "A";
                                        aHeader[12] = "AUCTION";
                                        break;
                                    case "2":
                                        sSettType = "T";
                                        aHeader[12] = "T2T";
                                        break;
                                    case "3":
                                        sSettType = "C";
                                        aHeader[12] = "CLOSE OUT";
                                        break;
                                    default:
                                        sSettType = "";
                                        aHeader[12] = "";
                                        break;
                                }
                                // Builds the path used in the log message only, from header field
                                // 1, the date of this detail row and the combined exchange code.
                                sFilePath = Path.Combine(p_sCopyToPath, p_sDocType + "_" + aHeader[1].ToString().Trim() + "_" + DateTime.Parse(aDetail[1].ToString().Trim()).ToString("ddMMyyyy") + "_" + p_sExchange + sExchange + ".htm");
                                if (GenerateHTMLFile(p_sExchange, p_sSegment, p_sDocType, sClientCode, sDate, p_sExchange + sExchange, p_sCopyToPath, p_htCompanyVariables, aHeader, aHeaderInfo, htDetail, aFooter, aHeaderInfo1, sSettType))
                                {
                                    nCntConverted++;
                                }
                                else
                                {
                                    nCntFailed++;
                                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Error while generating HTML file - " + sFilePath);
                                }

                                nDetailSecNo = 0;
                                if (p_sDocType != "SS")
                                    aHeader = new string[0];
                                aHeaderInfo = new string[0];
                                aHeaderInfo1 = new string[0];
                                aDetail = new string[0];
                                htDetail = new Hashtable();
                            }
                            else if (nDetailSecNo == 1)
                            {
                                // On the first detail row of a group only the log path is
                                // prepared; the document is written later by the line that closes
                                // the group.
                                sFilePath = Path.Combine(p_sCopyToPath, p_sDocType + "_" + aHeader[1].ToString().Trim() + "_" + DateTime.Parse(aDetail[1].ToString().Trim()).ToString("ddMMyyyy") + "_" + p_sExchange + sExchange + ".htm");
                            }
                        }
                    }
                    else if (sText.Substring(0, 2) == "30")//---> Footer
                    {
                        //Generate HTML on Settlement Summary here also.."30".
                        if(nCnt == aFileArr.Length - 1 /*If Last Line in the file*/ && p_sDocType == "SS")
                        {
                            // For SS the final 30 line becomes one more detail row, padded with
                            // eight pipes, and the group is written because no later line can
                            // close it.
                            nDetailSecNo++;
                            sText = sText + "||||||||";
                            aDetail = sText.Split('|');
                            htDetail.Add(nDetailSecNo, aDetail);

                            if (GenerateHTMLFile(p_sExchange, p_sSegment, p_sDocType, sClientCode, sDate, p_sExchange + sExchange, p_sCopyToPath, p_htCompanyVariables, aHeader, aHeaderInfo, htDetail, aFooter, aHeaderInfo1, sSettType))
                            {
                                nCntConverted++;
                            }
                            else
                            {
                                nCntFailed++;
                                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Error while generating HTML file - " + sFilePath);
                            }
                            //If Last Line, reset all.
                            nDetailSecNo = 0;
                            if (p_sDocType != "SS")
                                aHeader = new string[0];                            
                            aHeaderInfo = new string[0];
                            aHeaderInfo1 = new string[0];
                            aDetail = new string[0];
                            htDetail = new Hashtable();

                        }

                        // For types other than MG and SS, a 30 line is the footer and always
                        // closes the group; its fields go to aFooter for the <#Fn#> placeholders.
                        if (p_sDocType != "MG" && p_sDocType != "SS")
                        {
                            aFooter = sText.Split('|');
                            sFilePath = "";
                            // BL and CB skip the mapping here. CB already mapped field 12 when its
                            // header was read, and mapping again would see the label instead of
                            // the code and blank it.
                            if (p_sDocType != "BL" && p_sDocType != "CB")
                            {
                                switch (aHeader[12].ToString().Trim())
                                {
                                    case "0":
                                        if (p_sExchange == "NSE")
                                        {
                                            aHeader[12] = "NORMAL";
                                            sSettType = "N";
                                        }
                                        else if (p_sExchange == "BSE")
                                        {
                                            aHeader[12] = "ROLLING";
                                            sSettType = "R";
                                        }
                                        else
                                        {
                                            aHeader[12] = "";
                                            sSettType = "";
                                        }
                                        break;
                                    case "1":
                                        sSettType = "A";
                                        aHeader[12] = "AUCTION";
                                        break;
                                    case "2":
                                        sSettType = "T";
                                        aHeader[12] = "T2T";
                                        break;
                                    case "3":
                                        sSettType = "C";
                                        aHeader[12] = "CLOSE OUT";
                                        break;
                                    default:
                                        sSettType = "";
                                        aHeader[12] = "";
                                        break;
                                }
                            }


                            // These types take the client code from header field 4 and the date
                            // from header field 1. The header is cleared afterwards, so the next
                            // group needs its own 10 line.
                            if (GenerateHTMLFile(p_sExchange, p_sSegment, p_sDocType, aHeader[4].ToString().Trim(), DateTime.Parse(aHeader[1].ToString().Trim()).ToString("ddMMyyyy"), p_sExchange + sExchange, p_sCopyToPath, p_htCompanyVariables, aHeader, aHeaderInfo, htDetail, aFooter, aHeaderInfo1, sSettType))
                            {
                                nCntConverted++;
                            }
                            else
                            {
                                nCntFailed++;
                                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Error while generating HTML file - " + sFilePath);
                            }
                            nDetailSecNo = 0;
                            if (p_sDocType != "SS")
                                aHeader = new string[0];                            
                            aHeaderInfo = new string[0];
                            aHeaderInfo1 = new string[0];
                            aDetail = new string[0];
                            htDetail = new Hashtable();
                        }
                        // MG turns each 30 line into two detail rows. The code is widened to
                        // '30||' and a pipe is appended, so '30|a|b|c|d' splits into 30, '', a, b,
                        // c, d, ''. The synthetic second row '30||Balance With Broker|||d|' is
                        // built before field 5 is overwritten, so it keeps d. The first row then
                        // gets b in field 5 and a fixed label in field 6. Fewer than seven fields
                        // throws.
                        if (p_sDocType == "MG")
                        {
                            nDetailSecNo++;
                            sText = sText.Replace("30|","30||");
                            sText = sText + @"|";
                            aDetail = sText.Split('|');
                            if (aDetail[0] == "30")
                            {
                                sText = "30||Balance With Broker|||" + aDetail[5] + "|";
                                aDetail[5] = aDetail[3];
                                aDetail[6] = "Total Cash+Non Cash ";
                            }
                            htDetail.Add(nDetailSecNo, aDetail);
                            
                            aDetail = sText.Split('|');
                            nDetailSecNo++;
                            htDetail.Add(nDetailSecNo, aDetail);
                            //Generate HTML on Margin here also.."30".
                            if (nCnt == aFileArr.Length - 1 /*If Last Line in the file*/ && nDetailSecNo > 0)
                            {
                                // An MG group is written only when the file ends here; otherwise
                                // its rows keep accumulating until a new 10 line closes it.
                                sFilePath = "";
                                sSettType = "";
                                if (GenerateHTMLFile(p_sExchange, p_sSegment, p_sDocType, aHeader[2].ToString().Trim(), DateTime.Parse(aHeader[1].ToString().Trim()).ToString("ddMMyyyy"), p_sExchange + sExchange, p_sCopyToPath, p_htCompanyVariables, aHeader, aHeaderInfo, htDetail, aFooter, aHeaderInfo1, sSettType))
                                {
                                    nCntConverted++;
                                }
                                else
                                {
                                    nCntFailed++;
                                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Error while generating HTML file - " + sFilePath);
                                }

                                nDetailSecNo = 0;
                                if (p_sDocType != "SS")
                                    aHeader = new string[0];
                                aHeaderInfo = new string[0];
                                aHeaderInfo1 = new string[0];
                                aDetail = new string[0];
                                htDetail = new Hashtable();
                            }
                        }
                        // A 30 line that is not the last line is added to the SS group as a padded
                        // detail row, and the group stays open.
                        if (p_sDocType == "SS")
                        {
                            nDetailSecNo++;
                            sText = sText + "||||||||";
                            aDetail = sText.Split('|');
                            htDetail.Add(nDetailSecNo, aDetail);
                            
                        }
                    }
                    else if (sText.Substring(0, 2) == "50")//---> Info Line For Ledger
                    {
                        // An LD 50 line gets the date from the previous detail row inserted as
                        // field 1, so '50 |text' becomes '50 |date|text'. Ten pipes are then
                        // appended so that fields 6 and 7 exist for the balance step. The insert
                        // needs the exact '50 |' prefix and a prior detail row; without one,
                        // reading field 1 of the empty array throws. Each 50 line closes and
                        // writes an LD group.
                        if (p_sDocType == "LD")
                        {
                            nDetailSecNo++;
                            sText = sText.Replace("50 |", "50 |" + aDetail[1] + "|");
                            sText = sText + @"||||||||||";
                            aDetail = sText.Split('|');
                            htDetail.Add(nDetailSecNo, aDetail);
                            
                            // The settlement mapping runs only on the last line of the file; on
                            // other lines sSettType keeps the value from an earlier group.
                            if (nCnt == aFileArr.Length - 1 /*If Last Line in the file*/ && nDetailSecNo > 0)
                            {
                                sFilePath = "";
                                sSettType = "";
                                switch (aHeader[12].ToString().Trim())
                                {
                                    case "0":
                                        if (p_sExchange == "NSE")
                                        {
                                            aHeader[12] = "NORMAL";
                                            sSettType = "N";
                                        }
                                        else if (p_sExchange == "BSE")
                                        {
                                            aHeader[12] = "ROLLING";
                                            sSettType = "R";
                                        }
                                        else
                                        {
                                            aHeader[12] = "";
                                            sSettType = "";
                                        }
                                        break;
                                    case "1":
                                        sSettType = "A";
                                        aHeader[12] = "AUCTION";
                                        break;
                                    case "2":
                                        sSettType = "T";
                                        aHeader[12] = "T2T";
                                        break;
                                    case "3":
                                        sSettType = "C";
                                        aHeader[12] = "CLOSE OUT";
                                        break;
                                    default:
                                        sSettType = "";
                                        aHeader[12] = "";
                                        break;
                                }
                            }

                            //Generate HTML on Ledger here also.."50".
                            if (GenerateHTMLFile(p_sExchange, p_sSegment, p_sDocType, aHeader[1].ToString().Trim(), DateTime.Parse(aDetail[1].ToString().Trim()).ToString("ddMMyyyy"), p_sExchange + sExchange, p_sCopyToPath, p_htCompanyVariables, aHeader, aHeaderInfo, htDetail, aFooter, aHeaderInfo1, sSettType))
                            {
                                nCntConverted++;
                            }
                            else
                            {
                                nCntFailed++;
                                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Error while generating HTML file - " + sFilePath);
                            }

                            // After the write the group starts empty. The header is cleared too,
                            // so later 20 lines need a fresh 10 line, since reading header field 1
                            // from an empty array throws.
                            nDetailSecNo = 0;
                            if (p_sDocType != "SS")
                                aHeader = new string[0];
                            aHeaderInfo = new string[0];
                            aHeaderInfo1 = new string[0];
                            aDetail = new string[0];
                            htDetail = new Hashtable();
                        }
                    }
                }


                // The count message is informational only; a run with zero documents still returns
                // true and only shows an error icon.
                if (nCntConverted > 0)
                    MessageBox.Show(nCntConverted.ToString() + " files converted.", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(nCntConverted.ToString() + " files converted. Please check file format.", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // A failed document does not stop the loop; each failure is logged with sFilePath
                // and reported here as a total.
                if (nCntFailed > 0)
                    MessageBox.Show("Error while generating " + nCntFailed.ToString() + " files. Please check log.", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);

                
                return true;
            }
            catch (Exception e)
            {
                // Any exception, such as a bad date or a header array that is too short, abandons
                // the rest of the file; documents already written stay on disk.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GetBeatFileValues", "", "", "Exception error while setting Beat file values parameters.(No data returned), " + e.Message, e);
                MessageBox.Show("Error while setting Beat file values parameter.(Exception error). Please contact vendor.(" + e.Message + ".)", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //Function to actually generate HTML.

        private bool GenerateHTMLFile ( string p_sExchange, string p_sSegment, string p_sDocType, string p_sClientCode, string p_sDate, string p_sExSeg, string p_FilePath, Hashtable p_htCompanyVariables, string[] p_aHeader, string[] p_aHeaderInfo, Hashtable p_htDetail, string[] p_aFooter, string[] p_aHeaderInfo1, string p_sSettType)
        {
            // Renders one group into one HTML file in a fixed order. It fetches the template row
            // and renders each detail row from DetailSection. It then joins header, details,
            // footer and terms, fills header, header-info, last-detail and footer tokens, then
            // company and exchange tokens. Finally it builds the file name from FileNameConv and
            // writes the file. Returns false after logging on any exception, and after a message
            // box when no template is found.
            string[] aSingleDetail = new string[0];
            string sFileHtmlTemplate = "";
            string sHtmlLayout = "";
            string sDetailLayout = "";
            string sDetailLayout2 = "";
            string sDetail = "";
            string sFooterLayout = "";
            string sTermsLayout = "";
            string sText = "";
            string sQuery = "";
            string sReturnMessage = "";
            string sExchSeg = "";
            string sExchHeadLine = "";
            string sExchRegLiine = "";
            string sExchRegulationLine = "";
            string sExchAnnNoLine = "";
            string sExchIsByLiine = "";
            DataSet rdsTemp = new DataSet();
            long nRtnCode = 0;
            int nCnt = 0;
            bool bSSLayoutSet = false;
            // Running ledger balance across the detail rows of this document, rounded to two
            // decimals after each row.
            double nDbBalance = 0;
            double nTempNo = 0;
            string sFromDate = "";
            string sToDate = "";
            string sTotalAddress="";
            int HeaderInfoLength;
            double noutDueTo=0;
            double noutCrAmount =0;

            try
            {
                //For Exchange Name only on Header line & Segment wise Form ID.
                switch (p_sExchange)
                {
                    // Sets fixed header lines for each exchange code. Only NSE and BSE set
                    // regulation texts, and for BSE the annexure line depends on whether the
                    // document type is CN; an unknown exchange gets an empty headline.
                    case "NSE":
                        sExchHeadLine = "MEMBER : National Stock Exchange of India Ltd.";
                        sExchAnnNoLine = "";
                        sExchRegLiine = "";
                        sExchRegulationLine = "(Pursuant to Regulation 3.5)";
                        sExchIsByLiine = "";
                        break;
                    case "BSE":
                        sExchHeadLine = "MEMBER : Bombay Stock Exchange Limited.";
                        sExchAnnNoLine = "APPENDIX - B TO REGULATION 14";
                        if (p_sDocType == "CN")
                        {
                            sExchRegLiine = "Form A Annexure - I";
                            
                        }
                        else
                        {
                            sExchRegLiine = "Form AA Annexure - II";
                        }
                        sExchRegulationLine = "(Regulation 14.2.1)";
                        sExchIsByLiine = "CONTRACT NOTE ISSUED BY MEMBERS ACTING FOR CONSTITUENTS AS BROKERS AND AGENTS";
                        break;
                    case "MCX":
                        sExchHeadLine = "MEMBER : Multi Commodity Exchange of India Ltd.";
                        break;
                    case "DGCX":
                        sExchHeadLine = "MEMBER : Dubai Gold and Commodities Exchange.";
                        break;
                    case "NCDEX":
                        sExchHeadLine = "MEMBER : National Commodity and Derivatives Exchange Ltd.";
                        break;
                    default:
                        sExchHeadLine = "";
                        break;
                }

                // Segment label for <#ExSegment#>: E gives EQ, F gives FO, and others pass through
                // unchanged, so NSE with E renders as NSE-EQ.
                switch (p_sSegment)
                {
                    case "E":
                        sExchSeg = "EQ";
                        break;
                    case "F":
                        sExchSeg = "FO";
                        break;
                    default:
                        sExchSeg = p_sSegment;
                        break;
                }
                // The template is selected by exchange, segment, document type and file type BEAT;
                // if several rows match, only the first is used.
                sQuery = "SELECT HeaderSection, DetailSection, FooterSection, TermsSection, FileNameConv " +
                "FROM ConvertFileHTMLTemplates " +
                "WHERE Exchange = '" + EscapeSqlValue(p_sExchange) + "' " +
                "AND Segment = '" + EscapeSqlValue(p_sSegment) + "' " +
                "AND DocumentType = '" + EscapeSqlValue(p_sDocType) + "' " +
                "AND FileType = 'BEAT'";

                nRtnCode = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset(sQuery, MatchCommandType.TEXT, ref rdsTemp, ref sReturnMessage);

                if (nRtnCode == 0 && rdsTemp.Tables.Count > 0)
                {

                    if (rdsTemp.Tables[0].Rows.Count > 0)
                    {
                        sHtmlLayout = rdsTemp.Tables[0].Rows[0]["HeaderSection"].ToString().Trim();
                        sDetailLayout = rdsTemp.Tables[0].Rows[0]["DetailSection"].ToString().Trim();
                        sFooterLayout = rdsTemp.Tables[0].Rows[0]["FooterSection"].ToString().Trim();
                        sTermsLayout = rdsTemp.Tables[0].Rows[0]["TermsSection"].ToString().Trim();
                        sFileHtmlTemplate = rdsTemp.Tables[0].Rows[0]["FileNameConv"].ToString().Trim();
                        // Curly double quotes in the terms are turned into &quot; entities before
                        // any substitution.
                        sTermsLayout = sTermsLayout.Replace("“", "&quot;");
                        sTermsLayout = sTermsLayout.Replace("”", "&quot;");
                    }
                    else
                    {
                        CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GenerateHTMLFile", "", "", "Error while getting document HTML template.");
                        MessageBox.Show("Error while getting file HTML template. Please contact vendor.", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GenerateHTMLFile", "", "", "Error while getting document HTML template- " + sReturnMessage);
                    MessageBox.Show("Error while getting file HTML template. Please contact vendor.(" + sReturnMessage + ".)", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                
                // sDetailLayout2 keeps the untouched row template for every detail row, while
                // sDetailLayout is emptied and reused to collect the rendered rows.
                sDetailLayout2 = sDetailLayout;
                sDetailLayout = "";
                nDbBalance = 0;

                // Rows are read by keys 1 to Count. Each key is converted to long because the
                // Hashtable holds boxed long keys and an int key would find nothing; a missing key
                // returns null, and reading Length on it throws.
                for (nCnt = 1; nCnt <= p_htDetail.Count; nCnt++)
                {
                    aSingleDetail = new string[((string[])p_htDetail[long.Parse(nCnt.ToString())]).Length];
                    // Copies the row so that edits below, such as the CN/CB buy/sell shuffle,
                    // change only this copy and not the stored array.
                    System.Array.Copy((string[])p_htDetail[long.Parse(nCnt.ToString())], aSingleDetail, aSingleDetail.Length);

                    // sDetail and sText both start from the row template; sText becomes a second
                    // output row only for BL.
                    sDetail = sDetailLayout2;
                    sText = sDetailLayout2;
                    bSSLayoutSet = false;

                    // LD info rows (code 50, with the trailing space removed by Trim) become one
                    // full-width row holding field 2, which is the text after the inserted date.
                    if (p_sDocType == "LD" && aSingleDetail[0].Trim() == "50")
                    {
                        sDetail = "<tr><td colspan = 10> <font face='Arial' size='1'> " + aSingleDetail[2] + " </font> </td></tr>";
                    }
                    else
                    {
                        // Placeholders are replaced column by column. '<#D1#>' cannot match inside
                        // '<#D12#>' because of the closing '#>', so plain replacements do not
                        // depend on index order.
                        for (int nCnt1 = 0; nCnt1 <= aSingleDetail.Length - 1; nCnt1++)
                        {
                            if (p_sDocType == "SS")
                            {
                            	//Once its assigned again no need..
                            	if (aSingleDetail[0].ToString().Trim() == "12" && !bSSLayoutSet)
                                {
									// For SS, 12 and 30 rows use fixed HTML instead of the
									// template. The flag stops this assignment from repeating on
									// later columns, which would discard placeholders already
									// replaced in this row.
									sDetail = "<tr><td width='18%' align='left' height='18' colspan='2'></td><td width='8%' align='left' height='18'><font face='Arial' size='2'>" + "<#D1#>" + "</font></td><td width='22%' align='left' height='18'><font face='Arial' size='2'>" + "<#D2#>" + "</font></td><td width='15%' align='left' height='18'><font face='Arial' size='2'>" + "<#D3#>" + "</font></td><td width='38%' height='18' align='right' colspan='4'></td></tr>";
                                    bSSLayoutSet = true;
								}
                                else if (aSingleDetail[0].ToString().Trim() == "30" && !bSSLayoutSet)
                                {
                                	// The 30 row shows only field 1, next to a net balance
                                	// caption.
                                	sDetail = "<tr><td width='90%' align='left' height='18' colspan='8'><p align='right'><font face='Arial' size='2'>Net Balance &nbsp;Qty With Broker</font></td><td width='11%' height='18' align='right'><font face='Arial' size='2'>" + "<#D1#>" + "</font></td></tr>";
                                    bSSLayoutSet = true;
                                }
                            }
                            // A BL row can render as two lines, sDetail and sText, each filled
                            // from a different group of columns.
                            if (p_sDocType == "BL")
                            {
                                
                                //Open Position will have B/C/T, So set values accordingly
                                if (p_sSegment.Trim().ToUpper() == "F")
                                {
                                    // In segment F the first branch fills sDetail from fields 13,
                                    // 12, 7 and 14 and sText from fields 9, 8, 7 and 10. The codes
                                    // in fields 12 and 8 are expanded: B becomes B/f, T becomes
                                    // Trx and C becomes C/f.
                                    if (aSingleDetail[8].ToString().Trim() != "T" && aSingleDetail[12].ToString().Trim() != "T" && aSingleDetail[7].ToString().Trim() != "")
                                    {
                                        sDetail = sDetail.Replace("<#D0#>" , aSingleDetail[13].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D2#>", aSingleDetail[12].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sDetail = sDetail.Replace("<#D3#>", aSingleDetail[7].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D4#>", "");
                                        sDetail = sDetail.Replace("<#D5#>", aSingleDetail[14].ToString().Trim());
                                        //If Quantity or Closewithbroker,is not set, then there is nothing to multiple to get closewith Broker Amount.
                                        if (aSingleDetail[14].ToString().Trim().Length > 0 && aSingleDetail[7].ToString().Trim().Length > 0)
                                        {
                                            // <#D15#> is field 7 times field 14, e.g. '10' and
                                            // '2.5' give 25. A non-numeric value throws and the
                                            // document is not written.
                                            sDetail = sDetail.Replace("<#D15#>",(Convert.ToString(double.Parse(aSingleDetail[7].ToString().Trim()) * double.Parse(aSingleDetail[14].ToString().Trim()))));
                                        }
                                        else
                                        {
                                            sDetail = sDetail.Replace("<#D15#>", "0.00");
                                        }
                                        sDetail = sDetail.Replace("<#D11#>", "");

                                        sText = sText.Replace("<#D0#>", aSingleDetail[9].ToString().Trim());
                                        sText = sText.Replace("<#D2#>", aSingleDetail[8].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sText = sText.Replace("<#D3#>", "");
                                        sText = sText.Replace("<#D4#>", aSingleDetail[7].ToString().Trim());
                                        sText = sText.Replace("<#D5#>", aSingleDetail[10].ToString().Trim());
                                        //If Quantity or Closewithbroker,is not set, then there is nothing to multiple to get closewith Broker Amount.
                                        
                                        if (aSingleDetail[10].ToString().Trim().Length > 0 && aSingleDetail[7].ToString().Trim().Length > 0)
                                        {
                                            // sText's <#D11#> is field 7 times field 10; if either
                                            // field is empty it shows 0.00 instead.
                                            sText = sText.Replace("<#D11#>",(Convert.ToString(double.Parse(aSingleDetail[7].ToString().Trim()) * double.Parse(aSingleDetail[10].ToString().Trim()))));
                                        }
                                        else
                                        {
                                            sText = sText.Replace("<#D11#>", "0.00");
                                        }
                                        
                                        sText = sText.Replace("<#D15#>", "");
                                    }
                                    else if (aSingleDetail[15].ToString().Trim() != "")
                                    {
                                        // When the first test fails, a value in field 15, or else
                                        // in field 11, chooses which column group fills the single
                                        // sDetail row; sText gets nothing special in these
                                        // branches.
                                        sDetail = sDetail.Replace("<#D0#>", aSingleDetail[13].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D2#>", aSingleDetail[12].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sDetail = sDetail.Replace("<#D3#>", aSingleDetail[7].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D4#>", "");
                                        sDetail = sDetail.Replace("<#D5#>", aSingleDetail[14].ToString().Trim());
                                    }
                                    else if (aSingleDetail[11].ToString().Trim() != "")
                                    {
                                        sDetail = sDetail.Replace("<#D0#>", aSingleDetail[9].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D2#>", aSingleDetail[8].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sDetail = sDetail.Replace("<#D3#>", aSingleDetail[7].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D4#>", "");
                                        sDetail = sDetail.Replace("<#D5#>", aSingleDetail[10].ToString().Trim());
                                    }

                                    // After the special tokens, any remaining token for this
                                    // column index is filled with the raw field in both rows.
                                    sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());
                                    sText = sText.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());

                                }
                                else
                                {
                                    // Other segments fill sDetail from fields 10, 8 and 11 and
                                    // sText from fields 5, 3 and 6. The products use double.Parse
                                    // without an empty check, so this branch needs numbers in
                                    // fields 9 and 11 and in fields 4 and 6.
                                    if (aSingleDetail[3].ToString().Trim() != "T" && aSingleDetail[8].ToString().Trim() != "T" && (aSingleDetail[4].ToString().Trim() != "" || aSingleDetail[9].ToString().Trim() != ""))
                                    {
                                        sDetail = sDetail.Replace("<#D0#>", aSingleDetail[10].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D2#>", aSingleDetail[8].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sDetail = sDetail.Replace("<#D4#>", "");
                                        sDetail = sDetail.Replace("<#D5#>", aSingleDetail[11].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D12#>", (Convert.ToString(double.Parse(aSingleDetail[9].ToString().Trim()) * double.Parse(aSingleDetail[11].ToString().Trim()))));
                                        sDetail = sDetail.Replace("<#D7#>", "");

                                        sText = sText.Replace("<#D0#>", aSingleDetail[5].ToString().Trim());
                                        sText = sText.Replace("<#D2#>", aSingleDetail[3].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sText = sText.Replace("<#D9#>", "");
                                        sText = sText.Replace("<#D5#>", aSingleDetail[6].ToString().Trim());
                                        sText = sText.Replace("<#D7#>", (Convert.ToString(double.Parse(aSingleDetail[4].ToString().Trim()) * double.Parse(aSingleDetail[6].ToString().Trim()))));
                                        sText = sText.Replace("<#D12#>", "");
                                    }
                                    else if (aSingleDetail[12].ToString().Trim() != "")
                                    {
                                        sDetail = sDetail.Replace("<#D0#>", aSingleDetail[10].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D2#>", aSingleDetail[8].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sDetail = sDetail.Replace("<#D4#>", "");
                                        sDetail = sDetail.Replace("<#D5#>", aSingleDetail[11].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D7#>", "");
                                    }
                                    else if (aSingleDetail[7].ToString().Trim() != "")
                                    {
                                        sDetail = sDetail.Replace("<#D0#>", aSingleDetail[5].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D2#>", aSingleDetail[3].ToString().Trim().Replace("B", "B/f").Replace("T", "Trx").Replace("C", "C/f"));
                                        sDetail = sDetail.Replace("<#D9#>", "");
                                        sDetail = sDetail.Replace("<#D5#>", aSingleDetail[6].ToString().Trim());
                                        sDetail = sDetail.Replace("<#D12#>", "");
                                    }

                                    sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());
                                    sText = sText.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());


                                }

                            }
                            else if (nCnt1 == 12 && p_sDocType != "BL")
                            {
                                // Column 12 is handled before the general case for non-BL types.
                                // For ST, a value in field 8 blanks <#D13#>; otherwise field 7
                                // moves into <#D13#> and <#D7#> is blanked.
                                if (p_sDocType == "ST")
                                {
                                    //To identify transfer
                                    if (aSingleDetail[8].ToString().Trim().ToUpper() != "")
                                    {
                                        sDetail = sDetail.Replace("<#D13#>", "");
                                    }
                                    else
                                    {
                                        sDetail = sDetail.Replace("<#D7#>", "");
                                        sDetail = sDetail.Replace("<#D13#>", aSingleDetail[7].ToString().Trim());
                                    }
                                }
                                else
                                {
                                    //Buy Trade
                                    if (aSingleDetail[12].ToString().Trim().ToUpper() == "B")
                                        sDetail = sDetail.Replace("<#D" + (nCnt1 + 1) + "#>", aSingleDetail[nCnt1 + 1].ToString().Trim() + "</td><td>");
                                    //Sell Trade
                                    else if (aSingleDetail[12].ToString().Trim().ToUpper() == "S")
                                        sDetail = sDetail.Replace("<#D" + (nCnt1 + 1) + "#>", "</td></Font><td align=right height='20'><font Face=Arial Size=1>" + aSingleDetail[nCnt1 + 1].ToString().Trim());
                                    //Opening Balance
                                    else if (aSingleDetail[12].ToString().Trim().ToUpper() == "OPBAL")
                                        sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", "Opening Balance");
                                    else
                                        sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());
                                }
                            }
                            else
                            {
                                //SELL/BUY is in the same column except for MCX and NCDEX, So copy the value to match the Layout.
                                if (nCnt1 == 6)
                                {
                                    // For CN and CB outside MCX and NCDEX, the side code in field
                                    // 6 is folded into the quantity columns. With B, field 7 moves
                                    // to field 6 and field 7 is emptied; otherwise field 6 is
                                    // emptied. Field 9 is always emptied. This runs at column 6
                                    // before its token is replaced, so columns 6, 7 and 9 all see
                                    // the new values.
                                    if (p_sDocType == "CN" || p_sDocType == "CB")
                                    {
                                        if (p_sExchange != "MCX" && p_sExchange != "NCDEX")
                                        {
                                            if (aSingleDetail[6] == "B")
                                            {
                                                aSingleDetail[6] = aSingleDetail[7];
                                                aSingleDetail[7] = "";
                                            }
                                            else
                                            {
                                                aSingleDetail[6] = "";
                                            }
                                            aSingleDetail[9] = "";
                                        }
                                    }
                                }
                                    //SettelemntSummary
                                if (p_sDocType == "SS")
                                {
                                    sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());
                                }

                                if (p_sDocType != "BL" && p_sDocType != "SS")
                                {   
                                    // For CN and CB, empty fields 9 and 14 print as 0.00 instead
                                    // of blank; after the shuffle above, field 9 is always empty
                                    // on those exchanges.
                                    if ((nCnt1.ToString() == "9" || nCnt1.ToString() == "14") && (p_sDocType == "CN" || p_sDocType == "CB"))
                                    {
                                        if (aSingleDetail[nCnt1].ToString().Trim().Length == 0)
                                        {
                                            sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", "0.00");
                                        }
                                        else
                                        {
                                            sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());
                                        }
                                    }
                                    else
                                    {
                                        sDetail = sDetail.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());
                                    }
                                }
                            }
                        }


                    }
                    //For Balance in Ledger
                    if (p_sDocType == "LD")
                    {
                        // The date range comes from field 1 of the first and last rows and is
                        // written into the header section, which is still separate from the
                        // details at this point.
                        if (nCnt == 1)
                        {
                            sFromDate = aSingleDetail[1].Trim();
                            sHtmlLayout = sHtmlLayout.Replace("<#FromDate#>", sFromDate);
                        }
                        if (nCnt == p_htDetail.Count)
                        {
                            sToDate = aSingleDetail[1].Trim();
                            sHtmlLayout = sHtmlLayout.Replace("<#ToDate#>", sToDate);
                        }
                        nTempNo = 0;
                        // Field 6 is subtracted, and field 7 is added only when field 6 is empty;
                        // values that cannot be parsed are skipped. For example, a row with 100 in
                        // field 6 followed by a row with 40.25 in field 7 gives -100, then -59.75.
                        if (aSingleDetail[6].Trim() != "")
                        {
                            if (double.TryParse(aSingleDetail[6].Trim(), out nTempNo))
                            {
                                nDbBalance = nDbBalance - nTempNo;
                            }
                        }
                        else if (aSingleDetail[7].Trim() != "")
                        {
                            if (double.TryParse(aSingleDetail[7].Trim(), out nTempNo))
                            {
                                nDbBalance = nDbBalance + nTempNo;
                            }
                        }
                        nDbBalance = Math.Round(nDbBalance, 2);
                        // Each row shows the balance after that row in <#DBalance#>.
                        sDetail = sDetail.Replace("<#DBalance#>", nDbBalance.ToString().Trim());
                    }

                    if (p_sDocType == "BL")
                    {
                        //Only when Values are there. So, checking the condition again.
                        if ((aSingleDetail[8].ToString().Trim() != "T" && aSingleDetail[12].ToString().Trim() != "T" && aSingleDetail[7].ToString().Trim() != "" && p_sSegment.Trim().ToUpper() == "F")  || (aSingleDetail[3].ToString().Trim() != "T" && aSingleDetail[8].ToString().Trim() != "T" && (aSingleDetail[4].ToString().Trim() != "" || aSingleDetail[9].ToString().Trim() != "")))
                        {
                            // The second BL line is appended only when the column tests of the
                            // first branches hold again.
                            sDetail = sDetail + sText;
                        }
                    }

                    // Rendered rows are joined in key order into sDetailLayout.
                    sDetailLayout = sDetailLayout + sDetail;
                    sDetail = "";
                }

                nDbBalance = 0;

                // The whole page is assembled before the shared tokens are filled, so header,
                // footer and terms can all use the same tokens.
                sText = sHtmlLayout + sDetailLayout + sFooterLayout + sTermsLayout;

                // Header tokens <#Hn#> take the trimmed header fields, including the label that
                // replaced field 12.
                for (nCnt = 0; nCnt <= p_aHeader.Length - 1; nCnt++)
                {
                    sText = sText.Replace("<#H" + nCnt + "#>", p_aHeader[nCnt].ToString().Trim());
                }

                // Header-info tokens use the prefix <#HI, so they never collide with <#H tokens.
                for (nCnt = 0; nCnt <= p_aHeaderInfo.Length - 1; nCnt++)
                {
                    sText = sText.Replace("<#HI" + nCnt + "#>", p_aHeaderInfo[nCnt].ToString().Trim());
                }

                // Any <#Dn#> token still left anywhere in the page is filled from aSingleDetail,
                // which holds the last detail row; with no rows it is empty and nothing is
                // replaced.
                for (int nCnt1 = 0; nCnt1 <= aSingleDetail.Length - 1; nCnt1++)
                {
                    sText = sText.Replace("<#D" + nCnt1 + "#>", aSingleDetail[nCnt1].ToString().Trim());
                }

                // Footer tokens <#Fn#> take the trimmed footer fields; for types without a footer
                // the array is empty and the tokens stay as they are.
                for (nCnt = 0; nCnt <= p_aFooter.Length - 1; nCnt++)
                {
                    sText = sText.Replace("<#F" + nCnt + "#>", p_aFooter[nCnt].ToString().Trim());
                }
                // For BL, the sign of footer field 3 picks the due text: a positive value reads
                // 'from You / to Us', zero or negative 'from Us / to You'. A footer of exactly
                // three fields, or a non-numeric value, throws inside the try and blanks the
                // token.
                if (p_aFooter.Length > 2 && p_sDocType == "BL")
                {
                    noutDueTo = 0;
                    try
                    {
                        noutDueTo = double.Parse(p_aFooter[3].ToString().Trim());
                        if (noutDueTo > 0)
                        {
                            sText = sText.Replace("<#DueTo#>", "Net Amount Due from You / to Us    ");
                            
                        }
                        else
                        {
                            sText = sText.Replace("<#DueTo#>", "Net Amount Due from Us / to You   ");
                        }
                    }
                    catch
                    {
                        sText = sText.Replace("<#DueTo#>", "");
                    }
                }
                // With more than four footer fields, an empty field 4 alongside a non-empty field
                // 2 shows the tax-inclusive brokerage note. The due text is set again from field
                // 3, which only has an effect when the BL branch did not already replace the
                // token.
                if (p_aFooter.Length > 4)
                //when STT is there empty, then Tax Info not there
                {
                    if (p_aFooter[4].ToString().Trim() == "" && p_aFooter[2].ToString().Trim() != "")
                    {
                        sText = sText.Replace("<#CessInclText#>", "                                    Brokerage inclusive of Service Tax and Cess");
                    }
                    else
                    {
                        sText = sText.Replace("<#CessInclText#>", "");
                    }

                    noutCrAmount = 0;
                    try
                    {
                        noutCrAmount = double.Parse(p_aFooter[3].ToString().Trim());
                        if (noutCrAmount > 0)
                        {
                            sText = sText.Replace("<#DueTo#>", "Net Amount Due from You / to Us    ");
                        }
                        else
                        {
                            sText = sText.Replace("<#DueTo#>", "Net Amount Due from Us / to You   ");
                        }
                    }
                    catch
                    {
                        sText = sText.Replace("<#DueTo#>", "");
                    }
                }

                // The logo is linked by its absolute path under the base directory, so the HTML
                // shows it only where that path can be reached.
                if (File.Exists(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\Bmp\FTLogo.bmp"))
                {
                    sText = sText.Replace("<#LogoImage#>", @"<img border=0 src = '" + EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\Bmp\FTLogo.bmp' align=left width='60' height='63'></font>");
                }
                else
                {
                    sText = sText.Replace("<#LogoImage#>", "");
                }

                // The 'Directors:' caption appears only when Directors1 is non-empty; a missing
                // DirectorsN key leaves its token blank.
                if (p_htCompanyVariables.Contains("Directors1"))
                {
                    if (p_htCompanyVariables["Directors1"].ToString() != "")
                    {
                        sText = sText.Replace("<#Director#>", "Directors:");
                        sText = sText.Replace("<#Director1#>", p_htCompanyVariables["Directors1"].ToString().Trim());
                    }
                    else
                    {
                        sText = sText.Replace("<#Director#>", "");
                        sText = sText.Replace("<#Director1#>", "");
                    }
                }
                else
                {
                    sText = sText.Replace("<#Director#>", "");
                    sText = sText.Replace("<#Director1#>", "");
                }

                if (p_htCompanyVariables.Contains("Directors2"))
                {
                    sText = sText.Replace("<#Director2#>", p_htCompanyVariables["Directors2"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#Director2#>", "");
                }
                if (p_htCompanyVariables.Contains("Directors3"))
                {
                    sText = sText.Replace("<#Director3#>", p_htCompanyVariables["Directors3"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#Director3#>", "");
                }
                if (p_htCompanyVariables.Contains("Directors4"))
                {
                    sText = sText.Replace("<#Director4#>", p_htCompanyVariables["Directors4"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#Director4#>", "");
                }
                if (p_htCompanyVariables.Contains("Directors5"))
                {
                    sText = sText.Replace("<#Director5#>", p_htCompanyVariables["Directors5"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#Director5#>", "");
                }
                if (p_htCompanyVariables.Contains("Directors6"))
                {
                    sText = sText.Replace("<#Director6#>", p_htCompanyVariables["Directors6"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#Director6#>", "");
                }

                    if (p_htCompanyVariables.Contains("SEBIRegnNo"))
                    {
                        sText = sText.Replace("<#SebiRegNo#>", p_htCompanyVariables["SEBIRegnNo"].ToString().Trim());
                    }
                    else
                    {
                        sText = sText.Replace("<#SebiRegNo#>", "");
                    }


                // Exchange-level tokens use the values chosen at the start of this method.
                sText = sText.Replace("<#ExSegment#>", p_sExchange + "-" + sExchSeg);
                sText = sText.Replace("<#Exchange#>", p_sExchange);
                sText = sText.Replace("<#AppendixLine#>", sExchAnnNoLine);
                sText = sText.Replace("<#AnnexureLine#>", sExchRegLiine);
                sText = sText.Replace("<#RegulationLine#>", sExchRegulationLine);
                sText = sText.Replace("<#IssuedByLine#>", sExchIsByLiine);

                if (p_htCompanyVariables.Contains("CompanyName"))
                {
                    sText = sText.Replace("<#CompanyName#>", p_htCompanyVariables["CompanyName"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#CompanyName#>", "");
                }

                
                sText = sText.Replace("<#ExchangeLine#>", sExchHeadLine);
                
                // The registered office text gets its caption only when AdminAddress is non-empty;
                // otherwise the token is blanked.
                if (p_htCompanyVariables.Contains("AdminAddress"))
                {
                    if (p_htCompanyVariables["AdminAddress"].ToString().Trim() != "")
                    {
                        sText = sText.Replace("<#RegisteredOffice#>", "REGISTERED OFFICE : " + p_htCompanyVariables["AdminAddress"].ToString());
                    }
                    else
                    {
                        sText = sText.Replace("<#RegisteredOffice#>", "");
                    }
                }
                else
                {
                    sText = sText.Replace("<#RegisteredOffice#>", "");
                }
                                
                if (p_htCompanyVariables.Contains("AdminAddressCity"))
                {
                    sText = sText.Replace("<#AdminAddCity#>", p_htCompanyVariables["AdminAddressCity"].ToString().Trim());   
                }
                else
                {
                    sText = sText.Replace("<#AdminAddCity#>", "");
                }

                if (p_htCompanyVariables.Contains("AddressCity"))
                {
                    sText = sText.Replace("<#AddressCity#>", p_htCompanyVariables["AddressCity"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#AddressCity#>", "");
                }

                if (p_htCompanyVariables.Contains("Memberid"))
                {
                    sText = sText.Replace("<#MemberId#>", p_htCompanyVariables["Memberid"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#MemberId#>", "");
                }

                if (p_htCompanyVariables.Contains("DPName"))
                {
                    sText = sText.Replace("<#DPName#>", p_htCompanyVariables["DPName"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#DPName#>", "");
                }

                if (p_htCompanyVariables.Contains("DPID"))
                {
                    sText = sText.Replace("<#DPID#>", p_htCompanyVariables["DPID"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#DPID#>", "");
                }

                if (p_htCompanyVariables.Contains("CMBPID"))
                {
                    sText = sText.Replace("<#CmBpId#>", p_htCompanyVariables["CMBPID"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#CmBpId#>", "");
                }
                
                if (p_htCompanyVariables.Contains("ClientId"))
                {
                    sText = sText.Replace("<#ClientId#>", p_htCompanyVariables["ClientId"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#ClientId#>", "");
                }

                if (p_htCompanyVariables.Contains("IssuedTo"))
                {
                    sText = sText.Replace("<#IssuedTo#>", p_htCompanyVariables["IssuedTo"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#IssuedTo#>", "");
                }
                
                if (p_htCompanyVariables.Contains("AddressCity"))
                {
                    sText = sText.Replace("<#AddressCity#>", p_htCompanyVariables["AddressCity"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#AddressCity#>", "");
                }

                if (p_htCompanyVariables.Contains("PANGIRNo"))
                {
                    sText = sText.Replace("<#PANGIR#>", p_htCompanyVariables["PANGIRNo"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#PANGIR#>", "");
                }

                if (p_htCompanyVariables.Contains("ServiceTaxRegNo"))
                {
                    sText = sText.Replace("<#SvrTaxRegNo#>", p_htCompanyVariables["ServiceTaxRegNo"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#SvrTaxRegNo#>", "");
                }

                // A header-info line with at least 16 fields supplies the dealing office address
                // from fields 8 to 15, which takes precedence over the company's ClientAddress.
                HeaderInfoLength = p_aHeaderInfo.Length;
                if (HeaderInfoLength > 15)
                {
                    // Fields 8 to 11 each add their value plus ', '; field 12 is appended bare, 13
                    // after ' - ', 14 after ' Tel. No. : ' and 15 after ' Email : '. Empty fields
                    // are skipped, so X, '', Y, '', Z, W with 14 and 15 empty gives 'X, Y, Z - W'.
                    for (int HeaderInfoCount = 8; HeaderInfoCount <= 15; HeaderInfoCount++)//To Iterate only the Address Related Fields
                    {
                        if (p_aHeaderInfo[HeaderInfoCount].ToString().Trim().Length > 0)
                        {
                            if (HeaderInfoCount < 12)
                            {
                                sTotalAddress = sTotalAddress + p_aHeaderInfo[HeaderInfoCount].ToString() + ", ";
                            }
                            if (HeaderInfoCount == 12)
                            {
                                //Zip Code No Dash
                                sTotalAddress = sTotalAddress + p_aHeaderInfo[HeaderInfoCount].ToString() ;
                            }
                            if (HeaderInfoCount == 13)
                            {
                                //State
                                sTotalAddress = sTotalAddress + " - " + p_aHeaderInfo[HeaderInfoCount].ToString() ;
                            }

                            if (HeaderInfoCount == 14)
                            {
                                //Tel.NO
                                sTotalAddress = sTotalAddress + " Tel. No. : " + p_aHeaderInfo[HeaderInfoCount].ToString();   
                            }
                            if (HeaderInfoCount == 15)
                            {
                                //E-Mail
                                sTotalAddress = sTotalAddress + " Email : " + p_aHeaderInfo[HeaderInfoCount].ToString();   
                            }
                        }
                    }
                    // Trim and TrimEnd(',') remove a trailing separator left when fields 12 to 15
                    // are all empty, and the replacements collapse doubled commas.
                    sTotalAddress = sTotalAddress.Trim();
                    sTotalAddress = sTotalAddress.TrimEnd(',');
                    //If Address Lins are blank, in that case, ',' are coming multiple times, so replacing all those with single ','.
                    sTotalAddress = sTotalAddress.Replace(",,", ",");
                    sTotalAddress = sTotalAddress.Replace(", ,", ",");
                    sTotalAddress = sTotalAddress.Replace(", , ", ",");
                }

                // The dealing office comes from the file first, then from the company's
                // ClientAddress, and otherwise shows only the caption.
                if (sTotalAddress != "")
                {
                    sText = sText.Replace("<#DealOffice#>", "DEALING OFFICE : " + sTotalAddress);
                }
                else if (p_htCompanyVariables.Contains("ClientAddress"))
                {
                    sText = sText.Replace("<#DealOffice#>", "DEALING OFFICE : " + p_htCompanyVariables["ClientAddress"].ToString().Trim());
                }
                else
                {
                    sText = sText.Replace("<#DealOffice#>", "DEALING OFFICE : ");
                }
                
                // The print date is the machine's current day, in dd/MM/yyyy format.
                sText = sText.Replace("<#CurrentDate#>", System.DateTime.Today.ToString("dd/MM/yyyy"));

                // sExchHeadLine is reused here to build the output file name from the FileNameConv
                // pattern.
                sExchHeadLine = sFileHtmlTemplate;
                sExchHeadLine = sExchHeadLine.Replace("<DocType>", p_sDocType);
                sExchHeadLine = sExchHeadLine.Replace("<ClientCode>", p_sClientCode);
                for (nCnt = 0; nCnt <= p_aHeader.Length - 1; nCnt++)
                {
                    sExchHeadLine = sExchHeadLine.Replace("<#H" + nCnt + "#>", p_aHeader[nCnt].ToString().Trim());
                }

                for (nCnt = 0; nCnt <= p_aHeaderInfo.Length - 1; nCnt++)
                {
                    sExchHeadLine = sExchHeadLine.Replace("<#HI" + nCnt + "#>", p_aHeaderInfo[nCnt].ToString().Trim());
                }
                
                sExchHeadLine = sExchHeadLine.Replace("<Date>", p_sDate);
                sExchHeadLine = sExchHeadLine.Replace("<Exchange>", p_sExchange);
                // Segment E appears as C in the name, and other codes are upper-cased.
                sExchHeadLine = sExchHeadLine.Replace("<Segment>", (p_sSegment.Trim().ToUpper() == "E" ? "C" : p_sSegment.Trim().ToUpper()));
                sExchHeadLine = sExchHeadLine.Replace("<SettlementType>", p_sSettType);
                // All spaces are removed, then '/', '\' and '-' are stripped. For example, pattern
                // '<DocType>_<ClientCode>.htm' with CN and 'AB-1 2' gives 'CN_AB12.htm', and the
                // name can never point into a subfolder.
                sExchHeadLine = sExchHeadLine.Replace(" ", "");                
                // The name is joined to the target folder with a backslash and any doubled
                // backslash is collapsed, so a folder given with or without a trailing backslash
                // yields the same path.
                p_FilePath = p_FilePath + @"\" + sExchHeadLine.Replace("/", "").Replace(@"\", "").Replace("-", "");
                p_FilePath = p_FilePath.Replace(@"\\", @"\");
                // An existing file with the same name is deleted and rewritten, so two groups that
                // produce the same name leave only the last one on disk.
                if (File.Exists(p_FilePath))
                {
                    File.Delete(p_FilePath);
                }
                File.WriteAllText(p_FilePath, sText);
                return true;

            }
            catch (Exception e)
            {
                // Any exception is logged and returned as false, with no dialog shown here; the
                // caller counts it as a failed document.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "GenerateFileHTML", "", "", "Exception error while generating file- " + p_FilePath + ", " + e.Message, e);
                return false;
            }
        }
    }

}
