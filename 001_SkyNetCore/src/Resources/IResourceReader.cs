/*
 * Reads every resource of a localizable type T.
 */
namespace Sky.NetCore.Resources;

public interface IResourceReader<T> where T : ILocalizable
{
    IEnumerable<T> GetAll();
}
