// Stand-in for DevExtreme.AspNet.Data (not served here): only the load options the paginator reads.
namespace DevExtreme.AspNet.Data;

public class DataSourceLoadOptionsBase
{
    public int Skip { get; set; }
    public int Take { get; set; }
    public bool RequireTotalCount { get; set; }
}
