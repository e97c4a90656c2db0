/*
 * Lets an object report whether it matches a given search string.
 */
namespace Sky.NetCore.Model.Interfaces;
public interface ISearchable
{
    bool match(string searchString);
}
