/*
 * Describes a query as a filter, eager-load includes given as expressions or path strings, an
 * ordered list of sort keys each with a direction, and Skip/Take paging.
 */
using System.Linq.Expressions;

namespace Sky.NetCore.Repository.Interfaces;

public enum OrderByType
{
    Ascending,
    Decending
}

public interface ISpecification<T>
{
    Expression<Func<T, bool>> Criteria { get; }

    List<Expression<Func<T, object>>> Includes { get; }

    List<string> IncludeStrings { get; }
    List<KeyValuePair<OrderByType, Expression<Func<T, object>>>> OrderByList { get; }

    int Take { get; }

    int Skip { get; }

    bool IsPagingEnabled { get; }

    bool IsSatisfiedBy(T entity);
}
