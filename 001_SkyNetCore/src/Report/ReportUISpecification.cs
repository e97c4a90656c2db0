/*
 * Abstract report UI description with the same nine read-only members as the version in the Data
 * namespace, but with options declared before multi-selection filters. A concrete report must
 * override every one of them.
 */
using System.Collections.Generic;
using Sky.NetCore.Report.Filter;
using Sky.NetCore.Report.Options;
using Sky.NetCore.Report.MultiSelection;
using Sky.NetCore.Report.Grouping;

namespace Sky.NetCore.Report
{
    public abstract class ReportUISpecification<groupingType>
    {
        public abstract int ReportType { get; }
        public abstract List<ReportFilter> ReportFilters { get; }
        public abstract List<ReportGroupBy<groupingType>> ReportGroupingInfos { get; }
        public abstract ReportGroupingMethod ReportGroupingMethod { get; }
        public abstract List<ReportOption> ReportOptions { get; }
        public abstract List<ReportMultiSelectionsFilter> ReportMultiSelectionFilters { get; }
        public abstract string ReportTitle { get; }
        public abstract byte[] ReportStream { get; }
        public abstract string ReportSchema { get; }


    }
}
