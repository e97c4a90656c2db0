using System.Net.Http.Json;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;
using Sky.NetCore.Dispatcher.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Xunit;

namespace Sky.WelleRio.Tests;

/// <summary>
/// The program on a MariaDB database of its own (welle_t_xxxxxxxx on the server named by
/// ConnectionStrings__DBConnection), dropped again on dispose. Use it as a class fixture:
///   public class MyTests(AppFactory app) : IClassFixture&lt;AppFactory&gt;
///   await app.Sql("insert into ... values (@p0, @p1)", a, b);        // seed or read (first cell)
///   var r = await app.Dispatch(d => d.Dispatch(SomeCommand.Command.Create(...)));
///   await app.InScope(sp => ...);                                      // the program's services
///   var response = await app.PostNotice("PropertyAdded", new { PropertyCode = "P1", ... });
/// Dispatch and InScope run in a scope of their own, as a request does, so a command's save
/// behavior runs just as it does behind a controller.
/// </summary>
public class AppFactory : WebApplicationFactory<Program>
{
    public string ConnectionString { get; }

    private readonly string _database = "welle_t_" + Guid.NewGuid().ToString("N")[..8];

    public AppFactory()
    {
        var connection = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("ConnectionStrings__DBConnection")
            ?? "Server=127.0.0.1;Port=3306;User=welle;Password=welle") { Database = _database };
        ConnectionString = connection.ConnectionString;
        OnServer($"CREATE DATABASE `{_database}`");
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
        => builder.ConfigureAppConfiguration(config => config.AddInMemoryCollection(
            new Dictionary<string, string?> { ["ConnectionStrings:DBConnection"] = ConnectionString }));

    public async Task<T> InScope<T>(Func<IServiceProvider, Task<T>> work)
    {
        using var scope = Services.CreateScope();
        return await work(scope.ServiceProvider);
    }

    public Task<T> Dispatch<T>(Func<IDispatcher, Task<T>> send) => InScope(sp => send(sp.GetRequiredService<IDispatcher>()));

    public Task<HttpResponseMessage> PostNotice(string detailType, object message) => CreateClient().PostAsJsonAsync("/HRNotices", new
    {
        Source = "tests", DetailType = detailType, Id = Guid.NewGuid().ToString(), Time = DateTime.UtcNow,
        Detail = new { Message = message, Metadata = new { Version = "1", MessageGroupId = "tests" } }
    });

    /// <summary>Posts an HR notice and fails the test, with the answer, when it is not taken.</summary>
    public async Task Notice(string detailType, object message)
    {
        var response = await PostNotice(detailType, message);
        Assert.True(response.IsSuccessStatusCode, $"{detailType}: {await response.Content.ReadAsStringAsync()}");
    }

    /// <summary>The value of a successful result; a failure fails the test with its message.</summary>
    public static T Ok<T>(Result<T, Error> result)
    {
        Assert.True(result.IsSuccess, result.IsFailure ? result.Error.Message : null);
        return result.Value;
    }

    /// <summary>Dispatches a query and gives its value, which must be a success.</summary>
    public async Task<T> Get<T>(IQuery<Result<T, Error>> query) => Ok(await Dispatch(d => d.Dispatch(query)));

    /// <summary>Runs SQL on this fixture's database, values as @p0, @p1, ...; gives the first cell.</summary>
    public async Task<object?> Sql(string sql, params object?[] values)
    {
        _ = Services; // the program starts first, so its database set-up has run
        await using var connection = new MySqlConnection(ConnectionString);
        await connection.OpenAsync();
        await using var command = new MySqlCommand(sql, connection);
        for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue($"@p{i}", values[i]);
        return await command.ExecuteScalarAsync();
    }

    private void OnServer(string sql)
    {
        using var connection = new MySqlConnection(new MySqlConnectionStringBuilder(ConnectionString) { Database = "" }.ConnectionString);
        connection.Open();
        new MySqlCommand(sql, connection).ExecuteNonQuery();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing) OnServer($"DROP DATABASE IF EXISTS `{_database}`");
    }
}
