// Stand-in for SQL Server: a command that runs T-SQL text and the application's stored procedures
// on the SQLite file, answering with SQL Server's types where the application unboxes them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    ///     Command of the SQL Server stand-in. Text runs statement by statement (one result table
    ///     each); a stored procedure runs as plain SQL (StoredProcedures).
    /// </summary>
    public sealed class StandInCommand : DbCommand
    {
        private static readonly Regex m_rxDate = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d+)?$");

        private readonly StandInParameterCollection m_objParameters = new StandInParameterCollection();
        private StandInConnection m_cnConnection;
        private StandInTransaction m_objTransaction;

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return m_cnConnection; }
            set { m_cnConnection = (StandInConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_objParameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_objTransaction; }
            set { m_objTransaction = (StandInTransaction)value; }
        }

        /// <summary>
        /// Does nothing, whereas SqlCommand asks the server to stop a running command; here every
        /// statement has already run by the time a caller gets control back.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new StandInParameter();
        }

        public override int ExecuteNonQuery()
        {
            int l_iRows;
            Run(out l_iRows);
            return l_iRows;
        }

        public override object ExecuteScalar()
        {
            int l_iRows;
            List<DataTable> l_lstTables = Run(out l_iRows);
            if (l_lstTables.Count == 0 || l_lstTables[0].Rows.Count == 0)
            {
                return null;
            }
            return l_lstTables[0].Rows[0][0];
        }

        /// <summary>
        /// behavior is ignored, so flags such as CommandBehavior.CloseConnection or SingleRow have
        /// no effect. All statements run and are read into tables before the reader is returned,
        /// and a command with no result gives one empty table.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            int l_iRows;
            List<DataTable> l_lstTables = Run(out l_iRows);
            if (l_lstTables.Count == 0)
            {
                l_lstTables.Add(new DataTable());
            }
            return new DataTableReader(l_lstTables.ToArray());
        }

        /// <summary>
        ///     Runs the command; returns its result tables and the rows it changed (-1 for none).
        /// </summary>
        private List<DataTable> Run(out int p_iRows)
        {
            List<DataTable> l_lstTables = new List<DataTable>();
            p_iRows = -1;
            if (CommandType == CommandType.StoredProcedure)
            {
                Dictionary<string, object> l_dicArgs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (DbParameter l_objParam in m_objParameters)
                {
                    if (l_objParam.Direction == ParameterDirection.Input || l_objParam.Direction == ParameterDirection.InputOutput)
                    {
                        l_dicArgs[l_objParam.ParameterName.TrimStart('@')] = l_objParam.Value;
                    }
                }
                int l_iReturnCode = StoredProcedures.Run(this, CommandText.Trim().Trim('[', ']'), l_dicArgs, l_lstTables, ref p_iRows);
                // Only a parameter named ReturnCode whose Direction is not Input receives the
                // procedure's return code. SqlCommand instead fills the parameter whose Direction
                // is ReturnValue, whatever its name.
                foreach (DbParameter l_objParam in m_objParameters)
                {
                    if (l_objParam.Direction != ParameterDirection.Input &&
                        l_objParam.ParameterName.TrimStart('@').Equals("ReturnCode", StringComparison.OrdinalIgnoreCase))
                    {
                        l_objParam.Value = l_iReturnCode;
                    }
                }
                return l_lstTables;
            }
            foreach (string l_sStatement in TSql.Split(CommandText ?? ""))
            {
                string l_sName;
                List<string> l_lstArgs;
                if (TSql.TryReadCall(l_sStatement, out l_sName, out l_lstArgs))
                {
                    string[] l_aNames = StoredProcedures.ParameterNames(l_sName);
                    if (l_lstArgs.Count > l_aNames.Length)
                    {
                        throw new ArgumentException("Procedure or function " + l_sName + " has too many arguments specified.");
                    }
                    Dictionary<string, object> l_dicArgs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int l_iCntr = 0; l_iCntr < l_lstArgs.Count; l_iCntr++)
                    {
                        string l_sArg = l_lstArgs[l_iCntr].Trim();
                        l_dicArgs[l_aNames[l_iCntr]] = l_sArg.StartsWith("@") ? ParameterValue(l_sArg) : TSql.ReadLiteral(l_sArg);
                    }
                    StoredProcedures.Run(this, l_sName, l_dicArgs, l_lstTables, ref p_iRows);
                }
                else
                {
                    Dictionary<string, object> l_dicParams = new Dictionary<string, object>();
                    foreach (DbParameter l_objParam in m_objParameters)
                    {
                        l_dicParams[l_objParam.ParameterName] = l_objParam.Value;
                    }
                    AddRows(ref p_iRows, RunSql(TSql.Translate(l_sStatement), l_dicParams, l_lstTables));
                }
            }
            return l_lstTables;
        }

        /// <summary> The value of a parameter named in a procedure call's arguments. </summary>
        private object ParameterValue(string p_vsName)
        {
            foreach (DbParameter l_objParam in m_objParameters)
            {
                if (l_objParam.ParameterName.TrimStart('@').Equals(p_vsName.TrimStart('@'), StringComparison.OrdinalIgnoreCase))
                {
                    return l_objParam.Value;
                }
            }
            throw new ArgumentException("Must declare the scalar variable \"" + p_vsName + "\".");
        }

        /// <summary> Adds a statement's changed rows to the command's count. </summary>
        internal static void AddRows(ref int p_riTotal, int p_viRows)
        {
            if (p_viRows >= 0)
            {
                p_riTotal = (p_riTotal < 0 ? 0 : p_riTotal) + p_viRows;
            }
        }

        /// <summary>
        ///     Runs one SQLite statement with the parameters it names; a result goes into the list
        ///     as a table. Returns the rows it changed (-1 for a query).
        /// </summary>
        internal int RunSql(string p_vsSql, IDictionary<string, object> p_vdicParams, List<DataTable> p_vlstTables)
        {
            using (SqliteCommand l_objCommand = m_cnConnection.Inner.CreateCommand())
            {
                l_objCommand.CommandText = p_vsSql;
                l_objCommand.CommandTimeout = CommandTimeout;
                if (m_objTransaction != null)
                {
                    l_objCommand.Transaction = m_objTransaction.Inner;
                }
                foreach (KeyValuePair<string, object> l_kvpParam in p_vdicParams)
                {
                    string l_sName = "@" + l_kvpParam.Key.TrimStart('@');
                    if (Regex.IsMatch(p_vsSql, Regex.Escape(l_sName) + @"\b", RegexOptions.IgnoreCase))
                    {
                        object l_objValue = l_kvpParam.Value ?? DBNull.Value;
                        // DateTime values reach SQLite as text in TSql.DateFormat, whereas
                        // SqlCommand sends them as typed datetime values. Load parses such text
                        // back into DateTime only in computed columns whose every value matches
                        // the date pattern.
                        if (l_objValue is DateTime)
                        {
                            l_objValue = ((DateTime)l_objValue).ToString(TSql.DateFormat);
                        }
                        l_objCommand.Parameters.Add(new SqliteParameter(l_sName, l_objValue));
                    }
                }
                using (SqliteDataReader l_objReader = l_objCommand.ExecuteReader())
                {
                    do
                    {
                        if (l_objReader.FieldCount > 0)
                        {
                            p_vlstTables.Add(Load(l_objReader));
                        }
                    }
                    while (l_objReader.NextResult());
                    return l_objReader.FieldCount > 0 ? -1 : l_objReader.RecordsAffected;
                }
            }
        }

        /// <summary>
        ///     Reads a result into a table. Table columns keep their declared types; computed columns
        ///     take SQL Server's: whole numbers as Int32 (Int64 when too large), date-time text as DateTime.
        /// </summary>
        private static DataTable Load(SqliteDataReader p_vobjReader)
        {
            int l_iCount = p_vobjReader.FieldCount;
            DataTable l_dtTable = new DataTable();
            bool[] l_abComputed = new bool[l_iCount];
            for (int l_iCol = 0; l_iCol < l_iCount; l_iCol++)
            {
                l_abComputed[l_iCol] = p_vobjReader.GetDataTypeName(l_iCol) == "";
                string l_sName = p_vobjReader.GetName(l_iCol);
                string l_sUnique = l_sName == "" ? "Column1" : l_sName;
                for (int l_iSuffix = 1; l_dtTable.Columns.Contains(l_sUnique); l_iSuffix++)
                {
                    l_sUnique = (l_sName == "" ? "Column" : l_sName) + l_iSuffix;
                }
                l_dtTable.Columns.Add(l_sUnique, l_abComputed[l_iCol] ? typeof(object) : p_vobjReader.GetFieldType(l_iCol));
            }
            List<object[]> l_lstRows = new List<object[]>();
            while (p_vobjReader.Read())
            {
                object[] l_aValues = new object[l_iCount];
                for (int l_iCol = 0; l_iCol < l_iCount; l_iCol++)
                {
                    l_aValues[l_iCol] = p_vobjReader.IsDBNull(l_iCol) ? DBNull.Value : p_vobjReader.GetValue(l_iCol);
                }
                l_lstRows.Add(l_aValues);
            }
            for (int l_iCol = 0; l_iCol < l_iCount; l_iCol++)
            {
                if (l_abComputed[l_iCol])
                {
                    l_dtTable.Columns[l_iCol].DataType = ComputedType(l_lstRows, l_iCol);
                }
            }
            foreach (object[] l_aValues in l_lstRows)
            {
                for (int l_iCol = 0; l_iCol < l_iCount; l_iCol++)
                {
                    Type l_objType = l_dtTable.Columns[l_iCol].DataType;
                    if (l_aValues[l_iCol] != DBNull.Value && l_objType == typeof(DateTime) && l_aValues[l_iCol] is string)
                    {
                        l_aValues[l_iCol] = DateTime.Parse((string)l_aValues[l_iCol], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                l_dtTable.Rows.Add(l_aValues);
            }
            l_dtTable.AcceptChanges();
            return l_dtTable;
        }

        /// <summary> SQL Server's type for a computed column, from its values (String when none). </summary>
        private static Type ComputedType(List<object[]> p_vlstRows, int p_viCol)
        {
            Type l_objType = null;
            bool l_bInt = true;
            bool l_bDate = true;
            foreach (object[] l_aValues in p_vlstRows)
            {
                object l_objValue = l_aValues[p_viCol];
                if (l_objValue == DBNull.Value)
                {
                    continue;
                }
                if (l_objType != null && l_objValue.GetType() != l_objType)
                {
                    return typeof(object);
                }
                l_objType = l_objValue.GetType();
                l_bInt = l_bInt && l_objValue is long && (long)l_objValue >= int.MinValue && (long)l_objValue <= int.MaxValue;
                l_bDate = l_bDate && l_objValue is string && m_rxDate.IsMatch((string)l_objValue);
            }
            if (l_objType == null)
            {
                return typeof(string);
            }
            if (l_objType == typeof(long) && l_bInt)
            {
                return typeof(int);
            }
            return l_objType == typeof(string) && l_bDate ? typeof(DateTime) : l_objType;
        }
    }
}
