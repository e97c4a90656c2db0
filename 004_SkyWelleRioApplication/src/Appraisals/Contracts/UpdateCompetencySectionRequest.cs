/*
 * Request body carrying the chosen proficiency level and one answer per indicator, with an
 * optional score, notes and an N/A flag.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class UpdateCompetencySectionRequest
{
    public int ProficiencyLevelId { get; set; }
    public List<IndicatorAnswer> IndicatorAnswers { get; set; }
}

public class IndicatorAnswer
{
    public int IndicatorId { get; set; }
    public bool IsNAAnswer { get; set; }
    public int? Score { get; set; }
    public string Notes { get; set; }
}
