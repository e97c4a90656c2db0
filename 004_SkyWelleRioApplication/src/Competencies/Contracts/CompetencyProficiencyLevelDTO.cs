/*
 * Names one proficiency level by its id and number, with an optional name and color.
 */
namespace Sky.WelleRio.Application.Competencies.Contracts;

public class CompetencyProficiencyLevelDTO
{
    public int ProficiencyLevelId { get; set; }

    public int ProficiencyLevelNumber { get; set; }

    public string? ProficiencyLevelName { get; set; }

    public string? ProficiencyLevelColor { get; set; }
}
