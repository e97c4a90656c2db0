namespace Sky.NetCore.Web.Data.LoadOptions;

/// <summary>
/// Holds the load options of a request, read as options.PageIndex and options.PageSize.
/// </summary>
public class LoadOptionsBase<T>
{
    public T options { get; set; } = default!;
}
