/*
 * Describes one rating band: its name, an optional alternate name, colour text, and the integer
 * limit that GetAppraisalSetup sorts bands by.
 */
namespace Sky.WelleRio.Application.Properties.Contracts;

public class OverallRatingDTO
{
    public string OverallRatingName { get; set; } = string.Empty;
    public string? OverallRatingNameAlternate { get; set; }
    public string Color { get; set; } = string.Empty;
    public int OverallRatingLimit { get; set; }
}
