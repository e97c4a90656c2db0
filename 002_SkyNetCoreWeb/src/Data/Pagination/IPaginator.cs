/*
 * Contract for cutting a list into one page, optionally mapping items to DTOs.
 */
namespace Sky.NetCore.Web.Data.Pagination;

public interface IPaginator<T>
{
    public PaginatedResult<T> Paginate();

    public PaginatedResult<TDto> Paginate<TDto>(Func<T, TDto> convertToDtoDelegate);
}
