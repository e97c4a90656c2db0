/*
 * Lists accepted appraisals for one property, one row per pair of appraisal request and employee,
 * limited to employees in the admin units reached through the user's roles that are active today.
 * Query carries the caller's inputs, Handler loads every needed entity into memory and builds the
 * rows, and Data is the row type, with its own search text and conversion to EmployeeAppraisalDTO.
 * A failed cluster-preference read, a missing property or a failed overall-score calculation ends
 * the query with that Error. Otherwise the rows are narrowed by the search text and sorted by
 * employee name.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Collections.Generic;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Properties.Specifications;
using Form = Sky.WelleRio.Domain.Forms.Form;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetEmployeesAppraisalsForPosting
{
    /// <summary>
    /// Created only through Create, because the constructor is private; the handler gets it wrapped
    /// in a QueryEnvelope.
    /// </summary>
    public sealed class Query : IQuery<Result<List<GetEmployeesAppraisalsForPosting.Data>, Error>>
    {
        private Query(Id propertyId, Id userId, Id adminUnitId, bool displayAlternateNames, string aWSAccessToken, string search)
        {
            PropertyId = propertyId;
            UserId = userId;
            AdminUnitId = adminUnitId;
            DisplayAlternateNames = displayAlternateNames;
            AWSAccessToken = aWSAccessToken;
            Search = search;
        }

        public Id PropertyId { get; set; }

        public Id UserId { get; set; }

        /// <summary>
        /// A null value means no narrowing: rows come from every admin unit the user's current
        /// roles reach.
        /// </summary>
        public Id AdminUnitId { get; set; }

        /// <summary>
        /// Has effect only when the cluster preferences also enable alternate names; the handler
        /// ANDs the two.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }

        public string AWSAccessToken { get; private set; }

        /// <summary>
        /// A null or whitespace value turns off filtering; any other value is matched
        /// case-insensitively as a substring of SearchableText.
        /// </summary>
        public string Search { get; set; }

        public static Query Create(Id propertyId, Id userId, Id adminUnitId, bool displayAlternateNames, string aWSAccessToken, string search) =>
            new(propertyId, userId, adminUnitId, displayAlternateNames, aWSAccessToken, search);
    }

    /// <summary>
    /// One output row for one pair of request and employee. Its fields come from the request, the
    /// employee with their position and admin unit, and the scores worked out for that pair.
    /// </summary>
    public sealed class Data
    {
        public Data() { }

        public DateTime RequestedOn { get; set; }

        public string AppraisalTypeName { get; set; }

        public string RequestReason { get; set; }

        public string EmployeeNumber { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeePhotoKey { get; set; }

        public string EmployeePositionName { get; set; }

        public string EmployeeAdminUnitName { get; set; }

        public double? RequestOverallScore { get; set; }

        public OverallScore OverallScore { get; set; }

        public Id RequestId { get; set; }

        /// <summary>
        /// Joins the fields with no separator, so a search can match across a field boundary, such
        /// as the end of the name running into the start of the employee number. A null
        /// OverallScore or RequestOverallScore adds nothing, because Nullable ToString gives an
        /// empty string. The date uses day and month without leading zeros; the / in the format is
        /// replaced by the current culture's date separator.
        /// </summary>
        public string SearchableText() =>
            EmployeeName +
            EmployeeNumber +
            AppraisalTypeName +
            EmployeeAdminUnitName +
            EmployeePositionName +
            RequestReason +
            (OverallScore != null ? OverallScore.OverallRatingName : "") +
            RequestOverallScore.ToString() +
            DateOnly.FromDateTime(RequestedOn).ToString("d/M/yyyy");

        /// <summary>
        /// Copies the display fields into the DTO, turns RequestedOn into a DateOnly and casts
        /// RequestId to int through the Id type's explicit conversion.
        /// </summary>
        public EmployeeAppraisalDTO ToEmployeeAppraisalsDTO() =>
            new()
            {
                AppraisalTypeName = AppraisalTypeName,
                EmployeeAdminUnitName = EmployeeAdminUnitName,
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                EmployeePhotoKey = EmployeePhotoKey,
                EmployeePositionName = EmployeePositionName,
                RequestedOn = DateOnly.FromDateTime(RequestedOn),
                RequestReason = RequestReason,
                RequestId = (int)RequestId,
                OverallScore = OverallScore
            };
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<GetEmployeesAppraisalsForPosting.Data>, Error>>, Result<List<GetEmployeesAppraisalsForPosting.Data>, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;
        private readonly IReadOnlyRepository<RatingScaleScore> _ratingScaleScoreReadRepo;
        private readonly IReadOnlyRepository<Domain.Users.User> _userReadRepo;
        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Domain.Users.UserRole> _userRoleReadRepo;
        private readonly IReadOnlyRepository<Domain.Roles.RoleAdminUnit> _roleAdminUnitReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<OverallRating> _overallRatingReadRepo;
        /// <summary>
        /// Gives the cluster-level switch for alternate names, read once for each query.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;
        /// <summary>
        /// Maps a raw request score to an OverallScore, using the property's overall ratings and
        /// the highest competency score.
        /// </summary>
        private readonly GetOverallScore _getOverallScore;

        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<Form> formReadRepo,
            IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo,
            IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<Domain.Users.UserRole> userRoleReadRepo,
            IReadOnlyRepository<Domain.Roles.RoleAdminUnit> roleAdminUnitReadRepo,
            IReadOnlyRepository<Domain.Positions.Position> positionReadRepo,
            IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Domain.Users.User> userReadRepo,
            IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo,
            IReadOnlyRepository<OverallRating> overallRatingReadRepo,
            IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
            GetOverallScore getOverallScore,
            GetClusterPreferences getClusterPreferences)
        {
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _positionReadRepo = positionReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _userReadRepo = userReadRepo;
            _formReadRepo = formReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _getOverallScore = getOverallScore;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Works fully synchronously and returns an already completed Task. Every repository read
        /// is turned into an in-memory list before the rows are built.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            // Example: DisplayAlternateNames true but the cluster's UseAlternateNames false gives
            // useAlt false, so every name falls back to its primary form.
            var useAlt = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // The property's preferences are needed further down for the competency rating scale
            // and for the overall-score calculation.
            var propertyMaybe = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();
            if (propertyMaybe.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("Property", "Property", query.PropertyId));
            var property = propertyMaybe.Value;

            // As in PostAppraisals: the units of every role the user holds today in the property
            // decide whose appraisals are listed, narrowed to one unit when asked.
            var currentDate = DateOnly.FromDateTime(DateTime.UtcNow);
            // A role counts only if today (UTC date) lies within its period; both ends are
            // inclusive and a missing EndDate means open-ended.
            var roleIds = _userRoleReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.UserId == query.UserId && currentDate >= x.DatePeriod.StartDate &&
                            (!x.DatePeriod.EndDate.HasValue || currentDate <= x.DatePeriod.EndDate.Value)).Select(x => x.RoleId).ToList();
            // The first ToList runs the property and role filter. The optional single-unit filter
            // then runs in memory. The same unit can appear more than once when several roles
            // share it, which Contains tolerates.
            var roleAdminUnitIds = _roleAdminUnitReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && roleIds.Contains(x.RoleId)).Select(x => x.AdminUnitId).ToList()
                .Where(id => query.AdminUnitId == null || id == query.AdminUnitId).ToList();
            var employees = _employeeReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && roleAdminUnitIds.Contains(x.AdminUnitId)).ToList();
            var employeeNumbers = employees.Select(e => e.EmployeeNumber).ToList();

            // Only appraisals in the Accepted state for the selected employees are kept; these
            // decide which requests and rows exist.
            var acceptedAppraisals = _appraisalReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.StateId == AppraisalState.Accepted.StateId && employeeNumbers.Contains(a.EmployeeNumber))
                .ToList();
            var requestIds = acceptedAppraisals.Select(a => a.RequestId).Distinct().ToList();
            // Looks up each distinct request with its own Find. Requests that are not found are
            // dropped, and their appraisal groups are skipped in the loop below.
            var requests = requestIds
                .Select(requestId => _appraisalRequestReadRepo.Find(new AppraisalRequestPKSpecificationWithAppraisal(query.PropertyId, requestId)).TryFirst())
                .Where(r => r.HasValue).Select(r => r.Value).ToList();
            var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId).ToList();
            // Unlike the other lookups, appraisal types are read without a property filter; they
            // are matched by ID later.
            var appraisalTypes = _appraisalTypeReadRepo.GetAll().ToList();
            var positions = _positionReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId).ToList();
            var adminUnits = _adminUnitReadRepo.GetAll().Where(u => u.PropertyId == query.PropertyId).ToList();
            // The highest Score on the property's competency rating scale, passed to
            // GetOverallScore as the top of the range.
            var maxScore = _ratingScaleScoreReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.RatingScaleId == property.PropertyPreferences.CompetencyRatingScaleId)
                .Select(x => x.Score).ToList().Max();
            var overallRatings = _overallRatingReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();

            var data = new List<Data>();
            // Grouping by request and employee number merges several accepted appraisals of one
            // employee under one request into a single row.
            foreach (var group in acceptedAppraisals.GroupBy(a => new { a.RequestId, a.EmployeeNumber }))
            {
                var appraisalRequest = requests.FirstOrDefault(r => r.RequestId == group.Key.RequestId);
                // First cannot miss here, because the appraisals were already limited to these
                // employees' numbers.
                var employee = employees.First(e => e.EmployeeNumber == group.Key.EmployeeNumber);
                if (appraisalRequest == null)
                    continue;
                // A missing position or admin unit leaves the matching name null instead of
                // failing the row.
                var position = positions.FirstOrDefault(p => p.PositionId == employee.PositionId);
                var adminUnit = adminUnits.FirstOrDefault(u => u.AdminUnitId == employee.AdminUnitId);
                // The group's appraisal IDs tell the request which appraisals to combine for this
                // employee; a null result leaves RequestOverallScore null.
                var score = appraisalRequest.CalculateRequestOverallScore(employee.EmployeeNumber, group.Select(a => a.AppraisalId).ToList());
                var overallScore = _getOverallScore.GetData(property, overallRatings, maxScore, score, useAlt);
                // A failure for any single row abandons the whole list and returns that error.
                if (overallScore.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(overallScore.Error);

                // Each name uses its alternate form only when useAlt is on and the alternate is
                // not blank or whitespace; otherwise the primary name is used. For the type names,
                // each appraisal's form gives an appraisal type ID, and duplicates are removed.
                // The inner Join then drops IDs with no form or no matching type. Example: two
                // appraisals whose forms share one type give a single name, and forms of two types
                // give both names joined by ", ".
                data.Add(new Data
                {
                    RequestId = appraisalRequest.RequestId,
                    RequestedOn = appraisalRequest.RequestedOn,
                    RequestReason = appraisalRequest.RequestReason,
                    AppraisalTypeName = string.Join(", ", group
                        .Select(a => forms.FirstOrDefault(f => f.FormId == a.FormId)?.AppraisalTypeId)
                        .Distinct()
                        .Join(appraisalTypes, id => id, t => t.ID, (id, t) => useAlt && !string.IsNullOrWhiteSpace(t.NameAlternate) ? t.NameAlternate : t.Name)),
                    EmployeeNumber = employee.EmployeeNumber,
                    EmployeeName = useAlt && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName,
                    EmployeePhotoKey = employee.PhotoKey,
                    EmployeePositionName = position == null ? null : useAlt && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName,
                    EmployeeAdminUnitName = adminUnit == null ? null : useAlt && !string.IsNullOrWhiteSpace(adminUnit.AdminUnitNameAlternate) ? adminUnit.AdminUnitNameAlternate : adminUnit.AdminUnitName,
                    RequestOverallScore = score.HasValue ? (double)score.Value : null,
                    OverallScore = overallScore.Value
                });
            }

            // Searching is done on the built rows, as in the other list queries.
            var result = data
                .Where(d => string.IsNullOrWhiteSpace(query.Search) || d.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase))
                .OrderBy(d => d.EmployeeName)
                .ToList();

            // The filtered rows are sorted by EmployeeName with the default string ordering, so
            // rows with a null name come first.
            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
