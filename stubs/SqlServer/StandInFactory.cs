// Stand-in for SQL Server: the ADO.NET provider the application reaches through
// DbProviderFactories (invariant name "SqlServerStandIn"), over Mono.Data.Sqlite and a SQLite file.
using System.Data.Common;

namespace SqlServerStandIn
{
    /// <summary>
    ///     Provider factory of the SQL Server stand-in. Register it in the app.config:
    ///     &lt;add name="SQL Server stand-in" invariant="SqlServerStandIn" description="..."
    ///     type="SqlServerStandIn.StandInFactory, Stubs" /&gt;
    /// </summary>
    public sealed class StandInFactory : DbProviderFactory
    {
        /// <summary> The instance DbProviderFactories hands out. </summary>
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new StandInParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new StandInDataAdapter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new DbConnectionStringBuilder();
        }
    }

    /// <summary>
    ///     Data adapter of the stand-in: DbDataAdapter's Fill over the stand-in's readers.
    /// </summary>
    public sealed class StandInDataAdapter : DbDataAdapter
    {
    }
}
