/*
 * One score of a rating scale, with a required description and an optional alternate description,
 * the score-level counterpart of the alternate scale name.
 */
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class RatingScaleScoreDTO
    {
        public int Score { get; set; }
        public string Description { get; set; } = null!;
        public string? DescriptionAlternate { get; set; }
    }
}
