using System;
using System.Windows.Forms;
using System.Drawing;
using EhastaksharCommon.UI.Forms;
using EhastaksharCommon.Functions;

namespace EhastaksharCommon.CustomControls
{
	public partial class FTMasterMenuStrip : System.Windows.Forms.MenuStrip
	{
		private ToolStripMenuItem mnuItemFilter;
		private ToolStripMenuItem mnuItemView;
		private ToolStripMenuItem mnusep1;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem mnuItemNew;
		private ToolStripMenuItem mnuItemDelete;
		private ToolStripMenuItem mnuItemModify;
		private ToolStripMenuItem mnuItemCancel;
		private ToolStripMenuItem mnuItemSave;
		private ToolStripMenuItem mnuItemLegend;
		private ToolStripMenuItem mnusep3;
		private ToolStripMenuItem mnuItemExit;
		private ToolStripMenuItem mnuItemHelp;
		private ToolStripMenuItem mnusep2;

		private void InitializeComponent()
		{
			string appPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTMasterMenuStrip));

			// Menu strip
			this.mnuItemFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnusep1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuItemNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemModify = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemCancel = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnusep3 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemLegend = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnusep2 = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
			// 
			// mnuItemFilter
			// 
			this.mnuItemFilter.AutoSize = false;
			this.mnuItemFilter.AutoToolTip = true;
			this.mnuItemFilter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemFilter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemFilter.Image = GetImage("Filter.gif");
			this.mnuItemFilter.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemFilter.Name = "mnuItemFilter";
			this.mnuItemFilter.ShortcutKeyDisplayString = "&Filter";
			this.mnuItemFilter.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.mnuItemFilter.Size = new System.Drawing.Size(24, 20);
			this.mnuItemFilter.ToolTipText = "Filter (Ctrl+F)";
			// 
			// mnuItemView
			// 
			this.mnuItemView.AutoSize = false;
			this.mnuItemView.AutoToolTip = true;
			this.mnuItemView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemView.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemView.Image = GetImage("Refresh.gif");
			this.mnuItemView.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemView.Name = "mnuItemView";
			this.mnuItemView.ShortcutKeyDisplayString = "&Refresh";
			this.mnuItemView.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.mnuItemView.Size = new System.Drawing.Size(24, 25);
			this.mnuItemView.ToolTipText = "Refresh (Ctrl+R)";
			// 
			// mnusep1
			// 
			this.mnusep1.AutoSize = false;
			this.mnusep1.BackColor = System.Drawing.Color.White;
			this.mnusep1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
			this.mnusep1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripSeparator1 });
			this.mnusep1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.mnusep1.Name = "mnusep1";
			this.mnusep1.Size = new System.Drawing.Size(24, 1);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.BackColor = System.Drawing.Color.White;
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(57, 6);
			// 
			// mnuItemNew
			// 
			this.mnuItemNew.AutoSize = false;
			this.mnuItemNew.AutoToolTip = true;
			this.mnuItemNew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemNew.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemNew.Image = GetImage("Add.gif");
			this.mnuItemNew.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemNew.Name = "mnuItemNew";
			this.mnuItemNew.ShortcutKeyDisplayString = "&Add";
			this.mnuItemNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.mnuItemNew.Size = new System.Drawing.Size(24, 25);
			this.mnuItemNew.ToolTipText = "Add (Ctrl+A)";
			// 
			// mnuItemDelete
			// 
			this.mnuItemDelete.AutoSize = false;
			this.mnuItemDelete.AutoToolTip = true;
			this.mnuItemDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemDelete.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemDelete.Image = GetImage("Delete.gif");
			this.mnuItemDelete.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemDelete.Name = "mnuItemDelete";
			this.mnuItemDelete.ShortcutKeyDisplayString = "&Delete";
			this.mnuItemDelete.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.mnuItemDelete.Size = new System.Drawing.Size(24, 25);
			this.mnuItemDelete.ToolTipText = "Delete (Ctrl+D)";
			// 
			// mnuItemModify
			// 
			this.mnuItemModify.AutoSize = false;
			this.mnuItemModify.AutoToolTip = true;
			this.mnuItemModify.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
			this.mnuItemModify.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemModify.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemModify.Image = GetImage("Update.gif");
			this.mnuItemModify.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemModify.Name = "mnuItemModify";
			this.mnuItemModify.ShortcutKeyDisplayString = "&Modify";
			this.mnuItemModify.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.mnuItemModify.Size = new System.Drawing.Size(24, 25);
			this.mnuItemModify.ToolTipText = "Modify (Ctrl+M)";
			// 
			// mnuItemCancel
			// 
			this.mnuItemCancel.AutoSize = false;
			this.mnuItemCancel.AutoToolTip = true;
			this.mnuItemCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
			this.mnuItemCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemCancel.Image = GetImage("Cancel.gif");
			this.mnuItemCancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemCancel.Name = "mnuItemCancel";
			this.mnuItemCancel.ShortcutKeyDisplayString = "Cance&l";
			this.mnuItemCancel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.mnuItemCancel.Size = new System.Drawing.Size(24, 25);
			this.mnuItemCancel.ToolTipText = "Cancel (Ctrl+L)";
			// 
			// mnuItemSave
			// 
			this.mnuItemSave.AutoSize = false;
			this.mnuItemSave.AutoToolTip = true;
			this.mnuItemSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
			this.mnuItemSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemSave.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemSave.Image = GetImage("Save.gif");
			this.mnuItemSave.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemSave.Name = "mnuItemSave";
			this.mnuItemSave.ShortcutKeyDisplayString = "&Save";
			this.mnuItemSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.mnuItemSave.Size = new System.Drawing.Size(24, 25);
			this.mnuItemSave.ToolTipText = "Save (Ctrl+S)";
			// 
			// mnuItemLegend
			// 
			this.mnuItemLegend.AutoSize = false;
			this.mnuItemLegend.AutoToolTip = true;
			this.mnuItemLegend.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
			this.mnuItemLegend.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage"))); ;
			this.mnuItemLegend.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemLegend.Image = GetImage("Legends.bmp");
			this.mnuItemLegend.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemLegend.Name = "mnuItemLegend";
			this.mnuItemLegend.ShortcutKeyDisplayString = "Le&gend";
			this.mnuItemLegend.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
			this.mnuItemLegend.Size = new System.Drawing.Size(24, 25);
			this.mnuItemLegend.ToolTipText = "Legends (Ctrl+G)";
			// 
			// mnusep3
			// 
			this.mnusep3.AutoSize = false;
			this.mnusep3.BackColor = System.Drawing.Color.White;
			this.mnusep3.Name = "mnusep3";
			this.mnusep3.Size = new System.Drawing.Size(24, 1);
			// 
			// mnuItemExit
			// 
			this.mnuItemExit.AutoSize = false;
			this.mnuItemExit.AutoToolTip = true;
			this.mnuItemExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
			this.mnuItemExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemExit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemExit.Image = GetImage("Exit.gif");
			this.mnuItemExit.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemExit.Name = "mnuItemExit";
			this.mnuItemExit.ShortcutKeyDisplayString = "&Exit";
			this.mnuItemExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.mnuItemExit.Size = new System.Drawing.Size(24, 25);
			this.mnuItemExit.ToolTipText = "Exit (Ctrl+E)";
			// 
			// mnuItemHelp
			// 
			this.mnuItemHelp.AutoSize = false;
			this.mnuItemHelp.AutoToolTip = true;
			this.mnuItemHelp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
			this.mnuItemHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubMenus.BackgroundImage")));
			this.mnuItemHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuItemHelp.Image = GetImage("Help.gif");
			this.mnuItemHelp.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.mnuItemHelp.Name = "mnuItemHelp";
			this.mnuItemHelp.ShortcutKeyDisplayString = "&Help";
			this.mnuItemHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.mnuItemHelp.Size = new System.Drawing.Size(24, 25);
			this.mnuItemHelp.ToolTipText = "Help (F1)";
			// 
			// mnusep2
			// 
			this.mnusep2.AutoSize = false;
			this.mnusep2.BackColor = System.Drawing.Color.White;
			this.mnusep2.Font = new System.Drawing.Font("Tahoma", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnusep2.Name = "mnusep2";
			this.mnusep2.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.mnusep2.Size = new System.Drawing.Size(24, 1);
			// 
			// Menu Handler
			//

			this.AutoSize = false;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.Dock = DockStyle.Left;
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuItemFilter,
				this.mnuItemView,
				this.mnusep1,
				this.mnuItemNew,
				this.mnuItemDelete,
				this.mnuItemModify,
				this.mnuItemCancel,
				this.mnuItemSave,
				this.mnuItemLegend,
				this.mnusep3,
				this.mnuItemExit,
				this.mnuItemHelp,
				this.mnusep2});
			this.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.Location = new System.Drawing.Point(72, 25);
			this.Name = "FTMasterMenuStrip";
			ShowItemToolTips = true;
			this.Size = new System.Drawing.Size(27, 226);
			this.TabIndex = 15;
			this.Text = "MenuStrip";
			this.ResumeLayout(false);
			this.PerformLayout();

			this.InitLayout();
		}

		private Image GetImage(string p_vstrImageFileName)
		{
			string lstrImagesPath = "";
			try
			{
				if (CDesignTimeHandler.GetInstance().IsInDesignMode())
				{
					lstrImagesPath = System.IO.Path.Combine( CDesignTimeHandler.GetInstance().GetCurrentProjectPath(), "bin\\Debug" );
				}
				else
				{
					lstrImagesPath = AppDomain.CurrentDomain.BaseDirectory;
				}

				lstrImagesPath = System.IO.Path.Combine(lstrImagesPath, "Images");
				if(System.IO.File.Exists(System.IO.Path.Combine(lstrImagesPath,p_vstrImageFileName)))
					return Image.FromFile(System.IO.Path.Combine(lstrImagesPath,p_vstrImageFileName));
			}
			catch(Exception loErr)
			{
				if(!System.Diagnostics.Process.GetCurrentProcess().ProcessName.Equals("devenv"))
				{//Log this error only if not in design mode
					CCommon.MyCommon( EhastaksharCommonModules.Ehastakshar ).WriteLog(this.GetType().ToString(),"EhastaksharCommon Custom Controls","","","Error loading image " + p_vstrImageFileName + " from path " + lstrImagesPath + "" + Environment.NewLine + loErr.Message, loErr);
				}
				//doing nothing.No need to throw the exception
			}
			return null;
		}

		#region Constructor
		public FTMasterMenuStrip()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//register events
			View.Click += new System.EventHandler(this.View_Click);
			New.Click += new System.EventHandler(this.New_Click);
			Delete.Click += new System.EventHandler(this.Delete_Click);
			Modify.Click += new System.EventHandler(this.Modify_Click);
			
		}

		private void Modify_Click(object sender, System.EventArgs e)
		{
			if(Modify.Visible)
			{
				SetCurrentMode(mnuItemModify);
			}
		}

		private void Delete_Click(object sender, System.EventArgs e)
		{
			if(Delete.Visible)
			{
				SetCurrentMode(mnuItemDelete);
			}
		}

		private void New_Click(object sender, System.EventArgs e)
		{
			if(New.Visible)
			{
				SetCurrentMode(mnuItemNew);
			}
		}

		private void View_Click(object sender, System.EventArgs e)
		{
			if(View.Visible)
			{
				SetCurrentMode(mnuItemView);
			}
		}

		private void SetCurrentMode(ToolStripMenuItem p_vobjMenuItem )
		{
			Form loForm = FindForm();
			frmEhastaksharBase loEhastakshar = loForm as frmEhastaksharBase;
			EhastaksharCommon.FormOperation loOperation = EhastaksharCommon.FormOperation.None;
			if(loEhastakshar != null)
			{
				if( p_vobjMenuItem == mnuItemView )
				{
					 loOperation = EhastaksharCommon.FormOperation.View;
				}
				else if( p_vobjMenuItem == mnuItemNew )
				{
					 loOperation = EhastaksharCommon.FormOperation.Add;
				}
				else if( p_vobjMenuItem == mnuItemModify )
				{
					 loOperation = EhastaksharCommon.FormOperation.Modify;
				}
				else if( p_vobjMenuItem == mnuItemDelete )
				{
					 loOperation = EhastaksharCommon.FormOperation.Delete;
				}
				else
				{
					return;
				}
				loEhastakshar.SetCurrentOperation(loOperation);
			}
		}
		#endregion Constructor

		#region Public Properties

		public ToolStripMenuItem Filter
		{
			get
			{
				return this.mnuItemFilter;
			}
		}
		public ToolStripMenuItem View
		{
			get
			{
				return this.mnuItemView;
			}
		}
		public ToolStripMenuItem New
		{
			get
			{
				return this.mnuItemNew;
			}
		}
		public ToolStripMenuItem Delete
		{
			get
			{
				return this.mnuItemDelete;
			}
		}
		public ToolStripMenuItem Modify
		{
			get
			{
				return this.mnuItemModify;
			}
		}
		public ToolStripMenuItem Cancel
		{
			get
			{
				return this.mnuItemCancel;
			}
		}
		public ToolStripMenuItem Save
		{
			get
			{
				return this.mnuItemSave;
			}
		}
		public ToolStripMenuItem Legends
		{
			get
			{
				return this.mnuItemLegend;
			}
		}
		public ToolStripMenuItem Exit
		{
			get
			{
				return this.mnuItemExit;
			}
		}
		public ToolStripMenuItem Help
		{
			get
			{
				return this.mnuItemHelp;
			}
		}
		
		#endregion Public Properties
	}
}
