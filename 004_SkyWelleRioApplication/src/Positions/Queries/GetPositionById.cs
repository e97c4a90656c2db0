/*
 * Loads one position of a property with the grades actively linked to it, and chooses whether
 * grade names use their alternate form. The handler first reads the cluster preferences and
 * returns their error at once if they fail. It then looks the position up by property and position
 * id and returns NotFound if nothing matches. Otherwise it builds two unexecuted grade queries and
 * passes them to GetPositionGrades, which joins, names and sorts the grades for the result.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using PositionGrade = Sky.WelleRio.Domain.Positions.PositionGrade;

namespace Sky.WelleRio.Application.Positions.Queries;

#region Definition
public class GetPositionById
{
    /// <summary>
    /// The constructor is private, so callers build queries only through Create.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; set; }
        public Id PositionId { get; set; }
        public bool DisplayAlternateNames { get; set; }

        private Query(Id propertyId, Id positionId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            PositionId = positionId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public static Query Create(Id propertyId, Id positionId, bool displayAlternateNames) =>
            new Query(propertyId, positionId, displayAlternateNames);
    }

    public sealed class Data
    {
        public string PositionName { get; set; } = null!;
        public string? PositionAlternateName { get; set; } = null;
        public bool IsActive { get; set; }
        public List<GradeBasicViewDTO> Grades { get; set; } = null!;

        /// <summary>
        /// The DTO gets the same list instance as Grades, so adding to or removing from one list
        /// shows in the other.
        /// </summary>
        public PositionDTO ToPositionDTO()
        {
            return new PositionDTO()
            {
                PositionName = PositionName,
                PositionAlternateName = PositionAlternateName,
                Grades = this.Grades,
                IsActive = IsActive
            };
        }
    }
    #endregion Definition

    #region Business Logic
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<PositionGrade> _positionGradesReadRepo;
        private IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<PositionGrade> positionGradesReadRepo,
            IReadOnlyRepository<Grade> gradeReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _positionReadRepo = positionReadRepo;
            _positionGradesReadRepo = positionGradesReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request,
            CancellationToken cancellationToken)
        {
            Query query = request.Query;
            Result<ClusterPreferences, Error> clusterPreferences = _getClusterPreferences.GetData();
            // Preferences are checked before any repository is touched, so a preference failure
            // never reaches the position lookup.
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferences.Error);

            // Alternate names need both switches on. For example, if the cluster allows them but
            // the request sets DisplayAlternateNames to false, the result is false and every grade
            // shows GradeName.
            var isUseAlternateNames = clusterPreferences.Value.UseAlternateNames && query.DisplayAlternateNames;
            
            Maybe<Position> position = _positionReadRepo
                .Find(new PositionPKSpecification(query.PropertyId, query.PositionId))
                .TryFirst();

            // The NotFound detail carries both keys, formatted as "propertyId - positionId".
            if (position.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Position", "Position",
                    $"{query.PropertyId} - {query.PositionId}"));

            // Only active links between this position and its grades count, so grades whose link
            // has IsActive false are left out.
            var positionGradesQuery = _positionGradesReadRepo
                .GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.PositionId == query.PositionId && x.IsActive == true);

            // This takes every grade of the property, and the join below narrows it to the linked
            // ones. Neither query runs until GetPositionGrades enumerates it.
            var gradesQuery = _gradeReadRepo
                .GetAll()
                .Where(x => x.PropertyId == query.PropertyId);
            
            var data = new Data()
            {
                PositionName = position.Value.PositionName,
                PositionAlternateName = position.Value.PositionNameAlternate,
                IsActive = position.Value.IsActive,
                Grades = GetPositionGrades(isUseAlternateNames, positionGradesQuery, gradesQuery)
            };

            return Task.FromResult<Result<Data, Error>>(data);
        }

        /// <summary>
        /// Returns the displayed grade names for the position, sorted by the name actually shown.
        /// </summary>
        private static List<GradeBasicViewDTO> GetPositionGrades(bool isUseAlternateNames,
            IQueryable<PositionGrade> positionGradesQuery, IQueryable<Grade> gradesQuery)
        {
            List<GradeBasicViewDTO> list = new();

            // This is an inner join on GradeId. A link with no matching grade in the property is
            // dropped, and a grade matched by two active links appears twice. Grades are sorted by
            // the chosen name. For example, a grade with GradeName "A" and alternate "Z" sorts
            // after a grade named "B" when alternates are on.
            var data = positionGradesQuery.Join(gradesQuery,
                positionGrade => positionGrade.GradeId,
                grades => grades.GradeId,
                (positionGrade, grades) => new GradeBasicViewDTO()
                {
                    GradeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(grades.GradeNameAlternate)
                        ? grades.GradeNameAlternate!
                        : grades.GradeName,
                }).OrderBy(g => g.GradeName);
            
            // The query runs here, when it is enumerated, and each row is copied into the list
            // that is returned.
            foreach (var grade in data)
            {
                list.Add(grade);     
            }

            return list;
        }
    }

    #endregion Business Logic
}
