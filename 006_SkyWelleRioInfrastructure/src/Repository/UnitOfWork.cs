using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Infrastructure;

namespace Sky.NetCore.Repository;

/// <summary>
/// One scoped context per request: every repository it hands out shares its change tracker, so
/// one SaveChanges stores all that the command changed.
/// </summary>
public class UnitOfWork : IUnitOfWork
{
    private readonly DravelixDomainContext _context;
    private IDbContextTransaction? _transaction;

    public UnitOfWork(DravelixDomainContext context)
    {
        _context = context;
    }

    public IRepository<TEntity> Repository<TEntity>() where TEntity : class, IAggregateRoot => new Repository<TEntity>(_context);

    public int SaveChanges() => _context.SaveChanges();

    public Task<int> SaveChangesAsync(CancellationToken cancellationToken) => _context.SaveChangesAsync(cancellationToken);

    /// <summary>
    /// The transaction calls run through the context's execution strategy. Under a retrying
    /// strategy (ApplicationDbContextFactory) EF refuses saves inside such a transaction, so
    /// commands rely on the one SaveChanges after them instead; nothing opens one today.
    /// </summary>
    public void CreateTransaction()
        => _transaction = _context.Database.CreateExecutionStrategy().Execute(() => _context.Database.BeginTransaction());

    public void CommitTransaction()
        => _context.Database.CreateExecutionStrategy().Execute(() => { _transaction?.Commit(); EndTransaction(); });

    public void Rollback()
        => _context.Database.CreateExecutionStrategy().Execute(() => { _transaction?.Rollback(); EndTransaction(); });

    private void EndTransaction()
    {
        _transaction?.Dispose();
        _transaction = null;
    }

    /// <summary>
    /// The context belongs to the request scope, which disposes it; only an open transaction is
    /// ended here.
    /// </summary>
    public void Dispose() => EndTransaction();
}
