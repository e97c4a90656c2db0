/*
 * Updates an existing employee collection of a property from a submitted list of items. The
 * handler loads the collection with its items, then reads the cluster preferences, whose
 * UseAlternateNames flag controls alternate-name validation. It runs the CanHandle checks before
 * changing anything, then applies the item changes and finally the names to the loaded aggregate.
 * Item changes go either through one ReplaceEmployees call or through per-item deletes followed by
 * adds. Every outcome, failure or success, comes back as an already completed Task holding a
 * Result.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Employees.Commands;

public class UpdateEmployeeCollection
{
    /// <summary>
    /// Carries the target collection's key (property id and collection id) and the submitted
    /// collection info; the constructor is private, so instances come only from Create.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id collectionId, EmployeeCollectionInfo employeeCollectionInfo)
        {
            PropertyId = propertyId;
            CollectionId = collectionId;
            EmployeeCollectionInfo = employeeCollectionInfo;
        }

        public Id PropertyId { get; private set;}
        public Id CollectionId { get; private set;}
        public EmployeeCollectionInfo EmployeeCollectionInfo { get; private set; } = null!;

        public static Command Create(Id propertyId, Id collectionId, EmployeeCollectionInfo employeeCollectionInfo)
        {
            return new Command(propertyId, collectionId, employeeCollectionInfo);
        }
    }

    /// <summary>
    /// Handles the command wrapped in a CommandEnvelope; no step awaits, so every return is a
    /// Task.FromResult.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<EmployeeCollection> _employeeCollectionRepo;
        private readonly IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        
        public Handler(IRepository<EmployeeCollection> employeeCollectionRepo,
                       IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo,
                       IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
                       IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo,
                       GetClusterPreferences getClusterPreferences)
        {
            _employeeCollectionRepo = employeeCollectionRepo;
            _employeeCollectionReadRepo = employeeCollectionReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;
            // The specification includes the items, so EmployeeCollectionItems is loaded for the
            // count comparison and the edits below; TryFirst yields a Maybe instead of throwing
            // when nothing matches.
            var findEmployeeCollection = _employeeCollectionRepo.Find(new EmployeeCollectionPKSpecificationWithItems(command.PropertyId, 
                            command.CollectionId)).TryFirst();
            // The not-found error identifies the collection by its composite key, formatted as
            // "propertyId - collectionId".
            if (findEmployeeCollection.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("EmployeeCollection",
                    nameof(EmployeeCollection), $"{command.PropertyId} - {command.CollectionId}"));

            // Preferences are read before validation because UseAlternateNames decides whether the
            // alternate name is required and checked for uniqueness.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult(Result.Failure<bool, Error>(clusterPreferencesResult.Error));
            
            var result = CanHandle(command, clusterPreferencesResult.Value.UseAlternateNames);
            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);
            
            // Resets result to success so the branches below start from a known value and only
            // overwrite it with each mutation's outcome.
            result = Result.Success<bool, Error>(true);
            // Entries are split by State; entries that are neither Added nor Deleted take part in
            // no add or delete call in the else branch.
            var itemsForAdd = command.EmployeeCollectionInfo.EmployeeCollectionItemsInfo
                                    .Where(g => g.State == EmployeeCollectionInfo.EntityState.Added).ToList();
            var itemsForDelete = command.EmployeeCollectionInfo.EmployeeCollectionItemsInfo
                                    .Where(g => g.State == EmployeeCollectionInfo.EntityState.Deleted).ToList();

            // Chosen by count alone: with 3 existing items and 3 Deleted entries, the whole
            // submitted list, whatever each entry's state, goes to ReplaceEmployees; employee
            // numbers are not matched against the existing items here.
            if (itemsForDelete.Count == findEmployeeCollection.Value.EmployeeCollectionItems.Count)
            {
                result = findEmployeeCollection.Value.ReplaceEmployees(command.EmployeeCollectionInfo.EmployeeCollectionItemsInfo.ToList());
                if (result.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(result.Error);
            }
            else
            {
                // Deletes run before adds, and the loop stops at the first failure; changes
                // already made to the loaded aggregate stay applied in memory.
                foreach (var itemForDelete in itemsForDelete!)
                {
                    result = findEmployeeCollection.Value.DeleteEmployee(itemForDelete.EmployeeNumber);
                    if (result.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(result.Error);
                }
            
                foreach (var itemForAdd in itemsForAdd!)
                {
                    result = findEmployeeCollection.Value.AddEmployee(itemForAdd.EmployeeNumber);
                    if (result.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(result.Error);
                }
            }
            
            // Checked after either branch, so no path leaves the collection with zero items.
            if (findEmployeeCollection.Value.EmployeeCollectionItems.Count == 0 )
                return Task.FromResult<Result<bool, Error>>(EmployeeCollection.CollectionMustHaveEmployees());

            // Names are updated last, only once all item changes succeeded, and the preference
            // flag is passed through to the domain method.
            result = findEmployeeCollection.Value.UpdateMainInfo(command.EmployeeCollectionInfo.CollectionName, 
                        command.EmployeeCollectionInfo.CollectionNameAlternate, clusterPreferencesResult.Value.UseAlternateNames);
            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);
            
            // Relies on the implicit conversion from bool to a successful Result.
            return Task.FromResult<Result<bool, Error>>(true);
        }
        
        /// <summary>
        /// Read-only validation run before any mutation; it returns the first problem found in a
        /// fixed order: name, alternate name, duplicate entries, non-current employee, then unknown
        /// employee.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, bool useAlternateNames)
        {
            // Only the property's other collections are compared, so a collection keeping its own
            // name is no conflict; the query is deferred and evaluated again by each Any below.
            var oldValues = _employeeCollectionReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId && 
                            x.CollectionId != command.CollectionId);
            
            // The incoming name is trimmed and lowercased, but the stored name is only lowercased,
            // so input "Team A " matches stored "team a"; the error reports the untrimmed input.
            var existingWithSameName = oldValues.Any(g => g.CollectionName.ToLower() == 
                                                            command.EmployeeCollectionInfo.CollectionName.Trim().ToLower());
            if (existingWithSameName) return Error.ValueAlreadyExist(nameof(command.EmployeeCollectionInfo.CollectionName),
                                                                    nameof(command.EmployeeCollectionInfo.CollectionName),
                                                                    command.EmployeeCollectionInfo.CollectionName);
            
            if (useAlternateNames)
            {
                // Null, empty or whitespace-only alternate names are rejected only when alternate
                // names are enabled.
                if(string.IsNullOrWhiteSpace(command.EmployeeCollectionInfo.CollectionNameAlternate))
                    return Error.ValueRequired(nameof(command.EmployeeCollectionInfo.CollectionNameAlternate),
                        nameof(command.EmployeeCollectionInfo.CollectionNameAlternate));
                
                // Collections with a null alternate name are skipped, so they never count as a
                // conflict.
                existingWithSameName = oldValues.Any(g => g.CollectionNameAlternate != null && 
                                                        g.CollectionNameAlternate.ToLower() == command.EmployeeCollectionInfo.CollectionNameAlternate.Trim().ToLower());
                if (existingWithSameName) return Error.ValueAlreadyExist(nameof(command.EmployeeCollectionInfo.CollectionNameAlternate),
                                                nameof(command.EmployeeCollectionInfo.CollectionNameAlternate),
                                                command.EmployeeCollectionInfo.CollectionNameAlternate);
            }
            
            // Groups the entries by their own equality; the first group with more than one entry
            // is reported using its employee number.
            var duplicatesAdded = command.EmployeeCollectionInfo.EmployeeCollectionItemsInfo
                                    .GroupBy(p => p)
                                    .FirstOrDefault(g => g.Count() > 1);
            
            if (duplicatesAdded != null)
                return Error.ValueAlreadyExist(nameof(duplicatesAdded.Key.EmployeeNumber),
                                            nameof(duplicatesAdded.Key.EmployeeNumber),
                                            duplicatesAdded.Key.EmployeeNumber);
            
            // Only Added entries are checked against the employee store; Deleted entries are not
            // looked up.
            var employeesNumbers = command.EmployeeCollectionInfo.EmployeeCollectionItemsInfo.Where(g =>
                                       g.State == EmployeeCollectionInfo.EntityState.Added)
                                   .Select(p => p.EmployeeNumber).ToList();
            if (employeesNumbers.Any())
            {
                // One query fetches the number and state of the requested employees that belong to
                // this property.
                var employees = _employeeReadRepo.GetAll().Where(employee =>
                                   employee.PropertyId == command.PropertyId && employeesNumbers.Contains(employee.EmployeeNumber))
                                   .Select(employee => new
                                           {
                                               employee.EmployeeNumber,
                                               EmployeeState = employee.EmployeeStateId,
                                           }).ToList();
                
                // Runs before the existence check, so a request with both a non-current and a
                // missing employee reports the non-current one.
                var employeeNotCurrent = employees.Where(x => x.EmployeeState != EmployeeState.Current).TryFirst();
                if (employeeNotCurrent.HasValue)
                    return Domain.Appraisals.Appraisal.EmployeeNotCurrentEmployee(employeeNotCurrent.Value.EmployeeNumber);
                
                // Any requested number the query did not return is unknown for this property:
                // requesting [10, 11] and finding only 10 yields NotFound for 11.
                var employeeNotExist = employeesNumbers.Where(i => !employees.Select(e => e.EmployeeNumber).Contains(i)).TryFirst();
                if (employeeNotExist.HasValue)
                    return Error.NotFound(nameof(Employee),
                        nameof(Employee.EmployeeNumber),
                        employeeNotExist.Value);
            }
            
            return Result.Success<bool, Error>(true);
        }
    }
}
