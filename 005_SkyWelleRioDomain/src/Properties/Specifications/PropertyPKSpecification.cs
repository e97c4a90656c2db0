using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Properties.Specifications;

/// <summary>
/// The property with the given id, without preferences.
/// </summary>
public class PropertyPKSpecification : Specification<Property>
{
    public PropertyPKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
