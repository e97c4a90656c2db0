/*
 * Abstracts one database connection: opening and closing it, enlisting it in a transaction,
 * running raw SQL as scalar, table or non-query commands, and reading schema facts such as foreign
 * keys, columns by table or data type, primary keys, identity columns and whether tables,
 * functions or procedures exist. Its trigger methods list, drop and add triggers, the add taking
 * the TriggerAction set that fires the trigger, so audit-log triggers can be managed through the
 * same adapter.
 */
using Sky.NetCore.AuditLog;
using System.Data;

namespace Sky.NetCore.Database;

public interface IDatabaseAdapter
{
    DatabaseEngine DatabaseEngine { get; }

    string ConnectionString { get; }

    string DatabaseName { get; }

    string ServerName { get; }

    void OpenConnection();

    void CloseConnection();

    void EnlistTransaction();

    /// <summary>
    /// In each raw-SQL overload commandTimeOut defaults to 300 when the caller omits it.
    /// </summary>
    object ExecuteScalarCommand(string commandText, int? commandTimeOut = 300);

    DataTable ExecuteDataAdapterCommand(string commandText, int? commandTimeOut = 300);

    void ExecuteNonQueryCommand(string commandText, int? commandTimeOut = 300);

    /// <summary>
    /// Runs commandText with its values bound as named parameters (key "@name", value; null is
    /// sent as NULL).
    /// </summary>
    object ExecuteScalarCommand(string commandText, Dictionary<string, object> parameters, int? commandTimeOut = 300);

    /// <summary>
    /// Binds parameters the same way as the parameterised ExecuteScalarCommand above, but returns
    /// nothing.
    /// </summary>
    void ExecuteNonQueryCommand(string commandText, Dictionary<string, object> parameters, int? commandTimeOut = 300);

    List<ForeignKey> GetAllForignKeys(string schemaName);

    List<ForeignKey> GetForignKeysByTableName(string tableName, bool includeReferencingRelations, string schemaName);

    List<string> GetTableColumns(string tableName, bool includeComputedColumns, string schemaName);

    List<Column> GetColumnsByDataType(string schemaName, ColumnType columnType);

    List<string> GetTablePrimaryKeys(string tableName, string schemaName);

    /// <summary>
    /// Batch form of GetTablePrimaryKeys, returning key column lists for several tables in one
    /// dictionary.
    /// </summary>
    Dictionary<string, List<string>> GetTablesPrimaryKeys(List<string> tableNamesList, string schemaName);

    bool IsIdentityColumn(string tableName, string columnName, string schemaName);

    bool TableExists(string tableName, string schemaName);

    bool FunctionExists(string functionName);

    bool ProcedureExists(string procedureName);

    List<string> GetTriggers();

    void DropTrigger(string triggerName);

    void AddTrigger(string tableName, string triggerName, string triggerText, List<TriggerAction> triggerActions, string schemaName);
}
