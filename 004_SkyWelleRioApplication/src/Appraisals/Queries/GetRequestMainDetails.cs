/*
 * Returns the header details of one appraisal request: property name and symbol, reason, requester
 * name, request date, latest due date, and request-level actions. Handler reads the cluster
 * preferences, the request and its property in turn, returning the first failure as an error. It
 * then looks up the requesting user and all of the request's appraisals. From these it derives the
 * due date and decides between Cancel, Cancel Remaining or no action.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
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
using Form = Sky.WelleRio.Domain.Forms.Form;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetRequestMainDetails
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id propertyId, Id loggedInUserId, Id requestId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            LoggedInUserId = loggedInUserId;
            RequestId = requestId;
            DisplayAlternateNames = displayAlternateNames;
        }

        /// <summary>
        /// The order here is propertyId, loggedInUserId, requestId, unlike
        /// GetRequestEmployeeAppraisals.Query.Create, which takes the user id third. All three
        /// parameters share the Id type, so swapped arguments still compile.
        /// </summary>
        public static Query Create(Id propertyId, Id loggedInUserId, Id requestId, bool displayAlternateNames) =>
            new(propertyId, loggedInUserId, requestId, displayAlternateNames);

        public Id PropertyId { get; set; }
        public Id LoggedInUserId { get; set; }
        public Id RequestId { get; set; }
        public bool DisplayAlternateNames { get; set; }
    }

    /// <summary>
    /// RequesterName holds null when no user matches the request's RequestedByUserId, despite its
    /// null! initialiser.
    /// </summary>
    public sealed class Data
    {
        public string PropertyName { get; set; } = null!;
        public string PropertySymbol { get; set; } = null!;
        public string RequestReason { get; set; } = null!;
        public string RequesterName { get; set; } = null!;
        public DateOnly RequestedOn { get; set; }
        public DateOnly DueDate { get; set; }
        /// <summary>
        /// Handler sets this to an empty list, to Cancel alone, or to CancelRemaining alone.
        /// </summary>
        public List<RequestAction> VisibleActions { get; set; } = [];

        public RequestMainDetailsDTO ToRequestMainDetailsDTO() => new()
        {
            PropertyName = PropertyName,
            PropertySymbol = PropertySymbol,
            RequestReason = RequestReason,
            RequesterName = RequesterName,
            RequestedOn = RequestedOn,
            DueDate = DueDate,
            VisibleActions = VisibleActions
        };
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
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
            _formReadRepo = formReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferencesResult.Error);
            // Alternate text is used only for the property name in this query. It applies only
            // when both the query and the cluster preferences allow it and the alternate name is
            // not blank.
            var displayAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var appraisalRequest = _appraisalRequestReadRepo.GetAll()
                .Where(r => r.PropertyId == query.PropertyId && r.RequestId == query.RequestId)
                .TryFirst();
            // The same composite "propertyId-requestId" key as the employee listing is used, such
            // as "3-42".
            if (appraisalRequest.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", $"{query.PropertyId}-{query.RequestId}"));

            var property = _propertyReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId).TryFirst();
            // Unlike the request error, this key is the property id alone.
            if (property.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Property", "Property", query.PropertyId));

            // A missing user is not an error; it only leaves RequesterName null.
            var requester = _userReadRepo.GetAll().Where(u => u.UserId == appraisalRequest.Value.RequestedByUserId).TryFirst();
            // No state filter is applied, so both the open count and the due date consider every
            // appraisal of the request.
            var appraisals = _appraisalReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.RequestId == query.RequestId)
                .ToList();

            // Only the requester sees actions: Cancel while every appraisal is still open
            // (Assigned or Assessed), Cancel Remaining once some have moved on and others are open.
            var visibleActions = new List<RequestAction>();
            // Counts Assigned and Assessed appraisals. With 3 appraisals, 3 open gives Cancel and
            // 1 open gives CancelRemaining. With 0 open, or a request with no appraisals, no
            // action is added, even for the requester.
            var openAppraisals = appraisals.Count(a => a.StateId == AppraisalState.Assigned.StateId || a.StateId == AppraisalState.Assessed.StateId);
            if (appraisalRequest.Value.RequestedByUserId == query.LoggedInUserId && openAppraisals > 0)
                visibleActions.Add(openAppraisals == appraisals.Count ? RequestAction.Cancel : RequestAction.CancelRemaining);

            // RequestedOn keeps only the date part of the stored DateTime. DueDate is the latest
            // appraisal due date. An empty appraisal list gives the default DateOnly value,
            // because the Count check keeps Max from running on an empty list.
            var data = new Data
            {
                PropertyName = displayAlternateNames && !string.IsNullOrWhiteSpace(property.Value.PropertyNameAlternate) ? property.Value.PropertyNameAlternate : property.Value.PropertyName,
                PropertySymbol = property.Value.PropertySymbol,
                RequestReason = appraisalRequest.Value.RequestReason,
                RequesterName = requester.HasValue ? requester.Value.UserName : null,
                RequestedOn = DateOnly.FromDateTime(appraisalRequest.Value.RequestedOn),
                DueDate = appraisals.Count > 0 ? appraisals.Max(a => a.DueDate) : default,
                VisibleActions = visibleActions
            };

            // Reaching this point means the request and property both exist. Every other gap is
            // reported inside Data rather than as an error.
            return Task.FromResult<Result<Data, Error>>(data);
        }
    }
}
