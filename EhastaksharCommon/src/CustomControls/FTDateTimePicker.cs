/*
 * A DateTimePicker subclass that adds no behaviour of its own: painting defers to the base
 * control, and the constructor creates only a component container, which Dispose releases together
 * with the base control.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;


using System.Windows.Forms;
using EhastaksharCommon.UI.Forms;

namespace EhastaksharCommon.CustomControls
{
    public class FTDateTimePicker : System.Windows.Forms.DateTimePicker
    {
        private System.ComponentModel.IContainer components;
        public FTDateTimePicker()
        {
            InitializeComponent();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {

            base.OnPaint(pe);
        }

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
            this.components = new System.ComponentModel.Container();
        }
    }
}
