/*
 * Turns one Daltedex employee profile message into a hire or an update of an employee. It first
 * requires an active Daltedex interface whose sync window is open. It then translates the
 * message's property, admin unit, position, grade and employee type codes into local ids through
 * that interface's mapping tables. It looks the employee up by property id and employee number. A
 * missing employee is hired through HireEmployee. An existing one has its main info updated, then
 * its job details through UpdateEmployeeJobDetails, and is rehired or terminated. Both paths end
 * by marking the employee synced. Any failure along the way ends the handler with a faulted task,
 * and later steps do not run.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;
/// <summary>
/// Handles employee records pushed from the Daltedex HR system: resolves every code against the active
/// interface's mappings, then hires or updates the employee and marks the record as synced.
/// </summary>
public static class EmployeeProfileSyncEvent
{
    /// <summary>
    /// MediatR notification handler, invoked once for each published EmployeeProfileSyncMessage
    /// envelope; all of its work runs synchronously inside Handle.
    /// </summary>
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeProfileSyncMessage>>
    {
        #region Constructor
        private readonly IReadOnlyRepository<Sky.WelleRio.Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly IReadOnlyRepository<Cluster> _ClusterReadRepo;
        private IRepository<Sky.WelleRio.Domain.Employees.Employee> _employeeRepo;        
        private HireEmployee _hireEmployee;
        private UpdateEmployeeJobDetails _updateEmployeeJobDetails;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<Sky.WelleRio.Domain.Interfaces.Interface> interfaceReadRepo
                       , IReadOnlyRepository<Cluster> clusterReadRepo
                       , IRepository<Sky.WelleRio.Domain.Employees.Employee> employeeRepo
                       , HireEmployee hireEmployee
                       , UpdateEmployeeJobDetails updateEmployeeJobDetails
                       , GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _ClusterReadRepo = clusterReadRepo;
            _employeeRepo = employeeRepo;
            _hireEmployee = hireEmployee;
            _updateEmployeeJobDetails = updateEmployeeJobDetails;
            _getClusterPreferences = getClusterPreferences;
        }
        #endregion

        #region Handle
        /// <summary>
        /// Errors are reported as Task.FromException rather than thrown, so callers see them only
        /// when they await the returned task; success returns a completed Task.FromResult(true).
        /// </summary>
        public Task Handle(EventEnvelope<EmployeeProfileSyncMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // Only an active Daltedex interface whose sync has started and not yet ended is accepted,
            // so records that arrive outside an open sync window fail here.
            var maybeInterface = _interfaceReadRepo
                                    .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex))
                                    .Where(x => x.SyncStartedOn != null && x.SyncEndedOn == null)
                                    .TryFirst();

            if (maybeInterface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", Domain.Interfaces.InterfaceType.Daltedex).Message));

            // The property mapping is found by the message's PropertyCode. Every mapping lookup
            // after this one searches only this property's collections, so a code that is mapped
            // only under another property is reported as not found.
            var maybeProperty = maybeInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode)
                                                    .TryFirst();

            if (maybeProperty.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            var maybeAdminUnitMapping = maybeProperty.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.AdminUnitCode)
                                                          .TryFirst();

            if (maybeAdminUnitMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode).Message));

            var maybePositionMapping = maybeProperty.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode)
                                                       .TryFirst();

            if (maybePositionMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfacePositionMappings", "InterfacePositionMappings", request_.PositionCode).Message));

            var maybeGradeMapping = maybeProperty.Value.InterfaceGrades.Where(f => f.MappingCode == request_.GradeCode)
                                                     .TryFirst();

            if (maybeGradeMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceGradeMappings", "InterfaceGradeMappings", request_.GradeCode).Message));

            var maybeEmployeeType = maybeProperty.Value.InterfaceEmployeeTypes.Where(f => f.MappingCode == request_.EmployeeTypeCode)
                                                     .TryFirst();

            if (maybeEmployeeType.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceEmployeeTypeMappings", "InterfaceEmployeeTypeMappings", request_.EmployeeTypeCode).Message));

            // The login id joins the first cluster's code, the property code and the employee
            // number with dashes, e.g. cluster "C1", property "P7" and employee "1001" give
            // "C1-P7-1001".
            var maybeCluster = _ClusterReadRepo.GetAll().TryFirst();
            var loginId = $"{maybeCluster.Value.ClusterCode}-{request_.PropertyCode}-{request_.EmployeeNumber}";

            // A blank or whitespace email leaves theEmail null and is accepted. A non-blank value
            // that Email.Create rejects fails the whole message before any employee lookup.
            Email theEmail = null;
            if (!string.IsNullOrWhiteSpace(request_.Email))
            {
                var maybeEmail = Email.Create(request_.Email);
                if (maybeEmail.IsFailure) return Task.FromException(new Exception(Error.InvalidEmail().Message));
                theEmail = maybeEmail.Value;
            }

            // Ids are cast to int and wrapped with Id.Of for the hire path. The job-details DTO
            // further down passes the mapping ids without this wrapping.
            var employeeInfo = new Application.Interfaces.DTO.EmployeeInfo
            {
                PropertyId = Id.Of((int)maybeProperty.Value.PropertyId),
                EmployeeNumber = request_.EmployeeNumber,
                EmployeeName1 = request_.EmployeeName1,
                EmployeeName2 = request_.EmployeeName2,
                EmployeeName3 = request_.EmployeeName3,
                EmployeeName4 = request_.EmployeeName4,
                EmployeeName1Alternate = request_.EmployeeName1Alternate,
                EmployeeName2Alternate = request_.EmployeeName2Alternate,
                EmployeeName3Alternate = request_.EmployeeName3Alternate,
                EmployeeName4Alternate = request_.EmployeeName4Alternate,
                Email = string.IsNullOrWhiteSpace(request_.Email) ? null : theEmail,
                PositionId = Id.Of((int)maybePositionMapping.Value.PositionId),
                AdminUnitId = Id.Of((int)maybeAdminUnitMapping.Value.AdminUnitId),
                GradeId = Id.Of((int)maybeGradeMapping.Value.GradeId),
                JoiningDate = DateOnly.FromDateTime(request_.JoiningDate),
                PositionState = request_.PositionState,
                MobileNumber = request_.MobileNumber,
                EmployeeTypeId = Id.Of((int)maybeEmployeeType.Value.EmployeeTypeId),
                Gender = request_.Gender,
                NationalityCode = request_.NationalityCode,
                LoginId = loginId
            };

            // The employee's key is the mapped property id plus the employee number. Whether a row
            // exists here decides between the hire and the update branch.
            var maybeEmployee = _employeeRepo.Find(new EmployeePKSpecification(
                                                    employeeInfo.PropertyId
                                                  , employeeInfo.EmployeeNumber
                                                )).TryFirst();

            if (maybeEmployee.HasNoValue)
            {
                // A hire failure stops processing before any termination or sync flag is applied.
                var hireResult = _hireEmployee.Handle(employeeInfo);
                if (hireResult.IsFailure) return Task.FromException(new Exception(hireResult.Error.Message));

                // The state check lowercases the message value, so "Terminated" and "TERMINATED"
                // also match. TerminationDate is read only when the state matches; otherwise the
                // new hire stays active.
                if (request_.EmployeeState.ToLower() == "terminated")
                    hireResult.Value.Terminate(DateOnly.FromDateTime(request_.TerminationDate));

                // The synced flag is set after any termination, so it covers the final state of
                // the new employee.
                hireResult.Value.SetSynced();

                return Task.FromResult(true);
            }
            else
            {
                // Cluster preferences are read only on the update path, because UpdateMainInfo
                // needs the UseAlternateNames setting.
                var maybeClusterPreferences = _getClusterPreferences.GetData();
                if (maybeClusterPreferences.IsFailure) return Task.FromException(new Exception(maybeClusterPreferences.Error.Message));

                var useAlternateName = maybeClusterPreferences.Value.UseAlternateNames;

                // Gender defaults to male; only a case-insensitive "female" selects female, and
                // null or any other text stays male.
                var gender = Gender.Male.ID;
                if (request_.Gender != null && request_.Gender.ToLower() == "female")
                    gender = Gender.Female.ID;

                // theEmail is passed even when it is null, so a blank email in the message is
                // handed to UpdateMainInfo as null.
                var updateMainInfoResult = maybeEmployee.Value.UpdateMainInfo(
                                               request_.EmployeeName1
                                             , request_.EmployeeName2
                                             , request_.EmployeeName3
                                             , request_.EmployeeName4

                                             , request_.EmployeeName1Alternate
                                             , request_.EmployeeName2Alternate
                                             , request_.EmployeeName3Alternate
                                             , request_.EmployeeName4Alternate

                                             , theEmail
                                             , request_.MobileNumber
                                             , request_.NationalityCode
                                             , gender
                                             , useAlternateName);

                if (updateMainInfoResult.IsFailure) return Task.FromException(new Exception(updateMainInfoResult.Error.Message));

                // PositionStateId comes from the position mapping, while PositionState is taken
                // from the message as sent.
                var employeeJobDetailsInfo = new Application.Interfaces.DTO.EmployeeJobDetailsInfo
                {
                    PropertyId = maybeProperty.Value.PropertyId,
                    EmployeeNumber = request_.EmployeeNumber,
                    PositionId = maybePositionMapping.Value.PositionId,
                    PositionStateId = maybePositionMapping.Value.PositionStateId,
                    AdminUnitId = maybeAdminUnitMapping.Value.AdminUnitId,
                    GradeId = maybeGradeMapping.Value.GradeId,
                    EmployeeTypeId = maybeEmployeeType.Value.EmployeeTypeId,
                    PositionState = request_.PositionState,
                    JoiningDate = DateOnly.FromDateTime(request_.JoiningDate)
                };

                // The job-details result reuses updateMainInfoResult, so a failure here is
                // reported the same way as a main-info failure.
                updateMainInfoResult = _updateEmployeeJobDetails.Handle(employeeJobDetailsInfo);
                if (updateMainInfoResult.IsFailure) return Task.FromException(new Exception(updateMainInfoResult.Error.Message));

                // An existing employee whose state is not "terminated" is rehired on every sync,
                // whatever its current state.
                if (request_.EmployeeState.ToLower() == "terminated")
                    maybeEmployee.Value.Terminate(DateOnly.FromDateTime(request_.TerminationDate));
                else
                    maybeEmployee.Value.Rehire();

                maybeEmployee.Value.SetSynced();

                return Task.FromResult(true);
            }
        }
        #endregion
    }
}
