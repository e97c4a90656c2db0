/*
 * Lists the employee collections of one property as id and name pairs for a mediator query. A
 * Query is built only through Create, with the property id and whether alternate names are wanted.
 * The Handler reads the cluster preferences first; if that read fails, its error is returned as
 * is. Alternate names are used only when the query asks for them and the preferences allow them.
 * Otherwise the collections of that property come back as a successful result, an empty list when
 * there are none, and Data maps each row to the contract DTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public class GetEmployeeCollectionsBasicDetails
    {
        /// <summary>
        /// Immutable request: the constructor is private and the setters are private, so the two
        /// values are fixed once Create has run.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public Id PropertyId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }

            private Query(Id propertyId, bool displayAlternateNames)
            {

                PropertyId = propertyId;
                DisplayAlternateNames = displayAlternateNames;
            }

            public static Query Create(Id propertyId, bool displayAlternateNames)
            {
                return new Query(propertyId, displayAlternateNames);
            }
        }

        public sealed class Data
        {
            public int CollectionId { get; set; }
            public string CollectionName { get; set; } = null!;

            /// <summary>
            /// Copies both fields one to one into the transport object; no name choice happens
            /// here, since Handle has already picked the name.
            /// </summary>
            public EmployeeCollectionsBasicDetailsDTO ToEmployeeCollectionsBasicDetailsDTO()
            {
                return new EmployeeCollectionsBasicDetailsDTO()
                {
                    CollectionId = CollectionId,
                    CollectionName = CollectionName
                };
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<GetEmployeeCollectionsBasicDetails.Query, Result<List<GetEmployeeCollectionsBasicDetails.Data>, Error>>, Result<List<GetEmployeeCollectionsBasicDetails.Data>, Error>>
        {
            private IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(
                IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo,
                IReadOnlyRepository<Property> propertyReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
                _propertyReadRepo = propertyReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            /// <summary>
            /// Runs synchronously and hands back an already completed task; the cancellation token
            /// is not read.
            /// </summary>
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

                // Both switches must be on: with DisplayAlternateNames true but UseAlternateNames
                // false in the cluster preferences, every collection shows its main name.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

                // A blank alternate name falls back to the main name; the list is sorted by the
                // name shown.
                var collections = _employeeCollectionReadRepo.GetAll()
                    .Where(collection => collection.PropertyId == query.PropertyId)
                    .Select(collection => new Data
                    {
                        CollectionId = collection.CollectionId,
                        CollectionName = isUseAlternateNames && !string.IsNullOrWhiteSpace(collection.CollectionNameAlternate) ? collection.CollectionNameAlternate : collection.CollectionName
                    })
                    .OrderBy(collection => collection.CollectionName)
                    .ToList();

                // The list converts implicitly into a successful result, so a property with no
                // collections yields an empty list, not an error.
                return Task.FromResult<Result<List<Data>, Error>>(collections);
            }
        }
    }
}
