/*
 * Read-side view of one competency, with its category name and its levels and indicators nested
 * inside. Unlike the add request, levels carry a name and color here, and each indicator carries
 * an IndicatorId and a Weight that is never null.
 */
namespace Sky.WelleRio.Application.Competencies.Contracts;

public class CompetencyDTO
{
    public int PropertyId { get; set; }

    public string CompetencyName { get; set; } = null!;

    public string? CompetencyNameAlternate { get; set; }

    public string? Description { get; set; }

    public int? CategoryId { get; set; }

    public string? CategoryName { get; set; }

    public List<ProficiencyLevelDTO> ProficiencyLevels { get; set; } = null!;
}

public class ProficiencyLevelDTO
{
    public int ProficiencyLevelId { get; set; }
    public string ProficiencyLevelName { get; set; } = null!;
    public string Color { get; set; } = null!;
    public bool IsActive { get; set; }
    public bool HasEqualWeightIndicators { get; set; }
    public List<IndicatorDTO> Indicators { get; set; } = null!;
}

public class IndicatorDTO
{
    public int IndicatorId { get; set; }
    public int IndicatorNumber { get; set; }
    public string IndicatorName { get; set; } = null!;
    public string? IndicatorNameAlternate { get; set; }
    /// <summary>
    /// Weight is a non-nullable decimal here, while the add request's indicator allows it to be
    /// null.
    /// </summary>
    public decimal Weight { get; set; }
    public bool AcceptNAAnswer { get; set; }
}
