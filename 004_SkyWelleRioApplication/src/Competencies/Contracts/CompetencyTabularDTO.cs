/*
 * Flat view of a competency for table display, shown as levels and then indicators. Levels and
 * indicators have no ids in this view. The nested lists start empty rather than null, so a
 * competency or level with no children still gives an empty collection.
 */
namespace Sky.WelleRio.Application.Competencies.Contracts;

public class CompetencyTabularDTO
{
    public int PropertyId { get; set; }
    public int CompetencyId { get; set; }
    public string CompetencyName { get; set; } = null!;
    public string? Description { get; set; }
    public string? CategoryName { get; set; }
    public List<ProficiencyLevelTabularDTO> ProficiencyLevels { get; set; } = new();
}

public class ProficiencyLevelTabularDTO
{
    public string ProficiencyLevelName { get; set; } = null!;
    public string Color { get; set; } = null!;
    public bool HasEqualWeightIndicators { get; set; }
    public List<IndicatorTabularDTO> Indicators { get; set; } = new();
}

public class IndicatorTabularDTO
{
    public int IndicatorNumber { get; set; }
    public string IndicatorName { get; set; } = null!;
    /// <summary>
    /// Weight stays nullable here, unlike in IndicatorDTO.
    /// </summary>
    public decimal? Weight { get; set; }
}
