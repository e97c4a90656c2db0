/*
 * Wraps one SqlConnection to run text commands, read SQL Server catalog metadata (routines,
 * foreign keys, columns, primary keys, identity, tables, triggers) and create or drop triggers.
 * Every query goes through CreateCommand, which binds the held connection, the timeout and the
 * parameters. Result sets then go through Fill into a DataTable, and single values through
 * ExecuteScalar. Schema filters travel as @schemaName, where DBNull turns the filter off inside
 * the SQL. Fill-based reads open a closed connection for the read and close it again, while the
 * scalar and non-query paths need the connection already open, through the constructor flag or
 * OpenConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.SqlClient;
using System.Transactions;
using Sky.NetCore.AuditLog;

namespace Sky.NetCore.Database
{
    /// <summary>
    /// SQL Server implementation of IDatabaseAdapter over one connection, the twin of
    /// MySQLDatabaseAdapter. Unlike MySQL, a schemaName argument narrows the metadata queries; a
    /// null or blank schemaName means every schema.
    /// </summary>
    public class MSSQLDatabaseAdapter : IDatabaseAdapter
    {
        /// <summary>
        /// In seconds. Passing null to the Execute* methods gives 0, no time limit.
        /// </summary>
        private const int CommandTimeOut = 300;

        /// <summary>
        /// Fixed engine tag that does not depend on the connection or its string.
        /// </summary>
        public DatabaseEngine DatabaseEngine => DatabaseEngine.MSSQL_SERVER;

        /// <summary>
        /// Set once in a constructor and exposed read-only: with the parts constructor it holds the
        /// builder's output, with the SqlConnection constructor the connection's own string.
        /// </summary>
        private string _connectionString { get; set; }
        public string ConnectionString => _connectionString;

        private string _databaseName { get; set; }
        public string DatabaseName => _databaseName;

        private string _ServerName { get; set; }
        public string ServerName => _ServerName;

        /// <summary>
        /// This initial instance is kept only by the constructor that builds the string from parts;
        /// the SqlConnection constructor replaces it with the given connection, and every command
        /// shares whichever one is held.
        /// </summary>
        private SqlConnection _dBConnection = new SqlConnection();

        /// <summary>
        /// Builds the connection string from its parts without opening it; empty credentials are
        /// allowed, so the string can serve as a key for the database.
        /// </summary>
        public MSSQLDatabaseAdapter(string serverName, string databaseName, string loginName, string loginPassword, bool openTheConnection)
        {
            // Server and database names are stored as given, not read back from the built string.
            _ServerName = serverName;
            _databaseName = databaseName;
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = serverName,
                InitialCatalog = databaseName,
                UserID = loginName,
                Password = loginPassword,
                PersistSecurityInfo = true
            };
            _connectionString = builder.ConnectionString;
            _dBConnection.ConnectionString = _connectionString;
            // With true, bad credentials or an unreachable server surface here; with false,
            // nothing touches the server until OpenConnection or a Fill-based read.
            if (openTheConnection)
                OpenConnection();
        }

        public MSSQLDatabaseAdapter(string connectionString, bool openTheConnection)
            : this(new SqlConnection(connectionString), openTheConnection)
        {
        }

        public MSSQLDatabaseAdapter(SqlConnection connection, bool openTheConnection)
        {
            _dBConnection = connection;
            _connectionString = connection.ConnectionString;
            // DataSource and InitialCatalog are parsed back from the string, so both come out as
            // empty strings when the string omits them.
            var builder = new SqlConnectionStringBuilder(_connectionString);
            _ServerName = builder.DataSource;
            _databaseName = builder.InitialCatalog;
            if (openTheConnection)
                OpenConnection();
        }

        public void OpenConnection()
        {
            // A call while the connection is already open does nothing, so it can be called before
            // each ExecuteScalar or ExecuteNonQuery path, which need an open connection.
            if (!(_dBConnection.State == ConnectionState.Open))
                _dBConnection.Open();
        }

        public void CloseConnection()
        {
            _dBConnection.Close();
        }

        public void EnlistTransaction()
        {
            // Joins the ambient System.Transactions transaction, so later commands on this
            // connection commit or roll back with the surrounding TransactionScope.
            _dBConnection.EnlistTransaction(Transaction.Current);
        }

        public DataTable ExecuteDataAdapterCommand(string commandText, int? commandTimeOut = CommandTimeOut)
        {
            return Fill(CreateCommand(commandText, commandTimeOut));
        }

        public void ExecuteNonQueryCommand(string commandText, int? commandTimeOut = CommandTimeOut)
        {
            // Unlike the Fill path, ExecuteNonQuery needs the connection already open.
            CreateCommand(commandText, commandTimeOut).ExecuteNonQuery();
        }

        public object ExecuteScalarCommand(string commandText, int? commandTimeOut = CommandTimeOut)
        {
            return CreateCommand(commandText, commandTimeOut).ExecuteScalar();
        }

        public object ExecuteScalarCommand(string commandText, Dictionary<string, object> parameters, int? commandTimeOut = CommandTimeOut)
        {
            // Dictionary keys become the parameter names, so they carry the @ used in the text,
            // e.g. ["@id"] = 5 binds @id.
            return CreateCommand(commandText, commandTimeOut, ToParameters(parameters)).ExecuteScalar();
        }

        public void ExecuteNonQueryCommand(string commandText, Dictionary<string, object> parameters, int? commandTimeOut = CommandTimeOut)
        {
            CreateCommand(commandText, commandTimeOut, ToParameters(parameters)).ExecuteNonQuery();
        }

        public bool FunctionExists(string functionName)
        {
            // Matches by routine name in the current catalog across all schemas; ExecuteScalar
            // gives null when no row comes back, which becomes false.
            string commandText = "SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'FUNCTION' AND ROUTINE_CATALOG = @databaseName and ROUTINE_NAME = @functionName";
            return Scalar(commandText, new SqlParameter("@databaseName", _databaseName), new SqlParameter("@functionName", functionName)) != null;
        }

        public bool ProcedureExists(string procedureName)
        {
            string commandText = "SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_CATALOG = @databaseName and ROUTINE_NAME = @procedureName";
            return Scalar(commandText, new SqlParameter("@databaseName", _databaseName), new SqlParameter("@procedureName", procedureName)) != null;
        }

        public List<ForeignKey> GetAllForignKeys(string schemaName)
        {
            // A null table name drops the table filter, so every key in the schema, or in all
            // schemas when schemaName is blank, is returned.
            return GetForeignKeys(null, false, schemaName);
        }

        public List<ForeignKey> GetForignKeysByTableName(string tableName, bool includeReferencingRelations, string schemaName)
        {
            return GetForeignKeys(tableName, includeReferencingRelations, schemaName);
        }

        /// <summary>
        /// One row per key column, in column order; the last column of a key is its target column.
        /// </summary>
        private List<ForeignKey> GetForeignKeys(string tableName, bool includeReferencingRelations, string schemaName)
        {
            // Joins each constraint to its column pairs, so a composite key yields one row per
            // pair; OBJECT_NAME gives bare table names without their schema.
            string commandText = "select fk.name as FKName, OBJECT_NAME(fk.parent_object_id) as ParentTable, OBJECT_NAME(fk.referenced_object_id) as ReferencedTable,";
            // Only CASCADE (action 1) counts as true; NO ACTION, SET NULL and SET DEFAULT all map
            // to 0.
            commandText += " case when fk.delete_referential_action = 1 then 1 else 0 end as CascadeDelete,";
            commandText += " case when fk.update_referential_action = 1 then 1 else 0 end as CascadeUpdate,";
            commandText += " COL_NAME(fkc.parent_object_id, fkc.parent_column_id) as ParentColumnName,";
            commandText += " COL_NAME(fkc.referenced_object_id, fkc.referenced_column_id) as ReferencedColumnName";
            commandText += " from sys.foreign_keys fk inner join sys.foreign_key_columns fkc on fkc.constraint_object_id = fk.object_id";
            // The filter uses the constraint's schema, which is the schema of the referencing
            // table.
            commandText += " where (@schemaName is null or SCHEMA_NAME(fk.schema_id) = @schemaName)";
            if (tableName != null)
            {
                commandText += " and (OBJECT_NAME(fk.parent_object_id) = @tableName";
                // Also returns keys where this table is the referenced one, so a caller can find
                // the tables that point at it.
                if (includeReferencingRelations)
                    commandText += " or OBJECT_NAME(fk.referenced_object_id) = @tableName";
                commandText += ")";
            }
            // Ordering by key name keeps the rows of one key together, and constraint_column_id
            // keeps its columns in declared order, which the details list below inherits.
            commandText += " order by fk.name, fkc.constraint_column_id";
            // @tableName is always bound, as DBNull when no table is given; the text refers to it
            // only when a table filter was appended.
            var table = Fill(CreateCommand(commandText, CommandTimeOut, new[] { SchemaParameter(schemaName), new SqlParameter("@tableName", (object)tableName ?? DBNull.Value) }));

            var foreignKeysList = new List<ForeignKey>();
            foreach (DataRow row in table.Rows)
            {
                var name = (string)row["FKName"];
                // The linear lookup groups rows into one ForeignKey per name; the first row of a
                // key supplies its table names and cascade flags.
                var foreignKey = foreignKeysList.FirstOrDefault(key => key.ForeignKeyName == name);
                if (foreignKey == null)
                {
                    foreignKey = new ForeignKey
                    {
                        ForeignKeyName = name,
                        ForeignKeyTableName = (string)row["ParentTable"],
                        PrimaryTableName = (string)row["ReferencedTable"],
                        CascadeDelete = Convert.ToBoolean(row["CascadeDelete"]),
                        CascadeUpdate = Convert.ToBoolean(row["CascadeUpdate"])
                    };
                    foreignKeysList.Add(foreignKey);
                }
                foreignKey.ForeignKeyDetails.Add(new ForeignKeyDetail
                {
                    ForeignKeyName = name,
                    ForeignKeyColumnName = (string)row["ParentColumnName"],
                    PrimaryColumnName = (string)row["ReferencedColumnName"]
                });
                // Overwritten on each row, so after the loop it holds the last pair's parent
                // column. Example: FK_Line over OrderId then LineNo ends with LineNo.
                foreignKey.TargetColumnName = (string)row["ParentColumnName"];
            }
            return foreignKeysList;
        }

        public List<Column> GetColumnsByDataType(string schemaName, ColumnType columnType)
        {
            var types = new List<SqlColumnType>();
            // Maps the portable ColumnType onto the SQL Server types that can store it, e.g.
            // DATETIME covers datetime and datetime2; a ColumnType not listed leaves the list
            // empty.
            if (columnType.ID == ColumnType.BOOLEAN.ID) types.Add(SqlColumnType.BIT);
            else if (columnType.ID == ColumnType.DATE.ID) types.Add(SqlColumnType.DATE);
            else if (columnType.ID == ColumnType.DATETIME.ID) types.AddRange(new[] { SqlColumnType.DATETIME, SqlColumnType.DATETIME2 });
            else if (columnType.ID == ColumnType.TIME.ID) types.Add(SqlColumnType.TIME);
            else if (columnType.ID == ColumnType.STRING.ID) types.AddRange(new[] { SqlColumnType.VARCHAR, SqlColumnType.CHAR, SqlColumnType.NVARCHAR, SqlColumnType.NCHAR });
            else if (columnType.ID == ColumnType.INTEGER.ID) types.AddRange(new[] { SqlColumnType.TINYINT, SqlColumnType.SMALLINT, SqlColumnType.INT, SqlColumnType.BIGINT });
            else if (columnType.ID == ColumnType.DECIMAL.ID) types.AddRange(new[] { SqlColumnType.DECIMAL, SqlColumnType.MONEY });
            else if (columnType.ID == ColumnType.FLOAT.ID) types.AddRange(new[] { SqlColumnType.FLOAT, SqlColumnType.REAL });
            else if (columnType.ID == ColumnType.BINARY.ID) types.Add(SqlColumnType.VARBINARY);

            var parameters = new List<SqlParameter> { SchemaParameter(schemaName), new SqlParameter("@databaseName", _databaseName) };
            var names = new List<string>();
            // One parameter per type name, lowercased to match DATA_TYPE. Example: INTEGER yields
            // @type0 to @type3 bound to tinyint, smallint, int and bigint.
            for (int index = 0; index < types.Count; index++)
            {
                names.Add("@type" + index);
                parameters.Add(new SqlParameter("@type" + index, types[index].Name.ToLower()));
            }
            string commandText = "select TABLE_NAME as TableName, COLUMN_NAME as ColumnName from INFORMATION_SCHEMA.COLUMNS";
            commandText += " where TABLE_CATALOG = @databaseName and (@schemaName is null or TABLE_SCHEMA = @schemaName)";
            // With no types the list becomes in (''), so the query stays valid and returns no
            // rows.
            commandText += " and DATA_TYPE in (" + (names.Count == 0 ? "''" : string.Join(",", names)) + ")";
            var table = Fill(CreateCommand(commandText, CommandTimeOut, parameters.ToArray()));
            return table.Rows.Cast<DataRow>().Select(row => new Column { TableName = (string)row["TableName"], ColumnName = (string)row["ColumnName"] }).ToList();
        }

        public List<string> GetTableColumns(string tableName, bool includeComputedColumns, string schemaName)
        {
            string commandText = "select c.name as ColumnName from sys.columns c inner join sys.tables t on t.object_id = c.object_id";
            // Table names are matched without schema, so with a blank schemaName same-named tables
            // in several schemas all contribute columns.
            commandText += " where t.name = @tableName and (@schemaName is null or SCHEMA_NAME(t.schema_id) = @schemaName)";
            if (!includeComputedColumns)
                commandText += " and c.is_computed = 0";
            commandText += " order by c.column_id";
            return Strings(commandText, "ColumnName", SchemaParameter(schemaName), new SqlParameter("@tableName", tableName));
        }

        public List<string> GetTablePrimaryKeys(string tableName, string schemaName)
        {
            // The list holds the requested name, so the lookup always finds a key; a table with no
            // primary key gives an empty list.
            return GetTablesPrimaryKeys(new List<string> { tableName }, schemaName)[tableName];
        }

        public Dictionary<string, List<string>> GetTablesPrimaryKeys(List<string> tableNamesList, string schemaName)
        {
            var parameters = new List<SqlParameter> { SchemaParameter(schemaName) };
            var names = new List<string>();
            // Binds each name as @tableName0, @tableName1 and so on, so the names themselves never
            // enter the text.
            for (int index = 0; index < tableNamesList.Count; index++)
            {
                names.Add("@tableName" + index);
                parameters.Add(new SqlParameter("@tableName" + index, tableNamesList[index]));
            }
            string commandText = "select t.name as TableName, c.name as ColumnName";
            commandText += " from sys.indexes i inner join sys.index_columns ic on ic.object_id = i.object_id and ic.index_id = i.index_id";
            commandText += " inner join sys.columns c on c.object_id = ic.object_id and c.column_id = ic.column_id";
            commandText += " inner join sys.tables t on t.object_id = i.object_id";
            commandText += " where i.is_primary_key = 1 and (@schemaName is null or SCHEMA_NAME(t.schema_id) = @schemaName)";
            // An empty list becomes in (''), so no rows are read and the result dictionary is
            // empty.
            commandText += " and t.name in (" + (names.Count == 0 ? "''" : string.Join(",", names)) + ")";
            // key_ordinal puts each key's columns in declared order, and the per-table Where below
            // keeps that order.
            commandText += " order by ic.key_ordinal";
            var table = Fill(CreateCommand(commandText, CommandTimeOut, parameters.ToArray()));

            var result = new Dictionary<string, List<string>>();
            // Every distinct requested name gets an entry, empty when the table has no primary key
            // or does not exist. Rows match names case-insensitively, but the dictionary is keyed
            // by the names exactly as passed.
            foreach (var tableName in tableNamesList.Distinct())
            {
                result[tableName] = table.Rows.Cast<DataRow>()
                    .Where(row => string.Equals((string)row["TableName"], tableName, StringComparison.OrdinalIgnoreCase))
                    .Select(row => (string)row["ColumnName"]).ToList();
            }
            return result;
        }

        public bool IsIdentityColumn(string tableName, string columnName, string schemaName)
        {
            // Example: schema dbo and table Orders give OBJECT_ID('dbo.Orders'); with a blank
            // schema the bare name resolves through the connection's default schema.
            var objectName = string.IsNullOrWhiteSpace(schemaName) ? tableName : schemaName + "." + tableName;
            var result = Scalar("select COLUMNPROPERTY(OBJECT_ID(@objectName), @columnName, 'IsIdentity')",
                new SqlParameter("@objectName", objectName), new SqlParameter("@columnName", columnName));
            // COLUMNPROPERTY yields NULL, read back as DBNull, when the object or column is not
            // found, so that case gives false as well as a 0 result.
            return result != null && result != DBNull.Value && Convert.ToInt32(result) == 1;
        }

        public bool TableExists(string tableName, string schemaName)
        {
            // INFORMATION_SCHEMA.TABLES lists views as well as base tables, so a view of that name
            // also counts.
            string commandText = "select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_CATALOG = @databaseName and TABLE_NAME = @tableName and (@schemaName is null or TABLE_SCHEMA = @schemaName)";
            return Scalar(commandText, new SqlParameter("@databaseName", _databaseName), new SqlParameter("@tableName", tableName), SchemaParameter(schemaName)) != null;
        }

        public List<string> GetTriggers()
        {
            // parent_class = 1 keeps triggers on tables and views and leaves out database-level
            // DDL triggers.
            return Strings("select name as TriggerName from sys.triggers where parent_class = 1", "TriggerName");
        }

        /// <summary>
        /// Does nothing when the trigger is absent. The name goes in unquoted.
        /// </summary>
        public void DropTrigger(string triggerName)
        {
            // sys.triggers.name has no schema part, so a schema-qualified name finds no row and
            // the method returns without dropping.
            if (Scalar("select name from sys.triggers where name = @triggerName", new SqlParameter("@triggerName", triggerName)) == null)
                return;
            ExecuteNonQueryCommand("Drop Trigger " + triggerName);
        }

        /// <summary>
        /// An AFTER trigger firing on every action given; at least one action is required.
        /// </summary>
        public void AddTrigger(string tableName, string triggerName, string triggerText, List<TriggerAction> triggerActions, string schemaName)
        {
            // Checked first because an AFTER clause with no actions is not valid SQL.
            if (triggerActions.Count == 0)
                throw new System.Exception("Trigger actions must be specified");
            // Example: schema sales, table Orders, name TR_Audit and actions named INSERT and
            // UPDATE give Create TRIGGER TR_Audit ON sales.Orders AFTER INSERT, UPDATE, then the
            // body between BEGIN and END.
            var table = string.IsNullOrWhiteSpace(schemaName) ? tableName : schemaName + "." + tableName;
            string commandText = "Create TRIGGER " + triggerName + " ON " + table + " AFTER " + string.Join(", ", triggerActions.Select(action => action.Name)) + "\r\n";
            commandText += "AS\r\nBEGIN\r\n" + triggerText + "\r\nEND";
            // Sent as a batch of its own, as SQL Server requires CREATE TRIGGER to be the first
            // statement of its batch.
            ExecuteNonQueryCommand(commandText);
        }

        private static SqlParameter SchemaParameter(string schemaName)
        {
            // DBNull makes the "@schemaName is null" guard in each query true, which switches the
            // schema filter off.
            return new SqlParameter("@schemaName", string.IsNullOrWhiteSpace(schemaName) ? DBNull.Value : schemaName);
        }

        private static SqlParameter[] ToParameters(Dictionary<string, object> parameters)
        {
            // Null values become DBNull because a SqlParameter whose Value is null is not sent at
            // all.
            return parameters.Select(p => new SqlParameter(p.Key, p.Value ?? DBNull.Value)).ToArray();
        }

        private SqlCommand CreateCommand(string commandText, int? commandTimeOut, params SqlParameter[] parameters)
        {
            // Every command runs on the single held connection, so its open state and any enlisted
            // transaction apply to all calls on this adapter.
            var command = new SqlCommand
            {
                CommandTimeout = commandTimeOut ?? 0,
                CommandText = commandText,
                Connection = _dBConnection
            };
            command.Parameters.AddRange(parameters);
            return command;
        }

        private static DataTable Fill(SqlCommand command)
        {
            var table = new DataTable();
            // SqlDataAdapter.Fill opens a closed connection for the read and closes it again, and
            // leaves an open one open, so Fill-based methods work without OpenConnection.
            new SqlDataAdapter(command).Fill(table);
            return table;
        }

        private object Scalar(string commandText, params SqlParameter[] parameters)
        {
            // Always uses the default timeout; no row gives null.
            return CreateCommand(commandText, CommandTimeOut, parameters).ExecuteScalar();
        }

        private List<string> Strings(string commandText, string column, params SqlParameter[] parameters)
        {
            var table = Fill(CreateCommand(commandText, CommandTimeOut, parameters));
            // Keeps row order, so GetTableColumns returns columns in column_id order.
            return table.Rows.Cast<DataRow>().Select(row => (string)row[column]).ToList();
        }
    }
}
