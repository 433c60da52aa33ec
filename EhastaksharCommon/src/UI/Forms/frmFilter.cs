/*
 * A Windows Forms filter dialog whose visible input panels are chosen by a positional flag string
 * given to the constructor. Each character of the flag switches one area off ('0'), on as a
 * From/To range ('1'), or on in a narrower form such as a From-only field or a multi-select grid
 * ('2' and a few other digits). SetControlsProperty reads the flag, hides panels and shrinks the
 * form by each hidden panel's height. The caller reads the chosen values back through read-only
 * properties backed by the m_sProp/m_lProp/m_dtProp fields. FilterFormData returns the bytes the
 * caller supplied while IsCancelled is true, and otherwise returns a fresh Serialize() result.
 */
using System;


using System.ComponentModel;

using System.Data;



using System.Windows.Forms;

using System.Data.SqlClient;


using EhastaksharCommon.CustomControls;

using EhastaksharCommon.UI.Class;


namespace EhastaksharCommon.UI.Forms 
{
    /// <summary>
    /// Class to give Filter Form
    /// </summary>
    public partial class frmFilter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Startup defaults copied from the shared EhastaksharConstant settings in the constructor;
        /// SetDefaults pushes the two settlement values into the numeric up-downs.
        /// </summary>
        long m_lDefExchangeNo, m_lDefSecGrp, m_lDefSettFrom, m_lDefSettTo;
        string m_sPropFAYear;

        /// <summary>
        /// Backing fields for the read-only result properties below; none of them is assigned in
        /// this class's constructor, so strings read null and dates read DateTime.MinValue until
        /// something fills them.
        /// </summary>
        long m_lPropSettFrom;
        long m_lPropSettTo;

        DateTime m_datetimePropDateFrom;
        DateTime m_datetimePropDateTo;

        string m_sPropScripFrom;
        string m_sPropScripTo;

        string m_sPropCustodionFrom;
        string m_sPropCustodionTo;

        string m_sPropClientFrom;
        string m_sPropClientTo;

        string m_sPropCustom1From;
        string m_sPropCustom1To;

        string m_sPropCustom2From;
        string m_sPropCustom2To;

        /// <summary>
        /// Backing values for InclCFFrom and InclCFTo, which mirror the two include checkboxes in
        /// the grouping panel.
        /// </summary>
        bool m_bPropInclCFFrom;
        bool m_bPropInclCFTo;

        bool m_bPropAllowGrp;

        bool m_bPropCustom3;
        bool m_bPropCustom4;

        string m_sPropParticipant;
        string m_sPropCustom5;
        string m_sPropCustom6;
        string m_sPropCustom7;
        string m_sPropCustom8;
        string m_sPropCustom9;
        /// <summary>
        /// User number read from the shared EhastaksharConstant settings when the form is built.
        /// </summary>
        int m_iUserNo;
        bool m_bFormLoad = false;
        private FTCheckBox chkPriorityOn;
        private FTCheckBox chkDefault;
        private FTLabel lblTranType;
        private FTLabel lblSetDefault;
        private FTTextBox txtPriority;
        /// <summary>
        /// Selects what CustomData hands back: BenPoolClient returns m_dtBenIDSelected,
        /// ExcessShareAllocation returns m_dtExcShareClientIDRet, and any other value returns null.
        /// </summary>
        private FilterCustomType m_objCustomType;
        private DataTable m_dtBenID;
        private DataTable m_dtBenIDSelected;
        /// <summary>
        /// Holds the bytes given through the FilterFormData setter; the getter returns them
        /// unchanged while the dialog counts as cancelled.
        /// </summary>
        private byte[] m_byObjectValue;
        /// <summary>
        /// Created fresh in the constructor, so it is never null once the form exists.
        /// </summary>
        public CFilterValue m_objFilterValue;
        /// <summary>
        /// Both flags are cleared in the constructor before any grid event can run.
        /// </summary>
        bool m_bBranchUpdationInProgress, m_bBrSelAllUpdationInProgress;
        bool m_bIsApplyButtonClick = false;

        private DataTable m_dtExcShareBenID;
        private DataTable m_dtExcSharePoolID;
        private DataTable m_dtExcShareClientIDRet;    //client id corresponding to Exchange share value

        private System.ComponentModel.IContainer components;

