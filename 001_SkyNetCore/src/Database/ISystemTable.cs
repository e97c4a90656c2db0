namespace Sky.NetCore.Database;

/// <summary>
/// Marks a reference type whose rows the migrator rebuilds from code into a system table.
/// </summary>
public interface ISystemTable
{
}
