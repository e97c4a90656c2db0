/*
 * Removes a single employee, by employee number, from an employee collection of a property, while
 * keeping at least one employee in that collection. The Handler first confirms that the employee
 * exists for the property, then that the property exists, then loads the collection and its items
 * through the writable repository. A collection holding exactly one item is refused outright.
 * Otherwise the removal is handed to the collection's DeleteEmployee, whose failure Error is
 * passed back unchanged. Every outcome is a Result inside a completed Task, and a missing record
 * never causes a throw.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Application.Employees.Commands
{
    public class DeleteEmployeeFromCollection
    {
        public sealed class Command : ICommand<Result<bool, Sky.NetCore.Exception.Error>>
        {
            /// <summary>
            /// Private, so Create is the way to build a Command, though the public setters let
            /// callers change its values afterwards.
            /// </summary>
            private Command(Id propertyId, Id collectionId, string employeeNumber)
            {
                PropertyId = propertyId;
                CollectionId = collectionId;
                EmployeeNumber = employeeNumber;
            }

            public Id PropertyId { get; set; }

            public Id CollectionId { get; set; }

            public string EmployeeNumber { get; set; }

            public static Command Create(Id propertyId, Id collectionId, string employeeNumber)
            {
                return new Command(propertyId, collectionId, employeeNumber);
            }
        };
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>>, Result<bool, Sky.NetCore.Exception.Error>>
        {
            private readonly IRepository<EmployeeCollection> _employeeCollectionRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IRepository<EmployeeCollection> employeeCollectionRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _employeeCollectionRepo = employeeCollectionRepo;
                _propertyReadRepo = propertyReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<bool, Sky.NetCore.Exception.Error>> Handle(CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;
                // The employee is matched on property and number only, not on the collection, so
                // an employee who exists in another collection of the same property passes this
                // check. Because this runs before the property check, an unknown property id with
                // no employees gives the employee NotFound error rather than the property one.
                var employee = _employeeReadRepo.GetAll().FirstOrDefault(emp => emp.PropertyId == command.PropertyId && emp.EmployeeNumber == command.EmployeeNumber);
                if (employee is null)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound(nameof(Employee), nameof(Employee.EmployeeNumber), command.EmployeeNumber));
                }
                var existingProperty = _propertyReadRepo.Find(new PropertyPKSpecification(command.PropertyId)).TryFirst();
                if (existingProperty.HasNoValue)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound(nameof(Property), nameof(Property), (int)command.PropertyId));
                }

                // The collection is loaded through the writable repository with a specification
                // named for its items, and EmployeeCollectionItems is read right after.
                var existingEmployeeCollection = _employeeCollectionRepo.Find(new EmployeeCollectionPKSpecificationWithItems(command.PropertyId, command.CollectionId)).TryFirst();
                if (existingEmployeeCollection.HasNoValue)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound(nameof(EmployeeCollection), nameof(EmployeeCollection), $"{command.PropertyId} - {command.CollectionId}"));
                }
                // This runs before any check that the number is in the collection. A one-item
                // collection returns the last-employee error even for a number it does not hold,
                // while an empty collection (count 0) passes and goes on to DeleteEmployee.
                if (existingEmployeeCollection.Value.EmployeeCollectionItems.Count == 1)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(EmployeeCollection.CannotDeleteLastEmployeeInTheCollection());
                }

                // No repository method is called after DeleteEmployee; its Result alone decides
                // the reply.
                var result = existingEmployeeCollection.Value.DeleteEmployee(command.EmployeeNumber);

                if (result.IsFailure)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(result.Error);
                }

                return Task.FromResult(Result.Success<bool, Sky.NetCore.Exception.Error>(true));
            }

        }
    }
}
