/*
 * Enumeration of three multi-selection modes, Grid, Tree and Cascade, each built from Id.Of and a
 * name. The static fields are declared before the constructor, which C# allows. GetResourceManager
 * returns null.
 */
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Report.MultiSelection
{
    public class ReportMultiSelectionMode : Enumeration
    {
        public static readonly ReportMultiSelectionMode Grid = new ReportMultiSelectionMode(Id.Of(1), "Grid");

        public static readonly ReportMultiSelectionMode Tree = new ReportMultiSelectionMode(Id.Of(2), "Tree");

        public static readonly ReportMultiSelectionMode Cascade = new ReportMultiSelectionMode(Id.Of(3), "Cascade");

        public ReportMultiSelectionMode(Id id, string name) : base(id, name)
        {
        }

        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }

}
