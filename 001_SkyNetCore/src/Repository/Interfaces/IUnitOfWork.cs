/*
 * Groups repository access, saving, and explicit transaction begin, commit and rollback behind one
 * disposable unit.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.NetCore.Repository.Interfaces;

public interface IUnitOfWork : IDisposable
{
    IRepository<TEntity> Repository<TEntity>() where TEntity : class, IAggregateRoot;

    int SaveChanges();
    
    Task<int> SaveChangesAsync(CancellationToken cancellationToken);
    
    void CreateTransaction();

    void CommitTransaction();

    void Rollback();
}
