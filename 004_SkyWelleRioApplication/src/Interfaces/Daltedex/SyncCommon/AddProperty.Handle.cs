using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
  public partial class AddProperty
  {
    /// <summary>
    /// Creates a synchronised property in the first cluster under the next property id and queues
    /// it in the repository; nothing is saved here. The notice carries no symbol, so the property
    /// code stands for it, and the preferences start with the ScoreOnly rating mode.
    /// </summary>
    public Result<Property, Error> Handle(DTO.PropertyInfo propertyInfo)
    {
      var preferences = _getClusterPreferences.GetData();
      if (preferences.IsFailure)
        return preferences.Error;

      var isUseAlternateNames = preferences.Value.UseAlternateNames;

      var canHandleResult = CanHandle(propertyInfo, isUseAlternateNames);
      if (canHandleResult.IsFailure)
        return canHandleResult.Error;

      var propertyId = _propertyRepo.GetNextId(p => p.PropertyId);

      var propertyPreferencesInfo = PropertyPreferencesInfo.Create(propertyId, OverallRatingMode.ScoreOnly);
      if (propertyPreferencesInfo.IsFailure)
        return propertyPreferencesInfo.Error;

      var propertyResult = Property.Factory.Create(preferences.Value.ClusterId, propertyId, propertyInfo.PropertyCode,
        propertyInfo.PropertyName, propertyInfo.PropertyNameAlternate, propertyInfo.PropertyCode, null,
        propertyPreferencesInfo.Value, isUseAlternateNames);
      if (propertyResult.IsFailure)
        return propertyResult.Error;

      _propertyRepo.Add(propertyResult.Value);
      return propertyResult.Value;
    }
  }
}
