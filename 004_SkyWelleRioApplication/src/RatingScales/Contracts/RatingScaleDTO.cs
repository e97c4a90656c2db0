/*
 * Detail view of one rating scale that covers both kinds. NumberOfScores and RatingScaleScores
 * match the Likert update request, while the nullable range, step and anchor-label fields match
 * the numeric one, so fields for the other kind can stay null.
 */
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class RatingScaleDTO
    {
        public string RatingScaleName { get; set; } = null!;
        public string? RatingScaleNameAlternate { get; set; }
        public int RatingScaleTypeId { get; set; }
        public int NumberOfScores { get; set; }

        public int? RangeFrom { get; set; }
        public int? RangeTo { get; set; }
        public int? StepSize { get; set; }

        public string? LabelAnchorsFrom { get; set; }
        public string? LabelAnchorsTo { get; set; }
        public bool IsRatingScaleUsed { get; set; }

        public List<RatingScaleScoreDTO>? RatingScaleScores { get; set; } = null!;
    }
}
