/*
 * Handles an employee-hired message from Daltedex by turning its external codes into internal ids
 * and passing the result to the hire operation. Handle finds the active Daltedex interface, then
 * the interface property whose MappingCode equals the message's property code, and within that
 * property looks up admin unit, position, grade and employee type mappings by code. Each failed
 * lookup returns a faulted Task carrying the error message instead of throwing, so the failure
 * shows up only when the caller awaits. It then builds a login id from the first cluster's code,
 * checks the optional email, fills an EmployeeInfo and calls HireEmployee.Handle. All the work
 * runs synchronously, and the returned Task only carries the outcome.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class EmployeeHiredEvent
{
    /// <summary>
    /// MediatR notification handler for EmployeeHiredMessage envelopes; its repositories and the
    /// hire operation arrive through the constructor.
    /// </summary>
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeHiredMessage>>
    {
        private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;
        private readonly IReadOnlyRepository<Cluster> _ClusterReadRepo;
        private readonly HireEmployee _hireEmployee;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Interface> interfaceReadRepo,
            IReadOnlyRepository<Cluster> clusterReadRepo,
            HireEmployee hireEmployee,
            GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _hireEmployee = hireEmployee;
            _getClusterPreferences = getClusterPreferences;
            _ClusterReadRepo = clusterReadRepo;
        }

        public Task Handle(EventEnvelope<EmployeeHiredMessage> request, CancellationToken cancellationToken)
        {
            // request_ is the message unwrapped from the envelope, and every code lookup below
            // matches against its fields.
            var request_ = request.Event;

            // Only the first active Daltedex interface is used; if several match, the rest are
            // ignored.
            var interfaceRecord = _interfaceReadRepo
                .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                .TryFirst();
            if (interfaceRecord.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex)
                    .Message));

            var interfaceProp = interfaceRecord.Value.InterfaceProperties
                .Where(f => f.MappingCode == request_.PropertyCode)
                .TryFirst();
            // A property mapping that exists but is inactive gives InvalidEntityState, which is
            // distinct from the NotFound returned when no mapping has the code; the HasValue test
            // guards the IsActive read.
            if (interfaceProp.HasValue && !interfaceProp.Value.IsActive)
                return Task.FromException(new Exception(Error
                    .InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));

            // Check if the record does not exist
            if (interfaceProp.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // These lookups search only the matched property's own mapping lists, so a code mapped
            // under a different property does not match. The checks run in the order admin unit,
            // position, grade, employee type, and the first missing mapping decides the error.
            var interfaceAdminUnit = interfaceProp.Value.InterfaceAdminUnits
                .Where(f => f.MappingCode == request_.AdminUnitCode)
                .TryFirst();
            if (interfaceAdminUnit.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode)
                    .Message));

            var interfacePosition = interfaceProp.Value.InterfacePositions
                .Where(f => f.MappingCode == request_.PositionCode)
                .TryFirst();
            if (interfacePosition.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound("InterfacePositionMappings", "InterfacePositionMappings", request_.PositionCode)
                    .Message));

            var interfaceGrade = interfaceProp.Value.InterfaceGrades
                .Where(f => f.MappingCode == request_.GradeCode)
                .TryFirst();
            if (interfaceGrade.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound("InterfaceGradeMappings", "InterfaceGradeMappings", request_.GradeCode).Message));

            var interfaceEmployeeType = interfaceProp.Value.InterfaceEmployeeTypes
                .Where(f => f.MappingCode == request_.EmployeeTypeCode)
                .TryFirst();
            if (interfaceEmployeeType.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound("InterfaceEmployeeTypeMappings", "InterfaceEmployeeTypeMappings",
                        request_.EmployeeTypeCode)
                    .Message));

            // Uses whichever cluster GetAll yields first. For example, cluster code "C1", property
            // code "P7" and employee number "1234" give the login id "C1-P7-1234".
            var cluster = _ClusterReadRepo.GetAll().TryFirst();
            var loginId = cluster.Value.ClusterCode + "-" + request_.PropertyCode + "-" + request_.EmployeeNumber;

            // A null, empty or whitespace email leaves email null. A non-blank value that
            // Email.Create rejects fails the whole event with InvalidEmail rather than being
            // dropped.
            Email? email = null;
            if (!string.IsNullOrWhiteSpace(request_.Email))
            {
                var emailRes = Email
                    .Create(request_.Email);
                if (emailRes.IsFailure)
                    return Task.FromException(new Exception(Error
                        .InvalidEmail().Message));
                email = emailRes.Value;
            }

            // Ids from the mappings are wrapped with Id.Of. DateOnly.FromDateTime keeps only the
            // date part of JoiningDate, so the time of day is discarded.
            var employeeInfo = new EmployeeInfo
            {
                PropertyId = Id.Of(interfaceProp.Value.PropertyId),
                EmployeeNumber = request_.EmployeeNumber,
                EmployeeName1 = request_.EmployeeName1,
                EmployeeName2 = request_.EmployeeName2,
                EmployeeName3 = request_.EmployeeName3,
                EmployeeName4 = request_.EmployeeName4,
                EmployeeName1Alternate = request_.EmployeeName1Alternate,
                EmployeeName2Alternate = request_.EmployeeName2Alternate,
                EmployeeName3Alternate = request_.EmployeeName3Alternate,
                EmployeeName4Alternate = request_.EmployeeName4Alternate,
                Email = string.IsNullOrWhiteSpace(request_.Email) ? null : email,
                PositionId = Id.Of(interfacePosition.Value.PositionId),
                AdminUnitId = Id.Of(interfaceAdminUnit.Value.AdminUnitId),
                GradeId = Id.Of(interfaceGrade.Value.GradeId),
                JoiningDate = DateOnly.FromDateTime(request_.JoiningDate),
                PositionState = request_.PositionState,
                MobileNumber = request_.MobileNumber,
                EmployeeTypeId = Id.Of(interfaceEmployeeType.Value.EmployeeTypeId),
                Gender = request_.Gender,
                NationalityCode = request_.NationalityCode,
                LoginId = loginId,
            };
            Result<Domain.Employees.Employee, Error> result = _hireEmployee.Handle(employeeInfo);

            // The hire operation's Error message is passed on unchanged in the faulted Task.
            if (result.IsFailure) return Task.FromException(new Exception(result.Error.Message));

            // Returns a completed Task; the true value is not visible to callers that treat it as
            // a plain Task.
            return Task.FromResult(true);
        }
    }
}
