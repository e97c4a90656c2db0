/*
 * Carries one property's competency setup out to callers: whether competency categories are used,
 * the weighing method, and an optional competency rating scale.
 */
namespace Sky.WelleRio.Application.Properties.Contracts;

public class CompetencySetupDTO
{
    public bool UseCompetencyCategory { get; set; }
    public int WeighingMethodId { get; set; }
    public string? WeighingMethodName { get; set; } = null!;
    public int? CompetencyRatingScaleId { get; set; }
    public string? CompetencyRatingScaleName { get; set; }
}
