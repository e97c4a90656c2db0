/*
 * Builds the list of appraisal requests raised by one user, with one row per request. Handle first
 * reads the cluster preferences, which decide together with the query flag whether alternate names
 * are shown. It then loads the user's requests and, in memory, the appraisals, properties, forms,
 * employees and positions tied to them. These are joined into Data rows that carry counts, the
 * latest due date, appraisal type names and one representative employee. The rows are filtered by
 * the optional search text and sorted by descending request id, and Data.ToAppraisalRequestsDTO
 * copies a row into the outgoing contract.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public class GetMyAppraisalRequests
{
    /// <summary>
    /// Built only through Create. DisplayAlternateNames and Search cannot change after
    /// construction, while UserId keeps a public setter; a null Search means no text filter.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id UserId { get; set; }
        public bool DisplayAlternateNames { get; private set; }
        public string? Search { get; private set; }
        public static Query Create(
            Id userId,
            bool displayAlternateNames,
            string? search = null)
        {
            return new Query(
                userId,
                displayAlternateNames,
                search);
        }

        private Query(
            Id userId,
            bool displayAlternateNames,
            string? search)
        {
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }
    }
    /// <summary>
    /// One result row per request. Employee is null when the request's first employee has no
    /// matching Employee record, and AppraisalTypes holds distinct display names.
    /// </summary>
    public sealed class Data
    {
        public int PropertyId { get; set; }
        public string PropertyName { get; set; } = null!;
        public string PropertySymbol { get; set; } = null!;
        public int RequestId { get; set; }
        public string RequestReason { get; set; } = null!;
        public DateOnly DueDate { get; set; }
        public int AcceptedEmployeesCount { get; set; }
        public int EmployeesCount { get; set; }
        public List<string> AppraisalTypes { get; set; }
        public EmployeeDTO Employee { get; set; } 
        /// <summary>
        /// Field-for-field copy into MyAppraisalRequestDTO; the AppraisalTypes list and the
        /// Employee object are assigned by reference, not cloned.
        /// </summary>
        public MyAppraisalRequestDTO ToAppraisalRequestsDTO()
        {
            return new MyAppraisalRequestDTO()
            {
                PropertyId = this.PropertyId,
                PropertyName = this.PropertyName,
                PropertySymbol = this.PropertySymbol,
                RequestId = this.RequestId,
                RequestReason = this.RequestReason,
                DueDate = this.DueDate,
                AcceptedEmployeesCount = this.AcceptedEmployeesCount,
                EmployeesCount = this.EmployeesCount,
                Employee = this.Employee,
                AppraisalTypes = this.AppraisalTypes
            };
        }
    }
    /// <summary>
    /// Receives the query wrapped in a QueryEnvelope and reads only through read-only repositories
    /// plus the cluster preferences helper.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result< List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Domain.Forms.Form> _formReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo; 
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo, IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<User> userReadRepo, IReadOnlyRepository<Domain.Forms.Form> formReadRepo, IReadOnlyRepository<Domain.Positions.Position> positionReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _userReadRepo = userReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _formReadRepo = formReadRepo; 
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences= getClusterPreferences; 
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failing preferences lookup ends the query, and its error is returned unchanged.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            // Alternate names need both the caller's flag and the cluster setting, so a query with
            // DisplayAlternateNames true in a cluster with UseAlternateNames false still gets
            // default names. Even when useAlt is true, each name falls back to the default when
            // its alternate is blank.
            var useAlt = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Requests are materialized first. Their id and property id lists then bound the other
            // lookups, and each lookup is also brought into memory with ToList before the join
            // below.
            var requests = _appraisalRequestReadRepo.GetAll().Where(r => r.RequestedByUserId == query.UserId).ToList();
            var requestIds = requests.Select(r => r.RequestId).ToList();
            // Appraisals are later matched to a request by both property and request id. A request
            // whose property row is missing yields no Data row because the join is inner, and a
            // request with no matching appraisals is dropped by the Count > 0 filter.
            var appraisals = _appraisalReadRepo.GetAll().Where(a => requestIds.Contains(a.RequestId)).ToList();
            var propertyIds = requests.Select(r => r.PropertyId).Distinct().ToList();
            var properties = _propertyReadRepo.GetAll().Where(p => propertyIds.Contains(p.PropertyId)).ToList();
            var forms = _formReadRepo.GetAll().Where(f => propertyIds.Contains(f.PropertyId)).ToList();
            // Appraisal types are not narrowed by property; the whole set is loaded for the name
            // lookup.
            var appraisalTypes = _appraisalTypeReadRepo.GetAll().ToList();
            var employees = _employeeReadRepo.GetAll().Where(e => propertyIds.Contains(e.PropertyId)).ToList();
            var positions = _positionReadRepo.GetAll().Where(p => propertyIds.Contains(p.PropertyId)).ToList();

            // An employee counts as accepted once all of their appraisals in the request are
            // accepted or posted.
            var data = requests
                .Join(properties, r => r.PropertyId, p => p.PropertyId, (r, p) => new { r, p, appraisals = appraisals.Where(a => a.PropertyId == r.PropertyId && a.RequestId == r.RequestId).ToList() })
                .Where(x => x.appraisals.Count > 0)
                .Select(x =>
                {
                    // Grouping by employee number and sorting ascending makes group 0 the lowest
                    // number, and the Count > 0 filter guarantees that group exists. Appraisals
                    // for employees 7, 3 and 3 give two groups, so EmployeesCount is 2. If
                    // employee 3 has one Accepted and one Posted appraisal while employee 7 has
                    // one in another state, AcceptedEmployeesCount is 1.
                    var employeeAppraisals = x.appraisals.GroupBy(a => a.EmployeeNumber).OrderBy(g => g.Key).ToList();
                    // The representative employee is the lowest-numbered one in the request,
                    // looked up within the request's property. When no record is found, Employee
                    // stays null and no position is looked up.
                    var employee = employees.FirstOrDefault(e => e.PropertyId == x.r.PropertyId && e.EmployeeNumber == employeeAppraisals[0].Key);
                    var position = employee == null ? null : positions.FirstOrDefault(p => p.PropertyId == employee.PropertyId && p.PositionId == employee.PositionId);
                    // DueDate is the latest due date among the request's appraisals. An appraisal
                    // whose form is not found gives a null type id, which Join matches to no type,
                    // so it adds no name. The search runs on the names already chosen for display,
                    // so with useAlt it matches the alternate property and employee names, and a
                    // null or blank Search keeps every row.
                    return new Data
                    {
                        PropertyId = (int)x.p.PropertyId,
                        PropertyName = useAlt && !string.IsNullOrWhiteSpace(x.p.PropertyNameAlternate) ? x.p.PropertyNameAlternate : x.p.PropertyName,
                        PropertySymbol = x.p.PropertySymbol,
                        RequestId = (int)x.r.RequestId,
                        RequestReason = x.r.RequestReason,
                        DueDate = x.appraisals.Max(a => a.DueDate),
                        EmployeesCount = employeeAppraisals.Count,
                        AcceptedEmployeesCount = employeeAppraisals.Count(g => g.All(a => a.StateId == AppraisalState.Accepted.StateId || a.StateId == AppraisalState.Posted.StateId)),
                        AppraisalTypes = x.appraisals
                            .Select(a => forms.FirstOrDefault(f => f.PropertyId == a.PropertyId && f.FormId == a.FormId)?.AppraisalTypeId)
                            .Distinct()
                            .Join(appraisalTypes, id => id, t => t.ID, (id, t) => useAlt && !string.IsNullOrWhiteSpace(t.NameAlternate) ? t.NameAlternate : t.Name)
                            .ToList(),
                        Employee = employee == null ? null : new EmployeeDTO
                        {
                            EmployeeNumber = employee.EmployeeNumber,
                            EmployeePhotoKey = employee.PhotoKey,
                            EmployeeName = useAlt && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName,
                            EmployeePositionName = position == null ? null : useAlt && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName
                        }
                    };
                })
                .Where(d => string.IsNullOrWhiteSpace(query.Search)
                    || d.RequestReason.Contains(query.Search, StringComparison.OrdinalIgnoreCase)
                    || d.PropertyName.Contains(query.Search, StringComparison.OrdinalIgnoreCase)
                    || (d.Employee?.EmployeeName?.Contains(query.Search, StringComparison.OrdinalIgnoreCase) ?? false))
                .OrderByDescending(d => d.RequestId)
                .ToList();

            // All work is synchronous. The result is wrapped in an already completed task, and the
            // cancellation token is never checked.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
