/*
 * Holds the parts of a query that a repository applies: a filter, eager-load paths as expressions
 * or strings, sort keys and paging. Subclasses fill these through the protected helpers, and
 * IsSatisfiedBy tests one entity against the filter in memory.
 */
using System.Linq.Expressions;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.NetCore.Repository;

/// <summary>
/// Base of the specifications: the criteria, the includes, the order and the paging a repository applies.
/// </summary>
public class Specification<T> : ISpecification<T>
{
    /// <summary>
    /// Leaves Criteria null, which IsSatisfiedBy treats as matching every entity.
    /// </summary>
    public Specification()
    {
    }

    public Specification(Expression<Func<T, bool>> criteria)
    {
        Criteria = criteria;
    }

    public Expression<Func<T, bool>> Criteria { get; protected set; }

    public List<Expression<Func<T, object>>> Includes { get; } = new();

    public List<string> IncludeStrings { get; } = new();

    public List<KeyValuePair<OrderByType, Expression<Func<T, object>>>> OrderByList { get; } = new();

    public int Take { get; private set; }

    public int Skip { get; private set; }

    public bool IsPagingEnabled { get; private set; }

    /// <summary>
    /// Compiles the expression on each call, so testing many entities repeats the compile for each
    /// one.
    /// </summary>
    public bool IsSatisfiedBy(T entity) => Criteria == null || Criteria.Compile()(entity);

    protected void AddInclude(Expression<Func<T, object>> includeExpression) => Includes.Add(includeExpression);

    protected void AddInclude(string includePath) => IncludeStrings.Add(includePath);

    protected void AddOrderBy(OrderByType orderByType, Expression<Func<T, object>> keySelector)
        => OrderByList.Add(new KeyValuePair<OrderByType, Expression<Func<T, object>>>(orderByType, keySelector));

    /// <summary>
    /// Paging stays off until this is called; before then Skip and Take are 0, and IsPagingEnabled
    /// is the flag to test.
    /// </summary>
    protected void ApplyPaging(int skip, int take)
    {
        Skip = skip;
        Take = take;
        IsPagingEnabled = true;
    }
}
