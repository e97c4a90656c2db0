/*
 * Pairs an overall rating mode's numeric id with its display name for callers.
 */
#region

#endregion

namespace Sky.WelleRio.Application.OverallRatings.Contracts;

public class OverallRatingModeDTO
{
    public int OverallRatingModeId { get; set; }
    public string OverallRatingModeName { get; set; }
}
