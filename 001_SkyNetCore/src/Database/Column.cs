/*
 * Holds a column's name and its table's name, both null by default.
 */
namespace Sky.NetCore.Database
{
    public class Column
    {
        public string ColumnName { get; set; } = null; 
        public string TableName { get; set; } = null;
    }
}
