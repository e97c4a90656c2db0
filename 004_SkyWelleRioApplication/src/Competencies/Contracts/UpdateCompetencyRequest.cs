/*
 * Payload for editing a competency, its proficiency levels and their indicators. Every top-level
 * field is nullable. Each level and each indicator carries an EntityState, and
 * UpdateCompetencyRequestValidator checks the nested lists item by item.
 */
using Sky.WelleRio.Domain.Competencies;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class UpdateCompetencyRequest 
{
    public string? CompetencyName { get; set; } = null!;
    public string? CompetencyNameAlternate { get; set; } = null!;
    public string? Description { get; set; } = null!;
    public int? CategoryId { get; set; }
    public List<ProficiencyLevelToUpdate>? ProficiencyLevels { get; set; }
}

public class ProficiencyLevelToUpdate
{
    /// <summary>
    /// Weights are only checked by the validator when this flag is false.
    /// </summary>
    public int ProficiencyLevelId { get; set; }
    public bool HasEqualWeightIndicators { get; set; }
    public bool IsActive { get; set; }
    public EntityState State { get; set; } 
    public List<IndicatorToUpdate>? Indicators { get; set; }
}

public class IndicatorToUpdate
{
    /// <summary>
    /// May be null; the validator checks it only when it has a value.
    /// </summary>
    public int? IndicatorId { get; set; }
    public int IndicatorNumber { get; set; }
    public string IndicatorName { get; set; } = null!;
    public string? IndicatorNameAlternate { get; set; }
    public decimal? Weight { get; set; }
    public bool AcceptNAAnswer { get; set; }
    public EntityState State { get; set; }
}
