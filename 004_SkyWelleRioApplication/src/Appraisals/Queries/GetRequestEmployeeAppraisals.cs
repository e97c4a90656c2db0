/*
 * Answers a query for one appraisal request by listing the employees being appraised in it, each
 * with their appraisals and the actions the caller may take. Handler checks the cluster
 * preferences and the request's existence, returning an error if either check fails. It then reads
 * that request's appraisals, optionally narrowed to one state, and left-joins them in memory with
 * employees, positions, properties, forms, appraisal types and states. The joined rows are grouped
 * into one Data per employee, and actions are attached only when the caller made the request. An
 * optional case-insensitive text search runs last over each group's SearchableText.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Contracts.Request;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using AppraisalState = Sky.WelleRio.Application.Appraisals.Contracts.AppraisalState;
using AppraisalStateEntity = Sky.WelleRio.Domain.Appraisals.AppraisalState;
using Form = Sky.WelleRio.Domain.Forms.Form;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetRequestEmployeeAppraisals
{
    /// <summary>
    /// Built only through Create, because the constructor is private. Every field except Search can
    /// still be reassigned after construction.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(
            Id propertyId,
            Id requestId,
            Id userId,
            bool displayAlternateNames,
            string search,
            AppraisalState? state
        )
        {
            PropertyId = propertyId;
            RequestId = requestId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
            State = state;
            LoggedInUserId = userId;
        }

        /// <summary>
        /// Arguments are passed through in the same order, with userId third. Every Id parameter
        /// has the same type, so swapped arguments still compile.
        /// </summary>
        public static Query Create(
            Id propertyId,
            Id requestId,
            Id userId,
            bool displayAlternateNames,
            string search,
            AppraisalState? state
        ) =>
            new(propertyId, requestId, userId, displayAlternateNames, search, state);

        public Id PropertyId { get; set; }
        public Id RequestId { get; set; }
        public Id LoggedInUserId { get; set; }
        public bool DisplayAlternateNames { get; set; }
        /// <summary>
        /// Null, empty or whitespace turns the search filter off in Handler. Any other value is
        /// matched as a case-insensitive substring of SearchableText.
        /// </summary>
        public string Search { get; private set; }
        /// <summary>
        /// Null admits every state. A value is cast to int and compared with each appraisal's
        /// stored StateId.
        /// </summary>
        public AppraisalState? State { get; set; }
    }

    /// <summary>
    /// One employee group: the grouping key (name, position, number) plus that employee's appraisal
    /// rows from the same request.
    /// </summary>
    public sealed class Data
    {
        public string EmployeeNumber { get; set; } = null!;
        /// <summary>
        /// Filled from the grouping key, so it holds null when no employee row matched the
        /// appraisal. That null is still a valid key, and all such rows share one group.
        /// </summary>
        public string EmployeeName { get; set; } = null!;
        public string PositionName { get; set; } = null!;
        public string? EmployeePhotoKey { get; set; }
        /// <summary>
        /// Handler sets this to either an empty list or a list holding only Cancel.
        /// </summary>
        public List<RequestAction> VisibleActions { get; set; } = [];
        public List<AppraisalDTO> Appraisals { get; set; } = null!;

        /// <summary>
        /// Builds one space-separated string from the employee fields followed by seven fields of
        /// each appraisal. For example, number 100, name Ann and position Clerk with appraisal 7
        /// give "100 Ann Clerk 7 …". Null fields join as empty text, so a search term can span
        /// neighbouring fields, such as "Ann Clerk". Appraisals must be non-null here; Handler
        /// always assigns it.
        /// </summary>
        public string SearchableText() =>
            string.Join(
                " ",
                [
                    EmployeeNumber,
                    EmployeeName,
                    PositionName,
                    string.Join(" ", Appraisals.Select(x =>
                        string.Join(" ", [
                            x.AppraisalId.ToString(),
                            x.AppraiserPropertySymbol,
                            x.AppraiserName,
                            x.AppraiserEmployeeNumber,
                            x.AppraiserPositionName,
                            x.AppraisalTypeName,
                            x.AppraisalStateName
                        ])
                    ))
                ]
            );

        /// <summary>
        /// Copies every field one-for-one into the contract DTO. No filtering or name resolution
        /// happens at this point.
        /// </summary>
        public EmployeeAppraisalsDTO ToRequestEmployeeAppraisalsDTO() => new()
        {
            EmployeeNumber = EmployeeNumber,
            EmployeeName = EmployeeName,
            PositionName = PositionName,
            EmployeePhotoKey = EmployeePhotoKey,
            VisibleActions = VisibleActions,
            Appraisals = Appraisals
        };
    }

    /// <summary>
    /// Uses only repository reads and the cluster preferences; nothing is written.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly IReadOnlyRepository<AppraisalStateEntity> _appraisalStateReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        /// <summary>
        /// Supplies the cluster-level UseAlternateNames flag. It must agree with the query's
        /// DisplayAlternateNames flag before alternate names are shown.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
            IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<User> userReadRepo,
            IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo,
            IReadOnlyRepository<AppraisalStateEntity> appraisalStateReadRepo,
            IReadOnlyRepository<Form> formReadRepo,
            GetClusterPreferences getClusterPreferences
        )
        {
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _positionReadRepo = positionReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _userReadRepo = userReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _appraisalStateReadRepo = appraisalStateReadRepo;
            _formReadRepo = formReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// The work runs synchronously and the result is wrapped in a completed Task, as in the
        /// other appraisal queries.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;
            // A preferences failure returns its error before any repository is read.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            // Read once and captured by the projection below, so every name column uses the same
            // language choice.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Matches on both property id and request id. TryFirst yields an empty Maybe when no
            // request matches.
            var appraisalRequest = _appraisalRequestReadRepo.GetAll()
                .Where(r => r.PropertyId == query.PropertyId && r.RequestId == query.RequestId)
                .TryFirst();
            // The not-found key joins the two ids with a dash, so property 3 and request 42 give
            // "3-42".
            if (appraisalRequest.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", $"{query.PropertyId}-{query.RequestId}"));

            // State ids the query accepts. This list is only consulted when a state was requested;
            // the contract's state numbers are the stored state ids.
            var filterStates = new List<int>();

            if (query.State.HasValue)
                filterStates.Add((int)query.State.Value);

            // Rows are scoped to a single request. When State is null, every state is allowed
            // through.
            var appraisals = _appraisalReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.RequestId == query.RequestId)
                .ToList()
                .Where(a => query.State == null || filterStates.Contains((int)a.StateId))
                .ToList();
            // These lists are loaded across all properties so an appraiser can belong to a
            // different property than the request. The appraiser's own property then supplies the
            // appraiser's property name and symbol.
            var employees = _employeeReadRepo.GetAll().ToList();
            var positions = _positionReadRepo.GetAll().ToList();
            var properties = _propertyReadRepo.GetAll().ToList();
            var appraisalTypes = _appraisalTypeReadRepo.GetAll().ToList();
            var states = _appraisalStateReadRepo.GetAll().ToList();
            // Only forms from the query's property are kept. An appraisal whose FormId has no
            // match here gets no form, and therefore a null type name.
            var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId).ToList();

            // All joins are left joins: a missing employee, appraiser, position, type or state
            // leaves nulls and does not drop the appraisal. The appraiser is the employee linked
            // to the appraiser user.
            var rows = (
                from a in appraisals
                join e in employees on new { a.PropertyId, a.EmployeeNumber } equals new { e.PropertyId, e.EmployeeNumber } into e_grp
                from e in e_grp.DefaultIfEmpty()
                join p in positions on new { e?.PropertyId, e?.PositionId } equals new { PropertyId = p.PropertyId, PositionId = p.PositionId } into p_grp
                from p in p_grp.DefaultIfEmpty()
                join appraiser in employees.Where(x => x.UserId != null) on a.AppraiserUserId equals appraiser.UserId into appraiser_grp
                from appraiser in appraiser_grp.DefaultIfEmpty()
                join appraiserProperty in properties on appraiser?.PropertyId equals appraiserProperty.PropertyId into appraiserProperty_grp
                from appraiserProperty in appraiserProperty_grp.DefaultIfEmpty()
                join appraiserPosition in positions on new { appraiser?.PropertyId, appraiser?.PositionId } equals new { PropertyId = appraiserPosition.PropertyId, PositionId = appraiserPosition.PositionId } into appraiserPosition_grp
                from appraiserPosition in appraiserPosition_grp.DefaultIfEmpty()
                join f in forms on a.FormId equals f.FormId into f_grp
                from f in f_grp.DefaultIfEmpty()
                join t in appraisalTypes on f?.AppraisalTypeId equals t.ID into t_grp
                from t in t_grp.DefaultIfEmpty()
                join s in states on a.StateId equals s.StateId into s_grp
                from s in s_grp.DefaultIfEmpty()
                select new
                {
                    // Comes from the appraisal, so it is present even when the employee is
                    // missing. Each name column picks the alternate text only when alternate names
                    // are enabled and that text is not blank. For example, a DisplayNameAlternate
                    // of "  " falls back to DisplayName. A join key matching several rows, such as
                    // one appraiser user linked to two employees, yields one row per match.
                    EmployeeNumber = a.EmployeeNumber,
                    EmployeeName = e == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(e.DisplayNameAlternate)
                        ? e.DisplayNameAlternate
                        : e.DisplayName,
                    PositionName = p == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(p.PositionNameAlternate)
                        ? p.PositionNameAlternate
                        : p.PositionName,
                    EmployeePhotoKey = e?.PhotoKey,
                    a.PropertyId,
                    a.AppraisalId,
                    a.StateId,
                    AppraiserPropertyName = appraiserProperty == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(appraiserProperty.PropertyNameAlternate)
                        ? appraiserProperty.PropertyNameAlternate
                        : appraiserProperty.PropertyName,
                    AppraiserPropertySymbol = appraiserProperty?.PropertySymbol.Trim(),
                    AppraiserName = appraiser == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(appraiser.DisplayNameAlternate)
                        ? appraiser.DisplayNameAlternate
                        : appraiser.DisplayName,
                    AppraiserEmployeeNumber = appraiser?.EmployeeNumber,
                    AppraiserPositionName = appraiserPosition == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(appraiserPosition.PositionNameAlternate)
                        ? appraiserPosition.PositionNameAlternate
                        : appraiserPosition.PositionName,
                    AppraiserPhotoKey = appraiser?.PhotoKey,
                    AppraisalStateName = s == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(s.StateNameAlternate)
                        ? s.StateNameAlternate
                        : s.StateName,
                    AppraisalTypeName = t == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(t.NameAlternate)
                        ? t.NameAlternate
                        : t.Name
                }
            ).ToList();

            // Only the requester gets actions: Cancel on an employee while one of their
            // appraisals is still open, Reassign on an appraisal still waiting on its appraiser.
            var isRequester = appraisalRequest.Value.RequestedByUserId == query.LoggedInUserId;

            // Groups are keyed on the resolved name, position and number. Groups appear in the
            // order their first row appears, which follows the appraisal list order. The photo
            // comes from the group's first row. For example, for the requester, a group with one
            // Assessed and one Returned appraisal gets Cancel at employee level. Its Returned
            // appraisal shows View and Reassign, and its Assessed appraisal shows View only. This
            // projection is deferred and runs only when the search step calls ToList.
            var grouped = rows.GroupBy(g => new
            {
                g.EmployeeName,
                g.PositionName,
                g.EmployeeNumber
            }).Select(g => new Data
            {
                EmployeeName = g.Key.EmployeeName,
                PositionName = g.Key.PositionName,
                EmployeeNumber = g.Key.EmployeeNumber,
                EmployeePhotoKey = g.First().EmployeePhotoKey,
                VisibleActions = isRequester && g.Any(x => x.StateId == AppraisalStateEntity.Assigned.StateId || x.StateId == AppraisalStateEntity.Assessed.StateId)
                    ? [RequestAction.Cancel]
                    : [],
                Appraisals = g.Select(x => new AppraisalDTO
                {
                    PropertyId = (int)x.PropertyId,
                    AppraiserPropertyName = x.AppraiserPropertyName,
                    AppraiserPropertySymbol = x.AppraiserPropertySymbol,
                    AppraiserName = x.AppraiserName,
                    AppraiserEmployeeNumber = x.AppraiserEmployeeNumber,
                    AppraiserPositionName = x.AppraiserPositionName,
                    AppraiserPhotoKey = x.AppraiserPhotoKey,
                    AppraisalId = (int)x.AppraisalId,
                    AppraisalTypeName = x.AppraisalTypeName,
                    AppraisalState = (AppraisalState)(int)x.StateId,
                    AppraisalStateName = x.AppraisalStateName,
                    VisibleActions = isRequester && (x.StateId == AppraisalStateEntity.Assigned.StateId || x.StateId == AppraisalStateEntity.Returned.StateId)
                        ? [AppraisalAction.View, AppraisalAction.Reassign]
                        : [AppraisalAction.View]
                }).ToList()
            });

            // Filtering happens after grouping. A match on any one appraisal's text keeps the
            // whole employee group, including all of its appraisals.
            var result = (string.IsNullOrWhiteSpace(query.Search)
                ? grouped
                : grouped.Where(a => a.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase)))
            .ToList();

            // An empty list is still a success. Only a missing request, or a preferences failure,
            // produces an error.
            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
