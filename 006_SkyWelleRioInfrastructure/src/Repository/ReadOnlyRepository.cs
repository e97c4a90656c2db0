using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Infrastructure;

namespace Sky.NetCore.Repository;

/// <summary>
/// Untracked queries on the request's context: what they return is a copy, and changing it
/// changes nothing in the database.
/// </summary>
public class ReadOnlyRepository<TEntity> : IReadOnlyRepository<TEntity> where TEntity : class, IEntity
{
    private readonly DravelixDomainContext _context;

    public ReadOnlyRepository(DravelixDomainContext context)
    {
        _context = context;
    }

    public IQueryable<TEntity> GetAll() => _context.Set<TEntity>().AsNoTracking();

    public IQueryable<TEntity> Find(ISpecification<TEntity> specification) => SpecificationEvaluator.Apply(GetAll(), specification);
}
