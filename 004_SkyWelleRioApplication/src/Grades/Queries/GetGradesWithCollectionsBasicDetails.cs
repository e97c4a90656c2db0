/*
 * Builds one list, sorted by display name, that mixes the active grades and the grade collections
 * of a property. Each entry carries a key tagged as grade or collection, so the same number from
 * both sources stays distinguishable. The handler reads the cluster preferences first and returns
 * their error if that read fails. Otherwise it reads grades, then collections, appends the second
 * list to the first and sorts the merged result. Alternate names follow the same rule for both
 * sources.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Grades.Contracts;
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Grade = Sky.WelleRio.Domain.Grades.Grade;

namespace Sky.WelleRio.Application.Grades.Queries;
public static class GetGradesWithCollectionsBasicDetails
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        private Query(Id propertyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }
        /// <summary>
        /// Create is the only way to build a query. It has no active-state option because the
        /// handler takes only active grades.
        /// </summary>
        public static Query Create(Id propertyId, bool displayAlternateNames) => new(propertyId, displayAlternateNames);
    }
    public sealed class Data
    {
        /// <summary>
        /// Type tells the two sources apart: grade 5 and collection 5 get equal Key values but
        /// different Type.
        /// </summary>
        public CollectionItemKey<int> GradeKey { get; set; } = null!;
        public string GradeName { get; set; } = null!;
        public GradesWithCollectionsBasicDetailsDTO ToGradesWithCollectionsBasicDetailsDTO() => new GradesWithCollectionsBasicDetailsDTO { GradeKey = this.GradeKey, GradeName = this.GradeName };
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Grade> _gradeReadRepo;
        private IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Grade> gradeReadRepo,
                       IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo,
                       GetClusterPreferences getClusterPreferences)
        {
            _gradeReadRepo = gradeReadRepo;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            #region Get Cluster Preferences
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure) return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);
            // Alternate names need both the query flag and the cluster preference.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
            #endregion Get Cluster Preferences

            List<Data> gradeCollections, grades;
            // A grade whose alternate name is blank or whitespace keeps its primary GradeName.
            grades = _gradeReadRepo.GetAll()
                .Where(grade => grade.PropertyId == query.PropertyId && grade.IsActive)
                .Select(grade => new Data
                    {
                        GradeKey = new CollectionItemKey<int> { Type = KeyType.Grade, Key = grade.GradeId!.Value },
                        GradeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(grade.GradeNameAlternate) ? grade.GradeNameAlternate! : grade.GradeName
                    }).ToList();

            // Collections are filtered only by property and have no active check here. A blank or
            // whitespace alternate name falls back to CollectionName.
            gradeCollections = _gradeCollectionReadRepo.GetAll()
                .Where(collection => collection.PropertyId == query.PropertyId)
                .Select(collection => new Data
                    {
                        GradeKey = new CollectionItemKey<int> { Type = KeyType.GradeCollection, Key = collection.CollectionId!.Value },
                        GradeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(collection.CollectionNameAlternate) ? collection.CollectionNameAlternate! : collection.CollectionName,
                    }).ToList();

            // combinedList is the grades list itself, so AddRange appends the collections into it
            // rather than into a copy.
            var combinedList = grades;
            if (gradeCollections.Count > 0) combinedList.AddRange(gradeCollections);

            // Sorting after the merge interleaves both sources by display name, so grade "Beta"
            // and collection "Alpha" come out as Alpha, Beta. LINQ OrderBy is stable, so entries
            // with equal names keep grades ahead of collections.
            combinedList = combinedList.OrderBy(p => p.GradeName).ToList();
            return Task.FromResult<Result<List<Data>, Error>>(combinedList);
        }
    }
}
