/*
 * Forwards each of six button clicks to its own parameterless event and lets the host control
 * which buttons are enabled, shown and where they sit. OfEnable changes one button's Enabled flag
 * by name. OfVisible first hides every button through SetbtnVisibleFalse, then shows either one
 * named button or a preset group, and finally calls setbtnPostion to lay them out. setbtnPostion
 * treats the buttons' current X values as six slots and, for each combination of visible buttons
 * it lists, moves them into the rightmost slots in their original order. The slots are the
 * buttons' positions before the first OfVisible or setbtnPostion moves any (the designer X values
 * of 3, 66, 129, 192, 254 and 316, as scaled), kept in m_arrSlots, and OfVisible puts every button
 * back in its slot before it shows and packs, so a second call lays out as the first did.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EhastaksharCommon.UserControls
{
    public partial class FTUcButtons : UserControl
    {
        #region Private Member Variables

        /// <summary>
        /// Each click event has its own delegate with no parameters, so subscribers learn which
        /// button was pressed only from which event fired, not from a sender or arguments.
        /// </summary>
        public delegate void ClickRefresh();
        public event ClickRefresh eClickRefresh;

        public delegate void ClickReset();
        public event ClickReset eClickReset;

        public delegate void ClickInsert();
        public event ClickInsert eClickInsert;

        public delegate void ClickDelete();
        public event ClickDelete eClickDelete;

        public delegate void ClickApply();
        public event ClickApply eClickApply;

        public delegate void ClickClose();
        public event ClickClose eClickClose;

        /// <summary>
        /// The six slots as the designer lays them out: Refresh, Reset, Insert, Delete, Apply, Close.
        /// Read at the first layout call, when the form has scaled the buttons and none has moved.
        /// </summary>
        private Point[] m_arrSlots;

        private Point[] Slots
        {
            get
            {
                if (m_arrSlots == null)
                {
                    m_arrSlots = new Point[] { btnRefresh.Location, btnReset.Location, btnInsert.Location, btnDelete.Location, btnApply.Location, btnClose.Location };
                }
                return m_arrSlots;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the panel and the six buttons at their designer positions and wires each
        /// button's Click to the matching handler below. InitializeComponent must run before any
        /// Of* method or setbtnPostion, because they all read and write those button fields.
        /// </summary>
        public FTUcButtons()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // With no subscriber the event field is null, so the check turns a Refresh click into
            // a no-op instead of a NullReferenceException.
            if (eClickRefresh != null)
            {
                eClickRefresh();
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Same null guard as Refresh: a Reset click with no subscriber does nothing.
            if (eClickReset != null)
            {
                eClickReset();
            }
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            // Same null guard: an Insert click with no subscriber does nothing.
            if (eClickInsert != null)
            {
                eClickInsert();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Same null guard: a Delete click with no subscriber does nothing.
            if (eClickDelete != null)
            {
                eClickDelete();
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Same null guard: an Apply click with no subscriber does nothing.
            if (eClickApply != null)
            {
                eClickApply();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Same null guard: a Close click with no subscriber does nothing.
            if (eClickClose != null)
            {
                eClickClose();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets only Enabled on the button whose control name matches as_button exactly, case
        /// included. Visibility and position are left alone, and a name that matches no case is
        /// ignored without error.
        /// </summary>
        public void OfEnable(String as_button, Boolean as_onoff)
        {
            switch (as_button)
            {
                case "btnRefresh":
                    btnRefresh.Enabled = as_onoff;
                    break;
                case "btnApply":
                    btnApply.Enabled = as_onoff;
                    break;
                case "btnClose":
                    btnClose.Enabled = as_onoff;
                    break;
                case "btnDelete":
                    btnDelete.Enabled = as_onoff;
                    break;
                case "btnInsert":
                    btnInsert.Enabled = as_onoff;
                    break;
                case "btnReset":
                    btnReset.Enabled = as_onoff;
                    break;
            }
        }

        /// <summary>
        /// Every call starts from all buttons hidden, so calling it once per button does not add
        /// up: OfVisible("btnApply", true) followed by OfVisible("btnClose", true) leaves only
        /// Close shown. An unknown name or as_onoff false leaves all six hidden, and setbtnPostion
        /// then finds no matching branch and moves nothing.
        /// </summary>
        public void OfVisible(String as_button, Boolean as_onoff)
        {
            SetbtnVisibleFalse();
            // Every button goes back to its slot, whatever an earlier call moved.
            btnRefresh.Location = Slots[0];
            btnReset.Location = Slots[1];
            btnInsert.Location = Slots[2];
            btnDelete.Location = Slots[3];
            btnApply.Location = Slots[4];
            btnClose.Location = Slots[5];
            // For a single button name, Enabled and Visible both follow as_onoff. The preset names
            // further down fall through this switch untouched and ignore as_onoff.
            switch (as_button)
            {
                case "btnRefresh":
                    btnRefresh.Enabled = as_onoff;
                    btnRefresh.Visible = as_onoff;
                    break;
                case "btnApply":
                    btnApply.Enabled = as_onoff;
                    btnApply.Visible = as_onoff;
                    break;
                case "btnClose":
                    btnClose.Enabled = as_onoff;
                    btnClose.Visible = as_onoff;
                    break;
                case "btnDelete":
                    btnDelete.Enabled = as_onoff;
                    btnDelete.Visible = as_onoff;
                    break;
                case "btnInsert":
                    btnInsert.Enabled = as_onoff;
                    btnInsert.Visible = as_onoff;
                    break;
                case "btnReset":
                    btnReset.Enabled = as_onoff;
                    btnReset.Visible = as_onoff;
                    break;
            }

            // Shows Apply and Close and hides the rest without moving anything here. setbtnPostion
            // has no branch for Close and Apply alone, so they stay at their designer X of 254 and
            // 316 on the right.
            if (as_button == "ApplyCancel")
            {
                btnApply.Enabled = true;
                btnApply.Visible = true;
                btnClose.Enabled = true;
                btnClose.Visible = true;

                btnReset.Enabled = false;
                btnReset.Visible = false;
                btnRefresh.Enabled = false;
                btnRefresh.Visible = false;
                btnDelete.Enabled = false;
                btnDelete.Visible = false;
                btnInsert.Enabled = false;
                btnInsert.Visible = false;
            }

            // Same visibility as ApplyCancel, but Apply and Close are then moved to the two
            // leftmost slots. With no matching packing branch afterwards, they stay left-aligned
            // at X 3 and 66.
            if (as_button == "lApplyCancel")
            {
                btnApply.Enabled = true;
                btnApply.Visible = true;
                btnClose.Enabled = true;
                btnClose.Visible = true;

                btnReset.Enabled = false;
                btnReset.Visible = false;
                btnRefresh.Enabled = false;
                btnRefresh.Visible = false;
                btnDelete.Enabled = false;
                btnDelete.Visible = false;
                btnInsert.Enabled = false;
                btnInsert.Visible = false;

                // Copies the whole Point, Y included. This works because all six buttons share Y 7
                // in the designer.
                btnApply.Location = btnRefresh.Location;
                btnClose.Location = btnReset.Location;
            }

            // Shows Refresh and Reset only. setbtnPostion ends this case in the branch that keeps
            // both at their current X, so from the designer layout they stay at 3 and 66 on the
            // left.
            if (as_button == "RefreshReset")
            {
                btnRefresh.Enabled = true;
                btnRefresh.Visible = true;
                btnReset.Enabled = true;
                btnReset.Visible = true;

                btnApply.Enabled = false;
                btnApply.Visible = false;
                btnClose.Enabled = false;
                btnClose.Visible = false;
                btnInsert.Enabled = false;
                btnInsert.Visible = false;
                btnDelete.Enabled = false;
                btnDelete.Visible = false;
            }

            // Shows Insert and Delete only. No branch in setbtnPostion tests this combination, so
            // they keep their designer X of 129 and 192.
            if (as_button == "InsertDelete")
            {
                btnInsert.Enabled = true;
                btnInsert.Visible = true;
                btnDelete.Enabled = true;
                btnDelete.Visible = true;

                btnApply.Enabled = false;
                btnApply.Visible = false;
                btnClose.Enabled = false;
                btnClose.Visible = false;
                btnRefresh.Enabled = false;
                btnRefresh.Visible = false;
                btnReset.Enabled = false;
                btnReset.Visible = false;
            }

            // Runs last because every branch keys off the final Visible values set above; calling
            // it earlier would pack by the all-hidden state.
            setbtnPostion();
        }

        /// <summary>
        /// The method is public, and the button fields are public in the designer, so a caller may
        /// set Visible directly on several buttons and then call this to pack them. Branches are
        /// tested top to bottom and the first match returns, so when two branches test the same
        /// combination only the earlier one takes effect. A combination that no branch lists leaves
        /// every button where it is, for example Close alone or all six shown.
        /// </summary>
        public void setbtnPostion()
        {
            // The X values are held as Int64 and cast back to int for each new Point. They are
            // the fixed slots, not the current positions, so a button an earlier packing moved
            // does not shift them.
            Int64 refreshloc, resetloc, insertloc, deleteloc, applyloc, closeloc;

            refreshloc = Slots[0].X;
            insertloc = Slots[2].X;
            applyloc = Slots[4].X;
            closeloc = Slots[5].X;
            resetloc = Slots[1].X;
            deleteloc = Slots[3].X;

            // Only Refresh shown, which is how OfVisible("btnRefresh", true) ends. Refresh takes
            // the Close slot, moving it from X 3 to 316.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnRefresh.Location = new System.Drawing.Point((int)closeloc, btnRefresh.Location.Y);
                return;
            }

            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                // Refresh and Reset only: both are reassigned the X they already have, so they
                // stay put, at 3 and 66 when starting from the designer layout.
                btnReset.Location = new System.Drawing.Point((int)resetloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)refreshloc, btnRefresh.Location.Y);
                return;
            }
            // Refresh, Reset and Insert move to the three rightmost slots in order: Insert to 316,
            // Reset to 254 and Refresh to 192.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                btnReset.Location = new System.Drawing.Point((int)applyloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)closeloc, btnInsert.Location.Y);
                return;
            }
            // The four left buttons shift two slots right: Delete to 316, Insert to 254, Reset to
            // 192 and Refresh to 129.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                btnDelete.Location = new System.Drawing.Point((int)closeloc, btnDelete.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)deleteloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                return;
            }
            // Only Close is hidden, so the other five each shift one slot right: Apply to 316,
            // Delete to 254, Insert to 192, Reset to 129 and Refresh to 66.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)insertloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)resetloc, btnRefresh.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                return;
            }
            // Close is not tested, so this branch applies whether or not Close is shown. Beside
            // Close, Insert goes to the Apply slot (254) and Reset to the Delete slot (192); with
            // Close hidden, Insert takes the Close slot (316) and Reset the Apply slot (254).
            if (btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == false)
            {
                btnInsert.Location = new System.Drawing.Point((int)(btnClose.Visible ? applyloc : closeloc), btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)(btnClose.Visible ? deleteloc : applyloc), btnReset.Location.Y);
                return;
            }
            // Close stays at 316 and Refresh jumps to the slot next to it, 254.
            if (btnClose.Visible == true && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnRefresh.Location = new System.Drawing.Point((int)applyloc, btnRefresh.Location.Y);
                return;
            }
            // Close stays; Reset moves to 254 and Refresh to 192.
            if (btnClose.Visible == true && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnReset.Location = new System.Drawing.Point((int)applyloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            // Close stays; Insert moves to 254, Reset to 192 and Refresh to 129.
            if (btnClose.Visible == true && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)deleteloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                return;
            }
            // Only Apply is hidden, so the four buttons left of it shift one slot right: Delete to
            // 254, Insert to 192, Reset to 129 and Refresh to 66.
            if (btnClose.Visible == true && btnApply.Visible == false && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)insertloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)resetloc, btnRefresh.Location.Y);
                return;
            }
            // Close and Apply keep 316 and 254; Refresh fills the Delete slot at 192.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            // Reset moves to 192 and Refresh to 129, next to Apply.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnReset.Location = new System.Drawing.Point((int)deleteloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                return;
            }
            // Only Delete is hidden: Insert moves to 192, Reset to 129 and Refresh to 66.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)insertloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)resetloc, btnRefresh.Location.Y);
                return;
            }
            // Close, Apply and Delete stay; Refresh fills the Insert slot at 129.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                return;
            }
            // Insert is the gap: Reset moves to 129 and Refresh to 66.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                btnReset.Location = new System.Drawing.Point((int)insertloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)resetloc, btnRefresh.Location.Y);
                return;
            }
            // Only Reset is hidden, so just Refresh shifts, from 3 to 66.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnRefresh.Location = new System.Drawing.Point((int)resetloc, btnRefresh.Location.Y);
                return;
            }
            // With Close hidden, Apply takes the Close slot (316) and Refresh follows at 254.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {

                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)applyloc, btnRefresh.Location.Y);
                return;
            }
            // Apply to 316, Reset to 254, Refresh to 192.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)applyloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            // Apply to 316, Insert to 254, Reset to 192, Refresh to 129.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)deleteloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                return;
            }
            // Delete takes the Close slot (316) and Refresh goes to 254.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {

                btnDelete.Location = new System.Drawing.Point((int)closeloc, btnDelete.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)applyloc, btnRefresh.Location.Y);
                return;
            }
            // Delete to 316, Reset to 254, Refresh to 192.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnDelete.Location = new System.Drawing.Point((int)closeloc, btnDelete.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)applyloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnDelete.Location = new System.Drawing.Point((int)closeloc, btnDelete.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)deleteloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                return;
            }
            // Insert to 316 and Refresh to 254.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == true)
            {

                btnInsert.Location = new System.Drawing.Point((int)closeloc, btnInsert.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)applyloc, btnRefresh.Location.Y);
                return;
            }
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == true)
            {
                btnInsert.Location = new System.Drawing.Point((int)closeloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)applyloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == true)
            {

                btnReset.Location = new System.Drawing.Point((int)closeloc, btnReset.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)applyloc, btnRefresh.Location.Y);
                return;
            }
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                return;
            }
            // Apply to 316, Insert to 254, Refresh to 192.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == true)
            {

                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            // Apply to 316, Delete to 254, Refresh to 192.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == true)
            {

                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)deleteloc, btnRefresh.Location.Y);
                return;
            }
            // Apply to 316, Delete to 254, Insert to 192, Refresh to 129.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == true)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                btnRefresh.Location = new System.Drawing.Point((int)insertloc, btnRefresh.Location.Y);
                return;
            }
            // Apply and Delete only: Apply to 316, Delete to 254.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                return;
            }
            // Apply and Insert only: Apply to 316, Insert to 254.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                return;
            }
            // Apply to 316, Delete to 254, Insert to 192.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                return;
            }
            // Apply to 316, Delete to 254, Insert to 192, Reset to 129.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)insertloc, btnReset.Location.Y);
                return;
            }
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                return;
            }
            // Close and Apply keep their slots; Insert moves to 192 beside Apply.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                return;
            }
            // Insert moves to 192 and Reset to 129. Reset's Y is taken from btnInsert, which
            // matches only while both share Y 7.
            if (btnClose.Visible == true && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == false)
            {
                btnInsert.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)insertloc, btnInsert.Location.Y);
                return;
            }
            // Apply to 316, Insert to 254, Reset to 192.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == true && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnInsert.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
                return;
            }
            // Apply to 316 and Reset to 254.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)applyloc, btnInsert.Location.Y);
                return;
            }
            // Only Apply shown, as after OfVisible("btnApply", true): it moves from 254 to 316.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                return;
            }
            // Only Delete shown: it moves from 192 to the Close slot at 316.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnDelete.Location = new System.Drawing.Point((int)closeloc, btnDelete.Location.Y);
                return;
            }
            // Only Insert shown: it moves from 129 to 316.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == true && btnReset.Visible == false && btnRefresh.Visible == false)
            {
                btnInsert.Location = new System.Drawing.Point((int)closeloc, btnInsert.Location.Y);
                return;
            }
            // Only Reset shown: it moves from 66 to 316.
            if (btnClose.Visible == false && btnApply.Visible == false && btnDelete.Visible == false && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == false)
            {
                btnReset.Location = new System.Drawing.Point((int)closeloc, btnInsert.Location.Y);
                return;
            }
            // Apply to 316, Delete to 254, Reset to 192. This is the last test, so it needs no
            // return.
            if (btnClose.Visible == false && btnApply.Visible == true && btnDelete.Visible == true && btnInsert.Visible == false && btnReset.Visible == true && btnRefresh.Visible == false)
            {

                btnApply.Location = new System.Drawing.Point((int)closeloc, btnApply.Location.Y);
                btnDelete.Location = new System.Drawing.Point((int)applyloc, btnDelete.Location.Y);
                btnReset.Location = new System.Drawing.Point((int)deleteloc, btnInsert.Location.Y);
            }
        }

        /// <summary>
        /// Changes only Visible. Enabled and Location are kept, so a button later shown by setting
        /// Visible directly reappears wherever the last packing left it.
        /// </summary>
        public void SetbtnVisibleFalse()
        {
            btnApply.Visible = false;
            btnClose.Visible = false;
            btnDelete.Visible = false;
            btnInsert.Visible = false;
            btnRefresh.Visible = false;
            btnReset.Visible = false;
        }
             

        #endregion

        #region Form Events
        /// <summary>
        /// Wired to Load in the designer but does nothing. The layout comes only from the designer
        /// values and from later calls to the public methods.
        /// </summary>
        private void FTUcButtons_Load(object sender, EventArgs e)
        {

        }
        #endregion

    }
}
