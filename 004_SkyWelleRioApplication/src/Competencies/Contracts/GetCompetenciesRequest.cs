/*
 * Input that pairs a property id with the BasicLoadOptions used when listing its competencies.
 */
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class GetCompetenciesRequest
{
    public int PropertyId { get; set; }
    public BasicLoadOptions LoadOptions { get; set; } = null!;
}
