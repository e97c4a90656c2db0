/*
 * Plain transfer object holding a parent key, key, code and name.
 */
namespace Sky.NetCore.Report.MultiSelection;

public class ReportMultiSelectionDTO
{
    public string ParentKey { get; set; }    
    public string Key { get; set; }   
    public string Code { get; set; }   
    public string Name { get; set; }    
}
