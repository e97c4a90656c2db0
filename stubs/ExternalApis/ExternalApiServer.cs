// Stand-in for the two outside services the application calls and that can't be had here:
// - the storage API of Sky.NetCore.Providers.Storage (GET/POST/PUT/DELETE /Core/Storage), which really
//   keeps the files it is given, in memory, and returns them as base64 text with their content type;
// - the sign-in service's PUT /Core/Auth/AdminUpdateUserAttributes, which accepts every call and keeps
//   the bodies it received.
// Tests start it in-process on a free local port and point the code at BaseAddress.
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Sky.WelleRio.Stubs.ExternalApis;

public sealed class ExternalApiServer : IAsyncDisposable
{
    private readonly WebApplication _app;

    /// <summary>Stored files by key ("Folder/id"): bytes and content type.</summary>
    public ConcurrentDictionary<string, (byte[] Bytes, string ContentType)> Files { get; } = new();

    /// <summary>JSON bodies received by the auth stand-in, in order.</summary>
    public ConcurrentQueue<string> AuthUpdates { get; } = new();

    public string BaseAddress { get; private set; } = null!;

    private ExternalApiServer()
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        _app = builder.Build();

        // The storage client sends its token as X-Api-Key; a call without one is refused.
        _app.Use(async (context, next) =>
        {
            if (context.Request.Path.StartsWithSegments("/Core/Storage") && string.IsNullOrWhiteSpace(context.Request.Headers["X-Api-Key"]))
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            await next();
        });

        _app.MapGet("/Core/Storage/{**key}", (string key) =>
            Files.TryGetValue(key, out var file)
                ? Results.Text(Convert.ToBase64String(file.Bytes), file.ContentType)
                : Results.NotFound($"No file {key}"));

        _app.MapPost("/Core/Storage", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            var key = $"{form["Folder"]}/{Guid.NewGuid()}";
            return await Store(key, form);
        });

        _app.MapPut("/Core/Storage/{**key}", async (string key, HttpRequest request) =>
            Files.ContainsKey(key) ? await Store(key, await request.ReadFormAsync()) : Results.NotFound($"No file {key}"));

        _app.MapDelete("/Core/Storage/{**key}", (string key) =>
            Files.TryRemove(key, out _) ? Results.Ok() : Results.NotFound($"No file {key}"));

        _app.MapPut("/Core/Auth/AdminUpdateUserAttributes", async (HttpRequest request) =>
        {
            using var reader = new StreamReader(request.Body);
            AuthUpdates.Enqueue(await reader.ReadToEndAsync());
            return Results.Ok();
        });
    }

    /// <summary>Keeps the form's File part under the key and answers with the key, as "/Folder/id".</summary>
    private async Task<IResult> Store(string key, IFormCollection form)
    {
        var file = form.Files["File"];
        if (file is null)
            return Results.BadRequest("File is required");
        using var stream = new MemoryStream();
        await file.CopyToAsync(stream);
        Files[key] = (stream.ToArray(), file.ContentType);
        return Results.Text($"/{key}");
    }

    public static async Task<ExternalApiServer> StartAsync()
    {
        var server = new ExternalApiServer();
        await server._app.StartAsync();
        server.BaseAddress = server._app.Services.GetRequiredService<IServer>()
            .Features.Get<IServerAddressesFeature>()!.Addresses.First();
        return server;
    }

    public async ValueTask DisposeAsync() => await _app.DisposeAsync();
}
