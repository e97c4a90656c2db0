/*
 * Request for competencies of one property, with basic load options.
 */
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class GetTabularCompetenciesRequest
{
    public int PropertyId { get; set; }
    public BasicLoadOptions LoadOptions { get; set; }
}
