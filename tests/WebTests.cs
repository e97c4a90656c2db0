/*
 * Checks the JSON error envelope the app returns in two cases. A query value that fails model
 * binding gives 400, and a notice whose handling throws gives 500. In both cases the first error
 * sits under responseData.errors.
 */
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Sky.WelleRio.Tests;

public class WebTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly HttpClient _client;

    public WebTests(WebApplicationFactory<Program> factory) => _client = factory.CreateClient();

    [Fact]
    public async Task Binding_error_comes_back_as_the_filter_envelope()
    {
        // "abc" cannot bind to the number that page expects.
        var response = await _client.GetAsync("/Viewer?page=abc");
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);

        var error = JsonDocument.Parse(await response.Content.ReadAsStringAsync())
            .RootElement.GetProperty("responseData").GetProperty("errors")[0];
        Assert.Equal("page", error.GetProperty("source").GetString());
        Assert.Equal("The value 'abc' is not valid.", error.GetProperty("message").GetString());
    }

    [Fact]
    public async Task A_request_whose_handling_throws_comes_back_as_the_middleware_envelope()
    {
        // A separate AppFactory takes the notice and is disposed at the end of the test.
        using var app = new AppFactory();
        // NoSuchNotice is a notice name the handling does not know, which makes the request throw.
        var response = await app.PostNotice("NoSuchNotice", new { });
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);

        var error = JsonDocument.Parse(await response.Content.ReadAsStringAsync())
            .RootElement.GetProperty("responseData").GetProperty("errors")[0];
        Assert.Equal("INTERNAL_SERVER_ERROR", error.GetProperty("type").GetString());
    }
}
