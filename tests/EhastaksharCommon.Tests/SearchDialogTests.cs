/*
 * Drives the search dialog through its controls, as a user at the screen would, on family and
 * client rows inserted once by the static constructor. Each test hooks AfterUserAction before
 * showing the form and checks the single event raised: its ReturnCode, its Data table of the
 * chosen rows or its ErrorMsg. The tests cover the ALL, FIXED and DYNAMIC input types, multi and
 * single selection, cancel, return on first match and a caller who leaves out required settings.
 * UserAtScreen is disposed around each form, and a callback given to its constructor acts on a
 * dialog that is shown modally.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EhastaksharCommon.CustomControls;
using EhastaksharCommon.UI.Forms;
using Xunit;

namespace EhastaksharCommon.Tests
{
    /// <summary>The search dialog (J16) as a calling program opens it, on rows the tests insert.</summary>
    public class SearchDialogTests
    {
        /// <summary>
        /// Only codes starting with SA get names beginning with "ASH", so a "begins with ash"
        /// search matches SA01 and SA02. SR002's name is exactly "ZED" and the other two SR names
        /// only begin with it.
        /// </summary>
        static SearchDialogTests()
        {
            foreach (string l_sCode in new[] { "SA01", "SA02", "SB01", "SC01" })
            {
                TestDb.Insert("FamilyMaster", "FamilyCode", l_sCode, "FamilyName", l_sCode.StartsWith("SA") ? "ASH " + l_sCode : "FAM " + l_sCode);
            }
            TestDb.Insert("ClientMaster", "ClientCode", "SQ001", "ClientName", "ONLY ONE", "PANNo", "AAAPQ0001A");
            TestDb.Insert("ClientMaster", "ClientCode", "SR001", "ClientName", "ZED ALPHA");
            TestDb.Insert("ClientMaster", "ClientCode", "SR002", "ClientName", "ZED");
            TestDb.Insert("ClientMaster", "ClientCode", "SR003", "ClientName", "ZED BETA");
        }

        /// <summary>
        /// The handler is attached before Show or ShowDialog, because a FIXED search can close and
        /// raise its event while the form is still being shown.
        /// </summary>
        private static List<EhastaksharSearchEventArgs> Listen(frmEhastaksharSearch p_vfrmSearch)
        {
            List<EhastaksharSearchEventArgs> l_lstEvents = new List<EhastaksharSearchEventArgs>();
            p_vfrmSearch.AfterUserAction += (s, e) => l_lstEvents.Add(e);
            return l_lstEvents;
        }

        /// <summary>
        /// Fills in one condition row and clicks btnAddCol, so each call adds one more criterion.
        /// The "to" box is cleared when no value is given, so a range left over from an earlier
        /// call can't carry into a single-value condition.
        /// </summary>
        private static void AddCondition(Form p_vfrmSearch, string p_vsBy, string p_vsCondition, string p_vsFrom, string p_vsTo = "")
        {
            UserAtScreen.Find<FTComboBox>(p_vfrmSearch, "cboSearchBy").SelectedValue = p_vsBy;
            UserAtScreen.Find<FTComboBox>(p_vfrmSearch, "cboCondition").SelectedValue = p_vsCondition;
            UserAtScreen.Find<FTTextBox>(p_vfrmSearch, "txtKeywordFrom").Text = p_vsFrom;
            UserAtScreen.Find<FTTextBox>(p_vfrmSearch, "txtKeywordTo").Text = p_vsTo;
            UserAtScreen.Find<FTButton>(p_vfrmSearch, "btnAddCol").PerformClick();
        }

        [Fact]
        public void J16_AllModeSearchesOnSeveralCriteriaAndReturnsTheTickedRows()
        {
            using (UserAtScreen l_objUser = new UserAtScreen())
            using (frmEhastaksharSearch l_frmSearch = new frmEhastaksharSearch { InputType = InputTypes.ALL, SearchSelectionMode = SearchSelectionModes.MULTI_SELECTION })
            {
                List<EhastaksharSearchEventArgs> l_lstEvents = Listen(l_frmSearch);
                l_frmSearch.Show();
                FTDataGrid l_grdData = UserAtScreen.Find<FTDataGrid>(l_frmSearch, "dgData");
                // The user picks a search type other than client or group (SCRP, FMLY, ... reach the search too).
                UserAtScreen.Find<FTComboBox>(l_frmSearch, "cboSearchType").SelectedValue = "FMLY";
                AddCondition(l_frmSearch, "FamilyName", "BW", "ash");
                FTComboBox l_cboWhere = UserAtScreen.Find<FTComboBox>(l_frmSearch, "cboWhereCond");
                l_cboWhere.SelectedItem = "AND";
                // A BT range from SA02 to SB99 matches SA02 and SB01. ANDed with "begins with ash"
                // (SA01, SA02), only SA02 is left.
                AddCondition(l_frmSearch, "FamilyCode", "BT", "SA02", "SB99");
                UserAtScreen.Find<FTButton>(l_frmSearch, "btnSearch").PerformClick();
                Assert.Equal(new[] { "SA02" }, Column(l_grdData, "FamilyCode"));
                // The conditions stay in place, and a new search with OR joins both sets: SA01,
                // SA02 and SB01. SC01 meets neither condition.
                l_cboWhere.SelectedItem = "OR";
                UserAtScreen.Find<FTButton>(l_frmSearch, "btnSearch").PerformClick();
                Assert.Equal(new[] { "SA01", "SA02", "SB01" }, Column(l_grdData, "FamilyCode"));
                // In multi selection the grid's first column is the tick column.
                Assert.Equal("Select", l_grdData.Cols[0].Name);
                Assert.Empty(l_objUser.Messages);

                // Grid row 1 is the first data row, so rows 1 and 3 are SA01 and SB01.
                UserAtScreen.PressSpace(l_grdData, 1);
                UserAtScreen.PressSpace(l_grdData, 3);
                UserAtScreen.Find<FTButton>(l_frmSearch, "btnSelect").PerformClick();
                // Selecting hides the form and raises exactly one event, whose Data holds only the
                // ticked rows.
                Assert.False(l_frmSearch.Visible);
                EhastaksharSearchEventArgs l_objEvent = l_lstEvents.Single();
                Assert.Equal(0, l_objEvent.ReturnCode);
                Assert.Equal(new[] { "SA01", "SB01" }, l_objEvent.Data.Rows.Cast<DataRow>().Select(r => (string)r["FamilyCode"]));
            }
        }

        /// <summary>
        /// Reads one column from each data row of the grid, skipping its fixed header rows.
        /// </summary>
        private static string[] Column(FTDataGrid p_vgrdData, string p_vsName)
        {
            return Enumerable.Range(p_vgrdData.Rows.Fixed, p_vgrdData.Rows.Count - p_vgrdData.Rows.Fixed)
                .Select(r => (string)p_vgrdData[r, p_vsName]).ToArray();
        }

        /// <summary>
        /// Only SQ001 begins with "SQ", so a FIXED search with GetData finds one row and returns it
        /// without any user action. This lets ShowDialog return with no dialog callback.
        /// </summary>
        [Fact]
        public void J16_FixedModePresetWithOneMatchReturnsAtOnce()
        {
            using (new UserAtScreen())
            using (frmEhastaksharSearch l_frmSearch = new frmEhastaksharSearch
            {
                InputType = InputTypes.FIXED, SearchType = SearchTypes.CLIENT, GetData = true,
                SearchBy = "DealerCode", Condition = Conditions.BEGINWITH, KeywordFrom = "SQ",
                SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION
            })
            {
                List<EhastaksharSearchEventArgs> l_lstEvents = Listen(l_frmSearch);
                l_frmSearch.ShowDialog();
                EhastaksharSearchEventArgs l_objEvent = l_lstEvents.Single();
                Assert.Equal(0, l_objEvent.ReturnCode);
                // Client rows come back under Dealer column names: ClientName is read as
                // DealerName.
                Assert.Equal("ONLY ONE", l_objEvent.Data.Rows.Cast<DataRow>().Single()["DealerName"]);
            }
        }

        [Fact]
        public void J16_SingleSelectionKeepsOneTickAndCancelReturnsNothing()
        {
            frmEhastaksharSearch l_frmDialog = null;
            // Three names begin with "ZED", so the dialog stays open and this callback ticks rows
            // 1 and 3 before selecting.
            using (UserAtScreen l_objUser = new UserAtScreen(p_vfrmDialog =>
            {
                l_frmDialog = (frmEhastaksharSearch)p_vfrmDialog;
                FTDataGrid l_grdData = UserAtScreen.Find<FTDataGrid>(p_vfrmDialog, "dgData");
                UserAtScreen.PressSpace(l_grdData, 1);
                UserAtScreen.PressSpace(l_grdData, 3);
                UserAtScreen.Find<FTButton>(p_vfrmDialog, "btnSelect").PerformClick();
            }))
            using (frmEhastaksharSearch l_frmSearch = new frmEhastaksharSearch
            {
                InputType = InputTypes.FIXED, SearchType = SearchTypes.CLIENT, GetData = true,
                SearchBy = "DealerName", Condition = Conditions.BEGINWITH, KeywordFrom = "ZED",
                SearchSelectionMode = SearchSelectionModes.SINGLE_SELECTION
            })
            {
                List<EhastaksharSearchEventArgs> l_lstEvents = Listen(l_frmSearch);
                l_frmSearch.ShowDialog();
                Assert.Same(l_frmSearch, l_frmDialog);
                // In single selection the second tick replaces the first, and only row 3 (SR003)
                // is returned.
                Assert.Equal("SR003", l_lstEvents.Single().Data.Rows.Cast<DataRow>().Single()["DealerCode"]);
            }
            using (new UserAtScreen())
            using (frmEhastaksharSearch l_frmSearch = new frmEhastaksharSearch { InputType = InputTypes.ALL })
            {
                List<EhastaksharSearchEventArgs> l_lstEvents = Listen(l_frmSearch);
                l_frmSearch.Show();
                // Cancel raises the event with ReturnCode 0 and no Data, which is how a caller
                // tells it apart from a selection.
                UserAtScreen.Find<FTButton>(l_frmSearch, "btnCancel").PerformClick();
                Assert.Null(l_lstEvents.Single().Data);
                Assert.Equal(0, l_lstEvents.Single().ReturnCode);
            }
        }

        [Fact]
        public void J16_DynamicModeShowsTheCallersQueryAndSelectsAll()
        {
            using (new UserAtScreen())
            using (frmEhastaksharSearch l_frmSearch = new frmEhastaksharSearch
            {
                InputType = InputTypes.DYNAMIC, GetData = true, DynamicHelpTitleWord = "Client",
                SQLQuery = "Select ClientCode, ClientName From ClientMaster Where ClientCode Like 'SR%'",
                SearchSelectionMode = SearchSelectionModes.MULTI_SELECTION
            })
            {
                List<EhastaksharSearchEventArgs> l_lstEvents = Listen(l_frmSearch);
                l_frmSearch.Show();
                // The title is the caller's DynamicHelpTitleWord followed by " Help".
                Assert.Equal("Client Help", l_frmSearch.Text);
                // Ticking chkSelectDeSelect ticks every row of the caller's query, so all three SR
                // clients are returned.
                UserAtScreen.Find<CheckBox>(l_frmSearch, "chkSelectDeSelect").Checked = true;
                UserAtScreen.Find<FTButton>(l_frmSearch, "btnSelect").PerformClick();
                Assert.Equal(new[] { "SR001", "SR002", "SR003" }, l_lstEvents.Single().Data.Rows.Cast<DataRow>().Select(r => (string)r["ClientCode"]));
            }
        }

        /// <summary>
        /// Of the three names that begin with "ZED", the one returned is SR002, whose name equals
        /// the keyword in SearchOnColumnName.
        /// </summary>
        [Fact]
        public void ReturnOnFirstMatchTicksTheRowThatMatchesTheKeyword()
        {
            using (new UserAtScreen())
            using (frmEhastaksharSearch l_frmSearch = new frmEhastaksharSearch
            {
                InputType = InputTypes.FIXED, SearchType = SearchTypes.CLIENT, GetData = true,
                SearchBy = "DealerName", Condition = Conditions.BEGINWITH, KeywordFrom = "ZED",
                ReturnOnFirstMatch = true, SearchOnColumnName = "DealerName"
            })
            {
                List<EhastaksharSearchEventArgs> l_lstEvents = Listen(l_frmSearch);
                l_frmSearch.Show();
                Assert.Equal("SR002", l_lstEvents.Single().Data.Rows.Cast<DataRow>().Single()["DealerCode"]);
            }
        }

        /// <summary>
        /// Each case leaves out one setting the dialog requires. The dialog reports it through the
        /// event with ReturnCode -1 and the given ErrorMsg, and closes, which lets ShowDialog
        /// return.
        /// </summary>
        [Theory]
        [InlineData(InputTypes.DYNAMIC, SearchTypes.NONE, "GetData property must be set to true for DYNAMIC InputType.")]
        [InlineData(InputTypes.FIXED, SearchTypes.NONE, "SearchType property not specified.")]
        [InlineData(InputTypes.NONE, SearchTypes.CLIENT, "Input property not specified.")]
        public void MissingCallerDataIsReportedAndClosesTheDialog(InputTypes p_venmInput, SearchTypes p_venmType, string p_vsMessage)
        {
            using (new UserAtScreen())
            using (frmEhastaksharSearch l_frmSearch = new frmEhastaksharSearch { InputType = p_venmInput, SearchType = p_venmType })
            {
                List<EhastaksharSearchEventArgs> l_lstEvents = Listen(l_frmSearch);
                l_frmSearch.ShowDialog();
                Assert.Equal(-1, l_lstEvents.Single().ReturnCode);
                Assert.Equal(p_vsMessage, l_lstEvents.Single().ErrorMsg);
            }
        }
    }
}
