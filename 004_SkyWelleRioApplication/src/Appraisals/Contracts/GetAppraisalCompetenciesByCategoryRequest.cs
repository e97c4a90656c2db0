/*
 * Optional category and competency ids for filtering competencies.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetAppraisalCompetenciesByCategoryRequest
{
    public int? CategoryId { get; set; }
    public int? CompetencyId { get; set; }
}
