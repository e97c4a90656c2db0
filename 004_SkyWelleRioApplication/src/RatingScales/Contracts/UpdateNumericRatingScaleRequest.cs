/*
 * Update input for a numeric scale: names, range bounds, step size and labels for both anchors,
 * checked by UpdateNumericRatingScaleRequestValidator.
 */
namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class UpdateNumericRatingScaleRequest
    {
        public string RatingScaleName { get; set; } = null!;
        public string? RatingScaleNameAlternate { get; set; }
        public int RangeFrom { get; set; }
        public int RangeTo { get; set; }
        public int StepSize { get; set; }
        public string AnchorLabelFrom { get; set; } = null!;
        public string AnchorLabelTo { get; set; } = null!;
    }
}
