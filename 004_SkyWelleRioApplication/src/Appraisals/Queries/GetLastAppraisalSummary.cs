using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Rules;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Rules;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Extension;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Security;
using Sky.NetCore.Security.Interface;
using Sky.NetCore.Web.HttpCalls;
using System.Net.Http.Headers;
using System.Text.Json;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetLastAppraisalSummary
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id EmployeeId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// A private constructor means instances are created only through Create.
        /// </summary>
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
    /// The identity fields default to null and the counts and scores default to zero until the
    /// handler sets them.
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
        public decimal AverageScore { get; set; }
        public decimal ImprovementOverLastAppraisal { get; set; }
        public decimal PercentilePosition { get; set; }
        #endregion

        /// <summary>
        /// PropertyId and EmployeeId are not copied into the DTO, so the DTO carries only the
        /// display fields and counts.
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
    /// Handles the query wrapped in a QueryEnvelope and returns a Result, not an exception, so
    /// callers must check IsFailure before reading Value.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(
            GetClusterPreferences getClusterPreferences)
        {
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Runs synchronously, so Task.FromResult wraps the result. The cancellation token is never
        /// observed.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failure reading the cluster preferences is passed straight back to the caller, so
            // no summary data is built unless the preferences load.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterPreferencesResult.Error));

            // Alternate names apply only when the caller asks for them and the cluster preferences
            // also allow them. Either flag being false gives the primary names.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Every field is filled with fixed sample values. The query's PropertyId and
            // EmployeeId do not change the result, so any two calls return the same summary.
            var data = new Data()
            {
                EmployeeImg = "https://s3-alpha-sig.figma.com/img/47d7/8b1e/5d63be7ec9c5536381871859a27e6635?Expires=1723420800&Key-Pair-Id=YOUR_KEY_PAIR_ID&Signature=YOUR_SIGNATURE",
                EmployeeName = "Sample Employee",
                AdminUnitName = "IT Department",
                PositionName = "Junior Accounting Officer",
                MyRequestsCount = 20,
                AppraisalsSubmittedCount = 10,
                AppraisalsReviewsCount = 5,
                AverageScore = (decimal)3.0,
                ImprovementOverLastAppraisal = (decimal)10.0,
                PercentilePosition = (decimal)10.0,
            };

            return Task.FromResult(Result.Success<Data, Error>(data));
        }
    }
}
