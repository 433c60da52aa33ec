/*
 * A ProgressBar subclass that adds only designer support. InitializeComponent creates a component
 * container, which is disposed along with the control. The constructor that takes a container
 * first registers the bar with that designer container and then initialises it.
 */
using System.Windows.Forms;

namespace  EhastaksharCommon.CustomControls 
{
    public class FTProgressBar : ProgressBar
    {
        //Required by the Windows Form designer
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not on the finaliser
            // path, before the base class cleans up the handle.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public FTProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null container throws on Add before InitializeComponent runs.
        /// </summary>
        public FTProgressBar(System.ComponentModel.IContainer container)
        {
            // Required for telling the designer where this component is
            // Windows Form Designer Support
            container.Add(this);

            InitializeComponent();

        }
    }
}
