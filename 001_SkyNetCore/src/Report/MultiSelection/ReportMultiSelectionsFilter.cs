/*
 * One multi-selection filter, with a name, type, mode and chosen values. MultiSelectionValues
 * starts as an empty list rather than null, so values can be added directly.
 */
using System.Collections.Generic;
using Sky.NetCore.Report.Filter;

namespace Sky.NetCore.Report.MultiSelection;

public class ReportMultiSelectionsFilter
{    
    public virtual string MultiSelectionName { get; set; }   
    public virtual ReportMultiSelectionType MultiSelectionType { get; set; }
    public virtual ReportMultiSelectionMode MultiSelectionMode { get; set; }
    public virtual string Name { get; set; }
    public List<ReportMultiSelectionDTO> MultiSelectionValues { get; set; } = new List<ReportMultiSelectionDTO> { };
}
