/*
 * Creates a new employee collection for a property from a list of employee numbers. Handler first
 * reads the cluster preferences, whose UseAlternateNames flag decides whether the alternate name
 * is required and checked. It then runs ValidateEmployeeCollection, takes the next collection id
 * within the property, builds the entity through EmployeeCollection.Factory and adds it to the
 * write repository. Failures come back as an Error inside the Result rather than as exceptions,
 * and validation stops at the first problem it finds.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Employees.Commands
{
    // ReSharper disable once InconsistentNaming
    public class AddEmployeeCollection
    {
        
        /// <summary>
        /// Request object built only through Create, which takes all four values at once, though
        /// the public setters still allow changes before dispatch.
        /// </summary>
        public sealed class Command : ICommand<Result<int, Error>>
        {
            public string CollectionName { get; set; }
            public List<string> EmployeeNumbers { get; set; }

            private Command(Id propertyId, string collectionName, string collectionNameAlternate, List<string> employeeNumbers)
            {
                PropertyId = propertyId;
                CollectionName = collectionName;
                CollectionNameAlternate = collectionNameAlternate;
                EmployeeNumbers = employeeNumbers;

            }

            public Id PropertyId { get;  set; }
            public string CollectionNameAlternate { get; set; }

            public static Command Create(Id propertyId, string collectionName, string collectionNameAlternate, List<string> employeeNumbers)
            {
                return new Command(propertyId, collectionName, collectionNameAlternate, employeeNumbers);
            }


        }

        // ReSharper disable once UnusedMember.Global
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
        {
            private readonly IRepository<EmployeeCollection> _employeeCollectionRepo;
            private readonly IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;


            public Handler(IRepository<EmployeeCollection> employeeCollectionRepo, IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _employeeCollectionRepo = employeeCollectionRepo;
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
                _propertyReadRepo = propertyReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            /// <summary>
            /// Runs the checks in a fixed order and returns the first failure, or true when all
            /// pass. Every query is limited to the command's property, so the same name or employee
            /// number can exist under another property without a clash.
            /// </summary>
            private Result<bool, Error> ValidateEmployeeCollection(Command command, bool useAlternateNames)
            {

                // check that there no duplicated Codes
                var duplicatedValue = command.EmployeeNumbers.GroupBy(p => p).FirstOrDefault(g => g.Count() > 1);
                // GroupBy keeps first-seen order, so for ["A7","B2","A7","B2"] the reported
                // duplicate is A7.
                if (duplicatedValue != null)
                {
                    return Error.ValueAlreadyExist("EmployeeNumber", "EmployeeNumber", duplicatedValue.Key);
                }

                // check existing values
                var employeeCollections = _employeeCollectionReadRepo.GetAll().Where(f => f.PropertyId == command.PropertyId);


                // An empty list produces no groups, so it passes the duplicate check and is
                // rejected here with the domain's own error.
                if (command.EmployeeNumbers.Count == 0)
                {
                    return EmployeeCollection.CollectionMustHaveEmployees();
                }


                // Despite its name, this is true when a clash exists. Only the incoming name is
                // trimmed, so an incoming " Night Shift " matches a stored "night shift", but a
                // stored "night shift " would not match.
                var isCollectionNameUnique = employeeCollections.Any(p => p.CollectionName.ToLower() == command.CollectionName.Trim().ToLower());
                if (isCollectionNameUnique)
                {
                    return Error.ValueAlreadyExist("CollectionName","CollectionName", command.CollectionName);
                }

                // The alternate name is required and checked only when the cluster turns alternate
                // names on; otherwise it is passed to the factory unchecked.
                if (useAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(command.CollectionNameAlternate))
                    {
                        return Error.ValueRequired("CollectionNameAlternate", "CollectionNameAlternate");
                    }

                    // The null test skips stored collections that have no alternate name; the
                    // comparison uses the same case and trim rule as the main name.
                    var isCollectioNameAlterateUnique = employeeCollections.Any(p => p.CollectionNameAlternate != null
                        && p.CollectionNameAlternate.ToLower() == command.CollectionNameAlternate.Trim().ToLower());

                    if (isCollectioNameAlterateUnique)
                    {
                        return Error.ValueAlreadyExist("CollectionNameAlternate", "CollectionNameAlternate", command.CollectionNameAlternate);
                    }
                }

               
                // Reads only the number and state of matching employees, and ToList runs the query
                // once so both checks below reuse the list.
                var existingEmployees = _employeeReadRepo.GetAll().Where(employee => employee.PropertyId == command.PropertyId
                     && command.EmployeeNumbers.Contains(employee.EmployeeNumber)).Select(
                     e => new
                     {
                         e.EmployeeNumber,
                         EmployeeState = e.EmployeeStateId

                     }
                    ).ToList();

               
                // Only the Terminated state is rejected here; employees in any other state pass,
                // and the first terminated match is reported.
                var isTerminatedEmployee = existingEmployees.TryFirst(x => x.EmployeeState == (Id)EmployeeState.Terminated);
                    if (isTerminatedEmployee.HasValue)
                    {
                        return Appraisal.EmployeeNotCurrentEmployee(isTerminatedEmployee.Value.EmployeeNumber);
                    }
                

                // Takes the first command number, in command order, that has no employee on file,
                // so ["A7","Z9"] with only A7 on file reports Z9.
                var finalMissingEmployeeNumbers = command.EmployeeNumbers.Where(i => !existingEmployees.Select(e => e.EmployeeNumber).Contains(i)).TryFirst();
                if (finalMissingEmployeeNumbers.HasValue)
                {
                    return Error.NotFound("Employee", "EmployeeNumber", finalMissingEmployeeNumbers.Value);
                }

                return true;
            }



            /// <summary>
            /// A cluster preference failure becomes a ValueRequired error on Cluster rather than
            /// the original error.
            /// </summary>
            public async Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
            {

                var command = request.Command;

                // get cluster for the properties
                var result = _getClusterPreferences.GetData();

                if (result.IsFailure) return Error.ValueRequired("Cluster", "Cluster");

                var clusterSettings = result.Value;

                // validation of inputs
                var validationResult = ValidateEmployeeCollection(request.Command, clusterSettings.UseAlternateNames);
                if (validationResult.IsFailure) return validationResult.Error;


                // save collection with employees
                var collectionId = _employeeCollectionRepo.GetNextId(c => c.CollectionId, c => c.PropertyId == command.PropertyId);
                // GetNextId is filtered by property, so collection ids run per property. Any
                // factory error is replaced by a generic ValueRequired error.
                var employeeCollectionResult = EmployeeCollection.Factory.Create(
                    command.PropertyId,
                    collectionId,
                    command.CollectionName,
                    command.CollectionNameAlternate,
                    command.EmployeeNumbers,
                    clusterSettings.UseAlternateNames);
                if (employeeCollectionResult.IsFailure) return Error.ValueRequired("EmployeeCollection", "Employee Collection");

                var employeeCollection = employeeCollectionResult.Value;

                // Reached only after validation and the factory succeed, so a failed request adds
                // nothing to the repository.
                _employeeCollectionRepo.Add(employeeCollection);

                // The id is the one given to the collection above; nothing is saved here.
                return await Task.FromResult((int)collectionId);
            }


        }

    }
}
