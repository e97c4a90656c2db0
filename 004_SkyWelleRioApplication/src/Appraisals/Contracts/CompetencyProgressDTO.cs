/*
 * Reports one competency's id, its name and whether it is completed.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class CompetencyProgressDTO
{
    public int CompetencyId { get; set; }
    public string? CompetencyName { get; set; }
    public bool IsCompleted { get; set; }
}
