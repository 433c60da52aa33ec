/*
 * Combo box that pins its font to 10-pixel regular Tahoma and its text colour to a fixed gray. The
 * constructor sets both and then hooks change events whose handlers put the same values back, so
 * later assignments from designers or callers do not stick.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EhastaksharCommon.CustomControls
{
    public class FTComboBox : ComboBox
    {
        //Component Overrides
        private System.ComponentModel.IContainer components;

        public FTComboBox()
        {
            //Standard Component Initializing Procedure
            InitializeComponent();

            //Setting FOnt & ForeColor at Run time
            this.Font = new Font("Tahoma", 10f, GraphicsUnit.Pixel);
            this.ForeColor = Color.FromArgb(93, 93, 93);
            // The handlers are attached after the initial assignments, so those assignments do not
            // fire them.
            this.FontChanged += new EventHandler(FTComboBox_FontChanged);
            this.ForeColorChanged += new EventHandler(FTComboBox_ForeColorChanged);
        }

        private void FTComboBox_ForeColorChanged(object sender, System.EventArgs e)
        {
            this.ForeColor = Color.FromArgb(93, 93, 93);
        }

        private void FTComboBox_FontChanged(object sender, System.EventArgs e)
        {
            // Mono raises FontChanged for every new Font, equal or not: pin it only when it differs.
            if (!this.Font.Equals(new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Pixel)))
            {
                this.Font = new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }

        //Dispose()
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on explicit disposal; the base control is
            // disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
