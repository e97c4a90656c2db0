/*
 * Writes the entries the reader returns into a system table, one row at a time. For each entry it
 * looks the key up in the table: if no row comes back it inserts the whole row, and if one does it
 * updates every non-key column. The column list is built once, by reflection over T's properties.
 * The same set of name-to-value parameters serves both the lookup and the write.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using Sky.NetCore.Database;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Resources;

/// <summary>
/// Upserts the rows of a system table keyed on one column. The columns are T's public string,
/// bool, int and Id properties (an Id written as its Value), less the [NotMapped] ones. Rows are
/// never deleted.
/// </summary>
public class SystemTableResourceBuilder<T> : IResourceBuilder where T : ILocalizable, ISystemTable
{
    private IDatabaseAdapter DatabaseAdapter { get; }
    private SystemTableResourceReader<T> ResourceReader { get; }
    private string TableName { get; }
    private string KeyColumnName { get; }

    public SystemTableResourceBuilder(IDatabaseAdapter databaseAdapter, SystemTableResourceReader<T> resourceReader, string tableName, string keyColumnName)
    {
        DatabaseAdapter = databaseAdapter;
        ResourceReader = resourceReader;
        TableName = tableName;
        KeyColumnName = keyColumnName;
    }

    public bool BuildDatabaseTable()
    {
        try
        {
            var columns = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetCustomAttribute<NotMappedAttribute>() == null)
                .Where(p => p.PropertyType == typeof(string) || p.PropertyType == typeof(bool)
                         || p.PropertyType == typeof(int) || p.PropertyType == typeof(Id))
                .ToList();
            // The key column is left out of the Set list and appears only in the Where clause, so
            // an update never changes a row's key.
            var otherColumns = columns.Where(p => p.Name != KeyColumnName).ToList();

            foreach (var item in ResourceReader.GetAll())
            {
                // Each parameter is named "@" plus the property name, matching the column names in
                // the SQL below; a Code property, for example, becomes @Code.
                var parameters = columns.ToDictionary(p => "@" + p.Name, p => ColumnValue(p.GetValue(item)));

                var exists = DatabaseAdapter.ExecuteScalarCommand($"Select {KeyColumnName} From {TableName} Where {KeyColumnName} = @{KeyColumnName}", parameters);
                // A null scalar is read as "no row with this key", which selects the insert.
                var command = exists == null
                    ? $"Insert into {TableName} ({string.Join(", ", columns.Select(p => p.Name))}) Values ({string.Join(", ", columns.Select(p => "@" + p.Name))})"
                    : $"Update {TableName} set {string.Join(", ", otherColumns.Select(p => p.Name + " = @" + p.Name))} Where {KeyColumnName} = @{KeyColumnName}";
                DatabaseAdapter.ExecuteNonQueryCommand(command, parameters);
            }

            return true;
        }
        catch (System.Exception)
        {
            // Any failure ends the loop, whether in reflection, in reading the entries or in the
            // SQL, and the caller learns only false, not which entry failed.
            return false;
        }
    }

    private static object ColumnValue(object value) => value is Id id ? id.Value : value;
}
