/*
 * Loads one property through a specification that brings its preferences along, and returns those
 * preferences. It tells two failures apart: no matching property, or a property whose
 * PropertyPreferences is null. Each failure is a NotFound error that carries the id cast to int.
 * On success the preferences object itself is returned, and it converts implicitly to the success
 * side of the Result.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Properties.Queries.Common;

public class GetPropertyPreferences
{
    private IReadOnlyRepository<Property> _propertyReadRepo;

    public GetPropertyPreferences(IReadOnlyRepository<Property> propertyReadRepo)
    {
        _propertyReadRepo = propertyReadRepo;
    }
    public Result<PropertyPreferences, Error> GetData(Id propertyId)
    {
        var PropertyPkWithPreferencesSpecification = new PropertyPkWithPreferencesSpecification(propertyId);
        // TryFirst gives a Maybe, so an empty match becomes HasNoValue instead of an exception.
        var propertyPreferencesResult = _propertyReadRepo.Find(PropertyPkWithPreferencesSpecification).TryFirst();
        if (propertyPreferencesResult.HasNoValue)
            return Error.NotFound("property", "property", (int)propertyId);
        var propertyPreferencesData = propertyPreferencesResult.Value.PropertyPreferences;
        if (propertyPreferencesData == null)
            return Error.NotFound(nameof(PropertyPreferences), nameof(PropertyPreferences), (int)propertyId);

        return propertyPreferencesData;
    }
}