        private string m_sDefFAYear = "", m_sDefBranch = "";
        /// <summary>
        /// Number of flag characters SetControlsProperty always reads (indexes 0 to 21); the
        /// constructor pads shorter flags to this length so no Substring call runs past the end. A
        /// 23rd character, index 22, is optional and controls the transaction type panel.
        /// </summary>
        private int m_FlagCount = 22;
        /// <summary>
        /// The padded layout flag; each character position maps to one panel or control group in
        /// SetControlsProperty.
        /// </summary>
        private string m_sFlag = "";
        /// <summary>
        /// The result tables start as empty DataTables rather than null, so the Branch, Exchange,
        /// SecGrp, Depository and TranType properties return an object even before any selection is
        /// made.
        /// </summary>
        private DataTable m_dtPropBranch = new DataTable();
        private DataTable m_dtPropExch = new DataTable();
        private DataTable m_dtPropSecGrp = new DataTable();
        private DataTable m_dtPropDepository = new DataTable();
        private DataTable m_dtPropTranType = new DataTable();
        /// <summary>
        /// Starts true, so a dialog that is closed without any other change reports itself as
        /// cancelled and FilterFormData returns the stored bytes rather than serializing.
        /// </summary>
        private bool m_bPropIsCancelled = true;
        private EhastaksharCommon.UI.Class.CFilter m_objFilter = new EhastaksharCommon.UI.Class.CFilter();
        /// <summary>
        /// Value returned by HasAllBranchesSelected; false until changed.
        /// </summary>
        bool m_bAllBranchesSelected = false;
        private FTPanel pnlFAYrBranch;
        private FTLabel lblFAYear;
        private FTComboBox cboFAYear;
        private FTLabel lblBranch;
        private FTPanel pnlExchSec;
        private FTDataGrid dgSecGrp;
        private FTDataGrid dgExchange;
        private FTPanel pnlSett;
        private FTLabel lblSettSep;
        private FTLabel lblSettlement;
        private FTPanel pnlDate;
        private FTLabel lblDateSep;
        private FTDateEdit dtDateTo;
        private FTDateEdit dtDateFrom;
        private FTLabel lblDate;
        private FTPanel pnlScrip;
        private FTLabel lblScripSep;
        private FTCheckBox chkScripDesc;
        private FTTextBox txtScripTo;
        private FTTextBox txtScripFrom;
        private FTLabel lblScrip;
        private FTPanel pnlCustodian;
        private FTLabel lblCustodianSep;
        private FTCheckBox chkCustodionDesc;
        private FTTextBox txtCustodionTo;
        private FTTextBox txtCustodionFrom;
        private FTLabel lblCustodian;
        private FTPanel pnlClient;
        private FTCheckBox chkClientCode;
        private FTTextBox txtClientTo;
        private FTTextBox txtClientFrom;
        private FTLabel lblClient;
        private FTLabel lblClientSep;
        private FTPanel pnlCustom1;
        private FTLabel lblCustom1;
        private FTTextBox txtCustom1From;
        private FTTextBox txtCustom1To;
        private FTCheckBox chkCustomCode;
        private FTLabel lblCustom1Sep;
        private FTPanel pnlCustom2;
        private FTLabel lblCustom2;
        private FTTextBox txtCustom2From;
        private FTTextBox txtCustom2To;
        private FTLabel lblCustom2Sep;
        private FTPanel pnlChkInclAllowgrp;
        private FTCheckBox chkIncludeCFFrom;
        private FTCheckBox chkIncludeCFTo;
        private FTCheckBox chkAllowGrping;
        private FTPanel pnlApplyCancel;
        private FTButton btnApply;
        private FTButton btnCancel;
        private FTPanel pnlChkCustom;
        private FTCheckBox chkCustom4;
        private FTCheckBox chkCustom3;
        private FTPanel pnlParticipant;
        private FTLabel lblParticipant;
        private FTComboBox cboParticipant;
        private FTPanel pnlCustom5;
        private FTLabel lblCustom5;
        private FTComboBox cboCustom5;
        private FTPanel pnlDepository;
        private FTLabel lblDepository;
        private FTComboBox cboDepository;
        private FTPanel pnlCustom6;
        private FTPanel pnlCustom7;
        private FTLabel lblCustom7;
        private FTComboBox cboCustom7;
        private FTLabel lblCustom6;
        private FTComboBox cboCustom6;
        private FTPanel pnlCustom9;
        private FTLabel lblCustom9;
        private FTComboBox cboCustom9;
        private FTPanel pnlCustom8;
        private FTLabel lblCustom8;
        private FTComboBox cboCustom8;
        private FTPanel pnlGrping;
        private FTButton btnSumGrp;
        private FTButton btnDetGrp;
        private FTDataGrid dgBranch;
        private FTNumericUpdown nupdnSettlementTo;
        private FTNumericUpdown nupdnSettlementFrom;
        private FTCheckBox chkBranchSelAll;
        private FTPanel pnlTranType;
        private FTDataGrid dgTranType;
        private FTLabel lblTransactionType;
        private ToolTip m_tpScrip;
        /// <summary>
        /// Earlier text of each From/To box, all starting as empty strings.
        /// </summary>
        private string m_sPrevScripFrom = "", m_sPrevScripTo = "";
        private string m_sPrevClientFrom = "", m_sPrevClientTo = "";
        private string m_sPrevCustodionFrom = "", m_sPrevCustodionTo = "";
        private string m_sPrevCustom2From = "", m_sPrevCustom2To = "";

        private ToolTip m_tpCustodian;
        private ToolTip m_tpClient;
        private ToolTip m_tpCustom2;

