/*
 * One row of a rating-scale list: id, name and score count, with the type given by name rather
 * than by the RatingScaleTypeId used in RatingScaleDTO.
 */
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class RatingScaleListDTO
    {
        public int RatingScaleId { get; set; }
        public int NumberOfScores { get; set; }
        public string RatingScaleName { get; set; } = null!;
        public string RatingScaleTypeName { get; set; } = null!;
    }
}
