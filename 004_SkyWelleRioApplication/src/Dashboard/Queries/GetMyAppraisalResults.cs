/*
 * Builds the results view of the calling user's most recent appraisal request. The handler first
 * reads the cluster preferences, then finds the user's employee records and joins their appraisals
 * to requests to pick the request with the latest RequestedOn. It reloads that request with its
 * appraisals, keeps only the caller's appraisals, computes the overall score against the
 * property's competency rating scale, and maps each appraisal to its form's type. Each failure
 * returns an Error in an already completed task, and the lookup stops at the first one.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Dashboard.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using AppraisalInfo = Sky.WelleRio.Application.Dashboard.Contracts.AppraisalInfo;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;
using Form = Sky.WelleRio.Domain.Forms.Form;

namespace Sky.WelleRio.Application.Dashboard.Queries;

/// <summary>
/// Groups the query, its result shape and its handler; the mediator routes a QueryEnvelope of Query
/// to Handler.
/// </summary>
public class GetMyAppraisalResults
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        /// <summary>
        /// The constructor is private, so Create is the only way to build a query.
        /// </summary>
        private Query(Id userId, bool displayAlternateNames)
        {
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id UserId { get; private set; }
        /// <summary>
        /// This is only a request from the caller: the handler honours it only when the cluster
        /// preferences also enable alternate names.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }

        public static Query Create(Id userId, bool displayAlternateNames)
        {
            return new Query(userId, displayAlternateNames);
        }
    }

    /// <summary>
    /// Data is the handler's output; ToMyAppraisalResultsDTO turns it into the dashboard contract.
    /// </summary>
    public sealed class Data
    {
        public int PropertyId { get; set; }
        public string? EmployeeNumber { get; set; } = null!;
        public int RequestId { get; set; }
        public string? RequestReason { get; set; } = null!;
        public decimal? AppraisalOverallScore { get; set; }
        public OverallScore? OverallScore { get; set; } = null!;
        public bool CanAccept { get; set; }
        public DateOnly DueDate { get; set; }
        public List<AppraisalInfo>? Appraisals { get; set; } = null!;

        /// <summary>
        /// AppraisalOverallScore is not copied, so the DTO carries the score only through
        /// OverallScore.
        /// </summary>
        public MyAppraisalResultsDTO ToMyAppraisalResultsDTO()
        {
            return new MyAppraisalResultsDTO
            {
                PropertyId = PropertyId,
                RequestId = RequestId,
                RequestReason = RequestReason,
                OverallScore = OverallScore,
                CanAccept = CanAccept,
                Appraisals = Appraisals,
                EmployeeNumber = EmployeeNumber,
                DueDate = DueDate,
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<OverallRating> _overallRatingReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<RatingScaleScore> _ratingScaleScoresReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly GetOverallScore _getOverallScore;

        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo,
                       IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
                       IReadOnlyRepository<OverallRating> overallRatingReadRepo,
                       IReadOnlyRepository<Form> formReadRepo,
                       IReadOnlyRepository<Employee> employeeReadRepo,
                       IReadOnlyRepository<Property> propertyReadRepo,
                       IReadOnlyRepository<RatingScaleScore> ratingScaleScoresReadRepo,
                       GetOverallScore getOverallScore,
                       GetClusterPreferences getClusterPreferences)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _formReadRepo = formReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _ratingScaleScoresReadRepo = ratingScaleScoresReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _getOverallScore = getOverallScore;
        }

        /// <summary>
        /// All work runs synchronously and the result is wrapped with Task.FromResult.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failed preference lookup stops the query before any repository is read.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferencesResult.Error);

            // Both flags must be true: a query asking for alternate names in a cluster with
            // UseAlternateNames false gets false.
            var displayAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // The caller's employee records (one per property at most) give the employee numbers
            // the appraisals are filed under.
            var employees = _employeeReadRepo.GetAll()
                .Where(e => e.UserId == query.UserId)
                .Select(e => new { e.PropertyId, e.EmployeeNumber })
                .ToList();

            // The latest request raised for the caller as appraisee, whatever its state.
            var latest = employees
                .SelectMany(e => _appraisalReadRepo.GetAll()
                    .Where(a => a.PropertyId == e.PropertyId && a.EmployeeNumber == e.EmployeeNumber)
                    .Join(_appraisalRequestReadRepo.GetAll(),
                        appraisal => new { appraisal.PropertyId, appraisal.RequestId },
                        appraisalRequest => new { appraisalRequest.PropertyId, appraisalRequest.RequestId },
                        (appraisal, appraisalRequest) => new { e.EmployeeNumber, appraisalRequest.PropertyId, appraisalRequest.RequestId, appraisalRequest.RequestedOn })
                    .ToList())
                .OrderByDescending(x => x.RequestedOn)
                .TryFirst();
            // This covers both a user with no employee records and employees with no appraisals
            // joined to a request; the error is keyed by the user id.
            if (latest.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", query.UserId));

            // The request is reloaded through a specification that includes its appraisals. First
            // is used because the request was already matched by the join above.
            var appraisalRequest = _appraisalRequestReadRepo
                .Find(new AppraisalRequestPKSpecificationWithAppraisal(latest.Value.PropertyId, latest.Value.RequestId))
                .First();
            var employeeNumber = latest.Value.EmployeeNumber;
            // A request can hold appraisals for several employees, so only those under the
            // caller's employee number from the chosen match are kept.
            var appraisals = appraisalRequest.Appraisals.Where(a => a.EmployeeNumber == employeeNumber).ToList();

            // The property is loaded with its preferences because the competency rating scale id
            // comes from them.
            var propertyMaybe = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(appraisalRequest.PropertyId)).TryFirst();
            if (propertyMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Property", "Property", appraisalRequest.PropertyId));

            // The overall score is computed as in GetRequestOverallScore: appraisals past Assigned,
            // scaled against the top score of the property's competency rating scale.
            var assessedAppraisalIds = appraisals.Where(a => a.StateId != AppraisalState.Assigned.StateId).Select(a => a.AppraisalId).ToList();
            // The score stays null when every appraisal is still Assigned, and only the assessed
            // ids are passed to the calculation. For example, appraisals 1 (Assessed) and 2
            // (Assigned) give a score from appraisal 1 alone.
            decimal? score = assessedAppraisalIds.Count > 0 ? appraisalRequest.CalculateRequestOverallScore(employeeNumber, assessedAppraisalIds) : null;
            // The top score is taken in memory after ToList, over all scores of the property's
            // competency rating scale.
            var maxScore = _ratingScaleScoresReadRepo.GetAll()
                .Where(x => x.PropertyId == appraisalRequest.PropertyId && x.RatingScaleId == propertyMaybe.Value.PropertyPreferences.CompetencyRatingScaleId)
                .Select(x => x.Score).ToList().Max();
            // All overall ratings of the property are handed to GetOverallScore together with the
            // raw and maximum scores.
            var overallRatings = _overallRatingReadRepo.GetAll().Where(x => x.PropertyId == appraisalRequest.PropertyId).ToList();

            // A failure here stops the query even though the raw score is already known.
            var overallScoreResult = _getOverallScore.GetData(propertyMaybe.Value, overallRatings, maxScore, score, displayAlternateNames);
            if (overallScoreResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(overallScoreResult.Error);

            // Forms are fetched once for the distinct form ids and then looked up in memory for
            // each appraisal.
            var formIds = appraisals.Select(a => a.FormId).Distinct().ToList();
            var forms = _formReadRepo.GetAll()
                .Where(f => f.PropertyId == appraisalRequest.PropertyId && formIds.Contains(f.FormId))
                .Select(f => new { f.FormId, f.AppraisalTypeId })
                .ToList();

            // The ids are cast to int for the contract. CanAccept needs at least one appraisal and
            // all of them Assessed or Reviewed: Assessed plus Reviewed gives true, one Assigned
            // gives false, and no appraisals gives false. DueDate is the latest due date among the
            // caller's appraisals. Each AppraisalInfo takes its type from its form's
            // AppraisalTypeId, cast through int to AppraisalTypes, and counts as completed once
            // its state is past Assigned.
            var data = new Data
            {
                PropertyId = (int)appraisalRequest.PropertyId,
                EmployeeNumber = employeeNumber,
                RequestId = (int)appraisalRequest.RequestId,
                RequestReason = appraisalRequest.RequestReason,
                AppraisalOverallScore = score,
                OverallScore = overallScoreResult.Value,
                // The request can be accepted once every one of its appraisals is assessed or
                // reviewed, as in GetResultMainDetails; AcceptAppraisalRequest reviews and accepts.
                CanAccept = appraisals.Count > 0 && appraisals.All(a => a.StateId == AppraisalState.Assessed.StateId || a.StateId == AppraisalState.Reviewed.StateId),
                DueDate = appraisals.Max(a => a.DueDate),
                Appraisals = appraisals.Select(a => new AppraisalInfo
                {
                    AppraisalType = (AppraisalTypes)(int)forms.First(f => f.FormId == a.FormId).AppraisalTypeId,
                    IsCompleted = a.StateId != AppraisalState.Assigned.StateId
                }).ToList()
            };

            // The implicit conversion wraps data as a successful result.
            return Task.FromResult<Result<Data, Error>>(data);
        }
    }
}
