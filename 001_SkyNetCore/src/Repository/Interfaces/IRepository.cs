/*
 * Writes and queries aggregate roots: find by specification; add, remove and update single items
 * or ranges; count and test existence by specification or predicate; and get the next Id from an
 * integer id selector, optionally under a condition.
 */
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using System.Linq.Expressions;

namespace Sky.NetCore.Repository.Interfaces;

public interface IRepository<TEntity> where TEntity : class, IAggregateRoot
{
    IEnumerable<TEntity> Find(ISpecification<TEntity> specification);

    void Add(TEntity entity);
    
    void AddRange(IEnumerable<TEntity> entities);

    void Remove(TEntity entity);
        
    void RemoveRange(IEnumerable<TEntity> entities);
    
    void Update(TEntity entity);

    /// <summary>
    /// The specification is optional and defaults to null.
    /// </summary>
    bool Contains(ISpecification<TEntity>? specification = default);
    
    bool Contains(Expression<Func<TEntity, bool>> predicate);

    int Count(ISpecification<TEntity>? specification = default);

    int Count(Expression<Func<TEntity, bool>> predicate);

    Id GetNextId(Expression<Func<TEntity, int>> idSelector);

    Id GetNextId(Expression<Func<TEntity, int>> idSelector, Expression<Func<TEntity, bool>>? condition);
}
