using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.RatingScales.Specifications;

/// <summary>
/// Every overall rating of the property.
/// </summary>
public class OverallRatingByPropertySpecification : Specification<OverallRating>
{
    public OverallRatingByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
