/*
 * Applies incoming property info to an existing property. Handle reads the cluster preferences,
 * loads the property through its specification, and runs CanHandle's uniqueness checks with the
 * property itself excluded. It then updates the main names and, when a time zone is given, the
 * time zone. Any failure returns the first Error found and stops later steps. On success the
 * changed entity is returned, and Handle itself makes no save call.
 */
using CSharpFunctionalExtensions;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
  public class UpdateProperty
  {
    readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
    IRepository<Domain.Properties.Property> _propertyRepo;
    private readonly GetClusterPreferences _getClusterPreferences;

    public UpdateProperty(IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
      IRepository<Domain.Properties.Property> propertyRepo, GetClusterPreferences getClusterPreferences)
    {
      _propertyReadRepo = propertyReadRepo; _propertyRepo = propertyRepo;
      _getClusterPreferences = getClusterPreferences;
    }

    public Result<Domain.Properties.Property, Error> Handle(DTO.PropertyInfo propertyInfo, Id propertyId)
    {

      // Preferences are read first because UseAlternateNames decides both whether an alternate
      // name is required and how the domain update treats it.
      var preferences = _getClusterPreferences.GetData();
      if (preferences.IsFailure)
        return preferences.Error;

      var isUseAlternateNames = preferences.Value.UseAlternateNames;

      var property = _propertyRepo.Find(new PropertyPkWithPreferencesSpecification(propertyId)).TryFirst();

      // This runs before the name checks, so an unknown id reports NotFound rather than a name
      // clash.
      if (property.HasNoValue)
        return Error.NotFound("Property", nameof(propertyId), (int)propertyId);

      var result = CanHandle(propertyInfo, propertyId, isUseAlternateNames);

      if (result.IsFailure)
        return result.Error;

      var resultUpdatePropertyMainInfo = property.Value.UpdatePropertyMainInfo(propertyInfo.PropertyName, propertyInfo.PropertyNameAlternate, isUseAlternateNames);

      if (resultUpdatePropertyMainInfo.IsFailure)
        return resultUpdatePropertyMainInfo.Error;

      // A null TimeZoneID leaves the stored time zone as it is.
      if (propertyInfo.TimeZoneID != null)
        property.Value.UpdatePropertyTimeZoneID(propertyInfo.TimeZoneID);

      return property.Value;
    }

    Result<bool, Error> CanHandle(DTO.PropertyInfo propertyInfo, Id propertyId, bool isUseAlternateNames)
    {

      // Excluding the property's own row lets it keep or recase its name. For example, property 7
      // named "Harbor" can be renamed "harbor", and only another row, such as row 9 named
      // "HARBOR", makes the check fail.
      var isCheck = _propertyReadRepo.GetAll().
      Any(p => p.PropertyName.ToLower() == propertyInfo.PropertyName.Trim().ToLower()
        && p.PropertyId != propertyId);

      if (isCheck)
        return Error.ValueAlreadyExist(nameof(Resource.PropertyName), nameof(Resource.PropertyName),
              (propertyInfo.PropertyName));

      if (isUseAlternateNames)
      {
        // With alternate names enabled, a blank alternate fails before any duplicate lookup, and
        // with them disabled the alternate is not checked.
        if (string.IsNullOrWhiteSpace(propertyInfo.PropertyNameAlternate))
          return Error.ValueRequired(nameof(Resource.PropertyNameAlternate), nameof(Resource.PropertyNameAlternate));

        isCheck = _propertyReadRepo.GetAll().
                  Any(p => p.PropertyNameAlternate != null
                  && p.PropertyId != propertyId
                  && p.PropertyNameAlternate.ToLower() == (propertyInfo.PropertyNameAlternate.Trim().ToLower())
                  );

        if (isCheck)
          return Error.ValueAlreadyExist(nameof(Resource.PropertyNameAlternate), nameof(Resource.PropertyNameAlternate),
                (propertyInfo.PropertyNameAlternate));

      }

      return true;
    }

  }
}
