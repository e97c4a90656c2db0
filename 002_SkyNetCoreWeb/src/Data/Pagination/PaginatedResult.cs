namespace Sky.NetCore.Web.Data.Pagination;

/// <summary>
/// One page of a list, with the count of the whole list and the page it is.
/// </summary>
public class PaginatedResult<T>
{
    public List<T> Data { get; set; } = new();
    public int TotalCount { get; set; }
    public int PageIndex { get; set; }
    public int PageSize { get; set; }
}
