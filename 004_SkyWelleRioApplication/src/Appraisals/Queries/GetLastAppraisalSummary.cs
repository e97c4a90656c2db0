/*
 * Builds a dashboard summary for one employee of a property: name, admin unit and position
 * (optionally in alternate names), counts of requests, submitted appraisals and reviews, and score
 * figures drawn from the property's appraisal requests. Handler reads cluster preferences first,
 * then finds the employee by property and employee number, looks up admin unit and position, runs
 * the counts, and computes every employee's overall score per request in memory. From those scores
 * it derives the latest score, the improvement and the percentile. Query is built only through
 * Create, and Data holds the result and maps it to the DTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Net.Http.Headers;
using System.Text.Json;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Positions;
using Microsoft.EntityFrameworkCore;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetLastAppraisalSummary
{
    /// <summary>
    /// Immutable request: the constructor is private and setters are private, so instances come
    /// only from Create.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id EmployeeId { get; private set; }
        /// <summary>
        /// Alternate names are used only when this is true and the cluster preference
        /// UseAlternateNames is also on.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }

        private Query(Id propertyId, Id employeeId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            EmployeeId = employeeId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public static Query Create(Id propertyId, Id employeeId, bool displayAlternateNames)
        {
            return new Query(propertyId, employeeId, displayAlternateNames);
        }
    }

    /// <summary>
    /// Mutable result filled by Handler; AdminUnitName and PositionName stay null when their lookup
    /// finds nothing.
    /// </summary>
    public sealed class Data
    {
        #region Employee Info Details
        public Id? PropertyId { get; set; } = null;
        public Id? EmployeeId { get; set; } = null;
        public string? EmployeeImg { get; set; } = null;
        public string? EmployeeName { get; set; } = null;
        public string? AdminUnitName { get; set; } = null;
        public string? PositionName { get; set; } = null;
        #endregion

        #region Appraisal Summary
        public int MyRequestsCount { get; set; }
        public int AppraisalsSubmittedCount { get; set; }
        public int AppraisalsReviewsCount { get; set; }
        #endregion

        #region Employee Appraisal Summary
        /// <summary>
        /// Holds the employee's latest overall score rounded to one decimal, not a mean over
        /// scores; it is 0 when the employee has no score.
        /// </summary>
        public decimal AverageScore { get; set; }
        public decimal ImprovementOverLastAppraisal { get; set; }
        public decimal PercentilePosition { get; set; }
        #endregion

        /// <summary>
        /// Copies every field except PropertyId and EmployeeId.
        /// </summary>
        public EmployeeLastAppraisalSummeryDTO ToEmployeeLastAppraisalSummeryDTO()
        {
            return new EmployeeLastAppraisalSummeryDTO()
            {
                EmployeeImg = EmployeeImg,
                EmployeeName = EmployeeName,
                AdminUnitName = AdminUnitName,
                PositionName = PositionName,
                MyRequestsCount = MyRequestsCount,
                AppraisalsSubmittedCount = AppraisalsSubmittedCount,
                AppraisalsReviewsCount = AppraisalsReviewsCount,
                AverageScore = AverageScore,
                ImprovementOverLastAppraisal = ImprovementOverLastAppraisal,
                PercentilePosition = PercentilePosition,
            };
        }
    }

    /// <summary>
    /// Handles the Query wrapped in a QueryEnvelope; all work runs synchronously and the result is
    /// handed back as a completed task.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _employeeReadRepo = employeeReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failed preference lookup is returned as it is, before any repository is queried.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterPreferencesResult.Error));

            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Employees are keyed by their number within the property; the query's EmployeeId
            // is that number.
            var employeeNumber = ((int)query.EmployeeId).ToString();
            var employeeMaybe = _employeeReadRepo.GetAll()
                .Where(e => e.PropertyId == query.PropertyId && e.EmployeeNumber == employeeNumber)
                .TryFirst();
            // The NotFound error carries the employee number string built above, not the Id.
            if (employeeMaybe.HasNoValue)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("Employee", "Employee", employeeNumber)));
            var employee = employeeMaybe.Value;
            // Admin unit and position are matched within the employee's property and may be
            // absent; they stay Maybe so the names below fall back to null.
            var adminUnit = _adminUnitReadRepo.GetAll().Where(u => u.PropertyId == employee.PropertyId && u.AdminUnitId == employee.AdminUnitId).TryFirst();
            var position = _positionReadRepo.GetAll().Where(p => p.PropertyId == employee.PropertyId && p.PositionId == employee.PositionId).TryFirst();

            // Requests the employee raised and appraisals they submitted as appraiser go by their
            // user; reviews are the employee's own appraisals that reached Reviewed or later.
            var myRequestsCount = employee.UserId == null ? 0 : _appraisalRequestReadRepo.GetAll().Count(r => r.RequestedByUserId == employee.UserId);
            // Submitted means the appraisal reached Assessed or a later state in this list. An
            // employee without a UserId gets 0 for both user-based counts, and the request count
            // matches on the requesting user alone.
            var submittedStateIds = new List<Id> { AppraisalState.Assessed.StateId, AppraisalState.Reviewed.StateId, AppraisalState.Accepted.StateId, AppraisalState.Posted.StateId };
            var appraisalsSubmittedCount = employee.UserId == null ? 0 : _appraisalReadRepo.GetAll()
                .Count(a => a.AppraiserUserId == employee.UserId && submittedStateIds.Contains(a.StateId));
            var reviewedStateIds = new List<Id> { AppraisalState.Reviewed.StateId, AppraisalState.Accepted.StateId, AppraisalState.Posted.StateId };
            // Matched by property and employee number, so this count works without a UserId;
            // Assessed is left out here, unlike the submitted list.
            var appraisalsReviewsCount = _appraisalReadRepo.GetAll()
                .Count(a => a.PropertyId == query.PropertyId && a.EmployeeNumber == employee.EmployeeNumber && reviewedStateIds.Contains(a.StateId));

            // Every employee's overall score per request of the property, latest request first,
            // as GetRequestOverallScore computes it (appraisals past Assigned only).
            var scores = _appraisalRequestReadRepo.GetAll()
                .Include("Appraisals")
                .Where(r => r.PropertyId == query.PropertyId)
                .ToList()
                .SelectMany(r => r.Appraisals.GroupBy(a => a.EmployeeNumber).Select(g => new
                {
                    EmployeeNumber = g.Key,
                    r.RequestedOn,
                    Score = r.CalculateRequestOverallScore(g.Key, g.Where(a => a.StateId != AppraisalState.Assigned.StateId).Select(a => a.AppraisalId).ToList())
                }))
                .Where(s => s.Score.HasValue)
                .OrderByDescending(s => s.RequestedOn)
                .ToList();
            // This employee's scores, newest first: Where keeps the descending RequestedOn order,
            // and ties on RequestedOn keep source order because LINQ ordering is stable.
            var employeeScores = scores.Where(s => s.EmployeeNumber == employee.EmployeeNumber).Select(s => s.Score!.Value).ToList();
            // One latest score per employee, this employee included. g.First() is the newest
            // because GroupBy keeps element order inside each group; for example, four employees
            // whose latest scores are 70, 80, 60 and 90 give [70, 80, 60, 90].
            var lastScores = scores.GroupBy(s => s.EmployeeNumber).Select(g => g.First().Score!.Value).ToList();
            // With no scored request, lastScore is 0, and the improvement and percentile below
            // also fall back to 0.
            var lastScore = employeeScores.Count > 0 ? employeeScores[0] : 0;

            // Worked figures: scores 80 (newest) and 64 give an improvement of (80-64)*100/64 =
            // 25.0. With lastScores [70, 80, 60, 90] and lastScore 80, two are strictly lower, so
            // the percentile is 2*100/4 = 50.0; equal scores do not count as lower. The decimal
            // cast keeps fractions, so 1 of 3 gives 33.3. A previous score of 0 yields 0 rather
            // than a division.
            var data = new Data()
            {
                PropertyId = employee.PropertyId,
                EmployeeId = query.EmployeeId,
                EmployeeImg = employee.PhotoKey,
                EmployeeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName,
                AdminUnitName = adminUnit.HasNoValue ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(adminUnit.Value.AdminUnitNameAlternate) ? adminUnit.Value.AdminUnitNameAlternate : adminUnit.Value.AdminUnitName,
                PositionName = position.HasNoValue ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(position.Value.PositionNameAlternate) ? position.Value.PositionNameAlternate : position.Value.PositionName,
                MyRequestsCount = myRequestsCount,
                AppraisalsSubmittedCount = appraisalsSubmittedCount,
                AppraisalsReviewsCount = appraisalsReviewsCount,
                // The last score, its change from the one before (in percent of that one) and
                // the share of the property's employees whose last score is lower.
                AverageScore = Math.Round(lastScore, 1, MidpointRounding.AwayFromZero),
                ImprovementOverLastAppraisal = employeeScores.Count > 1 && employeeScores[1] != 0
                    ? Math.Round((employeeScores[0] - employeeScores[1]) * 100 / employeeScores[1], 1, MidpointRounding.AwayFromZero) : 0,
                PercentilePosition = employeeScores.Count > 0 && lastScores.Count > 0
                    ? Math.Round((decimal)lastScores.Count(s => s < lastScore) * 100 / lastScores.Count, 1, MidpointRounding.AwayFromZero) : 0,
            };

            // Success is returned even when admin unit, position or scores are missing.
            return Task.FromResult(Result.Success<Data, Error>(data));
        }
    }
}
