/*
 * Builds a DravelixDomainContext from a connection string and engine name passed in by the caller.
 * It picks the MySQL provider with retries, or falls back to SQL Server, and hands the finished
 * options to the context's options constructor.
 */
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Infrastructure.Providers;
using Microsoft.Extensions.Configuration;

namespace Sky.WelleRio.Infrastructure;
public class ApplicationDbContextFactory
{
    private readonly IConnectionStringProvider _connectionStringProvider;
    public readonly IConfiguration _configuration;
    public ApplicationDbContextFactory(IConnectionStringProvider connectionStringProvider, IConfiguration configuration)
    {
        _connectionStringProvider = connectionStringProvider;
        _configuration = configuration;
    }

    public DravelixDomainContext CreateDbContext(
        string connectionString,
        string databaseEngine)
    {
        var optionsBuilder = new DbContextOptionsBuilder<DravelixDomainContext>();

        // Only an exact MYSQL match selects MySQL, with up to 10 retries at most 30 seconds apart.
        // Every other engine value, null included, goes to SQL Server.
        if (databaseEngine == Sky.NetCore.Database.DatabaseEngine.MYSQL)
            optionsBuilder.UseMySql(
                connectionString,
                ServerVersion.AutoDetect(connectionString),
                mySqlOptions => mySqlOptions.EnableRetryOnFailure(
                    maxRetryCount: 10,
                    maxRetryDelay: TimeSpan.FromSeconds(30),
                    errorNumbersToAdd: null
                )
            );
        else
            optionsBuilder.UseSqlServer(connectionString);


        // These options already have a provider, so the context's OnConfiguring returns early.
        return new DravelixDomainContext(_connectionStringProvider, optionsBuilder.Options, _configuration);
    }
}
