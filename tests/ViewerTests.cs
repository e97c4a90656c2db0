/*
 * Checks paging of the product list served at /Viewer by the app that WebApplicationFactory
 * builds, reading each page as JSON into the records below.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Sky.WelleRio.Tests;

public class ViewerTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly HttpClient _client;

    public ViewerTests(WebApplicationFactory<Program> factory) => _client = factory.CreateClient();

    [Fact]
    public async Task Viewer_pages_the_products()
    {
        var page = await _client.GetFromJsonAsync<Page>("/Viewer?page=2&pageSize=3");
        // Page 2 of size 3 skips the first three products, so it holds Product3 to Product5.
        Assert.Equal(new[] { "Product3", "Product4", "Product5" }, page.data.Select(p => p.name));
        Assert.Equal(501, page.total);
        // A page far past the 501 products returns an empty data list.
        Assert.Empty((await _client.GetFromJsonAsync<Page>("/Viewer?page=9999&pageSize=3")).data);
    }

    private record Product(string name, decimal amount);
    private record Page(List<Product> data, int total, int page, int pageSize);
}
