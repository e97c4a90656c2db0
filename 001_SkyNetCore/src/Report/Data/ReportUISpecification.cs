/*
 * Abstract description of a report's user interface: its type number, filters, grouping choices
 * and grouping method, multi-selection filters, options, title, report bytes and schema. Every
 * member is a read-only abstract property, so each subclass must supply all of them.
 */
using Sky.NetCore.Report.Grouping;
using Sky.NetCore.Report.Options;
using Sky.NetCore.Report.Filter;
using System.Collections.Generic;
using Sky.NetCore.Report.MultiSelection;

namespace Sky.NetCore.Report.Data
{
    public abstract class ReportUISpecification<groupingType>
    {
        public abstract int ReportType { get; }
        public abstract List<ReportFilter> ReportFilters { get; }
        public abstract List<ReportGroupBy<groupingType>> ReportGroupingInfos { get; }
        public abstract ReportGroupingMethod ReportGroupingMethod { get; }
        public abstract List<ReportMultiSelectionsFilter> ReportMultiSelectionFilters { get; }
        public abstract List<ReportOption> ReportOptions { get; }
        public abstract string ReportTitle { get; }
        public abstract byte[] ReportStream { get; }
        public abstract string ReportSchema { get; }


    }
}
