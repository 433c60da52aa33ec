/*
 * Runs a caller-named stored procedure with a window name from the filter table and the current
 * user number, then returns the connection's status code. It also hands back any error text and
 * copies of the result tables.
 */
using System;
using System.Collections;
using CallaLio;
using System.Windows.Forms;
using System.Data;

namespace EhastaksharCommon.UI.Class
{
    class CLegends
    {
        public long GetData(Hashtable p_vhstFilters, DateFormat p_vobjDateFormat, string p_vstrSPName, ref DataSet p_rdsReturnData, ref String p_rstrReturnMsg)
        {
            // The result set stays null unless the call succeeds with at least one table.
            p_rdsReturnData = null;
            Int64 lvntReturnLog;
            p_rstrReturnMsg = "";
            DataSet lvdsOut = new DataSet();
            string lvstrExceptMsg = "";
            InOutParameter[] lvpParameters = new InOutParameter[3];

            lvpParameters[0] = new InOutParameter();
            lvpParameters[0].ParamInOut = lvpParameters[0].ParamIn; ;
            lvpParameters[0].ParamName = "@WindowName";
            lvpParameters[0].ParamDbType = DbType.String;
            // A Hashtable returns null for a missing "WindowName" key, so null is sent then.
            lvpParameters[0].ParamValue = p_vhstFilters["WindowName"];

            lvpParameters[1] = new InOutParameter();
            lvpParameters[1].ParamInOut = lvpParameters[1].ParamIn; ;
            lvpParameters[1].ParamName = "@UserNo";
            lvpParameters[1].ParamDbType = DbType.Int32;
            lvpParameters[1].ParamValue = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo;

            lvpParameters[2] = new InOutParameter();
            lvpParameters[2].ParamInOut = lvpParameters[2].ParamOut;
            lvpParameters[2].ParamName = "@ReturnCode";
            lvpParameters[2].ParamDbType = DbType.Int64;
            lvpParameters[2].ParamSize = 8;

           lvntReturnLog = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset(p_vstrSPName, CallaLio.MatchCommandType.SP,
                                        lvpParameters, ref lvdsOut, ref lvstrExceptMsg);


            // Both conditions are required: a zero status with no tables still leaves the output
            // null.
            if (lvntReturnLog == 0 && lvdsOut.Tables.Count > 0)
            {
                p_rdsReturnData = new DataSet("Ret");
                for (int i = 0; i < lvdsOut.Tables.Count; i++)
                {
                    // Each table is copied because a DataTable can belong to only one DataSet, and
                    // adding the original would throw.
                    p_rdsReturnData.Tables.Add((lvdsOut.Tables[i]).Copy());
                }

            }

            // Error text is passed back whether or not the call succeeded.
            p_rstrReturnMsg = lvstrExceptMsg;

            // This is GetDataset's own status, not the @ReturnCode output value.
            return lvntReturnLog;
        }
    }
}
