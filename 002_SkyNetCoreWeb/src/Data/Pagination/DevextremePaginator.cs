/*
 * Cuts one page out of an in-memory list using the Skip and Take of a DevExtreme load request. It
 * reports the whole list's count and a one-based page number derived from those two values.
 */
using DevExtreme.AspNet.Data;

namespace Sky.NetCore.Web.Data.Pagination;

/// <summary>
/// Pages a list with DevExtreme's Skip and Take; a Take of 0 means the rest of the list.
/// </summary>
public class DevextremePaginator<T> : IPaginator<T>
{
    private readonly List<T> _list;
    private readonly DataSourceLoadOptionsBase _loadOptions;

    public DevextremePaginator(List<T> list, DataSourceLoadOptionsBase loadOptions)
    {
        _list = list;
        _loadOptions = loadOptions;
    }

    public PaginatedResult<T> Paginate() => Paginate(item => item);

    public PaginatedResult<TDto> Paginate<TDto>(Func<T, TDto> convertToDtoDelegate)
    {
        IEnumerable<T> page = _list.Skip(_loadOptions.Skip);
        if (_loadOptions.Take > 0)
            page = page.Take(_loadOptions.Take);

        // The page index is rounded down: Skip 45 with Take 20 gives 45/20+1 = 3. With no Take,
        // the rest of the list is one page, reported as page 1 with PageSize 0.
        return new PaginatedResult<TDto>
        {
            Data = page.Select(convertToDtoDelegate).ToList(),
            TotalCount = _list.Count,
            PageIndex = _loadOptions.Take > 0 ? _loadOptions.Skip / _loadOptions.Take + 1 : 1,
            PageSize = _loadOptions.Take,
        };
    }
}
