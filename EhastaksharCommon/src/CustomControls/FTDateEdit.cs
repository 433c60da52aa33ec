/*
 * A text box for dd/MM/yyyy dates that keeps a fixed ten-character layout and treats "00/00/0000"
 * as the empty value. KeyDown classifies each keystroke and records its decision in m_bHandled and
 * m_bInsert. The KeyPress that follows for the same key reads those flags to swallow the
 * character, overwrite a digit or carry out Backspace, so the two handlers depend on running in
 * that order. Typing works in overwrite mode and steps over the slashes at indexes 2 and 5. When
 * focus leaves, IsValidDate checks the text against MinDate and MaxDate, an invalid value is
 * replaced by MinDate, and WasDateValid records the outcome.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EhastaksharCommon.Functions;

namespace EhastaksharCommon.CustomControls
{    
	public class FTDateEdit : TextBox
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Caret index captured by the key handlers, moved past a slash at index 2 or 5 before a
        /// character is edited.
        /// </summary>
        int m_iLocind;
        /// <summary>
        /// Set by KeyDown when it has dealt with the key itself, telling KeyPress to suppress the
        /// character; KeyPress clears it again.
        /// </summary>
        bool m_bHandled;
        /// <summary>
        /// Set by KeyDown when a digit is typed over a selection of 2 to 10 characters, so that
        /// KeyPress writes that digit itself.
        /// </summary>
        bool m_bInsert;
        Formats m_objFormat;
        private DateTime m_dtMaxDate;
        private DateTime m_dtMinDate;
        private String m_sCustomformat = "";
        private Boolean m_bolShowExceptionMsg = false;
        /// <summary>
        /// Result of the last check on Leave; starts true, so a control that has never lost focus
        /// reports valid.
        /// </summary>
        private Boolean m_bolWasDateValid = true;


        //Property to enter an Error message, that's displayed in a messagebox when the date entered is not proper!
        private String m_sErrorMessage = "";
        /// <summary>
        /// Takes precedence over the form's title on Leave; only when it is set to null or empty
        /// does the form's title, or "Date Time", appear instead.
        /// </summary>
        private String m_sErrorCaption = "Invalid Date";
        //The reason IsValidDate found, shown when no Error message was entered.
        private String m_sValidationMessage = "";

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Leave += new System.EventHandler(this.DateEdit_Leave);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textbox_KeyUp);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textbox_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textbox_KeyDown);
            this.ResumeLayout(false);
        }

        public FTDateEdit()
        {
            this.m_bolWasDateValid = true;
            InitializeComponent();
            // Default bounds run from 01/01/1900 to 31/12/9998 inclusive; ParseExact with the
            // invariant culture keeps them independent of the machine's date settings.
            this.m_dtMinDate = DateTime.ParseExact("01/01/1900", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            this.m_dtMaxDate = DateTime.ParseExact("31/12/9998", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            this.m_bolShowExceptionMsg = true;            
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public String CustomFormat
        {
            get
            {
                return m_sCustomformat;
            }
            set
            {
                m_sCustomformat = value;
            }
        }

        public Formats Format
        {
            get
            {
                return m_objFormat;
            }
            set
            {
                m_objFormat = value;
                // Only Formats.Short changes MaxLength (to 10); any other value leaves the
                // previous limit in place.
                SetMaxLength(m_objFormat);
            }
        }

        public DateTime MaxDate
        {
            get
            {
                return m_dtMaxDate;
            }
            set
            {
                m_dtMaxDate = value;
            }
        }
        public DateTime Mindate
        {
            get
            {
                return m_dtMinDate;
            }
            set
            {
                m_dtMinDate = value;

                //Setting minDate during runtime shouldn't trigger a "DateInvalid" event for the validation to take place!
                //So once we know that the Minvalue is different from the current date, we're setting it!
                DateTime CurrentDate;

                // The placeholder has day 00 and fails to parse, so an empty control is left
                // untouched. Example: text 05/03/1990 with a new minimum of 01/01/2000 becomes
                // 01/01/2000. MaxDate has no such adjustment.
                if (DateTime.TryParseExact(Text, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out CurrentDate) && CurrentDate < m_dtMinDate)
                { Text = m_dtMinDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture); }
            }
        }

        public String ErrorMessage
        {
            get
            {
                return m_sErrorMessage;
            }
            set
            {
                m_sErrorMessage = value;
            }
        }

        public String ErrorCaption
        {
            get
            {
                return m_sErrorCaption;
            }
            set
            {
                m_sErrorCaption = value;
            }
        }

        public Boolean ShowExceptionMsg
        {
            get
            {
                return m_bolShowExceptionMsg;
            }
            set
            {
                m_bolShowExceptionMsg = value;
            }
        }

        public Boolean WasDateValid
        {
            get
            {
                return m_bolWasDateValid;
            }
        }

        private void SetMaxLength(Formats p_vobjFormat)
        {
            switch (p_vobjFormat)
            {
                case Formats.Short:
                    MaxLength = 10;
                    break;
                default:
                    break;
            }
        }

        public override String Text
        {
            set
            {
                // Null, blank and "/  /" (both slashes with blank parts, after trimming) are all
                // stored as "00/00/0000", so the rest of the control tests for only one empty
                // form.
                if (value == null)
                    base.Text = "00/00/0000";

                else if (value.Trim() == "")
                    base.Text = "00/00/0000";
                else if (value.Trim() == "/  /")
                    base.Text = "00/00/0000";
                else
                    base.Text = value;

                // In Short format, longer text is cut to its first 10 characters, e.g. "01/02/2003
                // 10:00" becomes "01/02/2003".
                if (MaxLength > 0 && (Text.Length > 10 && m_objFormat == Formats.Short))
                {
                    base.Text = base.Text.Remove(10);
                }
            }

            get
            {
                return base.Text;
            }
        }

        public override int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            set
            {
                base.MaxLength = value;
            }
        }

        /// <summary>
        /// Decides what each key does before KeyPress sees its character. Backspace and navigation
        /// keys pass through untouched, and Delete is carried out entirely here. Any other key is
        /// either rejected by setting e.Handled and m_bHandled, or prepared for overwrite typing.
        /// </summary>
        private void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                m_bHandled = false;
                //** Handling BackSpace action
                if (e.KeyCode == Keys.Back)
                {
                    return;
                }
                //**Handling Delete Key
                if (e.KeyCode == Keys.Delete)
                {
                    // Deleting the whole ten-character selection clears the control to the
                    // placeholder; a partial multi-character selection is ignored.
                    if (this.SelectionLength == 10)
                    {
                        Text = "00/00/0000";
                        e.Handled = true;
                        m_bHandled = true;
                        return;
                    }
                    if (this.SelectionLength <= 10 && this.SelectionLength > 1)
                    {
                        e.Handled = true;
                        m_bHandled = true;
                        return;
                    }
                    m_iLocind = this.SelectionStart;

                    if (m_iLocind == 10)
                    {
                        e.Handled = true;
                        m_bHandled = true;
                        return;
                    }

                    // A caret on a slash blanks the digit after it instead, and the length stays
                    // 10. Example: "12/05/2020" with the caret at 2 blanks index 3, giving "12/
                    // 5/2020" with the caret at 4.
                    if (m_iLocind == 2 || m_iLocind == 5)
                    {
                        m_iLocind = m_iLocind + 1;
                    }
                    Text = Text.Remove(m_iLocind, 1);
                    Text = Text.Insert(m_iLocind, " ");

                    //To move the cursor to the next position
                    if (m_iLocind < 10)
                    {
                        this.Select(m_iLocind + 1, 0);
                    }
                    else
                    {
                        this.Select(m_iLocind, 0);
                    }
                    e.Handled = true;
                    m_bHandled = true;
                    return;
                }


                //**Handling Movement using arrow keys and Home,End keys
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
                {
                    return;
                }

                //**Checking the validity of the characters there by removing " / " and inserting Space ,False!In case of Selection
                if (this.SelectionLength <= 10 && this.SelectionLength > 1)
                {
                    // With 2 to 10 characters selected, no key reaches the TextBox; only a digit
                    // is kept, for KeyPress to write.
                    if (IsNumeric(e.KeyValue) == false)
                    {
                        e.Handled = true;
                        m_bHandled = true;
                        m_bInsert = false;

                    }
                    else
                    {
                        e.Handled = true;
                        m_bHandled = true;
                        m_bInsert = true;


                    }

                    return;
                }
                //**Checking for Shift key
                if (e.Modifiers == Keys.Shift)
                {
                    // Keys pressed with Shift alone are rejected, digit keys included.
                    e.Handled = true;
                    m_bHandled = true;
                    return;
                }
                else
                {
                    if (IsNumeric(e.KeyValue) == false)
                    {
                        e.Handled = true;
                        m_bHandled = true;
                        return;
                    }
                }

                m_iLocind = this.SelectionStart;

                //For the last character
                if (m_iLocind == 10)
                {
                    // With the caret after the last character there is nothing to overwrite, so
                    // the key is dropped and the caret moves to the start.
                    e.Handled = true;
                    m_bHandled = true;
                    this.Select(0, 0);
                    return;
                }

                //For "/" removing and repositioning the cursor.
                if (m_iLocind == 2 || m_iLocind == 5)
                {
                    m_iLocind++;
                }

                // The character at the caret is removed here, and because the key stays unhandled
                // the TextBox inserts the typed digit in its place. Example: "12/05/2020", caret
                // at 3, typing 7 gives "12/75/2020".
                Text = Text.Remove(m_iLocind, 1);
                this.Select(m_iLocind, 0);
            }
            catch (Exception)
            {
                // Any exception while editing resets the control to the placeholder instead of
                // propagating.
                Text = "00/00/0000";
            }
        }

        private void textbox_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Works on key codes, not characters: 48–57 are the main-row digit keys, 96–105 the
        /// numeric-pad digits, 8 Backspace and 46 Delete, as in the Keys enumeration.
        /// </summary>
        private Boolean IsNumeric(int Val)
        {
            if (Val >= 48 && Val <= 57)
            {
                return true;
            }

            switch (Val)
            {
                //Backspace
                case 8:
                    {
                        return true;
                    }
                //Delete	
                case 46:
                    {
                        return true;
                    }
            }


            if (Val >= 96 && Val <= 105)
                return true;
            return false;
        }

        /// <summary>
        /// Acts on the decision KeyDown left in the flags for this keystroke, and carries out
        /// Backspace, which KeyDown passes through.
        /// </summary>
        private void textbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                int i;
                //** For Proper initialization
                i = 0;

                if (m_bInsert == true && m_bHandled == true)
                {
                    //The digit replaces the first character of the selection, past a "/".
                    i = this.SelectionStart;
                    if (i == 2 || i == 5)
                    {
                        i++;
                    }
                    // Example: "12/05/2020" with "05" selected from index 3 and 7 typed gives
                    // "12/75/2020", with the caret at 4.
                    this.Text = Text.Remove(i, 1);
                    this.Text = Text.Insert(i, e.KeyChar.ToString());
                    this.Select(i + 1, 0);
                    e.Handled = true;
                    m_bHandled = false;
                    m_bInsert = false;
                }

                //**Have to reset back
                if (m_bHandled == true)
                {

                    e.Handled = true;
                    m_bHandled = false;
                }

                //**Handling Backspace key, selectionStart=SelectionStart-1
                if (e.KeyChar == 8)
                {
                    // Text made only of slashes and spaces suppresses the default Backspace but
                    // still continues to the removal below.
                    if (Text.Replace('/', ' ').Trim().Length == 0)
                    {
                        e.Handled = true;
                    }

                    if (Text.Trim().Length <= 10)
                    {
                        i = this.SelectionStart;

                        if (i == 0)
                        {
                            // At the start there is nothing before the caret to blank.
                            e.Handled = true;
                            return;
                        }
                        else if (i == 6 || i == 3)
                        {
                            // Just after a slash, Backspace skips it and blanks the digit before
                            // it. Example: "12/05/2020" with the caret at 6 blanks index 4, giving
                            // "12/0 /2020" with the caret at 4.
                            i = i - 1;

                        }
                        Text = Text.Remove(i - 1, 1);
                        // If the setter turned the shortened text into the placeholder, no space
                        // is added, so the text stays "00/00/0000".
                        if (base.Text != "00/00/0000")
                            Text = base.Text.Insert(i - 1, " ");
                        this.Select(i - 1, 0);
                        e.Handled = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Form myForm = this.FindForm();
                string activeCaption = "Date Time";
                if (myForm != null)
                {
                    activeCaption = myForm.Text;
                }

                // The message is captioned with the form's title when the control is on a form,
                // otherwise "Date Time".
                MessageBox.Show("Unhandled Exception in DateEdit " + ex.Message, activeCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }// keypress

        private void DateEdit_Leave(object sender, EventArgs e)
        {
            try
            {
                // An invalid entry is reported unless ShowExceptionMsg is false, then replaced by
                // MinDate, and focus is taken back so the user cannot move on with a bad date.
                this.m_bolWasDateValid = IsValidDate();
                if (!(this.m_bolWasDateValid))
                {
                    if ((this.m_bolShowExceptionMsg))
                    {
                        Form myForm = this.FindForm();
                        string activeCaption = "Date Time";
                        if (!String.IsNullOrEmpty(m_sErrorCaption))
                        {
                            activeCaption = m_sErrorCaption;
                        }
                        else if (myForm != null)
                        {
                            activeCaption = myForm.Text;
                        }

                        // The caption comes from ErrorCaption, else the form's title, else "Date
                        // Time"; the text is ErrorMessage, or the reason IsValidDate stored when
                        // none was set.
                        MessageBox.Show(String.IsNullOrEmpty(m_sErrorMessage) ? m_sValidationMessage : m_sErrorMessage, activeCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Text = Mindate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    this.Focus();
                }
                //if lost focus without any date changed
                //return false to validationfailed as user has not entered any date
                if (base.Text.Equals("00/00/0000"))
                {
                    // IsValidDate accepts the placeholder, so here an untouched control reports
                    // WasDateValid false without a message or a change of focus.
                    this.m_bolWasDateValid = false;
                }
            }
            catch (Exception loEx)
            {
                Form myForm = this.FindForm();
                string activeCaption = "Date Time";
                if (myForm != null)
                {
                    activeCaption = myForm.Text;
                }

                MessageBox.Show("Unhandled Exception in DateEdit " + loEx.Message, activeCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true for the empty forms and for a dd/MM/yyyy date between MinDate and MaxDate
        /// inclusive. Text that fails to parse, such as "12/ 5/2020" with a blanked digit, returns
        /// false. Each failure stores its reason in m_sValidationMessage for Leave to show.
        /// </summary>
        public bool IsValidDate()
        {
            DateTime currentDate;
            bool isValid;
            try
            {
                if (base.Text.Trim() == "/  /")
                {
                    // The bare slashes are also normalised to the placeholder, so this check
                    // changes Text as a side effect.
                    Text = "00/00/0000";
                    return true;
                }

                if (base.Text == "00/00/0000")
                {
                    return true;
                }

                currentDate = DateTime.ParseExact(this.Text, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                if ((currentDate.CompareTo(m_dtMaxDate) <= 0 && currentDate.CompareTo(m_dtMinDate) >= 0))
                    isValid = true;
                else
                {
                    // Example: with MinDate 01/01/2000, text 31/12/1999 fails here and the message
                    // names both bounds.
                    this.m_sValidationMessage = "Date should be within MinDate(" + this.Mindate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + ") and MaxDate(" + this.MaxDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + ") bounds!";

                    isValid = false;
                }
            }
            catch (Exception)
            {
                this.m_sValidationMessage = "Invalid Date";
                isValid = false;
            }
            return isValid;
        }
    }
}
