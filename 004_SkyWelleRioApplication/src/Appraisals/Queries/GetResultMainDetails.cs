/*
 * Builds the header view of one employee's appraisal results under a request: property and
 * employee names, position, requester, request date, photo key, the actions the caller may take,
 * and the list of appraisers. The handler reads cluster preferences first. It then loads the
 * request, the property, the employee and that employee's appraisals, and returns NotFound if any
 * of them is missing. Position and requester are optional and become null when absent. Alternate
 * names are used only when the query asks for them, the cluster allows them, and the alternate
 * value is not blank. Data is then copied into ResultMainDetailsDTO for consumers.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Collections.Generic;
using Form = Sky.WelleRio.Domain.Forms.Form;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static class GetResultMainDetails
    {
        #region Query
        /// <summary>
        /// The query cannot be changed once built and is created through Create. EmployeeNumber
        /// selects whose appraisals are shown, while LoggedInUserId decides which actions and flags
        /// are offered.
        /// </summary>
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            #region Constructor
            private Query(Id propertyId, Id requestId, string employeeNumber, string awsAccessToken, Id loggedInUserId, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                RequestId = requestId;
                EmployeeNumber = employeeNumber;
                AwsAccessToken = awsAccessToken;
                LoggedInUserId = loggedInUserId;
                DisplayAlternateNames = displayAlternateNames;
            }
            #endregion

            #region Properties
            public Id RequestId { get; private set; }
            public Id PropertyId { get; private set; }
            public string EmployeeNumber { get; private set; }
            public string AwsAccessToken { get; private set; }
            public Id LoggedInUserId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            #endregion

            #region Methods
            public static Query Create(Id propertyId, Id requestId, string employeeNumber, string awsAccessToken, Id loggedInUserId, bool displayAlternateNames)
            {
                return new Query(propertyId, requestId, employeeNumber, awsAccessToken, loggedInUserId, displayAlternateNames);
            }
            #endregion
        }
        #endregion

        #region Data
        ///// <summary>
        ///// This class defines the data that would be given to request consumer.
        ///// </summary>
        public sealed class Data
        {
            #region Properties

            public string PropertyName { get; set; } = null;
            public string PropertySymbol { get; set; } = null;
            public string RequestReason { get; set; } = null;
            public string EmployeeNumber { get; set; } = null;
            public string EmployeeName { get; set; } = null;
            public string EmployeePositionName { get; set; } = null;
            public string RequestedByUserName { get; set; }
            public DateOnly RequestedOn { get; set; }
            public string EmployeePhotoKey { get; set; }
            /// <summary>
            /// A Data created with new starts with empty lists, not null ones; the handler replaces
            /// both lists with its own.
            /// </summary>
            public List<Contracts.RequestAction> VisibleActions { get; set; } = new List<Contracts.RequestAction>();
            public bool CanAccept { get; set; }
            public bool CanViewOverallResults { get; set; }
            public List<AppraiserDTO> Appraisers { get; set; } = new List<AppraiserDTO>();
            #endregion

            #region Methods
            /// <summary>
            /// Each field is copied one to one. The two lists are assigned by reference, so the DTO
            /// and this Data share the same list instances.
            /// </summary>
            public ResultMainDetailsDTO ToResultMainDetailsDTO()
            {
                return new ResultMainDetailsDTO()
                {
                    EmployeeName = EmployeeName,
                    EmployeeNumber = EmployeeNumber,
                    EmployeePhotoKey = EmployeePhotoKey,
                    EmployeePositionName = EmployeePositionName,
                    PropertyName = PropertyName,
                    RequestedByUserName = RequestedByUserName,
                    RequestedOn = RequestedOn,
                    RequestReason = RequestReason,
                    PropertySymbol = PropertySymbol,
                    CanAccept = CanAccept,
                    CanViewOverallResults = CanViewOverallResults,
                    VisibleActions = VisibleActions,
                    Appraisers = Appraisers
                };
            }
            #endregion
        }
        #endregion

        #region Handler
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
        {
            private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
            private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
            private readonly IReadOnlyRepository<Form> _formReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<Position> _positionReadRepo;
            private readonly IReadOnlyRepository<User> _userReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            #region Constructor
            public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo,
                           IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
                           IReadOnlyRepository<Employee> employeeReadRepo,
                           IReadOnlyRepository<Position> positionReadRepo,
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
                _positionReadRepo = positionReadRepo;
                _formReadRepo = formReadRepo;
                _userReadRepo = userReadRepo;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Runs synchronously. Each lookup returns early with an Error, so later repositories
            /// are not read once one required record is missing.
            /// </summary>
            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                // Preferences are read before any lookup, so a failure here stops the query before
                // the request is read.
                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<Data, Error>>(clusterPreferencesResult.Error);
                // Both flags must be true. For example, query true and cluster false gives primary
                // names everywhere below.
                var displayAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

                var appraisalRequest = _appraisalRequestReadRepo.GetAll()
                    .Where(r => r.PropertyId == query.PropertyId && r.RequestId == query.RequestId)
                    .TryFirst();
                if (appraisalRequest.HasNoValue)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", $"{query.PropertyId}-{query.RequestId}"));

                // The property is required because its names and symbol are always filled in;
                // without it the result is NotFound keyed by the property id.
                var property = _propertyReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId).TryFirst();
                if (property.HasNoValue)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound("Property", "Property", query.PropertyId));

                // The employee is searched only within the queried property, by the employee
                // number given in the query.
                var employee = _employeeReadRepo.GetAll()
                    .Where(e => e.PropertyId == query.PropertyId && e.EmployeeNumber == query.EmployeeNumber)
                    .TryFirst();
                // Every appraisal of this employee under the request is loaded into memory. These
                // appraisals drive the action flags, the form lookup and the appraiser list.
                var appraisals = _appraisalReadRepo.GetAll()
                    .Where(a => a.PropertyId == query.PropertyId && a.RequestId == query.RequestId && a.EmployeeNumber == query.EmployeeNumber)
                    .ToList();
                // A missing employee and an employee with no appraisals under this request both
                // give the same NotFound, keyed by the employee number.
                if (employee.HasNoValue || appraisals.Count == 0)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound("Employee", "Employee", query.EmployeeNumber));

                // The position is looked up by the employee's own property and position ids. When
                // it is absent, EmployeePositionName becomes null and the query does not fail.
                var position = _positionReadRepo.GetAll()
                    .Where(p => p.PropertyId == employee.Value.PropertyId && p.PositionId == employee.Value.PositionId)
                    .TryFirst();
                // The requester is optional. If no user matches RequestedByUserId,
                // RequestedByUserName becomes null.
                var requester = _userReadRepo.GetAll().Where(u => u.UserId == appraisalRequest.Value.RequestedByUserId).TryFirst();

                // Form ids are deduplicated and the forms are limited to the queried property.
                // Every appraisal's form is expected to be in this list, because the appraiser
                // mapping below uses First to find it.
                var formIds = appraisals.Select(a => a.FormId).Distinct().ToList();
                var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId && formIds.Contains(f.FormId)).ToList();
                var appraiserUserIds = appraisals.Select(a => a.AppraiserUserId).Distinct().ToList();
                // Appraisers are matched by user id across all employees, not only this property,
                // and employees without a user id are skipped. An appraisal whose appraiser has no
                // matching employee gets a null number and name.
                var appraisers = _employeeReadRepo.GetAll().Where(e => e.UserId != null && appraiserUserIds.Contains(e.UserId)).ToList();

                // The requester may cancel while any of the employee's appraisals is still open;
                // the employee may accept once every appraisal is assessed or reviewed.
                var visibleActions = new List<Contracts.RequestAction>();
                // Cancel is the only action added here, and only when the caller made the request.
                // For example, with states Assigned and Reviewed, the requester sees Cancel
                // because one appraisal is still Assigned.
                if (appraisalRequest.Value.RequestedByUserId == query.LoggedInUserId
                    && appraisals.Any(a => a.StateId == AppraisalState.Assigned.StateId || a.StateId == AppraisalState.Assessed.StateId))
                    visibleActions.Add(Contracts.RequestAction.Cancel);
                // Only the employee being appraised can accept. Because appraisals is known to be
                // non-empty here, All cannot be true without checking at least one appraisal. For
                // example, Assessed plus Reviewed gives true, while Assigned plus Reviewed gives
                // false.
                var canAccept = employee.Value.UserId == query.LoggedInUserId
                    && appraisals.All(a => a.StateId == AppraisalState.Assessed.StateId || a.StateId == AppraisalState.Reviewed.StateId);

                // Each name falls back to its primary value when alternate display is off or the
                // alternate is null, empty or whitespace. RequestedOn keeps only the date part of
                // the request time. CanViewOverallResults is true once any appraisal is in a state
                // other than Assigned, Canceled or Discarded.
                var data = new Data
                {
                    PropertyName = displayAlternateNames && !string.IsNullOrWhiteSpace(property.Value.PropertyNameAlternate) ? property.Value.PropertyNameAlternate : property.Value.PropertyName,
                    PropertySymbol = property.Value.PropertySymbol,
                    RequestReason = appraisalRequest.Value.RequestReason,
                    EmployeeNumber = employee.Value.EmployeeNumber,
                    EmployeeName = displayAlternateNames && !string.IsNullOrWhiteSpace(employee.Value.DisplayNameAlternate) ? employee.Value.DisplayNameAlternate : employee.Value.DisplayName,
                    EmployeePositionName = position.HasNoValue ? null
                        : displayAlternateNames && !string.IsNullOrWhiteSpace(position.Value.PositionNameAlternate) ? position.Value.PositionNameAlternate : position.Value.PositionName,
                    RequestedByUserName = requester.HasValue ? requester.Value.UserName : null,
                    RequestedOn = DateOnly.FromDateTime(appraisalRequest.Value.RequestedOn),
                    EmployeePhotoKey = employee.Value.PhotoKey,
                    VisibleActions = visibleActions,
                    CanAccept = canAccept,
                    CanViewOverallResults = appraisals.Any(a => a.StateId != AppraisalState.Assigned.StateId && a.StateId != AppraisalState.Canceled.StateId && a.StateId != AppraisalState.Discarded.StateId),
                    Appraisers = appraisals.Select(a =>
                    {
                        // FirstOrDefault leaves appraiser null when no employee matched. The null
                        // checks that follow turn that into a null number and name instead of
                        // throwing.
                        var appraiser = appraisers.FirstOrDefault(e => e.UserId == a.AppraiserUserId);
                        // The form's type id is cast through int into AppraisalTypes. The
                        // appraisers are then sorted by that enum's numeric value, so appraisals
                        // of the same type keep their loaded order.
                        return new AppraiserDTO
                        {
                            AppraisalId = (int)a.AppraisalId,
                            EmployeeNumber = appraiser?.EmployeeNumber,
                            EmployeeName = appraiser == null ? null
                                : displayAlternateNames && !string.IsNullOrWhiteSpace(appraiser.DisplayNameAlternate) ? appraiser.DisplayNameAlternate : appraiser.DisplayName,
                            AppraisalType = (AppraisalTypes)(int)forms.First(f => f.FormId == a.FormId).AppraisalTypeId
                        };
                    }).OrderBy(a => a.AppraisalType).ToList()
                };

                // The assembled Data is returned as a successful result inside an already
                // completed task.
                return Task.FromResult<Result<Data, Error>>(data);
            }
            #endregion
        }
        #endregion
    }
}
