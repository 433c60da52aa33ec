/*
 * Calls CCommon's services as a calling program does, on rows the tests insert into the test
 * database: menu access rights, system parameters and the server date, licence settings, password
 * encryption, XML building from hashtables and DataTables, row change checks, character classes,
 * legends and error messages. Each test gets the module's CCommon through the Common property and
 * passes errors back through ref strings, with 0 meaning success. A licence or procedure failure
 * is reported as -1 with a message, and the constructor opens the test database before each test.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Threading;
using EhastaksharCommon;
using EhastaksharCommon.CustomControls;
using Xunit;

namespace EhastaksharCommon.Tests
{
    /// <summary>CCommon's services (J6-J10, J12) as a calling program uses them.</summary>
    public class ServicesTests
    {
        /// <summary>
        /// Reads MyCommon on every access and does not cache it in a field of its own.
        /// </summary>
        private static CCommon Common
        {
            get { return CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar); }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so the database is opened before each one.
        /// </summary>
        public ServicesTests()
        {
            TestDb.Open();
        }

        [Fact]
        public void J6_AccessRightsComeFromTheMenuProcedure()
        {
            TestDb.Insert("MenuMaster", "MenuID", 101, "ParentMenuID", 100, "MenuName", "Clients");
            TestDb.Insert("MenuMaster", "MenuID", 102, "ParentMenuID", 100, "MenuName", "Groups");
            // Each character of AccessRight is one right: "110100" for menu 101, and all zeros for
            // menu 102.
            TestDb.Insert("UserMenuRights", "UserNo", 7, "MenuID", 101, "AccessRight", "110100");
            TestDb.Insert("UserMenuRights", "UserNo", 7, "MenuID", 102, "AccessRight", "000000");
            // The rights are looked up for UserNo 7, so it is set on the module's constants before
            // the call.
            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo = 7;
            string l_sErr = "";

            Assert.Equal(0L, Common.GetAceessRights(new EhastaksharTreeNode("Clients") { ParentMenuId = 100, MenuId = 101 }, ref l_sErr));
            // HasAccessRight is expected to return 0 where the right is granted and 1 where it is
            // refused. It returns -1 for menu 555, for which no rights were loaded.
            Assert.Equal(0, Common.HasAccessRight(AccessRight.View, 101));
            Assert.Equal(0, Common.HasAccessRight(AccessRight.Insert, 101));
            Assert.Equal(1, Common.HasAccessRight(AccessRight.Update, 101));
            Assert.Equal(0, Common.HasAccessRight(AccessRight.Delete, 101));
            Assert.Equal(1, Common.HasAccessRight(AccessRight.Checker, 101));
            Assert.Equal(-1, Common.HasAccessRight(AccessRight.View, 555));

            FTMasterMenuStrip l_objMenu = new FTMasterMenuStrip();
            // Update is refused on menu 101, so Modify is hidden while View, Filter, New and
            // Delete stay available. The same call for menu 555 hides them.
            Common.SetFormAccessRights(ref l_objMenu, 101);
            Assert.True(l_objMenu.View.Available && l_objMenu.Filter.Available && l_objMenu.New.Available && l_objMenu.Delete.Available);
            Assert.False(l_objMenu.Modify.Available);
            Common.SetFormAccessRights(ref l_objMenu, 555);
            Assert.False(l_objMenu.View.Available || l_objMenu.New.Available || l_objMenu.Delete.Available);

            // A menu whose rights are all "0" is refused (1).
            Assert.Equal(1L, Common.GetAceessRights(new EhastaksharTreeNode("Groups") { ParentMenuId = 100, MenuId = 102 }, ref l_sErr));
        }

        [Fact]
        public void J7_SystemParametersAndServerDate()
        {
            TestDb.Insert("SystemParam", "SysParamNo", 28, "SysParamName", "Ehastakshar99", "SysParamValue", "Y");
            TestDb.Insert("SystemParam", "SysParamNo", 30, "SysParamName", "Sound", "SysParamValue", "N");
            DataTable l_dt = null;
            string l_sErr = "";

            // The rows come back in l_dt, one for each requested number, and the tests pick a row
            // by SysParamNo.
            Assert.Equal(0L, Common.GetSysParamNoVal(new[] { 28, 30 }, ref l_dt, ref l_sErr));
            Assert.Equal(2, l_dt.Rows.Count);
            Assert.Equal("Y", l_dt.Select("SysParamNo = 28")[0]["SysParamValue"]);
            // The server date is only checked to be within a minute of the local clock, since the
            // two clocks may differ slightly.
            Assert.InRange(Common.GetServerDate(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void J8_LicenceSettingsTakeTheLicensedSegments()
        {
            TestDb.Insert("ExSeg", "ExchangeCode", "NSE", "SegmentCode", "CM", "ExSegCode", "NSECM", "SegmentType", "E", "LicenseBit", 1);
            TestDb.Insert("ExSeg", "ExchangeCode", "BSE", "SegmentCode", "CM", "ExSegCode", "BSECM", "SegmentType", "E", "LicenseBit", 2);
            TestDb.Insert("ExSeg", "ExchangeCode", "NSE", "SegmentCode", "FO", "ExSegCode", "NSEFO", "SegmentType", "D", "LicenseBit", 1);
            EhastaksharConstant l_objConst = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar);
            string l_sErr = "";

            // The test only checks the asserted fields: the first field becomes LiveDemo, and the
            // licensed ExSeg rows give the quoted, comma-joined Exchanges and Segments lists.
            Assert.Equal(0, Common.GetLicenseSettings("D,1,3,0,2,1,0,0,0,0,0,0,0,0,5,6,7,8,9,10,11,12,13,14", ref l_sErr));
            Assert.Equal("D", l_objConst.LiveDemo);
            Assert.Equal("PB", l_objConst.Convertor);
            Assert.Equal("N", l_objConst.WebComponent);
            Assert.Equal("( 'BSE','NSE')", l_objConst.Exchanges);
            Assert.Equal("( 'CM','FO')", l_objConst.Segments);
            Assert.Equal(5L, l_objConst.ContractNote);
            Assert.Equal(14L, l_objConst.Other);
        }

        [Fact]
        public void J8_InvalidLicenceValueIsRefused()
        {
            string l_sErr = "";
            // The fifth field is not a plain number, so the string is refused with a message that
            // starts with the equity cash parameter. In the next call, "Q" in the first field is
            // refused as a live demo mode.
            Assert.Equal(-1, Common.GetLicenseSettings("L,1,1,1,1 OR 1=1,1,0,0,0,0,0,0,0,0,5,5,5,5,5,5,5,5,5,5", ref l_sErr));
            Assert.StartsWith("Invalid equity Cash Parameter", l_sErr);
            Assert.Equal(-1, Common.GetLicenseSettings("Q,1,1,1,1,1,0,0,0,0,0,0,0,0,5,5,5,5,5,5,5,5,5,5", ref l_sErr));
            Assert.Equal("Invalid Live Demo mode Parameter In License.", l_sErr);
        }

        [Fact]
        public void J9_FTAlgoEncryptThenDecryptGivesThePasswordBack()
        {
            string l_sEnc = "", l_sSystem2 = "", l_sDec = "", l_sErr = "";
            // Encryption also yields a second value, l_sSystem2, which decryption needs along with
            // the same key.
            Assert.Equal(0L, Common.GetFTAlgoEncryptedPassword("Sys1Key", "Pa55word#", ref l_sEnc, ref l_sSystem2, ref l_sErr));
            Assert.NotEqual("Pa55word#", l_sEnc);
            Assert.Equal(0L, Common.GetFTAlgoDecryptedPassword("Sys1Key", l_sSystem2, l_sEnc, ref l_sDec, ref l_sErr));
            Assert.Equal("Pa55word#", l_sDec);

            // A stored password: its cipher and parity under the application's key.
            Assert.Equal(0L, Common.GetFTAlgoEncryptedPassword("EhastaksharTests", "DbPass1", ref l_sEnc, ref l_sSystem2, ref l_sErr));
            // Cleared so that a value left from the earlier decryption can't make the next assert
            // pass.
            l_sDec = "";
            Assert.Equal(0L, Common.GetDecryptedPassword(l_sEnc + l_sSystem2, ref l_sDec, ref l_sErr));
            Assert.Equal("DbPass1", l_sDec);
        }

        [Fact]
        public void J10_XmlAndChangeHelpers()
        {
            Hashtable l_hstFilter = new Hashtable();
            l_hstFilter.Add("ClientCode", "A&B");
            // Each hashtable entry becomes an attribute of a single ROW, and the value is
            // XML-escaped.
            Assert.Equal("<Master><ROW ClientCode=\"A&amp;B\" /></Master>", Common.PrepareXML(l_hstFilter));

            DataTable l_dt = new DataTable();
            l_dt.Columns.Add("Code");
            l_dt.Columns.Add("Name");
            l_dt.Rows.Add("C1", "One");
            l_dt.Rows.Add("C2", "Two");
            l_dt.AcceptChanges();
            l_dt.Rows[0]["Name"] = "Uno";
            // Setting the same value still marks the row Modified, but IsRowChanged returns false.
            // The check compares values, and GetDataTableChanges returns only the row whose value
            // really changed.
            l_dt.Rows[1]["Name"] = "Two";
            Assert.True(Common.IsRowChanged(l_dt.Rows[0]));
            Assert.False(Common.IsRowChanged(l_dt.Rows[1]));
            DataTable l_dtChanges = Common.GetDataTableChanges(l_dt);
            Assert.Equal(1, l_dtChanges.Rows.Count);
            Assert.Equal("C1", l_dtChanges.Rows[0]["Code"]);

            Assert.Equal(CharType.LowerAlpha, CCommon.GetCharType('a'));
            Assert.Equal(CharType.UpperAlpha, CCommon.GetCharType('Z'));
            Assert.Equal(CharType.Numeric, CCommon.GetCharType('7'));
            Assert.Equal(CharType.SpecialChar, CCommon.GetCharType('#'));
            Assert.Equal(CharType.Space, CCommon.GetCharType(' '));
        }

        [Fact]
        public void J10_PrepareXmlForInsertUpdateAndDeleteRows()
        {
            DataTable l_dt = new DataTable();
            l_dt.Columns.Add("ClientCode").ExtendedProperties.Add("Unique", "Y");
            l_dt.Columns.Add("ClientName").ExtendedProperties.Add("Updatable", "Y");
            l_dt.Columns.Add("Remarks");
            // Only Unique or Updatable columns are written, so Remarks never appears. Short dates
            // are written as year, month and day digits with no separators.
            l_dt.Columns.Add("TradeDate", typeof(DateTime)).ExtendedProperties.Add("Updatable", "Y");
            l_dt.Rows.Add("C1", "Old & Co", "not sent", new DateTime(2024, 3, 5));
            l_dt.AcceptChanges();
            l_dt.Rows[0]["ClientName"] = "New <Co>";

            Assert.Equal("<Master><ROW ClientCode=\"C1\" ClientName=\"New &lt;Co&gt;\" TradeDate=\"20240305\" /></Master>",
                         Common.PrepareXML(DBOperation.Insert, DateFormat.ShortDate, l_dt));
            // A long date keeps its afternoon hour in a culture without AM/PM designators.
            l_dt.Rows[0]["TradeDate"] = new DateTime(2024, 3, 5, 14, 30, 15, 250);
            CultureInfo l_ciSaved = Thread.CurrentThread.CurrentCulture;
            // A long date is written as digits and a 24-hour time with milliseconds, so the hour
            // stays 14 even when the culture has no AM/PM text.
            Thread.CurrentThread.CurrentCulture = NoDesignators();
            try
            {
                Assert.Equal("<Master><ROW ClientCode=\"C1\" ClientName=\"New &lt;Co&gt;\" TradeDate=\"20240305 14:30:15.250\" /></Master>",
                             Common.PrepareXML(DBOperation.Insert, DateFormat.LongDate, l_dt));
            }
            finally
            {
                // Restored in finally, so later tests on this thread run under the original
                // culture.
                Thread.CurrentThread.CurrentCulture = l_ciSaved;
            }
            // With the last argument true, Update writes an Old and a New attribute for each
            // column, from the row's original and current values.
            Assert.Equal("<Master><ROW ClientCodeOld=\"C1\" ClientCodeNew=\"C1\" ClientNameOld=\"Old &amp; Co\" ClientNameNew=\"New &lt;Co&gt;\" " +
                         "TradeDateOld=\"20240305\" TradeDateNew=\"20240305\" /></Master>",
                         Common.PrepareXML(DBOperation.Update, DateFormat.ShortDate, l_dt, true));
            l_dt.Columns.Remove("TradeDate");
            Assert.Equal("<Master><ROW ClientCode=\"C1\" ClientName=\"New &lt;Co&gt;\" /></Master>",
                         Common.PrepareXML(DBOperation.Delete, DateFormat.LongDate, l_dt));
            // Select writes an empty ROW with no attributes.
            Assert.Equal("<Master><ROW /></Master>", Common.PrepareXML(DBOperation.Select, DateFormat.ShortDate, l_dt));
        }

        /// <summary>The current culture with empty AM and PM designators, as some regional settings have.</summary>
        internal static CultureInfo NoDesignators()
        {
            // Cloned because the thread's culture may be read-only, and a clone can be changed.
            CultureInfo l_ciCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            l_ciCulture.DateTimeFormat.AMDesignator = "";
            l_ciCulture.DateTimeFormat.PMDesignator = "";
            return l_ciCulture;
        }

        [Fact]
        public void LegendsReportAFailedProcedureCall()
        {
            // CLegends is found by name in CCommon's assembly and called through reflection.
            object l_objLegends = Activator.CreateInstance(typeof(CCommon).Assembly.GetType("EhastaksharCommon.UI.Class.CLegends"));
            object[] l_aArgs = { new Hashtable { { "WindowName", "Clients" } }, DateFormat.ShortDate, "stp_GetLegends", null, null };
            // Invoke writes the method's ref or out results back into l_aArgs, so slot 3 (the
            // data) stays null and slot 4 holds an error that names the procedure.
            Assert.Equal(-1L, l_objLegends.GetType().GetMethod("GetData").Invoke(l_objLegends, l_aArgs));
            Assert.Null(l_aArgs[3]);
            Assert.Contains("stp_GetLegends", (string)l_aArgs[4]);
        }

        [Fact]
        public void J12_ErrorMessagesComeFromTheLoadedTable()
        {
            string l_sMsg = "";
            // A code that is in the loaded table returns its text. Code 1002 isn't in it and
            // returns the default message.
            Common.EhastaksharErrorMessage.GetErrorMessage(12, 1001, ref l_sMsg);
            Assert.Equal("Client code is required", l_sMsg);
            Common.EhastaksharErrorMessage.GetErrorMessage(12, 1002, ref l_sMsg);
            Assert.Equal("No Error Message Defined For Given Code.", l_sMsg);
        }
    }
}
