/*
 * Returns a grade collection of one property together with the names of its grades. Handler first
 * loads the cluster preferences, then the collection through a primary-key specification, then the
 * matching grades. A failed preference lookup or a missing collection stops early with that Error.
 * The name shown for each grade is chosen once per request from the query flag and the cluster
 * preference, and the list is sorted by the name actually shown.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Grades.Contracts;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Grade = Sky.WelleRio.Domain.Grades.Grade;

namespace Sky.WelleRio.Application.Grades.Queries;

public static class GetGradeCollectionById
{
    public sealed class Query :
        IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id CollectionId { get; private set; }
        /// <summary>
        /// This is only a request; alternate names are used when the cluster preferences also allow
        /// them.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }
        private Query(Id propertyId, Id collectionId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            CollectionId = collectionId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public static Query Create(Id propertyId, Id collectionId, bool displayAlternateNames) => new Query(propertyId, collectionId, displayAlternateNames);
    }

    /// <summary>
    /// Both collection names are returned as stored; only the grade names are switched by the
    /// alternate-name setting.
    /// </summary>
    public sealed class Data
    {

        public string? CollectionName { get; set; } = null;
        public string? CollectionNameAlternate { get; set; }
        public List<GradeBasicDetailsDTO>? Grades { get; set; } = null;

        public GradeCollectionDTO ToGradeCollectionDTO()
            => new GradeCollectionDTO()
            {
                CollectionName = CollectionName,
                CollectionNameAlternate = CollectionNameAlternate,
                Grades = Grades
            };
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
        private IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo,
            IReadOnlyRepository<Grade> gradeReadRepo,
            Clusters.Queries.Common.GetClusterPreferences getClusterPreferences)
        {
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // The preferences are read before any repository, so a failure there is returned
            // without touching collection or grade data.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));

            // Both must hold. For example, a query with DisplayAlternateNames true still shows
            // primary names when the cluster has UseAlternateNames false.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The GradeCollectionItems of the found collection supply the grade ids that are used
            // below.
            var gradeCollection = _gradeCollectionReadRepo
                .Find(new GradeCollectionPKSpecificationWithItems(query.PropertyId, query.CollectionId))
                .TryFirst();

            if (gradeCollection.HasNoValue)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("GradeCollection", "GradeCollection", $"{query.PropertyId} - {query.CollectionId}")));

            // Items whose grade is missing from the property are dropped, as in
            // GetEmployeeCollectionById.
            var gradeIds = gradeCollection.Value.GradeCollectionItems.Select(item => item.GradeId).ToList();
            // Grades are matched by property as well as by id. The name falls back to GradeName
            // when the alternate is null, empty or whitespace; for example, with alternates on and
            // an alternate of " ", GradeName is shown.
            var grades = _gradeReadRepo.GetAll()
                .Where(grade => grade.PropertyId == query.PropertyId && gradeIds.Contains(grade.GradeId))
                .Select(grade => new GradeBasicDetailsDTO
                {
                    GradeId = grade.GradeId,
                    GradeName = useAlternateNames && !string.IsNullOrWhiteSpace(grade.GradeNameAlternate) ? grade.GradeNameAlternate : grade.GradeName
                })
                .OrderBy(grade => grade.GradeName)
                .ToList();

            // Grades holds an empty list, not null, when no item matches a grade of the property.
            return Task.FromResult(Result.Success<Data, Error>(new Data
            {
                CollectionName = gradeCollection.Value.CollectionName,
                CollectionNameAlternate = gradeCollection.Value.CollectionNameAlternate,
                Grades = grades
            }));
        }
    }
}
