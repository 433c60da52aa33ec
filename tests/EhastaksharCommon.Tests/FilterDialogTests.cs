/*
 * Drives the report filter dialog frmFilter the way a calling program does. The static constructor
 * inserts master rows once for the whole class, and LogIn sets the shared session constants the
 * dialog reads. Each test builds the form from a flag string, changes boxes and grids by name
 * through UserAtScreen, and presses Apply or Cancel. It then reads the result properties, or the
 * message box texts that UserAtScreen collects in Messages. The tests share these database rows:
 * one deletes DepositoryMaster and puts it back, and another rewrites the FTB priority.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EhastaksharCommon.CustomControls;
using EhastaksharCommon.UI.Forms;
using Xunit;

namespace EhastaksharCommon.Tests
{
    /// <summary>The report filter dialog (J17) as a calling program opens it, on rows the tests insert.</summary>
    public class FilterDialogTests
    {
        /// <summary>
        /// Runs once per test run for this class. Later checks rest on these rows: user 77 has
        /// branches 71 and 72, exchange 71 has groups 710 and 711, 72 has 720 and 73 has none, and
        /// settlement 2041001 has a FromDate while 2041002 has none.
        /// </summary>
        static FilterDialogTests()
        {
            TestDb.Insert("FAYearMaster", "FAYear", "2042-2043");
            TestDb.Insert("BranchMaster", "BranchNo", 71, "BranchCode", "FB1", "BranchName", "Filter One");
            TestDb.Insert("BranchMaster", "BranchNo", 72, "BranchCode", "FB2", "BranchName", "Filter Two");
            TestDb.Insert("UserBranch", "UserNo", 77, "BranchNo", 71);
            TestDb.Insert("UserBranch", "UserNo", 77, "BranchNo", 72);
            TestDb.Insert("ExchangeMaster", "ExchangeNo", 71, "ExchangeCode", "FNSE");
            TestDb.Insert("ExchangeMaster", "ExchangeNo", 72, "ExchangeCode", "FBSE");
            TestDb.Insert("ExchangeMaster", "ExchangeNo", 73, "ExchangeCode", "FMCX");
            TestDb.Insert("SecurityGroupMaster", "SecGrp", 710, "ExchangeNo", 71, "SecurityGroup", "N", "SecurityDesc", "Normal");
            TestDb.Insert("SecurityGroupMaster", "SecGrp", 711, "ExchangeNo", 71, "SecurityGroup", "T", "SecurityDesc", "Trade");
            TestDb.Insert("SecurityGroupMaster", "SecGrp", 720, "ExchangeNo", 72, "SecurityGroup", "A", "SecurityDesc", "Group A");
            TestDb.Insert("DepositoryMaster", "Id", 71, "Code", "FN", "Name", "FNSDL");
            TestDb.Insert("DepositoryMaster", "Id", 72, "Code", "FC", "Name", "FCDSL");
            TestDb.Insert("SettlementMast", "SettlementNo", 2041001, "SecGrp", 710, "FromDate", new DateTime(2041, 4, 1));
            TestDb.Insert("SettlementMast", "SettlementNo", 2041002, "SecGrp", 710);
            // FTA has priority 1 and FTB priority 2; the priority tests change these.
            TestDb.Insert("AutoPayinPriority", "TransactionType", "FTA", "Description", "Early pay-in", "Priority", 1, "PriorityOn", "Y", "TempPriority", 1, "TempPriorityOn", "Y");
            TestDb.Insert("AutoPayinPriority", "TransactionType", "FTB", "Description", "Late pay-in", "Priority", 2, "PriorityOn", "Y", "TempPriority", 2, "TempPriorityOn", "Y");
            TestDb.Insert("ClientMaster", "ClientCode", "FC001", "ClientName", "FILTER CLIENT");
            TestDb.Insert("ScripMaster", "ScripDesc", "FSCRIP", "ScripName", "FILTER SCRIP");
            TestDb.Insert("CustodianMaster", "CustodianCode", "FK01", "CustodianName", "FILTER CUSTODIAN");
            TestDb.Insert("FamilyMaster", "FamilyCode", "FF001", "FamilyName", "FILTER FAMILY");
        }

        /// <summary>The calling program's session: user 77 on exchange 71, group 710, settlement 2041001.</summary>
        private static void LogIn()
        {
            // The session defaults decide what the form shows first: exchange 71 gives groups N
            // and T, and settlement 2041001 gives both the To settlement and the starting From
            // date.
            EhastaksharConstant l_objConst = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar);
            l_objConst.UserNo = 77;
            l_objConst.FAYear = "2042-2043";
            l_objConst.BranchCode = "FB2";
            l_objConst.ExchangeNo = 71;
            l_objConst.SecGrpNo = 710;
            l_objConst.SettlementNo = 2041001;
        }

        private static T Find<T>(Form p_vfrmForm, string p_vsName) where T : Control
        {
            return UserAtScreen.Find<T>(p_vfrmForm, p_vsName);
        }

        /// <summary>The user types into a box and moves on to the next one.</summary>
        private static void Type(Form p_vfrmForm, string p_vsBox, string p_vsText, string p_vsNext)
        {
            // The text is set directly and focus is then moved on, so the box's leave handling
            // runs: for example FC becomes FC001.
            Find<Control>(p_vfrmForm, p_vsBox).Text = p_vsText;
            UserAtScreen.MoveFocus(Find<Control>(p_vfrmForm, p_vsBox), Find<Control>(p_vfrmForm, p_vsNext));
        }

        private static void Apply(Form p_vfrmForm)
        {
            Find<FTButton>(p_vfrmForm, "btnApply").PerformClick();
        }

        private static string[] Column(FTDataGrid p_vgrdGrid, string p_vsName)
        {
            // Walks the data rows after the fixed header rows; Convert.ToString turns a null cell
            // into "".
            return Enumerable.Range(p_vgrdGrid.Rows.Fixed, p_vgrdGrid.Rows.Count - p_vgrdGrid.Rows.Fixed)
                .Select(r => Convert.ToString(p_vgrdGrid[r, p_vsName])).ToArray();
        }

        private static string[] VisibleColumns(FTDataGrid p_vgrdGrid)
        {
            // Names of the visible non-fixed columns, in column order.
            return Enumerable.Range(p_vgrdGrid.Cols.Fixed, p_vgrdGrid.Cols.Count - p_vgrdGrid.Cols.Fixed)
                .Where(c => p_vgrdGrid.Cols[c].Visible).Select(c => p_vgrdGrid.Cols[c].Name).ToArray();
        }

        [Fact]
        public void J17_TheFlagShapesTheFormAndApplyReturnsTheChoices()
        {
            LogIn();
            using (UserAtScreen l_objUser = new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("1222101110100000200000") { Custom2Text = "Family" })
            {
                l_frmFilter.Show();
                Assert.False(Find<FTPanel>(l_frmFilter, "pnlDate").Visible);
                Assert.False(Find<FTPanel>(l_frmFilter, "pnlCustom1").Visible);
                Assert.True(Find<FTPanel>(l_frmFilter, "pnlCustom2").Visible);
                Assert.Equal("ALL", Find<FTComboBox>(l_frmFilter, "cboDepository").Text);

                FTDataGrid l_grdBranch = Find<FTDataGrid>(l_frmFilter, "dgBranch");
                // The select-all box follows the grid both ways: deselecting row 1 unticks it, and
                // ticking it selects both branches again.
                FTCheckBox l_chkAll = Find<FTCheckBox>(l_frmFilter, "chkBranchSelAll");
                Assert.True(l_chkAll.Checked);
                l_grdBranch.Rows[1].Selected = false;
                Assert.False(l_chkAll.Checked);
                l_chkAll.Checked = true;
                Assert.Equal(2, l_grdBranch.Rows.Selected.Count);

                FTDataGrid l_grdSecGrp = Find<FTDataGrid>(l_frmFilter, "dgSecGrp");
                // The group grid follows the exchange: exchange 71 gives N and T; after row 2
                // (FBSE) is selected only A is listed, in one visible combined column.
                Assert.Equal(new[] { "N - Normal", "T - Trade" }, Column(l_grdSecGrp, "Security Group"));
                Assert.Equal(new[] { "Security Group" }, VisibleColumns(l_grdSecGrp));
                Find<FTDataGrid>(l_frmFilter, "dgExchange").Rows[2].Selected = true;
                Assert.Equal(new[] { "A - Group A" }, Column(l_grdSecGrp, "Security Group"));
                Assert.Equal(new[] { "Security Group" }, VisibleColumns(l_grdSecGrp));

                Find<FTCheckBox>(l_frmFilter, "chkClientCode").Checked = true;
                Find<FTCheckBox>(l_frmFilter, "chkScripDesc").Checked = true;
                Find<FTCheckBox>(l_frmFilter, "chkCustodionDesc").Checked = true;
                Type(l_frmFilter, "txtClientFrom", "FC", "txtClientTo");
                Type(l_frmFilter, "txtScripFrom", "FS", "txtScripTo");
                Type(l_frmFilter, "txtCustodionFrom", "FK", "txtCustodionTo");
                Type(l_frmFilter, "txtCustom2From", "FF", "txtCustom2To");
                // The prefix lookup fills the To box as well as the From box.
                Assert.Equal("FC001", Find<FTTextBox>(l_frmFilter, "txtClientTo").Text);
                Apply(l_frmFilter);

                // No message box was shown during Apply.
                Assert.Empty(l_objUser.Messages);
                Assert.False(l_frmFilter.IsCancelled);
                Assert.Equal("2042-2043", l_frmFilter.FAYear);
                Assert.True(l_frmFilter.HasAllBranchesSelected);
                // All branches come back, in number order, even though the session branch is FB2.
                Assert.Equal(new[] { 71, 72 }, l_frmFilter.Branch.Rows.Cast<DataRow>().Select(r => (int)r["BranchNo"]));
                Assert.Equal("FBSE", l_frmFilter.Exchange.Rows.Cast<DataRow>().Single()["ExchangeCode"]);
                Assert.Equal(720, l_frmFilter.SecGrp.Rows.Cast<DataRow>().Single()["SecGrp"]);
                // SettlementTo was never typed, so it holds the session settlement.
                Assert.Equal(2041001, l_frmFilter.SettlementTo);
                Assert.Equal(new[] { "FC001", "FC001", "FSCRIP", "FK01", "FF001" },
                    new[] { l_frmFilter.ClientFrom, l_frmFilter.ClientTo, l_frmFilter.ScripFrom, l_frmFilter.CustodianFrom, l_frmFilter.Custom2FromText });
                Assert.Equal("ALL", l_frmFilter.Depository.Rows[0]["Name"]);
                // The client code is also kept in m_objFilterValue.
                Assert.Equal("FC001", l_frmFilter.m_objFilterValue.m_sFVPropClientFrom);
                // FilterFormData holds the applied choices as bytes, which the second-dialog test
                // feeds back.
                Assert.NotNull(l_frmFilter.FilterFormData);
            }
        }

        [Fact]
        public void ApplyStaysOnTheFormThatTheFlagShrinks()
        {
            LogIn();
            using (new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("1111011010"))
            {
                l_frmFilter.Show();
                FTButton l_btnApply = Find<FTButton>(l_frmFilter, "btnApply");
                // Converts the button's bounds into the form's client coordinates, so they can be
                // tested against ClientRectangle once the flag has hidden panels.
                Rectangle l_rctApply = l_frmFilter.RectangleToClient(l_btnApply.RectangleToScreen(l_btnApply.ClientRectangle));
                Assert.True(l_frmFilter.ClientRectangle.Contains(l_rctApply), l_rctApply + " outside " + l_frmFilter.ClientRectangle);
            }
        }

        [Fact]
        public void ASecondDialogRestoresTheAppliedChoicesAndCancelKeepsThem()
        {
            // exchange, client and Custom5; no depository panel, so the saved choices hold no depository row
            const string l_sFlag = "0020000010000000010000";
            // The same array is given to both forms, so index 1 restores as Client.
            string[] l_arrKinds = { "Pool", "Client" };
            byte[] l_arrData;
            LogIn();
            using (new UserAtScreen())
            using (frmFilter l_frmFirst = new frmFilter(l_sFlag) { Custom5Values = l_arrKinds })
            {
                l_frmFirst.Show();
                Find<FTDataGrid>(l_frmFirst, "dgExchange").Rows[2].Selected = true;
                Find<FTCheckBox>(l_frmFirst, "chkClientCode").Checked = true;
                Type(l_frmFirst, "txtClientFrom", "FC", "txtClientTo");
                Find<FTComboBox>(l_frmFirst, "cboCustom5").SelectedIndex = 1;
                Apply(l_frmFirst);
                // Read after Apply, while the form is still undisposed.
                l_arrData = l_frmFirst.FilterFormData;
            }
            using (new UserAtScreen())
            using (frmFilter l_frmSecond = new frmFilter(l_sFlag) { Custom5Values = l_arrKinds, FilterFormData = l_arrData })
            {
                l_frmSecond.Show();
                Assert.Equal("FC001", Find<FTTextBox>(l_frmSecond, "txtClientTo").Text);
                Assert.Equal("Client", Find<FTComboBox>(l_frmSecond, "cboCustom5").Text);
                FTDataGrid l_grdExchange = Find<FTDataGrid>(l_frmSecond, "dgExchange");
                // The restored exchange replaces the session's exchange 71 in row 1.
                Assert.Equal(new[] { false, true }, new[] { l_grdExchange.Rows[1].Selected, l_grdExchange.Rows[2].Selected });
                Assert.Equal(C1.Win.C1FlexGrid.SelectionModeEnum.ListBox, l_grdExchange.SelectionMode);

                Find<FTButton>(l_frmSecond, "btnCancel").PerformClick();
                Assert.True(l_frmSecond.IsCancelled);
                // Cancel leaves FilterFormData as the same array instance it was given.
                Assert.Same(l_arrData, l_frmSecond.FilterFormData);
            }
        }

        [Fact]
        public void SettlementNumbersAreCheckedAgainstSettlementMast()
        {
            LogIn();
            using (UserAtScreen l_objUser = new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("0000100000000000000000"))
            {
                l_frmFilter.Show();
                // 2041009 is not in SettlementMast, so the box is cleared.
                Type(l_frmFilter, "nupdnSettlementFrom", "2041009", "nupdnSettlementTo");
                Assert.Equal("", Find<FTNumericUpdown>(l_frmFilter, "nupdnSettlementFrom").Text);
                Apply(l_frmFilter);
                Assert.True(l_frmFilter.Visible);
                // leaving To for the Apply button checks the range again
                Assert.Equal(new[] { "Invalid from settlement no.", "From settlement no. can not be blank.", "Please specify from settlement no" }, l_objUser.Messages);

                Type(l_frmFilter, "nupdnSettlementFrom", "2041002", "nupdnSettlementTo");
                Apply(l_frmFilter);
                // With a valid From only, both From and To come back as 2041002, as long values.
                Assert.Equal(new[] { 2041002L, 2041002L }, new[] { l_frmFilter.SettlementFrom, l_frmFilter.SettlementTo });
            }
        }

        [Fact]
        public void SettlementWithoutAFromDateLeavesTheDateEmpty()
        {
            LogIn();
            using (UserAtScreen l_objUser = new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("0000110000000000000000"))
            {
                l_frmFilter.Show();
                // The From date starts at the FromDate of the session settlement 2041001.
                Assert.Equal("01/04/2041", Find<FTDateEdit>(l_frmFilter, "dtDateFrom").Text);
                Type(l_frmFilter, "nupdnSettlementFrom", "2041002", "nupdnSettlementTo");
                Assert.Empty(l_objUser.Messages);
                // 2041002 has no FromDate, so the date is emptied to the zero mask without any
                // message.
                Assert.Equal("00/00/0000", Find<FTDateEdit>(l_frmFilter, "dtDateFrom").Text);
            }
        }

        [Fact]
        public void ApplyWithNothingToChooseReturnsNoRow()
        {
            LogIn();
            string l_sMsg = "";
            int l_iRows = 0;
            // hidden group grid, and an exchange that has no security groups
            using (new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("0020000000000000000000"))
            {
                l_frmFilter.Show();
                // Row 3 is FMCX, exchange 73, which was given no security groups.
                Find<FTDataGrid>(l_frmFilter, "dgExchange").Rows[3].Selected = true;
                Apply(l_frmFilter);
                Assert.False(l_frmFilter.IsCancelled);
                Assert.Equal("FMCX", l_frmFilter.Exchange.Rows.Cast<DataRow>().Single()["ExchangeCode"]);
                // Apply still succeeds, with an empty group table rather than a refusal.
                Assert.Empty(l_frmFilter.SecGrp.Rows);
            }
            // depository panel with no depository on file
            Assert.Equal(0L, CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteNonQuery("Delete From DepositoryMaster", ref l_iRows, ref l_sMsg));
            try
            {
                using (new UserAtScreen())
                using (frmFilter l_frmFilter = new frmFilter("0000000000000000100000"))
                {
                    l_frmFilter.Show();
                    Apply(l_frmFilter);
                    Assert.False(l_frmFilter.IsCancelled);
                    // With nothing on file there is no row at all, not even the ALL row that J17
                    // sees.
                    Assert.Empty(l_frmFilter.Depository.Rows);
                }
            }
            finally
            {
                TestDb.Insert("DepositoryMaster", "Id", 71, "Code", "FN", "Name", "FNSDL");
                TestDb.Insert("DepositoryMaster", "Id", 72, "Code", "FC", "Name", "FCDSL");
            }
        }

        [Fact]
        public void F3InTheCustodianFromBoxPicksTheRecord()
        {
            LogIn();
            // a search window that is still open is closed, as the user would close an empty one
            using (new UserAtScreen(f => f.Close()))
            using (frmFilter l_frmFilter = new frmFilter("0000000100000000000000"))
            {
                l_frmFilter.Show();
                Find<FTCheckBox>(l_frmFilter, "chkCustodionDesc").Checked = true;
                FTTextBox l_txtFrom = Find<FTTextBox>(l_frmFilter, "txtCustodionFrom");
                l_txtFrom.Text = "FK";
                UserInput.Key(l_txtFrom, Keys.F3);
                // F3 searches on the typed prefix; the one match, FK01, is put into both From and
                // To.
                Assert.Equal(new[] { "FK01", "FK01" }, new[] { l_txtFrom.Text, Find<FTTextBox>(l_frmFilter, "txtCustodionTo").Text });
            }
        }

        [Fact]
        public void DealerBoxesLookUpClients()
        {
            LogIn();
            using (UserAtScreen l_objUser = new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("0000000300000000000000"))
            {
                l_frmFilter.Show();
                // This flag turns the custodian panel into a dealer panel.
                Assert.Equal("Dealer", Find<FTLabel>(l_frmFilter, "lblCustodian").Text);
                Type(l_frmFilter, "txtCustodionFrom", "FILTER C", "txtCustodionTo");
                Assert.Empty(l_objUser.Messages);
                // FILTER C is also a prefix of the custodian name, but the lookup runs on clients
                // and returns FILTER CLIENT's code, FC001.
                Assert.Equal("FC001", Find<FTTextBox>(l_frmFilter, "txtCustodionFrom").Text);
            }
        }

        [Fact]
        public void PriorityPanelRefusesTwinPrioritiesThenSavesTheDefault()
        {
            LogIn();
            using (UserAtScreen l_objUser = new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("00000000000000000000001"))
            {
                l_frmFilter.Show();
                FTTextBox l_txtLate = Find<FTTextBox>(l_frmFilter, "txtFTB");
                // The box starts from FTA's stored priority, 1.
                Assert.Equal("1", Find<FTTextBox>(l_frmFilter, "txtFTA").Text);
                l_txtLate.Text = "1";
                Find<FTCheckBox>(l_frmFilter, "chkDefault").Checked = true;
                Apply(l_frmFilter);
                // Both boxes then hold 1, so Apply is refused with this message and the form stays
                // open.
                Assert.Equal(new[] { "Priority Should be Different" }, l_objUser.Messages);
                Assert.True(l_frmFilter.Visible);

                // applied again with the box as the refusal left it
                Apply(l_frmFilter);
                Assert.False(l_frmFilter.Visible);
                // The second Apply goes through, and FTB, as the refusal left it, comes back with
                // TempPriority 0; the rows come in FTA, FTB order.
                Assert.Equal(new[] { 1L, 0L }, l_frmFilter.TranType.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["TempPriority"])));
                object l_objPriority = null;
                string l_sMsg = "";
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteScalarQuery(
                    "Select Priority From AutoPayinPriority Where TransactionType = 'FTB'", ref l_objPriority, ref l_sMsg);
                // With chkDefault ticked, the saved Priority in AutoPayinPriority is written too:
                // FTB is now 0.
                Assert.Equal(0L, Convert.ToInt64(l_objPriority));
            }
        }

        [Fact]
        public void AnEmptiedPriorityBoxSavesNoPriority()
        {
            LogIn();
            using (UserAtScreen l_objUser = new UserAtScreen())
            using (frmFilter l_frmFilter = new frmFilter("00000000000000000000001"))
            {
                l_frmFilter.Show();
                Find<FTTextBox>(l_frmFilter, "txtFTB").Text = "";
                Apply(l_frmFilter);
                Assert.Empty(l_objUser.Messages);
                Assert.False(l_frmFilter.Visible);
                // An emptied box is accepted without a message and saved as TempPriority 0; the
                // returned table names the type column TranType.
                Assert.Equal(0L, Convert.ToInt64(l_frmFilter.TranType.Select("TranType = 'FTB'").Single()["TempPriority"]));
            }
        }
    }
}
