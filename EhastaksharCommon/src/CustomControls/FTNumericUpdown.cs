/*
 * Numeric up-down that pins its font to 10-pixel regular Tahoma and its text colour to the same
 * gray as FTComboBox; change handlers put both back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EhastaksharCommon.CustomControls
{
    public class FTNumericUpdown : NumericUpDown
    {
        //Component Overrides
        private System.ComponentModel.IContainer components;

        public FTNumericUpdown()
        {
            //Standard Component Initializing Procedure
            InitializeComponent();

            //Setting FOnt & ForeColor at Run time
            this.Font = new Font("Tahoma", 10f, GraphicsUnit.Pixel);
            this.ForeColor = Color.FromArgb(93, 93, 93);
            this.FontChanged += new EventHandler(FTNumericUpdown_FontChanged);
            this.ForeColorChanged += new EventHandler(FTNumericUpdown_ForeColorChanged);
        }

        private void FTNumericUpdown_ForeColorChanged(object sender, System.EventArgs e)
        {
            this.ForeColor = Color.FromArgb(93, 93, 93);
        }

        private void FTNumericUpdown_FontChanged(object sender, System.EventArgs e)
        {
            // Mono raises FontChanged for every new Font, equal or not: pin it only when it differs.
            if (!this.Font.Equals(new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Pixel)))
            {
                this.Font = new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }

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
