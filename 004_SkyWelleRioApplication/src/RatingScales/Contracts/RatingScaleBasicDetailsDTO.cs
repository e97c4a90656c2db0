/*
 * Id-and-name projection of a rating scale, with no type, scores or alternate name.
 */
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class RatingScaleBasicDetailsDTO
    {
        public int RatingScaleId { get; set; }
        public string RatingScaleName { get; set; } = null!;
    }
}
