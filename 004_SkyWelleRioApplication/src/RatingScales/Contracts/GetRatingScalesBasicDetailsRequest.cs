/*
 * Carries only the property whose rating scales are asked for.
 */
namespace Sky.WelleRio.Application.RatingScales.Contracts;

public class GetRatingScalesBasicDetailsRequest
{
    public int PropertyId { get; set; }
}
