/*
 * Shapes competencies for the result view: section title, competency name, and level id, name and
 * color. Each indicator carries its id, number, name, notes, two N/A flags, the current score, and
 * the last score with its year.
 */
namespace Sky.WelleRio.Application.Appraisals.ViewResult.Contracts;

public class CompetencyDTO
{
    public string? SectionTitle { get; set; }
    public string? CompetencyName { get; set; }
    public int LevelId { get; set; }
    public string? LevelName { get; set; }
    public string? LevelColor { get; set; }
    public List<IndicatorDTO>? Indicators { get; set; }
}

public class IndicatorDTO
{
    public int IndicatorId { get; set; }
    public int IndicatorNumber { get; set; }
    public string? IndicatorName { get; set; }
    public string? Notes { get; set; }
    public bool IsNAAnswer { get; set; }
    public bool AcceptNAAnswer { get; set; }
    public int? LastScoreYear { get; set; }
    public int? LastScore { get; set; }
    public int? Score { get; set; }
}
