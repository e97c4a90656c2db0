/*
 * Implements IDatabaseAdapter for MySQL over one MySqlConnection that every command shares; the
 * connection comes from server and login parts, from a connection string, or from a connection the
 * caller passes in. Scalar and non-query commands need that connection open, so callers pass
 * openTheConnection as true or call OpenConnection first, while DataAdapter Fill opens a closed
 * connection itself. Metadata methods query INFORMATION_SCHEMA views scoped by the database name
 * taken at construction, bind values as @-parameters, and shape the rows into ForeignKey, Column
 * or string lists; schemaName arguments are not read. Foreign keys take two queries, one for
 * constraints and one for key columns, which are joined in memory through a DataView filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Transactions;
using Sky.NetCore.AuditLog;

namespace Sky.NetCore.Database
{
    public class MySQLDatabaseAdapter : IDatabaseAdapter
    {
        /// <summary>
        /// Timeout in seconds (300, five minutes) used when a caller does not pass one, and always
        /// by the private parameterized helpers.
        /// </summary>
        private const int CommandTimeOut = 300;

        public DatabaseEngine DatabaseEngine => DatabaseEngine.MYSQL;

        /// <summary>
        /// The private properties below back the read-only public ones and are set only in the
        /// constructors.
        /// </summary>
        private string _connectionString { get; set; }
        public string ConnectionString => _connectionString;

        private string _databaseName { get; set; }
        public string DatabaseName => _databaseName;

        private string _ServerName { get; set; }
        public string ServerName => _ServerName;

        /// <summary>
        /// The one connection all commands use; the constructor that takes a connection replaces
        /// this instance with the caller's.
        /// </summary>
        private MySqlConnection _dBConnection = new MySqlConnection();
        private MySqlConnection _informationSchemaDBConnection = new MySqlConnection();

        public MySQLDatabaseAdapter(string serverName, string databaseName, string loginName, string loginPassword, bool openTheConnection)
        {
            _ServerName = serverName;
            _databaseName = databaseName;
            // This must come after _databaseName is set, because GetConnectionString copies
            // _databaseName into the Database setting.
            _connectionString = GetConnectionString(serverName, loginName, loginPassword);
            _dBConnection.ConnectionString = _connectionString;
            if (openTheConnection)
                OpenConnection();
        }

        public MySQLDatabaseAdapter(string connectionString, bool openTheConnection)
        {
            _connectionString = connectionString;
            _dBConnection.ConnectionString = _connectionString;
            // Server and database are read back from the string, so DatabaseName scopes every
            // INFORMATION_SCHEMA query to the database the string names.
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(connectionString, false);
            _ServerName = builder.Server;
            _databaseName = builder.Database;
            if (openTheConnection)
                OpenConnection();
        }

        public MySQLDatabaseAdapter(MySqlConnection connection, bool openTheConnection)
        {
            // The adapter works on the caller's connection object, so CloseConnection and
            // OpenConnection also change the state the caller sees.
            _dBConnection = connection;
            _connectionString = connection.ConnectionString;
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(_connectionString, false);
            _ServerName = builder.Server;
            _databaseName = builder.Database;
            if (openTheConnection)
                OpenConnection();
        }

        public void OpenConnection()
        {
            if (!(_dBConnection.State == ConnectionState.Open))//The Post Methods close the connection if an error happened. So, it is important to open the connection and not assume that it is open
                _dBConnection.Open();
        }

        public void CloseConnection()
        {
            _dBConnection.Close();
        }

        /// <summary>
        /// Enlists the shared connection in the ambient System.Transactions transaction, so run it
        /// inside the scope that should own the work.
        /// </summary>
        public void EnlistTransaction()
        {
            _dBConnection.EnlistTransaction(Transaction.Current);
        }

        /// <summary>
        /// Runs a query and buffers every row into a new DataTable; a null timeout becomes 0, which
        /// ADO.NET treats as no time limit.
        /// </summary>
        public DataTable ExecuteDataAdapterCommand(string commandText, int? commandTimeOut = CommandTimeOut)
        {
            MySqlCommand command = new MySqlCommand
            {
                CommandTimeout = commandTimeOut ?? 0,
                CommandText = commandText,
                Connection = _dBConnection
            };

            DataTable table = new DataTable();
            MySqlDataAdapter adapter = new MySqlDataAdapter(command);
            adapter.Fill(table);
            return table;
        }

        /// <summary>
        /// Needs the connection open already; unlike Fill, ExecuteNonQuery does not open it.
        /// </summary>
        public void ExecuteNonQueryCommand(string commandText, int? commandTimeOut = CommandTimeOut)
        {
            MySqlCommand command = new MySqlCommand
            {
                CommandTimeout = commandTimeOut ?? 0,
                Connection = _dBConnection,
                CommandText = commandText
            };
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query gives no rows.
        /// </summary>
        public object ExecuteScalarCommand(string commandText, int? commandTimeOut = CommandTimeOut)
        {
            MySqlCommand command = new MySqlCommand
            {
                CommandTimeout = commandTimeOut ?? 0,
                Connection = _dBConnection,
                CommandText = commandText
            };
            return command.ExecuteScalar();

        }

        public object ExecuteScalarCommand(string commandText, Dictionary<string, object> parameters, int? commandTimeOut = CommandTimeOut)
        {
            MySqlCommand command = CreateParameterizedCommand(commandText, ToParameters(parameters));
            command.CommandTimeout = commandTimeOut ?? 0;
            return command.ExecuteScalar();
        }

        public void ExecuteNonQueryCommand(string commandText, Dictionary<string, object> parameters, int? commandTimeOut = CommandTimeOut)
        {
            MySqlCommand command = CreateParameterizedCommand(commandText, ToParameters(parameters));
            command.CommandTimeout = commandTimeOut ?? 0;
            command.ExecuteNonQuery();
        }

        private static MySqlParameter[] ToParameters(Dictionary<string, object> parameters)
        {
            // A null value is sent as DBNull.Value, which is how ADO.NET passes SQL NULL.
            return parameters.Select(p => new MySqlParameter(p.Key, p.Value ?? DBNull.Value)).ToArray();
        }

        /// <summary>
        /// A matching row makes ExecuteScalar return its name; no row gives null, so a non-null
        /// result means the function exists in this database.
        /// </summary>
        public bool FunctionExists(string functionName)
        {
            string commandText = "SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'FUNCTION' AND ROUTINE_SCHEMA=@databaseName and ROUTINE_NAME = @functionName";
            var result = ExecuteParameterizedScalarCommand(commandText, new MySqlParameter("@databaseName", _databaseName), new MySqlParameter("@functionName", functionName));
            if (result != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first query lists the foreign key constraints of the whole database with their
        /// cascade rules turned into 1 or 0; the second lists every key column row in the database.
        /// Each constraint is then joined to its column rows in memory.
        /// </summary>
        public List<ForeignKey> GetAllForignKeys(string schemaName)
        {
            List<ForeignKey> foreignKeysList = new List<ForeignKey>();
            string commandText = "SELECT  CONSTRAINT_NAME as FKName, TABLE_NAME as ParentTable, REFERENCED_TABLE_NAME as ReferencedTable,";
            commandText += " case when DELETE_RULE = 'CASCADE' then 1 else 0 end as CascadeDelete, ";
            commandText += " case when UPDATE_RULE = 'CASCADE' then 1 else 0 end as CascadeUpdate";
            commandText += " FROM INFORMATION_SCHEMA.referential_constraints";
            commandText += " WHERE constraint_schema = @databaseName";
            var ForeignKeysTable = ExecuteParameterizedDataAdapterCommand(commandText, new MySqlParameter("@databaseName", _databaseName));

            commandText = "Select CONSTRAINT_NAME as FKName, TABLE_NAME as ParentTable, COLUMN_NAME as ParentColumnName,";
            commandText += " REFERENCED_TABLE_NAME as ReferencedTable, REFERENCED_COLUMN_NAME as ReferencedColumnName, ORDINAL_POSITION as ColumnOrder";
            commandText += " From  INFORMATION_SCHEMA.KEY_COLUMN_USAGE";
            commandText += " Where TABLE_SCHEMA = @databaseName";
            var ForeignKeyDetailsTable = ExecuteParameterizedDataAdapterCommand(commandText, new MySqlParameter("@databaseName", _databaseName));

            // There is one pass per constraint row, and each builds a fresh ForeignKey.
            for (int i = 0; i <= ForeignKeysTable.Rows.Count - 1; i++)
            {
                ForeignKey foreignKey = new ForeignKey();
                ForeignKeyDetail foreignKeyDetail = new ForeignKeyDetail();
                foreignKey.ForeignKeyName = (string)ForeignKeysTable.Rows[i]["FKName"];
                foreignKey.ForeignKeyTableName = (string)ForeignKeysTable.Rows[i]["ParentTable"];
                foreignKey.PrimaryTableName = (string)ForeignKeysTable.Rows[i]["ReferencedTable"];
                foreignKey.CascadeDelete = Convert.ToBoolean(ForeignKeysTable.Rows[i]["CascadeDelete"]);
                foreignKey.CascadeUpdate = Convert.ToBoolean(ForeignKeysTable.Rows[i]["CascadeUpdate"]);

                // The detail table holds key columns of every constraint, primary keys included,
                // so filtering on the constraint name keeps only this key's column pairs.
                ForeignKeyDetailsTable.DefaultView.RowFilter = "FKName='" + foreignKey.ForeignKeyName + "'";
                // Sorting by ORDINAL_POSITION puts the details in key column order, which also
                // decides TargetColumnName below.
                ForeignKeyDetailsTable.DefaultView.Sort = "ColumnOrder";
                for (int j = 0; j <= ForeignKeyDetailsTable.DefaultView.Count - 1; j++)
                {
                    foreignKeyDetail = new ForeignKeyDetail()
                    {
                        ForeignKeyName = foreignKey.ForeignKeyName,
                        ForeignKeyColumnName = (string)ForeignKeyDetailsTable.DefaultView[j]["ParentColumnName"],
                        PrimaryColumnName = (string)ForeignKeyDetailsTable.DefaultView[j]["ReferencedColumnName"]
                    };
                    // Only the last row in key order sets TargetColumnName; a key with a single
                    // column uses that column.
                    if (j == ForeignKeyDetailsTable.DefaultView.Count - 1)
                        foreignKey.TargetColumnName = (string)ForeignKeyDetailsTable.DefaultView[j]["ParentColumnName"];
                    foreignKey.ForeignKeyDetails.Add(foreignKeyDetail);
                }
                // When two rows give the same constraint name, only the first ForeignKey built is
                // kept.
                var existingForeignKey = foreignKeysList.Where(key => key.ForeignKeyName != null && key.ForeignKeyName == foreignKey.ForeignKeyName).FirstOrDefault();
                if (existingForeignKey == null)
                {
                    foreignKeysList.Add(foreignKey);
                }
            }

            return foreignKeysList;
        }

        /// <summary>
        /// Turns the engine-neutral category into the MySQL DATA_TYPE names to search for, then
        /// lists each column of this database with one of those types as a table and column name
        /// pair.
        /// </summary>
        public List<Column> GetColumnsByDataType(string schemaName, ColumnType columnType)
        {
            List<string> columnTypesList = new List<string>();
            // Categories are matched by ID, not by reference or name.
            if (columnType.ID == ColumnType.BOOLEAN.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.TINYINT.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.DATE.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.DATE.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.DATETIME.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.DATETIME.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.TIME.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.TIME.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.STRING.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.VARCHAR.Name.ToString().ToLower() + "'");
                columnTypesList.Add("'" + MysqlColumnType.CHAR.Name.ToString().ToLower() + "'");
                columnTypesList.Add("'" + MysqlColumnType.LONGTEXT.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.INTEGER.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.SMALLINT.Name.ToString().ToLower() + "'");
                columnTypesList.Add("'" + MysqlColumnType.INT.Name.ToString().ToLower() + "'");
                columnTypesList.Add("'" + MysqlColumnType.BIGINT.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.DECIMAL.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.DECIMAL.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.FLOAT.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.DOUBLE.Name.ToString().ToLower() + "'");
            }
            else if (columnType.ID == ColumnType.BINARY.ID)
            {
                columnTypesList.Add("'" + MysqlColumnType.LONGBLOB.Name.ToString().ToLower() + "'");
            }

            // Each name already carries its own single quotes, so STRING joins to
            // 'varchar','char','longtext'; the list is built only from the fixed MysqlColumnType
            // names.
            string[] columntypes = columnTypesList.ToArray();
            string columntypesString = string.Join(",", columntypes);
            string columnsCommandText = "select TABLE_NAME as TableName, COLUMN_NAME as ColumnName";
            columnsCommandText += " from INFORMATION_SCHEMA.COLUMNS";
            columnsCommandText += " Where TABLE_SCHEMA = @databaseName";
            columnsCommandText += " and Data_Type in (" + columntypesString + ")";
            var columnsTable = ExecuteParameterizedDataAdapterCommand(columnsCommandText, new MySqlParameter("@databaseName", _databaseName));
            var columnsResult = new List<Column>();
            Column column;

            for (int i = 0; i <= columnsTable.Rows.Count - 1; i++)
            {
                column = new Column()
                {
                    TableName = (string)columnsTable.Rows[i]["TableName"],
                    ColumnName = (string)columnsTable.Rows[i]["ColumnName"],
                };

                columnsResult.Add(column);
            }

            return columnsResult;
        }

        /// <summary>
        /// With includeReferencingRelations false, only keys declared on tableName are returned;
        /// with true, keys in other tables that reference tableName are added. Column pairs are
        /// joined to each key by name as in GetAllForignKeys.
        /// </summary>
        public List<ForeignKey> GetForignKeysByTableName(string tableName, bool includeReferencingRelations, string schemaName)
        {
            List<ForeignKey> foreignKeysList = new List<ForeignKey>();
            string commandText = "SELECT  CONSTRAINT_NAME as FKName, TABLE_NAME as ParentTable, REFERENCED_TABLE_NAME as ReferencedTable,";
            commandText += " case when DELETE_RULE = 'CASCADE' then 1 else 0 end as CascadeDelete, ";
            commandText += " case when UPDATE_RULE = 'CASCADE' then 1 else 0 end as CascadeUpdate";
            commandText += " FROM INFORMATION_SCHEMA.referential_constraints";
            commandText += " WHERE constraint_schema = @databaseName";
            commandText += " and (TABLE_NAME = @tableName";
            if (includeReferencingRelations)
                commandText += " or REFERENCED_TABLE_NAME=@tableName";
            commandText += ")";
            var ForeignKeysTable = ExecuteParameterizedDataAdapterCommand(commandText, new MySqlParameter("@databaseName", _databaseName), new MySqlParameter("@tableName", tableName));

            commandText = "Select CONSTRAINT_NAME as FKName, TABLE_NAME as ParentTable, COLUMN_NAME as ParentColumnName,";
            commandText += " REFERENCED_TABLE_NAME as ReferencedTable, REFERENCED_COLUMN_NAME as ReferencedColumnName, ORDINAL_POSITION as ColumnOrder";
            commandText += " From  INFORMATION_SCHEMA.KEY_COLUMN_USAGE";
            commandText += " Where TABLE_SCHEMA = @databaseName";
            // Without the flag, the detail query covers the whole database; the per-key name
            // filter below still narrows it to the right rows.
            if (includeReferencingRelations)
                commandText += " and (TABLE_NAME = @tableName or REFERENCED_TABLE_NAME=@tableName)";
            var ForeignKeyDetailsTable = ExecuteParameterizedDataAdapterCommand(commandText, new MySqlParameter("@databaseName", _databaseName), new MySqlParameter("@tableName", tableName));

            for (int i = 0; i <= ForeignKeysTable.Rows.Count - 1; i++)
            {
                ForeignKey foreignKey = new ForeignKey();
                ForeignKeyDetail foreignKeyDetail = new ForeignKeyDetail();
                foreignKey.ForeignKeyName = (string)ForeignKeysTable.Rows[i]["FKName"];
                foreignKey.ForeignKeyTableName = (string)ForeignKeysTable.Rows[i]["ParentTable"];
                foreignKey.PrimaryTableName = (string)ForeignKeysTable.Rows[i]["ReferencedTable"];
                foreignKey.CascadeDelete = Convert.ToBoolean(ForeignKeysTable.Rows[i]["CascadeDelete"]);
                foreignKey.CascadeUpdate = Convert.ToBoolean(ForeignKeysTable.Rows[i]["CascadeUpdate"]);

                ForeignKeyDetailsTable.DefaultView.RowFilter = "FKName='" + foreignKey.ForeignKeyName + "'";
                ForeignKeyDetailsTable.DefaultView.Sort = "ColumnOrder";
                for (int j = 0; j <= ForeignKeyDetailsTable.DefaultView.Count - 1; j++)
                {
                    foreignKeyDetail = new ForeignKeyDetail()
                    {
                        ForeignKeyName = foreignKey.ForeignKeyName,
                        ForeignKeyColumnName = (string)ForeignKeyDetailsTable.DefaultView[j]["ParentColumnName"],
                        PrimaryColumnName = (string)ForeignKeyDetailsTable.DefaultView[j]["ReferencedColumnName"]
                    };
                    if (j == ForeignKeyDetailsTable.DefaultView.Count - 1)
                        foreignKey.TargetColumnName = (string)ForeignKeyDetailsTable.DefaultView[j]["ParentColumnName"];
                    foreignKey.ForeignKeyDetails.Add(foreignKeyDetail);
                }
                // When two rows give the same constraint name, only the first ForeignKey built is
                // kept.
                var existingForeignKey = foreignKeysList.Where(key => key.ForeignKeyName == foreignKey.ForeignKeyName).FirstOrDefault();
                if (existingForeignKey == null)
                {
                    foreignKeysList.Add(foreignKey);
                }
            }

            return foreignKeysList;
        }

        /// <summary>
        /// Lists the column names of one table in this database in the order the server returns
        /// them.
        /// </summary>
        public List<string> GetTableColumns(string tableName, bool includeComputedColumns, string schemaName)
        {
            string commandText = "select COLUMN_NAME as ColumnName";
            commandText += " from INFORMATION_SCHEMA.COLUMNS";
            commandText += " Where TABLE_SCHEMA = @databaseName";
            commandText += " and TABLE_NAME =@tableName";
            // INFORMATION_SCHEMA stores an empty generation_expression for ordinary columns, so a
            // length of zero leaves out generated ones.
            if (!includeComputedColumns)
                commandText += " and length(generation_expression) = 0";//Only regular colums
            var columnsResult = ExecuteParameterizedDataAdapterCommand(commandText, new MySqlParameter("@databaseName", _databaseName), new MySqlParameter("@tableName", tableName));
            List<string> columns = new List<string>();
            for (int index = 0; index <= columnsResult.Rows.Count - 1; index++)
            {
                columns.Add((string)columnsResult.Rows[index]["ColumnName"]);
            }
            return columns;
        }

        /// <summary>
        /// COLUMN_KEY 'PRI' marks primary key columns, so a composite key returns one name per
        /// column; the query has no ORDER BY.
        /// </summary>
        public List<string> GetTablePrimaryKeys(string tableName, string schemaName)
        {
            string commandText = "select COLUMN_NAME as ColumnName";
            commandText += " from INFORMATION_SCHEMA.COLUMNS";
            commandText += " Where TABLE_SCHEMA = @databaseName";
            commandText += " and TABLE_NAME =@tableName";
            commandText += " and COLUMN_KEY = 'PRI'";
            var columnsResult = ExecuteParameterizedDataAdapterCommand(commandText, new MySqlParameter("@databaseName", _databaseName), new MySqlParameter("@tableName", tableName));
            List<string> columns = new List<string>();
            for (int index = 0; index <= columnsResult.Rows.Count - 1; index++)
            {
                columns.Add((string)columnsResult.Rows[index]["ColumnName"]);
            }
            return columns;
        }

        /// <summary>
        /// Gets the primary key columns of many tables in one query and returns a dictionary keyed
        /// by each name exactly as given.
        /// </summary>
        public Dictionary<string, List<string>> GetTablesPrimaryKeys(List<string> tableNamesList, string schemaName)
        {
            string tableList = "";
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            parameters.Add(new MySqlParameter("@databaseName", _databaseName));
            for (int index = 0; index <= tableNamesList.Count - 1; index++)
            {
                // Each table gets its own parameter, so ["a","b"] yields "@tableName0,@tableName1"
                // inside the IN list.
                string parameterName = "@tableName" + index;
                parameters.Add(new MySqlParameter(parameterName, tableNamesList[index]));
                if (index != tableNamesList.Count - 1)
                    tableList = tableList + parameterName + ",";
                else
                    tableList += parameterName;
            }
            var commandText = "select TABLE_NAME as TableName, COLUMN_NAME as ColumnName";
            commandText += " from INFORMATION_SCHEMA.COLUMNS";
            commandText += " Where TABLE_SCHEMA = @databaseName";
            commandText += " and TABLE_NAME in (" + tableList + ")";
            commandText += " and COLUMN_KEY = 'PRI'";
            var columnsResult = ExecuteParameterizedDataAdapterCommand(commandText, parameters.ToArray());
            Dictionary<string, List<string>> tablePrimaryKeysDictionary = new Dictionary<string, List<string>>();
            foreach (string tableName in tableNamesList)//Please do not use the existing DataColumn and DataRow collections
            {
                // The single result is split per table through the view filter; a table with no
                // primary key maps to an empty list, and a repeated name in tableNamesList makes
                // Dictionary.Add throw ArgumentException.
                columnsResult.DefaultView.RowFilter = "TableName=" + MainHelper.QTS(tableName);
                var tablePrimaryKeysList = new List<string>();
                for (int index = 0; index <= columnsResult.DefaultView.Count - 1; index++)
                {
                    tablePrimaryKeysList.Add((string)columnsResult.DefaultView[index]["ColumnName"]);
                }
                tablePrimaryKeysDictionary.Add(tableName, tablePrimaryKeysList);
            }
            return tablePrimaryKeysDictionary;
        }

        public bool IsIdentityColumn(string tableName, string columnName, string schemaName)
        {
            // This method always throws NotSupportedException on this adapter.
            throw new NotSupportedException();
        }

        public bool ProcedureExists(string procedureName)
        {
            // A non-null scalar means a procedure with this name exists in this database.
            string commandText = "SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_SCHEMA=@databaseName and ROUTINE_NAME = @procedureName";
            var result = ExecuteParameterizedScalarCommand(commandText, new MySqlParameter("@databaseName", _databaseName), new MySqlParameter("@procedureName", procedureName));
            if (result != null)
                return true;
            return false;
        }

        public bool TableExists(string tableName, string schemaName)
        {
            // A null scalar means no such table exists in this database; schemaName is not used.
            string commandText = "SELECT table_name FROM information_schema.tables WHERE table_schema = @databaseName AND table_name = @tableName";
            var result = ExecuteParameterizedScalarCommand(commandText, new MySqlParameter("@databaseName", DatabaseName), new MySqlParameter("@tableName", tableName));
            if (result == null)
                return false;
            return true;
        }

        public List<string> GetTriggers()
        {
            // Returns the names of all triggers in this database, whatever table they belong to.
            string commandText = "select trigger_name as TriggerName ";
            commandText += " from information_schema.triggers";
            commandText += " where trigger_schema =@databaseName";
            var triggersResult = ExecuteParameterizedDataAdapterCommand(commandText, new MySqlParameter("@databaseName", DatabaseName));
            List<string> triggersList = new List<string>();
            foreach (DataRow row in triggersResult.Rows)
            {
                triggersList.Add((string)row["TriggerName"]);
            }
            return triggersList;
        }

        public void DropTrigger(string triggerName)
        {
            // Dropping a trigger that does not exist does nothing, so the method can be called
            // more than once.
            if (!TriggerExists(triggerName))
                return;
            // The trigger name is put into the text as given, with no quoting.
            string commandText = "Drop Trigger " + triggerName;
            ExecuteNonQueryCommand(commandText);
        }

        public void AddTrigger(string tableName, string triggerName, string triggerText, List<TriggerAction> triggerActions, string schemaName)
        {
            //Schema name will be ignored because triggers in mysql are created per database
            if (triggerActions.Count == 0)
                throw new System.Exception("Trigger actions must be specified");
            // Only the first action in the list is used to build the trigger; an empty list throws
            // before any SQL runs.
            string commandText = GetAddTriggerCommandText(tableName, triggerName, triggerText, triggerActions[0]);
            ExecuteNonQueryCommand(commandText);
        }

        /// <summary>
        /// Builds a connection string from parts, with the port given inside the server name. For
        /// example "Host;Port=3307" is lowered to "host;port=3307"; splitting on "=" gives "3307",
        /// which is removed from the server text and parsed, so Server becomes "host" and Port
        /// becomes 3307.
        /// </summary>
        private string GetConnectionString(string serverName, string loginName, string loginPassword)
        {
            serverName = serverName.ToLower();
            int? port = null;
            if (serverName.Contains(";port="))
            {
                string[] portArray = serverName.Split("=");
                serverName = serverName.Replace(";port=" + portArray[1], "");
                // int.Parse throws FormatException when the text after "=" is not a number.
                port = int.Parse(portArray[1]);
            }

            MySqlConnectionStringBuilder mysqlBuilder = new MySqlConnectionStringBuilder()
            {
                Server = serverName
            };

            if (port.HasValue)
            {
                //Need this because the Port property does not accept a nullable int
                mysqlBuilder.Port = (uint)port.GetValueOrDefault();
            }
            mysqlBuilder.Database = _databaseName;
            mysqlBuilder.UserID = loginName;
            mysqlBuilder.Password = loginPassword;
            // Allows SQL text to use @ user variables that are not bound as command parameters.
            mysqlBuilder.AllowUserVariables = true;
            mysqlBuilder.CharacterSet = "utf8";
            // Keeps the password readable in ConnectionString after the connection opens, and the
            // third constructor reads ConnectionString back.
            mysqlBuilder.PersistSecurityInfo = true;
            return mysqlBuilder.ConnectionString;
        }

        private bool TriggerExists(string triggerName)
        {
            // Same existence test as TableExists, here against the triggers of this database.
            string commandText = "Select TRIGGER_NAME FROM INFORMATION_SCHEMA.Triggers";
            commandText += " where trigger_schema =@databaseName and TRIGGER_NAME = @triggerName";
            var result = ExecuteParameterizedScalarCommand(commandText, new MySqlParameter("@databaseName", DatabaseName), new MySqlParameter("@triggerName", triggerName));
            if (result != null)
                return true;
            return false;
        }

        /// <summary>
        /// Builds a row-level AFTER trigger, for example "Create TRIGGER t AFTER &lt;action
        /// Name&gt; ON orders", then FOR EACH ROW and the body inside a block labeled
        /// Trigger_Label, which in MySQL lets the body exit early with LEAVE Trigger_Label.
        /// </summary>
        private string GetAddTriggerCommandText(string tableName, string triggerName, string triggerText, TriggerAction triggerAction)
        {
            string commandText = "Create TRIGGER " + triggerName + " AFTER " + triggerAction.Name + " ON " + tableName + "\r\n";
            commandText += "FOR EACH ROW\r\n";
            commandText += "Trigger_Label:BEGIN\r\n";
            commandText += triggerText + "\r\n";
            commandText += " End";
            return commandText;
        }

        /// <summary>
        /// Creates a command on the shared connection with the default timeout; callers that take a
        /// timeout set it again after this returns.
        /// </summary>
        private MySqlCommand CreateParameterizedCommand(string commandText, MySqlParameter[] parameters)
        {
            MySqlCommand command = new MySqlCommand
            {
                CommandTimeout = CommandTimeOut,
                CommandText = commandText,
                Connection = _dBConnection
            };
            command.Parameters.AddRange(parameters);
            return command;
        }

        /// <summary>
        /// Same buffering as ExecuteDataAdapterCommand but with bound parameters and always the
        /// 300-second default timeout.
        /// </summary>
        private DataTable ExecuteParameterizedDataAdapterCommand(string commandText, params MySqlParameter[] parameters)
        {
            MySqlCommand command = CreateParameterizedCommand(commandText, parameters);
            DataTable table = new DataTable();
            MySqlDataAdapter adapter = new MySqlDataAdapter(command);
            adapter.Fill(table);
            return table;
        }

        /// <summary>
        /// Returns null when no row matches, which the existence checks rely on.
        /// </summary>
        private object ExecuteParameterizedScalarCommand(string commandText, params MySqlParameter[] parameters)
        {
            MySqlCommand command = CreateParameterizedCommand(commandText, parameters);
            return command.ExecuteScalar();
        }
    }
}
