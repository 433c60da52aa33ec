/*
 * Data-access helpers for a filter screen, each using the shared Ehastakshar connection from
 * CCommon.MyCommon. FillData runs stp_FilterData for a user number, ExecuteSQL runs a
 * caller-supplied scalar query, and GetClientBenID loads the client ben list for a source ID under
 * the current user number taken from EhastaksharConstant. Errors are logged through CCommon and
 * reported as return codes. FillData and ExecuteSQL also put a generic message into the ref error
 * string, while GetClientBenID reports through distinct numeric codes only.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using CallaLio;
using EhastaksharCommon.UI;
namespace EhastaksharCommon.UI.Class
{
    public class CFilter
    {
        /// <summary>
        /// Holds no state; every method reaches the database through the shared connection from
        /// CCommon.
        /// </summary>
        public CFilter()
        { }
      /// <summary>
      /// Get Filter Data
      /// </summary>
        public long FillData(int p_viUser, ref DataSet p_rdsData, ref string p_rsErrorMsg)
        {
            long lFillData = -1;
            int lSPConstant = -1;
            try
            {
                // The integer user number is sent with DbType.String, so the connection layer
                // receives it as text. Index 1 is the ReturnCode output that is checked after the
                // call.
                InOutParameter[] sqlParameter = new InOutParameter[2];
                sqlParameter[0] = new InOutParameter();
                sqlParameter[0].ParamInOut = sqlParameter[0].ParamIn;
                sqlParameter[0].ParamName = "UserNo";
                sqlParameter[0].ParamDbType = DbType.String;
                sqlParameter[0].ParamValue = p_viUser;

                sqlParameter[1] = new InOutParameter();
                sqlParameter[1].ParamInOut = sqlParameter[1].ParamOut;
                sqlParameter[1].ParamName = "ReturnCode";
                sqlParameter[1].ParamDbType = DbType.Int32;
                //get from database
                lFillData = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("stp_FilterData", MatchCommandType.SP, sqlParameter, ref p_rdsData, ref p_rsErrorMsg);

                // A connection failure here returns -1 rather than the code from GetDataset, and
                // the caller receives only the generic message.
                if (lFillData != 0)
                {
                    p_rsErrorMsg = "Called Method: FillData" + System.Environment.NewLine + "Conn Msg: " + p_rsErrorMsg;
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Transaction\\Ehastakshar Filter", "", "", p_rsErrorMsg);
                    p_rsErrorMsg = "Error while filling data";
                    return -1;
                }
                //Check the SP return code   
                lSPConstant = Convert.ToInt32(sqlParameter[1].ParamOutPut);
                // A nonzero ReturnCode from stp_FilterData is treated as failure. p_rdsData is not
                // cleared, so it may still hold whatever GetDataset put into it.
                if (lSPConstant != 0)
                {
                    p_rsErrorMsg = "Called Method: FillData" + System.Environment.NewLine + "Error Msg: Error occurs while executing procedure";
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Filter", "", "", p_rsErrorMsg);
                    p_rsErrorMsg = "Error while filling data";
                    return -1;
                }
            }
            catch (IndexOutOfRangeException IndexOutOfRAngeEX)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Filter", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + IndexOutOfRAngeEX.ToString());
                p_rsErrorMsg = "Error while filling data";
                return -1;
            }
            catch (InvalidCastException InvalidCastEX)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Filter", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + InvalidCastEX.ToString());
                p_rsErrorMsg = "Error while filling data";
                return -1;
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Filter", "", "", "Called Method: FillData" + System.Environment.NewLine + "Exception: " + ex.ToString());
                p_rsErrorMsg = "Error while filling data";
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Common Execute SQL Query function
        /// </summary>
        public long ExecuteSQL(string p_sSQLQuery, ref object p_rObjData, ref string p_rsErrorMsg)
        {
            long lRetCode = -1;
            try
            {
                // The query text goes to ExecuteScalarQuery exactly as given, and the single
                // result comes back through p_rObjData. A result of 0 from that call is success;
                // any other value is logged with the connection message and mapped to -1.
                lRetCode = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.ExecuteScalarQuery(p_sSQLQuery, ref p_rObjData, ref p_rsErrorMsg);
                if (lRetCode != 0)
                {
                    p_rsErrorMsg = "Called Method: ExecuteSQL" + System.Environment.NewLine + "Conn Msg: " + p_rsErrorMsg;
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Common\\Ehastakshar Filter", "", "", p_rsErrorMsg);
                    p_rsErrorMsg = "Error while executing SQL query";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // This WriteLog call also receives the exception object itself, not only its text.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "ExecuteSQL", "", "", "Exception in ExecuteSQL", ex);
                p_rsErrorMsg = "Error while executing SQL query";
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 with a copy of the first result table, 1 when the call succeeds but no table
        /// comes back, 2 when the connection call fails and 3 on an exception. p_rdtClientBenID is
        /// assigned only when the result is 0. No error string is passed back, so callers must
        /// interpret the code.
        /// </summary>
        public long GetClientBenID(string p_vsSourceID, ref DataTable p_rdtClientBenID)
        {
            long llRetValue = -1;
            // The parameters are built before the try block, so an exception raised while reading
            // UserNo from EhastaksharConstant.MyConstants is not caught here and reaches the
            // caller.
            InOutParameter[] sqlParameterArr = new InOutParameter[2];
            sqlParameterArr[0] = new InOutParameter();
            sqlParameterArr[0].ParamInOut = sqlParameterArr[0].ParamIn;
            sqlParameterArr[0].ParamName = "SourceID";
            sqlParameterArr[0].ParamDbType = System.Data.DbType.String;
            sqlParameterArr[0].ParamValue = p_vsSourceID;

            sqlParameterArr[1] = new InOutParameter();
            sqlParameterArr[1].ParamInOut = sqlParameterArr[1].ParamIn;
            sqlParameterArr[1].ParamName = "UserID";
            sqlParameterArr[1].ParamDbType = System.Data.DbType.String;
            sqlParameterArr[1].ParamValue = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo;
            try
            {
                // The connection message and the DataSet are local, so only the first table, and
                // none of the raw connection text, leaves the method.
                string lsConnMessg = "";
                DataSet lds = new DataSet();

                llRetValue = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("stp_Get_FilterClientBenList", MatchCommandType.SP, sqlParameterArr, ref lds, ref lsConnMessg);
                if (llRetValue == 0)
                {
                    if (lds != null && lds.Tables.Count > 0)
                    {
                        // DataTable.Copy gives the caller a table with the same schema and rows
                        // that is separate from the local DataSet; any further tables in lds are
                        // dropped.
                        p_rdtClientBenID = lds.Tables[0].Copy();
                        return llRetValue;
                    }
                    else
                        return 1;
                }
                else
                {
                    // The connection's message goes only to the log; the caller receives just the
                    // code 2.
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Transaction\\Ehastakshar Filter", "", "", "GetClientBenID() Error retrieving client ben list. Conn Msg:" + lsConnMessg);
                    return 2;
                }
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(GetType().ToString(), "Ehastakshar Transaction\\Ehastakshar Filter", "", "", "GetClientBenID() Exception retrieving client ben list. Excp Msg:" + ex.ToString(), ex);
                return 3;
            }
        }

 
    }
}
