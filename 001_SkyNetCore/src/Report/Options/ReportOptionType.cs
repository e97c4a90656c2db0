/*
 * Enumeration of four report option control kinds: ListOfValues, Checkbox, RadioGroup and Number.
 * The Id.Of arguments restart at 1, independent of ReportFilterType. GetResourceManager returns
 * null.
 */
using System.Collections.Generic;
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Report.Options
{
    public class ReportOptionType : Enumeration
    {
        public ReportOptionType(Id id, string name) : base(id, name) { }

        public static readonly ReportOptionType ListOfValues = new ReportOptionType(Id.Of(1), "List Of Values");
        public static readonly ReportOptionType Checkbox = new ReportOptionType(Id.Of(2), "Checkbox");
        public static readonly ReportOptionType RadioGroup = new ReportOptionType(Id.Of(3), "Radio Group");
        public static readonly ReportOptionType Number = new ReportOptionType(Id.Of(4), "Number");

        public override ResourceManager GetResourceManager()
        {
            return null;
        }

    }
}
