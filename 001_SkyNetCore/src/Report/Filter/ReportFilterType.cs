/*
 * Enumeration of eleven report filter control kinds, each built from Id.Of with a distinct number
 * and its display name. The kinds cover date, month, year and weekday pickers, list of values,
 * checkbox, radio group and number range.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.NetCore.Report.Filter
{
    public class ReportFilterType : Enumeration
    {
        public ReportFilterType(Id id, string name) : base(id, name) { }

        /// <summary>
        /// Single pickers and range pickers alternate: DatePicker is followed by DateRangePicker,
        /// and months and years follow the same pattern.
        /// </summary>
        public static readonly ReportFilterType DatePicker = new ReportFilterType(Id.Of(1), "Date Picker");
        public static readonly ReportFilterType DateRangePicker = new ReportFilterType(Id.Of(2), "Date Range Picker");
        public static readonly ReportFilterType MonthPicker = new ReportFilterType(Id.Of(3), "Month Picker");
        public static readonly ReportFilterType MonthRangePicker = new ReportFilterType(Id.Of(4), "Month Range Picker");
        public static readonly ReportFilterType YearPicker = new ReportFilterType(Id.Of(5), "Year Picker");
        public static readonly ReportFilterType YearRangePicker = new ReportFilterType(Id.Of(6), "Year Range Picker");
        public static readonly ReportFilterType WeekdayPicker = new ReportFilterType(Id.Of(7), "Weekday Picker");

        /// <summary>
        /// Numbering continues from the pickers, so ListOfValues takes 8 and NumberRange takes 11.
        /// </summary>
        public static readonly ReportFilterType ListOfValues = new ReportFilterType(Id.Of(8), "List Of Values");
        public static readonly ReportFilterType Checkbox = new ReportFilterType(Id.Of(9), "Checkbox");
        public static readonly ReportFilterType RadioGroup = new ReportFilterType(Id.Of(10), "Radio Group");

        public static readonly ReportFilterType NumberRange = new ReportFilterType(Id.Of(11), "Number Range");

        /// <summary>
        /// Returns null, so these values come with no ResourceManager.
        /// </summary>
        public override ResourceManager GetResourceManager()
        {
            return null;
        }

    }
}
