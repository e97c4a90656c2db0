/*
 * Cuts one page out of an in-memory list and wraps it with the whole list's count and the paging
 * values it was built with. The parameterless Paginate applies the identity conversion.
 */
namespace Sky.NetCore.Web.Data.Pagination;

/// <summary>
/// Pages a list with a one-based page index: page 3 of size 20 skips 40 items.
/// </summary>
public class DefaultPaginator<T> : IPaginator<T>
{
    private readonly List<T> _list;
    private readonly int _pageIndex;
    private readonly int _pageSize;

    public DefaultPaginator(List<T> list, int pageIndex, int pageSize)
    {
        _list = list;
        _pageIndex = pageIndex;
        _pageSize = pageSize;
    }

    public PaginatedResult<T> Paginate() => Paginate(item => item);

    public PaginatedResult<TDto> Paginate<TDto>(Func<T, TDto> convertToDtoDelegate)
    {
        // Page 1 skips nothing. Skip treats a negative count as zero, and a PageSize of 0 or less
        // yields an empty page.
        List<T> page = _list.Skip((_pageIndex - 1) * _pageSize).Take(_pageSize).ToList();

        return new PaginatedResult<TDto>
        {
            Data = page.Select(convertToDtoDelegate).ToList(),
            TotalCount = _list.Count,
            PageIndex = _pageIndex,
            PageSize = _pageSize,
        };
    }
}
