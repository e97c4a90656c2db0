/*
 * Moves an employee from one property to another when Daltedex reports a property change. It finds
 * the active Daltedex interface, then resolves both the old and the new property codes through its
 * property mappings, and each must exist and be active. The admin unit, position, grade and
 * employee type codes are resolved only against the new property. A login id is built from the
 * cluster code and the new property and employee number. The old and new values are then handed
 * together to ChangeEmployeeProperty, whose failure faults the returned task.
 */
using CSharpFunctionalExtensions;

using FluentValidation;
using MediatR;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;

using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class ExmployeePropertyChangedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeePropertyChangedMessage>>
    {
        #region Constructor
        private readonly IReadOnlyRepository<Sky.WelleRio.Domain.Interfaces.Interface> _interfaceReadRepo;
        private ChangeEmployeeProperty _changeEmployeeProperty;
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly IReadOnlyRepository<Cluster> _ClusterReadRepo;

        public Handler(IReadOnlyRepository<Sky.WelleRio.Domain.Interfaces.Interface> interfaceReadRepo
                      , ChangeEmployeeProperty changeEmployeeProperty
                      , IReadOnlyRepository<Cluster> clusterReadRepo
                       , GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _changeEmployeeProperty = changeEmployeeProperty;
            _getClusterPreferences = getClusterPreferences;
            _ClusterReadRepo = clusterReadRepo;

        }
        #endregion

        #region Handle
        /// <summary>
        /// As in the profile handler, failures are returned as faulted tasks rather than thrown.
        /// </summary>
        public Task Handle(EventEnvelope<EmployeePropertyChangedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // Only the active-interface specification is applied here, with no filter on sync
            // start or end dates.
            var maybeInterface = _interfaceReadRepo
                                    .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex)).TryFirst();

            // A missing interface is reported as a bad request, not as not-found.
            if (maybeInterface.HasNoValue)
                return Task.FromException(new Exception(Error.BadRequest().Message));

            // A property that is mapped but inactive gets an invalid-state error, and an unmapped
            // code gets not-found. The inactive case is checked first, while a value is known to
            // exist.
            var maybeOldProperty = maybeInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.OldPropertyCode).TryFirst();
            if (maybeOldProperty.HasValue && !maybeOldProperty.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.OldPropertyCode, "MappingCode").Message));
            else if (maybeOldProperty.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.OldPropertyCode).Message));

            var maybeNewProperty = maybeInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.NewPropertyCode).TryFirst();

            if (maybeNewProperty.HasValue && !maybeNewProperty.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.NewPropertyCode, "MappingCode").Message));
            else if (maybeNewProperty.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.NewPropertyCode).Message));

            // Job mappings are looked up under the new property, because they describe the
            // employee's job after the move.
            var maybeAdminUnitMapping = maybeNewProperty.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();
            if (maybeAdminUnitMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode).Message));

            var maybePositionMapping = maybeNewProperty.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode).TryFirst();
            if (maybePositionMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfacePositionMappings", "InterfacePositionMappings", request_.PositionCode).Message));

            var maybeGradeMapping = maybeNewProperty.Value.InterfaceGrades.Where(f => f.MappingCode == request_.GradeCode).TryFirst();
            if (maybeGradeMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceGradeMappings", "InterfaceGradeMappings", request_.GradeCode).Message));

            var maybeEmployeeType = maybeNewProperty.Value.InterfaceEmployeeTypes.Where(f => f.MappingCode == request_.EmployeeTypeCode).TryFirst();
            if (maybeEmployeeType.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceEmployeeTypeMappings", "InterfaceEmployeeTypeMappings", request_.EmployeeTypeCode).Message));

            // The login id uses the new property code and new employee number, e.g. cluster "C1",
            // property "P9" and employee "2002" give "C1-P9-2002".
            var maybeCluster = _ClusterReadRepo.GetAll().TryFirst();
            var loginId = $"{maybeCluster.Value.ClusterCode}-{request_.NewPropertyCode}-{request_.NewEmployeeNumber}";

            // The DTO carries both the old key (OldPropertyId, OldEmployeeNumber) and the new key
            // with its job details, so ChangeEmployeeProperty receives both sides of the move.
            var employeeInfo = new Application.Interfaces.DTO.ChangeEmployeePropertyInfo
            {
                NewPropertyId = maybeNewProperty.Value.PropertyId,
                NewEmployeeNumber = request_.NewEmployeeNumber,
                PositionId = maybePositionMapping.Value.PositionId,

                AdminUnitId = maybeAdminUnitMapping.Value.AdminUnitId,
                GradeId = maybeGradeMapping.Value.GradeId,
                JoiningDate = DateOnly.FromDateTime(request_.JoiningDate),
                PositionState = request_.PositionState,

                EmployeeTypeId = maybeEmployeeType.Value.EmployeeTypeId,

                OldPropertyId = maybeOldProperty.Value.PropertyId,
                OldEmployeeNumber = request_.OldEmployeeNumber,
                LoginId = loginId
            };

            // ChangeEmployeeProperty performs the move itself; this handler only reports its
            // failure or returns a completed task.
            var useEmployeeTransfer = _changeEmployeeProperty.Handle(employeeInfo);
            if (useEmployeeTransfer.IsFailure)
                return Task.FromException(new Exception(useEmployeeTransfer.Error.Message));

            return Task.FromResult(true);
        }
        #endregion
    }
}
