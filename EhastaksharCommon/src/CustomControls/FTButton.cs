namespace EhastaksharCommon.CustomControls
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for FTButton.
	/// </summary>
	public class FTButton : System.Windows.Forms.Button

	{
		/// <summary>
		/// constructor.
		/// </summary>
		public FTButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Bold);
		}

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

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
