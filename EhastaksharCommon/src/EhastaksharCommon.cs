/*
 * CommonException reads the whole EhastaksharErrorMessage table into a DataSet once, at
 * construction. After that it answers lookups by menu id and error number from memory, with no
 * further database calls. If the load did not succeed, each lookup instead returns the error
 * number with the database error text and writes a high-priority log entry. CFilterValue is a
 * serializable set of public fields holding a report's selection ranges, flags and selected-value
 * tables.
 */
using System;
using CallaLio;
using System.Data;

namespace EhastaksharCommon
{
    #region ClassCommonException

    public class CommonException : IDisposable
    {
        System.Data.DataSet m_DSobj;
        bool m_bIsDataExist;
        string m_sDBErrorDesc;
        long m_lResult;

        public CommonException()
        {
            m_DSobj = new System.Data.DataSet();
            m_lResult = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Select MenuId , ErrorNo , ErrorLevel , CustmizeMessage From EhastaksharErrorMessage", MatchCommandType.TEXT, ref m_DSobj, ref m_sDBErrorDesc);
            // GetDataset returns 0 on a successful load; any other value leaves
            // m_bIsDataExist false and sends every later lookup to the fallback branch.
            if (m_lResult == 0)
                m_bIsDataExist = true;
        }
        public void GetErrorMessage(int p_viMenuid, long p_vErrorNo, ref string p_rsErrorDesc)
        {
            if (m_bIsDataExist)
            {
                System.Data.DataTable tblobj = m_DSobj.Tables[0];
                // Both ids are embedded as quoted text, e.g. menu 12 and error 1001 give
                // MenuId='12' AND ErrorNo ='1001'.
                System.Data.DataRow[] l_arrRows = tblobj.Select("MenuId='" + p_viMenuid + "' AND ErrorNo ='" + p_vErrorNo + "'");

                // Index 3 is CustmizeMessage by the SELECT column order; when several rows match,
                // the first is used.
                if (l_arrRows.Length > 0)
                    p_rsErrorDesc = l_arrRows[0].ItemArray[3].ToString();
                else
                    p_rsErrorDesc = "No Error Message Defined For Given Code.";
            }
            else
            {
                // Fallback text looks like (1001):<database error text>, built from the
                // description GetDataset returned.
                p_rsErrorDesc = "(" + p_vErrorNo.ToString() + "):" + m_sDBErrorDesc.ToString();
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog("For Error No" + p_vErrorNo.ToString(), "CommonException/GetErrorMessage", "High", "", "CommonException Class Fail to Connect Database, Hence Dataset Doesn't contain error message list", null);
            }
        }
        public void Dispose()
        {
            if (m_DSobj != null)
            {
                m_DSobj.Dispose();
                GC.SuppressFinalize(m_DSobj);
            }
        }

    }
    #endregion

    #region ClassCMessage
    class CMessage
    {
        public CMessage()
        {
        }
    }
    #endregion


    #region [ClassCFilterValue]
    /// <summary>
    /// Serializable, so the whole filter, including its DataTables, can be serialized as one object
    /// graph.
    /// </summary>
    [Serializable]
    public class CFilterValue
    {
        public string m_sFVPropScripFrom; //To store Scrip From 
        public string m_sFVPropScripTo;   //To store Scrip To
        public string m_sFVPropCustodionFrom;  //To Store Custodion From
        public string m_sFVPropCustodionTo;  //To Store Custodion To
        public string m_sFVPropClientFrom;   //To Store Client From
        public string m_sFVPropClientTo; // To Store Client To
        public string m_sFVPropCustom1From; // C1From
        public string m_sFVPropCustom1To; //C1To
        public string m_sFVPropCustom2From;   //C2From
        public string m_sFVPropCustom2To;  //C2To

        public bool m_bFVPropInclCFFrom; //CF From
        public bool m_bFVPropInclCFTo; //CF To
        public bool m_bFVPropAllowGrp; //Allow Group
        public bool m_bFVchkScripDesc; //Scrips Descreption
        public bool m_bFVchkCustodionDesc; //Custodion Descreption
        public bool m_FVchkClientCode; //Client Code
        public bool m_FVchkCustomCode; //Custom Code
        public bool m_bFVPropCustom3;
        public bool m_bFVPropCustom4;
        public bool m_bFVPropIsCancelled;

        public string m_sFVPropParticipant;
        public string m_sFVPropCustom5; 
        public string m_sFVPropCustom6; 
        public string m_sFVPropCustom7; 
        public string m_sFVPropCustom8; 
        public string m_sFVPropCustom9; 
        public long m_lFVPropSettFrom;
        public long m_lFVPropSettTo;
        public string m_sFVPropFAYear;

        public DateTime m_datetimeFVPropDateFrom;
        public DateTime m_datetimeFVPropDateTo;

        public string m_sFVPropBranch ; //To Store Branch 
        public string m_sFVPropExch;  //To Store Exch
        public string m_sFVPropSecGrp; //To Store SecGrp
        public string m_sFVPropDepository;  //To Store Depository
        
        /// <summary>
        /// These four start as empty tables, so rows can be added without a null check.
        /// </summary>
        public DataTable m_dtFVPropBranch = new DataTable(); //To Store Branchs
        public DataTable m_dtFVPropExch = new DataTable();  //Stored Exch
        public DataTable m_dtFVPropSecGrp = new DataTable(); //To store SecGrp
        public DataTable m_dtFVPropDepository = new DataTable(); //To store Dep

        /// <summary>
        /// Unlike the tables above, this one is not created here and stays null until assigned.
        /// </summary>
        public DataTable m_dtFVBenIDSelected;
        
        public CFilterValue()
        {

        }
    }
    #endregion


}
