/*
 * Handles a Daltedex employee-type-deleted sync event. It turns the message's property code and
 * employee type code into internal ids through the active Daltedex interface's mappings. It then
 * removes that employee type and, only if the removal succeeds, drops the interface's
 * employee-type mapping. Each failure comes back as a faulted task whose exception carries the
 * domain error's message, rather than being thrown. Removal is refused while any employee of the
 * property still uses the type.
 */
namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

using SyncMessages;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Domain.Employees;
using Domain.Employees.Specifications;
using Domain.Grades.Specifications;
using Domain.Interfaces;
using CSharpFunctionalExtensions;
using Sky.NetCore.Repository.Interfaces;
using MediatR;
using Clusters.Queries.Common;

public static class EmployeeTypeDeletedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeTypeDeletedMessage>>
    {
        private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;
        private readonly IReadOnlyRepository<EmployeeType> _employeeTypeReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        /// <summary>
        /// Writable repositories are used for the changes, while the read-only repositories above
        /// serve the lookups and the in-use check.
        /// </summary>
        private IRepository<EmployeeType> _employeeTypeRepo;
        private IRepository<Interface> _interfaceRepo;

        public Handler(
            IRepository<EmployeeType> employeeTypeRepo,
            IRepository<Interface> interfaceRepo,
            IReadOnlyRepository<Interface> interfaceReadRepo,
            IReadOnlyRepository<EmployeeType> employeeTypeReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _employeeTypeReadRepo = employeeTypeReadRepo;
            _employeeTypeRepo = employeeTypeRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _interfaceRepo = interfaceRepo;
        }

        public Task Handle(EventEnvelope<EmployeeTypeDeletedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            var entry = _interfaceReadRepo
                .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                .TryFirst();
            // Without an active Daltedex interface there is no mapping to resolve, so the event
            // fails.
            if (entry.HasNoValue) return Task.FromException(new Exception(Error.NotFound(nameof(Interface), nameof(Interface), InterfaceType.Daltedex).Message));

            // The property is matched by comparing its MappingCode with the message's
            // PropertyCode, and the first match is taken if several share the code.
            var interfaceProperty = entry.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

            // An inactive mapped property is reported as an invalid state rather than as not
            // found, so this check must stay guarded by HasValue.
            if (interfaceProperty.HasValue && !interfaceProperty.Value.IsActive) return Task.FromException(new Exception(Error.InvalidEntityState(nameof(InterfaceProperty), request_.PropertyCode,nameof(InterfaceProperty.MappingCode)).Message));

            if(interfaceProperty.HasNoValue) return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), request_.PropertyCode).Message));

            // The employee type code is searched only among this property's mappings, so the same
            // code mapped under another property does not match.
            var employeeTypeMapping = interfaceProperty.Value.InterfaceEmployeeTypes.Where(f => f.MappingCode == request_.EmployeeTypeCode).TryFirst();

            if(employeeTypeMapping.HasNoValue) return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceEmployeeTypeMappings), nameof(InterfaceEmployeeTypeMappings), request_.EmployeeTypeCode).Message));

            // The internal PropertyId and EmployeeTypeId taken from the mapping are passed on, not
            // the external codes from the message.
            var deleteResult = DeleteEmployeeType(interfaceProperty.Value.PropertyId, employeeTypeMapping.Value.EmployeeTypeId);

            if (deleteResult.IsFailure) return Task.FromException(new Exception(deleteResult.Error.Message));

            var unmapResult = UnmapEmployeeType(interfaceProperty.Value.PropertyId, employeeTypeMapping.Value.EmployeeTypeId, request_.EmployeeTypeCode);
            if (unmapResult.IsFailure) return Task.FromException(new Exception(unmapResult.Error.Message));


            return Task.FromResult(true);
        }

        /// <summary>
        /// Looks up the type by its composite key of property and type. When nothing is found, the
        /// error identifies the type as both ids joined by " - ".
        /// </summary>
        public Result<bool, Error> DeleteEmployeeType(Id propertyId, Id typeId)
        {
            var source = _employeeTypeRepo.Find(new EmployeeTypesPKSpecification(propertyId, typeId)).TryFirst();
            if (source.HasNoValue) return Error.NotFound(nameof(EmployeeType), nameof(EmployeeType), $"{propertyId} - {typeId}");

            var validation = CanDelete(propertyId, typeId);
            if (validation.IsFailure) return validation.Error;

            // Remove is reached only after the type has been found and CanDelete has passed.
            _employeeTypeRepo.Remove(source.Value);
            return true;
        }


        /// <summary>
        /// Loads the property's employees and then filters them in memory by type. The first
        /// employee found blocks the deletion, and the error names that employee by property id and
        /// employee number.
        /// </summary>
        private Result<bool, Error> CanDelete(Id propertyId, Id typeId)
        {
            var employee = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId))
           .Where(e => e.EmployeeTypeId == typeId).TryFirst();

            if (employee.HasValue) return Error.InvalidEntityState(nameof(Employee), $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", nameof(Employee.EmployeeTypeId));

            return true;
        }

        public Result<bool, Error> UnmapEmployeeType(Id propertyId, Id employeeTypeId, string mappingCode)
        {
            // The interface is fetched again through the writable repository, using the same
            // active-Daltedex specification as Handle.
            var iface = _interfaceRepo
               .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

            // The call receives both internal ids and the external mapping code, and any error it
            // returns is passed through unchanged.
            var result = iface.Value.RemoveInterfaceEmployeeType(propertyId, employeeTypeId, mappingCode);
            if (result.IsFailure) return result.Error;

            return true;
        }
    }
}
