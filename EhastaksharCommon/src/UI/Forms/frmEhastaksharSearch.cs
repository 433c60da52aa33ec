/*
 * Implements a modal lookup dialog that lets a caller search records and get the ticked rows back
 * through the AfterUserAction event. The caller sets the public properties before showing the
 * form. On Load, ValidateCallerData checks them for the chosen InputType, SetData turns the enums
 * into the short codes passed to CEhastaksharSearch, and FillDropDowns or FillGrid loads either
 * the choices or the results. The user builds criteria in lstSearchCriteria, whose rows are
 * mirrored by code values in m_dicSearchIndex; btnSearch_Click turns them into a table, then XML,
 * and binds the fetched rows to dgData with a leading Select column. m_enumOperation marks the
 * action in progress so the grid and select-all handlers can ignore the changes they cause each
 * other. m_bRaiseError latches after the first raised event so later RaiseUserEvent calls are
 * dropped, and only btnSelect_Click clears it to deliver the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using EhastaksharCommon.UI.Class;


namespace EhastaksharCommon.UI.Forms
{
    /// <summary>
    /// Search and selection dialog built on frmEhastaksharBase; its state lives in private fields
    /// that the caller fills through the properties before Load runs.
    /// </summary>
    public class frmEhastaksharSearch : frmEhastaksharBase
    {
        /// <summary>
        /// Designer dispose pattern: the components container, which owns bnData, is disposed only
        /// on an explicit dispose and never from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. Several of its settings shape the runtime flow. cboWhereCond
        /// starts disabled, with AND and OR sorted so index 0 is AND. txtKeywordTo and its label
        /// stay hidden until BETWEEN is chosen. pnlSearchType is hidden until ALL mode shows it.
        /// chkSelectDeSelect stays disabled until a search returns rows. lstSearchCriteria uses
        /// AddItem mode with ';' as the separator, which btnAddCol_Click relies on. btnSelect is
        /// the AcceptButton and btnCancel the CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEhastaksharSearch));
            this.pnlSearch = new EhastaksharCommon.CustomControls.FTPanel();
            this.chkSelectDeSelect = new System.Windows.Forms.CheckBox();
            this.lstSearchCriteria = new C1.Win.C1List.C1List();
            this.btnRemoveCol = new EhastaksharCommon.CustomControls.FTButton();
            this.txtKeywordFrom = new EhastaksharCommon.CustomControls.FTTextBox();
            this.cboCondition = new EhastaksharCommon.CustomControls.FTComboBox();
            this.btnAddCol = new EhastaksharCommon.CustomControls.FTButton();
            this.lblKeywordFrom = new EhastaksharCommon.CustomControls.FTLabel();
            this.lblCondition = new EhastaksharCommon.CustomControls.FTLabel();
            this.cboWhereCond = new EhastaksharCommon.CustomControls.FTComboBox();
            this.lblWhereCond = new EhastaksharCommon.CustomControls.FTLabel();
            this.btnSearch = new EhastaksharCommon.CustomControls.FTButton();
            this.cboSearchBy = new EhastaksharCommon.CustomControls.FTComboBox();
            this.txtKeywordTo = new EhastaksharCommon.CustomControls.FTTextBox();
            this.lblKeywordTo = new EhastaksharCommon.CustomControls.FTLabel();
            this.lblSearchBy = new EhastaksharCommon.CustomControls.FTLabel();
            this.pnlSearchType = new EhastaksharCommon.CustomControls.FTPanel();
            this.cboSearchType = new EhastaksharCommon.CustomControls.FTComboBox();
            this.lblSearchType = new EhastaksharCommon.CustomControls.FTLabel();
            this.pnlSelectCancel = new EhastaksharCommon.CustomControls.FTPanel();
            this.btnCancel = new EhastaksharCommon.CustomControls.FTButton();
            this.btnSelect = new EhastaksharCommon.CustomControls.FTButton();
            this.lblError = new EhastaksharCommon.CustomControls.FTLabel();
            this.pnlData = new EhastaksharCommon.CustomControls.FTPanel();
            this.bnData = new EhastaksharCommon.CustomControls.FTBindingNavigator(this.components);
            this.dgData = new EhastaksharCommon.CustomControls.FTDataGrid();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstSearchCriteria)).BeginInit();
            this.pnlSearchType.SuspendLayout();
            this.pnlSelectCancel.SuspendLayout();
            this.pnlData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.chkSelectDeSelect);
            this.pnlSearch.Controls.Add(this.lstSearchCriteria);
            this.pnlSearch.Controls.Add(this.btnRemoveCol);
            this.pnlSearch.Controls.Add(this.txtKeywordFrom);
            this.pnlSearch.Controls.Add(this.cboCondition);
            this.pnlSearch.Controls.Add(this.btnAddCol);
            this.pnlSearch.Controls.Add(this.lblKeywordFrom);
            this.pnlSearch.Controls.Add(this.lblCondition);
            this.pnlSearch.Controls.Add(this.cboWhereCond);
            this.pnlSearch.Controls.Add(this.lblWhereCond);
            this.pnlSearch.Controls.Add(this.btnSearch);
            this.pnlSearch.Controls.Add(this.cboSearchBy);
            this.pnlSearch.Controls.Add(this.txtKeywordTo);
            this.pnlSearch.Controls.Add(this.lblKeywordTo);
            this.pnlSearch.Controls.Add(this.lblSearchBy);
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Location = new System.Drawing.Point(0, 35);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(640, 287);
            this.pnlSearch.TabIndex = 1;
            // 
            // chkSelectDeSelect
            // 
            this.chkSelectDeSelect.AutoSize = true;
            this.chkSelectDeSelect.Enabled = false;
            this.chkSelectDeSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSelectDeSelect.Location = new System.Drawing.Point(8, 269);
            this.chkSelectDeSelect.Name = "chkSelectDeSelect";
            this.chkSelectDeSelect.Size = new System.Drawing.Size(136, 17);
            this.chkSelectDeSelect.TabIndex = 15;
            this.chkSelectDeSelect.Text = "S&elect/Deselect All";
            this.chkSelectDeSelect.UseVisualStyleBackColor = true;
            this.chkSelectDeSelect.CheckedChanged += new System.EventHandler(this.chkSelectDeSelect_CheckedChanged);
            // 
            // lstSearchCriteria
            // 
            this.lstSearchCriteria.AddItemSeparator = ';';
            this.lstSearchCriteria.AllowColMove = false;
            this.lstSearchCriteria.AllowSort = false;
            this.lstSearchCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lstSearchCriteria.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.lstSearchCriteria.Caption = "Search Criteria";
            this.lstSearchCriteria.CaptionHeight = 17;
            this.lstSearchCriteria.ColumnCaptionHeight = 17;
            this.lstSearchCriteria.ColumnFooterHeight = 17;
            this.lstSearchCriteria.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
            this.lstSearchCriteria.DeadAreaBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.lstSearchCriteria.Images.Add(((System.Drawing.Image)(resources.GetObject("lstSearchCriteria.Images"))));
            this.lstSearchCriteria.ItemHeight = 15;
            this.lstSearchCriteria.Location = new System.Drawing.Point(0, 120);
            this.lstSearchCriteria.MatchEntryTimeout = ((long)(2000));
            this.lstSearchCriteria.Name = "lstSearchCriteria";
            this.lstSearchCriteria.RowDivider.Color = System.Drawing.Color.Transparent;
            this.lstSearchCriteria.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.lstSearchCriteria.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.lstSearchCriteria.Size = new System.Drawing.Size(640, 116);
            this.lstSearchCriteria.TabIndex = 13;
            this.lstSearchCriteria.Text = "Search Criteria";
            this.lstSearchCriteria.PropBag = resources.GetString("lstSearchCriteria.PropBag");
            // 
            // btnRemoveCol
            // 
            this.btnRemoveCol.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnRemoveCol.Location = new System.Drawing.Point(104, 94);
            this.btnRemoveCol.Name = "btnRemoveCol";
            this.btnRemoveCol.Size = new System.Drawing.Size(135, 23);
            this.btnRemoveCol.TabIndex = 12;
            this.btnRemoveCol.Text = "&Remove Condition";
            this.btnRemoveCol.UseVisualStyleBackColor = true;
            this.btnRemoveCol.Click += new System.EventHandler(this.btnRemoveCol_Click);
            // 
            // txtKeywordFrom
            // 
            this.txtKeywordFrom.AllowAlpha = true;
            this.txtKeywordFrom.AllowDot = true;
            this.txtKeywordFrom.AllowedCustomCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("txtKeywordFrom.AllowedCustomCharacters")));
            this.txtKeywordFrom.AllowNonASCII = false;
            this.txtKeywordFrom.AllowNumeric = true;
            this.txtKeywordFrom.AllowSpace = true;
            this.txtKeywordFrom.AllowSpecialChars = true;
            this.txtKeywordFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtKeywordFrom.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKeywordFrom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtKeywordFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtKeywordFrom.IsEmailID = false;
            this.txtKeywordFrom.IsEmailIdValid = false;
            this.txtKeywordFrom.Location = new System.Drawing.Point(130, 31);
            this.txtKeywordFrom.MaxLength = 255;
            this.txtKeywordFrom.Name = "txtKeywordFrom";
            this.txtKeywordFrom.Size = new System.Drawing.Size(183, 20);
            this.txtKeywordFrom.TabIndex = 6;
            // 
            // cboCondition
            // 
            this.cboCondition.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCondition.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cboCondition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboCondition.FormattingEnabled = true;
            this.cboCondition.Location = new System.Drawing.Point(427, 4);
            this.cboCondition.Name = "cboCondition";
            this.cboCondition.Size = new System.Drawing.Size(150, 20);
            this.cboCondition.TabIndex = 4;
            this.cboCondition.SelectedIndexChanged += new System.EventHandler(this.cboCondition_SelectedIndexChanged);
            // 
            // btnAddCol
            // 
            this.btnAddCol.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnAddCol.Location = new System.Drawing.Point(3, 94);
            this.btnAddCol.Name = "btnAddCol";
            this.btnAddCol.Size = new System.Drawing.Size(95, 23);
            this.btnAddCol.TabIndex = 11;
            this.btnAddCol.Text = "&Add Condition";
            this.btnAddCol.UseVisualStyleBackColor = true;
            this.btnAddCol.Click += new System.EventHandler(this.btnAddCol_Click);
            // 
            // lblKeywordFrom
            // 
            this.lblKeywordFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblKeywordFrom.AutoSize = true;
            this.lblKeywordFrom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblKeywordFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.lblKeywordFrom.Location = new System.Drawing.Point(28, 34);
            this.lblKeywordFrom.Name = "lblKeywordFrom";
            this.lblKeywordFrom.Size = new System.Drawing.Size(79, 12);
            this.lblKeywordFrom.TabIndex = 5;
            this.lblKeywordFrom.Text = "&Keyword From";
            // 
            // lblCondition
            // 
            this.lblCondition.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCondition.AutoSize = true;
            this.lblCondition.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCondition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.lblCondition.Location = new System.Drawing.Point(330, 8);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(89, 12);
            this.lblCondition.TabIndex = 3;
            this.lblCondition.Text = "Search Con&dition";
            // 
            // cboWhereCond
            // 
            this.cboWhereCond.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboWhereCond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWhereCond.Enabled = false;
            this.cboWhereCond.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cboWhereCond.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboWhereCond.FormattingEnabled = true;
            this.cboWhereCond.Items.AddRange(new object[] {
            "AND",
            "OR"});
            this.cboWhereCond.Location = new System.Drawing.Point(130, 57);
            this.cboWhereCond.Name = "cboWhereCond";
            this.cboWhereCond.Size = new System.Drawing.Size(53, 20);
            this.cboWhereCond.Sorted = true;
            this.cboWhereCond.TabIndex = 10;
            this.cboWhereCond.SelectedIndexChanged += new System.EventHandler(this.cboWhereCond_SelectedIndexChanged);
            // 
            // lblWhereCond
            // 
            this.lblWhereCond.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblWhereCond.AutoSize = true;
            this.lblWhereCond.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblWhereCond.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.lblWhereCond.Location = new System.Drawing.Point(28, 62);
            this.lblWhereCond.Name = "lblWhereCond";
            this.lblWhereCond.Size = new System.Drawing.Size(88, 12);
            this.lblWhereCond.TabIndex = 9;
            this.lblWhereCond.Text = "&Where Condition";
            // 
            // btnSearch
            // 
            this.btnSearch.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnSearch.Location = new System.Drawing.Point(3, 238);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(95, 23);
            this.btnSearch.TabIndex = 14;
            this.btnSearch.Text = "&Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // cboSearchBy
            // 
            this.cboSearchBy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboSearchBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchBy.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cboSearchBy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboSearchBy.FormattingEnabled = true;
            this.cboSearchBy.Location = new System.Drawing.Point(130, 4);
            this.cboSearchBy.Name = "cboSearchBy";
            this.cboSearchBy.Size = new System.Drawing.Size(150, 20);
            this.cboSearchBy.TabIndex = 2;
            this.cboSearchBy.SelectedIndexChanged += new System.EventHandler(this.cboSearchBy_SelectedIndexChanged);
            // 
            // txtKeywordTo
            // 
            this.txtKeywordTo.AllowAlpha = true;
            this.txtKeywordTo.AllowDot = true;
            this.txtKeywordTo.AllowedCustomCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("txtKeywordTo.AllowedCustomCharacters")));
            this.txtKeywordTo.AllowNonASCII = false;
            this.txtKeywordTo.AllowNumeric = true;
            this.txtKeywordTo.AllowSpace = true;
            this.txtKeywordTo.AllowSpecialChars = true;
            this.txtKeywordTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtKeywordTo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKeywordTo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtKeywordTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtKeywordTo.IsEmailID = false;
            this.txtKeywordTo.IsEmailIdValid = false;
            this.txtKeywordTo.Location = new System.Drawing.Point(427, 31);
            this.txtKeywordTo.MaxLength = 255;
            this.txtKeywordTo.Name = "txtKeywordTo";
            this.txtKeywordTo.Size = new System.Drawing.Size(183, 20);
            this.txtKeywordTo.TabIndex = 8;
            this.txtKeywordTo.Visible = false;
            // 
            // lblKeywordTo
            // 
            this.lblKeywordTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblKeywordTo.AutoSize = true;
            this.lblKeywordTo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblKeywordTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.lblKeywordTo.Location = new System.Drawing.Point(330, 34);
            this.lblKeywordTo.Name = "lblKeywordTo";
            this.lblKeywordTo.Size = new System.Drawing.Size(66, 12);
            this.lblKeywordTo.TabIndex = 7;
            this.lblKeywordTo.Text = "Keyword &To";
            this.lblKeywordTo.Visible = false;
            // 
            // lblSearchBy
            // 
            this.lblSearchBy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSearchBy.AutoSize = true;
            this.lblSearchBy.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSearchBy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.lblSearchBy.Location = new System.Drawing.Point(28, 8);
            this.lblSearchBy.Name = "lblSearchBy";
            this.lblSearchBy.Size = new System.Drawing.Size(55, 12);
            this.lblSearchBy.TabIndex = 1;
            this.lblSearchBy.Text = "Search &By";
            // 
            // pnlSearchType
            // 
            this.pnlSearchType.Controls.Add(this.cboSearchType);
            this.pnlSearchType.Controls.Add(this.lblSearchType);
            this.pnlSearchType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearchType.Location = new System.Drawing.Point(0, 0);
            this.pnlSearchType.Name = "pnlSearchType";
            this.pnlSearchType.Size = new System.Drawing.Size(640, 35);
            this.pnlSearchType.TabIndex = 0;
            this.pnlSearchType.Visible = false;
            // 
            // cboSearchType
            // 
            this.cboSearchType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cboSearchType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboSearchType.FormattingEnabled = true;
            this.cboSearchType.Location = new System.Drawing.Point(131, 12);
            this.cboSearchType.Name = "cboSearchType";
            this.cboSearchType.Size = new System.Drawing.Size(121, 20);
            this.cboSearchType.TabIndex = 1;
            this.cboSearchType.SelectedIndexChanged += new System.EventHandler(this.cboSearchType_SelectedIndexChanged);
            // 
            // lblSearchType
            // 
            this.lblSearchType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSearchType.AutoSize = true;
            this.lblSearchType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSearchType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.lblSearchType.Location = new System.Drawing.Point(28, 17);
            this.lblSearchType.Name = "lblSearchType";
            this.lblSearchType.Size = new System.Drawing.Size(67, 12);
            this.lblSearchType.TabIndex = 0;
            this.lblSearchType.Text = "Search Type";
            // 
            // pnlSelectCancel
            // 
            this.pnlSelectCancel.Controls.Add(this.btnCancel);
            this.pnlSelectCancel.Controls.Add(this.btnSelect);
            this.pnlSelectCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSelectCancel.Location = new System.Drawing.Point(0, 565);
            this.pnlSelectCancel.Name = "pnlSelectCancel";
            this.pnlSelectCancel.Size = new System.Drawing.Size(640, 37);
            this.pnlSelectCancel.TabIndex = 4;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(323, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSelect.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnSelect.Location = new System.Drawing.Point(222, 3);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(95, 23);
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "Se&lect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblError.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblError.Location = new System.Drawing.Point(0, 322);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(156, 12);
            this.lblError.TabIndex = 2;
            this.lblError.Text = "Error Message to be displayed";
            this.lblError.Visible = false;
            // 
            // pnlData
            // 
            this.pnlData.Controls.Add(this.bnData);
            this.pnlData.Controls.Add(this.dgData);
            this.pnlData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlData.Location = new System.Drawing.Point(0, 334);
            this.pnlData.Name = "pnlData";
            this.pnlData.Size = new System.Drawing.Size(640, 231);
            this.pnlData.TabIndex = 3;
            // 
            // bnData
            // 
            this.bnData.AddNewItem = null;
            this.bnData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnData.AutoSize = false;
            this.bnData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
            this.bnData.DeleteItem = null;
            this.bnData.Dock = System.Windows.Forms.DockStyle.None;
            this.bnData.Location = new System.Drawing.Point(421, 203);
            this.bnData.Name = "bnData";
            this.bnData.Size = new System.Drawing.Size(219, 25);
            this.bnData.TabIndex = 1;
            this.bnData.Text = "ftBindingNavigator1";
            // 
            // dgData
            // 
            this.dgData.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this.dgData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgData.AllowEditing = false;
            this.dgData.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Columns;
            this.dgData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgData.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromTop;
            this.dgData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dgData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.dgData.ColumnInfo = "4,0,0,0,0,85,Columns:0{Width:30;}\t";
            this.dgData.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Solid;
            this.dgData.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dgData.ForeColor = System.Drawing.Color.Black;
            this.dgData.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
            this.dgData.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDownWithoutWrap;
            this.dgData.Location = new System.Drawing.Point(3, 3);
            this.dgData.Name = "dgData";
            this.dgData.Rows.Count = 1;
            this.dgData.Rows.DefaultSize = 17;
            this.dgData.Rows.MinSize = 25;
            this.dgData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.dgData.Size = new System.Drawing.Size(634, 197);
            this.dgData.StyleInfo = resources.GetString("dgData.StyleInfo");
            this.dgData.TabIndex = 0;
            this.dgData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgData_AfterEdit);
            this.dgData.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgData_KeyUp);
            this.dgData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgData_BeforeEdit);
            // 
            // frmEhastaksharSearch
            // 
            this.AcceptButton = this.btnSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(640, 602);
            this.Controls.Add(this.pnlData);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlSearchType);
            this.Controls.Add(this.pnlSelectCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEhastaksharSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search";
            this.Shown += new System.EventHandler(this.frmEhastaksharSearch_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEhastaksharSearch_FormClosing);
            this.Load += new System.EventHandler(this.frmEhastaksharSearch_Load);
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstSearchCriteria)).EndInit();
            this.pnlSearchType.ResumeLayout(false);
            this.pnlSearchType.PerformLayout();
            this.pnlSelectCancel.ResumeLayout(false);
            this.pnlData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bnData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Field Declarations

        /// <summary>
        /// Callback signature for the single notification the dialog sends: a table of selected
        /// rows, or an error message with a return code.
        /// </summary>
        public delegate void dlgAfterUserAction(object sender, EhastaksharSearchEventArgs e);
        /// <summary>
        /// Raised only through RaiseUserEvent, except for direct subscriber checks in
        /// btnSelect_Click. Errors arrive with -1 and a null table; selection and plain close
        /// arrive with 0.
        /// </summary>
        public event dlgAfterUserAction AfterUserAction;

        #region Private - Required Designer Variable
        /// <summary>
        /// Holds components created with the container, such as bnData, so Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region Private - Controls

        private EhastaksharCommon.CustomControls.FTPanel pnlSelectCancel;
        private EhastaksharCommon.CustomControls.FTPanel pnlSearchType;
        private EhastaksharCommon.CustomControls.FTPanel pnlSearch;
        private EhastaksharCommon.CustomControls.FTLabel lblSearchType;
        private EhastaksharCommon.CustomControls.FTComboBox cboSearchType;
        private EhastaksharCommon.CustomControls.FTButton btnCancel;
        private EhastaksharCommon.CustomControls.FTButton btnSelect;
        private EhastaksharCommon.CustomControls.FTButton btnSearch;
        private EhastaksharCommon.CustomControls.FTButton btnRemoveCol;
        private EhastaksharCommon.CustomControls.FTButton btnAddCol;
        /// <summary>
        /// AND/OR joiner applied to every criterion after the first; its Text is sent as a single
        /// value to FetchData.
        /// </summary>
        private EhastaksharCommon.CustomControls.FTComboBox cboWhereCond;
        private EhastaksharCommon.CustomControls.FTTextBox txtKeywordTo;
        private EhastaksharCommon.CustomControls.FTTextBox txtKeywordFrom;
        private EhastaksharCommon.CustomControls.FTLabel lblKeywordTo;
        private EhastaksharCommon.CustomControls.FTLabel lblWhereCond;
        private EhastaksharCommon.CustomControls.FTLabel lblKeywordFrom;
        private EhastaksharCommon.CustomControls.FTComboBox cboCondition;
        private EhastaksharCommon.CustomControls.FTLabel lblCondition;
        private EhastaksharCommon.CustomControls.FTComboBox cboSearchBy;
        private EhastaksharCommon.CustomControls.FTLabel lblSearchBy;
        /// <summary>
        /// One row per criterion, with columns titled AND/OR;By;Condition;Keyword From;Keyword To
        /// in Load; it holds display text only, while the matching codes sit in m_dicSearchIndex.
        /// </summary>
        private C1.Win.C1List.C1List lstSearchCriteria;
        /// <summary>
        /// Select-all box; the grid handlers also set it programmatically to reflect whether every
        /// row is ticked.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSelectDeSelect;
        /// <summary>
        /// Shown with a message when a search returns no rows, and hidden again when one returns
        /// data.
        /// </summary>
        private EhastaksharCommon.CustomControls.FTLabel lblError;
        private EhastaksharCommon.CustomControls.FTPanel pnlData;
        /// <summary>
        /// Navigator bound to the same m_bsDataMgmt as the grid, so paging and the grid stay in
        /// step.
        /// </summary>
        private EhastaksharCommon.CustomControls.FTBindingNavigator bnData;
        /// <summary>
        /// Result grid; after FillGrid, column 0 is the boolean Select column and row 0 is the
        /// header, so data rows start at index 1.
        /// </summary>
        private EhastaksharCommon.CustomControls.FTDataGrid dgData;
        #endregion

        #region Private - Variables
        /// <summary>
        /// Marks which handler is running so that others triggered as side effects can return
        /// early; every handler that sets it puts it back to NONE when it ends.
        /// </summary>
        public enum Operations : int
        {
            /// <summary>
            /// Idle state; dgData_BeforeEdit and dgData_AfterEdit act only in this state.
            /// </summary>
            NONE = 0,
            /// <summary>
            /// Set for the whole of Load. It makes SetData reset the ALL-mode selection, makes
            /// GetSearchData add the preset criterion, and makes cboSearchType_SelectedIndexChanged
            /// ignore the selections FillDropDowns makes.
            /// </summary>
            FORM_LOAD = 1,
            BTN_SEARCH = 2,
            CHK_SELECT = 3,
            GRD_CELLCHANGED = 4,
            GRD_AFTEREDIT = 5
        }

        //For clients table
        private int m_iDispClntCols = 3;
        //For scrip table
        private int m_iDispScrpCols = 9;
        //For customer table
        private int m_iDispCustCols = 2;
        //For Family table
        private int m_iDispFmlyCols = 2;
        //For Group table
        private int m_iDispGrupCols = 2;
        //For PAN table
        private int m_iDispPANCols = 3;
        //For DP table
        private int m_iDispDPCols = 4;
        //For ACCT table
        private int m_iDispAcctCols = 2;
        //For Sub Broker table
        private int m_iDispSubBrokCols = 2;
        //For Branch table
        private int m_iDispBranchCols = 2;
        //For Profile table
        private int m_iDispProfileCols = 2;

        /// <summary>
        /// Current Operations value shared by all event handlers as a re-entrancy guard.
        /// </summary>
        private Operations m_enumOperation;
        //
        private string m_sMsgBoxTitle = "";
        /// <summary>
        /// One-letter input mode code from SetData: A for ALL, D for DYNAMIC, F for FIXED, or empty
        /// for any other value; passed first to FetchData.
        /// </summary>
        private string m_sDefInputType = "";
        /// <summary>
        /// Short search-type code such as CLNT or GRUP. It is sent to FillData and FetchData and
        /// also used as the SearchType row filter value for the Search By lists.
        /// </summary>
        private string m_sDefSearchType = "";
        /// <summary>
        /// Preset Search By code. Load matches it against the second column of each cboSearchBy
        /// row, not against the displayed text.
        /// </summary>
        private string m_sDefSearchBy = "";
        /// <summary>
        /// Two-letter condition code from SetData, matched in Load against the second column of
        /// each cboCondition row.
        /// </summary>
        private string m_sDefCondition = "";
        /// <summary>
        /// Preset keywords that Load copies into the text boxes when GetData is true. SetData
        /// blanks them in ALL mode.
        /// </summary>
        private string m_sDefKeywordFrom = "";
        private string m_sDefKeywordTo = "";
        /// <summary>
        /// Query text sent to FetchData on every search; ValidateCallerData requires it only for
        /// DYNAMIC input.
        /// </summary>
        private string m_sDefSQLQuery = "";
        //
        private int m_iDefDisplayCols;
        /// <summary>
        /// When true, Load runs the preset search at once instead of waiting for the user. SetData
        /// forces it false in ALL mode.
        /// </summary>
        private bool m_bDefGetData;
        private InputTypes m_enumInputType;
        private SearchTypes m_enumSearchType;
        private Conditions m_enumCondition;
        private SearchSelectionModes m_enumSelection;
        /// <summary>
        /// Latch read by RaiseUserEvent. Once an event has been raised, it stays true and
        /// suppresses further events, including the one from FormClosing.
        /// </summary>
        private bool m_bRaiseError;
        /// <summary>
        /// When true and GetData is on, Load returns the first row whose SearchOnColumnName value
        /// matches KeywordFrom, without user input.
        /// </summary>
        private bool m_bolRetOnFirstMatch;
        /// <summary>
        /// Name of the grid column searched for KeywordFrom when ReturnOnFirstMatch is set; if the
        /// grid has no such column, no auto-return happens.
        /// </summary>
        private string m_sSearchOnColumnName;
        /// <summary>
        /// Word placed before "Help" in the title for DYNAMIC input.
        /// </summary>
        private string m_sDynamicHelpTitleWord;

        /// <summary>
        /// Search By and Condition codes for each criterion, keyed by 1-based list position.
        /// btnAddCol_Click stores each new entry at the new ListCount. FillSearchTable reads key
        /// i+1 for list row i. btnRemoveCol_Click shifts later keys down, so the keys always stay
        /// aligned with the list rows.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> m_dicSearchIndex = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>
        /// Data access object. FillData supplies the combo contents and FetchData the search
        /// results.
        /// </summary>
        private CEhastaksharSearch m_objEhastaksharSearch = new CEhastaksharSearch();
        /// <summary>
        /// Second table from the first FillData call in ALL mode, holding the Search By options for
        /// all search types. cboSearchType_SelectedIndexChanged filters it by type.
        /// </summary>
        private DataTable m_dtFillData = new DataTable();
        /// <summary>
        /// Binding source shared by dgData and bnData; btnSelect_Click reads its DataSource to find
        /// the rows the user ticked.
        /// </summary>
        private BindingSource m_bsDataMgmt = new BindingSource();

        #endregion

        #endregion

        #region Ctor

        /// <summary>
        /// The caller is expected to set the properties after construction and before the form is
        /// shown, because all of the logic runs in Load.
        /// </summary>
        public frmEhastaksharSearch()
        {
            // Creates the controls before anything touches them.
            InitializeComponent();

            this.ShowInTaskbar = false;
            // Auto-return on first match is off unless the caller turns it on.
            m_bolRetOnFirstMatch = false;
        }

        #endregion

        #region Properties

        //Bool
        public bool GetData
        {
            // Turns on the immediate search at load. It is required for DYNAMIC input and, for
            // FIXED input, makes SearchBy, Condition and KeywordFrom mandatory.
            get { return m_bDefGetData; }
            set { m_bDefGetData = value; }
        }

        //Enums
        public InputTypes InputType
        {
            // Chooses the load path: ALL lets the user pick the search type, FIXED uses
            // SearchType, and DYNAMIC runs SQLQuery directly.
            get { return m_enumInputType; }
            set { m_enumInputType = value; }
        }
        public SearchTypes SearchType
        {
            // Drives the code sent to the service, the default number of visible columns and, for
            // CLIENT and GROUP, the column captions.
            get { return m_enumSearchType; }
            set { m_enumSearchType = value; }
        }
        public Conditions Condition
        {
            // SetData maps this to a two-letter code; BETWEEN also makes KeywordTo mandatory for
            // FIXED preset searches.
            get { return m_enumCondition; }
            set { m_enumCondition = value; }
        }
        public SearchSelectionModes SearchSelectionMode
        {
            // SINGLE_SELECTION keeps at most one ticked row and disables select-all; any other
            // mode allows many rows to be ticked.
            get { return m_enumSelection; }
            set { m_enumSelection = value; }
        }

        //Int
        public int DisplayCols
        {
            // Write-only column count. SetData overwrites it for CLIENT, GROUP, CUSTODIAN, FAMILY,
            // SCRIP and PAN, so a caller value survives only for other search types.
            set { m_iDefDisplayCols = value; }
        }

        //Strings
        public string SearchBy
        {
            get { return m_sDefSearchBy; }
            set { m_sDefSearchBy = value; }
        }
        public string KeywordFrom
        {
            get { return m_sDefKeywordFrom; }
            set { m_sDefKeywordFrom = value; }
        }
        public string KeywordTo
        {
            get { return m_sDefKeywordTo; }
            set { m_sDefKeywordTo = value; }
        }
        public string SQLQuery
        {
            // Free query text; the dialog does not inspect it, it only passes it on to FetchData.
            get { return m_sDefSQLQuery; }
            set { m_sDefSQLQuery = value; }
        }
        public bool ReturnOnFirstMatch
        {
            get { return m_bolRetOnFirstMatch; }
            set { m_bolRetOnFirstMatch = value; }
        }
        public string SearchOnColumnName
        {
            // Must name a column present in the fetched data for ReturnOnFirstMatch to have any
            // effect.
            get { return m_sSearchOnColumnName; }
            set { m_sSearchOnColumnName = value; }
        }
        public string DynamicHelpTitleWord
        {
            // For example, "Client" gives the title "Client Help", while null or empty gives just
            // "Help".
            get { return m_sDynamicHelpTitleWord; }
            set { m_sDynamicHelpTitleWord = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks that the caller's property combination fits InputType. It stops at the first
        /// problem, appends a message to p_rsErrorMsg for the log and raises an error event, then
        /// returns -1; it returns 0 when all checks pass. Because the event here sets the
        /// m_bRaiseError latch, the caller's own later "Error while searching data" event is
        /// suppressed, and the subscriber sees this more specific message instead.
        /// </summary>
        private long ValidateCallerData(ref string p_rsErrorMsg)
        {
            switch (m_enumInputType)
            {
                // DYNAMIC input needs both GetData and a query, since there are no criteria
                // controls to fall back on.
                case InputTypes.DYNAMIC:
                    if (!m_bDefGetData)
                    {
                        p_rsErrorMsg += "Validation Failed: GetData property must be set to true for DYNAMIC InputType.";
                        RaiseUserEvent(null, "GetData property must be set to true for DYNAMIC InputType.", -1);
                        return -1;
                    }
                    if (m_sDefSQLQuery.Equals(""))
                    {
                        p_rsErrorMsg += "Validation Failed: SQLQuery property not specified."; 
                        RaiseUserEvent(null, "SQLQuery property not specified.", -1);
                        return -1;
                    }
                    break;
                // FIXED input always needs a search type. The criterion values are checked only
                // when a preset search runs at load.
                case InputTypes.FIXED:
                    if (m_enumSearchType.Equals(SearchTypes.NONE))
                    {
                        p_rsErrorMsg += "Validation Failed: SearchType property not specified.";
                        RaiseUserEvent(null, "SearchType property not specified.", -1); 
                        return -1;
                    }

                    if (m_bDefGetData.Equals(true))
                    {
                        if (m_sDefSearchBy.Equals(""))
                        {
                            p_rsErrorMsg += "Validation Failed: SearchBy property not specified.";
                            RaiseUserEvent(null, "SearchBy property not specified.", -1);
                            return -1;
                        }
                        if (m_enumCondition.Equals(Conditions.NONE))
                        {
                            p_rsErrorMsg += "Validation Failed: Condition property not specified.";
                            RaiseUserEvent(null, "Condition property not specified.", -1);
                            return -1;
                        }
                        if (m_sDefKeywordFrom.Equals(""))
                        {
                            p_rsErrorMsg += "Validation Failed: KeywordFrom property not specified.";
                            RaiseUserEvent(null, "KeywordFrom property not specified.", -1);
                            return -1;
                        }
                        // A range condition needs both bounds; for any other condition KeywordTo
                        // may stay empty.
                        if (m_enumCondition.Equals(Conditions.BETWEEN) && m_sDefKeywordTo.Equals(""))
                        {
                            p_rsErrorMsg += "Validation Failed: KeywordTo property not specified.";
                            RaiseUserEvent(null, "KeywordTo property not specified.", -1);
                            return -1;
                        }
                    }
                    break;
                // ALL input needs nothing from the caller because the user picks everything on the
                // form.
                case InputTypes.ALL:
                    break;
                // Any InputType value other than DYNAMIC, FIXED or ALL is rejected.
                default:
                    p_rsErrorMsg += "Validation Failed: Input property not specified.";
                    RaiseUserEvent(null, "Input property not specified.", -1);
                    return -1;
            }

            return 0;
        }

        /// <summary>
        /// Resets only the keyword boxes, so the Search By and Condition choices stay set for
        /// entering the next similar criterion.
        /// </summary>
        private void Clear()
        {
            txtKeywordFrom.Text = "";
            txtKeywordTo.Text = "";
        }

        /// <summary>
        /// Shows or hides the search-type panel and enables or disables every criteria input
        /// together. The grid and the select-all box are not touched, so DYNAMIC mode still allows
        /// picking from results.
        /// </summary>
        private void EnableDisableControl(bool p_vbolEnableDisable)
        {
            if (p_vbolEnableDisable.Equals(true))
            {
                pnlSearchType.Visible = true;
            }
            else
            {
                pnlSearchType.Visible = false;
            }
            lblSearchType.Enabled = p_vbolEnableDisable;
            cboSearchType.Enabled = p_vbolEnableDisable;
            lblSearchBy.Enabled = p_vbolEnableDisable;
            cboSearchBy.Enabled = p_vbolEnableDisable;
            lblCondition.Enabled = p_vbolEnableDisable;
            cboCondition.Enabled = p_vbolEnableDisable;
            lblKeywordFrom.Enabled = p_vbolEnableDisable;
            txtKeywordFrom.Enabled = p_vbolEnableDisable;
            lblKeywordTo.Enabled = p_vbolEnableDisable;
            txtKeywordTo.Enabled = p_vbolEnableDisable;
            lblWhereCond.Enabled = p_vbolEnableDisable;
            cboWhereCond.Enabled = p_vbolEnableDisable;
            btnAddCol.Enabled = p_vbolEnableDisable;
            btnRemoveCol.Enabled = p_vbolEnableDisable;
            btnSearch.Enabled = p_vbolEnableDisable;
        }

        /// <summary>
        /// Validates the single criterion being added. It checks in a fixed order, shows the first
        /// missing item, focuses that control and returns -1; it returns 0 when all checks pass.
        /// The search type is required only in ALL mode, and the where condition only while its
        /// combo is enabled.
        /// </summary>
        private long ValidateFields()
        {
            if (m_enumInputType == InputTypes.ALL && (cboSearchType.Text.Equals("")))
            {
                MessageBox.Show("Please specify search type.", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                cboSearchType.Focus();
                return -1;
            }
            else if (cboSearchBy.Text.Equals(""))
            {
                MessageBox.Show("Please specify search by.", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                cboSearchBy.Focus();
                return -1;
            }
            else if (cboCondition.Text.Equals(""))
            {
                MessageBox.Show("Please specify condition.", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                cboCondition.Focus();
                return -1;
            }
            else if (txtKeywordFrom.Text.Trim().Equals(""))
            {
                // The message names "keyword from" only when a range is being entered, matching
                // the label switch in cboCondition_SelectedIndexChanged.
                if (cboCondition.Text.Equals("BETWEEN"))
                {
                    MessageBox.Show("Please specify keyword from.", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Please specify keyword.", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                txtKeywordFrom.Text = "";
                txtKeywordFrom.Focus();
                return -1;
            }
            else if (cboCondition.Text.Equals("BETWEEN") && txtKeywordTo.Text.Trim().Equals(""))
            {
                MessageBox.Show("Please specify keyword to.", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtKeywordTo.Text = "";
                txtKeywordTo.Focus();
                return -1;
            }
            else if (cboWhereCond.Text.Equals("") && cboWhereCond.Enabled)
            {
                MessageBox.Show("Please specify where condition.", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                cboWhereCond.Focus();
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Turns the enum properties into the codes and control state used by FetchData. The first
        /// switch sets up the mode, the second gives the search-type code and column count, and the
        /// third gives the condition code. It runs at Load and again in btnSearch_Click, so in ALL
        /// mode the search type then comes from cboSearchType_SelectedIndexChanged.
        /// </summary>
        private void SetData()
        {
            switch (m_enumInputType)
            {
                case InputTypes.ALL:
                    EnableDisableControl(true);
                    pnlSearchType.Visible = true;
                    m_sDefInputType = "A";
                    // Only at load is the ALL-mode type and Search By wiped; on later searches the
                    // user's type choice must be kept.
                    if (m_enumOperation.Equals(Operations.FORM_LOAD))
                    {
                        m_enumSearchType = SearchTypes.NONE;
                        m_sDefSearchBy = "";
                    }
                    m_sDefKeywordFrom = "";
                    m_sDefKeywordTo = "";
                    // ALL mode never runs a preset search, so Load takes the branch that clears
                    // the combos instead of adding a criterion.
                    m_bDefGetData = false;
                    break;

                // DYNAMIC input ignores the criteria entirely; the fields are blanked and the
                // controls disabled because only SQLQuery matters.
                case InputTypes.DYNAMIC:
                    EnableDisableControl(false);
                    m_sDefInputType = "D";
                    m_enumSearchType = SearchTypes.NONE;
                    m_sDefSearchBy = "";
                    m_enumCondition = Conditions.NONE;
                    m_sDefKeywordTo = "";
                    break;

                case InputTypes.FIXED:
                    pnlSearchType.Visible = false;
                    m_sDefInputType = "F";
                    break;
                default:
                    m_sDefInputType = "";
                    break;
            }

            // Each known type also sets the default visible-column count. NONE and any other type
            // leave m_iDefDisplayCols as DisplayCols or an earlier search left it.
            switch (m_enumSearchType)
            {
                case SearchTypes.CLIENT:
                    m_sDefSearchType = "CLNT";
                    m_iDefDisplayCols = m_iDispClntCols;
                    break;

                case SearchTypes.GROUP:
                    m_sDefSearchType = "GRUP";
                    m_iDefDisplayCols = m_iDispGrupCols;
                    break;

                case SearchTypes.CUSTODIAN:
                    m_sDefSearchType = "CUST";
                    m_iDefDisplayCols = m_iDispCustCols;
                    break;

                case SearchTypes.FAMILY:
                    m_sDefSearchType = "FMLY";
                    m_iDefDisplayCols = m_iDispFmlyCols;
                    break;

                case SearchTypes.SCRIP:
                    m_sDefSearchType = "SCRP";
                    m_iDefDisplayCols = m_iDispScrpCols;
                    break;

                case SearchTypes.PAN:
                    m_sDefSearchType = "PAN";
                    m_iDefDisplayCols = m_iDispPANCols;
                    break;

                case SearchTypes.NONE:
                    m_sDefSearchType = "NONE";
                    break;

                default:
                    m_sDefSearchType = "";
                    break;
            }

            // For example, Conditions.BEGINWITH becomes "BW", which Load then looks up in the
            // second column of the condition rows.
            switch (m_enumCondition)
            {
                case Conditions.EQUALS:
                    m_sDefCondition = "EQ";
                    break;

                case Conditions.BEGINWITH:
                    m_sDefCondition = "BW";
                    break;

                case Conditions.ENDWITH:
                    m_sDefCondition = "EW";
                    break;

                case Conditions.CONTAIN:
                    m_sDefCondition = "CT";
                    break;

                case Conditions.BETWEEN:
                    m_sDefCondition = "BT";
                    break;

                case Conditions.NONE:
                    m_sDefCondition = "NN";
                    break;

                default:
                    m_sDefCondition = "";
                    break;
            }
        }

        /// <summary>
        /// Loads the combo contents through FillData. In ALL mode it first fills cboSearchType,
        /// keeps the all-types Search By table, then calls FillData again with the first type's
        /// code to obtain the condition rows. In other modes one call supplies both the Search By
        /// rows, filtered by type, and the condition rows. It returns -1 if any call fails or
        /// throws.
        /// </summary>
        private long FillDropDowns()
        {
            DataSet l_dsData = new DataSet();
            string l_sMsg = "";
            long l_lStatus = -1;

            try
            {
                l_lStatus = m_objEhastaksharSearch.FillData(m_sDefSearchType, ref l_dsData, ref l_sMsg);

                if (l_lStatus != 0)
                {
                    return -1;
                }

                // Runs only when the form must let the user pick the type;
                // cboSearchType_SelectedIndexChanged ignores the selections made here because
                // m_enumOperation is still FORM_LOAD.
                if (m_enumInputType.Equals(InputTypes.ALL) && l_dsData.Tables.Count > 0)
                {
                    cboSearchType.DataSource = l_dsData.Tables[0];
                    cboSearchType.ValueMember = "SearchType";
                    cboSearchType.DisplayMember = "SearchTypeDispText";

                    if (cboSearchType.Items.Count > 0)
                    {
                        cboSearchType.SelectedIndex = 0;
                    }

                    // Only CLNT and GRUP are mapped here; any other first type leaves the enum at
                    // NONE, although the next line still takes the code from the combo.
                    switch (cboSearchType.SelectedValue.ToString())
                    {
                        case "CLNT":
                            m_enumSearchType = SearchTypes.CLIENT;
                            break;

                        case "GRUP":
                            m_enumSearchType = SearchTypes.GROUP;
                            break;

                        default:
                            m_enumSearchType = SearchTypes.NONE;
                            m_sDefSearchType = "NONE";
                            break;
                    }

                    m_sDefSearchType = cboSearchType.SelectedValue.ToString();

                    // The all-types Search By table is kept for later per-type filtering, because
                    // cboSearchBy is not filled in ALL mode until a type is chosen.
                    if (l_dsData.Tables.Count >= 2)
                    {
                        m_dtFillData = l_dsData.Tables[1];
                    }

                    l_dsData = new DataSet();

                    l_lStatus = m_objEhastaksharSearch.FillData(m_sDefSearchType, ref l_dsData, ref l_sMsg);

                    if (l_lStatus != 0)
                    {
                        return -1;
                    }

                    // Leaves no type selected, so ValidateFields forces the user to pick one.
                    cboSearchType.SelectedIndex = -1;
                }

                if (l_dsData.Tables.Count > 0 && m_sDefSearchType != "" && m_sDefSearchType != "NONE")
                {
                    // In ALL mode cboSearchBy is filled later per type, so here it is filled only
                    // for a fixed type, from rows whose SearchType equals the type code.
                    if (!m_enumInputType.Equals(InputTypes.ALL))
                    {
                        l_dsData.Tables[0].DefaultView.RowFilter = "SearchType = '" + m_sDefSearchType + "'";
                        cboSearchBy.DataSource = l_dsData.Tables[0].DefaultView.ToTable();
                        cboSearchBy.ValueMember = "SearchCode";
                        cboSearchBy.DisplayMember = "SearchDispText";
                    }

                    // The default view is shared, so each filter is cleared after ToTable has
                    // copied the rows it needs; otherwise the next filter would start from a
                    // filtered view.
                    l_dsData.Tables[0].DefaultView.RowFilter = "";

                    // Condition choices are the rows tagged with the type OPRT, shared by every
                    // search type.
                    l_dsData.Tables[0].DefaultView.RowFilter = "SearchType = 'OPRT'";
                    cboCondition.DataSource = l_dsData.Tables[0].DefaultView.ToTable();
                    cboCondition.ValueMember = "SearchCode";
                    cboCondition.DisplayMember = "SearchDispText";

                    l_dsData.Tables[0].DefaultView.RowFilter = "";

                    // Starts with no condition chosen, so the keyword labels and the Keyword To
                    // box are not left in the BETWEEN layout.
                    cboCondition.SelectedIndex = -1;
                }
            }
            catch (Exception e)
            {
                RaiseUserEvent(null, "Error while searching the data", -1);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Copies each list row into p_refdtSearch: the display text comes from the list columns by
        /// caption, and the codes come from m_dicSearchIndex under key i+1. A row without a
        /// dictionary entry keeps null codes. The AND/OR column is not copied, because FillGrid
        /// sends a single where condition for the whole search. It always returns 0.
        /// </summary>
        private long FillSearchTable(ref DataTable p_refdtSearch)
        {
            Dictionary<string, string> l_dicValues = new Dictionary<string, string>();

            for (int i = 0; i < lstSearchCriteria.ListCount; i++)
            {
                DataRow dr = p_refdtSearch.NewRow();
                dr["SearchByText"] = lstSearchCriteria.GetItemText(i, "By");
                dr["ConditionText"] = lstSearchCriteria.GetItemText(i, "Condition");
                dr["KeywordFrom"] = lstSearchCriteria.GetItemText(i, "Keyword From");
                dr["KeywordTo"] = lstSearchCriteria.GetItemText(i, "Keyword To");

                if (m_dicSearchIndex.ContainsKey(i + 1))
                {
                    l_dicValues = m_dicSearchIndex[i + 1];

                    dr["SearchByValue"] = l_dicValues["SearchByValue"];
                    dr["ConditionValue"] = l_dicValues["ConditionValue"];
                }
                p_refdtSearch.Rows.Add(dr);
            }

            return 0;
        }

        /// <summary>
        /// Adds the Updatable flag, set to Y, to the extended properties of the two code columns
        /// and the two keyword columns, leaving the text columns unflagged. It then has the shared
        /// CCommon helper build the XML for an update operation with short dates. Each flag is
        /// checked before it is added, so calling this again on the same table does not hit a
        /// duplicate key.
        /// </summary>
        private long PrepareXML(DataTable p_vdtSearchData, ref string p_rsXMLData)
        {
            if (!p_vdtSearchData.Columns["SearchByValue"].ExtendedProperties.Contains("Updatable"))
            {
                p_vdtSearchData.Columns["SearchByValue"].ExtendedProperties.Add("Updatable", "Y");
            }

            if (!p_vdtSearchData.Columns["ConditionValue"].ExtendedProperties.Contains("Updatable"))
            {
                p_vdtSearchData.Columns["ConditionValue"].ExtendedProperties.Add("Updatable", "Y");
            }

            if (!p_vdtSearchData.Columns["KeywordFrom"].ExtendedProperties.Contains("Updatable"))
            {
                p_vdtSearchData.Columns["KeywordFrom"].ExtendedProperties.Add("Updatable", "Y");
            }

            if (!p_vdtSearchData.Columns["KeywordTo"].ExtendedProperties.Contains("Updatable"))
            {
                p_vdtSearchData.Columns["KeywordTo"].ExtendedProperties.Add("Updatable", "Y");
            }

            p_rsXMLData = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).PrepareXML(DBOperation.Update, DateFormat.ShortDate, p_vdtSearchData);
            
            return 0;
        }

        /// <summary>
        /// Runs one search and binds the results. It unbinds the grid, builds the criteria XML
        /// except for DYNAMIC input, where p_vdtSearchData is null, and calls FetchData. An empty
        /// result clears the grid and shows lblError but still returns 0. Otherwise it adds a
        /// Select column, binds through m_bsDataMgmt, and limits which columns are visible and
        /// editable. It returns -1 if FetchData fails or binding throws. If FetchData returns no
        /// table at all, it returns 0 with the grid left unbound.
        /// </summary>
        private long FillGrid(DataTable p_vdtSearchData)
        {
            string l_sMsg = "";
            string l_sXMLData = "";
            long l_lStatus = -1;

            // Unbinding first means a failed or empty search never leaves earlier results on
            // screen.
            dgData.DataSource = null;
            bnData.BindingSource = null;

            if (!m_enumInputType.Equals(InputTypes.DYNAMIC))
            {
                if (PrepareXML(p_vdtSearchData, ref l_sXMLData) != 0)
                    return -1;
            }

            DataSet l_dsData = new DataSet();

            l_lStatus = m_objEhastaksharSearch.FetchData(m_sDefInputType, m_sDefSearchType, l_sXMLData, cboWhereCond.Text, m_sDefSQLQuery, ref l_dsData, ref l_sMsg);

            if (l_lStatus != 0)
            {
                return -1;
            }
            try
            {
                if (l_dsData.Tables.Count > 0)
                {
                    if (l_dsData.Tables[0].Rows.Count <= 0)
                    {
                        chkSelectDeSelect.Checked = false;
                        chkSelectDeSelect.Enabled = false;
                        // Keeps only the header row, because Rows.Count includes it.
                        if (dgData.Rows.Count > 1)
                        {
                            dgData.Rows.RemoveRange(1, dgData.Rows.Count - 1);
                        }
                        dgData.Enabled = false;
                        lblError.Visible = true;
                        lblError.Text = "No record found for given search criteria";
                        return 0;
                    }
                    else
                    {
                        lblError.Visible = false;
                    }

                    // Unbound boolean column, false by default, that records the user's picks;
                    // btnSelect_Click later filters on "Select = true".
                    DataColumn dcol = new DataColumn("Select", System.Type.GetType("System.Boolean"));
                    dcol.DefaultValue = false;
                    l_dsData.Tables[0].Columns.Add(dcol);

                    m_bsDataMgmt.DataSource = l_dsData.Tables[0];
                    dgData.DataSource = m_bsDataMgmt;

                    // The Select column is moved to index 0 because every handler reads and writes
                    // the tick through column 0.
                    dgData.Cols["Select"].Move(0);
                    dgData.Cols["Select"].AllowSorting = false;
                    dgData.AllowEditing = true;

                    // Only the Select column stays editable, so the fetched values cannot be
                    // changed in the grid.
                    for (int i = 1; i < dgData.Cols.Count; i++)
                    {
                        dgData.Cols[i].AllowEditing = false;
                    }

                    bnData.BindingSource = m_bsDataMgmt;

                    //Hide all columns by default
                    for (int i = 1; i < dgData.Cols.Count && m_iDefDisplayCols > 0; i++)
                    {
                        dgData.Cols[i].Visible = false;
                    }

                    //Display only desired number of columns
                    for (int i = 1; i <= m_iDefDisplayCols && i < dgData.Cols.Count; i++)
                    {
                        dgData.Cols[i].Visible = true;
                    }

                    // Select-all makes sense only when several rows may be ticked.
                    if (m_enumSelection != SearchSelectionModes.SINGLE_SELECTION)
                    {
                        chkSelectDeSelect.Enabled = true;
                    }
                    else
                    {
                        chkSelectDeSelect.Enabled = false;
                    }
                    dgData.Enabled = true;

                    //Set Column headers
                    switch (m_enumSearchType)
                    {
                        case SearchTypes.CLIENT:
                            if (dgData.Cols.Contains("DealerCode"))
                            {
                                dgData.Cols["DealerCode"].Caption = "Client Code";
                            }
                            if (dgData.Cols.Contains("DealerName"))
                            {
                                dgData.Cols["DealerName"].Caption = "Client Name";
                            }
                            if (dgData.Cols.Contains("PANNo"))
                            {
                                dgData.Cols["PANNo"].Caption = "PAN No";
                            }
                            break;

                        case SearchTypes.GROUP:
                            if (dgData.Cols.Contains("GroupCode"))
                            {
                                dgData.Cols["GroupCode"].Caption = "Group Code";
                            }
                            if (dgData.Cols.Contains("GroupDesc"))
                            {
                                dgData.Cols["GroupDesc"].Caption = "Group Name";
                            }
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Builds the SearchData table with the six column names that FillSearchTable fills and
        /// PrepareXML flags, then runs FillGrid. At load with GetData on, it first adds the preset
        /// combo and keyword values as the first criterion, so a preset search goes through the
        /// same path as a user search.
        /// </summary>
        private long GetSearchData()
        {
            DataTable dtSearch = new DataTable();
            dtSearch.TableName = "SearchData";
            if (dtSearch != null)
            {
                dtSearch.Columns.Add("SearchByValue");
                dtSearch.Columns.Add("ConditionValue");
                dtSearch.Columns.Add("KeywordFrom");
                dtSearch.Columns.Add("KeywordTo");
                dtSearch.Columns.Add("SearchByText");
                dtSearch.Columns.Add("ConditionText");
            }

            if (m_bDefGetData.Equals(true) && m_enumOperation.Equals(Operations.FORM_LOAD))
            {
                // ValidateFields runs inside this call, so a preset value that did not select a
                // combo entry shows a message and adds no criterion; the search then runs with an
                // empty list.
                btnAddCol_Click(this, new EventArgs());
            }

            if (FillSearchTable(ref dtSearch) != 0)
            {
                return -1;
            }

            if (FillGrid(dtSearch) != 0)
            {
                return -1;
            }
            return 0;
        } 

        /// <summary>
        /// Delivers one event to the subscriber. Nothing happens if there is no subscriber or if
        /// the m_bRaiseError latch is already set, and the latch is set once the subscriber
        /// returns. If the subscriber throws, the exception is logged and the method returns -1
        /// with the latch still unset.
        /// </summary>
        private long RaiseUserEvent(DataTable p_vdtSelectedData, string p_vsErrorMsg, long p_vlReturn)
        {
            try
            {
                if ((AfterUserAction != null) && (m_bRaiseError.Equals(false)))
                {
                    EhastaksharSearchEventArgs l_objEvent = new EhastaksharSearchEventArgs(p_vdtSelectedData, p_vsErrorMsg, p_vlReturn);

                    AfterUserAction(this, l_objEvent);
                    m_bRaiseError = true;
                }
            }
            catch (Exception e)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                        "Ehastakshar Common\\Ehastakshar Search", "",
                        "", "Called Method: RaiseUserEvent" + Environment.NewLine +
                        "Exception: " + e.ToString(), null);
                return -1;
            }
            return 0;
        }

        #endregion

        #region Events

        /// <summary>
        /// Sets the title, validates the caller's properties, converts them in SetData, then
        /// branches on InputType. ALL and FIXED fill the combos and either run the preset search or
        /// wait for the user. DYNAMIC runs the query at once. Any exception is logged, reported as
        /// an error event, and closes the form.
        /// </summary>
        private void frmEhastaksharSearch_Load(object sender, EventArgs e)
        {
            #region Set Title of Form
            switch (m_enumInputType)
            {
                // For example, DynamicHelpTitleWord "Scrip" gives "Scrip Help"; a FIXED type other
                // than NONE keeps the title set in InitializeComponent or by the caller.
                case InputTypes.DYNAMIC:
                    this.Text = m_sDynamicHelpTitleWord + (string.IsNullOrEmpty(m_sDynamicHelpTitleWord) ? "" : " ") + "Help";
                    break;
                case InputTypes.FIXED:
                    switch (m_enumSearchType)
                    {
                        case SearchTypes.NONE:
                            this.Text = "Help";
                            break;
                    }
                    break;
                default:
                    this.Text = "Help";
                    break;
            }

            //set Msg box title
            m_sMsgBoxTitle = this.Text;
            #endregion

            string l_sMsg = "";
            bool l_bolSearchBy = false;

            l_sMsg = "Calling Event: frmEhastaksharSearch_Load" + Environment.NewLine + "Error Msg: ";
            // FORM_LOAD stays set until the end of this handler, changing how SetData,
            // GetSearchData and cboSearchType_SelectedIndexChanged behave.
            m_enumOperation = Operations.FORM_LOAD;
            this.Cursor = Cursors.WaitCursor;
            chkSelectDeSelect.Checked = false;

            // The log gets the detailed message gathered by ValidateCallerData; the subscriber has
            // already received the first failure from inside it.
            if (ValidateCallerData(ref l_sMsg) != 0)
            {
                RaiseUserEvent(null, "Error while searching data", -1);
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                                    "Ehastakshar Common\\Ehastakshar Search", "",
                                    "", l_sMsg, null);
                this.Close();
                return;
            }
            SetData();

            try
            {
                switch (m_enumInputType)
                {
                    case InputTypes.ALL:
                        if (FillDropDowns() != 0)
                        {
                            RaiseUserEvent(null, "Error while searching data", -1);
                            this.Close();
                        }
                        cboSearchType.Focus();
                        break;
                    case InputTypes.FIXED:
                        if (FillDropDowns() != 0)
                        {
                            RaiseUserEvent(null, "Error while searching data", -1);
                            this.Close();
                        }
                        cboSearchBy.Focus();
                        break;
                    // DYNAMIC results come straight from SQLQuery, so the criteria list setup
                    // below is skipped by returning here.
                    case InputTypes.DYNAMIC:
                        if (FillGrid(null) != 0)
                        {
                            RaiseUserEvent(null, "Error while searching data", -1);
                            this.Close();
                        }
                        // Rows.Count minus Rows.Fixed counts the data rows; with exactly one, it
                        // is ticked and returned without showing a choice.
                        if (dgData != null && (dgData.Rows.Count - dgData.Rows.Fixed) == 1)
                        {
                            dgData.Rows[1][0] = true;
                            btnSelect_Click(this, new EventArgs());
                            this.Close();
                        }
                        m_enumOperation = Operations.NONE;
                        this.Cursor = Cursors.Arrow;
                        return;
                }

                // Items are sorted, so index 0 is AND, the default joiner.
                if (cboWhereCond.Items.Count > 0)
                {
                    cboWhereCond.SelectedIndex = 0;
                }
                // These captions are the names GetItemText uses in FillSearchTable, and their
                // order must match the ';'-joined strings built in btnAddCol_Click.
                lstSearchCriteria.AddItemTitles("AND/OR;By;Condition;Keyword From;Keyword To");

                if (m_bDefGetData.Equals(true))
                {
                    l_bolSearchBy = false;
                    // The preset is matched against the code in the second column of each row, not
                    // against the text shown in the combo.
                    for (int i = 0; i < cboSearchBy.Items.Count; i++)
                    {
                        DataRowView l_drvCurrentValue = (DataRowView)cboSearchBy.Items[i];
                        if (l_drvCurrentValue.Row.ItemArray[1].ToString().Equals(m_sDefSearchBy))
                        {
                            cboSearchBy.SelectedIndex = i;
                            l_bolSearchBy = true;
                            break;
                        }
                    }
                    // An unknown Search By code is an error for the caller, unlike an unknown
                    // condition, which only leaves cboCondition unselected and makes
                    // ValidateFields reject the criterion.
                    if (l_bolSearchBy.Equals(false))
                    {
                        RaiseUserEvent(null, "The value assigned to SearchBy property is not recognized", -1);
                        this.Close();
                    }

                    for (int i = 0; i < cboCondition.Items.Count; i++)
                    {
                        DataRowView l_drvCurrentValue = (DataRowView)cboCondition.Items[i];
                        if (l_drvCurrentValue.Row.ItemArray[1].ToString().Equals(m_sDefCondition))
                        {
                            cboCondition.SelectedIndex = i;
                            break;
                        }
                    }
                    txtKeywordFrom.Text = m_sDefKeywordFrom;
                    txtKeywordTo.Text = m_sDefKeywordTo;

                    if (GetSearchData() != 0)
                    {
                        RaiseUserEvent(null, "Error while searching data", -1);
                        this.Close();
                    }

                    // A preset search that finds a single row returns it at once, as in the
                    // DYNAMIC path.
                    if (dgData != null && dgData.Rows.Count - dgData.Rows.Fixed == 1)
                    {
                        dgData.Rows[1][0] = true;
                        btnSelect_Click(this, new EventArgs());
                        this.Close();
                    }
                    // FindRow searches the SearchOnColumnName column for KeywordFrom from the
                    // first data row on; a result greater than 0 is a data row, which is ticked
                    // and returned.
                    if(m_bolRetOnFirstMatch == true && 
                        dgData != null &&
                        dgData.DataSource != null &&
                        dgData.Rows.Count > dgData.Rows.Fixed &&
                        dgData.Cols.Contains(m_sSearchOnColumnName) && 
                        dgData.FindRow(KeywordFrom, dgData.Rows.Fixed, dgData.Cols[m_sSearchOnColumnName].Index, true, true, false) > 0
                        )
                    {
                        dgData.Rows[dgData.FindRow(KeywordFrom, dgData.Rows.Fixed, dgData.Cols[m_sSearchOnColumnName].Index, true, true, false)][0] = true;
                        btnSelect_Click(this, new EventArgs());
                        this.Close();
                    }
                }
                else
                {
                    // With no preset search, every combo starts empty and the joiner stays
                    // disabled until the first criterion is added.
                    cboSearchBy.SelectedIndex = -1;
                    cboCondition.SelectedIndex = -1;
                    cboWhereCond.SelectedIndex = -1;
                    cboWhereCond.Enabled = false;
                }

                m_enumOperation = Operations.NONE;
                this.Cursor = Cursors.Arrow;
            }
            catch (System.Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                       "Ehastakshar Common\\Ehastakshar Search", "",
                       "", "Event: frmEhastaksharSearch_Load" + Environment.NewLine + "Exception: " + ex.Message, null);

                RaiseUserEvent(null, "Error while searching data", -1);
                this.Close();
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Every close not preceded by another event tells the subscriber the dialog ended with no
        /// data and code 0. btnSelect_Click sets the latch first so this does not pre-empt the
        /// selection.
        /// </summary>
        private void frmEhastaksharSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            RaiseUserEvent(null, "", 0);
        }

        /// <summary>
        /// After a preset search, focus goes to the grid so a row can be picked by keyboard; a
        /// KeywordFrom of "%" puts focus on Search By instead.
        /// </summary>
        private void frmEhastaksharSearch_Shown(object sender, EventArgs e)
        {
            if (m_bDefGetData)
            {
                if (KeywordFrom.Equals("%"))
                {
                    cboSearchBy.Focus();
                }
                else
                {
                    dgData.Focus();
                }        
            }
        }

        /// <summary>
        /// Appends the current inputs as one criterion. The first row gets an empty AND/OR column
        /// and later rows get the current joiner. Its codes are stored in m_dicSearchIndex under
        /// the new ListCount. For example, the third criterion is row index 2 and key 3, which is
        /// what FillSearchTable reads back as i+1.
        /// </summary>
        private void btnAddCol_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> l_dicIndex = new Dictionary<string, string>();
            if (ValidateFields() != 0)
            {
                return;
            }

            if (lstSearchCriteria.ListCount.Equals(0))
            {
                lstSearchCriteria.AddItem(";" + cboSearchBy.Text + ";" + cboCondition.Text +
                    ";" + txtKeywordFrom.Text + ";" + txtKeywordTo.Text);
            }
            else
            {
                lstSearchCriteria.AddItem(cboWhereCond.Text + ";" + cboSearchBy.Text + ";" + cboCondition.Text +
                    ";" + txtKeywordFrom.Text + ";" + txtKeywordTo.Text);
            }

            if (!l_dicIndex.ContainsKey("SearchByValue"))
            {
                l_dicIndex.Add("SearchByValue", cboSearchBy.SelectedValue.ToString());
            }

            if (!l_dicIndex.ContainsKey("ConditionValue"))
            {
                l_dicIndex.Add("ConditionValue", cboCondition.SelectedValue.ToString());
            }

            // The key equals the new list count, so it is free unless the dictionary and the list
            // have drifted apart.
            if (!m_dicSearchIndex.ContainsKey(lstSearchCriteria.ListCount))
            {
                m_dicSearchIndex.Add(lstSearchCriteria.ListCount, l_dicIndex);
            }

            //Select and give focus to last condition added
            lstSearchCriteria.SetSelected(lstSearchCriteria.ListCount - 1, true);
            lstSearchCriteria.SelectedIndex = lstSearchCriteria.ListCount - 1;

            // Once one criterion exists, the joiner for the next one can be chosen.
            cboWhereCond.Enabled = true;
            Clear();

            //Enable search button
            if (!btnSearch.Enabled)
            {
                btnSearch.Enabled = true;
            }
        }

        /// <summary>
        /// Removes the selected criterion and keeps m_dicSearchIndex aligned. The entry under the
        /// removed key is dropped and every later key moves down by one. For example, with four
        /// rows, removing row index 1 deletes key 2, then moves key 3 to 2 and key 4 to 3. The new
        /// first row then has its AND/OR cell blanked.
        /// </summary>
        private void btnRemoveCol_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> l_dicTemp = new Dictionary<string, string>();
            int l_iLastIndex = lstSearchCriteria.ListCount;

            //Disable search button
            if (l_iLastIndex.Equals(1))
            {
                btnSearch.Enabled = false;
            }

            if (lstSearchCriteria.ListCount.Equals(0))
            {
                MessageBox.Show("No Conditions to remove", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (lstSearchCriteria.SelectedIndex < 0)
            {
                MessageBox.Show("No Condition is selected to remove", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (m_dicSearchIndex.ContainsKey(lstSearchCriteria.SelectedIndex + 1))
            {
                m_dicSearchIndex.Remove(lstSearchCriteria.SelectedIndex + 1);
            }

            if (lstSearchCriteria.SelectedIndex < (lstSearchCriteria.ListCount))
            {
                // Keys are moved in ascending order, so each target key has already been freed by
                // the previous step.
                for (int l_iIndex = lstSearchCriteria.SelectedIndex + 2; l_iIndex <= lstSearchCriteria.ListCount; l_iIndex++)
                {
                    if (m_dicSearchIndex.ContainsKey(l_iIndex))
                    {
                        l_dicTemp = m_dicSearchIndex[l_iIndex];
                        m_dicSearchIndex.Remove(l_iIndex);
                        m_dicSearchIndex.Add(l_iIndex - 1, l_dicTemp);
                    }
                }
            }

            lstSearchCriteria.RemoveItem(lstSearchCriteria.SelectedIndex);
            // With no criteria left, the joiner is disabled and the dictionary is emptied so the
            // next add starts again at key 1.
            if (lstSearchCriteria.ListCount <= 0)
            {
                cboWhereCond.Enabled = false;
                m_dicSearchIndex.Clear();
                return;
            }
            cboWhereCond.Enabled = true;
            // The first criterion never has a joiner, even when the removed row was the old first
            // one.
            lstSearchCriteria.SetAddItemData(0, 0, "");
        }

        /// <summary>
        /// Runs a user search. It requires at least one criterion, re-runs SetData so the codes
        /// match the current search type, revalidates the caller properties, then builds and runs
        /// the query through GetSearchData. Every exit resets the select-all box, the operation
        /// marker and the cursor.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            DataTable l_dtSearch = new DataTable();
            l_dtSearch.TableName = "SearchData";
            string l_sMsg = "Calling Event: btnSearch_Click" + Environment.NewLine;
            m_enumOperation = Operations.BTN_SEARCH;

            // The old results are unbound before any check so they cannot be selected after a new
            // search starts.
            dgData.DataSource = null;
            this.Cursor = Cursors.WaitCursor;

            if (lstSearchCriteria.ListCount.Equals(0))
            {
                MessageBox.Show("No column is added for searching", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                chkSelectDeSelect.Checked = false;
                chkSelectDeSelect.Enabled = false;
                m_enumOperation = Operations.NONE;
                this.Cursor = Cursors.Arrow;
                return;
            }

            // SetData runs outside FORM_LOAD here, so the ALL-mode type the user chose is kept and
            // only the keyword and GetData fields are reset.
            SetData();
            if (ValidateCallerData(ref l_sMsg) != 0)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", l_sMsg, null);
                MessageBox.Show("Error while validating data", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                chkSelectDeSelect.Checked = false;
                chkSelectDeSelect.Enabled = false;
                m_enumOperation = Operations.NONE;
                this.Cursor = Cursors.Arrow;
                return;
            }

            if (GetSearchData() != 0)
            {
                MessageBox.Show("Error while searching data", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                chkSelectDeSelect.Checked = false;
                chkSelectDeSelect.Enabled = false;
                m_enumOperation = Operations.NONE;
                this.Cursor = Cursors.Arrow;
                return;
            }
            Clear();
            chkSelectDeSelect.Checked = false;
            m_enumOperation = Operations.NONE;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Returns the ticked rows to the subscriber and closes. Pending grid edits are committed
        /// first so the last tick counts. The bound table is copied and filtered to "Select =
        /// true", and the latch is set around Close so FormClosing stays silent, then cleared so
        /// the selection event goes out. Nothing happens without a subscriber.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (AfterUserAction != null)
                {
                    DataTable l_dtReturn = new DataTable();
                    DataTable dt = new DataTable();

                    // Commits the cell being edited and then the binding source, so a tick still
                    // in progress reaches the DataTable before it is read.
                    dgData.FinishEditing();
                    m_bsDataMgmt.EndEdit();
                    dt = m_bsDataMgmt.DataSource as DataTable;

                    // The binding source has no table until a search has returned rows.
                    if (dt == null)
                    {
                        if (SearchType == SearchTypes.SCRIP)
                        {
                            MessageBox.Show("Please select Scrip Code", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (SearchType == SearchTypes.CLIENT)
                        {
                            MessageBox.Show("Please select Client Code", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Please select a record", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        return;
                    }
                    else
                    {
                        // The bound table is copied so the Select filter below does not change
                        // what the grid shows.
                        DataTable l_dtData = dt.Copy();
                        dt = null;

                        // The grid can be unbound while m_bsDataMgmt still holds an earlier table,
                        // for example after a later search found nothing.
                        if (dgData.DataSource == null || dgData.Rows.Count <= 0)
                        {
                            MessageBox.Show("No record exists to select", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            l_dtData.DefaultView.RowFilter = "";
                            this.Cursor = Cursors.Arrow;
                            return;
                        }
                        if (l_dtData != null && l_dtData.Rows.Count > 0)
                        {
                            l_dtData.DefaultView.RowFilter = "";
                            l_dtData.DefaultView.RowFilter = "Select = true";
                            if (l_dtData.DefaultView.Count < 1)
                            {
                                l_dtData.DefaultView.RowFilter = "";
                                MessageBox.Show("Please select at least one record", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.Cursor = Cursors.Arrow;
                                return;
                            }
                            // ToTable copies only the ticked rows, with every column including
                            // Select, into the table given to the subscriber.
                            l_dtReturn = l_dtData.DefaultView.ToTable();

                            l_dtData.DefaultView.RowFilter = "";

                            // The latch is set before Close so the FormClosing event is
                            // suppressed, then cleared so the next RaiseUserEvent delivers the
                            // selected rows.
                            m_bRaiseError = true;
                            this.Cursor = Cursors.Arrow;
                            this.Close();
                            m_bRaiseError = false;

                            RaiseUserEvent(l_dtReturn, "", 0);

                            return;
                        }
                        // Reached when the bound table has no rows; the form is released and
                        // closed without a selection event from here.
                        this.Cursor = Cursors.Arrow;
                        this.Dispose();
                        this.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),
                       "Ehastakshar Common\\Ehastakshar Search", "",
                       "", "Event: btnSelect_Click" + Environment.NewLine + "Exception: " + ex.ToString(), null);

                RaiseUserEvent(null, "Error while searching data", -1);
                this.Cursor = Cursors.Arrow;
                this.Close();
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Close runs FormClosing, which already raises the empty code-0 event; the call after it
        /// is then dropped by the latch.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            RaiseUserEvent(null, "", 0);
        }

        /// <summary>
        /// Only BETWEEN needs a second keyword, so the To box and its label are shown for it alone,
        /// and the first label reads "Keyword" for single-value conditions.
        /// </summary>
        private void cboCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboCondition.Text.Equals("BETWEEN"))
            {
                lblKeywordTo.Visible = true;
                txtKeywordTo.Visible = true;
                lblKeywordFrom.Text = "&Keyword From";
            }
            else
            {
                lblKeywordTo.Visible = false;
                txtKeywordTo.Visible = false;
                lblKeywordFrom.Text = "&Keyword";
            }
        }

        /// <summary>
        /// Reacts only to user changes in ALL mode. It maps the chosen code to the enum, refills
        /// cboSearchBy with that type's rows from m_dtFillData, and clears all existing criteria
        /// and their codes, since they belong to the previous type.
        /// </summary>
        private void cboSearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(m_enumOperation.Equals(Operations.FORM_LOAD)) && (m_enumInputType.Equals(InputTypes.ALL)))
            {
                DataTable l_dtTemp = new DataTable();
                m_sDefSearchType = cboSearchType.SelectedValue.ToString();

                switch (m_sDefSearchType)
                {
                    case "CLNT":
                        m_enumSearchType = SearchTypes.CLIENT;
                        break;

                    case "GRUP":
                        m_enumSearchType = SearchTypes.GROUP;
                        break;

                    case "CUST":
                        m_enumSearchType = SearchTypes.CUSTODIAN;
                        break;

                    case "FMLY":
                        m_enumSearchType = SearchTypes.FAMILY;
                        break;

                    case "SCRP":
                        m_enumSearchType = SearchTypes.SCRIP;
                        break;

                    case "PAN":
                        m_enumSearchType = SearchTypes.PAN;
                        break;

                    default:
                        m_enumSearchType = SearchTypes.NONE;
                        break;
                }
                // This is the same table object, not a copy, so the filter stays on m_dtFillData's
                // default view until the next change; ToTable gives the combo its own rows.
                l_dtTemp = m_dtFillData;
                l_dtTemp.DefaultView.RowFilter = "SearchType = '" + m_sDefSearchType + "'";
                cboSearchBy.DataSource = l_dtTemp.DefaultView.ToTable();
                cboSearchBy.ValueMember = "SearchCode";
                cboSearchBy.DisplayMember = "SearchDispText";

                lstSearchCriteria.ClearItems();
                m_dicSearchIndex.Clear();
                cboWhereCond.Enabled = false;
            }
        }

        /// <summary>
        /// Overwrites the AND/OR cell of every row after the first with the new choice. The list
        /// always shows one joiner, matching the single where condition that FillGrid sends.
        /// </summary>
        private void cboWhereCond_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int l_iIndex = 1; l_iIndex < lstSearchCriteria.ListCount; l_iIndex++)
            {
                lstSearchCriteria.SetAddItemData(l_iIndex, 0, cboWhereCond.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Ticks or unticks column 0 of every data row. It returns early when the change came from
        /// the grid edit handlers, which set the box only to mirror the row state, so a single
        /// untick does not clear every row. With no bound grid, the box is forced back to
        /// unchecked.
        /// </summary>
        private void chkSelectDeSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (dgData.Rows.Count <= 0 || dgData.Cols.Count <= 0)
            {
                return;
            }

            if (m_enumOperation.Equals(Operations.GRD_CELLCHANGED) || m_enumOperation.Equals(Operations.GRD_AFTEREDIT))
            {
                return;
            }
            m_enumOperation = Operations.CHK_SELECT;

            if (dgData.DataSource != null)
            {
                this.Cursor = Cursors.WaitCursor;
                if (chkSelectDeSelect.Checked)
                {
                    for (int i = dgData.Rows.Fixed; i < dgData.Rows.Count; i++)
                    {
                        dgData.Rows[i][0] = true;
                    }
                }
                else
                {
                    for (int i = dgData.Rows.Fixed; i < dgData.Rows.Count; i++)
                    {
                        dgData.Rows[i][0] = false;
                    }
                }
                this.Cursor = Cursors.Arrow;
            }
            else
            {
                chkSelectDeSelect.Checked = false;
            }
            m_enumOperation = Operations.NONE;
        }

        /// <summary>
        /// Acts only on the Select column of a data row, in multi-select mode and while idle. If
        /// the row is currently unticked, it unchecks select-all. It sets GRD_CELLCHANGED first so
        /// the resulting CheckedChanged returns without touching the other rows.
        /// </summary>
        private void dgData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (!m_enumOperation.Equals(Operations.NONE) || !e.Col.Equals(0) || e.Row <= 0 || m_enumSelection == SearchSelectionModes.SINGLE_SELECTION)
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            m_enumOperation = Operations.GRD_CELLCHANGED;

            if ((dgData.Rows.Count > 0) && (dgData.Cols.Count > 0) && (e.Row <= dgData.Rows.Count))
            {
                if (Convert.ToBoolean(dgData.Rows[e.Row][0]).Equals(false))
                {
                    chkSelectDeSelect.Checked = false;
                }
            }

            m_enumOperation = Operations.NONE;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// After the Select cell changes, this handler enforces the selection rules. In
        /// single-selection mode, ticking a row unticks every other one, so at most one row stays
        /// ticked. In other modes, if every data row is now ticked, select-all is checked, with
        /// GRD_AFTEREDIT set so CheckedChanged does not rewrite the rows. For example, with rows 1
        /// and 2 ticked, ticking row 3 checks the box. The finally block always restores NONE and
        /// the arrow cursor.
        /// </summary>
        private void dgData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            bool l_bolReturn = true;

            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (!m_enumOperation.Equals(Operations.NONE) || (!e.Col.Equals(0) && e.Row <= 0))
                {
                    return;
                }

                if (m_enumSelection.Equals(SearchSelectionModes.SINGLE_SELECTION))
                {
                    if (Convert.ToBoolean(dgData.Rows[dgData.Row][0]).Equals(true))
                    {
                        // Starts at 1 to skip the header row; dgData.Row is the row just edited.
                        for (int i = 1; i < dgData.Rows.Count; i++)
                        {
                            if (!i.Equals(dgData.Row))
                            {
                                dgData.Rows[i][0] = false;
                            }
                        }
                    }
                    return;
                }

                m_enumOperation = Operations.GRD_AFTEREDIT;
                if (chkSelectDeSelect.Checked.Equals(false))
                {
                    for (int i = 1; i < dgData.Rows.Count; i++)
                    {
                        if (Convert.ToBoolean(dgData.Rows[i][0]).Equals(false))
                        {
                            l_bolReturn = false;
                            break;
                        }
                    }
                    if (l_bolReturn.Equals(true))
                    {
                        chkSelectDeSelect.Checked = true;
                    }
                }
            }
            finally
            {
                m_enumOperation = Operations.NONE;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Space or F2 toggles the Select value of the current data row while focus is on any other
        /// column. It calls BeforeEdit and AfterEdit around the toggle so the select-all and
        /// single-selection rules apply as they would for a mouse edit. A failure shows a message
        /// instead of throwing.
        /// </summary>
        private void dgData_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Space) || e.KeyCode.Equals(Keys.F2))
            {
                if (dgData.Row >= dgData.Rows.Fixed)
                {
                    try
                    {
                        if (!dgData.Col.Equals(dgData.Cols["Select"].Index))
                        {
                            C1.Win.C1FlexGrid.RowColEventArgs e1 = new C1.Win.C1FlexGrid.RowColEventArgs(dgData.Row, dgData.Col);
                            dgData_BeforeEdit(dgData, e1);
                            dgData.Rows[dgData.Row]["Select"] = !Convert.ToBoolean(dgData.Rows[dgData.Row]["Select"]);
                            dgData_AfterEdit(dgData, e1);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Unable to select/unselect search record", m_sMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Attached to cboSearchBy in InitializeComponent; a Search By choice has no effect until
        /// btnAddCol_Click reads it.
        /// </summary>
        private void cboSearchBy_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
