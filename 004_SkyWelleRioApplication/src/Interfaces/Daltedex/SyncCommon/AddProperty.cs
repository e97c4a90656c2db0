/*
 * Holds the property and cluster repositories and the cluster preference reader used when adding a
 * property, and checks that a new property's names are not already taken. CanHandle returns a
 * Result whose failure carries the first Error found, and its caller supplies whether alternate
 * names are in use.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
  public partial class AddProperty
  {
    readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;

    private readonly IReadOnlyRepository<Domain.Clusters.Cluster> _cluserReadRepo;

    IRepository<Domain.Properties.Property> _propertyRepo;

    private readonly GetClusterPreferences _getClusterPreferences;

    public AddProperty(IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo, IReadOnlyRepository<Domain.Clusters.Cluster> cluserReadRepo,
      IRepository<Domain.Properties.Property> propertyRepo, GetClusterPreferences getClusterPreferences)
    {
      _propertyReadRepo = propertyReadRepo; _propertyRepo = propertyRepo;
      _cluserReadRepo = cluserReadRepo;
      _getClusterPreferences = getClusterPreferences;
    }

    /// <summary>
    /// The main name is checked first, so a duplicate main name is reported even when the alternate
    /// name is also invalid.
    /// </summary>
    private Result<bool, Error> CanHandle(DTO.PropertyInfo propertyInfo, bool isUseAlternateNames)
    {
      // Matching ignores case and trims only the incoming name: " Harbor " matches a stored
      // "harbor", but a stored "Harbor " does not match "Harbor".
      var isCheck = _propertyReadRepo.GetAll().Any(p => p.PropertyName.ToLower() == propertyInfo.PropertyName.Trim().ToLower());

      if (isCheck)
        return Error.ValueAlreadyExist(nameof(Resource.PropertyName), nameof(Resource.PropertyName),
              (propertyInfo.PropertyName));

      if (isUseAlternateNames)
      {
        if (string.IsNullOrWhiteSpace(propertyInfo.PropertyNameAlternate))
          return Error.ValueRequired(nameof(Resource.PropertyNameAlternate), nameof(Resource.PropertyNameAlternate));

        // Stored properties without an alternate name are skipped, so a null alternate never
        // counts as a clash.
        isCheck = _propertyReadRepo.GetAll().Any(p => p.PropertyNameAlternate != null && p.PropertyNameAlternate.ToLower() == (propertyInfo.PropertyNameAlternate.Trim().ToLower()));

        if (isCheck)
          return Error.ValueAlreadyExist(nameof(Resource.PropertyNameAlternate), nameof(Resource.PropertyNameAlternate),
                (propertyInfo.PropertyNameAlternate));

      }
      return true;
    }

  }
}
