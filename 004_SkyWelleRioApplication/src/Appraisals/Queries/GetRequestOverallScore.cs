/*
 * Answers a MediatR query for one employee's overall score within an appraisal request at a
 * property. The handler loads the cluster preferences, then the request with its appraisals, the
 * property with its preferences and the employee, and returns an error at the first one missing.
 * It then reads the top score of the property's competency rating scale and picks the employee's
 * appraisals that are past the Assigned state. The request computes a score from those appraisals,
 * and GetOverallScore turns that score into rating values using the property's overall ratings.
 * Those values are copied into Data, which ToOverallScoreDTO maps to the contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.RatingScales.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetRequestOverallScore
{

    /// <summary>
    /// Instances come only from Create, because the constructor is private. AppraisalId may be
    /// null, which makes the filter in Handle accept every matching appraisal of the request.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id propertyId, Id requestId, Id appraisalId, string employeeNumber,bool displayAlternateNames)
        {
            PropertyId = propertyId;
            RequestId = requestId;
            AppraisalId = appraisalId;
            EmployeeNumber = employeeNumber;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; set; }
        public Id RequestId { get; set; }
        public Id AppraisalId { get; set; }
        public string EmployeeNumber { get; set; }
        public bool DisplayAlternateNames { get; set; }
        public static Query Create(Id propertyId, Id requestId, Id appraisalId, string employeeNumber,bool displayAlternateNames)
        {
            return new(propertyId, requestId, appraisalId, employeeNumber, displayAlternateNames);
        }
    }


    public sealed class Data
    {
        public string OverallScoreValue { get; set; }
        public String OverallRatingName { get; set; }
        public string OverallRatingColor { get; set; }
        public decimal? OverallRatingPercentage { get; set; }

        /// <summary>
        /// Copies the four values one to one into the contract object, with no conversion.
        /// </summary>
        public Contracts.OverallScore ToOverallScoreDTO()
        {
            return new Contracts.OverallScore()
            {
                OverallRatingPercentage = OverallRatingPercentage,
                OverallRatingColor = OverallRatingColor,
                OverallRatingName = OverallRatingName,
                OverallScoreValue = OverallScoreValue
            };
        }
    }


    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<RatingScaleScore> _ratingScaleScoreReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<OverallRating> _overallRatingReadRepo;
        private readonly Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;
        private readonly GetOverallScore _getOverallScore;
        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo, IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo, IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo, IReadOnlyRepository<OverallRating> overallRatingReadRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, Clusters.Queries.Common.GetClusterPreferences getClusterPreferences, GetOverallScore getOverallScore)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _getOverallScore = getOverallScore;
        }

        /// <summary>
        /// Runs synchronously and wraps each outcome in an already completed Task. The checks run
        /// in a fixed order, so a missing request is reported before a missing property or
        /// employee.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // The cluster preferences are read first because their UseAlternateNames flag gates
            // the display choice below. A failure here is returned unchanged.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferencesResult.Error);

            var appraisalRequestMaybe =
                _appraisalRequestReadRepo
                    .Find(new AppraisalRequestPKSpecificationWithAppraisal(query.PropertyId, query.RequestId))
                    .TryFirst();
            if (appraisalRequestMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", $"{query.PropertyId}-{query.RequestId}"));

            var propertyMaybe = _propertyReadRepo
            .Find(new PropertyPkWithPreferencesSpecification(query.PropertyId))
            .TryFirst();
            if (propertyMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Property", "Property", query.PropertyId));

            // The employee is matched by property and employee number, not by id. The lookup only
            // checks that the employee exists; the found value is not used later.
            var employeeMaybe = _employeeReadRepo
            .GetAll().Where(e => e.PropertyId == query.PropertyId && e.EmployeeNumber == query.EmployeeNumber)
            .TryFirst();
            if (employeeMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Employee", "Employee", query.EmployeeNumber));
            // Alternate names are used only when the caller asks for them and the cluster allows
            // them. For example, a request of true with a cluster setting of false gives false.
            var displayAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Takes the highest Score on the rating scale named by the property's
            // CompetencyRatingScaleId. GetOverallScore receives this value as the top of the
            // scale.
            var maxScore = _ratingScaleScoreReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId && x.RatingScaleId == propertyMaybe.Value.PropertyPreferences.CompetencyRatingScaleId).Max(x=>x.Score);


            // Keeps the appraisals loaded with the request that match the property, request and
            // employee, match AppraisalId when one is given, and are not in the Assigned state.
            // For example, three appraisals for the employee, one still Assigned, with no
            // AppraisalId, give two ids.
            var appraisalIds = appraisalRequestMaybe.Value.Appraisals
                .Where(appraisal=> appraisal.PropertyId == query.PropertyId 
                && appraisal.RequestId== query.RequestId
                && appraisal.EmployeeNumber== query.EmployeeNumber
                && (query.AppraisalId == null || appraisal.AppraisalId== query.AppraisalId)
                && appraisal.StateId != AppraisalState.Assigned.StateId)
                .Select(appraisal => appraisal.AppraisalId).ToList();
            decimal? score = null;
            // When no appraisal qualifies, this returns the same NotFound error as a missing
            // request. A caller therefore cannot tell the two cases apart by the error alone.
            if (appraisalIds.Count > 0)
                score = appraisalRequestMaybe.Value.CalculateRequestOverallScore(query.EmployeeNumber, appraisalIds);
            else
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", $"{query.PropertyId}-{query.RequestId}"));
        
            // Loads all overall ratings of the property into a list before passing them on.
            var overallRatings = _overallRatingReadRepo.GetAll().Where(x=> x.PropertyId== query.PropertyId).ToList();

            var overallScoreResult = 
                _getOverallScore.GetData(propertyMaybe.Value,overallRatings, maxScore, score, displayAlternateNames);
            Data? overallScoreData = null;
            // A failure from GetOverallScore is passed on unchanged. On success, its four values
            // are copied into Data, which is returned through the implicit conversion to Result.
            if (overallScoreResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(overallScoreResult.Error);
            else
            {
                overallScoreData = new Data()
                {
                    OverallRatingColor = overallScoreResult.Value.OverallRatingColor,
                    OverallRatingName=overallScoreResult.Value.OverallRatingName,
                    OverallRatingPercentage=overallScoreResult.Value.OverallRatingPercentage,
                    OverallScoreValue=overallScoreResult.Value.OverallScoreValue
                };
                return Task.FromResult<Result<Data, Error>>(overallScoreData);
            }
        }
    }
}
