/*
 * Answers a query for one employee collection of a property by returning its names and its
 * employees sorted by employee number, or a NotFound error. The handler first reads the cluster
 * preferences, and a failure there is passed straight back. It then loads the collection with its
 * items and joins each item to an employee on property id and employee number. All the work runs
 * synchronously, and the outcome is wrapped in an already-completed Task.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Application.Users.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Employees.Queries;

public class GetEmployeeCollectionById
{
    public sealed record Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; }

        public Id CollectionId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        private Query(Id propertyId, Id collectionId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            CollectionId = collectionId;
            DisplayAlternateNames = displayAlternateNames;
        }

        /// <summary>
        /// The constructor is private, so this factory is the only way to build a query.
        /// </summary>
        public static Query Create(Id propertyId, Id collectionId, bool displayAlternateNames)
        {
            return new Query(propertyId, collectionId, displayAlternateNames);
        }
    }

    public sealed record Data
    {
        public string CollectionName { get; set; } = null!;
        public string? CollectionNameAlternate { get; set; }
        public List<EmployeeBasicDetailsDTO> Employees { get; set; } = null!;

        /// <summary>
        /// The new DTO is handed the same Employees list reference, so changes to one list show in
        /// the other.
        /// </summary>
        public EmployeeCollectionDTO ToEmployeeCollectionDTO()
        {
            return new EmployeeCollectionDTO
            {
                CollectionName = CollectionName,
                CollectionNameAlternate = CollectionNameAlternate,
                Employees = Employees
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
        private readonly IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;
        private readonly Application.Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo,
            IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _employeeCollectionReadRepo = employeeCollectionReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            //Getting cluster references 
            var clusterReference = _getClusterPreferences.GetData();

            if (clusterReference.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterReference.Error));

            // Alternate names need both switches on: if the query asks for them but the cluster
            // preference is false, DisplayName is used.
            var useAlternateNames = query.DisplayAlternateNames && clusterReference.Value.UseAlternateNames;

            var employeeCollection = _employeeCollectionReadRepo.Find(new EmployeeCollectionPKSpecificationWithItems(query.PropertyId, query.CollectionId));

            // The join is inner, so collection items without a matching employee are dropped.
            // TryFirst yields no value when no collection matched, and that becomes NotFound
            // below.
            var result = employeeCollection
                .Select(collection => new Data
                {
                    CollectionName = collection.CollectionName,
                    CollectionNameAlternate = collection.CollectionNameAlternate,
                    Employees = (
                        from collecitonItem in collection.EmployeeCollectionItems
                        join employee in _employeeReadRepo.GetAll()
                            on new { collecitonItem.PropertyId, collecitonItem.EmployeeNumber } equals new { employee.PropertyId, employee.EmployeeNumber }
                        select new EmployeeBasicDetailsDTO
                        {
                            // The alternate name is used only when it is wanted and not blank; an
                            // empty or whitespace-only alternate falls back to DisplayName.
                            EmployeeNumber = employee.EmployeeNumber,
                            EmployeeName = useAlternateNames && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName
                        })
                        .OrderBy(e => e.EmployeeNumber)
                        .ToList()
                })
                .TryFirst();

            // The NotFound error carries both keys as "PropertyId - CollectionId" to identify the
            // missing collection.
            return Task.FromResult(result.ToResult(Error.NotFound("EmployeeCollection", "EmployeeCollection", $"{query.PropertyId} - {query.CollectionId}")));
        }
    }
}
