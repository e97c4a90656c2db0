/*
 * Plain data holders that describe a foreign key and, for each column it uses, the pair of
 * referencing and referenced columns; MySQLDatabaseAdapter fills them from INFORMATION_SCHEMA.
 */
using System.Collections.Generic;

namespace Sky.NetCore.Database
{
    public class ForeignKey
    {
        public string ForeignKeyName { get; set; } = null;

        public string ForeignKeyTableName { get; set; } = null;

        public string PrimaryTableName { get; set; } = null;

        public bool CascadeDelete { get; set; }

        public bool CascadeUpdate { get; set; }

        /// <summary>
        /// The adapter sets this to the referencing column of the last detail in key order, so for
        /// a key over (A, B) it holds B.
        /// </summary>
        public string TargetColumnName { get; set; } = null;
        /// <summary>
        /// Starts as an empty list, so readers can call Add without a null check.
        /// </summary>
        public List<ForeignKeyDetail> ForeignKeyDetails { get; set; } = new List<ForeignKeyDetail>();
    }

    public class ForeignKeyDetail
    {
        public string ForeignKeyName { get; set; } = null;

        public string ForeignKeyColumnName { get; set; } = null;

        public string PrimaryColumnName { get; set; } = null;
    }
}
