/*
 * Stores a connection string and its engine. The engine is MySQL only when the name is exactly
 * "MySql", compared case-sensitively, and SQL Server for any other value, including null.
 */
using Sky.NetCore.Database;

namespace Sky.WelleRio.Infrastructure.Providers
{
    public class ConnectionStringProvider : IConnectionStringProvider
    {
        public string ConnectionString { get; private set; }
        public DatabaseEngine DatabaseEngine { get; private set; }

        public void SetConnectionString(string connectionString, string databaseEngine)
        {
            ConnectionString = connectionString;
            DatabaseEngine = databaseEngine == "MySql" ? DatabaseEngine.MYSQL : DatabaseEngine.MSSQL_SERVER;
        }

    }
}
