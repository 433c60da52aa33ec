using System;
using System.Text;
using System.Windows.Forms;

namespace EhastaksharCommon.UI.Forms
{
    public partial class frmFilter
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFilter));
            this.pnlCustom9 = new CustomControls.FTPanel();
            this.lblCustom9 = new CustomControls.FTLabel();
            this.cboCustom9 = new CustomControls.FTComboBox();
            this.pnlCustom8 = new CustomControls.FTPanel();
            this.lblCustom8 = new CustomControls.FTLabel();
            this.cboCustom8 = new CustomControls.FTComboBox();
            this.pnlCustom7 = new CustomControls.FTPanel();
            this.lblCustom7 = new CustomControls.FTLabel();
            this.cboCustom7 = new CustomControls.FTComboBox();
            this.pnlCustom6 = new CustomControls.FTPanel();
            this.lblCustom6 = new CustomControls.FTLabel();
            this.cboCustom6 = new CustomControls.FTComboBox();
            this.pnlCustom5 = new CustomControls.FTPanel();
            this.lblCustom5 = new CustomControls.FTLabel();
            this.cboCustom5 = new CustomControls.FTComboBox();
            this.pnlDepository = new CustomControls.FTPanel();
            this.lblDepository = new CustomControls.FTLabel();
            this.cboDepository = new CustomControls.FTComboBox();
            this.pnlParticipant = new CustomControls.FTPanel();
            this.lblParticipant = new CustomControls.FTLabel();
            this.cboParticipant = new CustomControls.FTComboBox();
            this.pnlChkCustom = new CustomControls.FTPanel();
            this.chkCustom4 = new CustomControls.FTCheckBox();
            this.chkCustom3 = new CustomControls.FTCheckBox();
            this.pnlApplyCancel = new CustomControls.FTPanel();
            this.btnApply = new CustomControls.FTButton();
            this.btnCancel = new CustomControls.FTButton();
            this.pnlChkInclAllowgrp = new CustomControls.FTPanel();
            this.chkIncludeCFFrom = new CustomControls.FTCheckBox();
            this.chkIncludeCFTo = new CustomControls.FTCheckBox();
            this.chkAllowGrping = new CustomControls.FTCheckBox();
            this.pnlCustom2 = new CustomControls.FTPanel();
            this.lblCustom2 = new CustomControls.FTLabel();
            this.txtCustom2From = new CustomControls.FTTextBox();
            this.txtCustom2To = new CustomControls.FTTextBox();
            this.lblCustom2Sep = new CustomControls.FTLabel();
            this.pnlCustom1 = new CustomControls.FTPanel();
            this.lblCustom1 = new CustomControls.FTLabel();
            this.txtCustom1From = new CustomControls.FTTextBox();
            this.txtCustom1To = new CustomControls.FTTextBox();
            this.chkCustomCode = new CustomControls.FTCheckBox();
            this.lblCustom1Sep = new CustomControls.FTLabel();
            this.pnlClient = new CustomControls.FTPanel();
            this.chkClientCode = new CustomControls.FTCheckBox();
            this.txtClientTo = new CustomControls.FTTextBox();
            this.txtClientFrom = new CustomControls.FTTextBox();
            this.lblClient = new CustomControls.FTLabel();
            this.lblClientSep = new CustomControls.FTLabel();
            this.pnlCustodian = new CustomControls.FTPanel();
            this.lblCustodianSep = new CustomControls.FTLabel();
            this.chkCustodionDesc = new CustomControls.FTCheckBox();
            this.txtCustodionTo = new CustomControls.FTTextBox();
            this.txtCustodionFrom = new CustomControls.FTTextBox();
            this.lblCustodian = new CustomControls.FTLabel();
            this.pnlScrip = new CustomControls.FTPanel();
            this.lblScripSep = new CustomControls.FTLabel();
            this.chkScripDesc = new CustomControls.FTCheckBox();
            this.txtScripTo = new CustomControls.FTTextBox();
            this.txtScripFrom = new CustomControls.FTTextBox();
            this.lblScrip = new CustomControls.FTLabel();
            this.pnlDate = new CustomControls.FTPanel();
            this.lblDateSep = new CustomControls.FTLabel();
            this.dtDateTo = new CustomControls.FTDateEdit();
            this.dtDateFrom = new CustomControls.FTDateEdit();
            this.lblDate = new CustomControls.FTLabel();
            this.pnlSett = new CustomControls.FTPanel();
            this.nupdnSettlementTo = new CustomControls.FTNumericUpdown();
            this.nupdnSettlementFrom = new CustomControls.FTNumericUpdown();
            this.lblSettSep = new CustomControls.FTLabel();
            this.lblSettlement = new CustomControls.FTLabel();
            this.pnlExchSec = new CustomControls.FTPanel();
            this.dgSecGrp = new CustomControls.FTDataGrid();
            this.dgExchange = new CustomControls.FTDataGrid();
            this.pnlFAYrBranch = new CustomControls.FTPanel();
            this.chkBranchSelAll = new CustomControls.FTCheckBox();
            this.dgBranch = new CustomControls.FTDataGrid();
            this.lblFAYear = new CustomControls.FTLabel();
            this.cboFAYear = new CustomControls.FTComboBox();
            this.lblBranch = new CustomControls.FTLabel();
            this.pnlGrping = new CustomControls.FTPanel();
            this.btnSumGrp = new CustomControls.FTButton();
            this.btnDetGrp = new CustomControls.FTButton();
            this.pnlTranType = new CustomControls.FTPanel();
            this.lblTransactionType = new CustomControls.FTLabel();
            this.dgTranType = new CustomControls.FTDataGrid();
            this.pnlCustom9.SuspendLayout();
            this.pnlCustom8.SuspendLayout();
            this.pnlCustom7.SuspendLayout();
            this.pnlCustom6.SuspendLayout();
            this.pnlCustom5.SuspendLayout();
            this.pnlDepository.SuspendLayout();
            this.pnlParticipant.SuspendLayout();
            this.pnlChkCustom.SuspendLayout();
            this.pnlApplyCancel.SuspendLayout();
            this.pnlChkInclAllowgrp.SuspendLayout();
            this.pnlCustom2.SuspendLayout();
            this.pnlCustom1.SuspendLayout();
            this.pnlClient.SuspendLayout();
            this.pnlCustodian.SuspendLayout();
            this.pnlScrip.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.pnlSett.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdnSettlementTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdnSettlementFrom)).BeginInit();
            this.pnlExchSec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSecGrp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgExchange)).BeginInit();
            this.pnlFAYrBranch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBranch)).BeginInit();
            this.pnlGrping.SuspendLayout();
            this.pnlTranType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTranType)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCustom9
            // 
            this.pnlCustom9.Controls.Add(this.lblCustom9);
            this.pnlCustom9.Controls.Add(this.cboCustom9);
            this.pnlCustom9.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustom9.Location = new System.Drawing.Point(0, 685);
            this.pnlCustom9.Name = "pnlCustom9";
            this.pnlCustom9.Size = new System.Drawing.Size(436, 29);
            this.pnlCustom9.TabIndex = 17;
            // 
            // lblCustom9
            // 
            this.lblCustom9.AutoSize = true;
            this.lblCustom9.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom9.Location = new System.Drawing.Point(8, 7);
            this.lblCustom9.Name = "lblCustom9";
            this.lblCustom9.Size = new System.Drawing.Size(49, 12);
            this.lblCustom9.TabIndex = 0;
            this.lblCustom9.Text = "Custom9";
            // 
            // cboCustom9
            // 
            this.cboCustom9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustom9.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCustom9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboCustom9.FormattingEnabled = true;
            this.cboCustom9.Location = new System.Drawing.Point(142, 4);
            this.cboCustom9.Name = "cboCustom9";
            this.cboCustom9.Size = new System.Drawing.Size(116, 20);
            this.cboCustom9.TabIndex = 1;
            // 
            // pnlCustom8
            // 
            this.pnlCustom8.Controls.Add(this.lblCustom8);
            this.pnlCustom8.Controls.Add(this.cboCustom8);
            this.pnlCustom8.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustom8.Location = new System.Drawing.Point(0, 656);
            this.pnlCustom8.Name = "pnlCustom8";
            this.pnlCustom8.Size = new System.Drawing.Size(436, 29);
            this.pnlCustom8.TabIndex = 16;
            // 
            // lblCustom8
            // 
            this.lblCustom8.AutoSize = true;
            this.lblCustom8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom8.Location = new System.Drawing.Point(8, 7);
            this.lblCustom8.Name = "lblCustom8";
            this.lblCustom8.Size = new System.Drawing.Size(49, 12);
            this.lblCustom8.TabIndex = 0;
            this.lblCustom8.Text = "Custom8";
            // 
            // cboCustom8
            // 
            this.cboCustom8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustom8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCustom8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboCustom8.FormattingEnabled = true;
            this.cboCustom8.Location = new System.Drawing.Point(142, 4);
            this.cboCustom8.Name = "cboCustom8";
            this.cboCustom8.Size = new System.Drawing.Size(116, 20);
            this.cboCustom8.TabIndex = 1;
            // 
            // pnlCustom7
            // 
            this.pnlCustom7.Controls.Add(this.lblCustom7);
            this.pnlCustom7.Controls.Add(this.cboCustom7);
            this.pnlCustom7.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustom7.Location = new System.Drawing.Point(0, 627);
            this.pnlCustom7.Name = "pnlCustom7";
            this.pnlCustom7.Size = new System.Drawing.Size(436, 29);
            this.pnlCustom7.TabIndex = 15;
            // 
            // lblCustom7
            // 
            this.lblCustom7.AutoSize = true;
            this.lblCustom7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom7.Location = new System.Drawing.Point(8, 7);
            this.lblCustom7.Name = "lblCustom7";
            this.lblCustom7.Size = new System.Drawing.Size(49, 12);
            this.lblCustom7.TabIndex = 0;
            this.lblCustom7.Text = "Custom7";
            // 
            // cboCustom7
            // 
            this.cboCustom7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustom7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCustom7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboCustom7.FormattingEnabled = true;
            this.cboCustom7.Location = new System.Drawing.Point(142, 4);
            this.cboCustom7.Name = "cboCustom7";
            this.cboCustom7.Size = new System.Drawing.Size(116, 20);
            this.cboCustom7.TabIndex = 1;
            // 
            // pnlCustom6
            // 
            this.pnlCustom6.Controls.Add(this.lblCustom6);
            this.pnlCustom6.Controls.Add(this.cboCustom6);
            this.pnlCustom6.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustom6.Location = new System.Drawing.Point(0, 598);
            this.pnlCustom6.Name = "pnlCustom6";
            this.pnlCustom6.Size = new System.Drawing.Size(436, 29);
            this.pnlCustom6.TabIndex = 14;
            // 
            // lblCustom6
            // 
            this.lblCustom6.AutoSize = true;
            this.lblCustom6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom6.Location = new System.Drawing.Point(8, 7);
            this.lblCustom6.Name = "lblCustom6";
            this.lblCustom6.Size = new System.Drawing.Size(49, 12);
            this.lblCustom6.TabIndex = 0;
            this.lblCustom6.Text = "Custom6";
            // 
            // cboCustom6
            // 
            this.cboCustom6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustom6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCustom6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboCustom6.FormattingEnabled = true;
            this.cboCustom6.Location = new System.Drawing.Point(142, 4);
            this.cboCustom6.Name = "cboCustom6";
            this.cboCustom6.Size = new System.Drawing.Size(116, 20);
            this.cboCustom6.TabIndex = 1;
            // 
            // pnlCustom5
            // 
            this.pnlCustom5.Controls.Add(this.lblCustom5);
            this.pnlCustom5.Controls.Add(this.cboCustom5);
            this.pnlCustom5.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustom5.Location = new System.Drawing.Point(0, 569);
            this.pnlCustom5.Name = "pnlCustom5";
            this.pnlCustom5.Size = new System.Drawing.Size(436, 29);
            this.pnlCustom5.TabIndex = 13;
            // 
            // lblCustom5
            // 
            this.lblCustom5.AutoSize = true;
            this.lblCustom5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom5.Location = new System.Drawing.Point(8, 7);
            this.lblCustom5.Name = "lblCustom5";
            this.lblCustom5.Size = new System.Drawing.Size(49, 12);
            this.lblCustom5.TabIndex = 0;
            this.lblCustom5.Text = "Custom5";
            // 
            // cboCustom5
            // 
            this.cboCustom5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustom5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboCustom5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboCustom5.FormattingEnabled = true;
            this.cboCustom5.Location = new System.Drawing.Point(142, 4);
            this.cboCustom5.Name = "cboCustom5";
            this.cboCustom5.Size = new System.Drawing.Size(116, 20);
            this.cboCustom5.TabIndex = 1;
            this.cboCustom5.SelectedIndexChanged += new System.EventHandler(this.cboCustom5_SelectedIndexChanged);
            // 
            // pnlDepository
            // 
            this.pnlDepository.Controls.Add(this.lblDepository);
            this.pnlDepository.Controls.Add(this.cboDepository);
            this.pnlDepository.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDepository.Location = new System.Drawing.Point(0, 540);
            this.pnlDepository.Name = "pnlDepository";
            this.pnlDepository.Size = new System.Drawing.Size(436, 29);
            this.pnlDepository.TabIndex = 12;
            // 
            // lblDepository
            // 
            this.lblDepository.AutoSize = true;
            this.lblDepository.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblDepository.Location = new System.Drawing.Point(8, 7);
            this.lblDepository.Name = "lblDepository";
            this.lblDepository.Size = new System.Drawing.Size(60, 12);
            this.lblDepository.TabIndex = 0;
            this.lblDepository.Text = "Depository";
            // 
            // cboDepository
            // 
            this.cboDepository.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDepository.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboDepository.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboDepository.FormattingEnabled = true;
            this.cboDepository.Location = new System.Drawing.Point(142, 4);
            this.cboDepository.Name = "cboDepository";
            this.cboDepository.Size = new System.Drawing.Size(116, 20);
            this.cboDepository.TabIndex = 1;
            // 
            // pnlParticipant
            // 
            this.pnlParticipant.Controls.Add(this.lblParticipant);
            this.pnlParticipant.Controls.Add(this.cboParticipant);
            this.pnlParticipant.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlParticipant.Location = new System.Drawing.Point(0, 511);
            this.pnlParticipant.Name = "pnlParticipant";
            this.pnlParticipant.Size = new System.Drawing.Size(436, 29);
            this.pnlParticipant.TabIndex = 11;
            // 
            // lblParticipant
            // 
            this.lblParticipant.AutoSize = true;
            this.lblParticipant.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblParticipant.Location = new System.Drawing.Point(8, 7);
            this.lblParticipant.Name = "lblParticipant";
            this.lblParticipant.Size = new System.Drawing.Size(60, 12);
            this.lblParticipant.TabIndex = 0;
            this.lblParticipant.Tag = "20";
            this.lblParticipant.Text = "Partic&ipant";
            // 
            // cboParticipant
            // 
            this.cboParticipant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboParticipant.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboParticipant.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboParticipant.FormattingEnabled = true;
            this.cboParticipant.Location = new System.Drawing.Point(142, 4);
            this.cboParticipant.Name = "cboParticipant";
            this.cboParticipant.Size = new System.Drawing.Size(116, 20);
            this.cboParticipant.TabIndex = 1;
            this.cboParticipant.Tag = "20";
            // 
            // pnlChkCustom
            // 
            this.pnlChkCustom.Controls.Add(this.chkCustom4);
            this.pnlChkCustom.Controls.Add(this.chkCustom3);
            this.pnlChkCustom.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlChkCustom.Location = new System.Drawing.Point(0, 482);
            this.pnlChkCustom.Name = "pnlChkCustom";
            this.pnlChkCustom.Size = new System.Drawing.Size(436, 29);
            this.pnlChkCustom.TabIndex = 10;
            // 
            // chkCustom4
            // 
            this.chkCustom4.AutoSize = true;
            this.chkCustom4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkCustom4.Location = new System.Drawing.Point(129, 6);
            this.chkCustom4.Name = "chkCustom4";
            this.chkCustom4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkCustom4.Size = new System.Drawing.Size(68, 16);
            this.chkCustom4.TabIndex = 1;
            this.chkCustom4.Text = "Custom4";
            this.chkCustom4.UseVisualStyleBackColor = true;
            // 
            // chkCustom3
            // 
            this.chkCustom3.AutoSize = true;
            this.chkCustom3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkCustom3.Location = new System.Drawing.Point(8, 6);
            this.chkCustom3.Name = "chkCustom3";
            this.chkCustom3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkCustom3.Size = new System.Drawing.Size(68, 16);
            this.chkCustom3.TabIndex = 0;
            this.chkCustom3.Text = "Custom3";
            this.chkCustom3.UseVisualStyleBackColor = true;
            // 
            // pnlApplyCancel
            // 
            this.pnlApplyCancel.Controls.Add(this.btnApply);
            this.pnlApplyCancel.Controls.Add(this.btnCancel);
            this.pnlApplyCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlApplyCancel.Location = new System.Drawing.Point(0, 741);
            this.pnlApplyCancel.Name = "pnlApplyCancel";
            this.pnlApplyCancel.Size = new System.Drawing.Size(436, 35);
            this.pnlApplyCancel.TabIndex = 18;
            // 
            // btnApply
            // 
            this.btnApply.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnApply.Location = new System.Drawing.Point(121, 7);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(87, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "&Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(212, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlChkInclAllowgrp
            // 
            this.pnlChkInclAllowgrp.Controls.Add(this.chkIncludeCFFrom);
            this.pnlChkInclAllowgrp.Controls.Add(this.chkIncludeCFTo);
            this.pnlChkInclAllowgrp.Controls.Add(this.chkAllowGrping);
            this.pnlChkInclAllowgrp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlChkInclAllowgrp.Location = new System.Drawing.Point(0, 453);
            this.pnlChkInclAllowgrp.Name = "pnlChkInclAllowgrp";
            this.pnlChkInclAllowgrp.Size = new System.Drawing.Size(436, 29);
            this.pnlChkInclAllowgrp.TabIndex = 9;
            // 
            // chkIncludeCFFrom
            // 
            this.chkIncludeCFFrom.AutoSize = true;
            this.chkIncludeCFFrom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkIncludeCFFrom.Location = new System.Drawing.Point(8, 6);
            this.chkIncludeCFFrom.Name = "chkIncludeCFFrom";
            this.chkIncludeCFFrom.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkIncludeCFFrom.Size = new System.Drawing.Size(112, 16);
            this.chkIncludeCFFrom.TabIndex = 0;
            this.chkIncludeCFFrom.Tag = "18";
            this.chkIncludeCFFrom.Text = "Include C/F F&rom";
            this.chkIncludeCFFrom.UseVisualStyleBackColor = true;
            // 
            // chkIncludeCFTo
            // 
            this.chkIncludeCFTo.AutoSize = true;
            this.chkIncludeCFTo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkIncludeCFTo.Location = new System.Drawing.Point(129, 6);
            this.chkIncludeCFTo.Name = "chkIncludeCFTo";
            this.chkIncludeCFTo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkIncludeCFTo.Size = new System.Drawing.Size(99, 16);
            this.chkIncludeCFTo.TabIndex = 1;
            this.chkIncludeCFTo.Tag = "19";
            this.chkIncludeCFTo.Text = "Include C/F &To";
            this.chkIncludeCFTo.UseVisualStyleBackColor = true;
            // 
            // chkAllowGrping
            // 
            this.chkAllowGrping.AutoSize = true;
            this.chkAllowGrping.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAllowGrping.Location = new System.Drawing.Point(237, 6);
            this.chkAllowGrping.Name = "chkAllowGrping";
            this.chkAllowGrping.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkAllowGrping.Size = new System.Drawing.Size(110, 17);
            this.chkAllowGrping.TabIndex = 2;
            this.chkAllowGrping.Text = "Allow &Grouping";
            this.chkAllowGrping.UseVisualStyleBackColor = true;
            // 
            // pnlCustom2
            // 
            this.pnlCustom2.Controls.Add(this.lblCustom2);
            this.pnlCustom2.Controls.Add(this.txtCustom2From);
            this.pnlCustom2.Controls.Add(this.txtCustom2To);
            this.pnlCustom2.Controls.Add(this.lblCustom2Sep);
            this.pnlCustom2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustom2.Location = new System.Drawing.Point(0, 424);
            this.pnlCustom2.Name = "pnlCustom2";
            this.pnlCustom2.Size = new System.Drawing.Size(436, 29);
            this.pnlCustom2.TabIndex = 8;
            // 
            // lblCustom2
            // 
            this.lblCustom2.AutoSize = true;
            this.lblCustom2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom2.ForeColor = System.Drawing.Color.Blue;
            this.lblCustom2.Location = new System.Drawing.Point(8, 5);
            this.lblCustom2.Name = "lblCustom2";
            this.lblCustom2.Size = new System.Drawing.Size(49, 12);
            this.lblCustom2.TabIndex = 0;
            this.lblCustom2.Tag = "16";
            this.lblCustom2.Text = "Custom2";
            // 
            // txtCustom2From
            // 
            this.txtCustom2From.AllowAlpha = true;
            this.txtCustom2From.AllowNonASCII = false;
            this.txtCustom2From.AllowNumeric = true;
            this.txtCustom2From.AllowSpace = true;
            this.txtCustom2From.AllowSpecialChars = true;
            this.txtCustom2From.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCustom2From.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtCustom2From.IsEmailID = false;
            this.txtCustom2From.IsEmailIdValid = false;
            this.txtCustom2From.Location = new System.Drawing.Point(142, 5);
            this.txtCustom2From.Name = "txtCustom2From";
            this.txtCustom2From.Size = new System.Drawing.Size(116, 20);
            this.txtCustom2From.TabIndex = 1;
            this.txtCustom2From.Tag = "16";
            this.txtCustom2From.Leave += new System.EventHandler(this.txtCustom2From_Leave);
            this.txtCustom2From.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCustom2From_KeyUp);
            // 
            // txtCustom2To
            // 
            this.txtCustom2To.AllowAlpha = true;
            this.txtCustom2To.AllowNonASCII = false;
            this.txtCustom2To.AllowNumeric = true;
            this.txtCustom2To.AllowSpace = true;
            this.txtCustom2To.AllowSpecialChars = true;
            this.txtCustom2To.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCustom2To.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtCustom2To.IsEmailID = false;
            this.txtCustom2To.IsEmailIdValid = false;
            this.txtCustom2To.Location = new System.Drawing.Point(310, 4);
            this.txtCustom2To.Name = "txtCustom2To";
            this.txtCustom2To.Size = new System.Drawing.Size(116, 20);
            this.txtCustom2To.TabIndex = 3;
            this.txtCustom2To.Tag = "17";
            this.txtCustom2To.Leave += new System.EventHandler(this.txtCustom2To_Leave);
            this.txtCustom2To.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCustom2To_KeyUp);
            // 
            // lblCustom2Sep
            // 
            this.lblCustom2Sep.AutoSize = true;
            this.lblCustom2Sep.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom2Sep.Location = new System.Drawing.Point(274, 9);
            this.lblCustom2Sep.Name = "lblCustom2Sep";
            this.lblCustom2Sep.Size = new System.Drawing.Size(21, 12);
            this.lblCustom2Sep.TabIndex = 2;
            this.lblCustom2Sep.Tag = "17";
            this.lblCustom2Sep.Text = "----";
            // 
            // pnlCustom1
            // 
            this.pnlCustom1.Controls.Add(this.lblCustom1);
            this.pnlCustom1.Controls.Add(this.txtCustom1From);
            this.pnlCustom1.Controls.Add(this.txtCustom1To);
            this.pnlCustom1.Controls.Add(this.chkCustomCode);
            this.pnlCustom1.Controls.Add(this.lblCustom1Sep);
            this.pnlCustom1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustom1.Location = new System.Drawing.Point(0, 395);
            this.pnlCustom1.Name = "pnlCustom1";
            this.pnlCustom1.Size = new System.Drawing.Size(436, 29);
            this.pnlCustom1.TabIndex = 7;
            // 
            // lblCustom1
            // 
            this.lblCustom1.AutoSize = true;
            this.lblCustom1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom1.Location = new System.Drawing.Point(8, 5);
            this.lblCustom1.Name = "lblCustom1";
            this.lblCustom1.Size = new System.Drawing.Size(49, 12);
            this.lblCustom1.TabIndex = 0;
            this.lblCustom1.Tag = "14";
            this.lblCustom1.Text = "Custom1";
            // 
            // txtCustom1From
            // 
            this.txtCustom1From.AllowAlpha = true;
            this.txtCustom1From.AllowNonASCII = false;
            this.txtCustom1From.AllowNumeric = true;
            this.txtCustom1From.AllowSpace = true;
            this.txtCustom1From.AllowSpecialChars = true;
            this.txtCustom1From.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCustom1From.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtCustom1From.IsEmailID = false;
            this.txtCustom1From.IsEmailIdValid = false;
            this.txtCustom1From.Location = new System.Drawing.Point(142, 5);
            this.txtCustom1From.Name = "txtCustom1From";
            this.txtCustom1From.Size = new System.Drawing.Size(116, 20);
            this.txtCustom1From.TabIndex = 2;
            this.txtCustom1From.Tag = "14";
            // 
            // txtCustom1To
            // 
            this.txtCustom1To.AllowAlpha = true;
            this.txtCustom1To.AllowNonASCII = false;
            this.txtCustom1To.AllowNumeric = true;
            this.txtCustom1To.AllowSpace = true;
            this.txtCustom1To.AllowSpecialChars = true;
            this.txtCustom1To.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCustom1To.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtCustom1To.IsEmailID = false;
            this.txtCustom1To.IsEmailIdValid = false;
            this.txtCustom1To.Location = new System.Drawing.Point(310, 4);
            this.txtCustom1To.Name = "txtCustom1To";
            this.txtCustom1To.Size = new System.Drawing.Size(116, 20);
            this.txtCustom1To.TabIndex = 4;
            this.txtCustom1To.Tag = "15";
            // 
            // chkCustomCode
            // 
            this.chkCustomCode.AutoSize = true;
            this.chkCustomCode.Location = new System.Drawing.Point(118, 8);
            this.chkCustomCode.Name = "chkCustomCode";
            this.chkCustomCode.Size = new System.Drawing.Size(15, 14);
            this.chkCustomCode.TabIndex = 1;
            this.chkCustomCode.Tag = "14";
            this.chkCustomCode.UseVisualStyleBackColor = true;
            // 
            // lblCustom1Sep
            // 
            this.lblCustom1Sep.AutoSize = true;
            this.lblCustom1Sep.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustom1Sep.Location = new System.Drawing.Point(274, 9);
            this.lblCustom1Sep.Name = "lblCustom1Sep";
            this.lblCustom1Sep.Size = new System.Drawing.Size(21, 12);
            this.lblCustom1Sep.TabIndex = 3;
            this.lblCustom1Sep.Tag = "15";
            this.lblCustom1Sep.Text = "----";
            // 
            // pnlClient
            // 
            this.pnlClient.Controls.Add(this.chkClientCode);
            this.pnlClient.Controls.Add(this.txtClientTo);
            this.pnlClient.Controls.Add(this.txtClientFrom);
            this.pnlClient.Controls.Add(this.lblClient);
            this.pnlClient.Controls.Add(this.lblClientSep);
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlClient.Location = new System.Drawing.Point(0, 366);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(436, 29);
            this.pnlClient.TabIndex = 6;
            // 
            // chkClientCode
            // 
            this.chkClientCode.AutoSize = true;
            this.chkClientCode.Location = new System.Drawing.Point(118, 7);
            this.chkClientCode.Name = "chkClientCode";
            this.chkClientCode.Size = new System.Drawing.Size(15, 14);
            this.chkClientCode.TabIndex = 1;
            this.chkClientCode.Tag = "12";
            this.chkClientCode.UseVisualStyleBackColor = true;
            // 
            // txtClientTo
            // 
            this.txtClientTo.AllowAlpha = true;
            this.txtClientTo.AllowNonASCII = false;
            this.txtClientTo.AllowNumeric = true;
            this.txtClientTo.AllowSpace = true;
            this.txtClientTo.AllowSpecialChars = true;
            this.txtClientTo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtClientTo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtClientTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtClientTo.IsEmailID = false;
            this.txtClientTo.IsEmailIdValid = false;
            this.txtClientTo.Location = new System.Drawing.Point(310, 4);
            this.txtClientTo.Name = "txtClientTo";
            this.txtClientTo.Size = new System.Drawing.Size(116, 20);
            this.txtClientTo.TabIndex = 4;
            this.txtClientTo.Tag = "13";
            this.txtClientTo.Leave += new System.EventHandler(this.txtClientTo_Leave);
            this.txtClientTo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtClientTo_KeyUp);
            // 
            // txtClientFrom
            // 
            this.txtClientFrom.AllowAlpha = true;
            this.txtClientFrom.AllowNonASCII = false;
            this.txtClientFrom.AllowNumeric = true;
            this.txtClientFrom.AllowSpace = true;
            this.txtClientFrom.AllowSpecialChars = true;
            this.txtClientFrom.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtClientFrom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtClientFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtClientFrom.IsEmailID = false;
            this.txtClientFrom.IsEmailIdValid = false;
            this.txtClientFrom.Location = new System.Drawing.Point(142, 5);
            this.txtClientFrom.Name = "txtClientFrom";
            this.txtClientFrom.Size = new System.Drawing.Size(116, 20);
            this.txtClientFrom.TabIndex = 2;
            this.txtClientFrom.Tag = "12";
            this.txtClientFrom.Leave += new System.EventHandler(this.txtClientFrom_Leave);
            this.txtClientFrom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtClientFrom_KeyUp);
            // 
            // lblClient
            // 
            this.lblClient.AutoSize = true;
            this.lblClient.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblClient.ForeColor = System.Drawing.Color.Blue;
            this.lblClient.Location = new System.Drawing.Point(8, 5);
            this.lblClient.Name = "lblClient";
            this.lblClient.Size = new System.Drawing.Size(34, 12);
            this.lblClient.TabIndex = 0;
            this.lblClient.Tag = "12";
            this.lblClient.Text = "Client";
            // 
            // lblClientSep
            // 
            this.lblClientSep.AutoSize = true;
            this.lblClientSep.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblClientSep.Location = new System.Drawing.Point(274, 8);
            this.lblClientSep.Name = "lblClientSep";
            this.lblClientSep.Size = new System.Drawing.Size(21, 12);
            this.lblClientSep.TabIndex = 3;
            this.lblClientSep.Tag = "13";
            this.lblClientSep.Text = "----";
            // 
            // pnlCustodian
            // 
            this.pnlCustodian.Controls.Add(this.lblCustodianSep);
            this.pnlCustodian.Controls.Add(this.chkCustodionDesc);
            this.pnlCustodian.Controls.Add(this.txtCustodionTo);
            this.pnlCustodian.Controls.Add(this.txtCustodionFrom);
            this.pnlCustodian.Controls.Add(this.lblCustodian);
            this.pnlCustodian.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustodian.Location = new System.Drawing.Point(0, 337);
            this.pnlCustodian.Name = "pnlCustodian";
            this.pnlCustodian.Size = new System.Drawing.Size(436, 29);
            this.pnlCustodian.TabIndex = 5;
            // 
            // lblCustodianSep
            // 
            this.lblCustodianSep.AutoSize = true;
            this.lblCustodianSep.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustodianSep.Location = new System.Drawing.Point(274, 9);
            this.lblCustodianSep.Name = "lblCustodianSep";
            this.lblCustodianSep.Size = new System.Drawing.Size(21, 12);
            this.lblCustodianSep.TabIndex = 3;
            this.lblCustodianSep.Tag = "11";
            this.lblCustodianSep.Text = "----";
            // 
            // chkCustodionDesc
            // 
            this.chkCustodionDesc.AutoSize = true;
            this.chkCustodionDesc.Location = new System.Drawing.Point(118, 8);
            this.chkCustodionDesc.Name = "chkCustodionDesc";
            this.chkCustodionDesc.Size = new System.Drawing.Size(15, 14);
            this.chkCustodionDesc.TabIndex = 1;
            this.chkCustodionDesc.Tag = "10";
            this.chkCustodionDesc.UseVisualStyleBackColor = true;
            // 
            // txtCustodionTo
            // 
            this.txtCustodionTo.AllowAlpha = true;
            this.txtCustodionTo.AllowNonASCII = false;
            this.txtCustodionTo.AllowNumeric = true;
            this.txtCustodionTo.AllowSpace = true;
            this.txtCustodionTo.AllowSpecialChars = true;
            this.txtCustodionTo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCustodionTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtCustodionTo.IsEmailID = false;
            this.txtCustodionTo.IsEmailIdValid = false;
            this.txtCustodionTo.Location = new System.Drawing.Point(310, 4);
            this.txtCustodionTo.Name = "txtCustodionTo";
            this.txtCustodionTo.Size = new System.Drawing.Size(116, 20);
            this.txtCustodionTo.TabIndex = 4;
            this.txtCustodionTo.Tag = "11";
            this.txtCustodionTo.Leave += new System.EventHandler(this.txtCustodionTo_Leave);
            this.txtCustodionTo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCustodionTo_KeyUp);
            // 
            // txtCustodionFrom
            // 
            this.txtCustodionFrom.AllowAlpha = true;
            this.txtCustodionFrom.AllowNonASCII = false;
            this.txtCustodionFrom.AllowNumeric = true;
            this.txtCustodionFrom.AllowSpace = true;
            this.txtCustodionFrom.AllowSpecialChars = true;
            this.txtCustodionFrom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCustodionFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtCustodionFrom.IsEmailID = false;
            this.txtCustodionFrom.IsEmailIdValid = false;
            this.txtCustodionFrom.Location = new System.Drawing.Point(142, 5);
            this.txtCustodionFrom.Name = "txtCustodionFrom";
            this.txtCustodionFrom.Size = new System.Drawing.Size(116, 20);
            this.txtCustodionFrom.TabIndex = 2;
            this.txtCustodionFrom.Tag = "10";
            this.txtCustodionFrom.Leave += new System.EventHandler(this.txtCustodionFrom_Leave);
            this.txtCustodionFrom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCustodionFrom_KeyUp);
            // 
            // lblCustodian
            // 
            this.lblCustodian.AutoSize = true;
            this.lblCustodian.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCustodian.ForeColor = System.Drawing.Color.Blue;
            this.lblCustodian.Location = new System.Drawing.Point(8, 5);
            this.lblCustodian.Name = "lblCustodian";
            this.lblCustodian.Size = new System.Drawing.Size(54, 12);
            this.lblCustodian.TabIndex = 0;
            this.lblCustodian.Tag = "10";
            this.lblCustodian.Text = "Custodian";
            // 
            // pnlScrip
            // 
            this.pnlScrip.Controls.Add(this.lblScripSep);
            this.pnlScrip.Controls.Add(this.chkScripDesc);
            this.pnlScrip.Controls.Add(this.txtScripTo);
            this.pnlScrip.Controls.Add(this.txtScripFrom);
            this.pnlScrip.Controls.Add(this.lblScrip);
            this.pnlScrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlScrip.Location = new System.Drawing.Point(0, 308);
            this.pnlScrip.Name = "pnlScrip";
            this.pnlScrip.Size = new System.Drawing.Size(436, 29);
            this.pnlScrip.TabIndex = 4;
            // 
            // lblScripSep
            // 
            this.lblScripSep.AutoSize = true;
            this.lblScripSep.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblScripSep.Location = new System.Drawing.Point(274, 9);
            this.lblScripSep.Name = "lblScripSep";
            this.lblScripSep.Size = new System.Drawing.Size(21, 12);
            this.lblScripSep.TabIndex = 3;
            this.lblScripSep.Tag = "9";
            this.lblScripSep.Text = "----";
            // 
            // chkScripDesc
            // 
            this.chkScripDesc.AutoSize = true;
            this.chkScripDesc.Location = new System.Drawing.Point(118, 8);
            this.chkScripDesc.Name = "chkScripDesc";
            this.chkScripDesc.Size = new System.Drawing.Size(15, 14);
            this.chkScripDesc.TabIndex = 1;
            this.chkScripDesc.Tag = "8";
            this.chkScripDesc.UseVisualStyleBackColor = true;
            // 
            // txtScripTo
            // 
            this.txtScripTo.AllowAlpha = true;
            this.txtScripTo.AllowNonASCII = false;
            this.txtScripTo.AllowNumeric = true;
            this.txtScripTo.AllowSpace = true;
            this.txtScripTo.AllowSpecialChars = true;
            this.txtScripTo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtScripTo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtScripTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtScripTo.IsEmailID = false;
            this.txtScripTo.IsEmailIdValid = false;
            this.txtScripTo.Location = new System.Drawing.Point(310, 4);
            this.txtScripTo.Name = "txtScripTo";
            this.txtScripTo.Size = new System.Drawing.Size(116, 20);
            this.txtScripTo.TabIndex = 4;
            this.txtScripTo.Tag = "9";
            this.txtScripTo.Leave += new System.EventHandler(this.txtScripTo_Leave);
            this.txtScripTo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtScripTo_KeyUp);
            // 
            // txtScripFrom
            // 
            this.txtScripFrom.AllowAlpha = true;
            this.txtScripFrom.AllowNonASCII = false;
            this.txtScripFrom.AllowNumeric = true;
            this.txtScripFrom.AllowSpace = true;
            this.txtScripFrom.AllowSpecialChars = true;
            this.txtScripFrom.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtScripFrom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtScripFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.txtScripFrom.IsEmailID = false;
            this.txtScripFrom.IsEmailIdValid = false;
            this.txtScripFrom.Location = new System.Drawing.Point(142, 5);
            this.txtScripFrom.Name = "txtScripFrom";
            this.txtScripFrom.Size = new System.Drawing.Size(116, 20);
            this.txtScripFrom.TabIndex = 2;
            this.txtScripFrom.Tag = "8";
            this.txtScripFrom.Leave += new System.EventHandler(this.txtScripFrom_Leave);
            this.txtScripFrom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtScripFrom_KeyUp);
            // 
            // lblScrip
            // 
            this.lblScrip.AutoSize = true;
            this.lblScrip.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblScrip.ForeColor = System.Drawing.Color.Blue;
            this.lblScrip.Location = new System.Drawing.Point(8, 5);
            this.lblScrip.Name = "lblScrip";
            this.lblScrip.Size = new System.Drawing.Size(30, 12);
            this.lblScrip.TabIndex = 0;
            this.lblScrip.Tag = "8";
            this.lblScrip.Text = "Scrip";
            // 
            // pnlDate
            // 
            this.pnlDate.Controls.Add(this.lblDateSep);
            this.pnlDate.Controls.Add(this.dtDateTo);
            this.pnlDate.Controls.Add(this.dtDateFrom);
            this.pnlDate.Controls.Add(this.lblDate);
            this.pnlDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDate.Location = new System.Drawing.Point(0, 279);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(436, 29);
            this.pnlDate.TabIndex = 3;
            // 
            // lblDateSep
            // 
            this.lblDateSep.AutoSize = true;
            this.lblDateSep.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblDateSep.Location = new System.Drawing.Point(274, 10);
            this.lblDateSep.Name = "lblDateSep";
            this.lblDateSep.Size = new System.Drawing.Size(21, 12);
            this.lblDateSep.TabIndex = 2;
            this.lblDateSep.Tag = "7";
            this.lblDateSep.Text = "----";
            // 
            // dtDateTo
            // 
            this.dtDateTo.CustomFormat = "";
            this.dtDateTo.ErrorCaption = "";
            this.dtDateTo.ErrorMessage = "";
            this.dtDateTo.Format = CustomControls.Formats.Long;
            this.dtDateTo.Location = new System.Drawing.Point(310, 4);
            this.dtDateTo.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.dtDateTo.Mindate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtDateTo.Name = "dtDateTo";
            this.dtDateTo.Size = new System.Drawing.Size(76, 20);
            this.dtDateTo.TabIndex = 3;
            this.dtDateTo.Tag = "7";
            this.dtDateTo.Text = "00/00/0000";
            // 
            // dtDateFrom
            // 
            this.dtDateFrom.CustomFormat = "";
            this.dtDateFrom.ErrorCaption = "";
            this.dtDateFrom.ErrorMessage = "";
            this.dtDateFrom.Format = CustomControls.Formats.Long;
            this.dtDateFrom.Location = new System.Drawing.Point(142, 5);
            this.dtDateFrom.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.dtDateFrom.Mindate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtDateFrom.Name = "dtDateFrom";
            this.dtDateFrom.Size = new System.Drawing.Size(76, 20);
            this.dtDateFrom.TabIndex = 1;
            this.dtDateFrom.Tag = "6";
            this.dtDateFrom.Text = "00/00/0000";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblDate.Location = new System.Drawing.Point(8, 5);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(29, 12);
            this.lblDate.TabIndex = 0;
            this.lblDate.Tag = "6";
            this.lblDate.Text = "Date";
            // 
            // pnlSett
            // 
            this.pnlSett.Controls.Add(this.nupdnSettlementTo);
            this.pnlSett.Controls.Add(this.nupdnSettlementFrom);
            this.pnlSett.Controls.Add(this.lblSettSep);
            this.pnlSett.Controls.Add(this.lblSettlement);
            this.pnlSett.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSett.Location = new System.Drawing.Point(0, 250);
            this.pnlSett.Name = "pnlSett";
            this.pnlSett.Size = new System.Drawing.Size(436, 29);
            this.pnlSett.TabIndex = 2;
            // 
            // nupdnSettlementTo
            // 
            this.nupdnSettlementTo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nupdnSettlementTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.nupdnSettlementTo.Location = new System.Drawing.Point(310, 4);
            this.nupdnSettlementTo.Maximum = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.nupdnSettlementTo.Name = "nupdnSettlementTo";
            this.nupdnSettlementTo.Size = new System.Drawing.Size(116, 20);
            this.nupdnSettlementTo.TabIndex = 5;
            this.nupdnSettlementTo.Leave += new System.EventHandler(this.nupdnSettlementTo_Leave);
            // 
            // nupdnSettlementFrom
            // 
            this.nupdnSettlementFrom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nupdnSettlementFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.nupdnSettlementFrom.Location = new System.Drawing.Point(142, 4);
            this.nupdnSettlementFrom.Maximum = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.nupdnSettlementFrom.Name = "nupdnSettlementFrom";
            this.nupdnSettlementFrom.Size = new System.Drawing.Size(116, 20);
            this.nupdnSettlementFrom.TabIndex = 4;
            this.nupdnSettlementFrom.Leave += new System.EventHandler(this.nupdnSettlementFrom_Leave);
            // 
            // lblSettSep
            // 
            this.lblSettSep.AutoSize = true;
            this.lblSettSep.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSettSep.Location = new System.Drawing.Point(274, 10);
            this.lblSettSep.Name = "lblSettSep";
            this.lblSettSep.Size = new System.Drawing.Size(21, 12);
            this.lblSettSep.TabIndex = 2;
            this.lblSettSep.Tag = "5";
            this.lblSettSep.Text = "----";
            // 
            // lblSettlement
            // 
            this.lblSettlement.AutoSize = true;
            this.lblSettlement.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSettlement.Location = new System.Drawing.Point(8, 7);
            this.lblSettlement.Name = "lblSettlement";
            this.lblSettlement.Size = new System.Drawing.Size(59, 12);
            this.lblSettlement.TabIndex = 0;
            this.lblSettlement.Tag = "4";
            this.lblSettlement.Text = "Settlement";
            // 
            // pnlExchSec
            // 
            this.pnlExchSec.Controls.Add(this.dgSecGrp);
            this.pnlExchSec.Controls.Add(this.dgExchange);
            this.pnlExchSec.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlExchSec.Location = new System.Drawing.Point(0, 135);
            this.pnlExchSec.Name = "pnlExchSec";
            this.pnlExchSec.Size = new System.Drawing.Size(436, 115);
            this.pnlExchSec.TabIndex = 1;
            // 
            // dgSecGrp
            // 
            this.dgSecGrp.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgSecGrp.AllowEditing = false;
            this.dgSecGrp.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgSecGrp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dgSecGrp.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.dgSecGrp.ColumnInfo = "1,0,0,248,0,85,Columns:0{Width:30;}\t";
            this.dgSecGrp.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgSecGrp.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dgSecGrp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.dgSecGrp.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgSecGrp.Location = new System.Drawing.Point(180, 10);
            this.dgSecGrp.Name = "dgSecGrp";
            this.dgSecGrp.Rows.Count = 2;
            this.dgSecGrp.Rows.DefaultSize = 17;
            this.dgSecGrp.Rows.MinSize = 10;
            this.dgSecGrp.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.dgSecGrp.Size = new System.Drawing.Size(247, 93);
            this.dgSecGrp.StyleInfo = resources.GetString("dgSecGrp.StyleInfo");
            this.dgSecGrp.TabIndex = 1;
            // 
            // dgExchange
            // 
            this.dgExchange.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgExchange.AllowEditing = false;
            this.dgExchange.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgExchange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dgExchange.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.dgExchange.ColumnInfo = "1,0,0,164,0,85,Columns:0{Width:30;}\t";
            this.dgExchange.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgExchange.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dgExchange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.dgExchange.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgExchange.Location = new System.Drawing.Point(8, 11);
            this.dgExchange.Name = "dgExchange";
            this.dgExchange.Rows.Count = 2;
            this.dgExchange.Rows.DefaultSize = 17;
            this.dgExchange.Rows.MinSize = 10;
            this.dgExchange.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.dgExchange.Size = new System.Drawing.Size(163, 93);
            this.dgExchange.StyleInfo = resources.GetString("dgExchange.StyleInfo");
            this.dgExchange.TabIndex = 0;
            this.dgExchange.SelChange += new System.EventHandler(this.dgExchange_SelChange);
            // 
            // pnlFAYrBranch
            // 
            this.pnlFAYrBranch.Controls.Add(this.chkBranchSelAll);
            this.pnlFAYrBranch.Controls.Add(this.dgBranch);
            this.pnlFAYrBranch.Controls.Add(this.lblFAYear);
            this.pnlFAYrBranch.Controls.Add(this.cboFAYear);
            this.pnlFAYrBranch.Controls.Add(this.lblBranch);
            this.pnlFAYrBranch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFAYrBranch.Location = new System.Drawing.Point(0, 0);
            this.pnlFAYrBranch.Name = "pnlFAYrBranch";
            this.pnlFAYrBranch.Size = new System.Drawing.Size(436, 135);
            this.pnlFAYrBranch.TabIndex = 0;
            // 
            // chkBranchSelAll
            // 
            this.chkBranchSelAll.AutoSize = true;
            this.chkBranchSelAll.Location = new System.Drawing.Point(237, 3);
            this.chkBranchSelAll.Name = "chkBranchSelAll";
            this.chkBranchSelAll.Size = new System.Drawing.Size(70, 17);
            this.chkBranchSelAll.TabIndex = 4;
            this.chkBranchSelAll.Tag = "8";
            this.chkBranchSelAll.Text = "Select All";
            this.chkBranchSelAll.UseVisualStyleBackColor = true;
            this.chkBranchSelAll.CheckedChanged += new System.EventHandler(this.chkBranchSelAll_CheckedChanged);
            // 
            // dgBranch
            // 
            this.dgBranch.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgBranch.AllowEditing = false;
            this.dgBranch.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgBranch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dgBranch.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.dgBranch.ColumnInfo = "1,0,0,164,0,85,Columns:0{Width:30;}\t";
            this.dgBranch.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgBranch.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dgBranch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.dgBranch.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgBranch.Location = new System.Drawing.Point(237, 20);
            this.dgBranch.Name = "dgBranch";
            this.dgBranch.Rows.Count = 2;
            this.dgBranch.Rows.DefaultSize = 17;
            this.dgBranch.Rows.MinSize = 10;
            this.dgBranch.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.dgBranch.Size = new System.Drawing.Size(163, 114);
            this.dgBranch.StyleInfo = resources.GetString("dgBranch.StyleInfo");
            this.dgBranch.TabIndex = 3;
            this.dgBranch.SelChange += new System.EventHandler(this.dgBranch_SelChange);
            // 
            // lblFAYear
            // 
            this.lblFAYear.AutoSize = true;
            this.lblFAYear.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblFAYear.Location = new System.Drawing.Point(8, 8);
            this.lblFAYear.Name = "lblFAYear";
            this.lblFAYear.Size = new System.Drawing.Size(46, 12);
            this.lblFAYear.TabIndex = 1;
            this.lblFAYear.Tag = "0";
            this.lblFAYear.Text = "FA Year";
            // 
            // cboFAYear
            // 
            this.cboFAYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFAYear.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboFAYear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.cboFAYear.FormattingEnabled = true;
            this.cboFAYear.Location = new System.Drawing.Point(60, 8);
            this.cboFAYear.Name = "cboFAYear";
            this.cboFAYear.Size = new System.Drawing.Size(50, 20);
            this.cboFAYear.TabIndex = 2;
            this.cboFAYear.Tag = "0";
            // 
            // lblBranch
            // 
            this.lblBranch.AutoSize = true;
            this.lblBranch.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblBranch.Location = new System.Drawing.Point(179, 8);
            this.lblBranch.Name = "lblBranch";
            this.lblBranch.Size = new System.Drawing.Size(40, 12);
            this.lblBranch.TabIndex = 3;
            this.lblBranch.Tag = "1";
            this.lblBranch.Text = "Branch";
            // 
            // pnlGrping
            // 
            this.pnlGrping.Controls.Add(this.btnSumGrp);
            this.pnlGrping.Controls.Add(this.btnDetGrp);
            this.pnlGrping.Location = new System.Drawing.Point(27, 739);
            this.pnlGrping.Name = "pnlGrping";
            this.pnlGrping.Size = new System.Drawing.Size(336, 37);
            this.pnlGrping.TabIndex = 19;
            this.pnlGrping.Visible = false;
            // 
            // btnSumGrp
            // 
            this.btnSumGrp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnSumGrp.Location = new System.Drawing.Point(144, 7);
            this.btnSumGrp.Name = "btnSumGrp";
            this.btnSumGrp.Size = new System.Drawing.Size(143, 23);
            this.btnSumGrp.TabIndex = 1;
            this.btnSumGrp.Text = "Summ. Grouping";
            this.btnSumGrp.UseVisualStyleBackColor = true;
            // 
            // btnDetGrp
            // 
            this.btnDetGrp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnDetGrp.Location = new System.Drawing.Point(27, 7);
            this.btnDetGrp.Name = "btnDetGrp";
            this.btnDetGrp.Size = new System.Drawing.Size(111, 23);
            this.btnDetGrp.TabIndex = 0;
            this.btnDetGrp.Text = "Det. Grouping";
            this.btnDetGrp.UseVisualStyleBackColor = true;
            // 
            // pnlTranType
            // 
            this.pnlTranType.AutoScroll = true;
            this.pnlTranType.AutoSize = true;
            this.pnlTranType.Controls.Add(this.lblTransactionType);
            this.pnlTranType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTranType.Location = new System.Drawing.Point(0, 714);
            this.pnlTranType.Name = "pnlTranType";
            this.pnlTranType.Size = new System.Drawing.Size(436, 22);
            this.pnlTranType.TabIndex = 20;
            // 
            // lblTransactionType
            // 
            this.lblTransactionType.AutoSize = true;
            this.lblTransactionType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTransactionType.Location = new System.Drawing.Point(6, 10);
            this.lblTransactionType.Name = "lblTransactionType";
            this.lblTransactionType.Size = new System.Drawing.Size(92, 12);
            this.lblTransactionType.TabIndex = 0;
            this.lblTransactionType.Text = "Transaction Type";
            // 
            // dgTranType
            // 
            this.dgTranType.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgTranType.AllowEditing = false;
            this.dgTranType.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgTranType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dgTranType.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.dgTranType.ColumnInfo = "1,0,0,248,0,85,Columns:0{Width:30;}\t";
            this.dgTranType.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgTranType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dgTranType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.dgTranType.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgTranType.Location = new System.Drawing.Point(142, 10);
            this.dgTranType.Name = "dgTranType";
            this.dgTranType.Rows.Count = 2;
            this.dgTranType.Rows.DefaultSize = 17;
            this.dgTranType.Rows.MinSize = 10;
            this.dgTranType.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgTranType.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.dgTranType.Size = new System.Drawing.Size(285, 125);
            this.dgTranType.StyleInfo = resources.GetString("dgTranType.StyleInfo");
            this.dgTranType.TabIndex = 18;
            this.dgTranType.Visible = false;
            // 
            // frmFilter
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(436, 776);
            this.Controls.Add(this.pnlTranType);
            this.Controls.Add(this.pnlCustom9);
            this.Controls.Add(this.pnlCustom8);
            this.Controls.Add(this.pnlCustom7);
            this.Controls.Add(this.pnlCustom6);
            this.Controls.Add(this.pnlCustom5);
            this.Controls.Add(this.pnlDepository);
            this.Controls.Add(this.pnlParticipant);
            this.Controls.Add(this.pnlChkCustom);
            this.Controls.Add(this.pnlApplyCancel);
            this.Controls.Add(this.pnlChkInclAllowgrp);
            this.Controls.Add(this.pnlCustom2);
            this.Controls.Add(this.pnlCustom1);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlCustodian);
            this.Controls.Add(this.pnlScrip);
            this.Controls.Add(this.pnlDate);
            this.Controls.Add(this.pnlSett);
            this.Controls.Add(this.pnlExchSec);
            this.Controls.Add(this.pnlFAYrBranch);
            this.Controls.Add(this.pnlGrping);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmFilter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFilter_FormClosing);
            this.Load += new System.EventHandler(this.frmFilter_Load);
            this.pnlCustom9.ResumeLayout(false);
            this.pnlCustom9.PerformLayout();
            this.pnlCustom8.ResumeLayout(false);
            this.pnlCustom8.PerformLayout();
            this.pnlCustom7.ResumeLayout(false);
            this.pnlCustom7.PerformLayout();
            this.pnlCustom6.ResumeLayout(false);
            this.pnlCustom6.PerformLayout();
            this.pnlCustom5.ResumeLayout(false);
            this.pnlCustom5.PerformLayout();
            this.pnlDepository.ResumeLayout(false);
            this.pnlDepository.PerformLayout();
            this.pnlParticipant.ResumeLayout(false);
            this.pnlParticipant.PerformLayout();
            this.pnlChkCustom.ResumeLayout(false);
            this.pnlChkCustom.PerformLayout();
            this.pnlApplyCancel.ResumeLayout(false);
            this.pnlChkInclAllowgrp.ResumeLayout(false);
            this.pnlChkInclAllowgrp.PerformLayout();
            this.pnlCustom2.ResumeLayout(false);
            this.pnlCustom2.PerformLayout();
            this.pnlCustom1.ResumeLayout(false);
            this.pnlCustom1.PerformLayout();
            this.pnlClient.ResumeLayout(false);
            this.pnlClient.PerformLayout();
            this.pnlCustodian.ResumeLayout(false);
            this.pnlCustodian.PerformLayout();
            this.pnlScrip.ResumeLayout(false);
            this.pnlScrip.PerformLayout();
            this.pnlDate.ResumeLayout(false);
            this.pnlDate.PerformLayout();
            this.pnlSett.ResumeLayout(false);
            this.pnlSett.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdnSettlementTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdnSettlementFrom)).EndInit();
            this.pnlExchSec.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSecGrp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgExchange)).EndInit();
            this.pnlFAYrBranch.ResumeLayout(false);
            this.pnlFAYrBranch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBranch)).EndInit();
            this.pnlGrping.ResumeLayout(false);
            this.pnlTranType.ResumeLayout(false);
            this.pnlTranType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTranType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
