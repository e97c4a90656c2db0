using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Grades.Specifications;

/// <summary>
/// Grade collections of the property (or the one collection) with their items loaded.
/// </summary>
public class GradeCollectionPKSpecificationWithItems : Specification<GradeCollection>
{
    public GradeCollectionPKSpecificationWithItems(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
        AddInclude(x => x.GradeCollectionItems);
    }

    public GradeCollectionPKSpecificationWithItems(Id propertyId, Id collectionId) : base(x => x.PropertyId == propertyId && x.CollectionId == collectionId)
    {
        AddInclude(x => x.GradeCollectionItems);
    }
}
