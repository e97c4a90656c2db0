/*
 * Request with an optional IsActive filter; null leaves the filter unset.
 */
namespace Sky.WelleRio.Application.Competencies.Contracts
{
    public class GetCompetencyProficiencyLevelsRequest
    {
        public bool? IsActive { get; set; }
    }
}
