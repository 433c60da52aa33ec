// Stand-in for SQL Server: a connection to a SQLite file. A new file gets its tables from the
// schema shipped with the main code (EhastaksharCommon/Database/*.sql).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    ///     Connection of the SQL Server stand-in.
    ///     Connection string keys: "Data Source" (the SQLite file; a relative path is taken from the
    ///     application's folder) and, optionally, "Schema" (a .sql file or a folder of them; by default
    ///     the "Database" folder beside the application).
    /// </summary>
    public sealed class StandInConnection : DbConnection
    {
        /// <summary> One lock for creating schemas, across connections. </summary>
        private static readonly object m_objSchemaLock = new object();

        private string m_sConnectionString = "";
        private SqliteConnection m_cnSqlite;

        /// <summary> The open SQLite connection. </summary>
        internal SqliteConnection Inner
        {
            get
            {
                if (m_cnSqlite == null || m_cnSqlite.State != ConnectionState.Open)
                {
                    throw new InvalidOperationException("The connection is not open.");
                }
                return m_cnSqlite;
            }
        }

        public override string ConnectionString
        {
            get { return m_sConnectionString; }
            set { m_sConnectionString = value ?? ""; }
        }

        public override string Database
        {
            get { return Path.GetFileNameWithoutExtension(DataSource); }
        }

        public override string DataSource
        {
            get { return ResolvePath(Setting("Data Source")); }
        }

        public override string ServerVersion
        {
            get { return "SQLite " + SqliteConnection.SQLiteVersion; }
        }

        public override ConnectionState State
        {
            get { return m_cnSqlite == null ? ConnectionState.Closed : m_cnSqlite.State; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("The SQL Server stand-in holds one database per file.");
        }

        public override void Open()
        {
            string l_sFile = DataSource;
            if (l_sFile == "")
            {
                throw new ArgumentException("The connection string names no Data Source.");
            }
            lock (m_objSchemaLock)
            {
                bool l_bNew = !File.Exists(l_sFile) || new FileInfo(l_sFile).Length == 0;
                m_cnSqlite = new SqliteConnection("Data Source=" + l_sFile + ";Default Timeout=30");
                m_cnSqlite.Open();
                if (l_bNew)
                {
                    CreateSchema();
                }
            }
        }

        public override void Close()
        {
            if (m_cnSqlite != null)
            {
                m_cnSqlite.Dispose();
                m_cnSqlite = null;
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            StandInCommand l_objCommand = new StandInCommand();
            l_objCommand.Connection = this;
            return l_objCommand;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Runs the schema's batches (separated by GO lines) on the new file.
        /// </summary>
        private void CreateSchema()
        {
            string l_sSchema = ResolvePath(Setting("Schema"));
            if (l_sSchema == "")
            {
                l_sSchema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
            }
            string[] l_aFiles = Directory.Exists(l_sSchema)
                ? Directory.GetFiles(l_sSchema, "*.sql")
                : new[] { l_sSchema };
            Array.Sort(l_aFiles, StringComparer.Ordinal);
            if (l_aFiles.Length == 0 || !File.Exists(l_aFiles[0]))
            {
                throw new FileNotFoundException("Schema not found: " + l_sSchema);
            }
            using (SqliteTransaction l_objTransaction = m_cnSqlite.BeginTransaction())
            {
                foreach (string l_sFile in l_aFiles)
                {
                    foreach (string l_sBatch in Regex.Split(File.ReadAllText(l_sFile), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        if (l_sBatch.Trim() == "")
                        {
                            continue;
                        }
                        using (SqliteCommand l_objCommand = m_cnSqlite.CreateCommand())
                        {
                            l_objCommand.Transaction = l_objTransaction;
                            l_objCommand.CommandText = l_sBatch;
                            l_objCommand.ExecuteNonQuery();
                        }
                    }
                }
                l_objTransaction.Commit();
            }
        }

        /// <summary> A value of the connection string, or "". </summary>
        private string Setting(string p_vsKey)
        {
            DbConnectionStringBuilder l_objBuilder = new DbConnectionStringBuilder();
            l_objBuilder.ConnectionString = m_sConnectionString;
            object l_objValue;
            return l_objBuilder.TryGetValue(p_vsKey, out l_objValue) ? Convert.ToString(l_objValue).Trim() : "";
        }

        /// <summary> A path taken from the application's folder when it is relative. </summary>
        private static string ResolvePath(string p_vsPath)
        {
            if (p_vsPath == "")
            {
                return "";
            }
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.ExpandEnvironmentVariables(p_vsPath)));
        }
    }

    /// <summary>
    ///     Transaction of the SQL Server stand-in.
    /// </summary>
    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection m_cnOwner;

        internal StandInTransaction(StandInConnection p_vcnOwner, SqliteTransaction p_vobjInner)
        {
            m_cnOwner = p_vcnOwner;
            Inner = p_vobjInner;
        }

        /// <summary> The SQLite transaction. </summary>
        internal SqliteTransaction Inner { get; private set; }

        protected override DbConnection DbConnection
        {
            get { return m_cnOwner; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }
    }
}
