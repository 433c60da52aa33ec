using System;
using System.Data;
using System.IO;
using CallaLio;
using EhastaksharCommon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EhastaksharCommon.Tests
{
    /// <summary>
    /// The tests' database: a new stand-in file per run (App.config), rows saved through the
    /// application's own connection (CCommon.MyEhastaksharConnection) as UpdateData saves them.
    /// </summary>
    public static class TestDb
    {
        static TestDb()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EhastaksharCommonTests.db"));
            // CommonException loads its texts once, on first use.
            Insert("EhastaksharErrorMessage", "MenuId", 12, "ErrorNo", 1001, "ErrorLevel", "H", "CustmizeMessage", "Client code is required");
        }

        /// <summary>Makes the file new before a test's first database call.</summary>
        public static void Open()
        {
        }

        /// <summary>Adds one row: Insert("Table", "Column", value, ...).</summary>
        public static void Insert(string p_vsTable, params object[] p_vaColumnValues)
        {
            MatchConnection.Connection l_cnCon = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection;
            DataSet l_ds = new DataSet();
            string l_sMsg = "";
            Assert.Equal(0L, l_cnCon.GetDataset("Select * From " + p_vsTable + " Where 1 = 2", MatchCommandType.TEXT, ref l_ds, new[] { p_vsTable }, ref l_sMsg));
            DataRow l_dr = l_ds.Tables[0].NewRow();
            for (int i = 0; i < p_vaColumnValues.Length; i += 2)
            {
                l_dr[(string)p_vaColumnValues[i]] = p_vaColumnValues[i + 1];
            }
            l_ds.Tables[0].Rows.Add(l_dr);
            Assert.Equal(0L, l_cnCon.UpdateData(new[] { new Command { SqlText = p_vsTable } }, l_ds, out l_sMsg));
        }
    }
}
