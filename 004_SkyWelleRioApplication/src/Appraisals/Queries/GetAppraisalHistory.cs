/*
 * Lists the appraisal requests in a final state for the employees a user can reach in a property,
 * one row per request, employee and state, each with resolved names, a calculated score and its
 * derived rating. Handler works out the reach from roles active today, through the admin units of
 * those roles, to the employees in them. It then gathers their appraisals in final states, the
 * requests behind them, and the lookup tables needed to name things. Rows are built per group in
 * memory, narrowed by the free-text Search through Data.SearchableText and sorted newest first,
 * and ToAppraisalHistoryDTO maps a row to the outgoing contract.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Properties.Specifications;
using DatePeriod = Sky.WelleRio.Application.Appraisals.Contracts.DatePeriod;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetAppraisalHistory
{
    /// <summary>
    /// Filter set for the history: PropertyId and UserId scope it, while a null AdminUnitId,
    /// DatePeriod or AppraisalState, or a blank EmployeeNumber or Search, means no filter on that
    /// field.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, NetCore.Exception.Error>>
    {
        private Query(Id propertyId, Id userId, Id adminUnitId, string employeeNumber, DatePeriod datePeriod, AppraisalFinalState? appraisalState, bool displayAlternateNames, string aWSAccessToken, string search)
        {
            PropertyId = propertyId;
            UserId = userId;
            AdminUnitId = adminUnitId;
            EmployeeNumber = employeeNumber;
            DatePeriod = datePeriod;
            AppraisalState = appraisalState;
            DisplayAlternateNames = displayAlternateNames;
            AWSAccessToken = aWSAccessToken;
            Search = search;
        }
        public Id PropertyId { get; set; }
        public Id UserId { get; set; }
        public Id AdminUnitId { get; set; }
        public string EmployeeNumber { get; set; }
        public DatePeriod DatePeriod { get; set; }
        public AppraisalFinalState? AppraisalState { get; set; }
        public bool DisplayAlternateNames { get; set; }
        public string AWSAccessToken { get; private set; }
        public string Search { get; set; }
        public static Query Create(Id propertyId, Id userId, Id adminUnitId, string employeeNumber, DatePeriod datePeriod, AppraisalFinalState? appraisalState, bool displayAlternateNames, string aWSAccessToken, string search)
        {
            return new Query(propertyId, userId, adminUnitId, employeeNumber, datePeriod, appraisalState, displayAlternateNames, aWSAccessToken, search);
        }
    }
    /// <summary>
    /// One history row; names are already resolved to primary or alternate text,
    /// RequestOverallScore is the raw calculated score, and OverallScore is what GetOverallScore
    /// derived from it.
    /// </summary>
    public sealed class Data
    {
        public Id RequestId { get; set; }
        public DateTime RequestedOn { get; set; }
        public string RequestReason { get; set; }
        public string AppraisalTypeName { get; set; }
        public Id AppraisalStateId { get; set; }
        public string AppraisalStateName { get; set; }
        public string EmployeeNumber { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeePhotoKey { get; set; }
        public string EmployeePositionName { get; set; }
        public string EmployeeAdminUnitName { get; set; }
        public double? RequestOverallScore { get; set; }
        public OverallScore OverallScore { get; set; }
        /// <summary>
        /// Builds the text Search matches against, fields joined by single spaces: null strings add
        /// nothing, the request date is day/month/year without leading zeros, the rating name is
        /// empty when OverallScore is null, and a null score adds nothing. A search for "5/3" thus
        /// matches requests on the 5th, 15th or 25th of March.
        /// </summary>
        public string SearchableText()
        {
            return EmployeeNumber + " " + EmployeeName + " " + AppraisalTypeName + " " + AppraisalStateName + " "
                + EmployeeAdminUnitName + " " + EmployeePositionName + " "
                + DateOnly.FromDateTime(RequestedOn).ToString("d/M/yyyy") + " " + RequestReason + " "
                + (OverallScore != null ? OverallScore.OverallRatingName : "") + " " + RequestOverallScore.ToString();
        }
        /// <summary>
        /// RequestedOn loses its time of day here, and RequestOverallScore is not carried over;
        /// only the derived OverallScore goes out.
        /// </summary>
        public AppraisalHistoryDTO ToAppraisalHistoryDTO()
        {
            return new AppraisalHistoryDTO
            {
                RequestId = RequestId,
                RequestedOn = DateOnly.FromDateTime(RequestedOn),
                RequestReason = RequestReason,
                AppraisalTypeName = AppraisalTypeName,
                AppraisalStateId = AppraisalStateId,
                AppraisalStateName = AppraisalStateName,
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                EmployeePhotoKey = EmployeePhotoKey,
                EmployeeAdminUnitName = EmployeeAdminUnitName,
                EmployeePositionName = EmployeePositionName,
                OverallScore = OverallScore
            };
        }
    }
    /// <summary>
    /// Reads only through read-only repositories and the two helper queries.
    /// </summary>
    public sealed class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<List<Data>, NetCore.Exception.Error>>, Result<List<Data>, NetCore.Exception.Error>>
    {
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<Domain.Appraisals.Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Domain.Forms.Form> _formReadRepo;
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalType> _appraisalTypeReadRepo;
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalState> _appraisalStateReadRepo;
        private readonly IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;
        private readonly IReadOnlyRepository<Domain.RatingScales.RatingScaleScore> _ratingScaleScoreReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Domain.RatingScales.OverallRating> _overallRatingReadRepo;
        private readonly IReadOnlyRepository<Domain.Users.UserRole> _userRoleReadRepo;
        private readonly IReadOnlyRepository<Domain.Roles.RoleAdminUnit> _roleAdminUnitReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly GetOverallScore _getOverallScore;
        public Handler(
            IReadOnlyRepository<Domain.Appraisals.AppraisalRequest> appraisalRequestReadRepo,
            IReadOnlyRepository<Domain.Appraisals.Appraisal> appraisalReadRepo,
            IReadOnlyRepository<Domain.Forms.Form> formReadRepo,
            IReadOnlyRepository<Domain.Appraisals.AppraisalType> appraisalTypeReadRepo,
            IReadOnlyRepository<Domain.Appraisals.AppraisalState> appraisalStateReadRepo,
            IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo,
            IReadOnlyRepository<Domain.Positions.Position> positionReadRepo,
            IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Domain.RatingScales.RatingScaleScore> ratingScaleScoreReadRepo,
            IReadOnlyRepository<Domain.RatingScales.OverallRating> overallRatingReadRepo,
            IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
            IReadOnlyRepository<Domain.Users.UserRole> userRoleReadRepo,
            IReadOnlyRepository<Domain.Roles.RoleAdminUnit> roleAdminUnitReadRepo,
            GetClusterPreferences getClusterPreferences,
            GetOverallScore getOverallScore
            )
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _positionReadRepo = positionReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _formReadRepo = formReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _appraisalStateReadRepo = appraisalStateReadRepo;
            _ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
            _getOverallScore = getOverallScore;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, NetCore.Exception.Error>> Handle(QueryEnvelope<Query, Result<List<Data>, NetCore.Exception.Error>> request, CancellationToken cancellationToken)
        {
            // Steps run in order, and the first failure (preferences, property, or any overall
            // score) ends the query with that error, discarding rows already built.
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(clusterPreferencesResult.Error);
            // Alternate names need both the caller's flag and the cluster preference, and each
            // name still falls back to its primary text when the alternate is blank.
            var useAlt = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // The property is loaded with its preferences because the competency rating scale id
            // and GetOverallScore both rely on them.
            var propertyMaybe = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();
            if (propertyMaybe.HasNoValue)
                return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(NetCore.Exception.Error.NotFound("Property", "Property", query.PropertyId));
            var property = propertyMaybe.Value;

            // The history covers the employees of the units of every role the user holds today
            // in the property, as PostAppraisals scopes its employees.
            var currentDate = DateOnly.FromDateTime(DateTime.UtcNow);
            // A role counts when today's UTC date falls inside its period, both ends inclusive; a
            // missing end date means the role has no end.
            var roleIds = _userRoleReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.UserId == query.UserId && currentDate >= x.DatePeriod.StartDate &&
                            (!x.DatePeriod.EndDate.HasValue || currentDate <= x.DatePeriod.EndDate.Value)).Select(x => x.RoleId).ToList();
            // Units are read from the database first and narrowed to AdminUnitId in memory; a unit
            // reachable through several roles can appear more than once, which the Contains check
            // below tolerates.
            var roleAdminUnitIds = _roleAdminUnitReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && roleIds.Contains(x.RoleId)).Select(x => x.AdminUnitId).ToList()
                .Where(id => query.AdminUnitId == null || id == query.AdminUnitId).ToList();
            // The employee-number filter also runs after loading, so every employee of the
            // reachable units is read even when one number is asked for.
            var employees = _employeeReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && roleAdminUnitIds.Contains(x.AdminUnitId)).ToList()
                .Where(x => string.IsNullOrWhiteSpace(query.EmployeeNumber) || x.EmployeeNumber == query.EmployeeNumber).ToList();
            var employeeNumbers = employees.Select(e => e.EmployeeNumber).ToList();

            // Only appraisals in a final state (posted, canceled, discarded) belong to history.
            var finalStateIds = _appraisalStateReadRepo.GetAll().Where(s => s.IsFinalState).Select(s => s.StateId).ToList()
                .Where(id => query.AppraisalState == null || (int)id == (int)query.AppraisalState).ToList();
            // The optional AppraisalState is compared as an int with each final state id, so
            // asking for a state that is not final leaves the list empty and yields no rows.
            var appraisals = _appraisalReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && employeeNumbers.Contains(a.EmployeeNumber) && finalStateIds.Contains(a.StateId))
                .ToList();
            // Each distinct request is fetched separately along with its appraisals; ids with no
            // matching request are dropped, and the date filter keeps requests whose date part
            // lies from FromDate to ToDate, both inclusive.
            var requests = appraisals.Select(a => a.RequestId).Distinct()
                .Select(requestId => _appraisalRequestReadRepo.Find(new AppraisalRequestPKSpecificationWithAppraisal(query.PropertyId, requestId)).TryFirst())
                .Where(r => r.HasValue).Select(r => r.Value)
                .Where(r => query.DatePeriod == null
                    || (DateOnly.FromDateTime(r.RequestedOn) >= query.DatePeriod.FromDate && DateOnly.FromDateTime(r.RequestedOn) <= query.DatePeriod.ToDate))
                .ToList();

            // Lookup tables are loaded whole into memory before the loop; forms, positions and
            // units are limited to the property, while appraisal types and states are not.
            var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId).ToList();
            var appraisalTypes = _appraisalTypeReadRepo.GetAll().ToList();
            var states = _appraisalStateReadRepo.GetAll().ToList();
            var positions = _positionReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId).ToList();
            var adminUnits = _adminUnitReadRepo.GetAll().Where(u => u.PropertyId == query.PropertyId).ToList();
            // Highest score on the property's competency rating scale, passed to GetOverallScore
            // for every row.
            var maxScore = _ratingScaleScoreReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.RatingScaleId == property.PropertyPreferences.CompetencyRatingScaleId)
                .Select(x => x.Score).ToList().Max();
            var overallRatings = _overallRatingReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();

            var data = new List<Data>();
            // Grouping by request, employee and state gives one row per combination: a request
            // where one employee has two appraisals in one state and one in another yields two
            // rows. Groups whose request was dropped by the date filter are skipped.
            foreach (var group in appraisals.GroupBy(a => new { a.RequestId, a.EmployeeNumber, a.StateId }))
            {
                var appraisalRequest = requests.FirstOrDefault(r => r.RequestId == group.Key.RequestId);
                if (appraisalRequest == null)
                    continue;
                // First always finds a match here, because appraisals were limited to these
                // employees' numbers.
                var employee = employees.First(e => e.EmployeeNumber == group.Key.EmployeeNumber);
                var position = positions.FirstOrDefault(p => p.PositionId == employee.PositionId);
                var adminUnit = adminUnits.FirstOrDefault(u => u.AdminUnitId == employee.AdminUnitId);
                var state = states.FirstOrDefault(s => s.StateId == group.Key.StateId);
                // The score is calculated from only the appraisals in this group.
                var score = appraisalRequest.CalculateRequestOverallScore(employee.EmployeeNumber, group.Select(a => a.AppraisalId).ToList());
                var overallScore = _getOverallScore.GetData(property, overallRatings, maxScore, score, useAlt);
                // A failure here stops the whole query, not just this row.
                if (overallScore.IsFailure)
                    return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(overallScore.Error);

                // The type name lists the distinct appraisal types of the group's forms,
                // comma-separated, in order of first appearance. State, position and admin unit
                // names are null when their record is not found.
                data.Add(new Data
                {
                    RequestId = appraisalRequest.RequestId,
                    RequestedOn = appraisalRequest.RequestedOn,
                    RequestReason = appraisalRequest.RequestReason,
                    AppraisalTypeName = string.Join(", ", group
                        .Select(a => forms.FirstOrDefault(f => f.FormId == a.FormId)?.AppraisalTypeId)
                        .Distinct()
                        .Join(appraisalTypes, id => id, t => t.ID, (id, t) => useAlt && !string.IsNullOrWhiteSpace(t.NameAlternate) ? t.NameAlternate : t.Name)),
                    AppraisalStateId = group.Key.StateId,
                    AppraisalStateName = state == null ? null : useAlt && !string.IsNullOrWhiteSpace(state.StateNameAlternate) ? state.StateNameAlternate : state.StateName,
                    EmployeeNumber = employee.EmployeeNumber,
                    EmployeeName = useAlt && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName,
                    EmployeePhotoKey = employee.PhotoKey,
                    EmployeePositionName = position == null ? null : useAlt && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName,
                    EmployeeAdminUnitName = adminUnit == null ? null : useAlt && !string.IsNullOrWhiteSpace(adminUnit.AdminUnitNameAlternate) ? adminUnit.AdminUnitNameAlternate : adminUnit.AdminUnitName,
                    RequestOverallScore = score.HasValue ? (double)score.Value : null,
                    OverallScore = overallScore.Value
                });
            }

            // Search runs over the finished rows as a case-insensitive substring of
            // SearchableText, so every group is scored even if it is filtered out here; the rest
            // are ordered by RequestedOn, newest first.
            var result = data
                .Where(d => string.IsNullOrWhiteSpace(query.Search) || d.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(d => d.RequestedOn)
                .ToList();

            return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(result);
        }

    }

}
