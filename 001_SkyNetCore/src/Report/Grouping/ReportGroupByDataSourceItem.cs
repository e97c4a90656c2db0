/*
 * One selectable grouping item: an id of the GroupBy type, a name, and two expression strings, one
 * for the displayed value and one for the condition. The constructor sets all four, and they stay
 * fixed afterwards.
 */
namespace Sky.NetCore.Report.Grouping
{
    public class ReportGroupByDataSourceItem<GroupBy>
    {
        public GroupBy GroupByID { get; private set; }
        public string GroupByName { get; private set; }

        public string GroupByDisplayValueExpression { get; private set; }
        public string GroupByConditionExpression { get; private set; }

        public ReportGroupByDataSourceItem(GroupBy groupByID
            , string groupByName
            , string groupByDisplayValueExpression
            , string groupByConditionExpression
            )
        {
            this.GroupByID = groupByID;
            this.GroupByName = groupByName;
            this.GroupByDisplayValueExpression = groupByDisplayValueExpression;
            this.GroupByConditionExpression = groupByConditionExpression;

        }
    }
}
