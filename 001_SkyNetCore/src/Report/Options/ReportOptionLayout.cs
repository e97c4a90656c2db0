/*
 * Enumeration of two layouts for a group of option controls, Horizontal and Vertical, each built
 * from Id.Of and a name. GetResourceManager returns null.
 */
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Report.Options
{
    public class ReportOptionLayout : Enumeration
    {
        public ReportOptionLayout(Id id, string name) : base(id, name) { }


        public static readonly ReportOptionLayout Horizontal = new ReportOptionLayout(Id.Of(1), "Horizontal");
        public static readonly ReportOptionLayout Vertical = new ReportOptionLayout(Id.Of(2), "Vertical");

        public override ResourceManager GetResourceManager()
        {
            return null;
        }

    }
}
