/*
 * Wraps two stored-procedure searches on the Ehastakshar connection obtained through
 * CCommon.MyCommon: one loads the criteria for a search type, the other runs the search itself.
 * Both methods build an InOutParameter array whose last entry is an Int32 ReturnCode output, call
 * GetDataset to fill the caller's DataSet, then check two layers of failure: the return value of
 * the connection call and the procedure's own ReturnCode. Failures are logged and reported through
 * the return value and the ref error message rather than thrown, and 0 means success. The class
 * has no access modifier, so it is visible only inside its own assembly.
 */
using System;
using System.Linq;
using CallaLio;
using System.Data;
using MatchConnection;

namespace EhastaksharCommon.UI.Class
{
    /// <summary>
    /// This class file handles the searches done in ehastakshar
    /// </summary>
    class CEhastaksharSearch
    {
        /// <summary>
        /// Holds no state; every call goes through the shared connection from CCommon, so a new
        /// instance behaves the same as any other.
        /// </summary>
        public CEhastaksharSearch()
        {
        }

        /// <summary>
        /// This method is used to fill drop down by Search Criteria
        /// </summary>
        public long FillData(string p_vsSearchType, ref DataSet p_rds, ref string p_rsErrorMessg)
        {
            long lFillData = -1;
            int liSPConst = -1;
            try
            {
                // Index 0 is the SearchType input and index 1 is the ReturnCode output, the entry
                // read back after the call, so the order matters to the check further down.
                InOutParameter[] sqlParameter = new InOutParameter[2];
                sqlParameter[0] = new InOutParameter();
                sqlParameter[0].ParamInOut = sqlParameter[0].ParamIn;
                sqlParameter[0].ParamName = "SearchType";
                sqlParameter[0].ParamDbType = DbType.String;
                sqlParameter[0].ParamValue = p_vsSearchType;

                sqlParameter[1] = new InOutParameter();
                sqlParameter[1].ParamInOut = sqlParameter[1].ParamOut;
                sqlParameter[1].ParamName = "ReturnCode";
                sqlParameter[1].ParamDbType = DbType.Int32;
                //get from database
                lFillData = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("stp_Get_Search_Criteria", MatchCommandType.SP, sqlParameter, ref p_rds, ref p_rsErrorMessg);

                // A nonzero value from GetDataset means the connection layer failed. Its message
                // is logged with the method name and then replaced by a generic text for the
                // caller, and the connection's own code is returned rather than -1.
                if (lFillData != 0)
                {
                    p_rsErrorMessg = "Called Method: FillData" + System.Environment.NewLine + "Conn Msg: " + p_rsErrorMessg;
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", p_rsErrorMessg);
                    p_rsErrorMessg = "Error while searching data";
                    return lFillData;
                }
                //Check the SP return code            
                liSPConst = Convert.ToInt32(sqlParameter[1].ParamOutPut);
                // The procedure reports its status through ReturnCode, so any nonzero value is a
                // failure even when GetDataset succeeded. Convert.ToInt32 turns a null output into
                // 0, so a null ReturnCode counts as success.
                if (liSPConst != 0)
                {
                    p_rsErrorMessg = "Called Method: FillData" + System.Environment.NewLine + "Error Msg: Error occurs while executing procedure";
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", p_rsErrorMessg);
                    p_rsErrorMessg = "Error while searching data";
                    return -1;
                }
            }
            catch (IndexOutOfRangeException IndexOutOfRAngeEX)
            {
                // Every catch logs the full exception text and returns -1 with the same generic
                // message; an InvalidCastException can come from converting the ReturnCode output.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + IndexOutOfRAngeEX.ToString());
                p_rsErrorMessg = "Error while searching data";
                return -1;
            }
            catch (InvalidCastException InvalidCastEX)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + InvalidCastEX.ToString());
                p_rsErrorMessg = "Error while searching data";
                return -1;
            }
            catch (Exception GeneralEx)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + GeneralEx.ToString());
                p_rsErrorMessg = "Error while searching data";
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Runs stp_SearchData with the input type, search type, XML data, where condition and SQL
        /// text passed through as string parameters, and fills p_rds with the result. Unlike
        /// FillData, the two failures that are not exceptions leave the detailed, prefixed message
        /// in p_rsErrorMessg instead of replacing it with generic text. Only the catch blocks set
        /// the generic message.
        /// </summary>
        public long FetchData(string p_vsInputType, string p_vsSearchType, string p_vsXMLData, string p_vsWhereCond, string p_vsSQLQuery, ref DataSet p_rds, ref string p_rsErrorMessg)
        {
            long lFetchData = -1;
            int liSPConst = -1;
            try
            {
                // Six entries: five string inputs, then the ReturnCode output at index 5, which is
                // the index read after the call.
                InOutParameter[] sqlParameter = new InOutParameter[6];
                sqlParameter[0] = new InOutParameter();
                sqlParameter[0].ParamInOut = sqlParameter[0].ParamIn;
                sqlParameter[0].ParamName = "InputType";
                sqlParameter[0].ParamDbType = DbType.String;
                sqlParameter[0].ParamValue = p_vsInputType;

                sqlParameter[1] = new InOutParameter();
                sqlParameter[1].ParamInOut = sqlParameter[1].ParamIn;
                sqlParameter[1].ParamName = "SearchType";
                sqlParameter[1].ParamDbType = DbType.String;
                sqlParameter[1].ParamValue = p_vsSearchType;

                sqlParameter[2] = new InOutParameter();
                sqlParameter[2].ParamInOut = sqlParameter[2].ParamIn;
                sqlParameter[2].ParamName = "XMLData";
                sqlParameter[2].ParamDbType = DbType.String;
                sqlParameter[2].ParamValue = p_vsXMLData;

                sqlParameter[3] = new InOutParameter();
                sqlParameter[3].ParamInOut = sqlParameter[3].ParamIn;
                sqlParameter[3].ParamName = "WhereCond";
                sqlParameter[3].ParamDbType = DbType.String;
                sqlParameter[3].ParamValue = p_vsWhereCond;

                sqlParameter[4] = new InOutParameter();
                sqlParameter[4].ParamInOut = sqlParameter[4].ParamIn;
                sqlParameter[4].ParamName = "SQLQuery";
                sqlParameter[4].ParamDbType = DbType.String;
                sqlParameter[4].ParamValue = p_vsSQLQuery;

                sqlParameter[5] = new InOutParameter();
                sqlParameter[5].ParamInOut = sqlParameter[5].ParamOut;
                sqlParameter[5].ParamName = "ReturnCode";
                sqlParameter[5].ParamDbType = DbType.Int32;
                // A size of 8 is set only on this ReturnCode output; FillData leaves the size
                // unset on its ReturnCode.
                sqlParameter[5].ParamSize = 8;
                //get from database
                lFetchData = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("stp_SearchData", MatchCommandType.SP, sqlParameter, ref p_rds, ref p_rsErrorMessg);

                // The connection's own code is passed back unchanged, so callers can see values
                // other than 0 and -1 from this path.
                if (lFetchData != 0)
                {
                    p_rsErrorMessg = "Called Method: FillData" + System.Environment.NewLine + "Conn Msg: " + p_rsErrorMessg;
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", p_rsErrorMessg);
                    return lFetchData;
                }
                //Check the SP return code                
                liSPConst= Convert.ToInt32(sqlParameter[5].ParamOutPut);
                // A procedure failure returns -1, the same code as a caught exception, so only the
                // message tells the two apart.
                if (liSPConst != 0)
                {
                    p_rsErrorMessg = "Called Method: FillData" + System.Environment.NewLine + "Error Msg: Error occurs while executing procedure";
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", p_rsErrorMessg);
                    return -1;
                }
               
            }
            catch (IndexOutOfRangeException IndexOutOfRAngeEX)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + IndexOutOfRAngeEX.ToString());
                p_rsErrorMessg = "Error while searching data";
                return -1;
            }
            catch (InvalidCastException InvalidCastEX)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + InvalidCastEX.ToString());
                p_rsErrorMessg = "Error while searching data";
                return -1;
            }
            catch (Exception GeneralEx)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Search", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + GeneralEx.ToString());
                p_rsErrorMessg = "Error while searching data";
                return -1;
            }
            return 0;
        }
    }
}
