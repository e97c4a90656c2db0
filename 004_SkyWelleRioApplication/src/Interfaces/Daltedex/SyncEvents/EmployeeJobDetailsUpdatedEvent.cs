/*
 * Handles a Daltedex job-details-updated message by resolving the same chain of mappings as the
 * hire handler and passing the internal ids to UpdateEmployeeJobDetails. It finds the active
 * Daltedex interface, the property mapped to the message's property code, and that property's
 * admin unit, position, grade and employee type mappings. Every missing or inactive mapping
 * returns a faulted Task with an error message. Unlike hiring, this handler does not build a login
 * id or email, passes the ids without Id.Of, and takes PositionStateId from the matched position
 * mapping.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;


namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class EmployeeJobDetailsUpdatedEvent
{
    /// <summary>
    /// MediatR notification handler for EmployeeJobDetailsUpdatedMessage envelopes; its
    /// dependencies arrive through the constructor.
    /// </summary>
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeJobDetailsUpdatedMessage>>
    {
        private UpdateEmployeeJobDetails _updateEmployeeJobDetails;
        private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;

        public Handler(UpdateEmployeeJobDetails updateEmployeeJobDetails, IReadOnlyRepository<Interface> interfaceReadRepo)
        {
            _updateEmployeeJobDetails = updateEmployeeJobDetails;
            _interfaceReadRepo = interfaceReadRepo;
        }

        public Task Handle(EventEnvelope<EmployeeJobDetailsUpdatedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            
            // Takes the first active Daltedex interface, and any other matches are ignored.
            var interfaceRecord = _interfaceReadRepo
                .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (interfaceRecord.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            var interfaceProp = interfaceRecord.Value.InterfaceProperties
                .Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // An existing but inactive property mapping gives InvalidEntityState, and a missing
            // one gives NotFound; the HasValue test must come first so IsActive is read only on a
            // found value.
            if(interfaceProp.HasValue && !interfaceProp.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            
            // Check if the record does not exist
            if (interfaceProp.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode) .Message));
            
            // Mappings are searched only within the matched property and in a fixed order, so the
            // first code without a mapping decides the error.
            var interfaceAdminUnit = interfaceProp.Value.InterfaceAdminUnits
                .Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();
            if (interfaceAdminUnit.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode) .Message));
            
            var interfacePosition = interfaceProp.Value.InterfacePositions
                .Where(f => f.MappingCode == request_.PositionCode).TryFirst();
            if (interfacePosition.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfacePositionMappings", "InterfacePositionMappings", request_.PositionCode) .Message));
            
            var interfaceGrade = interfaceProp.Value.InterfaceGrades
                .Where(f => f.MappingCode == request_.GradeCode).TryFirst();
            if (interfaceGrade.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceGradeMappings", "InterfaceGradeMappings", request_.GradeCode) .Message));
            
            var interfaceEmployeeType = interfaceProp.Value.InterfaceEmployeeTypes
                .Where(f => f.MappingCode == request_.EmployeeTypeCode).TryFirst();
            if (interfaceEmployeeType.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceEmployeeTypeMappings", "InterfaceEmployeeTypeMappings", request_.EmployeeTypeCode) .Message));
            

                    
            // Combines the ids from the mappings with the message's PositionState and employee
            // number. PositionStateId comes from the position mapping, not from the message, and
            // JoiningDate keeps only its date part.
            EmployeeJobDetailsInfo employeeJobDetailsInfo = new()
            {

                PropertyId = interfaceProp.Value.PropertyId,
                EmployeeNumber = request_.EmployeeNumber,
                PositionId = interfacePosition.Value.PositionId,
                PositionStateId = interfacePosition.Value.PositionStateId,
                AdminUnitId = interfaceAdminUnit.Value.AdminUnitId,
                GradeId = interfaceGrade.Value.GradeId,
                EmployeeTypeId = interfaceEmployeeType.Value.EmployeeTypeId,
                PositionState = request_.PositionState,
                JoiningDate = DateOnly.FromDateTime(request_.JoiningDate)
            };
            
            // The update operation decides what changes; its failure message is passed on
            // unchanged in a faulted Task.
            var result = _updateEmployeeJobDetails.Handle(employeeJobDetailsInfo);

            if (result.IsFailure)
            {
                return Task.FromException(new Exception(result.Error.Message));
            }

            // Returns a completed Task on success; the true value is not used through the Task
            // signature.
            return Task.FromResult(true);
        }
    }
}
