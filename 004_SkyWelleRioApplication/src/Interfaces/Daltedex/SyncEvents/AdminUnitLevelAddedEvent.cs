/*
 * Turns an incoming level-added sync message into a new AdminUnitLevel. Handle(envelope) finds the
 * active Daltedex interface and matches the message's PropertyCode against the interface
 * properties' MappingCode to get a property id. It then passes an AdminUnitLevelInfo to the
 * synchronous Handle overload, which reads the cluster preferences once and hands the
 * UseAlternateNames flag to Add. Add runs the duplicate checks in CanHandle before it creates the
 * entity through its factory and adds it to the repository. Failures inside the helpers are
 * carried as Error values and become a faulted task only at the envelope level.
 */
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.Interfaces.DTO;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.NetCore.Repository.Interfaces;
using MediatR;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;


public static class AdminUnitLevelAddedEvent
{
    /// <summary>
    /// Handles the sync event for a new admin unit level. The Daltedex interface must be active and
    /// the mapped property must exist and be active before the level is added.
    /// </summary>
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitLevelAddedMessage>>
    {
        #region Props

        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private IReadOnlyRepository<AdminUnitLevel> _adminUnitLevelReadRepo;
        private IRepository<AdminUnitLevel> _adminUnitLevelRepo;

        #endregion

        #region Ctor

        public Handler(
            IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IReadOnlyRepository<AdminUnitLevel> adminUnitLevelReadRepo,
            IRepository<AdminUnitLevel> adminUnitLevelRepo, GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _adminUnitLevelReadRepo = adminUnitLevelReadRepo;
            _adminUnitLevelRepo = adminUnitLevelRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        #endregion

        public Task Handle(EventEnvelope<AdminUnitLevelAddedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            var daltedexInterface =
                _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                    .TryFirst();

            // A missing active Daltedex interface is reported as a faulted task and not as a Result
            // value.
            if (daltedexInterface.HasNoValue)
                return Task.FromException(
                    new Exception(Error.NotFound(nameof(Domain.Interfaces.Interface),
                        nameof(Domain.Interfaces.Interface),
                        InterfaceType.Daltedex).Message));

            // The matched interface property supplies the PropertyId that the new level belongs
            // to; if several properties share the mapping code, TryFirst takes the first one.
            var adminUnitLevel =
                daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

            // An inactive match and a missing match get different errors, so the message names the
            // cause: InvalidEntityState for an inactive property and NotFound for an unknown code.
            if (adminUnitLevel.HasValue && adminUnitLevel.Value.IsActive is false)
                return Task.FromException(
                    new Exception(Error.InvalidEntityState(nameof(Domain.Interfaces.InterfaceProperty),
                        request_.PropertyCode,
                        nameof(Domain.Interfaces.InterfaceProperty.MappingCode)).Message));
            else if (adminUnitLevel.HasNoValue)
                return Task.FromException(
                    new Exception(Error.NotFound(nameof(Domain.Interfaces.InterfaceProperty),
                        nameof(Domain.Interfaces.InterfaceProperty),
                        request_.PropertyCode).Message));

            // The names are copied as received. CanHandle trims them only for its comparisons, so
            // the factory gets them untrimmed.
            var adminUnitInfo = new AdminUnitLevelInfo()
            {
                PropertyId = Id.Of((int)adminUnitLevel.Value.PropertyId),
                LevelNumber = request_.LevelNumber,
                AdminUnitLevelName = request_.LevelName,
                AdminUnitLevelNameAlternate = request_.LevelNameAlternate
            };

            var handleResult = Handle(adminUnitInfo);

            // A failed Result is rethrown as a plain Exception that carries only the Error's
            // message text, not the Error object.
            if (handleResult.IsFailure)
                return Task.FromException(new Exception(handleResult.Error.Message));

            return Task.FromResult(true);
        }

        #region Helper

        /// <summary>
        /// This overload can be called directly with an AdminUnitLevelInfo, and then the caller
        /// must supply a resolved PropertyId. It returns the created level, or the first Error
        /// raised by the preferences lookup, the validation or the factory.
        /// </summary>
        public Result<AdminUnitLevel, Error> Handle(AdminUnitLevelInfo levelInfo)
        {
            var clusterPreferenceResult = _getClusterPreferences.GetData();

            if (clusterPreferenceResult.IsFailure) return clusterPreferenceResult.Error;

            // The flag decides whether CanHandle requires and checks an alternate name, and it is
            // also passed on to the factory.
            var isUseAlternateNames =
                clusterPreferenceResult.Value.UseAlternateNames;

            var result = Add(levelInfo, isUseAlternateNames);
            if (result.IsFailure)
                return result.Error;

            return result.Value;
        }
        private Result<AdminUnitLevel, Error> Add(AdminUnitLevelInfo levelInfo, bool isUseAlternateNames)
        {
            var hasHandleResult = CanHandle(levelInfo, isUseAlternateNames);

            if (hasHandleResult.IsFailure)
                return hasHandleResult.Error;

            // creating adminUnitLevel object
            var adminUnitLevel =
                AdminUnitLevel.Factory.Create(
                    levelInfo.PropertyId,
                    levelInfo.LevelNumber,
                    levelInfo.AdminUnitLevelName,
                    levelInfo.AdminUnitLevelNameAlternate,
                    isUseAlternateNames);

            if (adminUnitLevel.IsFailure)
                return adminUnitLevel.Error;

            // The entity is only added to the repository here; nothing in this handler commits it.
            _adminUnitLevelRepo.Add(adminUnitLevel.Value);

            return adminUnitLevel.Value;
        }
        /// <summary>
        /// A level is rejected when its property already has a level with the same name, the same
        /// alternate name (checked only when alternate names are in use) or the same level number.
        /// The checks run in that order, and the first hit is returned.
        /// </summary>
        private Result<bool, Error> CanHandle(AdminUnitLevelInfo levelInfo, bool isUseAlternateNames)
        {
            // The comparison ignores case and trims only the incoming name. With an existing level
            // "Region", an incoming " region " becomes "region" and counts as a duplicate. A
            // stored "Region " would not match an incoming "Region".
            var levelName = _adminUnitLevelReadRepo.Find(new AdminUnitLevelPKSpecification(levelInfo.PropertyId))
                  .Any(l => l.LevelName.ToLower() == levelInfo.AdminUnitLevelName.Trim().ToLower());

            if (levelName)
                return Error.ValueAlreadyExist(nameof(AdminUnitLevel.LevelName), nameof(AdminUnitLevel.LevelName), levelInfo.AdminUnitLevelName);

            if (isUseAlternateNames == true)
            {
                // When alternate names are switched on, a null, empty or whitespace-only alternate
                // name is refused before any duplicate lookup runs.
                if (string.IsNullOrWhiteSpace(levelInfo.AdminUnitLevelNameAlternate))
                    return Error.ValueRequired(nameof(AdminUnitLevel.LevelNameAlternate), nameof(AdminUnitLevel.LevelNameAlternate));

                // Stored levels without an alternate name are skipped, so the lowered comparison
                // is never applied to null.
                var levelAlternateName = _adminUnitLevelReadRepo.Find(new AdminUnitLevelPKSpecification(levelInfo.PropertyId))
                  .Any(l => l.LevelNameAlternate != null && l.LevelNameAlternate.ToLower() == levelInfo.AdminUnitLevelNameAlternate.Trim().ToLower());

                if (levelAlternateName)
                    return Error.ValueAlreadyExist(nameof(AdminUnitLevel.LevelNameAlternate),
                        nameof(AdminUnitLevel.LevelNameAlternate),
                        levelInfo.AdminUnitLevelNameAlternate);
            }

            // The level number must be unique within the property even when both names are new.
            var levelNumber = _adminUnitLevelReadRepo.Find(new AdminUnitLevelPKSpecification(levelInfo.PropertyId))
               .Any(l => l.LevelNumber == levelInfo.LevelNumber);

            if (levelNumber)
                return Error.ValueAlreadyExist(nameof(AdminUnitLevel.LevelNumber),
                nameof(AdminUnitLevel.LevelNumber),
                levelInfo.LevelNumber.ToString());
            else
                return true;
        }
        #endregion
    }
}
