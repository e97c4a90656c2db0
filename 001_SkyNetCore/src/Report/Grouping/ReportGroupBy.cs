/*
 * Describes one grouping choice that a report offers: its name, the items that can be selected,
 * and whether it is mandatory or disabled. The second constructor chains to the first and also
 * sets DefaultValue, while the first leaves DefaultValue null.
 */
using System.Collections.Generic;

namespace Sky.NetCore.Report.Grouping
{
    public class ReportGroupBy<GroupBy>
    {
        public string GroupByName { get; private set; }

        public List<ReportGroupByDataSourceItem<GroupBy>> DataSource { get; private set; }

        public bool IsMandatory { get; private set; }

        public bool IsDisabled { get; private set; }

        /// <summary>
        /// DefaultValue is typed int? rather than GroupBy.
        /// </summary>
        public int? DefaultValue { get; private set; }

        public ReportGroupBy(string groupByName
            , List<ReportGroupByDataSourceItem<GroupBy>> dataSource
            , bool isMandatory
            , bool isDisabled)
        {
            GroupByName = groupByName;
            DataSource = dataSource;
            IsMandatory = isMandatory;
            IsDisabled = isDisabled;
        }

        public ReportGroupBy(string groupByName
            ,  List<ReportGroupByDataSourceItem<GroupBy>> dataSource
            , bool isMandatory
            , int? defaultValue
            , bool isDisabled)
        : this(groupByName, dataSource, isMandatory, isDisabled)
        {
            DefaultValue = defaultValue;


        }
    }
}
