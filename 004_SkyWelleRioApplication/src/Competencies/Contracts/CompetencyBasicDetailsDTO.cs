/*
 * Holds the smallest view of a competency: its id and name.
 */
namespace Sky.WelleRio.Application.Competencies.Contracts;

public class CompetencyBasicDetailsDTO
{
    public int CompetencyId { get; set; }
    public string CompetencyName { get; set; } = null!;
}
