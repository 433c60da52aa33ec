/*
 * Check box that pins its font to 10-pixel bold Tahoma, like FTLabel: the constructor sets it and
 * a FontChanged handler puts it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EhastaksharCommon.CustomControls
{
    public class FTCheckBox : CheckBox
    {
        //Component Overrides
        private System.ComponentModel.IContainer components;

        public FTCheckBox()
        {
            //Standard Component Initializing Procedure
            InitializeComponent();

            this.Font = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Pixel);
            this.FontChanged += new EventHandler(FTCheckBox_FontChanged);
        }

        private void FTCheckBox_FontChanged(object sender, System.EventArgs e)
        {
            // Mono raises FontChanged for every new Font, equal or not: pin it only when it differs.
            if (!this.Font.Equals(new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Pixel)))
            {
                this.Font = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Pixel);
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
