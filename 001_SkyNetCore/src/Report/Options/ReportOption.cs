/*
 * Describes one report option control: its type, name, display text, whether it is mandatory, and
 * a single default value. The longer constructor chains to the shorter one and then adds a data
 * source, a layout and a label flag.
 */
using System.Collections.Generic;

namespace Sky.NetCore.Report.Options
{
    public class ReportOption
    {
        //Option Properties
         public ReportOptionType OptionType { get; private set; }

        /// <summary>
        /// All properties have private setters, so an option is fixed once it is constructed.
        /// </summary>
        public string OptionName { get; private set; }

        public string OptionDisplayText { get; private set; }

        public bool IsMandatory { get; private set; }
      

        // Common Properties among the many filter types
        public object DefaultValue { get; private set; }

        //for multiselect dropdown
        public List<ReportOptionDatasourceItem> DataSource { get; private set; }

        //If multiple filters of type checkbox. How you want to layout the filters?
        public ReportOptionLayout Layout { get; private set; }

        public bool ShowLabel { get; private set; }
         /// <summary>
         /// Unlike ReportFilter, an option takes only one default value, which is null unless
         /// passed in.
         /// </summary>
         public ReportOption(ReportOptionType optionType
            , string optionName
            , string optionDisplayText
            , bool isMandatory
            , object defaultValue = null)
        {
            OptionType = optionType;
            OptionName = optionName;
            OptionDisplayText = optionDisplayText;
            IsMandatory = isMandatory;
            DefaultValue = defaultValue;
          
           
        }

        /// <summary>
        /// DataSource, Layout and ShowLabel are set only here; the shorter constructor leaves them
        /// as null, null and false.
        /// </summary>
        public ReportOption(ReportOptionType optionType
            , string optionName
            , string optionDisplayText
            , bool isMandatory
            , List<ReportOptionDatasourceItem> dataSource
            , ReportOptionLayout layout
            , bool showLabel
            , object defaultValue = null
            )
        : this(optionType, optionName, optionDisplayText, isMandatory, defaultValue)
        {
            DataSource = dataSource;
            Layout = layout;
            ShowLabel = showLabel;

        }

    }
}
