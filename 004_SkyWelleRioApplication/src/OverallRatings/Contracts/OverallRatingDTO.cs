/*
 * Carries one overall rating band to callers: its name, optional alternate name, limit and color.
 */
namespace Sky.WelleRio.Application.OverallRatings.Contracts;

public class OverallRatingDTO
{
    public string OverallRatingName { get; set; }
    public string? OverallRatingNameAlternate { get; set; }
    public int OverallRatingLimit { get; set; }
    public string? Color { get; set; }
}
