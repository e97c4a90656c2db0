/*
 * Abstract base for a report's chosen data: its multi-selection filters plus up to three grouping
 * levels of the GroupBy type.
 */
using System.Collections.Generic;
using Sky.NetCore.Report.Filter;
using Sky.NetCore.Report.Grouping;
using Sky.NetCore.Report.MultiSelection;

namespace Sky.NetCore.Report.Data
{
    public abstract class ReportDataSpecification<GroupBy>
    {
        public List<ReportMultiSelectionsFilter> MultiSelectionFilters { get; set; }
        public GroupBy Group1 { get; set; }
        public GroupBy Group2 { get; set; }
        public GroupBy Group3 { get; set; }
    }
}
