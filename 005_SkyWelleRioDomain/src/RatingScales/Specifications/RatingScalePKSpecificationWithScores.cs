/*
 * Selects one rating scale by property and scale id, with its scores included.
 */
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.RatingScales.Specifications;

/// <summary>
/// The rating scale with its scores.
/// </summary>
public class RatingScalePKSpecificationWithScores : Specification<RatingScale>
{
    /// <summary>
    /// A scale id paired with another property's id matches nothing.
    /// </summary>
    public RatingScalePKSpecificationWithScores(Id propertyId, Id ratingScaleId) : base(x => x.PropertyId == propertyId && x.RatingScaleId == ratingScaleId)
    {
        AddInclude(x => x.RatingScaleScores);
    }
}
