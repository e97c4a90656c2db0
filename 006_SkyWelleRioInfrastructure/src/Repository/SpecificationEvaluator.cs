using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.NetCore.Repository;

/// <summary>
/// Applies a specification to a query in this order: criteria, includes, include paths, order,
/// paging.
/// </summary>
public static class SpecificationEvaluator
{
    public static IQueryable<T> Apply<T>(IQueryable<T> query, ISpecification<T> specification) where T : class
    {
        if (specification.Criteria != null)
            query = query.Where(specification.Criteria);

        query = specification.Includes.Aggregate(query, (current, include) => current.Include(include));
        query = specification.IncludeStrings.Aggregate(query, (current, path) => current.Include(path));

        // The first entry orders, the later ones break ties.
        IOrderedQueryable<T>? ordered = null;
        foreach (var (orderByType, keySelector) in specification.OrderByList)
        {
            var descending = orderByType == OrderByType.Decending;
            ordered = ordered == null
                ? (descending ? query.OrderByDescending(keySelector) : query.OrderBy(keySelector))
                : (descending ? ordered.ThenByDescending(keySelector) : ordered.ThenBy(keySelector));
        }
        query = ordered ?? query;

        if (specification.IsPagingEnabled)
            query = query.Skip(specification.Skip).Take(specification.Take);

        return query;
    }
}
