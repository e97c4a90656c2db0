/*
 * Disposable factory that returns a data service, typed by its interface and concrete class.
 */
namespace Sky.NetCore.Repository.Interfaces;

public interface IDataServiceProvider : IDisposable
{
    public TDataServiceInterface DataService<TDataServiceInterface, TDataService>()
        where TDataServiceInterface : IDataService
        where TDataService : DataService;
}
