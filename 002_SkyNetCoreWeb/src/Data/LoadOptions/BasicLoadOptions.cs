namespace Sky.NetCore.Web.Data.LoadOptions;

/// <summary>
/// Plain paging options of a list request; PageIndex is one-based, and both must be above 0.
/// </summary>
public class BasicLoadOptions
{
    public int PageIndex { get; set; }
    public int PageSize { get; set; }
}