        /// <summary>
        /// Column name and search type used for the custodian panel; SetControlsProperty resets
        /// them to CUSTODIAN and "CustodianCode", then flag character 7 may switch them to dealer,
        /// group or family.
        /// </summary>
        string m_sCustodianColumnNameForValue = "";
        /// <summary>
        /// Custom2 column name starts empty and only becomes "FamilyCode" when Custom2Text is set
        /// to "Family".
        /// </summary>
        string m_sCustom2ColumnNameForValue = "";
        private SearchTypes m_objCustodianSearchType = SearchTypes.CUSTODIAN;
        private SearchTypes m_objCustom2SearchType = SearchTypes.FAMILY;
        BindingSource m_bsBranch = new BindingSource();
        BindingSource m_bsExch = new BindingSource();
        BindingSource m_bsSecGrp = new BindingSource();
        private DataTable m_dtSecGrp = new DataTable();
        private DataTable m_dtDepository = new DataTable();
        private DataTable m_dtTranType = new DataTable();
        private string m_sMsgBox = "Ehastakshar Filter";
        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="p_vsFlag">
        /// Flag to set properties of the form
        /// </param>
        public frmFilter(string p_vsFlag)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Keeps the dialog out of the taskbar so it appears only as a child window of the
            // caller.
            ShowInTaskbar = false;
            m_objFilterValue = new CFilterValue();
            // Stored before padding so the padded copy below replaces it; p_vsFlag must not be
            // null because its Length is read next.
            m_sFlag = p_vsFlag;
            m_bBranchUpdationInProgress = m_bBrSelAllUpdationInProgress = false;
            // Users may resize branch grid columns but not rows, and the grid sizes itself to its
            // content.
            dgBranch.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Columns;
            dgBranch.AutoResize = true;
            m_objCustomType = FilterCustomType.None;
            // The custom-data tables start null; CustomData can therefore return null for
            // BenPoolClient or ExcessShareAllocation until they are filled.
            m_dtBenID = null;
            m_dtExcShareBenID = null;
            m_dtExcSharePoolID = null;
            m_dtExcShareClientIDRet = null;

            m_iUserNo = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo;
            // Short flags are padded on the right with '0', which hides every trailing area.
            // Example: "11" becomes "11" followed by twenty '0' characters, so only the financial
            // year and branch area stays visible. Longer flags are kept as they are.
            if (p_vsFlag.Length < m_FlagCount)
            {
                m_sFlag = m_sFlag.PadRight(m_FlagCount, '0');
            }

