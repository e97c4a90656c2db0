/*
 * Writes each entry from an EnumerationResourceReader into a table through IDatabaseAdapter, with
 * one select and then one insert or update per entry, and reports the outcome as a bool instead of
 * throwing.
 */
using Sky.NetCore.Database;
using Sky.NetCore.Model;

namespace Sky.NetCore.Resources;

/// <summary>
/// Upserts the entries of an Enumeration into its table, keyed on the ID column. Rows are never
/// deleted.
/// </summary>
public class EnumerationResourceBuilder<T> : IResourceBuilder where T : Enumeration
{
    private string TableName { get; }
    private IDatabaseAdapter DatabaseAdapter { get; }
    private EnumerationResourceReader<T> ResourceReader { get; }

    public EnumerationResourceBuilder(string tableName, IDatabaseAdapter databaseAdapter, EnumerationResourceReader<T> resourceReader)
    {
        TableName = tableName;
        DatabaseAdapter = databaseAdapter;
        ResourceReader = resourceReader;
    }

    public bool BuildDatabaseTable()
    {
        try
        {
            foreach (var item in ResourceReader.GetAll())
            {
                // Column names come from each entry and the table name from the constructor; both
                // are placed into the SQL text, while the values travel as parameters.
                var idField = item.GetIdDatabaseField();
                var nameField = item.GetNameDatabaseField();
                var nameAlternateField = item.GetNameAlternateDatabaseField();
                var parameters = new Dictionary<string, object>
                {
                    ["@id"] = item.ID.Value,
                    ["@name"] = item.Name,
                    ["@nameAlternate"] = item.NameAlternate
                };

                // ExecuteScalar yields null when no row has this ID, which chooses the insert.
                // Example: an entry with ID 3 and no row 3 is inserted; on the next run that row
                // exists and only its names are updated.
                var exists = DatabaseAdapter.ExecuteScalarCommand($"Select {idField} From {TableName} Where {idField} = @id", parameters);
                var command = exists == null
                    ? $"Insert into {TableName} ({idField}, {nameField}, {nameAlternateField}) Values (@id, @name, @nameAlternate)"
                    : $"Update {TableName} set {nameField} = @name, {nameAlternateField} = @nameAlternate Where {idField} = @id";
                DatabaseAdapter.ExecuteNonQueryCommand(command, parameters);
            }

            return true;
        }
        catch (System.Exception)
        {
            // Any failure ends the loop and returns false; rows written before it stay written
            // unless an enclosing transaction rolls them back.
            return false;
        }
    }
}
