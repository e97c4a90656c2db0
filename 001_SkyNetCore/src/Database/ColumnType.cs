/*
 * Column categories that are not tied to one engine, with ids 1 to 9 and upper-case names;
 * MySQLDatabaseAdapter.GetColumnsByDataType compares a category by ID and turns it into one or
 * more MySQL DATA_TYPE names to search for.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.NetCore.Database
{
    public class ColumnType : Enumeration
    {
        /// <summary>
        /// STRING is the widest category: the MySQL adapter searches varchar, char and longtext
        /// columns for it.
        /// </summary>
        public static readonly ColumnType STRING = new ColumnType(Id.Of(1), "STRING");
        public static readonly ColumnType BOOLEAN = new ColumnType(Id.Of(2), "BOOLEAN");
        public static readonly ColumnType INTEGER = new ColumnType(Id.Of(3), "INTEGER");
        public static readonly ColumnType DATE = new ColumnType(Id.Of(4), "DATE");
        public static readonly ColumnType DATETIME = new ColumnType(Id.Of(5), "DATETIME");
        public static readonly ColumnType TIME = new ColumnType(Id.Of(6), "TIME");
        public static readonly ColumnType DECIMAL = new ColumnType(Id.Of(7), "DECIMAL");
        public static readonly ColumnType FLOAT = new ColumnType(Id.Of(8), "FLOAT");
        public static readonly ColumnType BINARY = new ColumnType(Id.Of(9), "BINARY");
        public ColumnType(Id id, string name) : base(id, name)
        {
            
        }

        /// <summary>
        /// No ResourceManager is supplied for this enumeration; the method returns null.
        /// </summary>
        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }
}
