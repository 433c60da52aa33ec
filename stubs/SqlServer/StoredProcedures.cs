// Stand-in for SQL Server: the stored procedures the application calls, each run as plain SQL over
// the tables of the shipped schema (EhastaksharCommon/Database). A procedure that runs answers
// @ReturnCode 0.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace SqlServerStandIn
{
    /// <summary>
    ///     The stand-in's stored procedures, by name, with their parameters in call order.
    /// </summary>
    internal static class StoredProcedures
    {
        private delegate int Body(Call p_vobjCall);

        private static readonly Dictionary<string, KeyValuePair<string[], Body>> m_dicProcedures =
            new Dictionary<string, KeyValuePair<string[], Body>>(StringComparer.OrdinalIgnoreCase)
            {
                { "stp_GetMatchMenu", Entry(GetMatchMenu, "UserNo", "ParentMenuId", "ReturnCode") },
                { "stp_GetSystemParamVal", Entry(GetSystemParamVal, "SysParamXML", "ReturnCode") },
                { "stp_GetExSegData", Entry(GetExSegData, "LicenseValue", "SegmentType") },
                { "stp_SetPickNSendMachineStatus", Entry(SetPickNSendMachineStatus, "MachineName", "Status") },
                { "stp_FilterData", Entry(FilterData, "UserNo", "ReturnCode") },
                { "stp_Get_FilterClientBenList", Entry(GetFilterClientBenList, "SourceID", "UserID") },
                { "stp_Get_Search_Criteria", Entry(GetSearchCriteria, "SearchType", "ReturnCode") },
                { "stp_SearchData", Entry(SearchData, "InputType", "SearchType", "XMLData", "WhereCond", "SQLQuery", "ReturnCode") },
            };

        private static KeyValuePair<string[], Body> Entry(Body p_vobjBody, params string[] p_vaNames)
        {
            return new KeyValuePair<string[], Body>(p_vaNames, p_vobjBody);
        }

        internal static bool Exists(string p_vsName)
        {
            return m_dicProcedures.ContainsKey(p_vsName);
        }

        internal static string[] ParameterNames(string p_vsName)
        {
            return Find(p_vsName).Key;
        }

        /// <summary>
        ///     Runs a procedure; its result tables go into the list. Returns its return code.
        /// </summary>
        internal static int Run(StandInCommand p_vobjCommand, string p_vsName, Dictionary<string, object> p_vdicArgs,
                                List<DataTable> p_vlstTables, ref int p_riRows)
        {
            KeyValuePair<string[], Body> l_kvpProcedure = Find(p_vsName);
            Call l_objCall = new Call(p_vobjCommand, p_vdicArgs, p_vlstTables);
            int l_iReturnCode = l_kvpProcedure.Value(l_objCall);
            StandInCommand.AddRows(ref p_riRows, l_objCall.Rows);
            return l_iReturnCode;
        }

        private static KeyValuePair<string[], Body> Find(string p_vsName)
        {
            KeyValuePair<string[], Body> l_kvpProcedure;
            if (!m_dicProcedures.TryGetValue(p_vsName, out l_kvpProcedure))
            {
                // An unknown procedure throws ArgumentException here, while SQL Server reports the
                // same message as a SqlException.
                throw new ArgumentException("Could not find stored procedure '" + p_vsName + "'.");
            }
            return l_kvpProcedure;
        }

        #region Procedures

        /// <summary> MenuID and AccessRight of the user's menus under the parent menu. </summary>
        private static int GetMatchMenu(Call p_vobjCall)
        {
            p_vobjCall.Select("SELECT m.MenuID, r.AccessRight FROM MenuMaster m JOIN UserMenuRights r ON r.MenuID = m.MenuID " +
                              "WHERE r.UserNo = @UserNo AND m.ParentMenuID = @ParentMenuId ORDER BY m.MenuID",
                              "UserNo", p_vobjCall.Int("UserNo"), "ParentMenuId", p_vobjCall.Int("ParentMenuId"));
            return 0;
        }

        /// <summary> The SystemParam rows of the numbers in the XML (&lt;ROW SystemParamNo="n" /&gt;). </summary>
        private static int GetSystemParamVal(Call p_vobjCall)
        {
            List<object> l_lstValues = new List<object>();
            StringBuilder l_sbIn = new StringBuilder("-1");
            foreach (XmlElement l_xeRow in p_vobjCall.XmlRows("SysParamXML"))
            {
                l_sbIn.Append(", @p" + l_lstValues.Count / 2);
                l_lstValues.Add("p" + l_lstValues.Count / 2);
                l_lstValues.Add(Convert.ToInt32(l_xeRow.GetAttribute("SystemParamNo")));
            }
            p_vobjCall.Select("SELECT SysParamNo, SysParamName, SysParamValue, SysParamValue1 FROM SystemParam " +
                              "WHERE SysParamNo IN (" + l_sbIn + ") ORDER BY SysParamNo", l_lstValues.ToArray());
            return 0;
        }

        /// <summary> Quoted exchange, exchange-segment and segment codes licensed for a segment type. </summary>
        private static int GetExSegData(Call p_vobjCall)
        {
            p_vobjCall.Select("SELECT '''' || ExchangeCode || '''' AS Exchanges, '''' || ExSegCode || '''' AS ExSeg, " +
                              "'''' || SegmentCode || '''' AS Segments FROM ExSeg " +
                              "WHERE SegmentType = @SegmentType AND (LicenseBit & @LicenseValue) <> 0 ORDER BY LicenseBit",
                              "SegmentType", p_vobjCall.Text("SegmentType"), "LicenseValue", Convert.ToInt64(p_vobjCall.Arg("LicenseValue")));
            return 0;
        }

        /// <summary> Sets (or adds) the machine's pick-and-send status. </summary>
        private static int SetPickNSendMachineStatus(Call p_vobjCall)
        {
            object[] l_aParams = { "MachineName", p_vobjCall.Text("MachineName"), "Status", p_vobjCall.Text("Status"), "Now", DateTime.Now };
            if (p_vobjCall.Execute("UPDATE PickNSendMachineStatus SET Status = @Status, StatusOn = @Now WHERE MachineName = @MachineName", l_aParams) == 0)
            {
                p_vobjCall.Execute("INSERT INTO PickNSendMachineStatus (MachineName, Status, StatusOn) VALUES (@MachineName, @Status, @Now)", l_aParams);
            }
            return 0;
        }

        /// <summary>
        ///     The filter dialog's six lists: years, the user's branches, exchanges, security groups,
        ///     depositories and auto pay-in transaction types.
        /// </summary>
        private static int FilterData(Call p_vobjCall)
        {
            int l_iUserNo = p_vobjCall.Int("UserNo");
            p_vobjCall.Select("SELECT FAYear FROM FAYearMaster ORDER BY FAYear DESC");
            p_vobjCall.Select("SELECT b.CompanyNo, c.CompanyName, b.BranchNo, b.BranchCode, b.BranchName FROM BranchMaster b " +
                              "JOIN UserBranch u ON u.BranchNo = b.BranchNo LEFT JOIN CompanyMaster c ON c.CompanyNo = b.CompanyNo " +
                              "WHERE u.UserNo = @UserNo ORDER BY b.BranchCode", "UserNo", l_iUserNo);
            p_vobjCall.Select("SELECT ExchangeNo, ExchangeCode AS Exchange FROM ExchangeMaster ORDER BY ExchangeNo");
            p_vobjCall.Select("SELECT ExchangeNo, SecGrp, SecurityGroup, SecurityDesc, SecurityGroup || ' - ' || ifnull(SecurityDesc, '') AS [Security Group] " +
                              "FROM SecurityGroupMaster ORDER BY ExchangeNo, SecurityGroup");
            p_vobjCall.Select("SELECT Id, Code, Name FROM DepositoryMaster ORDER BY Id");
            p_vobjCall.Select("SELECT TransactionType AS TranType, Description, Priority, PriorityOn, TempPriority, TempPriorityOn " +
                              "FROM AutoPayinPriority ORDER BY Priority");
            return 0;
        }

        /// <summary> Beneficiary or pool accounts of the user's branches (pool accounts have none). </summary>
        private static int GetFilterClientBenList(Call p_vobjCall)
        {
            p_vobjCall.Select("SELECT BeneficiaryNo, ClientId, BranchNo, ExchangeNo FROM ClientBeneficiary WHERE SourceType = @SourceID " +
                              "AND (BranchNo IS NULL OR BranchNo IN (SELECT BranchNo FROM UserBranch WHERE UserNo = @UserID)) ORDER BY ClientId",
                              "SourceID", p_vobjCall.Text("SourceID"), "UserID", p_vobjCall.Int("UserID"));
            return 0;
        }

        /// <summary>
        ///     For NONE: the search types and all their criteria. For a search type: its criteria and
        ///     the conditions (OPRT).
        /// </summary>
        private static int GetSearchCriteria(Call p_vobjCall)
        {
            string l_sType = p_vobjCall.Text("SearchType");
            if (l_sType == "" || l_sType.Equals("NONE", StringComparison.OrdinalIgnoreCase))
            {
                p_vobjCall.Select("SELECT SearchType, SearchTypeDispText FROM SearchTypeMaster ORDER BY SearchType");
                p_vobjCall.Select("SELECT SearchType, SearchCode, SearchDispText FROM SearchCriteria ORDER BY SearchType, DisplayOrder");
            }
            else
            {
                p_vobjCall.Select("SELECT SearchType, SearchCode, SearchDispText FROM SearchCriteria WHERE SearchType IN (@SearchType, 'OPRT') " +
                                  "ORDER BY SearchType, DisplayOrder", "SearchType", l_sType);
            }
            return 0;
        }

        /// <summary>
        ///     Rows of the search type's view (of SQLQuery in DYNAMIC mode, InputType "D") that meet the
        ///     criteria XML's rows (SearchByValue, ConditionValue EQ/BW/EW/CT/BT/NN, KeywordFrom,
        ///     KeywordTo), joined by WhereCond (AND / OR). Return code 1 for an unknown search type.
        /// </summary>
        private static int SearchData(Call p_vobjCall)
        {
            string l_sSource;
            if (p_vobjCall.Text("InputType").Equals("D", StringComparison.OrdinalIgnoreCase))
            {
                l_sSource = "(" + TSql.Translate(p_vobjCall.Text("SQLQuery").Trim().TrimEnd(';')) + ")";
            }
            else
            {
                DataTable l_dtType = p_vobjCall.Query("SELECT SearchView FROM SearchTypeMaster WHERE SearchType = @SearchType",
                                                      "SearchType", p_vobjCall.Text("SearchType"));
                if (l_dtType.Rows.Count == 0)
                {
                    return 1;
                }
                l_sSource = "[" + l_dtType.Rows[0][0] + "]";
            }
            DataColumnCollection l_objColumns = p_vobjCall.Query("SELECT * FROM " + l_sSource + " AS S WHERE 1 = 0").Columns;
            string l_sJoin = p_vobjCall.Text("WhereCond").Trim().Equals("OR", StringComparison.OrdinalIgnoreCase) ? " OR " : " AND ";
            StringBuilder l_sbWhere = new StringBuilder();
            List<object> l_lstParams = new List<object>();
            foreach (XmlElement l_xeRow in p_vobjCall.XmlRows("XMLData"))
            {
                string l_sColumn = l_xeRow.GetAttribute("SearchByValue");
                if (!l_objColumns.Contains(l_sColumn))
                {
                    // A column the source does not have throws ArgumentException here, while SQL
                    // Server reports an invalid column name as a SqlException.
                    throw new ArgumentException("Invalid column name '" + l_sColumn + "'.");
                }
                string l_sFrom = "@f" + l_lstParams.Count;
                string l_sTo = "@t" + l_lstParams.Count;
                string l_sTest;
                switch (l_xeRow.GetAttribute("ConditionValue").ToUpperInvariant())
                {
                    case "EQ": l_sTest = "S.[{0}] = {1} COLLATE NOCASE"; break;
                    case "BW": l_sTest = "S.[{0}] LIKE {1} || '%'"; break;
                    case "EW": l_sTest = "S.[{0}] LIKE '%' || {1}"; break;
                    case "CT": l_sTest = "S.[{0}] LIKE '%' || {1} || '%'"; break;
                    case "BT": l_sTest = "S.[{0}] COLLATE NOCASE BETWEEN {1} AND {2}"; break;
                    default: continue;
                }
                l_sbWhere.Append(l_sbWhere.Length == 0 ? " WHERE " : l_sJoin);
                l_sbWhere.Append("(" + string.Format(l_sTest, l_sColumn, l_sFrom, l_sTo) + ")");
                l_lstParams.AddRange(new object[] { l_sFrom, l_xeRow.GetAttribute("KeywordFrom"), l_sTo, l_xeRow.GetAttribute("KeywordTo") });
            }
            p_vobjCall.Select("SELECT * FROM " + l_sSource + " AS S" + l_sbWhere + " ORDER BY 1", l_lstParams.ToArray());
            return 0;
        }

        #endregion

        /// <summary>
        ///     One procedure call: its arguments, result tables and changed rows.
        /// </summary>
        private sealed class Call
        {
            private readonly StandInCommand m_objCommand;
            private readonly Dictionary<string, object> m_dicArgs;
            private readonly List<DataTable> m_lstTables;

            internal Call(StandInCommand p_vobjCommand, Dictionary<string, object> p_vdicArgs, List<DataTable> p_vlstTables)
            {
                m_objCommand = p_vobjCommand;
                m_dicArgs = p_vdicArgs;
                m_lstTables = p_vlstTables;
                Rows = -1;
            }

            /// <summary> Rows the call changed (-1 for none). </summary>
            internal int Rows;

            /// <summary> An argument (DBNull when not given). </summary>
            internal object Arg(string p_vsName)
            {
                object l_objValue;
                return m_dicArgs.TryGetValue(p_vsName, out l_objValue) && l_objValue != null ? l_objValue : DBNull.Value;
            }

            internal string Text(string p_vsName)
            {
                return Convert.ToString(Arg(p_vsName));
            }

            internal int Int(string p_vsName)
            {
                return Convert.ToInt32(Arg(p_vsName));
            }

            /// <summary> The ROW elements of an XML argument (none when it is blank). </summary>
            internal IEnumerable<XmlElement> XmlRows(string p_vsName)
            {
                List<XmlElement> l_lstRows = new List<XmlElement>();
                if (Text(p_vsName).Trim() != "")
                {
                    XmlDocument l_xdDoc = new XmlDocument();
                    l_xdDoc.LoadXml(Text(p_vsName));
                    foreach (XmlElement l_xeRow in l_xdDoc.SelectNodes("//ROW"))
                    {
                        l_lstRows.Add(l_xeRow);
                    }
                }
                return l_lstRows;
            }

            /// <summary> Runs a query whose table is a result of the procedure. </summary>
            internal void Select(string p_vsSql, params object[] p_vaParams)
            {
                m_lstTables.Add(Query(p_vsSql, p_vaParams));
            }

            /// <summary> Runs a query for the procedure's own use. </summary>
            internal DataTable Query(string p_vsSql, params object[] p_vaParams)
            {
                List<DataTable> l_lstTables = new List<DataTable>();
                m_objCommand.RunSql(p_vsSql, Params(p_vaParams), l_lstTables);
                return l_lstTables[0];
            }

            /// <summary> Runs a change; returns the rows it changed. </summary>
            internal int Execute(string p_vsSql, params object[] p_vaParams)
            {
                int l_iRows = m_objCommand.RunSql(p_vsSql, Params(p_vaParams), new List<DataTable>());
                StandInCommand.AddRows(ref Rows, l_iRows);
                return l_iRows;
            }

            /// <summary> Parameters from name, value pairs. </summary>
            private static Dictionary<string, object> Params(object[] p_vaParams)
            {
                Dictionary<string, object> l_dicParams = new Dictionary<string, object>();
                for (int l_iCntr = 0; l_iCntr + 1 < p_vaParams.Length; l_iCntr += 2)
                {
                    l_dicParams[Convert.ToString(p_vaParams[l_iCntr]).TrimStart('@')] = p_vaParams[l_iCntr + 1];
                }
                return l_dicParams;
            }
        }
    }
}
