/*
 * Id and display name of one rating scale type.
 */
namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class RatingScaleTypeDTO
    {
        public int RatingScaleTypeId { get; set; }
        public string RatingScaleTypeName { get; set; } = null!;
    }
}
