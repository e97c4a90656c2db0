using System.Xml.Linq;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using MySqlConnector;
using Sky.WelleRio.Resources.Localization;
using Sky.WelleRio.Resources.Resex;
using Xunit;

namespace Sky.WelleRio.Tests;

public class DatabaseTests
{
    [Fact]
    public async Task Start_creates_the_schema_and_fills_the_system_tables_once()
    {
        var cs = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("ConnectionStrings__DBConnection")
            ?? "Server=127.0.0.1;Port=3306;Database=welle;User=welle;Password=welle") { Database = "welle_start_" + Guid.NewGuid().ToString("N")[..8] };
        try
        {
            await StartAsync(cs.ConnectionString);
            var genders = await RowsAsync(cs, "select concat(GenderId, ':', GenderName) from Genders order by GenderId");
            Assert.Equal(new[] { "1:" + Genders.ResourceManager.GetString("I01"), "2:" + Genders.ResourceManager.GetString("I02") }, genders);
            var xml = XDocument.Load(typeof(Localization).Assembly.GetManifestResourceStream("Sky.WelleRio.Resources.Xml.Countries.xml"));
            var codes = xml.Root.Elements("Country").Select(c => c.Attribute("Alpha3Code").Value).Append("000").Order(StringComparer.Ordinal);
            Assert.Equal(codes, await RowsAsync(cs, "select CountryCode from Countries order by CountryCode"));

            var state = await StateAsync(cs);
            await StartAsync(cs.ConnectionString);
            Assert.Equal(state, await StateAsync(cs));
        }
        finally
        {
            await RowsAsync(cs, $"drop database if exists `{cs.Database}`", useDatabase: false);
        }
    }

    private static async Task StartAsync(string connectionString)
    {
        using var factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.ConfigureAppConfiguration(c =>
            c.AddInMemoryCollection(new Dictionary<string, string> { ["ConnectionStrings:DBConnection"] = connectionString })));
        using var client = factory.CreateClient();
    }

    // Every table with its rows' checksum: a start that writes anything changes it.
    private static async Task<List<string>> StateAsync(MySqlConnectionStringBuilder cs)
    {
        var tables = await RowsAsync(cs, "select table_name from information_schema.tables where table_schema = database() order by table_name");
        Assert.Equal(67, tables.Count);
        return await RowsAsync(cs, $"checksum table {string.Join(",", tables.Select(t => $"`{t}`"))}", column: 1);
    }

    private static async Task<List<string>> RowsAsync(MySqlConnectionStringBuilder cs, string sql, bool useDatabase = true, int column = 0)
    {
        await using var connection = new MySqlConnection(useDatabase ? cs.ConnectionString : new MySqlConnectionStringBuilder(cs.ConnectionString) { Database = "" }.ConnectionString);
        await connection.OpenAsync();
        await using var reader = await new MySqlCommand(sql, connection).ExecuteReaderAsync();
        var rows = new List<string>();
        while (await reader.ReadAsync()) rows.Add(reader.GetValue(column).ToString());
        return rows;
    }
}
