/*
 * Answers GET requests by building 501 sample products in memory on every call, then returning one
 * page of them with the full count so callers can page through.
 */
namespace Sky.WelleRio.WebAPI.Controllers;

using Microsoft.AspNetCore.Mvc;

[ApiController]
[Route("[controller]")]
public class ViewerController : Controller
{
    public ViewerController()
    {
    }

    [HttpGet]
    public IActionResult Get([FromQuery] int page, [FromQuery] int pageSize)
    {
        List<Product> products = new();
        // The inclusive bound yields 501 items, Product0 to Product500, with amounts 0 to 50000.
        for (int i = 0; i <= 500; i++)
        {
            products.Add(new Product { name = "Product" + i.ToString(), amount = i * 100 });
        }

        var total = products.Count();
        // Pages are one-based: page 3 with pageSize 20 skips 40 and returns Product40 to
        // Product59.
        var skip = (page - 1) * pageSize;

        var data = products.Skip(skip).Take(pageSize).ToList();
        // The total is the whole list, not the page.
        var productPage = new ProductPage
        {
            data = data,
            total = total,
            page = page,
            pageSize = pageSize,
        };
        return Ok(productPage);
    }

    public class ProductPage
    {
        public List<Product> data { get; set; } = new();
        public int total { get; set; }
        public int page { get; set; }
        public int pageSize { get; set; }
    }

    public class Product
    {
        public string name { get; set; }
        public decimal amount { get; set; }
    }
}
