/*
 * Enumeration class that declares no values of its own; instances come only through its public
 * constructor.
 */
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Report.MultiSelection
{
    public class ReportMultiSelectionType : Enumeration
    {
        public ReportMultiSelectionType(Id id, string name) : base(id, name)
        {
        }

        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }
}
