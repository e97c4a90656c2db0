/*
 * Selects a property by its id and includes its preferences.
 */
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Properties.Specifications;

/// <summary>
/// The property with its preferences.
/// </summary>
public class PropertyPkWithPreferencesSpecification : Specification<Property>
{
    public PropertyPkWithPreferencesSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
        // PropertyPKSpecification matches the same row but adds no include.
        AddInclude(x => x.PropertyPreferences);
    }
}
