/*
 * Enumeration of two report grouping methods, ReportDesignerGrouping and ReportQueryGrouping, each
 * built from Id.Of and a display name. GetResourceManager returns null for both.
 */
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Report.Grouping
{
    public class ReportGroupingMethod : Enumeration
    {
        public ReportGroupingMethod(Id id, string name) : base(id, name) { }

        public static readonly ReportGroupingMethod ReportDesignerGrouping = new ReportGroupingMethod(Id.Of(1), "Report Designer Grouping");

        public static readonly ReportGroupingMethod ReportQueryGrouping = new ReportGroupingMethod(Id.Of(2), "Report Query Grouping");

        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }
}
