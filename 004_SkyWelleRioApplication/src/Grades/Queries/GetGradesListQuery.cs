/*
 * Lists the grades of one property whose active flag equals the requested one, each with its
 * display name and a count of its active position links, sorted by name. The Handler first loads
 * cluster preferences and fails early if they cannot be read. It then projects each grade into
 * Data, orders and materializes the list, and finally narrows it in memory when a search term is
 * given. Data.ToGradeListDTO casts both ids to int for the outward contract.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Grades.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Grade = Sky.WelleRio.Domain.Grades.Grade;

namespace Sky.WelleRio.Application.Grades.Queries;

public static partial class GetGrades
{
    /// <summary>
    /// Built only through Create. IsActive selects exactly the active grades when true and exactly
    /// the inactive ones when false.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public bool IsActive { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public string Search { get; private set; }

        private Query(Id propertyId, bool isActive, bool displayAlternateNames, string search)
        {
            PropertyId = propertyId;
            IsActive = isActive;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public static Query Create(Id propertyId, bool isActive, bool displayAlternateNames, string search)
        {
            return new Query(propertyId, isActive, displayAlternateNames, search);
        }
    }

    public sealed class Data
    {
        public Id PropertyId { get; set; }
        public Id GradeId { get; set; }
        public string GradeName { get; set; } = null!;
        public int PositionsCount { get; set; } = 0;

        public GradeListDTO ToGradeListDTO()
        {
            return new GradeListDTO()
            {
                PropertyId = (int)PropertyId,
                GradeId = (int)GradeId,
                GradeName = GradeName,
                PositionsCount = PositionsCount,
            };
        }
    }

    public sealed partial class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Grade> _gradeReadRepo;
        private IReadOnlyRepository<PositionGrade> _positionGradeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Grade> gradeReadRepo, GetClusterPreferences getClusterPreferences,
            IReadOnlyRepository<PositionGrade> positionGradeReadRepo)
        {
            _gradeReadRepo = gradeReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _positionGradeReadRepo = positionGradeReadRepo;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failed preference lookup's Error converts implicitly into a failed Result, so no
            // grade or link is read.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Alternate grade names require both the caller's flag and the cluster preference.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // Only active position links are counted, as GetGradePositions lists only those.
            var positionGrades = _positionGradeReadRepo.GetAll()
                .Where(pg => pg.PropertyId == query.PropertyId && pg.IsActive == true);

            // Each grade's PositionsCount counts the filtered link rows with its GradeId, so a
            // grade with no active links gets 0. The alternate name is used only when it has
            // non-whitespace text. Ordering happens before the search, and filtering the sorted
            // list keeps that order.
            var grades = _gradeReadRepo.GetAll()
                .Where(grade => grade.PropertyId == query.PropertyId && grade.IsActive == query.IsActive)
                .Select(grade => new Data
                {
                    PropertyId = grade.PropertyId,
                    GradeId = grade.GradeId,
                    GradeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(grade.GradeNameAlternate) ? grade.GradeNameAlternate : grade.GradeName,
                    PositionsCount = positionGrades.Count(pg => pg.GradeId == grade.GradeId)
                })
                .OrderBy(grade => grade.GradeName)
                .ToList();

            // Search runs in memory on the displayed name, ordinal and case-insensitive.
            if (!string.IsNullOrWhiteSpace(query.Search))
                grades = grades.Where(grade => grade.GradeName.Contains(query.Search, StringComparison.OrdinalIgnoreCase)).ToList();

            // An empty list, whether there are no grades or no search hits, is still returned as a
            // success.
            return Task.FromResult<Result<List<Data>, Error>>(grades);
        }
    }
}