            // Default financial year and branch are read from the same shared settings object as
            // the user number.
            m_sDefFAYear = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).FAYear;
            m_sDefBranch = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BranchCode;
            m_lDefExchangeNo = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExchangeNo;
            m_lDefSecGrp = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).SecGrpNo;
            // Both settlement bounds default to the same settlement number, so the initial range
            // covers a single settlement.
            m_lDefSettFrom = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).SettlementNo;
            m_lDefSettTo = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).SettlementNo;
        }

        #region Properties

        /// <summary>
        /// To get the selected Financial Year
        /// </summary>
        public string FAYear
        {
            // Returns null until m_sPropFAYear is assigned, because the field has no initializer.
            get
            {
                return m_sPropFAYear;
            }
        }

        /// <summary>
        /// To get the selcted Branch
        /// </summary>
        public DataTable Branch
        {
            get
            {
                // Returns the table object itself, so changes the caller makes to it also change
                // the form's copy.
                return m_dtPropBranch;
            }
        }

        /// <summary>
        /// To get the selcted Exchange
        /// </summary>
        public DataTable Exchange
        {
            get
            {
                return m_dtPropExch;
            }
        }

        /// <summary>
        /// To get the selcted Group
        /// </summary>
        public DataTable SecGrp
        {
            get
            {
                return m_dtPropSecGrp;
            }
        }

        /// <summary>
        /// To get selected Transaction type
        /// </summary>
        public DataTable TranType
        {
            get
            {
                return m_dtPropTranType;
            }
        }

        /// <summary>
        /// To get the selected Setllement No From
        /// </summary>
        public long SettlementFrom
        {
            get
            {
                return m_lPropSettFrom;
            }
        }

        /// <summary>
        /// To get the selcted Settlement No To
        /// </summary>
        public long SettlementTo
        {
            get
            {
                return m_lPropSettTo;
            }
        }

        /// <summary>
        /// To get selected date from
        /// </summary>
        public DateTime DateFrom
        {
            get
            {
                // Reads DateTime.MinValue until m_datetimePropDateFrom is assigned.
                return m_datetimePropDateFrom;
            }
        }

        /// <summary>
        /// To get Selected date to
        /// </summary>
        public DateTime DateTo
        {
            get
            {
                return m_datetimePropDateTo;
            }
        }

        /// <summary>
        /// To get selected scrip from
        /// </summary>
        public string ScripFrom
        {
            get
            {
                return m_sPropScripFrom;
            }
        }

        /// <summary>
        /// To get selected scrip to
        /// </summary>
        public string ScripTo
        {
            get
            {
                return m_sPropScripTo;
            }
        }

        /// <summary>
        /// To get selected Custodian from
        /// </summary>
        public string CustodianFrom
        {
            get
            {
                return m_sPropCustodionFrom;
            }
        }

        /// <summary>
        /// To get selected Custodian To
        /// </summary>
        public string CustodianTo
        {
            get
            {
                return m_sPropCustodionTo;
            }
        }

        /// <summary>
        /// To get selected Client from
        /// </summary>
        public string ClientFrom
        {
            get
            {
                return m_sPropClientFrom;
            }
        }

        /// <summary>
        /// To get selcted Client To
        /// </summary>
        public string ClientTo
        {
            get
            {
                return m_sPropClientTo;
            }
        }

        /// <summary>
        /// To Display 1st label as per custom1 text to get Description 
        /// And Access value
        /// </summary>
        public string Custom1Text
        {
            set
            {
                // Write-only; only the caption changes, and the Custom1 values are read through
                // Custom1FromText and Custom1ToText.
                lblCustom1.Text = value;
            }
        }

        /// <summary>
        /// To get the Custom1 From value
        /// </summary>
        public string Custom1FromText
        {
            get 
			{
                return m_sPropCustom1From;
			}
        }

        /// <summary>
        /// To get the Custom1 To value
        /// </summary>
        public string Custom1ToText
        {
            get 
			{
                return m_sPropCustom1To;
			}
        }

        /// <summary>
        /// To Display 2nd label as per custom2 text to get Description 
        /// And Access value
        /// </summary>
        public string Custom2Text
        {
            set
            {
                lblCustom2.Text = value;
                // Only the caption "Family" changes the search settings, giving FAMILY with column
                // "FamilyCode". Any other caption keeps the previous values, which are FAMILY and
                // an empty column name if no earlier "Family" caption was set.
                switch (lblCustom2.Text)
                {
                    case "Family":
                        m_objCustom2SearchType = SearchTypes.FAMILY;
                        m_sCustom2ColumnNameForValue = "FamilyCode";
                        break;
                }
            }
        }

        /// <summary>
        /// To get the Custom2 From value
        /// </summary>
        public string Custom2FromText
        {
            get
            {
                return m_sPropCustom2From;
            }
        }

        /// <summary>
        /// To get the Custom2 To value
        /// </summary>
        public string Custom2ToText
        {
            get
            {
                return m_sPropCustom2To;
            }
        }

        /// <summary>
        /// To get inclusive Custom flag set for From Custodian
        /// </summary>
        public bool InclCFFrom
        {
            get
            {
                return m_bPropInclCFFrom;
            }
        }

        /// <summary>
        /// To get inclusive Custom flag set to For Custodian
        /// </summary>
        public bool InclCFTo
        {
            get
            {
                return m_bPropInclCFTo;
            }
        }

        /// <summary>
        /// To get the Allow Grouping Flag
        /// </summary>
        public bool AllowGrp
        {
            get
            {
                return m_bPropAllowGrp;
            }
        }

        /// <summary>
        /// To set the Custom3 text
        /// </summary>
        public string Custom3Text
        {
            set
            {
                chkCustom3.Text = value;
            }
        }

        /// <summary>
        /// To get the Custom3 value
        /// </summary>
        public bool Custom3Value
        {
            get
            {
                return m_bPropCustom3;
            }
        }

        /// <summary>
        /// To set the Custom4 text
        /// </summary>
        public string Custom4Text
        {
            set
            {
                chkCustom4.Text = value;
            }
        }

        /// <summary>
        /// To get the Custom4 value
        /// </summary>
        public bool Custom4Value
        {
            get
            {
                return m_bPropCustom4;
            }
        }

        /// <summary>
        /// To get the selected Participant
        /// </summary>
        public string Participant
        {
            get
            {
                return m_sPropParticipant;
            }
        }

        /// <summary>
        /// To get the selected Depository
        /// </summary>
        public DataTable Depository
        {
            get
            {
                return m_dtPropDepository;
            }
        }

        /// <summary>
        /// To get and set the Custom5 text
        /// </summary>
        public string Custom5Text
        {
            get
            {
                return m_sPropCustom5;
            }
            set
            {
                lblCustom5.Text = value;
            }
        }

        /// <summary>
        /// To set the Custom5 values
        /// </summary>
        public string[] Custom5Values
        {
            set
            {
                // Items are appended without clearing the list, so setting the property twice
                // leaves both sets of values in the combo; a null array throws when its Length is
                // read.
                for (int i = 0; i < value.Length; i++)
                {
                    cboCustom5.Items.Add(value[i]);
                }
                // Selects the first item whenever the list has any, so after a second assignment
                // the first item of the earlier list stays selected.
                if (cboCustom5.Items.Count > 0)
                {
                    cboCustom5.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// To get and set the Custom6 text
        /// </summary>
        public string Custom6Text
        {
            get
            {
                return m_sPropCustom6;
            }
            set
            {
                lblCustom6.Text = value;
            }
        }

        /// <summary>
        /// To get and set the Custom7 text
        /// </summary>
        public string Custom7Text
        {
            get
            {
                return m_sPropCustom7;
            }
            set
            {
                lblCustom7.Text = value;
            }
        }

        /// <summary>
        /// To get and set the Custom8 text
        /// </summary>
        public string Custom8Text
        {
            get
            {
                return m_sPropCustom8;
            }
            set
            {
                lblCustom8.Text = value;
            }
        }


        /// <summary>
        /// To get and set the Custom9 text
        /// </summary>
        public string Custom9Text
        {
            get
            {
                return m_sPropCustom9;
            }
            set
            {
                lblCustom9.Text = value;
            }
        }

        /// <summary>
        /// To set the Custom6 values
        /// </summary>
        public string[] Custom6Values
        {
            set
            {
                // Same append-then-select-first behaviour as Custom5Values, applied to the Custom6
                // combo.
                for (int i = 0; i < value.Length; i++)
                {
                    cboCustom6.Items.Add(value[i]);
                }
                if (cboCustom6.Items.Count > 0)
                {
                    cboCustom6.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// To set the Custom7 values
        /// </summary>
        public string[] Custom7Values
        {
            set
            {
                // Same append-then-select-first behaviour, applied to the Custom7 combo.
                for (int i = 0; i < value.Length; i++)
                {
                    cboCustom7.Items.Add(value[i]);
                }
                if (cboCustom7.Items.Count > 0)
                {
                    cboCustom7.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// To set the Custom8 values
        /// </summary>
        public string[] Custom8Values
        {
            set
            {
                // Same append-then-select-first behaviour, applied to the Custom8 combo.
                for (int i = 0; i < value.Length; i++)
                {
                    cboCustom8.Items.Add(value[i]);
                }
                if (cboCustom8.Items.Count > 0)
                {
                    cboCustom8.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// To set the Custom9 values
        /// </summary>
        public string[] Custom9Values
        {
            set
            {
                // Same append-then-select-first behaviour, applied to the Custom9 combo.
                for (int i = 0; i < value.Length; i++)
                {
                    cboCustom9.Items.Add(value[i]);
                }
                if (cboCustom9.Items.Count > 0)
                {
                    cboCustom9.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// To get the Flag of Cancel button click event 
        /// </summary>
        public bool IsCancelled
        {
            get
            {
                // True from construction onward unless m_bPropIsCancelled is changed.
                return m_bPropIsCancelled;
            }
        }

        /// <summary>
        /// To set the Custom Filter
        /// </summary>
        public FilterCustomType CustomFilterType
        {
            get
            {
                return m_objCustomType;
            }

            set
            {
                m_objCustomType = value;
            }
        }

        /// <summary>
        /// Return Client information for Each Exchange Share
        /// </summary>
        public Object CustomData
        {
            get
            {
                // The returned object's type depends on CustomFilterType, so callers must cast
                // according to the type they set.
                if (CustomFilterType == FilterCustomType.BenPoolClient)
                {
                    return m_dtBenIDSelected;
                }
                else if (CustomFilterType == FilterCustomType.ExcessShareAllocation)
                {
                    return m_dtExcShareClientIDRet;
                }
                else
                {
                    return null;
                }

            }
        }

        /// <summary>
        /// This will serialize or deserialize the filter form details
        /// </summary>
        public byte[] FilterFormData
        {
            get
            {
                // While cancelled, the caller gets back exactly the bytes it passed in through the
                // setter, or null if it never set them. Otherwise Serialize() runs again on every
                // read.
                if (m_bPropIsCancelled == true)
                {
                    return m_byObjectValue;
                }
                else
                {
                    return Serialize();

                }

            }
            set
            {
                // Only stores the bytes; nothing here applies them to the controls.
                m_byObjectValue = value;

            }
        }

        /// <summary>
        /// This property will be used to identify
        /// either all branches selected or some only
        /// </summary>
        public bool HasAllBranchesSelected
        {
            get
            {
                return m_bAllBranchesSelected;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// To set controls property
        /// </summary>
        private void SetControlsProperty()
        {
            //To hide header panel area
            if (m_sFlag.Substring(0, 1).Equals("0") && m_sFlag.Substring(1, 1).Equals("0"))
            {
                // Flag characters 0 (financial year) and 1 (branch) both '0' remove the whole
                // header panel, and the form shrinks by that panel's height.
                pnlFAYrBranch.Visible = false;
                this.Height = this.Height - pnlFAYrBranch.Height;
            }
            else if (m_sFlag.Substring(0, 1).Equals("0"))
            {
                // Financial year hidden but branch shown: the branch label, grid and select-all
                // box move left into the financial year slot, and Tab is stopped from moving
                // between grid cells.
                if ((m_sFlag.Substring(1, 1).Equals("1")) || (m_sFlag.Substring(1, 1).Equals("2")))
                {
                    lblFAYear.Visible = false;
                    cboFAYear.Visible = false;
                    lblBranch.Left = lblFAYear.Left;
                    dgBranch.Left = cboFAYear.Left;
                    chkBranchSelAll.Left = dgBranch.Left;
                    dgBranch.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
                    dgBranch.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.None;

                    if(m_sFlag.Substring(1, 1).Equals("2"))
					{
						// Branch character '2' turns the branch grid into ListBox selection mode
						// instead of the default.
						dgBranch.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
					}
                }
            }
            else if (m_sFlag.Substring(0, 1).Equals("1") && m_sFlag.Substring(1, 1).Equals("0"))
            {
                // Financial year shown but branch hidden: the header panel shrinks to the
                // settlement panel's height and the form loses the difference. Example: a
                // 100-pixel header and a 30-pixel settlement panel shrink the form by 70 and leave
                // the header at 30.
                lblBranch.Visible = false;
                dgBranch.Visible = false;
                chkBranchSelAll.Visible = false;
                this.Height = this.Height - (pnlFAYrBranch.Height - pnlSett.Height);
                pnlFAYrBranch.Height = pnlSett.Height;
            }
            else if ((m_sFlag.Substring(1, 1).Equals("1")) || (m_sFlag.Substring(1, 1).Equals("2")))
            {
                // Both parts shown: the branch grid gets a single border and Tab leaves the grid
                // instead of moving between cells.
                dgBranch.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
                dgBranch.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.None;

            }
            // Runs for every value of character 0, so branch character '2' always gives ListBox
            // selection, including the case already handled above.
            if (m_sFlag.Substring(1, 1).Equals("2"))
            {
                dgBranch.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            }

            //To hide Exchange and Security group panel area
            if (m_sFlag.Substring(2, 1).Equals("0") && m_sFlag.Substring(3, 1).Equals("0"))
            {
                // Characters 2 (exchange) and 3 (security group) both '0' remove the exchange
                // panel and shrink the form.
                pnlExchSec.Visible = false;
                this.Height = this.Height - pnlExchSec.Height;
            }
            else if (m_sFlag.Substring(2, 1).Equals("0"))
            {
                if ((m_sFlag.Substring(3, 1).Equals("1")) || (m_sFlag.Substring(3, 1).Equals("2")))
                {
                    // Exchange hidden but security group shown: the group grid moves into the
                    // exchange grid's position.
                    dgExchange.Visible = false;
                    dgSecGrp.Location = dgExchange.Location;
                    dgSecGrp.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
                    dgSecGrp.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.None;
                }
            }
            else if ((m_sFlag.Substring(2, 1).Equals("1")) || (m_sFlag.Substring(2, 1).Equals("2")))
            {
                if (m_sFlag.Substring(3, 1).Equals("0"))
                {
                    // Exchange shown without security group: the group grid is hidden and the
                    // panel keeps its height.
                    dgSecGrp.Visible = false;
                    dgExchange.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
                    dgExchange.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.None;
                }
            }

            // Border, Tab behaviour and ListBox mode are applied here for each visible grid,
            // whatever the other character holds.
            if ((m_sFlag.Substring(2, 1).Equals("1")) || (m_sFlag.Substring(2, 1).Equals("2")))
            {
                dgExchange.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
                dgExchange.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.None;

                if (m_sFlag.Substring(2, 1).Equals("2"))
                    dgExchange.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            }
            if ((m_sFlag.Substring(3, 1).Equals("1")) || (m_sFlag.Substring(3, 1).Equals("2")))
            {
                dgSecGrp.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
                dgSecGrp.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.None;

                if (m_sFlag.Substring(3, 1).Equals("2"))
                    dgSecGrp.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            }

            //To hide Settlement panel area
            if (m_sFlag.Substring(4, 1).Equals("0"))
            {
                // Character 4: '0' removes the settlement panel; '2' keeps only the From up-down
                // by hiding the separator and the To up-down.
                pnlSett.Visible = false;
                this.Height = this.Height - pnlSett.Height;
            }
            else if ((m_sFlag.Substring(4, 1).Equals("2")))
            {
                lblSettSep.Visible = false;
                nupdnSettlementTo.Visible = false;
            }

            //To hide Date panel area
            if (m_sFlag.Substring(5, 1).Equals("0"))
            {
                // Character 5: '0' removes the date panel. '2', '5' and '6' each hide the To date,
                // and '3' hides the From date instead.
                pnlDate.Visible = false;
                this.Height = this.Height - pnlDate.Height;
            }

            else if (m_sFlag.Substring(5, 1).Equals("2"))
            {
                //When From only to be shown
                lblDateSep.Visible = false;
                dtDateTo.Visible = false;
            }
            else if (m_sFlag.Substring(5, 1).Equals("3"))
            {
                //When To only to be shown
                lblDateSep.Visible = false;
                dtDateFrom.Visible = false;
            }
            else if (m_sFlag.Substring(5, 1).Equals("5"))
            {
                lblDateSep.Visible = false;
                dtDateTo.Visible = false;
            }

                //When From only to be shown
            else if (m_sFlag.Substring(5, 1).Equals("6"))
            {
                lblDateSep.Visible = false;
                dtDateTo.Visible = false;
            }

            //To hide Scrip panel area
            if (m_sFlag.Substring(6, 1).Equals("0"))
            {
                // Character 6: '0' removes the scrip panel; '2' leaves only the From box.
                pnlScrip.Visible = false;
                this.Height = this.Height - pnlScrip.Height;
            }
            //To control From and To Area
            else if (m_sFlag.Substring(6, 1).Equals("2"))
            {
                lblScripSep.Visible = false;
                txtScripTo.Visible = false;
            }


            // Reset before reading character 7 so the panel falls back to custodian search when
            // the character is '1' or '2'.
            m_objCustodianSearchType = SearchTypes.CUSTODIAN;
            m_sCustodianColumnNameForValue = "CustodianCode";

            //To hide Custodian panel area
            if (m_sFlag.Substring(7, 1).Equals("0"))
            {
                // Character 7: '0' removes the panel and '2' keeps only From. '3', '4' and '5'
                // relabel it as Dealer, Group or Family, hide the description checkbox, and switch
                // the search type and value column; '3' uses the CLIENT search type.
                pnlCustodian.Visible = false;
                this.Height = this.Height - pnlCustodian.Height;
            }
            else
            {
                if (m_sFlag.Substring(7, 1).Equals("2"))
                {
                    lblCustodianSep.Visible = false;
                    txtCustodionTo.Visible = false;
                }
                else if (m_sFlag.Substring(7, 1).Equals("3"))
                {
                    lblCustodian.Text = "Dealer";
                    chkCustodionDesc.Visible = false;
                    m_objCustodianSearchType = SearchTypes.CLIENT;
                    m_sCustodianColumnNameForValue = "DealerCode";
                }
                else if (m_sFlag.Substring(7, 1).Equals("4"))
                {
                    lblCustodian.Text = "Group";
                    chkCustodionDesc.Visible = false;
                    m_objCustodianSearchType = SearchTypes.GROUP;
                    m_sCustodianColumnNameForValue = "GroupCode";
                }
                else if (m_sFlag.Substring(7, 1).Equals("5"))
                {
                    lblCustodian.Text = "Family";
                    chkCustodionDesc.Visible = false;
                    m_objCustodianSearchType = SearchTypes.FAMILY;
                    m_sCustodianColumnNameForValue = "FamilyCode";
                }
            }

            //To hide Client ID panel area
            if (m_sFlag.Substring(8, 1).Equals("0"))
            {
                // Character 8: '0' removes the client panel; '2' leaves only the From box.
                pnlClient.Visible = false;
                this.Height = this.Height - pnlClient.Height;
            }
            //To control From and To Area
            else if (m_sFlag.Substring(8, 1).Equals("2"))
            {
                lblClientSep.Visible = false;
                txtClientTo.Visible = false;
            }

            //To hide Custom1 panel area
            if (m_sFlag.Substring(9, 1).Equals("0"))
            {
                // Character 9: '0' removes the Custom1 panel; '2' leaves only the From box.
                pnlCustom1.Visible = false;
                this.Height = this.Height - pnlCustom1.Height;
            }
            //To control From and To Area
            else if (m_sFlag.Substring(9, 1).Equals("2"))
            {
                lblCustom1Sep.Visible = false;
                txtCustom1To.Visible = false;
            }

            //To hide Custom2 panel area
            if (m_sFlag.Substring(10, 1).Equals("0"))
            {
                // Character 10: '0' removes the Custom2 panel; '2' leaves only the From box.
                pnlCustom2.Visible = false;
                this.Height = this.Height - pnlCustom2.Height;
            }
            //To control From and To Area
            else if (m_sFlag.Substring(10, 1).Equals("2"))
            {
                lblCustom2Sep.Visible = false;
                txtCustom2To.Visible = false;
            }

            //To Control Area'
            if ((m_sFlag.Substring(11, 1).Equals("0")) && (m_sFlag.Substring(12, 1).Equals("0")))
            {
                // The include/grouping panel is removed only when both character 11 (include
                // flags) and character 12 (allow grouping) are '0'.
                pnlChkInclAllowgrp.Visible = false;
                this.Height = this.Height - pnlChkInclAllowgrp.Height;
            }

            if (m_sFlag.Substring(11, 1).Equals("2"))
            {
                // Character 11 '2' keeps the include-From checkbox and hides include-To.
                chkIncludeCFTo.Visible = false;
            }

            if (m_sFlag.Substring(12, 1).Equals("0"))
            {
                chkAllowGrping.Visible = false;
            }
            else
            {
                // When grouping is '1', the grouping checkbox moves into the slot freed by the
                // include checkboxes: the To slot if include is '2', the From slot if include is
                // '0'. With include '1' it keeps its designed place.
                if ((m_sFlag.Substring(12, 1).Equals("1")) && (m_sFlag.Substring(11, 1).Equals("2")))
                {
                    chkAllowGrping.Location = chkIncludeCFTo.Location;
                }
                else if ((m_sFlag.Substring(12, 1).Equals("1")) && (m_sFlag.Substring(11, 1).Equals("0")))
                {
                    chkAllowGrping.Location = chkIncludeCFFrom.Location;
                }

            }

            //To Control Custom3 and Custom4
            if ((m_sFlag.Substring(13, 1).Equals("0")) && (m_sFlag.Substring(14, 1).Equals("0")))
            {
                // Characters 13 and 14 control Custom3 and Custom4; both '0' remove the panel, and
                // Custom4 alone moves into Custom3's slot.
                pnlChkCustom.Visible = false;
                this.Height = this.Height - pnlChkCustom.Height;
            }
            else if ((m_sFlag.Substring(13, 1).Equals("1")) && (m_sFlag.Substring(14, 1).Equals("0")))
            {
                chkCustom4.Visible = false;
            }
            else if ((m_sFlag.Substring(13, 1).Equals("0")) && (m_sFlag.Substring(14, 1).Equals("1")))
            {
                chkCustom3.Visible = false;
                chkCustom4.Location = chkCustom3.Location;
            }

            //To hide Participant panel area
            if (m_sFlag.Substring(15, 1).Equals("0"))
            {
                // Characters 15 to 21 each remove one single-control panel when '0': participant,
                // depository, and custom 5 to 9 in that order. Each removal shrinks the form by
                // that panel's height.
                pnlParticipant.Visible = false;
                this.Height = this.Height - pnlParticipant.Height;
            }

            //To hide Depository panel area
            if (m_sFlag.Substring(16, 1).Equals("0"))
            {
                pnlDepository.Visible = false;
                this.Height = this.Height - pnlDepository.Height;
            }

            ////To hide Custom5 panel area
            if (m_sFlag.Substring(17, 1).Equals("0"))
            {
                pnlCustom5.Visible = false;
                this.Height = this.Height - pnlCustom5.Height;
            }

            ////To hide Custom6 panel area
            if (m_sFlag.Substring(18, 1).Equals("0"))
            {
                pnlCustom6.Visible = false;
                this.Height = this.Height - pnlCustom6.Height;
            }

            ////To hide Custom7 panel area
            if (m_sFlag.Substring(19, 1).Equals("0"))
            {
                pnlCustom7.Visible = false;
                this.Height = this.Height - pnlCustom7.Height;
            }

            ////To hide Custom8 panel area
            if (m_sFlag.Substring(20, 1).Equals("0"))
            {
                pnlCustom8.Visible = false;
                this.Height = this.Height - pnlCustom8.Height;
            }

            ////To hide Custom9 panel area
            if (m_sFlag.Substring(21, 1).Equals("0"))
            {
                pnlCustom9.Visible = false;
                this.Height = this.Height - pnlCustom9.Height;
            }

            ////To hide Transaction type panel area
            if (m_sFlag.Length >= m_FlagCount + 1)
            {
                // Index 22 is read only when the flag has at least 23 characters. Because the
                // constructor pads only to 22, a flag of 22 characters or fewer always hides the
                // transaction type panel.
                if (m_sFlag.Substring(22, 1).Equals("1"))
                {
                    pnlTranType.Visible = true;
                }
                else
                {
                    pnlTranType.Visible = false;
                    this.Height = this.Height - pnlTranType.Height;
                }
            }
            else
            {
                pnlTranType.Visible = false;
                this.Height = this.Height - pnlTranType.Height;
            }
            // Dock the shown panels again: Mono lays out no children of an AutoSize form that does not grow
            this.LayoutEngine.Layout(this, new LayoutEventArgs(this, ""));
        }

        /// <summary>
        /// To set the default values on the form
        /// </summary>
        private void SetDefaults()
        {
            // Both up-downs receive the single default settlement number read in the constructor.
            nupdnSettlementFrom.Value = m_lDefSettFrom;
            nupdnSettlementTo.Value = m_lDefSettTo;
        }

        /// <summary>
        /// To set System date in the Date To field
        /// </summary>
        private void SetSystemDate()
        {
            string sSQLStr = "";
            string sMessage = "";
            // Passed by reference to the query call, which is expected to replace it with the
            // scalar result.
            object currentdate = new object();

            // MAX over GETDATE() gives one value of the database server's current date and time.
            // The table only supplies rows, so if it has no rows the result is NULL.
            sSQLStr = "Select Max (GetDate ())  From FreyaCopy ";

            CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteScalarQuery(sSQLStr, ref currentdate, ref sMessage);
            // The value goes into the From date box, not To, formatted day first with two-digit
            // day and month and a four-digit year.
            dtDateFrom.Text = Convert.ToDateTime(currentdate).ToString("dd/MM/yyyy");

        }

        #endregion
    }
}
