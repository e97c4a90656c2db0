/*
 * Abstract id and text pair for a filter's data source; subclasses call the constructor, which
 * sets both values.
 */
namespace Sky.NetCore.Report.Filter
{
    public abstract class ReportFilterDatasourceItem
    {
        public int id
        {
            get; set;
        }

        public string text
        {
            get; set;
        }

        public ReportFilterDatasourceItem(int _id, string _text)
        {
            this.id = _id;
            this.text = _text;
        }
    }
}
