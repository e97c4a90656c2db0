/*
 * Builds a database table of resources, returning a bool.
 */
namespace Sky.NetCore.Resources;

public interface IResourceBuilder
{
    bool BuildDatabaseTable();
}
