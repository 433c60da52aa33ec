/*
 * A Panel subclass that adds only designer support: InitializeComponent creates a component
 * container, which is disposed along with the panel.
 */
using System.Windows.Forms;

namespace EhastaksharCommon.CustomControls
{
    public class FTPanel : Panel
    {
        //Required by the Windows Form designer
        private System.ComponentModel.IContainer components;

        public FTPanel()
        {
            InitializeComponent();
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
