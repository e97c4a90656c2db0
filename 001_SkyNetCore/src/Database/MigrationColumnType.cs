/*
 * Gives the column type text used in migrations for a provider name: an exact, case-sensitive
 * match on the SQL Server provider string yields a lowercased SqlColumnType name, and any other
 * value, including null, yields the MySQL form built from a lowercased MysqlColumnType name and an
 * optional length suffix.
 */
namespace Sky.NetCore.Database
{
    public class MigrationColumnType
    {
        private static readonly string SQLActiveProvider = "Microsoft.EntityFrameworkCore.SqlServer";
        private static readonly string maxLength = "(max)";
        private static readonly string booleanMaxLength = "(1)";
        private static readonly string guidMaxLength = "(36)";
        private static readonly string decimalLength = "(19,4)";

        /// <summary>
        /// Gives the SqlColumnType VARBINARY name with "(max)" on SQL Server, and "longblob" for
        /// any other provider.
        /// </summary>
        public static string ByteMaxColumnType(string provider)
        {
            //"varbinary(max)" for byte[] MaxLength(-1)
            if (provider == SQLActiveProvider)
                return SqlColumnType.VARBINARY.Name.ToLower() + maxLength;
            return MysqlColumnType.LONGBLOB.Name.ToLower();
        }

        public static string NvarcharMaxColumnType(string provider)
        {
            //"nvarchar(max)" for string MaxLength(-1)
            if (provider == SQLActiveProvider)
                return SqlColumnType.NVARCHAR.Name.ToLower() + maxLength;
            return MysqlColumnType.LONGTEXT.Name.ToLower();
        }

        /// <summary>
        /// Gives the lowercased SqlColumnType BIT name on SQL Server, and "tinyint(1)" for any
        /// other provider.
        /// </summary>
        public static string BooleanColumnType(string provider)
        {
            if (provider == SQLActiveProvider)
                return SqlColumnType.BIT.Name.ToLower();
            return MysqlColumnType.TINYINT.Name.ToLower() + booleanMaxLength;
        }

        /// <summary>
        /// Gives the lowercased SqlColumnType UNIQUEIDENTIFIER name on SQL Server, and "char(36)"
        /// for any other provider.
        /// </summary>
        public static string GUIDColumnType(string provider)
        {
            if (provider == SQLActiveProvider)
                return SqlColumnType.UNIQUEIDENTIFIER.Name.ToLower();
            return MysqlColumnType.CHAR.Name.ToLower() + guidMaxLength;

        }

        /// <summary>
        /// Gives the lowercased SqlColumnType MONEY name on SQL Server, and "decimal(19,4)" for any
        /// other provider.
        /// </summary>
        public static string MoneyColumnType(string provider)
        {
            if (provider == SQLActiveProvider)
                return SqlColumnType.MONEY.Name.ToLower();
            return MysqlColumnType.DECIMAL.Name.ToLower() + decimalLength;
        }
    }
}
