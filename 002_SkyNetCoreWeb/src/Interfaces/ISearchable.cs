/*
 * Lets a type report whether it matches a free-text search string.
 */
namespace Sky.NetCore.Web.Interfaces;
public interface ISearchable
{
    public bool Match(string searchString);
}
