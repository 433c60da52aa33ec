/*
 * Puts the library's styled controls on a master screen and drives them as a user would.
 * OrdersMasterForm places one of each control, and every test shows it and sends keys and clicks
 * through UserInput. The tests then check the caption, the layout, the values and the events that
 * result. J19 also reads menu and rights rows inserted through TestDb, with the user number held
 * in the shared EhastaksharConstant session.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EhastaksharCommon.CustomControls;
using EhastaksharCommon.UI.Forms;
using EhastaksharCommon.UserControls;
using Xunit;

namespace EhastaksharCommon.Tests
{
    /// <summary>A calling program's master screen holding the library's controls.</summary>
    public class OrdersMasterForm : frmEhastaksharBase
    {
        /// <summary>
        /// Public fields, so the tests can reach each control directly.
        /// </summary>
        public FTMasterMenuStrip MenuBar = new FTMasterMenuStrip();
        public FTUcButtons Buttons = new FTUcButtons { Dock = DockStyle.Bottom };
        /// <summary>
        /// EnableAutoDeleteCol lets the grid add the hidden deleted-row column once it is bound, as
        /// J21 checks.
        /// </summary>
        public FTDataGrid Grid = new FTDataGrid { Location = new Point(40, 0), Size = new Size(400, 200), EnableAutoDeleteCol = true };
        public FTDateEdit Date = new FTDateEdit { Location = new Point(40, 210), Format = Formats.Short };
        /// <summary>
        /// MaxValue 100 is the ceiling J23 steps up to and refuses to pass.
        /// </summary>
        public MatchUpDown UpDown = new MatchUpDown { Location = new Point(200, 210), MaxValue = 100 };
        public FTTextBox Text1 = new FTTextBox { Location = new Point(40, 240) };
        public FTTextBox Text2 = new FTTextBox { Location = new Point(200, 240) };

        public OrdersMasterForm()
        {
            Text = "Orders";
            ClientSize = new Size(460, 320);
            Controls.AddRange(new Control[] { Grid, Date, UpDown, Text1, Text2, Buttons, MenuBar });
        }
    }

    /// <summary>Master screens and the styled controls (J19-J24).</summary>
    public class ControlsTests
    {
        [Fact]
        public void J19_MenuStripShortcutsSetTheCaptionAndRightsHideItems()
        {
            // Menu 201 sits under menu 200; the rights row for user 9 on menu 201 is what
            // GetAceessRights reads below.
            TestDb.Insert("MenuMaster", "MenuID", 201, "ParentMenuID", 200, "MenuName", "Orders");
            TestDb.Insert("UserMenuRights", "UserNo", 9, "MenuID", 201, "AccessRight", "101000");
            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo = 9;
            string l_sErr = "";
            // MenuId ties the form to menu row 201, so SetFormAccessRights later applies that
            // menu's rights.
            using (OrdersMasterForm l_frm = new OrdersMasterForm { MenuId = 201 })
            {
                l_frm.Show();
                FTMasterMenuStrip l_objMenu = l_frm.MenuBar;
                // The test expects exactly 13 items on the menu strip.
                Assert.Equal(13, l_objMenu.Items.Count);
                Assert.Equal(Keys.Control | Keys.F, l_objMenu.Filter.ShortcutKeys);
                Assert.Equal(Keys.F1, l_objMenu.Help.ShortcutKeys);
                Assert.NotNull(l_objMenu.Save.Image);

                // The shortcut is sent to a text box, not to the menu, yet the caption still
                // changes, so the form handles the keys whichever control has focus.
                UserInput.Key(l_frm.Text1, Keys.Control | Keys.A);
                Assert.Equal("Orders (Add)", l_frm.Text);
                UserInput.Key(l_frm.Grid, Keys.Control | Keys.M);
                Assert.Equal("Orders (Modify)", l_frm.Text);
                l_objMenu.View.PerformClick();
                Assert.Equal("Orders (View)", l_frm.Text);

                // The user may view and modify only: New and Delete go, and their keys do nothing.
                Assert.Equal(0L, CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).GetAceessRights(new EhastaksharTreeNode("Orders") { ParentMenuId = 200, MenuId = 201 }, ref l_sErr));
                // The menu is passed by ref; its items' Visible flags are what the rights change.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).SetFormAccessRights(ref l_objMenu, l_frm.MenuId);
                Assert.True(l_objMenu.View.Visible && l_objMenu.Filter.Visible && l_objMenu.Modify.Visible);
                Assert.False(l_objMenu.New.Visible || l_objMenu.Delete.Visible);
                // New and Delete are hidden, so their keys leave the caption at View.
                UserInput.Key(l_frm.Text1, Keys.Control | Keys.A);
                UserInput.Key(l_frm.Text1, Keys.Control | Keys.D);
                Assert.Equal("Orders (View)", l_frm.Text);
            }
        }

        [Fact]
        public void J20_ButtonBarRaisesItsEventsAndPacksVisibleButtons()
        {
            using (OrdersMasterForm l_frm = new OrdersMasterForm())
            {
                l_frm.Show();
                FTUcButtons l_objBar = l_frm.Buttons;
                // The starting Left of the four buttons, taken before any OfVisible call; the
                // later layout checks compare against these places.
                int[] l_arrPlaces = { l_objBar.btnRefresh.Left, l_objBar.btnReset.Left, l_objBar.btnApply.Left, l_objBar.btnClose.Left };
                string l_sClicks = "";
                l_objBar.eClickRefresh += () => l_sClicks += "Refresh ";
                l_objBar.eClickApply += () => l_sClicks += "Apply ";
                l_objBar.eClickClose += () => l_sClicks += "Close ";
                l_objBar.btnRefresh.PerformClick();
                // Disabling Apply keeps PerformClick from raising eClickApply, so only Refresh and
                // Close are logged.
                l_objBar.OfEnable("btnApply", false);
                l_objBar.btnApply.PerformClick();
                l_objBar.btnClose.PerformClick();
                Assert.Equal("Refresh Close ", l_sClicks);

                // One button shown takes Close's place at the right end; "lApplyCancel" puts Apply
                // and Close in the two left places.
                l_objBar.OfVisible("btnInsert", true);
                Assert.True(l_objBar.btnInsert.Visible && !l_objBar.btnClose.Visible && !l_objBar.btnRefresh.Visible);
                Assert.Equal(l_objBar.btnClose.Location, l_objBar.btnInsert.Location);
                l_objBar.OfVisible("lApplyCancel", true);
                // lApplyCancel also enables Apply again after the OfEnable call above disabled it.
                Assert.True(l_objBar.btnApply.Visible && l_objBar.btnApply.Enabled && l_objBar.btnClose.Visible && !l_objBar.btnInsert.Visible);
                Assert.Equal(new[] { l_objBar.btnRefresh.Location, l_objBar.btnReset.Location }, new[] { l_objBar.btnApply.Location, l_objBar.btnClose.Location });

                // A later call lays out from the places the bar came up with, whatever the calls
                // before it moved: Apply and Close at the right, Refresh and Reset at the left.
                l_objBar.OfVisible("ApplyCancel", true);
                Assert.Equal(new[] { l_arrPlaces[2], l_arrPlaces[3] }, new[] { l_objBar.btnApply.Left, l_objBar.btnClose.Left });
                // Showing Apply on its own between two ApplyCancel calls must not shift where the
                // second call puts Apply and Close.
                l_objBar.OfVisible("btnApply", true);
                l_objBar.OfVisible("ApplyCancel", true);
                Assert.Equal(new[] { l_arrPlaces[2], l_arrPlaces[3] }, new[] { l_objBar.btnApply.Left, l_objBar.btnClose.Left });
                l_objBar.OfVisible("btnRefresh", true);
                l_objBar.OfVisible("RefreshReset", true);
                Assert.Equal(new[] { l_arrPlaces[0], l_arrPlaces[1] }, new[] { l_objBar.btnRefresh.Left, l_objBar.btnReset.Left });
            }
        }

        [Fact]
        public void J21_GridMarksDeletedRowsAndExportsOnCtrlShiftE()
        {
            // The clients are unsorted (Cyan, Amber, Blue), so sorting by Client changes which
            // grid row holds each order.
            DataTable l_dtOrders = new DataTable("Orders");
            l_dtOrders.Columns.Add("Id", typeof(int));
            l_dtOrders.Columns.Add("Client", typeof(string));
            l_dtOrders.Rows.Add(1, "Cyan");
            l_dtOrders.Rows.Add(2, "Amber");
            l_dtOrders.Rows.Add(3, "Blue");
            using (OrdersMasterForm l_frm = new OrdersMasterForm())
            {
                l_frm.Show();
                FTDataGrid l_objGrid = l_frm.Grid;
                // Unbound, the grid has no deleted rows column: marking says so instead of failing.
                UserInput.ClickCell(l_objGrid, 1, 1);
                // Returns false and leaves no deleted table, rather than throwing.
                Assert.False(l_objGrid.MarkUnmarkSelectedRowsAsDeleted(true));
                Assert.Null(l_objGrid.GetDeletedRowsTable());
                l_objGrid.DataSource = l_dtOrders;
                // Binding adds the deleted-row column, kept hidden.
                Assert.False(l_objGrid.Cols[l_objGrid.DeletedRowColumnName].Visible);

                // Grid row 0 is the header, so data rows start at 1: marking rows 1 and 3 marks
                // orders 1 and 3, and the next click unmarks order 1.
                UserInput.ClickCell(l_objGrid, 1, 1);
                Assert.True(l_objGrid.MarkUnmarkSelectedRowsAsDeleted(true));
                UserInput.ClickCell(l_objGrid, 3, 1);
                Assert.True(l_objGrid.MarkUnmarkSelectedRowsAsDeleted(true));
                UserInput.ClickCell(l_objGrid, 1, 1);
                Assert.True(l_objGrid.MarkUnmarkSelectedRowsAsDeleted(false));
                // Marking clears the selection, so a further mark with nothing selected returns
                // false.
                Assert.Empty(l_objGrid.Rows.Selected);
                Assert.False(l_objGrid.MarkUnmarkSelectedRowsAsDeleted(true));
                DataTable l_dtDeleted = l_objGrid.GetDeletedRowsTable();
                Assert.Equal(3, ((DataRow)Assert.Single(l_dtDeleted.Rows))["Id"]);

                // Sorting by Client (Amber, Blue, Cyan) keeps the struck-out style on order 3.
                UserInput.ClickCell(l_objGrid, 0, 2);
                Assert.Equal("Blue", l_objGrid[2, "Client"]);
                Assert.Equal(l_objGrid.DeletedRowStyleName, l_objGrid.Rows[2].Style.Name);
                Assert.NotEqual(l_objGrid.DeletedRowStyleName, l_objGrid.Rows[3].Style == null ? "" : l_objGrid.Rows[3].Style.Name);

                string l_sExcel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GridData.xls");
                // The file is deleted first, so its existence afterwards proves the keystroke
                // wrote it; the keys go to the grid's first child control.
                File.Delete(l_sExcel);
                UserInput.Key(l_objGrid.Controls[0], Keys.Control | Keys.Shift | Keys.E);
                Assert.True(File.Exists(l_sExcel));
            }
        }

        [Fact]
        public void J22_DateEditTakesDigitsAndRefusesDatesOutOfBounds()
        {
            using (OrdersMasterForm l_frm = new OrdersMasterForm())
            {
                l_frm.Show();
                FTDateEdit l_txtDate = l_frm.Date;
                l_txtDate.Text = "";
                // An empty text shows the mask with zeros.
                Assert.Equal("00/00/0000", l_txtDate.Text);
                l_txtDate.Focus();
                l_txtDate.Select(0, 0);
                // The x is refused and the slashes stay where the mask puts them, giving
                // 15/03/2024.
                UserInput.Type(l_txtDate, "15x03/2024");
                Assert.Equal("15/03/2024", l_txtDate.Text);
                Assert.True(l_txtDate.IsValidDate());

                l_txtDate.MaxDate = new DateTime(2023, 12, 31);
                Assert.False(l_txtDate.IsValidDate());
                // Moving focus away runs the bound check; AnswerMessageBox returns the text of the
                // box it answers, which names the default MinDate.
                Assert.Equal("Date should be within MinDate(01/01/1900) and MaxDate(31/12/2023) bounds!",
                    UserInput.AnswerMessageBox(() => l_frm.Text1.Focus()));
                Assert.False(l_txtDate.WasDateValid);
                // After the refusal the text is reset to MinDate.
                Assert.Equal("01/01/1900", l_txtDate.Text);

                // A later minimum moves an earlier date up to it (dd/MM/yyyy, whatever the culture).
                l_txtDate.Text = "05/01/2024";
                l_txtDate.Mindate = new DateTime(2024, 3, 2);
                Assert.Equal("02/03/2024", l_txtDate.Text);
            }
        }

        [Fact]
        public void J22_DateEditKeepsDayMonthYearWithSlashesUnderAnyCulture()
        {
            // Saved and put back in finally, so later tests on this thread do not run under de-DE.
            System.Globalization.CultureInfo l_objCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // German dates read 15.03.2024; the box still shows and reads 15/03/2024.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                using (OrdersMasterForm l_frm = new OrdersMasterForm())
                {
                    l_frm.Show();
                    FTDateEdit l_txtDate = l_frm.Date;
                    l_txtDate.Text = "15/03/2024";
                    Assert.True(l_txtDate.IsValidDate());
                    l_txtDate.Mindate = new DateTime(2024, 4, 2);
                    Assert.Equal("02/04/2024", l_txtDate.Text);
                    Assert.True(l_txtDate.IsValidDate());
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = l_objCulture;
            }
        }

        [Fact]
        public void J23_UpDownStepsWithinItsLimits()
        {
            using (OrdersMasterForm l_frm = new OrdersMasterForm())
            {
                l_frm.Show();
                MatchUpDown l_objUpDown = l_frm.UpDown;
                // The inner text box is found by its name, txtValue.
                TextBox l_txtValue = (TextBox)l_objUpDown.Controls["txtValue"];
                string l_sRaised = "";
                l_objUpDown.ValueChanged += (s, e) => l_sRaised += l_objUpDown.Value + " ";
                l_objUpDown.Value = 99;
                UserInput.Key(l_txtValue, Keys.Up);
                UserInput.Key(l_txtValue, Keys.Up);
                Label l_lblDown = (Label)l_objUpDown.Controls["lblDown"];
                UserInput.Click(l_lblDown, 5, 5);
                // Trace: setting 99 raises 99, the first Up raises 100, the second Up at MaxValue
                // 100 raises nothing, and the down label brings it to 99.
                Assert.Equal("99 100 99 ", l_sRaised);
                l_objUpDown.Value = 150;
                // 150 is above MaxValue, so it is refused and the value stays at 99 rather than
                // being clamped to 100.
                Assert.Equal(99m, l_objUpDown.Value);

                // Typed text: a dot only when allowed; the value is reported on leaving.
                l_txtValue.Focus();
                l_objUpDown.Clear();
                UserInput.Type(l_txtValue, "2.5");
                // Without AllowDotChar the dot is dropped, so "2.5" reads as 25.
                Assert.Equal(25m, l_objUpDown.Value);
                l_objUpDown.AllowDotChar = true;
                l_objUpDown.Clear();
                UserInput.Type(l_txtValue, "2.5");
                Assert.Equal(2.5m, l_objUpDown.Value);
                l_frm.Text1.Focus();
                // EndsWith, because the values raised earlier come before it in the log.
                Assert.EndsWith(" 2.5 ", l_sRaised);
            }
        }

        [Fact]
        public void J24_TextBoxRulesEmailCheckAndStyledControls()
        {
            using (OrdersMasterForm l_frm = new OrdersMasterForm())
            {
                l_frm.Show();
                FTTextBox l_txtCode = l_frm.Text1;
                l_txtCode.AllowSpace = false;
                l_txtCode.AllowSpecialChars = false;
                l_txtCode.AllowedCustomCharacters.Add('-');
                l_txtCode.Focus();
                UserInput.Type(l_txtCode, "ab 1.-@\u00e9");
                // Trace of "ab 1.-@é": the space, the dot, @ and é are refused and '-' is let in
                // as a custom character, leaving ab1-.
                Assert.Equal("ab1-", l_txtCode.Text);
                l_txtCode.AllowAlpha = false;
                l_txtCode.AllowDot = true;
                l_txtCode.AllowNonASCII = true;
                UserInput.Type(l_txtCode, "c2.\u00e9");
                // With alpha off, and dot and non-ASCII on, c is refused and 2, the dot and é are
                // appended after the existing text.
                Assert.Equal("ab1-2.\u00e9", l_txtCode.Text);

                FTTextBox l_txtMail = l_frm.Text2;
                l_txtMail.IsEmailID = true;
                l_txtMail.Focus();
                l_txtMail.Text = "ops@example.in";
                // The email check runs when focus leaves the box; ops@example, with no dot after
                // @, fails.
                l_txtCode.Focus();
                Assert.True(l_txtMail.IsEmailIdValid);
                l_txtMail.Focus();
                l_txtMail.Text = "ops@example";
                l_txtCode.Focus();
                Assert.False(l_txtMail.IsEmailIdValid);

                // The other styled controls come up on the screen and keep their house fonts (Mono's
                // NumericUpDown raises no FontChanged, so FTNumericUpdown is left out).
                Container l_objComponents = new Container();
                Control[] l_arrStyled = { new FTButton(), new FTLabel(), new FTGroupBox(), new FTComboBox(), new FTPanel(), new FTCheckBox(),
                    new FTNumericUpdown(), new FTPictureBox(), new FTProgressBar(l_objComponents), new FTDateTimePicker(), new FTBindingNavigator(l_objComponents) };
                l_frm.Controls.AddRange(l_arrStyled);
                // Lets the new controls come up and take their house styles before their fonts are
                // read.
                Application.DoEvents();
                // Indexes 1, 2, 3 and 5 are the label, group box, combo box and check box; for
                // each, a set to Arial 14 is undone.
                foreach (Control l_ctl in new Control[] { l_arrStyled[1], l_arrStyled[2], l_arrStyled[3], l_arrStyled[5], l_txtCode })
                {
                    Font l_fntHouse = l_ctl.Font;
                    l_ctl.Font = new Font("Arial", 14f);
                    Assert.Equal(l_fntHouse, l_ctl.Font);
                }
                // The combo box shows the house fore colour, RGB 93, 93, 93.
                Assert.Equal(Color.FromArgb(93, 93, 93), l_arrStyled[3].ForeColor);
                l_objComponents.Dispose();
            }
        }
    }
}
