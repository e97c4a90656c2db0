namespace Sky.NetCore.Repository.Interfaces;

/// <summary>
/// Base of the data service interfaces an IDataServiceProvider hands out.
/// </summary>
public interface IDataService
{
}

/// <summary>
/// Base class of the concrete data services behind an IDataService interface.
/// </summary>
public abstract class DataService : IDataService
{
}
