namespace EhastaksharCommon.CustomControls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for FTLabel.
	/// </summary>
	public class FTLabel: System.Windows.Forms.Label
	{
		#region constructors

		/// <summary>
		/// constructor.
		/// </summary>
		public FTLabel(): base ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.Font = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Pixel);
            this.FontChanged += new EventHandler(FTLabel_FontChanged);
        }

        #endregion

        #region event handlers

        private void FTLabel_FontChanged(object sender, System.EventArgs e)
        {
            // Mono raises FontChanged for every new Font, equal or not: pin it only when it differs.
            if (!this.Font.Equals(new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Pixel)))
            {
                this.Font = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Pixel);
            }
        }

        #endregion 

        #region overridden methods

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion 

        #region private methods

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
        #endregion 

        #region private members

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion 
    }
}
