/*
 * Combines a text box and two small image labels into a numeric entry control whose nullable Value
 * follows the box's text. The TextChanged handler parses every edit: it stores the number, or puts
 * back the last text that parsed if the new text does not. Before that, key presses filter out a
 * few characters. The Up and Down keys and clicks on the image labels step the number by one
 * through SetControlValue, and m_bytUpDown tells it which source fired. ValueChanged is raised on
 * steps, on Value sets and on leaving the box, and m_decLastValueChangedEventRaisedValue keeps a
 * second event on leave from repeating a value already reported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace EhastaksharCommon.UserControls
{
    public class MatchUpDown : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Label lblUp;
        private System.Windows.Forms.Label lblDown;
        public event OnValueChanged ValueChanged;
        private decimal? m_decValue;
        /// <summary>
        /// Holds the value carried by the most recent ValueChanged raise; txtValue_Leave compares
        /// it with m_decValue to decide whether another raise is needed.
        /// </summary>
        private decimal? m_decLastValueChangedEventRaisedValue;
        private decimal m_decMinValue;
        private decimal m_decMaxValue;
        /// <summary>
        /// Holds the last text that parsed as a decimal, or empty; it is put back when an edit
        /// makes the text unparseable.
        /// </summary>
        private string m_sPrevText;
        /// <summary>
        /// Step source: 0 while the Up key is handled, 1 for the Down key, 2 otherwise;
        /// SetControlValue reads it to choose how the caret is handled.
        /// </summary>
        private byte m_bytUpDown;
        /// <summary>
        /// Holds the caret position that SetControlValue saves during a key step, which
        /// txtValue_KeyUp then applies.
        /// </summary>
        private int m_iCaretPos;
        private bool m_bolAllowDotChar;
        private bool m_bSuppressValueChangedEvent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatchUpDown));
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblUp = new System.Windows.Forms.Label();
            this.lblDown = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtValue
            // 
            this.txtValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtValue.Location = new System.Drawing.Point(0, 0);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(125, 20);
            this.txtValue.TabIndex = 0;
            this.txtValue.Enter += new System.EventHandler(this.txtValue_Enter);
            this.txtValue.Leave += new System.EventHandler(this.txtValue_Leave);
            this.txtValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtValue_KeyUp);
            this.txtValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValue_KeyPress);
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            this.txtValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtValue_KeyDown);
            // 
            // btnUp
            // 
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Image = (System.Drawing.Image)resources.GetObject("btnUp.Image");
            this.btnUp.Location = new System.Drawing.Point(86, 67);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(16, 10);
            this.btnUp.TabIndex = 1;
            this.btnUp.TabStop = false;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Visible = false;
            // 
            // btnDown
            // 
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Image = (System.Drawing.Image)resources.GetObject("btnDown.Image");
            this.btnDown.Location = new System.Drawing.Point(87, 77);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(16, 10);
            this.btnDown.TabIndex = 2;
            this.btnDown.TabStop = false;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Visible = false;
            // 
            // lblUp
            // 
            this.lblUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblUp.Image = (System.Drawing.Image)resources.GetObject("lblUp.Image");
            this.lblUp.Location = new System.Drawing.Point(125, 0);
            this.lblUp.Name = "lblUp";
            this.lblUp.Size = new System.Drawing.Size(12, 12);
            this.lblUp.TabIndex = 3;
            this.lblUp.Click += new System.EventHandler(this.lblUp_Click);
            this.lblUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblUp_MouseDown);
            // 
            // lblDown
            // 
            this.lblDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblDown.Image = (System.Drawing.Image)resources.GetObject("lblDown.Image");
            this.lblDown.Location = new System.Drawing.Point(125, 9);
            this.lblDown.Name = "lblDown";
            this.lblDown.Size = new System.Drawing.Size(12, 12);
            this.lblDown.TabIndex = 4;
            this.lblDown.Click += new System.EventHandler(this.lblDown_Click);
            // 
            // MatchUpDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(140, 183, 246);
            this.Controls.Add(this.lblUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblDown);
            this.Name = "MatchUpDown";
            this.Size = new System.Drawing.Size(139, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MatchUpDown()
        {
            InitializeComponent();
            this.m_sPrevText = "";
            this.m_bytUpDown = 2;
            this.m_bolAllowDotChar = false;
            this.m_bSuppressValueChangedEvent = false;
        }

        private void txtValue_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag is set around the call so SetControlValue stores the caret for KeyUp, then
            // reset to 2 so that clicks reapply the caret at once.
            if (e.KeyCode == Keys.Up)
            {
                this.m_bytUpDown = 0;
                this.lblUp_Click(this, EventArgs.Empty);
                this.m_bytUpDown = 2;
                return;
            }
            if (e.KeyCode == Keys.Down)
            {
                this.m_bytUpDown = 1;
                this.lblDown_Click(this, EventArgs.Empty);
                this.m_bytUpDown = 2;
            }
        }

        private void txtValue_KeyUp(object sender, KeyEventArgs e)
        {
            // Applies the caret saved during the step; a negative saved position makes the setter
            // throw, and the exception is discarded so the caret stays where it is.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                try
                {
                    this.txtValue.SelectionStart = this.m_iCaretPos;
                }
                catch
                {
                }
            }
        }

        private void txtValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only these characters are filtered here; other invalid input such as letters reaches
            // the text and is undone in txtValue_TextChanged.
            if (e.KeyChar == '.')
                e.Handled = !this.m_bolAllowDotChar;
            if (e.KeyChar == ',' || e.KeyChar == '-' || e.KeyChar == '+')
                e.Handled = true;
        }

        private void lblUp_Click(object sender, EventArgs e)
        {
            decimal newValue = -1M;
            // An empty box starts from MinValue; the Text assignment runs txtValue_TextChanged,
            // which fills m_decValue before the event reads it.
            if (this.txtValue.Text.Trim().Equals(""))
            {
                newValue = this.MinValue;
                this.txtValue.Text = this.MinValue.ToString();
                this.RaiseValueChangedEvent();
            }
            else if (decimal.TryParse(this.txtValue.Text.Trim(), out newValue))
            {
                // Only the upper limit is checked: with MaxValue 100, "100" would become 101, so
                // the click does nothing.
                ++newValue;
                if (newValue > this.MaxValue)
                    return;
                this.SetControlValue(newValue);
                this.RaiseValueChangedEvent();
            }
        }

        private void lblDown_Click(object sender, EventArgs e)
        {
            // Works like lblUp_Click in reverse: an empty box starts from MaxValue, and a step
            // below MinValue is ignored, e.g. "0" with MinValue 0.
            decimal newValue = -1M;
            if (this.txtValue.Text.Trim().Equals(""))
            {
                newValue = this.MaxValue;
                this.txtValue.Text = this.MaxValue.ToString();
                this.RaiseValueChangedEvent();
            }
            else if (decimal.TryParse(this.txtValue.Text.Trim(), out newValue))
            {
                --newValue;
                if (newValue < this.MinValue)
                    return;
                this.SetControlValue(newValue);
                this.RaiseValueChangedEvent();
            }
        }

        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            // Clearing the box makes Value null without raising ValueChanged.
            if (this.txtValue.Text.Equals(""))
            {
                this.m_decValue = null;
                this.m_sPrevText = "";
                return;
            }
            decimal result = -1M;
            if (decimal.TryParse(this.txtValue.Text.Trim(), out result))
            {
                this.m_sPrevText = this.txtValue.Text;
                this.m_decValue = result;
            }
            else
            {
                // Example: typing "a" after "12" gives "12a" with the caret at 3; parsing fails,
                // the text reverts to "12" and the caret goes back to 2. Assigning the old text
                // runs this handler again, and that run succeeds. A negative position makes the
                // setter throw, so the caret then goes to the end.
                int selectionStart = this.txtValue.SelectionStart - 1;
                this.txtValue.Text = this.m_sPrevText;
                try
                {
                    this.txtValue.SelectionStart = selectionStart;
                }
                catch
                {
                    this.txtValue.SelectionStart = this.txtValue.Text.Length;
                }
            }
        }

        private void txtValue_Enter(object sender, EventArgs e)
        {
            // Seeds the last-raised value with a number that differs from Value (-1, or -2 when
            // Value is -1). Example: enter at 5, type 7, leave; -1 differs from 7, so the event
            // fires once.
            this.m_decLastValueChangedEventRaisedValue = -1M;
            if (this.m_decLastValueChangedEventRaisedValue != this.m_decValue)
                return;
            this.m_decLastValueChangedEventRaisedValue = -2M;
        }

        private void txtValue_Leave(object sender, EventArgs e)
        {
            // The event is skipped only when a step or Value set during this focus already
            // reported the current value; entering and leaving with no change still raises it.
            if (this.m_decLastValueChangedEventRaisedValue == this.m_decValue)
                return;
            this.RaiseValueChangedEvent();
        }

        private void lblUp_MouseDown(object sender, MouseEventArgs e)
        {
        }

        public override string Text
        {
            get
            {
                return this.txtValue.Text;
            }
            set
            {
            }
        }

        public override void ResetText()
        {
            // Clear empties the inner box, which makes Value null through txtValue_TextChanged.
            this.Clear();
            base.ResetText();
        }

        public void Select(int Start, int Length)
        {
            this.txtValue.Select(Start, Length);
        }

        private void SetControlValue(decimal p_vdecValue)
        {
            // For key steps, the caret moved by one is only stored here and applied later in
            // txtValue_KeyUp; for clicks, the old caret is reapplied right after the text changes,
            // falling back to the end if the setter throws.
            int caretPos = this.txtValue.SelectionStart;
            if (this.m_bytUpDown == 0)
            {
                ++caretPos;
                this.m_iCaretPos = caretPos;
            }
            else if (this.m_bytUpDown == 1)
            {
                --caretPos;
                this.m_iCaretPos = caretPos;
            }
            this.txtValue.Text = p_vdecValue.ToString();
            if (this.m_bytUpDown <= 1)
                return;
            try
            {
                this.txtValue.SelectionStart = caretPos;
            }
            catch
            {
                this.txtValue.SelectionStart = this.txtValue.Text.Length;
            }
        }

        public void Clear()
        {
            this.txtValue.Text = "";
        }

        private void RaiseValueChangedEvent()
        {
            // The value is recorded before handlers run so that txtValue_Leave can skip a repeat;
            // exceptions thrown by handlers are caught and written to the log here.
            if (this.m_bSuppressValueChangedEvent)
                return;
            this.m_decLastValueChangedEventRaisedValue = this.m_decValue;
            if (this.ValueChanged == null)
                return;
            try
            {
                this.ValueChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "EhastaksharCommon",
                    "", "", ex.Message, ex);
            }
        }

        /// <summary>
        /// DefaultValue attributes only guide the designer; the backing fields start at zero until
        /// they are assigned.
        /// </summary>
        [DefaultValue(0)]
        [System.ComponentModel.Description("Value")]
        public decimal? Value
        {
            get
            {
                return this.m_decValue;
            }
            set
            {
                // Null clears the box without raising ValueChanged; values out of range are
                // ignored without notice, e.g. 150 with MaxValue 100 leaves Value unchanged.
                if (!value.HasValue)
                {
                    this.txtValue.Text = "";
                }
                else
                {
                    if (value < this.MinValue)
                        return;
                    if (value > this.MaxValue)
                        return;
                    this.m_decValue = value;
                    this.txtValue.Text = this.m_decValue.ToString();
                    this.RaiseValueChangedEvent();
                }
            }
        }

        [DefaultValue(100)]
        [System.ComponentModel.Description("Maximum Value")]
        public decimal MaxValue
        {
            get
            {
                return this.m_decMaxValue;
            }
            set
            {
                this.m_decMaxValue = value;
                // Typing is limited to the length of MaxValue's text: MaxValue 100 gives MaxLength
                // 3, which also blocks "12.5" even when dots are allowed. MaxLength does not limit
                // text assigned in code.
                this.txtValue.MaxLength = this.m_decMaxValue.ToString().Length;
            }
        }

        [DefaultValue(0)]
        [System.ComponentModel.Description("Minimum Value")]
        public decimal MinValue
        {
            get
            {
                return this.m_decMinValue;
            }
            set
            {
                this.m_decMinValue = value;
            }
        }

        /// <summary>
        /// Read by txtValue_KeyPress to decide whether '.' may be typed.
        /// </summary>
        public bool AllowDotChar
        {
            get
            {
                return this.m_bolAllowDotChar;
            }
            set
            {
                this.m_bolAllowDotChar = value;
            }
        }
    }
}
