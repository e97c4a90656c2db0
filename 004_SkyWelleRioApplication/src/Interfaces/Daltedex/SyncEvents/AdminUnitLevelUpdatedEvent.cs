/*
 * Renames an existing administrative unit level in answer to a Daltedex level-updated message.
 * This handler does not require an open sync window. It rejects an inactive property, never
 * creates a missing level, and does not mark the level as synced. The message path resolves the
 * interface and property, then hands an AdminUnitLevelInfo to the public Handle overload. That
 * overload reads the UseAlternateNames preference and calls Update. Update checks that the level
 * exists, then runs CanHandle to enforce unique names within the property, and only then calls
 * UpdateMainInfo.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class AdminUnitLevelUpdatedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitLevelUpdatedMessage>>
    {
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        /// <summary>
        /// Two repositories are kept: the read-only one is scanned for duplicate names across the
        /// property, and the writable one supplies the level that is actually changed.
        /// </summary>
        private IReadOnlyRepository<AdminUnitLevel> _adminUnitLevelReadRepo;
        private IRepository<AdminUnitLevel> _adminUnitLevelRepo;

        public Handler(
            IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IReadOnlyRepository<AdminUnitLevel> adminUnitLevelReadRepo,
            IRepository<AdminUnitLevel> adminUnitLevelRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _adminUnitLevelReadRepo = adminUnitLevelReadRepo;
            _adminUnitLevelRepo = adminUnitLevelRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task Handle(EventEnvelope<AdminUnitLevelUpdatedMessage> request, CancellationToken cancellationToken)
        {
            AdminUnitLevelUpdatedMessage request_ = request.Event;
            Maybe<Domain.Interfaces.Interface> mInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (mInterface.HasNoValue) return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            Maybe<InterfaceProperty> mProperty = mInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // An existing but inactive property gives an invalid-state error. This check comes
            // before the not-found check so that each case gets its own error.
            if (mProperty.HasValue && !mProperty.Value.IsActive) return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (mProperty.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            AdminUnitLevelInfo adminUnitLevel = new AdminUnitLevelInfo
            {
                PropertyId = Id.Of(mProperty.Value.PropertyId),
                LevelNumber = request_.LevelNumber,
                AdminUnitLevelName = request_.LevelName,
                AdminUnitLevelNameAlternate = request_.LevelNameAlternate,
            };

            // The synchronous overload does the work, so callers other than the notification
            // pipeline can reuse it and get a Result instead of a faulted task.
            Result<bool, Error> result = Handle(adminUnitLevel);
            if (result.IsFailure) return Task.FromException(new Exception(result.Error.Message));

            return Task.FromResult(true);
        }

        /// <summary>
        /// Reads the alternate-name preference once and passes it to both the validation and the
        /// domain update, so the two see the same setting.
        /// </summary>
        public Result<bool, Error> Handle(AdminUnitLevelInfo levelInfo)
        {
            Result<ClusterPreferences, Error> preferencesResult = _getClusterPreferences.GetData();
            if (preferencesResult.IsFailure) return preferencesResult.Error;
            bool isUseAlternateNames = preferencesResult.Value.UseAlternateNames;

            Result<bool, Error> updateResult = Update(levelInfo, isUseAlternateNames);
            if (updateResult.IsFailure) return updateResult.Error;

            return updateResult.Value;
        }
        private Result<bool, Error> Update(AdminUnitLevelInfo levelInfo, bool isUseAlternateNames)
        {
            // A level that does not exist is reported as not-found before any name checks run.
            // Level updates never create new levels.
            Maybe<AdminUnitLevel> mAdminUnitLevel = _adminUnitLevelRepo.Find(new AdminUnitLevelPKSpecification(levelInfo.PropertyId, levelInfo.LevelNumber)).TryFirst();
            if (mAdminUnitLevel.HasNoValue) return Error.NotFound("AdminUnitLevel", "AdminUnitLevel", $"{levelInfo.PropertyId} - {levelInfo.LevelNumber}");

            // Validation runs only after the target level is found, and before any change is made
            // to it.
            Result<bool, Error> checkResult = CanHandle(levelInfo, isUseAlternateNames);
            if (checkResult.IsFailure) return checkResult.Error;

            Result<bool, Error> updateResult = mAdminUnitLevel.Value.UpdateMainInfo(levelInfo.AdminUnitLevelName, levelInfo.AdminUnitLevelNameAlternate, isUseAlternateNames);
            if (updateResult.IsFailure) return updateResult.Error;

            return true;
        }
        /// <summary>
        /// Checks the new names against every other level of the same property. The incoming name
        /// is trimmed and lower-cased; the stored name is lower-cased only. For example, if level 1
        /// is stored as "Region", an update to level 2 named " region " is a duplicate, while
        /// renaming level 1 itself to "Region" passes because its own level number is excluded.
        /// </summary>
        private Result<bool, Error> CanHandle(AdminUnitLevelInfo levelInfo, bool isUseAlternateNames)
        {
            bool existsLevelName = _adminUnitLevelReadRepo
                                        .Find(new AdminUnitLevelPKSpecification(levelInfo.PropertyId))
                                        .Any(l => l.LevelName.ToLower() == levelInfo.AdminUnitLevelName.Trim().ToLower() && l.LevelNumber != levelInfo.LevelNumber);
            if (existsLevelName) return Error.ValueAlreadyExist("LevelName", "LevelName", levelInfo.AdminUnitLevelName);
            // Alternate names are checked only when the cluster uses them. In that case a blank or
            // whitespace alternate name is rejected before the duplicate check.
            if (isUseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(levelInfo.AdminUnitLevelNameAlternate)) return Error.ValueRequired("LevelNameAlternate", "LevelNameAlternate");
                // Stored levels with a null alternate name are skipped, so they can never clash
                // with the incoming alternate name.
                existsLevelName = _adminUnitLevelReadRepo
                                        .Find(new AdminUnitLevelPKSpecification(levelInfo.PropertyId))
                                        .Any(l => l.LevelNameAlternate != null && l.LevelNameAlternate.ToLower() == levelInfo.AdminUnitLevelNameAlternate.Trim().ToLower() && l.LevelNumber != levelInfo.LevelNumber);

                if (existsLevelName) return Error.ValueAlreadyExist("LevelNameAlternate", "LevelNameAlternate", levelInfo.AdminUnitLevelNameAlternate);
            }
            // Reaching here means both name checks passed, or only the main name was checked when
            // alternate names are off.
            return true;
        }
    }
}
