/*
 * MySQL data type names as an enumeration with ids 1 to 13. Their lowercased names are compared to
 * INFORMATION_SCHEMA DATA_TYPE values in MySQLDatabaseAdapter.GetColumnsByDataType and used as
 * migration column types in MigrationColumnType.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.NetCore.Database
{
    public class MysqlColumnType : Enumeration
    {
        public static readonly MysqlColumnType VARCHAR = new MysqlColumnType(Id.Of(1), "VARCHAR");
        public static readonly MysqlColumnType CHAR = new MysqlColumnType(Id.Of(2), "CHAR");
        /// <summary>
        /// LONGTEXT is searched for the STRING category and is the non-SQL-Server type for
        /// unlimited strings.
        /// </summary>
        public static readonly MysqlColumnType LONGTEXT = new MysqlColumnType(Id.Of(3), "LONGTEXT");
        /// <summary>
        /// TINYINT stands for the BOOLEAN category when searching columns and becomes "tinyint(1)"
        /// in migrations.
        /// </summary>
        public static readonly MysqlColumnType TINYINT = new MysqlColumnType(Id.Of(4), "TINYINT");
        public static readonly MysqlColumnType SMALLINT = new MysqlColumnType(Id.Of(5), "SMALLINT");
        public static readonly MysqlColumnType INT = new MysqlColumnType(Id.Of(6), "INT");
        public static readonly MysqlColumnType BIGINT = new MysqlColumnType(Id.Of(7), "BIGINT");
        public static readonly MysqlColumnType DATE = new MysqlColumnType(Id.Of(8), "DATE");
        public static readonly MysqlColumnType DATETIME = new MysqlColumnType(Id.Of(9), "DATETIME");
        public static readonly MysqlColumnType TIME = new MysqlColumnType(Id.Of(10), "TIME");
        public static readonly MysqlColumnType DECIMAL = new MysqlColumnType(Id.Of(11), "DECIMAL");
        /// <summary>
        /// The FLOAT category is searched as double, not float.
        /// </summary>
        public static readonly MysqlColumnType DOUBLE = new MysqlColumnType(Id.Of(12), "DOUBLE");
        /// <summary>
        /// LONGBLOB serves the BINARY category and is the non-SQL-Server type for unlimited byte
        /// arrays.
        /// </summary>
        public static readonly MysqlColumnType LONGBLOB = new MysqlColumnType(Id.Of(13), "LONGBLOB");

        public MysqlColumnType(Id id, string name) : base(id, name)
        {
        }

        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }
}
