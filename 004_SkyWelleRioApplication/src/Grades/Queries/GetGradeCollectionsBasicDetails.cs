/*
 * Answers a query for the grade collections of one property, returning each collection's id and a
 * display name. The handler reads the cluster preferences first and returns their error if that
 * read fails. Otherwise it filters the read-only repository by property. It picks the alternate
 * name only when both the query and the preferences ask for it and that name is not blank, sorts
 * by the chosen name, and wraps the list in a completed task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Grades.Contracts;
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Grades.Queries

{
    public class GetGradeCollectionsBasicDetails
    {
        /// <summary>
        /// The private constructor and private setters leave Create as the only way to set both
        /// values, so a query does not change once built.
        /// </summary>
        public sealed class Query : Sky.NetCore.Model.Interfaces.IQuery<Result<List<Data>, Error>>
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
            public Id CollectionId { get; set; } = null;
            public string CollectionName { get; set; } = null;
            /// <summary>
            /// Converts to the contract DTO by casting the Id to int; CollectionName is copied as
            /// the handler chose it, alternate or primary.
            /// </summary>
            public Sky.WelleRio.Application.Grades.Contracts.GradeCollectionBasicDetailsDTO ToGradeCollectionBasicDetailsDTO()
            {
                return new Sky.WelleRio.Application.Grades.Contracts.GradeCollectionBasicDetailsDTO
                {
                    CollectionId = (int)CollectionId,
                    CollectionName = CollectionName
                };
            }
        }
        /// <summary>
        /// Handles the query wrapped in a QueryEnvelope; all work is synchronous and the result
        /// goes back through Task.FromResult.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            public Handler
                (IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo
                , GetClusterPreferences getClusterPreferences
                )
            {
                _gradeCollectionReadRepo = gradeCollectionReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                Query query = request.Query;

                // Preferences are fetched before the repository is touched, so a failure returns
                // at once and its Error becomes the failed Result.
                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

                // Both flags must be true; a query asking for alternate names under a cluster
                // whose UseAlternateNames is false still gets primary names.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

                // Sorting uses the chosen name. With alternate names on, a collection named Zeta
                // with alternate Alpha shows as Alpha. One named Beta with a whitespace alternate
                // falls back to Beta. Alpha therefore sorts first.
                var collections = _gradeCollectionReadRepo.GetAll()
                    .Where(collection => collection.PropertyId.Equals(query.PropertyId))
                    .Select(
                    collection => new Data
                    {
                        CollectionId = collection.CollectionId,
                        CollectionName = isUseAlternateNames && !string.IsNullOrWhiteSpace(collection.CollectionNameAlternate) ? collection.CollectionNameAlternate : collection.CollectionName,
                    }
                ).OrderBy(p => p.CollectionName).ToList();

                // A property with no collections yields an empty list, which is returned as a
                // success rather than a failure.
                return Task.FromResult<Result<List<Data>, Error>>(collections);
            }
        }
    }

}
