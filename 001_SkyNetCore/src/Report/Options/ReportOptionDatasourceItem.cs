/*
 * Concrete id and text pair for an option's data source; the constructor sets both, and both
 * remain settable.
 */
namespace Sky.NetCore.Report.Options
{
    public class ReportOptionDatasourceItem
    {
        public int id
        {
            get; set;
        }

        public string text
        {
            get; set;
        }

        public ReportOptionDatasourceItem(int _id, string _text)
        {
            this.id = _id;
            this.text = _text;
        }
    }
}
