/*
 * Request shape naming a property and the overall rating mode to query it with.
 */
#region

#endregion

namespace Sky.WelleRio.Application.OverallRatings.Contracts;

public class OverallRatingRequest
{
    public int PropertyId { get; set; }
    public OverallRatingModes OverallRatingMode { get; set; }
}
