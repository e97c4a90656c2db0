/*
 * Creates or updates an administrative unit level for a Daltedex property during an open sync run.
 * The handler accepts the message only when the Daltedex interface has a started but unfinished
 * sync. It resolves the property by mapping code and builds an AdminUnitLevelInfo from the
 * message. If no level exists for that property id and level number, Add builds one through the
 * factory and adds it to the repository. Otherwise Update changes its names. Both paths read the
 * UseAlternateNames cluster preference and pass it on to the domain. The resulting level is then
 * marked as synced, so a sync run can tell which levels it touched.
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
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class AdminUnitLevelSyncEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitLevelSyncMessage>>
    {
        /// <summary>
        /// The interface is only read here, so a read-only repository is enough. Levels are
        /// written, so they need the full repository.
        /// </summary>
        private IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private IRepository<AdminUnitLevel> _adminUnitLevelRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, IRepository<AdminUnitLevel> adminUnitLevelRepo, GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _adminUnitLevelRepo = adminUnitLevelRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task Handle(EventEnvelope<AdminUnitLevelSyncMessage> request, CancellationToken cancellationToken)
        {
            AdminUnitLevelSyncMessage request_ = request.Event;
            // Only a Daltedex interface whose sync has started but not yet ended is accepted, so
            // messages arriving outside an open sync window fail with a not-found error.
            Maybe<Domain.Interfaces.Interface> mInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).Where(x => x.SyncStartedOn != null && x.SyncEndedOn == null).TryFirst();
            if (mInterface.HasNoValue) return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));
            // Unlike the updated and activated handlers, an inactive property is not rejected
            // here; a missing property gives a not-found error.
            Maybe<InterfaceProperty> mProperty = mInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            if (mProperty.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));
            // The property's internal id replaces the external property code. Together with the
            // level number it forms the key that the level specification matches on.
            AdminUnitLevelInfo adminUnitLevel = new AdminUnitLevelInfo
            {
                PropertyId = mProperty.Value.PropertyId,
                AdminUnitLevelName = request_.LevelName,
                AdminUnitLevelNameAlternate = request_.LevelNameAlternate,
                LevelNumber = request_.LevelNumber
            };

            Result<AdminUnitLevel, Error> result;
            // The property id and level number act as the key. A missing match means this message
            // introduces a new level; otherwise it renames an existing one.
            if (_adminUnitLevelRepo.Find(new AdminUnitLevelPKSpecification(mProperty.Value.PropertyId, adminUnitLevel.LevelNumber)).TryFirst().HasNoValue)
            {
                result = Add(adminUnitLevel);
                // Any failure from Add, whether from the preferences or from the factory, stops
                // the handler before SetSynced runs.
                if (result.IsFailure) return Task.FromException(new Exception(result.Error.Message));
            }
            else
            {
                result = Update(adminUnitLevel);
                if (result.IsFailure) return Task.FromException(new Exception(result.Error.Message));
            }

            // Both branches end here with the affected level, so new and updated levels are
            // flagged as synced in the same way.
            result.Value.SetSynced();
            return Task.FromResult(true);
        }
        /// <summary>
        /// Reads the alternate-name preference first, because the factory needs it to validate the
        /// names. If the preference cannot be read, nothing is created.
        /// </summary>
        private Result<AdminUnitLevel, Error> Add(AdminUnitLevelInfo levelInfo)
        {
            Result<ClusterPreferences, Error> preferencesResult = _getClusterPreferences.GetData();
            if (preferencesResult.IsFailure) return preferencesResult.Error;
            bool isUseAlternateNames = preferencesResult.Value.UseAlternateNames;

            Result<AdminUnitLevel, Error> result = AdminUnitLevel.Factory.Create(levelInfo.PropertyId, levelInfo.LevelNumber, levelInfo.AdminUnitLevelName, levelInfo.AdminUnitLevelNameAlternate, isUseAlternateNames);
            // If the factory rejects the data, the method returns before the repository Add, so no
            // invalid level is queued.
            if (result.IsFailure) return result.Error;

            _adminUnitLevelRepo.Add(result.Value);
            return result.Value;
        }
        /// <summary>
        /// Looks the level up again by the same key that Handle already checked. It returns
        /// not-found with the key formatted as "PropertyId - LevelNumber" if the level has gone in
        /// between.
        /// </summary>
        private Result<AdminUnitLevel, Error> Update(AdminUnitLevelInfo levelInfo)
        {
            Result<ClusterPreferences, Error> preferencesResult = _getClusterPreferences.GetData();
            if (preferencesResult.IsFailure) return preferencesResult.Error;
            bool isUseAlternateNames = preferencesResult.Value.UseAlternateNames;
            Maybe<AdminUnitLevel> mAdminUnitLevel = _adminUnitLevelRepo.Find(new AdminUnitLevelPKSpecification(levelInfo.PropertyId, levelInfo.LevelNumber)).TryFirst();
            if (mAdminUnitLevel.HasNoValue) return Error.NotFound("AdminUnitLevel", "AdminUnitLevel", $"{levelInfo.PropertyId} - {levelInfo.LevelNumber}");

            // Renaming goes through the domain method, which receives the alternate-name
            // preference. Its failure is passed back unchanged.
            Result<bool, Error> updateResult = mAdminUnitLevel.Value.UpdateMainInfo(levelInfo.AdminUnitLevelName, levelInfo.AdminUnitLevelNameAlternate, isUseAlternateNames);
            if (updateResult.IsFailure) return updateResult.Error;

            return mAdminUnitLevel.Value;
        }
    }
}
