/*
 * Shapes a competency section for display: a category holding competencies, each with a level name
 * and color and a list of scored indicators.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class CompetencySectionDTO
{
    public string? CompetencyCategoryName { get; set; }
    /// <summary>
    /// Object initializers must set Competencies, while Indicators below is optional and may stay
    /// null.
    /// </summary>
    public required List<Competency> Competencies { get; set; }
}

public class Competency
{
    public required string CompetencyName { get; set; }
    public required string LevelName { get; set; }
    public required string LevelColor { get; set; }
    public List<Indicator> Indicators { get; set; }
}

public class Indicator
{
    public int IndicatorNumber { get; set; }
    public string? IndicatorName { get; set; }
    public string? Notes { get; set; }
    public bool IsNAAnswer { get; set; }
    public int? Score { get; set; }
}
