/*
 * One row in a property's competency list. It gives counts of indicators and proficiency levels
 * instead of the nested detail.
 */
namespace Sky.WelleRio.Application.Competencies.Contracts;

public class CompetencyListDTO
{
    public int PropertyId { get; set; }

    public int CompetencyId { get; set; }

    public string CompetencyName { get; set; } = null!;

    public string? CategoryName { get; set; }

    public int IndicatorsCount { get; set; }

    public int LevelsCount { get; set; }
}
