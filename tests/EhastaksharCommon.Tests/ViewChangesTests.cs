/*
 * Drives the change-conflict dialog frmViewChanges as a caller would, using small in-memory Orders
 * tables. Each test fills the three tables the dialog compares, shows the form, clicks grid cells
 * and buttons, and collects every AfterUserAction event in a list. The assertions check the grid
 * the dialog builds (a stored, an original and an edited row per record) and the Select ticks it
 * keeps per record group. They also check the message boxes it raises and the XML that Override
 * hands back. One test swaps the thread culture around the Override click and restores it in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using EhastaksharCommon.UI.Forms;
using Xunit;

namespace EhastaksharCommon.Tests
{
    /// <summary>The change-conflict dialog frmViewChanges (J18) as a calling program uses it.</summary>
    public class ViewChangesTests
    {
        /// <summary>Orders: Id marked Unique, Qty Updatable; the stored table adds IsDeleted last.</summary>
        private static DataTable Orders(bool p_vbolStored, bool p_vbolDueOn = false)
        {
            DataTable l_dt = new DataTable("Orders");
            // Only columns marked Unique or Updatable reach the Override XML, each as an Old and a
            // New attribute; Name carries no mark and never appears.
            l_dt.Columns.Add("Id", typeof(int)).ExtendedProperties["Unique"] = "Y";
            l_dt.Columns.Add("Qty", typeof(int)).ExtendedProperties["Updatable"] = "Y";
            l_dt.Columns.Add("Name", typeof(string));
            if (p_vbolDueOn)
            {
                l_dt.Columns.Add("DueOn", typeof(DateTime)).ExtendedProperties["Updatable"] = "Y";
            }
            if (p_vbolStored)
            {
                // IsDeleted goes last because rows are added by position, so the stored rows pass
                // the deleted flag as their final value.
                l_dt.Columns.Add("IsDeleted", typeof(bool));
            }
            return l_dt;
        }

        /// <summary>Order 1 stored as 6 (read as 5, edited to 8); order 2 deleted by another user.</summary>
        private static frmViewChanges NewDialog(List<ViewChangesEventArgs> p_rlstRaised)
        {
            // Traced: order 1 was read with Qty 5 and edited to 8 while the database now holds 6;
            // order 2 was read as 3, edited to 4, and is flagged deleted in the store.
            DataTable l_dtStored = Orders(true), l_dtOriginal = Orders(false), l_dtEdited = Orders(false);
            l_dtStored.Rows.Add(1, 6, "Tea", false);
            l_dtOriginal.Rows.Add(1, 5, "Tea");
            l_dtEdited.Rows.Add(1, 8, "Tea");
            l_dtStored.Rows.Add(2, 3, "Rice", true);
            l_dtOriginal.Rows.Add(2, 3, "Rice");
            l_dtEdited.Rows.Add(2, 4, "Rice");
            frmViewChanges l_frm = new frmViewChanges
            {
                CurrentDbData = l_dtStored,
                OriginalData = l_dtOriginal,
                CurrentModifiedData = l_dtEdited,
                DatabaseOperation = DBOperation.Update
            };
            // Events are added to the caller's list so that a test can count and inspect them
            // after the form closes.
            l_frm.AfterUserAction += (s, e) => p_rlstRaised.Add(e);
            l_frm.Show();
            // DoEvents lets the form finish loading and fill its grid before the caller reads it.
            Application.DoEvents();
            return l_frm;
        }

        /// <summary>
        /// Builds one character per data row, after the fixed header rows: 1 for a ticked Select
        /// cell, 0 otherwise. With six rows, "111000" means order 1's group is ticked and order 2's
        /// is not.
        /// </summary>
        private static string Ticks(C1FlexGrid p_vobjGrid)
        {
            string l_sTicks = "";
            for (int r = p_vobjGrid.Rows.Fixed; r < p_vobjGrid.Rows.Count; r++)
            {
                l_sTicks += (bool)p_vobjGrid[r, "Select"] ? "1" : "0";
            }
            return l_sTicks;
        }

        [Fact]
        public void J18_OverrideReturnsTheTickedGroupsAsXml()
        {
            List<ViewChangesEventArgs> l_lstRaised = new List<ViewChangesEventArgs>();
            using (frmViewChanges l_frm = NewDialog(l_lstRaised))
            {
                // Controls.Find with true searches nested children, so the grid and buttons are
                // found by name wherever they sit on the form.
                C1FlexGrid l_objGrid = (C1FlexGrid)l_frm.Controls.Find("dgvChanges", true)[0];
                Button l_btnOverride = (Button)l_frm.Controls.Find("btnOverride", true)[0];

                // Stored, original and edited rows per record, coloured; the deleted group unticked.
                Assert.Equal(new object[] { 6, 5, 8, 3, 3, 4 }, new object[] { l_objGrid[1, "Qty"], l_objGrid[2, "Qty"], l_objGrid[3, "Qty"], l_objGrid[4, "Qty"], l_objGrid[5, "Qty"], l_objGrid[6, "Qty"] });
                // Grid row 2 is order 1's original row; row 6 is the deleted order's edited row,
                // shown pink.
                Assert.Equal(Color.FromArgb(240, 224, 192), l_objGrid.Rows[2].Style.BackColor);
                Assert.Equal(Color.LightPink, l_objGrid.Rows[6].Style.BackColor);
                Assert.Equal("Select", l_objGrid.Cols[1].Name);
                Assert.Equal("111000", Ticks(l_objGrid));

                // Unticking the original row unticks its group; a tick on a deleted group is refused.
                UserInput.ClickCell(l_objGrid, 2, 1);
                // A single click on the original row unticks all three rows of order 1, because
                // ticks are kept per group.
                Assert.Equal("000000", Ticks(l_objGrid));
                // Grid row 5 belongs to deleted order 2, so the tick is refused with a message and
                // every tick stays 0.
                Assert.Equal("Deleted rows cannot be overriden", UserInput.AnswerMessageBox(() => UserInput.ClickCell(l_objGrid, 5, 1)));
                Assert.Equal("000000", Ticks(l_objGrid));

                // Override with nothing ticked says so and keeps the dialog open.
                Assert.Equal("No rows selected to override.", UserInput.AnswerMessageBox(l_btnOverride.PerformClick));
                Assert.Empty(l_lstRaised);
                Assert.True(l_frm.Visible);

                // Clicking order 1's edited row, grid row 3, ticks the whole group again.
                UserInput.ClickCell(l_objGrid, 3, 1);
                Assert.Equal("111000", Ticks(l_objGrid));
                l_btnOverride.PerformClick();
                // A successful Override hides the form and raises exactly one event, not marked as
                // canceled.
                Assert.False(l_frm.Visible);
                Assert.False(Assert.Single(l_lstRaised).Canceled);
                // Traced: only order 1 is written. Old comes from the stored row (Qty 6) and New
                // from the edited row (Qty 8); the original Qty 5 does not appear.
                Assert.Equal("<Master><ROW IdOld=\"1\" IdNew=\"1\" QtyOld=\"6\" QtyNew=\"8\" /></Master>", l_lstRaised[0].XMLData);
            }
        }

        [Fact]
        public void J18_OverrideWritesAfternoonDatesThatReadBackTheSame()
        {
            // The DueOn variant adds an updatable date column after Name, so the stored row's
            // deleted flag moves to the fifth value.
            DataTable l_dtStored = Orders(true, true), l_dtOriginal = Orders(false, true), l_dtEdited = Orders(false, true);
            l_dtStored.Rows.Add(1, 6, "Tea", new DateTime(2024, 3, 5, 14, 30, 0), false);
            l_dtOriginal.Rows.Add(1, 5, "Tea", new DateTime(2024, 3, 5, 9, 0, 0));
            l_dtEdited.Rows.Add(1, 8, "Tea", new DateTime(2024, 3, 5, 17, 45, 10));
            List<ViewChangesEventArgs> l_lstRaised = new List<ViewChangesEventArgs>();
            // The runner's culture is saved first and restored in finally even if Override throws,
            // so later tests keep it.
            CultureInfo l_ciSaved = Thread.CurrentThread.CurrentCulture;
            using (frmViewChanges l_frm = new frmViewChanges { CurrentDbData = l_dtStored, OriginalData = l_dtOriginal, CurrentModifiedData = l_dtEdited, DatabaseOperation = DBOperation.Update })
            {
                l_frm.AfterUserAction += (s, e) => l_lstRaised.Add(e);
                l_frm.Show();
                // The culture is switched only after Show and just around the Override click, so
                // it can affect only how the XML is written.
                Thread.CurrentThread.CurrentCulture = ServicesTests.NoDesignators();
                try
                {
                    ((Button)l_frm.Controls.Find("btnOverride", true)[0]).PerformClick();
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = l_ciSaved;
                }
            }
            // Dates are written as yyyyMMdd HH:mm:ss.fff, so 14:30 stays 14:30 under the swapped
            // culture. DueOnOld is the stored 14:30:00 and DueOnNew the edited 17:45:10; the
            // original 09:00 is not written.
            Assert.Equal("<Master><ROW IdOld=\"1\" IdNew=\"1\" QtyOld=\"6\" QtyNew=\"8\" DueOnOld=\"20240305 14:30:00.000\" DueOnNew=\"20240305 17:45:10.000\" /></Master>",
                         Assert.Single(l_lstRaised).XMLData);
        }

        [Fact]
        public void J18_CancelOrClosingRaisesOneCancellation()
        {
            List<ViewChangesEventArgs> l_lstRaised = new List<ViewChangesEventArgs>();
            using (frmViewChanges l_frm = NewDialog(l_lstRaised))
            {
                ((Button)l_frm.Controls.Find("btnCancel", true)[0]).PerformClick();
            }
            using (frmViewChanges l_frm = NewDialog(l_lstRaised))
            {
                l_frm.Close();
            }
            // Two dialogs, one closed by Cancel and one by Close, give exactly two events in
            // total, so neither path raises its cancellation twice.
            Assert.Equal(2, l_lstRaised.Count);
            Assert.All(l_lstRaised, e => Assert.True(e.Canceled && e.XMLData == ""));
        }
    }
}
