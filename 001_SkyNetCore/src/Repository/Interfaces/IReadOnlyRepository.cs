/*
 * Read-only entity access as IQueryable, either every entity or those a specification selects, so
 * callers can compose further.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.NetCore.Repository.Interfaces;

public interface IReadOnlyRepository<TEntity> where TEntity : class, IEntity
{
    public IQueryable<TEntity> GetAll();

    public IQueryable<TEntity> Find(ISpecification<TEntity> specification);
}
