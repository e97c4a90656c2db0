/*
 * Defines the fixed set of SQL Server column types as Enumeration entries, each with an ID and an
 * upper-case name. GetColumnsByDataType in the SQL Server adapter picks a subset of them for each
 * ColumnType and matches their lowercased names against catalog data types.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.NetCore.Database
{
    /// <summary>
    /// SQL Server type names. Lowercased, they are compared with INFORMATION_SCHEMA.COLUMNS.DATA_TYPE
    /// and used in migration strings.
    /// </summary>
    public class SqlColumnType : Enumeration
    {
        /// <summary>
        /// IDs run 1 through 19 in declaration order; each name is the SQL Server spelling, and
        /// lowercasing turns it into a DATA_TYPE value, e.g. DATETIME2 becomes datetime2.
        /// </summary>
        public static readonly SqlColumnType VARCHAR = new SqlColumnType(Id.Of(1), "VARCHAR");
        public static readonly SqlColumnType CHAR = new SqlColumnType(Id.Of(2), "CHAR");
        public static readonly SqlColumnType NVARCHAR = new SqlColumnType(Id.Of(3), "NVARCHAR");
        public static readonly SqlColumnType NCHAR = new SqlColumnType(Id.Of(4), "NCHAR");
        public static readonly SqlColumnType BIT = new SqlColumnType(Id.Of(5), "BIT");
        public static readonly SqlColumnType TINYINT = new SqlColumnType(Id.Of(6), "TINYINT");
        public static readonly SqlColumnType SMALLINT = new SqlColumnType(Id.Of(7), "SMALLINT");
        public static readonly SqlColumnType INT = new SqlColumnType(Id.Of(8), "INT");
        public static readonly SqlColumnType BIGINT = new SqlColumnType(Id.Of(9), "BIGINT");
        public static readonly SqlColumnType DATE = new SqlColumnType(Id.Of(10), "DATE");
        public static readonly SqlColumnType DATETIME = new SqlColumnType(Id.Of(11), "DATETIME");
        public static readonly SqlColumnType DATETIME2 = new SqlColumnType(Id.Of(12), "DATETIME2");
        public static readonly SqlColumnType TIME = new SqlColumnType(Id.Of(13), "TIME");
        public static readonly SqlColumnType DECIMAL = new SqlColumnType(Id.Of(14), "DECIMAL");
        public static readonly SqlColumnType MONEY = new SqlColumnType(Id.Of(15), "MONEY");
        public static readonly SqlColumnType FLOAT = new SqlColumnType(Id.Of(16), "FLOAT");
        public static readonly SqlColumnType REAL = new SqlColumnType(Id.Of(17), "REAL");
        public static readonly SqlColumnType VARBINARY = new SqlColumnType(Id.Of(18), "VARBINARY");
        public static readonly SqlColumnType UNIQUEIDENTIFIER = new SqlColumnType(Id.Of(19), "UNIQUEIDENTIFIER");

        /// <summary>
        /// Public, so code outside this list can create further entries with their own ID and name.
        /// </summary>
        public SqlColumnType(Id id, string name) : base(id, name)
        {
        }

        /// <summary>
        /// Returns null instead of a ResourceManager; the adapter reads Name directly rather than
        /// any localized text.
        /// </summary>
        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }
}
