/*
 * Describes one report filter control: its type, name, display text, whether it is mandatory, and
 * up to two default values. The longer constructor chains to the shorter one and then adds a data
 * source, a layout and a label flag.
 */
using System.Collections.Generic;

namespace Sky.NetCore.Report.Filter
{
    public class ReportFilter
    {
        //Filter Properties
        public ReportFilterType FilterType { get; private set; }

        /// <summary>
        /// This property and all the others have private setters, so a filter is fixed once it is
        /// constructed.
        /// </summary>
        public string FilterName { get; private set; }

        public string FilterDisplayText { get; private set; }

        public bool IsMandatory { get; private set; }


        // Common Properties among the many filter types
        public object DefaultValue1 { get; private set; }

        /// <summary>
        /// Both default values are null unless they are passed in.
        /// </summary>
        public object DefaultValue2 { get; private set; }

        //for multiselect dropdown
        public List<ReportFilterDatasourceItem> DataSource { get; private set; }

        //If multiple filters of type checkbox. How you want to layout the filters?
        public ReportFilterLayout Layout { get; private set; }

        public bool ShowLabel { get; private set; }

        /// <summary>
        /// Filters built with this constructor keep DataSource and Layout as null and ShowLabel as
        /// false.
        /// </summary>
        public ReportFilter(ReportFilterType filterType
            , string filterName
            , string filterDisplayText
            , bool isMandatory
            , object defaultValue1 = null
            , object defaultValue2 = null
            )
        {

            this.FilterType = filterType;
            this.FilterName = filterName;
            this.FilterDisplayText = filterDisplayText;
            this.IsMandatory = isMandatory;
            this.DefaultValue1 = defaultValue1;
            this.DefaultValue2 = defaultValue2;
 
        }

        /// <summary>
        /// Runs the shorter constructor first, so the type, name, display text, mandatory flag and
        /// defaults are set before the list-related values.
        /// </summary>
        public ReportFilter(ReportFilterType filterType
            , string filterName
            , string filterDisplayText
            , bool isMandatory
            , List<ReportFilterDatasourceItem> dataSource
            , ReportFilterLayout layout
            , bool showLabel
            , object defaultValue1 = null
            , object defaultValue2 = null
            )
        : this(filterType, filterName, filterDisplayText, isMandatory, defaultValue1, defaultValue2)
        {
            DataSource = dataSource;
            Layout = layout;
            ShowLabel = showLabel;

        }


    }
}
