/*
 * A BindingNavigator subclass with the standard move/position/count items. The constructor that
 * takes a container first registers the navigator with that designer container and then
 * initialises it, like FTProgressBar.
 */
using System.Windows.Forms;

namespace EhastaksharCommon.CustomControls
{
    public class FTBindingNavigator : BindingNavigator
    {
        //Required by the Windows Form designer
        private System.ComponentModel.IContainer components;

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

        public FTBindingNavigator() : base(true)
        {
            InitializeComponent();
        }

        public FTBindingNavigator(System.ComponentModel.IContainer container) : base(true)
        {
            // Required for telling the designer where this component is
            container.Add(this);

            InitializeComponent();
        }
    }
}
