/*
 * Lists the display names of the active positions linked to one grade of a property, sorted by
 * name and optionally narrowed by a search term. Callers build a Query through Create, and the
 * Handler receives it wrapped in a QueryEnvelope. The Handler loads cluster preferences, checks
 * that the grade exists, then joins active position-grade links to active positions and projects
 * each pair into Data. A failure at either earlier step ends the call with a failed Result before
 * any position is read.
 */
using System.Linq;
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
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
using Position = Sky.WelleRio.Domain.Positions.Position;

namespace Sky.WelleRio.Application.Grades.Queries;

public static class GetGradePositions
{
    /// <summary>
    /// Values are set only through Create, because the constructor and setters are private, so a
    /// query cannot change after it is built.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id GradeId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public string Search { get; private set; }

        private Query(Id propertyId, Id gradeId,
            bool displayAlternateNames, string search)
        {
            PropertyId = propertyId;
            GradeId = gradeId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public static Query Create(Id propertyId, Id gradeId,
            bool displayAlternateNames, string search)
        {
            return new Query(propertyId, gradeId, displayAlternateNames, search);
        }
    }

    public sealed class Data
    {
        public string PositionName { get; set; } = null!;

        public GradePositionListDTO ToGradePositionListDTO()
        {
            return new GradePositionListDTO
            {
                PositionName = PositionName
            };
        }
    }

    public sealed class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        private IReadOnlyRepository<PositionGrade> _positionGradeReadRepo;
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<Grade> _gradeReadRepo;

        public Handler(GetClusterPreferences getClusterPreferences,
            IReadOnlyRepository<PositionGrade> positionGradeReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<Grade> gradeReadRepo)
        {
            _getClusterPreferences = getClusterPreferences;
            _positionGradeReadRepo = positionGradeReadRepo;
            _positionReadRepo = positionReadRepo;
            _gradeReadRepo = gradeReadRepo;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failed preference lookup is passed through unchanged, so the grade check never
            // runs without preferences.
            Result<ClusterPreferences, Error> clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult(Result.Failure<List<Data>, Error>(clusterPreferencesResult.Error));

            // Only whether a grade matches both ids matters here; its fields are not used
            // afterwards. TryFirst gives an empty Maybe when nothing matches, which becomes a
            // NotFound error keyed by the two ids joined with " - ".
            var grade = _gradeReadRepo.GetAll()
                .Where(g => g.PropertyId == query.PropertyId && g.GradeId == query.GradeId)
                .TryFirst();
            if (grade.HasNoValue)
                return Task.FromResult(Result.Failure<List<Data>, Error>(
                    Error.NotFound("Grade", "Grade", $"{query.PropertyId} - {query.GradeId}")));

            // Alternate names need both the caller's flag and the cluster preference; if either is
            // false, the plain name is used.
            bool isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var positionGrade = _positionGradeReadRepo.GetAll()
                .Where(pg => pg.PropertyId == query.PropertyId && pg.GradeId == query.GradeId && pg.IsActive == true);

            var position = _positionReadRepo.GetAll()
                .Where(p => p.PropertyId == query.PropertyId && p.IsActive == true);

            // An inner join on property and position id drops any position that has no active link
            // to this grade, and each active link that matches an active position yields one row.
            // The alternate name replaces PositionName only when it has non-whitespace text, so an
            // alternate of " " still shows PositionName.
            var positionGradeList = positionGrade.Join(
                position,
                positionGrade => new { positionGrade.PropertyId, positionGrade.PositionId },
                position => new { position.PropertyId, position.PositionId },
                (positionGrade, position) => new Data {
                    PositionName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(position.PositionNameAlternate))
                        ? position.PositionNameAlternate
                        : position.PositionName,
                });

            // searching
            if (string.IsNullOrWhiteSpace(query.Search))
                positionGradeList = positionGradeList.OrderBy(p => p.PositionName);
            else
                positionGradeList = positionGradeList
                    .Search(p => p.PositionName).Containing(query.Search)
                    .OrderBy(p => p.PositionName);

            // Filtering ran on the resolved display name, so when alternate names are on, the
            // search matches alternate text; a null or whitespace Search skipped filtering. The
            // deferred query runs here, and the list becomes a successful Result by implicit
            // conversion.
            return Task.FromResult((Result<List<Data>, Error>)positionGradeList.ToList());
        }
    }
}
