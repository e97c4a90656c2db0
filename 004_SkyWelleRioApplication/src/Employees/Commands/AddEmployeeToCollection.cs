/*
 * Adds one employee, by employee number, to an existing collection of a property. Handle checks,
 * in order, that the employee exists in the property, that the employee is in the Current state,
 * that the property exists and that the collection exists. It then calls AddEmployee on the loaded
 * collection and returns true. Each failed step returns its Error in a completed Task, so the
 * later lookups are skipped.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Employees.Commands
{
    // ReSharper disable once InconsistentNaming
    public class AddEmployeeToCollection
    {
        /// <summary>
        /// Request object built through Create; the values identify the property, the target
        /// collection and the employee to add.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            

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


        }

        // ReSharper disable once UnusedMember.Global
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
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

            /// <summary>
            /// Nothing here is awaited, so every result is wrapped with Task.FromResult.
            /// </summary>
            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {

                var command = request.Command;


                var employee = _employeeReadRepo.GetAll().FirstOrDefault(emp => emp.PropertyId == command.PropertyId
                     && emp.EmployeeNumber == command.EmployeeNumber);

                
                if (employee == null)
                {
                    return Task.FromResult<Result<bool, Error>>(
                        Error.NotFound("Employee", "EmployeeNumber", command.EmployeeNumber));
                }

                // This check is stricter than the one in AddEmployeeCollection: any state other
                // than Current fails, not only Terminated.
                if (employee.EmployeeStateId != (Id)EmployeeState.Current)
                {
                    return Task.FromResult<Result<bool, Error>>(Appraisal.EmployeeNotCurrentEmployee(employee.EmployeeNumber));
                }

                // The property lookup runs after the employee lookup, so an unknown property id,
                // which matches no employees, is reported as a missing employee rather than a
                // missing property.
                var property = _propertyReadRepo.Find(new PropertyPKSpecification(command.PropertyId)).TryFirst();
                if (property.HasNoValue)
                {
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound("Property", "Property", (int)command.PropertyId));
                }

                // Finds the collection by property and collection id through the with-items
                // specification; the entity it returns is the one AddEmployee changes.
                var collectionResult = _employeeCollectionRepo.Find(new EmployeeCollectionPKSpecificationWithItems(command.PropertyId, command.CollectionId)).TryFirst();
                if (collectionResult.HasNoValue)
                {
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound("EmployeeCollection", "EmployeeCollection", $"{command.PropertyId} - {command.CollectionId}"));
                }

                // Errors from AddEmployee are returned as they are, unlike the generic mapping of
                // factory errors in AddEmployeeCollection.
                var addEmployeeResult = collectionResult.Value.AddEmployee(command.EmployeeNumber);
                if (addEmployeeResult.IsFailure) return Task.FromResult<Result<bool, Error>>(addEmployeeResult.Error);

                return Task.FromResult<Result<bool, Error>>(true);
            }
        }

    }
}
