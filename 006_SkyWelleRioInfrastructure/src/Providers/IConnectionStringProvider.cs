/*
 * Exposes the connection string and database engine; SetConnectionString assigns both together,
 * taking the engine as a string.
 */
using Sky.NetCore.Database;

namespace Sky.WelleRio.Infrastructure.Providers;

public interface IConnectionStringProvider
{
    string ConnectionString { get; }
    DatabaseEngine DatabaseEngine { get; }
    void SetConnectionString(string connectionString, string databaseEngine);
}
