/*
 * Turns a rehire event from the HR feed into an EmployeeInfo and passes it to RehireEmployee.
 * Handle runs synchronously. It first finds the active Daltedex interface. It then maps the
 * event's property, admin unit, position, grade and employee type codes to local ids through that
 * interface's mapping tables. Next it builds a login id from the cluster code and checks the
 * optional email. Processing stops at the first missing or invalid item, and the error comes back
 * as a faulted task rather than a thrown exception, so RehireEmployee only sees fully resolved
 * data.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

/// <summary>
/// Handles a rehire event from the HR system: resolves every mapped code against the active Daltedex
/// integration and passes the resulting employee info to RehireEmployee.
/// </summary>
public static class EmployeeRehiredEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeRehiredMessage>>
    {
        private IReadOnlyRepository<Cluster> _clusterReadRepo;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly RehireEmployee _rehireEmployee;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<Cluster> clusterReadRepo, IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, RehireEmployee rehireEmplyoee, GetClusterPreferences getClusterPreferences)
        {
            _clusterReadRepo = clusterReadRepo;
            _interfaceReadRepo = interfaceReadRepo;
            _rehireEmployee = rehireEmplyoee;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// On success this returns a task that is already complete. On failure it returns a faulted
        /// task that carries the error message, so a caller awaiting it sees the exception.
        /// </summary>
        public Task Handle(EventEnvelope<EmployeeRehiredMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // Only the first active Daltedex interface is used; if there are several, the others are
            // ignored.
            var Interface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

            if (Interface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));
            var property = Interface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // The inactive check runs before the not-found check, so a mapping that exists but is
            // switched off is reported as an invalid state, not as missing. The HasValue guard
            // stops Value from being read on an empty result.
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));
            // Admin unit, position, grade and employee type codes are searched only within the
            // matched property's own mappings, so the same code under a different property does
            // not match. If several mappings match, the first one wins.
            var adminUnitMapping = property.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();
            if (adminUnitMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode).Message));
            var position = property.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode).TryFirst();
            if (position.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfacePositionMappings", "InterfacePositionMappings", request_.PositionCode).Message));
            var gradeMapping = property.Value.InterfaceGrades.Where(f => f.MappingCode == request_.GradeCode).TryFirst();
            if (gradeMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceGradeMappings", "InterfaceGradeMappings", request_.GradeCode).Message));

            var employeeTypeMapping = property.Value.InterfaceEmployeeTypes.Where(f => f.MappingCode == request_.EmployeeTypeCode).TryFirst();

            if (employeeTypeMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceEmployeeTypeMappings", "InterfaceEmployeeTypeMappings", request_.EmployeeTypeCode).Message));

            // The first cluster from the repository supplies the prefix for the login id. Value is
            // read directly on the next line, so at least one cluster must exist.
            var _cluster = _clusterReadRepo.GetAll().TryFirst();

            // For example, cluster code C1, property code P01 and employee number 1234 give the
            // login id C1-P01-1234.
            var loginId = _cluster.Value.ClusterCode + '-' + request_.PropertyCode + '-' + request_.EmployeeNumber;

            // A blank or whitespace-only email counts as absent and leaves Email null. A non-blank
            // email must pass Email.Create, or the whole event fails.
            Email? emailValue = null;
            if (!string.IsNullOrWhiteSpace(request_.Email))
            {
                var emailResult = Email.Create(request_.Email);
                if (emailResult.IsFailure)
                    return Task.FromException(new Exception(Error.InvalidEmail().Message));

                emailValue = emailResult.Value;
            }


            // Event codes are replaced by the resolved local ids, while names, mobile number,
            // gender, nationality and position state are copied as sent. DateOnly.FromDateTime
            // drops the time of day from the joining date.
            var existingEmployee = new EmployeeInfo()
            {
                PropertyId = Id.Of(property.Value.PropertyId),
                EmployeeNumber = request_.EmployeeNumber,
                EmployeeName1 = request_.EmployeeName1,
                EmployeeName2 = request_.EmployeeName2,
                EmployeeName3 = request_.EmployeeName3,
                EmployeeName4 = request_.EmployeeName4,
                EmployeeName1Alternate = request_.EmployeeName1Alternate,
                EmployeeName2Alternate = request_.EmployeeName2Alternate,
                EmployeeName3Alternate = request_.EmployeeName3Alternate,
                EmployeeName4Alternate = request_.EmployeeName4Alternate,
                Email = emailValue,
                PositionId = Id.Of(position.Value.PositionId),
                AdminUnitId = Id.Of(adminUnitMapping.Value.AdminUnitId),
                GradeId = Id.Of(gradeMapping.Value.GradeId),
                JoiningDate = DateOnly.FromDateTime(request_.JoiningDate),
                PositionState = request_.PositionState,
                MobileNumber = request_.MobileNumber,
                EmployeeTypeId = Id.Of(employeeTypeMapping.Value.EmployeeTypeId),
                Gender = request_.Gender,
                NationalityCode = request_.NationalityCode,
                LoginId = loginId,
            };

            // RehireEmployee decides whether the rehire is allowed. Its error message is
            // re-wrapped in a plain Exception, so only the text reaches the caller.
            var result = _rehireEmployee.Handle(existingEmployee);
            if (result.IsFailure)
                return Task.FromException(new Exception(result.Error.Message));

            return Task.FromResult(true);
        }
    }

}
