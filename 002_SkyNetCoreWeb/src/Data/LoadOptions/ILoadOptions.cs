using DevExtreme.AspNet.Data;

namespace Sky.NetCore.Web.Data.LoadOptions;

/// <summary>
/// Types that carry DevExtreme load options for returning part of a list.
/// </summary>
public interface ILoadOptions<T>
{
    /// <summary>
    /// This property carries the loaded options from DevExtreme and is used to load a partial list. The Validate method of T is expected to be called in the body of the controller's action beforehand.
    /// </summary>
    public LoadOptionsBase<T> LoadOptions { get; set; }
}
