/*
 * Holds per-module session and configuration values and resolves working folder paths. MyConstants
 * keeps one instance per module key in a static dictionary and creates it on first request. Every
 * caller that passes the same key reads and writes the same fields, while different keys hold
 * separate copies. Most members are plain property wrappers, and a few have no setter and keep
 * their initial values. CheckAlphanumeric tests a string for three character classes. GetPath
 * reads the installation folder from the registry, picks registry or INI storage, then reads,
 * writes or probes a path value and fills in a default folder when none is stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Configuration;

namespace EhastaksharCommon
{
    /// <summary>
    /// Class Which provide various Contants required for application.
    /// </summary>
    public class EhastaksharConstant
    {
        // Registry Parameters
        private const string gs_EhastaksharRegPath = @"SOFTWARE\Financial Technologies India\e-Hastakshar\";
        /// <summary>
        /// Both registry paths are constants, so every module instance returns the same values;
        /// BaseKey lies beneath EhastaksharRegPath with further subkeys appended.
        /// </summary>
        private const string gs_BaseKey = @"SOFTWARE\Financial Technologies India\e-Hastakshar\Database\Versions";

        private long gl_SecGrp;
        private long gl_SettlementNo;
        private long gl_ExchangeNo;
        private long gl_BranchNo;
        private int gi_SerialNo;
        private int gi_ProductNo;
        private bool gb_LogInOut; // true for login and false for logout.
        private bool gb_Debug; // true is it is in debug mode.
        private bool gb_debug1;
        private bool gb_Sound;  // true if sound process is ON.
        private bool gb_Ehastakshar99;  // True if Ehastakshar99 sysparam is populated for (28) Ehastakshar99 SysParamValue1.
        private bool gb_Branch;
        private DateTime gdtm_StartDate;
        private DateTime gdtm_EndDate;
        private DateTime gdtm_Today;
        private DateTime gdtm_Procday;
        /// <summary>
        /// Static map from module key to its instance, shared by the whole process. Entries are
        /// added on first request and nothing in this class removes them, so each instance lasts
        /// for the life of the application.
        /// </summary>
        private static Dictionary<EhastaksharCommonModules, EhastaksharConstant> m_objConstantObjectsList = new Dictionary<EhastaksharCommonModules, EhastaksharConstant>();
        private bool m_bIsDirty;  // True if Data is Exchange is changed.

        private long gl_ContractNote;
        private long gl_Bill;
        private long gl_ContractCumBill;
        private long gl_Ledger;
        private long gl_NetPos;
        private long gl_Margin;
        private long gl_Other;
        private long gl_DP;
        private long gl_STT;
        private long gl_Secledger;
        private long gl_Promotion;
        private long gl_Notice;
        private long gl_StmtHolding;
        private long gl_StmtTran;
        private long gl_WelcomeLetter;
        /// <summary>
        /// These three string fields have no initializer, so Exchanges, ExSeg and Segments return
        /// null until set, unlike most other string settings, which start as empty strings.
        /// </summary>
        private string gs_Exchanges;
        private string gs_ExSeg;
        private string gs_Segments;

        private string gs_LogHandlerUserName = "";
        private string gs_NTAuthFlag = "";
        private string gs_ServerName = "";
        private string gs_Database = "";
        private string gs_DbUser = "";
        private string gs_DbPwd = "";
        private string gs_Version = "";
        private string gs_BaseDir = "";
        private string gs_AppVersion = "#.##.###";
        private string gs_logid = " ";
        private string gs_GroupId = "admn";
        private string gs_MemberId = "";
        private string gs_NSEMemberId = "";
        private string gs_BSEMemberId = "";
        private string gs_company = "";
        private string gs_user = "";
        private string gs_user1 = "";
        private string gs_BranchCode = "";
        private string gs_PrevDealerCode = "";
        private string gs_PrevScripCode = "";
        private string gs_PrevDealerName = "";
        private string gs_PrevScripName = "";
        private string gs_PrevFamilyCode = "";
        private string gs_FAYear = "";
        private string gs_SecurityGroup = "";
        private string gs_ExchangeCode = "";
        private string gs_TableName = "";
        private string gs_RowFocusIndicatorBMP = "next1.bmp";
        private string gs_FrontOffice = "ODIN";
        private string gs_DateFormat = "yyyy/mm/dd";
        private string gs_SecurityDesc = "";
        private string gs_SecurityGroupFlag = "";
        private string is_about = "";
        private long gl_Module = 2L;
        private long gl_MemberType = 2L;
        /// <summary>
        /// Starts at -1 rather than the default 0; only the UserNo setter changes it.
        /// </summary>
        private int gi_UserNo = -1;
        private int gi_VerifyProductNo = 15;
        private string gs_ConnectionString = "";
        /// <summary>
        /// Read from the ApplicationID key of the application configuration each time an instance
        /// is created. A missing key leaves it null, and the ApplicationName setter can replace it
        /// afterwards.
        /// </summary>
        private string gb_ApplicationName = ConfigurationManager.AppSettings["ApplicationID"];
        private string gb_XceedLic = "";
        private string gs_LicFilePath = "";
        private string gs_LiveDemo = "";
        private string gs_Scheduler = "";
        private string gs_Convertor = "";
        private string gs_WebComponent = "";
        private string gs_PickSend = "Y";
        private string gs_Frequency = "";
        private string gs_NSE = "";
        private string gs_BSE = "";
        private string gs_Commodity = "";
        private string gs_Currency = "";

        /// <summary>
        /// Private, so instances can only come from MyConstants, which keeps exactly one instance
        /// per module key.
        /// </summary>
        private EhastaksharConstant(){}

        /// <summary>
        /// Returns the instance for the given module key, creating and registering it on the first
        /// call. Repeated calls with the same key always return the same object, so a value set
        /// through MyConstants(x).BaseDir is what the next MyConstants(x).BaseDir reads.
        /// </summary>
        public static EhastaksharConstant MyConstants(EhastaksharCommonModules p_vobjModule)
            
        {
            EhastaksharConstant l_objConstants;

            // The else branch runs only for a key that is not yet present, so the Add below never
            // meets a duplicate key.
            if (m_objConstantObjectsList.ContainsKey(p_vobjModule))
            {
                l_objConstants = m_objConstantObjectsList[p_vobjModule];
            }
            else
            {
                l_objConstants = new EhastaksharConstant();
                
                m_objConstantObjectsList.Add(p_vobjModule, l_objConstants);
            }

            return l_objConstants;
        }

        /// <summary>
        /// Ehastakshar Version Number.
        /// </summary>
        public int  ProductNo
        {
            get
            {
                return gi_ProductNo;
            }
            set
            {
                gi_ProductNo = value;
            }
        }

        /// <summary>
        /// Me Registry Path of the Module.
        /// </summary>
        public string EhastaksharRegPath
        {
            get
            {
                return gs_EhastaksharRegPath;
            }
        }

        /// <summary>
        /// Me Database Key of the Module.
        /// </summary>
        public string BaseKey
        {
            get
            {
                return gs_BaseKey;
            }
        }

        /// <summary>
        /// User Name for the LogHandler Process.
        /// </summary>
        public string LogHandlerUserName
        {
            get
            {
                return gs_LogHandlerUserName;
            }
            set
            {
                gs_LogHandlerUserName = value;
            }
        }

        /// <summary>
        /// NTAuthenication Flag
        /// </summary>
        public string NTAuthFlag
        {
            get
            {
                return gs_NTAuthFlag;
            }
            set
            {
                gs_NTAuthFlag = value;
            }
        }

        /// <summary>
        /// ServerName for the database connection.
        /// </summary>
        public string ServerName
        {
            get
            {
                return gs_ServerName;
            }

            set
            {
                gs_ServerName = value;
            }
        }

        /// <summary>
        /// Database Name
        /// </summary>
        public string Database
        {
            get
            {
                return gs_Database;
            }

            set
            {
                gs_Database = value;
            }
        }

        /// <summary>
        /// DbUser for the database connection.
        /// </summary>
        public string DbUser
        {
            get
            {
                return gs_DbUser;
            }
            set
            {
                gs_DbUser = value;
            }
        }

        /// <summary>
        /// Database password for the database connection.
        /// </summary>
        public string DbPwd
        {
            get
            {
                return gs_DbPwd;
            }
            set
            {
                gs_DbPwd = value;
            }
        }

        /// <summary>
        /// Version of the Database.
        /// </summary>
        public string Version
        {
            get
            {
                return gs_Version;
            }
        }

        /// <summary>
        /// Ehastakshar Base Directory
        /// </summary>
        public string BaseDir
        {
            get
            {
                return gs_BaseDir;
            }
            // GetPath overwrites this on the Ehastakshar module's instance with the registry's
            // installation directory every time it runs, so a value set here lasts only until the
            // next GetPath call.
            set
            {
                gs_BaseDir = value;
            }
        }

        /// <summary>
        /// Version of Ehastakshar.
        /// </summary>
        public string AppVersion
        {
            get
            {
                return gs_AppVersion;
            }
            set
            {
                gs_AppVersion = value;
            }
        }

        /// <summary>
        /// Unique Logid Created for each Login.
        /// </summary>
        public string LogID
        {
            get
            {
                return gs_logid;
            }
            set
            {
                gs_logid = value;
            }
        }

        /// <summary>
        /// Group Login.
        /// </summary>
        public string GroupId
        {
            get
            {
                return gs_GroupId;
            }
            set
            {
                gs_GroupId = value;
            }
        }

        /// <summary>
        /// Membe Login.
        /// </summary>
        public string MemberId
        {
            // There is no setter, and the class never assigns gs_MemberId, so callers always see
            // its initial empty string.
            get
            {
                return gs_MemberId;
            }
        }

        /// <summary>
        /// NSE Member Login
        /// </summary>
        public string NSEMemberId
        {
            get
            {
                return gs_NSEMemberId;
            }
            set
            {
                gs_NSEMemberId = value;
            }
        }

        /// <summary>
        /// BSE Member Login
        /// </summary>
        public string BSEMemberId
        {
            get
            {
                return gs_BSEMemberId;
            }
            set
            {
                gs_BSEMemberId = value;
            }
        }

        /// <summary>
        /// Company Login.
        /// </summary>
        public string Company
        {
            get
            {
                return gs_company;
            }
            set
            {
                gs_company = value;
            }
        }

        /// <summary>
        /// User Login.
        /// </summary>
        public string User
        {
            get
            {
                return gs_user;
            }
            set
            {
                gs_user = value;
            }
        }

        /// <summary>
        /// User Login.
        /// </summary>
        public string User1
        {
            // Read-only like MemberId: gs_user1 is never assigned in this class, so this stays the
            // empty string.
            get
            {
                return gs_user1;
            }
        }

        public string BranchCode
        {
            get
            {
                return gs_BranchCode;
            }
            set
            {
                gs_BranchCode = value;
            }
        }
        
        /// <summary>
        /// FA Year
        /// </summary>
        public string FAYear
        {
            get
            {
                return gs_FAYear;
            }
            set
            {
                gs_FAYear = value;
            }
        }

        /// <summary>
        /// Security Group Login.
        /// </summary>
        public string SecurityGroup
        {
            get
            {
                return gs_SecurityGroup;
            }
            set
            {
                gs_SecurityGroup = value;
            }
        }

        public string ExchangeCode
        {
            get
            {
                return gs_ExchangeCode;
            }
            set
            {
                gs_ExchangeCode = value;
            }
        }

        /// <summary>
        /// Name of the Table From Which Records are read or inserted.
        /// </summary>
        public string TableName
        {
            get
            {
                return gs_TableName;
            }
        }

        /// <summary>
        /// Name of the BMP which displays Current Row Focus Location
        /// </summary>
        public string RowFocusIndicatorBMP
        {
            get
            {
                return gs_RowFocusIndicatorBMP;
            }
        }

        public string FrontOffice
        {
            get
            {
                return gs_FrontOffice;
            }
        }

        /// <summary>
        /// Format in which date is stored in database.
        /// </summary>
        public string DateFormat
        {
            get
            {
                return gs_DateFormat;
            }
        }

        /// <summary>
        /// Security Group Description.
        /// </summary>
        public string SecurityDesc
        {
            get
            {
                return gs_SecurityDesc;
            }
            set
            {
                gs_SecurityDesc = value;
            }
        }

        /// <summary>
        /// Security Group Flag.
        /// </summary>
        public string SecurityGroupFlag
        {
            get
            {
                return gs_SecurityGroupFlag;
            }
            set
            {
                gs_SecurityGroupFlag = value;
            }
        }
        /// <summary>
        /// Installed Version of the Ehastakshar.
        /// </summary>
        public string IsAbout
        {
            get
            {
                return is_about;
            }
        }

        /// <summary>
        /// Contains the Security Group Number.
        /// </summary>
        public long SecGrpNo
        {
            get
            {
                return gl_SecGrp;
            }
            set
            {
                gl_SecGrp = value;
            }
        }

        /// <summary>
        /// Contains the Settlement Number.
        /// </summary>
        public long SettlementNo
        {
            get
            {
                return gl_SettlementNo;
            }
            set
            {
                gl_SettlementNo = value;
            }
        }

        /// <summary>
        /// Contains the current user Exchange Number.
        /// </summary>
        public long ExchangeNo
        {
            get
            {
                return gl_ExchangeNo;
            }
            set
            {
                gl_ExchangeNo = value;
            }
        }

        /// <summary>
        /// Contains the current user Branch Number.
        /// </summary>
        public long BranchNo
        {
            get
            {
                return gl_BranchNo;
            }
            set
            {
                gl_BranchNo = value;
            }
        }

        /// <summary>
        /// Module Number.
        /// </summary>
        public long Module
        {
            // Fixed at 2 by the field initializer; there is no setter.
            get
            {
                return gl_Module;
            }
        }

        /// <summary>
        /// Member type Number.
        /// </summary>
        public long MemberType
        {
            // Also fixed at 2 by its initializer, with no setter.
            get
            {
                return gl_MemberType;
            }
        }

        /// <summary>
        /// User Number.
        /// </summary>
        public int UserNo
        {
            get
            {
                return gi_UserNo;
            }
            set
            {
                gi_UserNo = value;
            }
        }

        /// <summary>
        /// Serial Number assigned to a user for the current session.
        /// </summary>
        public int SerialNo
        {
            get
            {
                return gi_SerialNo;
            }
            set
            {
                gi_SerialNo = value;
            }
        }

        /// <summary>
        /// Product Number Used for Verfying the registration.
        /// </summary>
        public int VerifyProductNo
        {
            // Returns 15 from the field initializer; callers cannot change it.
            get
            {
                return gi_VerifyProductNo;
            }
        }

        /// <summary>
        /// Flag True of Login.
        /// </summary>
        public bool LogInOut
        {
            get
            {
                return gb_LogInOut;
            }
            set
            {
                gb_LogInOut = value;
            }
        }

        /// <summary>
        /// True For Debug Mode.
        /// </summary>
        public bool Debug
        {
            // No setter and no assignment in this class, so this is always false for every module
            // instance.
            get
            {
                return gb_Debug;
            }
        }

        /// <summary>
        /// True For Debug Mode.
        /// </summary>
        public bool Debug1
        {
            get
            {
                return gb_debug1;
            }
        }

        /// <summary>
        /// True if Sound Port is Installed.
        /// </summary>
        public bool Sound
        {
            get
            {
                return gb_Sound;
            }
        }

        /// <summary>
        /// True if Ehastakshar99 sysparam is populated for (28) Ehastakshar99 SysParamValue1.
        /// </summary>
        public bool Ehastakshar99
        {
            get
            {
                return gb_Ehastakshar99;
            }
        }

        public bool Branch
        {
            get
            {
                return gb_Branch;
            }
            set
            {
                gb_Branch = value;
            }
        }


        /// <summary>
        /// PreSettlement Start date.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return gdtm_StartDate;
            }
            set
            {
                gdtm_StartDate = value;
            }
        }

        /// <summary>
        /// PreSettlement End date.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return gdtm_EndDate;
            }
            set
            {
                gdtm_EndDate = value;
            }
        }

        /// <summary>
        /// Current Date
        /// </summary>
        public DateTime Today
        {
            get
            {
                return gdtm_Today;
            }
            set
            {
                gdtm_Today = value;
            }
        }

        /// <summary>
        /// Processing date.
        /// </summary>
        public DateTime Procday
        {
            get
            {
                return gdtm_Procday;
            }
            set
            {
                gdtm_Procday = value;
            }
        }

        /// <summary>
        /// True if Data is Exchange is Changed.
        /// </summary>
        public bool IsDirty
        {
            // Read-only and never assigned in this class, so it always reports false.
            get
            {
                return m_bIsDirty;
            }
        }

        /// <summary>
        /// Stored per module instance. Nothing here builds or checks it, so whatever the caller
        /// assigns is returned unchanged.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return gs_ConnectionString;
            }
            set
            {
                gs_ConnectionString = value;
            }
        }
        public string ApplicationName
        {
            get
            {
                return gb_ApplicationName;
            }
            set
            {
                gb_ApplicationName = value;
            }
        }
        public string LiveDemo
        {
            get
            {
                return gs_LiveDemo;
            }
            set
            {
                gs_LiveDemo = value;
            }
        }
        public string Scheduler
        {
            get
            {
                return gs_Scheduler;
            }
            set
            {
                gs_Scheduler = value;
            }
        }
        public string LicFilePath
        {
            get
            {
                return gs_LicFilePath;
            }
            set
            {
                gs_LicFilePath = value;
            }
        }
        public string Convertor
        {
            get
            {
                return gs_Convertor;
            }
            set
            {
                gs_Convertor = value;
            }
        }
        public string WebComponent
        {
            get
            {
                return gs_WebComponent;
            }
            set
            {
                gs_WebComponent = value;
            }
        }
        /// <summary>
        /// This and the following numeric document settings are plain fields with no range checks.
        /// Each module key has its own copy, and all start at 0 until set.
        /// </summary>
        public long WelcomeLetter
        {
            get
            {
                return gl_WelcomeLetter;
            }
            set
            {
                gl_WelcomeLetter = value;
            }
        }
        public long StmtTran
        {
            get
            {
                return gl_StmtTran;
            }
            set
            {
                gl_StmtTran = value;
            }
        }
        public long StmtHolding
        {
            get
            {
                return gl_StmtHolding;
            }
            set
            {
                gl_StmtHolding = value;
            }
        }
        public long Notice
        {
            get
            {
                return gl_Notice;
            }
            set
            {
                gl_Notice = value;
            }
        }
        public long Promotion
        {
            get
            {
                return gl_Promotion;
            }
            set
            {
                gl_Promotion = value;
            }
        }
        public long ContractNote
        {
            get
            {
                return gl_ContractNote;
            }
            set
            {
                gl_ContractNote = value;
            }
        }
        public long Bill
        {
            get
            {
                return gl_Bill;
            }
            set
            {
                gl_Bill = value;
            }
        }
        public long ContractCumBill
        {
            get
            {
                return gl_ContractCumBill;
            }
            set
            {
                gl_ContractCumBill = value;
            }
        }
        public long Ledger
        {
            get
            {
                return gl_Ledger;
            }
            set
            {
                gl_Ledger = value;
            }
        }
        public long NetPos
        {
            get
            {
                return gl_NetPos;
            }
            set
            {
                gl_NetPos = value;
            }
        }
        public long Margin
        {
            get
            {
                return gl_Margin;
            }
            set
            {
                gl_Margin = value;
            }
        }
        public long Other
        {
            get
            {
                return gl_Other;
            }
            set
            {
                gl_Other = value;
            }
        }
        public long DP
        {
            get
            {
                return gl_DP;
            }
            set
            {
                gl_DP = value;
            }
        }
        public long Secledger
        {
            get
            {
                return gl_Secledger;
            }
            set
            {
                gl_Secledger = value;
            }
        }
        public long STT
        {
            get
            {
                return gl_STT;
            }
            set
            {
                gl_STT = value;
            }
        }
        public string Exchanges
        {
            get
            {
                return gs_Exchanges;
            }
            set
            {
                gs_Exchanges = value;
            }
        }
        public string ExSeg
        {
            get
            {
                return gs_ExSeg;
            }
            set
            {
                gs_ExSeg = value;
            }
        }
        public string Segments
        {
            get
            {
                return gs_Segments;
            }
            set
            {
                gs_Segments = value;
            }
        }
        /// <summary>
        /// Defaults to "Y" on every new instance, unlike the neighbouring string settings, which
        /// start empty or null.
        /// </summary>
        public string PickSend
        {
            get
            {
                return gs_PickSend;
            }
            set
            {
                gs_PickSend = value;
            }
        }
        public string Frequency
        {
            get
            {
                return gs_Frequency;
            }
            set
            {
                gs_Frequency = value;
            }
        }
        public string NSE
        {
            get
            {
                return gs_NSE;
            }
            set
            {
                gs_NSE = value;
            }
        }
        public string BSE
        {
            get
            {
                return gs_BSE;
            }
            set
            {
                gs_BSE = value;
            }
        }
        public string Commodity
        {
            get
            {
                return gs_Commodity;
            }
            set
            {
                gs_Commodity = value;
            }
        }
        public string Currency
        {
            get
            {
                return gs_Currency;
            }
            set
            {
                gs_Currency = value;
            }
        }
        /// <summary>
        /// Held per module instance like the other settings; starts as an empty string.
        /// </summary>
        public string XceedLic
        {
            get
            {
                return gb_XceedLic;
            }
            set
            {
                gb_XceedLic = value;
            }
        }
        /// <summary>
        /// Returns true only when the string has at least one character in each of the ASCII ranges
        /// A-Z, a-z and 0-9; other characters are ignored. An empty string skips the loop and
        /// returns false, and a null string throws when Length is read. Example "aB3": 'a' sets
        /// bAlphaUpper, 'B' sets bAlphaLower and '3' sets bNumber, so the check after the loop
        /// returns true. "abc1" returns false because no A-Z character appears.
        /// </summary>
        public static bool CheckAlphanumeric(string sCheckString)
        {
            // Each flag turns on once and stays on. A flag that is already set skips its range
            // test, so the else-if chain moves on to the next class for that character.
            bool bAlphaLower = false;
            bool bAlphaUpper = false;
            bool bNumber = false;

            for (int i = 0; i < sCheckString.Length;i++)
            {
                // Checked at the start of each pass, so the loop exits early only when all three
                // classes were found before the current character. When the last character
                // completes the set, the check after the loop returns the result.
                if (bAlphaLower && bAlphaUpper && bNumber)
                {
                    return true;
                }

                // Each character is taken as a one-character substring and converted to its
                // numeric code, then compared with 65-90 (A-Z); the later branches use 97-122
                // (a-z) and 48-57 (0-9).
                if (!bAlphaLower && Convert.ToInt16(Convert.ToChar(sCheckString.Substring(i,1))) >= 65 & Convert.ToInt16(Convert.ToChar(sCheckString.Substring(i,1))) <= 90)
                {   
                    bAlphaLower = true;
                }
                else if (!bAlphaUpper && Convert.ToInt16(Convert.ToChar(sCheckString.Substring(i,1))) >= 97 & Convert.ToInt16(Convert.ToChar(sCheckString.Substring(i,1))) <= 122)
                {
                    bAlphaUpper = true;
                }
                else if (!bNumber && Convert.ToInt16(Convert.ToChar(sCheckString.Substring(i,1))) >= 48 & Convert.ToInt16(Convert.ToChar(sCheckString.Substring(i,1))) <= 57)
                {
                    bNumber = true;
                }
                
            }

            if (bAlphaLower && bAlphaUpper && bNumber)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves, stores or probes a path kept under FilePath (a registry key path) and Key,
        /// with Section naming the INI section when INI storage is used. OnlySetPath picks the
        /// mode: "N" or null reads and fills in a default, "R" reads and then reports the storage
        /// mode, and "Y" writes the caller's FileName, or a default when it is empty. strType
        /// selects where the storage flag is read from and which default applies. Returns 1 or -1
        /// for the "R" probe and 0 otherwise, and FileName carries the resolved path back; -1 and
        /// FileName unchanged when the installation directory cannot be read from the registry.
        /// </summary>
        public static int GetPath(string FilePath, string Section, string Key, ref string FileName, string OnlySetPath, string strType)
        {
            string sSql;
            object oResult = null;
            string sError = "";
            // Storage flag: "R" means the registry, and any other non-empty value means
            // EHASTAKSHAR.INI under BaseDir.
            string sOnlyReg = "R";
            string sCompName = "";
            string sBackupFileName;

            int errcode;


            try
            {
                //Get the Installation Directory from Registry

                string strRegPath = "";
                // Runs on every call, and the result becomes BaseDir on the Ehastakshar module
                // instance whichever module the caller uses. All later INI paths and default
                // folders are built from it.
                int errcodeInstallDir = CRegistry.GetKeyValue(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).EhastaksharRegPath, "Installation Directory", ref strRegPath);
                // A nonzero result is treated as failure, so the user is told, the application
                // is asked to exit and the call returns -1 without reading or writing any path.
                if (errcodeInstallDir != 0)
                {
                    MessageBox.Show("Invalid Registry Value: Installation Directory");
                    Application.Exit();
                    return -1;
                }
                else
                {
                    EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir = strRegPath;
                }

                // Keeps the incoming FileName so the "A", "O" and "S" types can fall back to it
                // when the stored value is empty or the read cleared it.
                sBackupFileName = FileName;
                // Type "A" takes the storage flag and the company flag from EHASTAKSHAR.INI; every
                // other type, including null, reads them from the database through the Ehastakshar
                // connection.
                if (strType == "A")
                {
                    //Get ini file path
                    if(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir == null || EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir.Trim() == "")
                    {
                        string sIniFilePath;
                        // Used only when the registry gave an empty installation directory: the
                        // Path value in the Ehastakshar section of WIN.INI becomes BaseDir,
                        // defaulting to empty.
                        sIniFilePath = CINIManager.IniReadValue("WIN.INI", "Ehastakshar", "Path", "");
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir = sIniFilePath;
                    }
                    // A missing REG_INI entry yields "R", so registry storage is the default.
                    sOnlyReg = CINIManager.IniReadValue(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\EHASTAKSHAR.INI", "SysParamValue911", "REG_INI", "R");
                  
                    // A "Y" here is mapped to the marker value that later suppresses writes to
                    // EHASTAKSHAR.INI; the default "N" leaves INI writes enabled.
                    sCompName = CINIManager.IniReadValue(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\EHASTAKSHAR.INI", "CompName", "CSI", "N");
                    if (sCompName == "Y")
                        sCompName = "CSI";
                }
                else
                {
                    
                    // Isnull turns a NULL column into "R"; if oResult comes back null, sOnlyReg
                    // keeps its "R" default.
                    sSql = "Select Isnull(SysParamValue,'R') from SystemParam Where SysParamNo = 911";
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteScalarQuery(sSql,ref oResult,ref sError);
                    if (oResult != null)
                    {
                        sOnlyReg = oResult.ToString();
                    }

                    // The company flag comes from the UserName column; it matters only when it
                    // equals the marker value checked before INI writes.
                    sSql = "Select UserName from FreyaCopy";

                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteScalarQuery(sSql,ref oResult,ref sError);
                    if (oResult != null)
                    {
                        sCompName = oResult.ToString();
                    }

                }

                // An empty or whitespace flag from either source falls back to registry storage.
                if(sOnlyReg == null || sOnlyReg.Trim() == "")
                {
                    sOnlyReg = "R";
                }

                // Read step. It is skipped for "Y", so the caller's FileName is written as given.
                if (OnlySetPath == "N" || OnlySetPath == "R" || OnlySetPath == null)
                {
                    if(sOnlyReg == "R")
                    {

                        // Registry mode: FilePath is the key path and Key is the value name.
                        errcode = CRegistry.GetKeyValue(FilePath, Key, ref FileName);
                        // Only a -1 result clears FileName, which sends the call into the default
                        // branch below.
                        if(errcode == -1)
                        {
                            FileName = "";
                        }
                    }
                    else
                    {
                        // INI mode reassigns FilePath to the INI file. Later registry writes are
                        // unaffected, because they run only in registry mode.
                        FilePath = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\EHASTAKSHAR.INI";
                        // A missing key returns the empty default, which also leads to the default
                        // branch.
                        FileName = CINIManager.IniReadValue(FilePath, Section, Key, "");
                    }
                }
                
                // Probe mode: after the read above, reports 1 for registry storage and -1 for INI
                // storage without writing anything.
                if (OnlySetPath == "R")
                {
                    if(sOnlyReg == "R")
                        return 1;
                    else
                        return -1;
                }

                // An empty path gets a default, which is then stored so the next read finds a
                // value. For example, strType "U" with BaseDir X gives X\Upload.
                if (FileName == null || FileName == "") // User Wants to Set the Value of a Path
                {
                    if(strType == "U")
                    {
                        FileName = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\Upload";
                    }
                    else if(strType == "D")
                    {
                        FileName = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\Download";
                    }
                    else if(strType == "A")
                    {
                        // Types "A", "O" and "S" put back the caller's original FileName; if that
                        // was empty too, an empty value is stored.
                        FileName = sBackupFileName;
                    }
                    else if(strType == "O")
                    {
                        FileName = sBackupFileName;
                    }
                    else if(strType == "S")
                    {
                        FileName = sBackupFileName;
                    }
                    else
                    {
                        // Any other type, including null, defaults to BaseDir itself.
                        FileName = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir;
                    }

                    // Both stores can be written here: the registry only in registry mode, and the
                    // INI file whenever the company flag does not hold the marker value, whatever
                    // the storage flag.
                    if (sOnlyReg == "R")
                        CRegistry.SetKeyValue(FilePath, Key, FileName);
                    if (sCompName != "CSI")       
                        CINIManager.IniWriteValue(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\EHASTAKSHAR.INI", Section, Key, FileName);
                }
                else if (OnlySetPath == "Y")
                {
                    // When a path was supplied, at most one store is written: the registry in
                    // registry mode, otherwise the INI file unless the company flag holds the
                    // marker value.
                    if (sOnlyReg == "R")
                        CRegistry.SetKeyValue(FilePath, Key, FileName);
                    else if (sCompName != "CSI")       
                        CINIManager.IniWriteValue(EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir + @"\EHASTAKSHAR.INI", Section, Key, FileName);

                    // A write in "Y" mode with a supplied path returns here and always reports 0.
                    return 0;
                }


                if (strType != "O")
                {
                    File.Exists(FileName);
                }

            }
            catch(Exception e)
            {
                throw e;
            }

            // Reached by "N", null and empty-path "Y" calls; the resolved path is in FileName.
            return 0;
        }
    }
}
