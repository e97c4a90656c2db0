/*
 * Starts the web program on a brand-new database for each test and inspects it with raw SQL.
 * OnNewDatabaseAsync builds a connection string naming a fresh database and drops that database in
 * every case afterwards. Start boots the host with that connection string. RowsAsync reads one
 * column of any query as strings, and StateAsync uses it to checksum every table, which lets two
 * starts be compared. The checks cover the schema and system tables written at start, and a role
 * saved inactive through the program's context.
 */
using System.Xml.Linq;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Infrastructure;
using Sky.WelleRio.Resources.Localization;
using Sky.WelleRio.Resources.Resx;
using Xunit;

namespace Sky.WelleRio.Tests;

// Each test starts the program on an empty database of its own, dropped at the end.
public class DatabaseTests
{
    [Fact]
    public Task Start_creates_the_schema_and_fills_the_system_tables_once() => OnNewDatabaseAsync(async cs =>
    {
        // Start builds the host and it is disposed at once: only the rows it left behind are
        // checked.
        Start(cs).Dispose();
        var genders = await RowsAsync(cs, "select concat(GenderId, ':', GenderName) from Genders order by GenderId");
        // Names are read from the Genders resource under keys I01 and I02, in id order.
        Assert.Equal(new[] { "1:" + Genders.ResourceManager.GetString("I01"), "2:" + Genders.ResourceManager.GetString("I02") }, genders);
        var xml = XDocument.Load(typeof(Localization).Assembly.GetManifestResourceStream("Sky.WelleRio.Resources.Xml.Countries.xml"));
        // Expected codes are every Alpha3Code in the embedded Countries.xml plus "000", sorted
        // ordinally to line up with the query's order by.
        var codes = xml.Root.Elements("Country").Select(c => c.Attribute("Alpha3Code").Value).Append("000").Order(StringComparer.Ordinal);
        Assert.Equal(codes, await RowsAsync(cs, "select CountryCode from Countries order by CountryCode"));

        // A second start over the filled database must leave every table's checksum as it was, so
        // nothing is written twice.
        var state = await StateAsync(cs);
        Start(cs).Dispose();
        Assert.Equal(state, await StateAsync(cs));
    });

    // IsActive has the database default true: an inactive role must not come back active.
    [Fact]
    public Task A_role_created_inactive_is_stored_inactive() => OnNewDatabaseAsync(async cs =>
    {
        using var factory = Start(cs);
        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DravelixDomainContext>();
        // The role points at cluster 1, so that row is inserted first with only its id.
        await RowsAsync(cs, "insert into Clusters (ClusterId) values (1)");
        context.Roles.Add(Role.Factory.Create(Id.Of(1), Id.Of(1), "Auditor", null, null, null, false, false).Value);
        await context.SaveChangesAsync();
        // The column comes back as a bool, so ToString gives "False".
        Assert.Equal(new[] { "False" }, await RowsAsync(cs, "select IsActive from Roles"));
    });

    private static async Task OnNewDatabaseAsync(Func<MySqlConnectionStringBuilder, Task> test)
    {
        // Uses the environment's connection string when it is set and a built-in local one
        // otherwise, then replaces the database with welle_test_ plus the first eight hex
        // characters of a new Guid.
        var cs = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("ConnectionStrings__DBConnection")
            ?? "Server=127.0.0.1;Port=3306;Database=welle;User=welle;Password=welle") { Database = "welle_test_" + Guid.NewGuid().ToString("N")[..8] };
        // finally drops the database even when the test fails; it connects without a database
        // because the one being dropped may never have been created.
        try { await test(cs); }
        finally { await RowsAsync(cs, $"drop database if exists `{cs.Database}`", useDatabase: false); }
    }

    private static WebApplicationFactory<Program> Start(MySqlConnectionStringBuilder cs)
    {
        // An in-memory configuration source overrides DBConnection with the test database for this
        // host only.
        var factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.ConfigureAppConfiguration((_, c) =>
            c.AddInMemoryCollection(new Dictionary<string, string> { ["ConnectionStrings:DBConnection"] = cs.ConnectionString })));
        // Reading Services makes the factory start the host now rather than on first use.
        _ = factory.Services;
        return factory;
    }

    // Every table with its rows' checksum: a start that writes anything changes it.
    private static async Task<List<string>> StateAsync(MySqlConnectionStringBuilder cs)
    {
        var tables = await RowsAsync(cs, "select table_name from information_schema.tables where table_schema = database() order by table_name");
        // Any table count other than 67 fails here, before the checksums are taken.
        Assert.Equal(67, tables.Count);
        // checksum table returns the table name in column 0 and the checksum in column 1; only the
        // checksums are kept, in table-name order.
        return await RowsAsync(cs, $"checksum table {string.Join(",", tables.Select(t => $"`{t}`"))}", column: 1);
    }

    private static async Task<List<string>> RowsAsync(MySqlConnectionStringBuilder cs, string sql, bool useDatabase = true, int column = 0)
    {
        // With useDatabase false, the copy of the builder has an empty Database, so the connection
        // selects none.
        await using var connection = new MySqlConnection(useDatabase ? cs.ConnectionString : new MySqlConnectionStringBuilder(cs.ConnectionString) { Database = "" }.ConnectionString);
        await connection.OpenAsync();
        await using var reader = await new MySqlCommand(sql, connection).ExecuteReaderAsync();
        var rows = new List<string>();
        while (await reader.ReadAsync()) rows.Add(reader.GetValue(column).ToString());
        return rows;
    }
}
