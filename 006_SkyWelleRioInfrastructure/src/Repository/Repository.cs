using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Infrastructure;

namespace Sky.NetCore.Repository;

/// <summary>
/// Tracked entities of the one scoped context. Nothing here saves: the unit of work does, once
/// the command has succeeded.
/// </summary>
public class Repository<TEntity> : IRepository<TEntity> where TEntity : class, IAggregateRoot
{
    private readonly DravelixDomainContext _context;

    public Repository(DravelixDomainContext context)
    {
        _context = context;
    }

    private DbSet<TEntity> Set => _context.Set<TEntity>();

    public IEnumerable<TEntity> Find(ISpecification<TEntity> specification) => SpecificationEvaluator.Apply(Set, specification).ToList();

    public void Add(TEntity entity) => Set.Add(entity);

    public void AddRange(IEnumerable<TEntity> entities) => Set.AddRange(entities);

    public void Remove(TEntity entity) => Set.Remove(entity);

    public void RemoveRange(IEnumerable<TEntity> entities) => Set.RemoveRange(entities);

    public void Update(TEntity entity) => Set.Update(entity);

    public bool Contains(ISpecification<TEntity>? specification = default)
        => specification?.Criteria == null ? Set.Any() : Set.Any(specification.Criteria);

    public bool Contains(Expression<Func<TEntity, bool>> predicate) => Set.Any(predicate);

    public int Count(ISpecification<TEntity>? specification = default)
        => specification?.Criteria == null ? Set.Count() : Set.Count(specification.Criteria);

    public int Count(Expression<Func<TEntity, bool>> predicate) => Set.Count(predicate);

    public Id GetNextId(Expression<Func<TEntity, int>> idSelector) => GetNextId(idSelector, null);

    /// <summary>
    /// Max + 1 over the stored rows that match and the rows added in this unit of work but not
    /// saved yet, so two adds in one command get two ids; no row gives 1.
    /// </summary>
    public Id GetNextId(Expression<Func<TEntity, int>> idSelector, Expression<Func<TEntity, bool>>? condition)
    {
        var rows = condition == null ? Set.AsNoTracking() : Set.AsNoTracking().Where(condition);
        var toInt = idSelector.Compile();
        var matches = condition?.Compile();
        var added = _context.ChangeTracker.Entries<TEntity>()
            .Where(e => e.State == EntityState.Added)
            .Select(e => e.Entity)
            .Where(e => matches == null || matches(e))
            .Select(toInt);

        return Id.Of(StoredIds(rows, idSelector).Concat(added).DefaultIfEmpty(0).Max() + 1);
    }

    /// <summary>
    /// An Id-typed key reaches int through its implicit operator, which the database cannot run:
    /// such a key is read as it is and turned into int here.
    /// </summary>
    private static IEnumerable<int> StoredIds(IQueryable<TEntity> rows, Expression<Func<TEntity, int>> idSelector)
    {
        if (idSelector.Body is not UnaryExpression { NodeType: ExpressionType.Convert } convert || convert.Operand.Type == typeof(int))
            return rows.Select(idSelector).ToList();

        var key = Expression.Lambda<Func<TEntity, object>>(Expression.Convert(convert.Operand, typeof(object)), idSelector.Parameters);
        var value = Expression.Parameter(typeof(object));
        var keyToInt = Expression.Lambda<Func<object, int>>(convert.Update(Expression.Convert(value, convert.Operand.Type)), value).Compile();
        return rows.Select(key).ToList().Select(keyToInt);
    }
}
