/*
 * Text box in the house style of FTComboBox (10-pixel regular Tahoma, gray text, both pinned) that
 * filters typed characters by kind: letters, digits, space, special characters, the dot, non-ASCII
 * characters and a list of characters always allowed. Control keys (backspace, copy, paste) pass.
 * With IsEmailID set, leaving the box records in IsEmailIdValid whether the text is an e-mail id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EhastaksharCommon.CustomControls
{
    public class FTTextBox : TextBox
    {
        //Component Overrides
        private System.ComponentModel.IContainer components;

        private bool m_bolAllowAlpha = true;
        private bool m_bolAllowNumeric = true;
        private bool m_bolAllowSpace = true;
        private bool m_bolAllowSpecialChars = true;
        private bool m_bolAllowDot = false;
        private bool m_bolAllowNonASCII = false;
        private List<char> m_lstAllowedCustomCharacters = new List<char>();
        private bool m_bolIsEmailID = false;
        private bool m_bolIsEmailIdValid = false;

        public FTTextBox()
        {
            //Standard Component Initializing Procedure
            InitializeComponent();

            //Setting FOnt & ForeColor at Run time
            this.Font = new Font("Tahoma", 10f, GraphicsUnit.Pixel);
            this.ForeColor = Color.FromArgb(93, 93, 93);
            this.FontChanged += new EventHandler(FTTextBox_FontChanged);
            this.ForeColorChanged += new EventHandler(FTTextBox_ForeColorChanged);
            this.KeyPress += new KeyPressEventHandler(FTTextBox_KeyPress);
            this.Leave += new EventHandler(FTTextBox_Leave);
        }

        #region Properties

        public bool AllowAlpha
        {
            get { return m_bolAllowAlpha; }
            set { m_bolAllowAlpha = value; }
        }

        public bool AllowNumeric
        {
            get { return m_bolAllowNumeric; }
            set { m_bolAllowNumeric = value; }
        }

        public bool AllowSpace
        {
            get { return m_bolAllowSpace; }
            set { m_bolAllowSpace = value; }
        }

        public bool AllowSpecialChars
        {
            get { return m_bolAllowSpecialChars; }
            set { m_bolAllowSpecialChars = value; }
        }

        /// <summary>
        /// Allows the dot even where special characters are not allowed (decimal numbers).
        /// </summary>
        public bool AllowDot
        {
            get { return m_bolAllowDot; }
            set { m_bolAllowDot = value; }
        }

        public bool AllowNonASCII
        {
            get { return m_bolAllowNonASCII; }
            set { m_bolAllowNonASCII = value; }
        }

        /// <summary>
        /// Characters allowed whatever the other settings say; null is taken as an empty list.
        /// </summary>
        public List<char> AllowedCustomCharacters
        {
            get { return m_lstAllowedCustomCharacters; }
            set { m_lstAllowedCustomCharacters = (value == null) ? new List<char>() : value; }
        }

        public bool IsEmailID
        {
            get { return m_bolIsEmailID; }
            set { m_bolIsEmailID = value; }
        }

        public bool IsEmailIdValid
        {
            get { return m_bolIsEmailIdValid; }
            set { m_bolIsEmailIdValid = value; }
        }

        #endregion

        #region event handlers

        private void FTTextBox_ForeColorChanged(object sender, System.EventArgs e)
        {
            this.ForeColor = Color.FromArgb(93, 93, 93);
        }

        private void FTTextBox_FontChanged(object sender, System.EventArgs e)
        {
            // Mono raises FontChanged for every new Font, equal or not: pin it only when it differs.
            if (!this.Font.Equals(new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Pixel)))
            {
                this.Font = new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }

        private void FTTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            char l_chKey = e.KeyChar;

            if (char.IsControl(l_chKey) || m_lstAllowedCustomCharacters.Contains(l_chKey))
            {
                return;
            }

            bool l_bolAllowed;
            CharType l_objCharType = CCommon.GetCharType(l_chKey);
            if (l_chKey > 127)
            {
                l_bolAllowed = m_bolAllowNonASCII;
            }
            else if (l_chKey == '.')
            {
                l_bolAllowed = m_bolAllowDot || m_bolAllowSpecialChars;
            }
            else if (l_objCharType == CharType.Space)
            {
                l_bolAllowed = m_bolAllowSpace;
            }
            else if (l_objCharType == CharType.Numeric)
            {
                l_bolAllowed = m_bolAllowNumeric;
            }
            else if ((l_objCharType & (CharType.LowerAlpha | CharType.UpperAlpha)) != 0)
            {
                l_bolAllowed = m_bolAllowAlpha;
            }
            else if (l_objCharType == CharType.SpecialChar)
            {
                l_bolAllowed = m_bolAllowSpecialChars;
            }
            else
            {
                l_bolAllowed = false;
            }

            e.Handled = !l_bolAllowed;
        }

        private void FTTextBox_Leave(object sender, EventArgs e)
        {
            if (m_bolIsEmailID)
            {
                m_bolIsEmailIdValid = Regex.IsMatch(this.Text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Designer support
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
