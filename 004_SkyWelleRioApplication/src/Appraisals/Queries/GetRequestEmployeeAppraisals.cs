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
using Sky.WelleRio.Resources.Appraisal.Appraisal;
using Sky.WelleRio.Resources.Appraisal.Request;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using AppraisalState = Sky.WelleRio.Application.Appraisals.Contracts.AppraisalState;
using AppraisalStateEntity = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries;

/// <summary>
/// Read-side query listing, for one appraisal request, each appraisee together with the appraisals
/// made of them. Names follow the preferred language where an alternate is present.
/// </summary>
public static class GetRequestEmployeeAppraisals
{
    /// <summary>
    /// Built only through Create. Search has a private setter, so only the factory sets it.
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
        /// Arguments are passed straight through without validation. Any checks belong to whatever
        /// builds or dispatches the query.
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
        /// An empty or whitespace-only Search turns the text filter off entirely.
        /// </summary>
        public string Search { get; private set; }
        public AppraisalState? State { get; set; }
    }

    /// <summary>
    /// One result row per appraisee. Appraisals holds every appraisal of that appraisee in the
    /// request that survives the state filter.
    /// </summary>
    public sealed class Data
    {
        public string EmployeeNumber { get; set; } = null!;
        public string EmployeeName { get; set; } = null!;
        public string PositionName { get; set; } = null!;
        public string? EmployeePhotoKey { get; set; }
        public List<RequestAction> VisibleActions { get; set; } = [];
        public List<AppraisalDTO> Appraisals { get; set; } = null!;

        /// <summary>
        /// Builds the text that free-text search runs against: the appraisee's fields, then each
        /// appraisal's fields, all joined by single spaces. Because the fields sit next to each
        /// other, a search term can match across two of them. For example, the name "Ali Hassan"
        /// followed by position "Clerk" yields "Ali Hassan Clerk", which matches the search "Hassan
        /// Clerk".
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
        /// Copies fields across to the response contract. VisibleActions and Appraisals are passed
        /// by reference, not cloned.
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
    /// All joins are left joins, so missing related rows come back as nulls and do not drop an
    /// appraisal. Grouping and search run in memory after the database query.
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
        /// The result is wrapped in a Task so it fits the asynchronous MediatR handler contract.
        /// The pipeline stays lazy until ToListAsync.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;
            // Read once and captured by the query projection, so every name column uses the same
            // language choice.
            var isUseAlternateNames = query.DisplayAlternateNames;

            if (query.State == AppraisalState.Draft && query.RequestId != Id.NewId())
                return new List<Data>().Success<List<Data>, Error>().AsTask();

            // State ids the query accepts. This list is only consulted when a state was requested.
            var filterStates = new List<int>();

            if (query.State.HasValue)
            {
                // Draft is never added. Draft appraisals are excluded further down by the where
                // clause anyway.
                if (query.State != AppraisalState.Draft)
                    filterStates.Add(query.State.Value.Id);

                // Completed also takes in Approved. For example, requesting Completed filters on
                // {Completed.Id, Approved.Id}, so approved appraisals appear under the completed
                // view as well.
                if (query.State.Value == AppraisalState.Completed)
                    filterStates.Add(AppraisalState.Approved.Id);
            }

            // Rows are scoped to a single request and never include draft appraisals. When State
            // is null, every non-draft state is allowed through.
            return (
                from ar
                in _appraisalRequestReadRepo.All()
                join a in _appraisalReadRepo.All() on ar.Id equals a.AppraisalRequestId into a_grp
                from a in a_grp.DefaultIfEmpty()
                join e in _employeeReadRepo.All() on a.AppraiseeEmployeeId equals e.Id into e_grp
                from e in e_grp.DefaultIfEmpty()
                join p in _positionReadRepo.All() on a.AppraiseePositionId equals p.Id into p_grp
                from p in p_grp.DefaultIfEmpty()
                join pp in _propertyReadRepo.All() on a.PropertyId equals pp.Id into pp_grp
                from pp in pp_grp.DefaultIfEmpty()
                join up in _userReadRepo.All() on a.AppraisalRequestId equals up.Id into up_grp
                from up in up_grp.DefaultIfEmpty()
                join t in _appraisalTypeReadRepo.All() on a.TypeId equals t.Id into t_grp
                from t in t_grp.DefaultIfEmpty()
                join s in _appraisalStateReadRepo.All() on a.AppraisalStateId equals s.Id into s_grp
                from s in s_grp.DefaultIfEmpty()
                join f in _formReadRepo.All() on a.FormId equals f.Id into f_grp
                from f in f_grp.DefaultIfEmpty()
                where a.AppraisalStateId != AppraisalState.Draft.Id
                where ar.Id == query.RequestId
                where query.State == null || filterStates.Contains(a.AppraisalStateId)
                select new
                {
                    // Each name field falls back to the primary name whenever the alternate is
                    // null, empty or whitespace. An alternate that is blank therefore never
                    // replaces a real name.
                    EmployeeNumber = e.EmployeeNumber,
                    EmployeeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(e.EmployeeNameAlternate)
                        ? e.EmployeeNameAlternate
                        : e.EmployeeName,
                    PositionName = isUseAlternateNames && !string.IsNullOrWhiteSpace(p.PositionNameAlternate)
                        ? p.PositionNameAlternate
                        : p.PositionName,
                    AppraisalId = a.Id,
                    AppraiserPropertySymbol = pp.PropertySymbol.Trim(),
                    AppraiserName = isUseAlternateNames && !string.IsNullOrWhiteSpace(up.NameAlternate)
                        ? up.NameAlternate
                        : up.Name,
                    AppraiserEmployeeNumber = up.EmployeeNumber,
                    AppraiserPositionName = isUseAlternateNames && !string.IsNullOrWhiteSpace(pp.PositionNameAlternate)
                        ? pp.PositionNameAlternate
                        : pp.PositionName,
                    AppraisalStateName = isUseAlternateNames && !string.IsNullOrWhiteSpace(s.NameAlternate)
                        ? s.NameAlternate
                        : s.AppraisalStateName,
                    AppraisalTypeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(t.NameAlternate)
                        ? t.NameAlternate
                        : t.AppraisalTypeName,
                    f.FormTitle,
                    IsRejectionVisible = a.IsRejectionVisible,
                    ar.RequesterEmployeeUserPropertyId
                }
            )
            .ToListAsync(cancellationToken)
            .Map(rows => new
            {
                rows,
                pref = _getClusterPreferences.Query(query.PropertyId, cancellationToken)
            })
            .Map(x =>
            {
                // Groups in memory by displayed name, position and employee number. Two employees
                // whose three values are identical end up merged into one row.
                var grouped = x.rows.GroupBy(g => new
                {
                    g.EmployeeName,
                    g.PositionName,
                    g.EmployeeNumber
                }).Select(g => new Data
                {
                    EmployeeName = g.Key.EmployeeName,
                    PositionName = g.Key.PositionName,
                    EmployeeNumber = g.Key.EmployeeNumber,
                    Appraisals = g.Where(x => x.AppraisalId != null).Select(x => new AppraisalDTO(
                        (Id)x.AppraisalId!,
                        x.AppraiserPropertySymbol,
                        x.AppraiserName,
                        x.AppraiserEmployeeNumber,
                        x.AppraiserPositionName,
                        x.AppraisalTypeName,
                        x.FormTitle,
                        x.AppraisalStateName,
                        null,
                        x.IsRejectionVisible,
                        x.RequesterEmployeeUserPropertyId,
                        x.AppraisalId.IsNotSameAs(Id.NewId()) && x.AppraisalStateName != AppraisalState.Draft.Name
                    )).ToList()
                });

                // Filtering happens after grouping. A match on any single appraisal keeps the
                // whole employee row, including all of that employee's appraisals. Matching is
                // ordinal and ignores case.
                return (string.IsNullOrWhiteSpace(query.Search)
                    ? grouped
                    : grouped.Where(a => a.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase)))
                .ToList();
            });
        }
    }
}
