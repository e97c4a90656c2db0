/*
 * The database engines this code can target, as an enumeration; MySQLDatabaseAdapter reports MYSQL
 * through its DatabaseEngine property.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.NetCore.Database
{
    public class DatabaseEngine : Enumeration
    {
        /// <summary>
        /// The name has no underscore, unlike the field name.
        /// </summary>
        public static readonly DatabaseEngine MSSQL_SERVER = new DatabaseEngine(Id.Of(1), "MSSQLSERVER");
        public static readonly DatabaseEngine MYSQL = new DatabaseEngine(Id.Of(2),"MYSQL");

        public DatabaseEngine(Id id, string name) : base(id, name)
        {

        }

        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }
}
