/*
 * Exercises Connection against the test database file. The static constructor deletes that file
 * once, so each run starts without rows from an earlier run. Insert saves rows the way a caller
 * saves new rows, and each test then reads them back through GetDataset, ExecuteScalarQuery or
 * ExecuteNonQuery. The tests expect 0 on success and -1 on failure, with the error text in a ref
 * or out message.
 */
using System;
using System.Data;
using System.IO;
using CallaLio;
using MatchConnection;
using Xunit;

namespace CallaLio.Tests
{
    /// <summary>Connection over the SQL Server stand-in named by App.config; one class, one file.</summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Runs once, before the class's first test; File.Delete does nothing when the file is
        /// absent, so a first run needs no check.
        /// </summary>
        static ConnectionTests()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CallaLioTests.db"));
        }

        /// <summary>
        /// Builds an input parameter whose type is always DbType.String, whatever the value.
        /// </summary>
        private static InOutParameter In(string name, object value)
        {
            return new InOutParameter { ParamInOut = "I", ParamName = name, ParamDbType = DbType.String, ParamValue = value };
        }

        /// <summary>Empty named tables from a batch, new rows saved through UpdateData (as cThreadProcess does).</summary>
        private static void Insert(Connection con, string select, string[] tables, params object[][] rows)
        {
            // The batch is meant to select no rows (where 1 = 2), so the named tables come back
            // empty but with their columns, ready for NewRow.
            DataSet ds = new DataSet();
            string msg = "";
            Assert.Equal(0L, con.GetDataset(select, MatchCommandType.TEXT, ref ds, tables, ref msg));
            // Each row array is a table name followed by column, value pairs: for { "ErrorLog",
            // "ClientCode", "E1", "Error", "Client not found" } i takes 1 and 3, setting
            // ClientCode and Error.
            foreach (object[] row in rows)
            {
                DataTable table = ds.Tables[(string)row[0]];
                DataRow dr = table.NewRow();
                for (int i = 1; i < row.Length; i += 2) dr[(string)row[i]] = row[i + 1];
                table.Rows.Add(dr);
            }
            // One Command per table, in the same order as tables, each with the table name as its
            // SqlText.
            Command[] cmds = Array.ConvertAll(tables, t => new Command { SqlText = t });
            Assert.Equal(0L, con.UpdateData(cmds, ds, out msg));
            Assert.Equal("", msg);
        }

        [Fact]
        public void BatchGivesNamedTablesAndUpdateDataSavesTheirNewRows()
        {
            using (Connection con = new Connection())
            {
                Insert(con, "select * from ErrorLog With (Nolock) where 1 = 2; Select * from tmp_PickNSend With (Nolock) where 1 = 2 ",
                       new[] { "ErrorLog", "tmp_PickNSend" },
                       new object[] { "ErrorLog", "ClientCode", "E1", "Error", "Client not found" },
                       new object[] { "tmp_PickNSend", "ClientNo", "7", "GroupNo", "12", "Status", "S" });

                DataSet ds = new DataSet();
                string msg = "";
                // Without table names the two result sets are reached by index: 0 for ErrorLog, 1
                // for tmp_PickNSend.
                Assert.Equal(0, con.GetDataset("Select Error From ErrorLog Where ClientCode = 'E1'; Select GroupNo, Status From tmp_PickNSend Where ClientNo = '7'",
                                               MatchCommandType.TEXT, ref ds, ref msg));
                Assert.Equal("Client not found", ds.Tables[0].Rows[0]["Error"]);
                // GroupNo went in as the string "12" and comes back as the int 12, so the column
                // is integer-typed and the row converts on assignment.
                Assert.Equal(12, ds.Tables[1].Rows[0]["GroupNo"]);
                Assert.Equal("S", ds.Tables[1].Rows[0]["Status"]);
            }
        }

        [Fact]
        public void StoredProcedureReturnsRowsAndItsOutputReturnCode()
        {
            using (Connection con = new Connection())
            {
                Insert(con, "Select * From ClientMaster Where 1 = 2", new[] { "ClientMaster" },
                       new object[] { "ClientMaster", "ClientCode", "S100", "ClientName", "Asha Rao", "PANNo", "AAAPA1111A" },
                       new object[] { "ClientMaster", "ClientCode", "S200", "ClientName", "Ravi Kumar", "PANNo", "BBBPB2222B" },
                       new object[] { "ClientMaster", "ClientCode", "S300", "ClientName", "Meera Das", "PANNo", "CCCPC3333C" });

                InOutParameter returnCode = new InOutParameter { ParamInOut = "O", ParamName = "ReturnCode", ParamDbType = DbType.Int32, ParamSize = 8 };
                InOutParameter[] args =
                {
                    In("InputType", "F"), In("SearchType", "CLNT"),
                    In("XMLData", "<Master><ROW SearchByValue=\"DealerName\" ConditionValue=\"BW\" KeywordFrom=\"ravi\" />" +
                                  "<ROW SearchByValue=\"DealerCode\" ConditionValue=\"BT\" KeywordFrom=\"S250\" KeywordTo=\"S300\" /></Master>"),
                    In("WhereCond", "OR"), In("SQLQuery", ""), returnCode
                };
                DataSet ds = new DataSet();
                string msg = "";
                Assert.Equal(0L, con.GetDataset("stp_SearchData", MatchCommandType.SP, args, ref ds, ref msg));
                Assert.Equal(0, Convert.ToInt32(returnCode.ParamOutPut));
                // Of the three clients, S200 and S300 are expected, because the two ROW conditions
                // are joined by WhereCond OR; S100 matches neither. The procedure returns the code
                // under DealerCode, and Select() keeps table order for the comparison.
                Assert.Equal(new object[] { "S200", "S300" }, Array.ConvertAll(ds.Tables[0].Select(), r => r["DealerCode"]));
            }
        }

        [Fact]
        public void ScalarsUnboxAsSqlServerTypesAndNoRowGivesNull()
        {
            using (Connection con = new Connection())
            {
                object value = null;
                string msg = "";
                Assert.Equal(0L, con.ExecuteScalarQuery("Select GetDate()", ref value, ref msg));
                // GetDate unboxes directly as a DateTime and must be within a minute of the local
                // clock.
                Assert.True(Math.Abs(((DateTime)value - DateTime.Now).TotalMinutes) < 1);
                Assert.Equal(0L, con.ExecuteScalarQuery("Select count(SearchType) from SearchTypeMaster With (Nolock) where rtrim(SearchType) = 'CLNT'", ref value, ref msg));
                // A count unboxes as int, not long.
                Assert.Equal(1, (int)value);
                Assert.Equal(0L, con.ExecuteScalarQuery("Select Isnull(SysParamValue,'R') from SystemParam Where SysParamNo = 911", ref value, ref msg));
                // With no matching row there is no value for Isnull to replace, so the result is
                // null rather than 'R'.
                Assert.Null(value);
            }
        }

        [Fact]
        public void BareProcedureCallRunsThroughExecuteNonQuery()
        {
            using (Connection con = new Connection())
            {
                int rows = 0;
                object status = null;
                // Starts non-empty, so the check below proves that a successful call clears the
                // message.
                string msg = "x";
                // The doubled quote escapes a quote, so the machine name is M'1; exactly one row
                // should be affected.
                Assert.Equal(0L, con.ExecuteNonQuery("stp_SetPickNSendMachineStatus 'M''1','S'", ref rows, ref msg));
                Assert.Equal("", msg);
                Assert.Equal(1, rows);
                con.ExecuteScalarQuery("Select Status + '!' From PickNSendMachineStatus Where MachineName = 'M''1'", ref status, ref msg);
                // Appending '!' shows that the stored status is exactly S, with no trailing
                // padding.
                Assert.Equal("S!", status);
            }
        }

        [Fact]
        public void BadSqlGivesMinusOneWithTheMessage()
        {
            using (Connection con = new Connection())
            {
                // Starts null; the failing call is still expected to leave a DataSet in ds.
                DataSet ds = null;
                string msg = "";
                Assert.Equal(-1, con.GetDataset("Select Missing From NoSuchTable", MatchCommandType.TEXT, ref ds, ref msg));
                Assert.Contains("NoSuchTable", msg);
                Assert.NotNull(ds);
            }
        }
    }
}
