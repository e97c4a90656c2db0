/*
 * Builds the header details of one appraisal in a property. The handler loads the appraisal, then
 * its request, the property, and the employee. It then optionally loads the employee's position
 * and the requesting user, and combines everything into one Data object. Each required lookup that
 * finds nothing ends the query with a not-found Error, while a missing position or user only
 * leaves that name null. The overall score is banded by GetOverallScore from the top score of the
 * property's competency rating scale and its overall ratings. Callers turn the result into
 * AppraisalMainDetailsDTO through Data.ToApprisalMainDetailsDTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetApprisalMainDetails
{
    public sealed class Query
        : IQuery<Result<Data, Error>>
    {
        private Query(Id propertyId, Id appraisalId, bool displayAlternateNames, string awsAccessToken)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            DisplayAlternateNames = displayAlternateNames;
            AWSAccessToken = awsAccessToken;
        }

        public Id PropertyId { get; set; }

        public Id AppraisalId { get; set; }

        /// <summary>
        /// Only a request: Handle uses alternate names when this is true and the cluster
        /// preferences also allow them.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }

        public string AWSAccessToken { get; private set; }

        /// <summary>
        /// The only way to build a Query, since the constructor is private; the arguments are
        /// stored unchanged, with no checks on the ids or the token.
        /// </summary>
        public static Query Create(Id propertyId, Id appraisalId, bool displayAlternateNames, string aWSAccessToken)
        {
            return new Query(propertyId, appraisalId, displayAlternateNames, aWSAccessToken);
        }
    }

    /// <summary>
    /// Flat result of Handle; EmployeePositionName and RequestedByUserName are null when the
    /// position or the requesting user is not found.
    /// </summary>
    public sealed class Data
    {
        public string? RequestReason { get; set; } = default!;

        public string? EmployeeNumber { get; set; } = default!;

        public string? EmployeeName { get; set; } = default!;

        public string? EmployeePositionName { get; set; } = default!;

        public string? RequestedByUserName { get; set; }

        public DateTime RequestedOn { get; set; }

        public string? PropertyName { get; set; } = default!;

        public string? PropertySymbol { get; set; } = default!;

        public string? EmployeePhotoKey { get; set; }

        /// <summary>
        /// AppraisalOverallScore holds the appraisal's raw score, while OverallScore holds what
        /// GetOverallScore made of that score.
        /// </summary>
        public decimal? AppraisalOverallScore { get; set; }

        public OverallScore? OverallScore { get; set; }

        public Id StateId { get; set; }

        /// <summary>
        /// Copies the display fields into the DTO and turns RequestedOn into a DateOnly, so a
        /// request made at 14:30 keeps only its calendar day; AppraisalOverallScore and StateId are
        /// not part of the DTO.
        /// </summary>
        public AppraisalMainDetailsDTO ToApprisalMainDetailsDTO()
        {
            return new AppraisalMainDetailsDTO
            {
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                EmployeePhotoKey = EmployeePhotoKey,
                EmployeePositionName = EmployeePositionName,
                RequestedByUserName = RequestedByUserName,
                RequestedOn = DateOnly.FromDateTime(RequestedOn),
                RequestReason = RequestReason,
                PropertyName = PropertyName,
                PropertySymbol = PropertySymbol,
                OverallScore = OverallScore
            };
        }
    }

    /// <summary>
    /// Every lookup goes through a read-only repository; cluster preferences and score banding come
    /// from the two helper services.
    /// </summary>
    public sealed class Handler
            : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<RatingScaleScore> _ratingScaleScoreReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<OverallRating> _overallRatingReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly GetOverallScore _getOverallScore;

        public Handler(
            IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<User> userReadRepo,
            IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo,
            IReadOnlyRepository<OverallRating> overallRatingReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            GetOverallScore getOverallScore,
            GetClusterPreferences getClusterPreferences)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _positionReadRepo = positionReadRepo;
            _userReadRepo = userReadRepo;
            _ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _getOverallScore = getOverallScore;
        }

        /// <summary>
        /// Runs every lookup synchronously and wraps the outcome with Task.FromResult; Data and
        /// Error convert implicitly to Result&lt;Data, Error&gt;. The steps follow their
        /// dependencies: the appraisal supplies RequestId and EmployeeNumber, and the property
        /// supplies the competency rating scale id, so moving a lookup earlier would use values not
        /// yet loaded. The first failure met is the one returned.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Cluster preferences come first, so their failure stops the query before any
            // repository is read.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferencesResult.Error);
            // Alternate names need both switches: a query asking for them under a cluster whose
            // UseAlternateNames is false still gets primary names.
            var displayAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Matched on both property and appraisal id, so an appraisal id from another property
            // is not found; the not-found key reads PropertyId-AppraisalId.
            var appraisalMaybe = _appraisalReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.AppraisalId == query.AppraisalId)
                .TryFirst();
            if (appraisalMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Appraisal", "Appraisal", $"{query.PropertyId}-{query.AppraisalId}"));
            var appraisal = appraisalMaybe.Value;

            // The request is found in the same property through the appraisal's RequestId; its
            // RequestReason, RequestedOn and RequestedByUserId feed Data and the user lookup.
            var appraisalRequestMaybe = _appraisalRequestReadRepo.GetAll()
                .Where(r => r.PropertyId == query.PropertyId && r.RequestId == appraisal.RequestId)
                .TryFirst();
            if (appraisalRequestMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("AppraisalRequest", "AppraisalRequest", $"{query.PropertyId}-{appraisal.RequestId}"));

            // PropertyPreferences is read below for CompetencyRatingScaleId, so the property is
            // fetched through this specification rather than by a plain key.
            var propertyMaybe = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();
            if (propertyMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Property", "Property", query.PropertyId));
            var property = propertyMaybe.Value;

            // Keyed by property and the appraisal's EmployeeNumber; the not-found error carries
            // only the employee number.
            var employeeMaybe = _employeeReadRepo.GetAll()
                .Where(e => e.PropertyId == query.PropertyId && e.EmployeeNumber == appraisal.EmployeeNumber)
                .TryFirst();
            if (employeeMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Employee", "Employee", appraisal.EmployeeNumber));
            var employee = employeeMaybe.Value;

            // Position and requesting user are optional: no error is returned when they are
            // missing, and Data gets null for that name.
            var position = _positionReadRepo.GetAll()
                .Where(p => p.PropertyId == employee.PropertyId && p.PositionId == employee.PositionId)
                .TryFirst();
            // The user is matched on UserId alone, with no property filter.
            var requestedByUser = _userReadRepo.GetAll()
                .Where(u => u.UserId == appraisalRequestMaybe.Value.RequestedByUserId)
                .TryFirst();

            // The appraisal's own score is mapped against the top score of the property's
            // competency rating scale and its overall rating bands.
            var maxScore = _ratingScaleScoreReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.RatingScaleId == property.PropertyPreferences.CompetencyRatingScaleId)
                .Select(x => x.Score).ToList().Max();
            // All overall rating rows of the property are passed to GetOverallScore together with
            // the scale maximum, the appraisal's score and the name choice; a failure from it is
            // returned unchanged.
            var overallRatings = _overallRatingReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
            var overallScoreResult = _getOverallScore.GetData(property, overallRatings, maxScore, appraisal.OverallScore, displayAlternateNames);
            if (overallScoreResult.IsFailure)
                return Task.FromResult<Result<Data, Error>>(overallScoreResult.Error);

            // Each display name takes the alternate only when displayAlternateNames is true and
            // the alternate is not blank. For example, with alternates on and a whitespace-only
            // DisplayNameAlternate, DisplayName is used.
            var data = new Data
            {
                RequestReason = appraisalRequestMaybe.Value.RequestReason,
                EmployeeNumber = employee.EmployeeNumber,
                EmployeeName = displayAlternateNames && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName,
                EmployeePositionName = position.HasNoValue ? null
                    : displayAlternateNames && !string.IsNullOrWhiteSpace(position.Value.PositionNameAlternate) ? position.Value.PositionNameAlternate : position.Value.PositionName,
                RequestedByUserName = requestedByUser.HasValue ? requestedByUser.Value.UserName : null,
                RequestedOn = appraisalRequestMaybe.Value.RequestedOn,
                PropertyName = displayAlternateNames && !string.IsNullOrWhiteSpace(property.PropertyNameAlternate) ? property.PropertyNameAlternate : property.PropertyName,
                PropertySymbol = property.PropertySymbol,
                EmployeePhotoKey = employee.PhotoKey,
                AppraisalOverallScore = appraisal.OverallScore,
                OverallScore = overallScoreResult.Value,
                StateId = appraisal.StateId
            };

            return Task.FromResult<Result<Data, Error>>(data);
        }
    }
}
