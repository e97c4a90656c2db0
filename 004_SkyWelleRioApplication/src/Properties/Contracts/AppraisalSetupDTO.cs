/*
 * Carries one property's appraisal setup out to callers: an optional posting role, the overall
 * rating mode, its rating bands and the auto-accept flag.
 */
namespace Sky.WelleRio.Application.Properties.Contracts;

public class AppraisalSetupDTO
{
    public int? PostingRoleId { get; set; }
    public string? PostingRoleName { get; set; }
    public int OverallRatingModeId { get; set; }
    public string? OverallRatingModeName { get; set; } = null!;
    public List<OverallRatingDTO> OverallRating { get; set; } = new();
    public bool AutoAcceptApprisal { get; set; }
}
