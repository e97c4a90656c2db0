/*
 * Update input for a Likert scale, checked by UpdateRatingScaleRequestValidator. Its scores are
 * domain RatingScaleScore objects, not RatingScaleScoreDTO.
 */
using Sky.WelleRio.Domain.RatingScales;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class UpdateLikertRatingScaleRequest
    {
        public string RatingScaleName { get; set; } = null!;
        public string? RatingScaleNameAlternate { get; set; }
        public int NumberOfScores { get; set; }
        public List<RatingScaleScore> RatingScaleScores { get; set; } = null!;
    }
}
