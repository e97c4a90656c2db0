/*
 * Returns the grades of one property as id, display name and active flag, sorted by display name.
 * Callers build the query through Create and can narrow it to active or inactive grades. The
 * handler reads the cluster preferences first. If that read fails, its error becomes the result
 * and no grades are read. Otherwise alternate names are shown only when both the query and the
 * cluster allow them, and the list is returned in an already completed task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Grades.Contracts;
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Grade = Sky.WelleRio.Domain.Grades.Grade;

namespace Sky.WelleRio.Application.Grades.Queries;
public static class GetGradesBasicDetails
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public bool? IsActive { get; private set; }  // null = All Grades, true = Active Grades, false = Inactive Grades
        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// The private constructor makes Create the only way to build a query, and the private
        /// setters keep it fixed after creation.
        /// </summary>
        private Query(Id propertyId, bool displayAlternateNames, bool? isActive)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            IsActive = isActive;
        }
        public static Query Create(Id propertyId, bool displayAlternateNames, bool? isActive) => new(propertyId, displayAlternateNames, isActive);
    }
    public sealed class Data
    {
        public Id PropertyId { get; set; } = null!;
        public Id GradeId { get; set; } = null!;
        public string GradeName { get; set; } = null!;
        public bool IsActive { get; set; }
        /// <summary>
        /// The DTO keeps only the id, cast to int, and the display name; the property id and active
        /// flag are dropped.
        /// </summary>
        public GradeBasicDetailsDTO ToGradeBasicDetailsDTO() => new GradeBasicDetailsDTO { GradeId = (int)GradeId, GradeName = this.GradeName };
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Grade> _gradeReadRepository;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Grade> gradeReadRepository,
                       GetClusterPreferences getClusterPreferences)
        {
            _gradeReadRepository = gradeReadRepository;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            #region Get Cluster Preferences
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure) return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);
            // Both switches must be on: a query asking for alternate names still gets primary
            // names when the cluster preference is off.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
            #endregion Get Cluster Preferences

            // The active filter is skipped when IsActive is null. A grade whose alternate name is
            // blank or whitespace falls back to its primary name. Sorting happens after
            // projection, so it orders by the name actually shown.
            List<Data> grades = _gradeReadRepository.GetAll()
            .Where(grade => grade.PropertyId == query.PropertyId &&
                           (!query.IsActive.HasValue || grade.IsActive == query.IsActive))
            .Select(grade => new Data
            {
                PropertyId = grade.PropertyId,
                GradeId = grade.GradeId!,
                GradeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(grade.GradeNameAlternate) ? grade.GradeNameAlternate : grade.GradeName!,
                IsActive = grade.IsActive
            })
            .OrderBy(grade => grade.GradeName)
            .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(grades);
        }
    }
}
