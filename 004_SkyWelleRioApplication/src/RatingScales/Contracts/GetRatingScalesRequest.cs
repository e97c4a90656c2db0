/*
 * Input for listing one property's rating scales: the property id and the load options that shape
 * the listing.
 */
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class GetRatingScalesRequest
    {
        public int PropertyId { get; set; }
        public BasicLoadOptions LoadOptions { get; set; } = null!;
    }
}
