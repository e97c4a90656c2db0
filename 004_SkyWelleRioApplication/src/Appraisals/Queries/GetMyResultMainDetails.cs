/*
 * Assembles the header of one employee's result for one appraisal request: request, property and
 * employee details, the employee's appraisers, and whether Accept and the overall results are
 * available. Handler checks cluster preferences, then needs the request, the property, the
 * employee and at least one of their appraisals in that request, and returns NotFound for the
 * first one missing. It then loads forms, appraiser employees, positions, admin unit, position
 * state and requester, and joins them in memory. Each display name takes its alternate form only
 * when both the query and the cluster ask for it and the alternate is not blank.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Text.Json;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Clusters;
using Form = Sky.WelleRio.Domain.Forms.Form;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetMyResultMainDetails
{
    /// <summary>
    /// Immutable request built only through Create; LoggedInUserId decides whether Accept is
    /// offered.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id propertyId, Id requestId, string employeeNumber, string awsAccessToken, Id loggedInUserId,
            bool displayAlternateNames)
        {
            PropertyId = propertyId;
            RequestId = requestId;
            EmployeeNumber = employeeNumber;
            AwsAccessToken = awsAccessToken;
            LoggedInUserId = loggedInUserId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id RequestId { get; private set; }
        public Id PropertyId { get; private set; }
        public string EmployeeNumber { get; private set; }
        public string AwsAccessToken { get; private set; }
        public Id LoggedInUserId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        public static Query Create(Id propertyId, Id requestId, string employeeNumber, string awsAccessToken,
            Id loggedInUserId, bool displayAlternateNames) =>
            new(propertyId, requestId, employeeNumber, awsAccessToken, loggedInUserId, displayAlternateNames);
    }

    public sealed class Data
    {
        #region Appraisal Info Details

        public string? RequestedByUserName { get; set; }
        /// <summary>
        /// Date part of the request's RequestedOn, with the time dropped.
        /// </summary>
        public DateOnly RequestedOn { get; set; }

        #endregion

        #region Appraisal Details

        public string? PropertyName { get; set; } = null;
        public string? PropertySymbol { get; set; } = null;
        public string? RequestReason { get; set; } = null;

        #endregion

        #region Employee Info Details

        public string? EmployeeNumber { get; set; } = null;
        public string? EmployeeName { get; set; } = null;
        public string? EmployeePhotoKey { get; set; }
        public DateOnly EmployeeJoiningDate { get; set; }
        public string? EmployeeAdminUnitName { get; set; } = null;
        public string? EmployeePositionName { get; set; } = null;
        /// <summary>
        /// Stays null when no position state matches the employee's PositionStateId.
        /// </summary>
        public string? EmployeePositionStateName { get; set; } = null;

        #endregion

        #region Permissions

        /// <summary>
        /// Holds Accept or stays empty.
        /// </summary>
        public List<RequestAction> VisibleActions { get; set; } = [];
        /// <summary>
        /// One entry per appraisal of the employee in this request, ordered by AppraisalType.
        /// </summary>
        public List<AppraiserDetailsDTO> Appraisers { get; set; } = [];
        public bool CanViewOverallResults { get; set; }

        #endregion

        public MyResultMainDetailsDTO ToMyResultMainDetailsDTO()
        {
            return new MyResultMainDetailsDTO()
            {
                PropertyName = PropertyName,
                PropertySymbol = PropertySymbol,
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                EmployeePhotoKey = EmployeePhotoKey,
                EmployeeJoiningDate = EmployeeJoiningDate,
                EmployeeAdminUnitName = EmployeeAdminUnitName,
                EmployeePositionName = EmployeePositionName,
                EmployeePositionStateName = EmployeePositionStateName,
                RequestedByUserName = RequestedByUserName,
                RequestedOn = RequestedOn,
                RequestReason = RequestReason,
                CanViewOverallResults = CanViewOverallResults,
                VisibleActions = VisibleActions,
                Appraisers = Appraisers
            };
        }
    }

    /// <summary>
    /// Handles the Query wrapped in a QueryEnvelope; the work runs synchronously and the result is
    /// wrapped in a completed task.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<PositionState> _positionStateReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;

        public Handler(
            IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<PositionState> positionStateReadRepo,
            IReadOnlyRepository<User> userReadRepo,
            IReadOnlyRepository<Form> formReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _positionStateReadRepo = positionStateReadRepo;
            _formReadRepo = formReadRepo;
            _userReadRepo = userReadRepo;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferencesResult.Error);
            var displayAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var appraisalRequest = _appraisalRequestReadRepo.GetAll()
                .Where(r => r.PropertyId == query.PropertyId && r.RequestId == query.RequestId)
                .TryFirst();
            // The request is matched within the query's property, so a request id from another
            // property is not found.
            if (appraisalRequest.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", $"{query.PropertyId}-{query.RequestId}"));

            // All properties are loaded, not only the query's one, because appraisers may belong
            // to other properties and their property names are read from this list.
            var properties = _propertyReadRepo.GetAll().ToList();
            var property = properties.FirstOrDefault(p => p.PropertyId == query.PropertyId);
            if (property == null)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Property", "Property", query.PropertyId));

            var employee = _employeeReadRepo.GetAll()
                .Where(e => e.PropertyId == query.PropertyId && e.EmployeeNumber == query.EmployeeNumber)
                .TryFirst();
            var appraisals = _appraisalReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.RequestId == query.RequestId && a.EmployeeNumber == query.EmployeeNumber)
                .ToList();
            // An employee with no appraisals in this request is reported as a missing employee.
            // This check also makes sure appraisals is not empty, which the Accept test relies on,
            // since All on an empty list is true.
            if (employee.HasNoValue || appraisals.Count == 0)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Employee", "Employee", query.EmployeeNumber));

            // Forms are read only to learn each appraisal's type for the Appraisers list.
            var formIds = appraisals.Select(a => a.FormId).Distinct().ToList();
            var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId && formIds.Contains(f.FormId)).ToList();
            var appraiserUserIds = appraisals.Select(a => a.AppraiserUserId).Distinct().ToList();
            // Appraisers are matched by UserId across every property; employees without a user are
            // left out.
            var appraisers = _employeeReadRepo.GetAll().Where(e => e.UserId != null && appraiserUserIds.Contains(e.UserId)).ToList();
            // The employee's own position is added to the appraisers' positions so that one query
            // serves them all.
            var positionIds = appraisers.Select(e => e.PositionId).Append(employee.Value.PositionId).Distinct().ToList();
            // Positions are filtered by id only; PositionName below narrows the match to the given
            // employee's property.
            var positions = _positionReadRepo.GetAll().Where(p => positionIds.Contains(p.PositionId)).ToList();
            var adminUnit = _adminUnitReadRepo.GetAll()
                .Where(u => u.PropertyId == query.PropertyId && u.AdminUnitId == employee.Value.AdminUnitId)
                .TryFirst();
            // The position state is matched by ID alone, with no property filter.
            var positionState = _positionStateReadRepo.GetAll().Where(s => s.ID == employee.Value.PositionStateId).TryFirst();
            // The requester may be missing, in which case RequestedByUserName stays null.
            var requester = _userReadRepo.GetAll().Where(u => u.UserId == appraisalRequest.Value.RequestedByUserId).TryFirst();

            // Gives null when no position of the employee's property matches; otherwise gives the
            // alternate name when allowed and not blank, else the primary name.
            string PositionName(Employee e)
            {
                var position = positions.FirstOrDefault(p => p.PropertyId == e.PropertyId && p.PositionId == e.PositionId);
                return position == null ? null
                    : displayAlternateNames && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName;
            }

            // The employee may accept once every appraisal of theirs is assessed or reviewed.
            var visibleActions = new List<RequestAction>();
            // Accept is shown only to the employee themself, and only while every appraisal is
            // Assessed or Reviewed. For example, Assessed plus Reviewed shows it, while Assessed
            // plus Assigned or Accepted hides it.
            if (employee.Value.UserId == query.LoggedInUserId
                && appraisals.All(a => a.StateId == AppraisalState.Assessed.StateId || a.StateId == AppraisalState.Reviewed.StateId))
                visibleActions.Add(RequestAction.Accept);

            var data = new Data
            {
                RequestedByUserName = requester.HasValue ? requester.Value.UserName : null,
                RequestedOn = DateOnly.FromDateTime(appraisalRequest.Value.RequestedOn),
                PropertyName = displayAlternateNames && !string.IsNullOrWhiteSpace(property.PropertyNameAlternate) ? property.PropertyNameAlternate : property.PropertyName,
                PropertySymbol = property.PropertySymbol,
                RequestReason = appraisalRequest.Value.RequestReason,
                EmployeeNumber = employee.Value.EmployeeNumber,
                EmployeeName = displayAlternateNames && !string.IsNullOrWhiteSpace(employee.Value.DisplayNameAlternate) ? employee.Value.DisplayNameAlternate : employee.Value.DisplayName,
                EmployeePhotoKey = employee.Value.PhotoKey,
                EmployeeJoiningDate = employee.Value.JoiningDate,
                EmployeeAdminUnitName = adminUnit.HasNoValue ? null
                    : displayAlternateNames && !string.IsNullOrWhiteSpace(adminUnit.Value.AdminUnitNameAlternate) ? adminUnit.Value.AdminUnitNameAlternate : adminUnit.Value.AdminUnitName,
                EmployeePositionName = PositionName(employee.Value),
                EmployeePositionStateName = positionState.HasNoValue ? null
                    : displayAlternateNames && !string.IsNullOrWhiteSpace(positionState.Value.NameAlternate) ? positionState.Value.NameAlternate : positionState.Value.Name,
                VisibleActions = visibleActions,
                CanViewOverallResults = appraisals.Any(a => a.StateId != AppraisalState.Assigned.StateId && a.StateId != AppraisalState.Canceled.StateId && a.StateId != AppraisalState.Discarded.StateId),
                Appraisers = appraisals.Select(a =>
                {
                    // If a user has several employee records, the first match is used. With no
                    // match, the appraiser fields stay null, but the entry is still listed.
                    var appraiser = appraisers.FirstOrDefault(e => e.UserId == a.AppraiserUserId);
                    // The appraiser's property is looked up in the full property list loaded
                    // above.
                    var appraiserProperty = appraiser == null ? null : properties.FirstOrDefault(p => p.PropertyId == appraiser.PropertyId);
                    // AppraisalType comes from the appraisal's form through an int cast to
                    // AppraisalTypes. Entries are sorted by that enum's numeric value, and
                    // same-type appraisals keep their query order because OrderBy is stable.
                    return new AppraiserDetailsDTO
                    {
                        AppraisalId = (int)a.AppraisalId,
                        EmployeeNumber = appraiser?.EmployeeNumber,
                        PropertyName = appraiserProperty == null ? null
                            : displayAlternateNames && !string.IsNullOrWhiteSpace(appraiserProperty.PropertyNameAlternate) ? appraiserProperty.PropertyNameAlternate : appraiserProperty.PropertyName,
                        PropertySymbol = appraiserProperty?.PropertySymbol,
                        EmployeeName = appraiser == null ? null
                            : displayAlternateNames && !string.IsNullOrWhiteSpace(appraiser.DisplayNameAlternate) ? appraiser.DisplayNameAlternate : appraiser.DisplayName,
                        EmployeePositionName = appraiser == null ? null : PositionName(appraiser),
                        AppraisalType = (AppraisalTypes)(int)forms.First(f => f.FormId == a.FormId).AppraisalTypeId
                    };
                }).OrderBy(a => a.AppraisalType).ToList()
            };

            // Data converts implicitly to a successful Result.
            return Task.FromResult<Result<Data, Error>>(data);
        }
    }
}
