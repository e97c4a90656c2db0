/*
 * Enumeration of two layouts for a group of filter controls, Horizontal and Vertical, each built
 * from Id.Of and a name. GetResourceManager returns null.
 */
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Report.Filter
{
    public class ReportFilterLayout : Enumeration
    {
        public ReportFilterLayout(Id id, string name) : base(id, name) { }


        public static readonly ReportFilterLayout Horizontal = new ReportFilterLayout(Id.Of(1), "Horizontal");
        public static readonly ReportFilterLayout Vertical = new ReportFilterLayout(Id.Of(2), "Vertical");

        public override ResourceManager GetResourceManager()
        {
            return null;
        }

    }
}
