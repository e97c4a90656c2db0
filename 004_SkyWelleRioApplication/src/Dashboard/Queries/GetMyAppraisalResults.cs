using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Dashboard.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Dashboard.Queries;

/// <summary>
/// Groups the query, its result shape and its handler for one request; callers build the query with
/// Query.Create and get back either Data or an Error.
/// </summary>
public class GetMyAppraisalResults
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        /// <summary>
        /// The constructor is private so every instance goes through Create, which applies no
        /// checks; a default or unknown user id is passed through unchanged.
        /// </summary>
        private Query(Id userId, bool displayAlternateNames)
        {
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id UserId { get; private set; }
        /// <summary>
        /// Unlike UserId, this flag keeps a public setter and can be changed after creation.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }

        public static Query Create(Id userId, bool displayAlternateNames)
        {
            return new Query(userId, displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public int PropertyId { get; set; }
        /// <summary>
        /// The null! initialisers have no effect at run time: these properties are nullable, so
        /// they start as null either way.
        /// </summary>
        public string? EmployeeNumber { get; set; } = null!;
        public int RequestId { get; set; }
        public string? RequestReason { get; set; } = null!;
        public decimal? AppraisalOverallScore { get; set; }
        public OverallScore? OverallScore { get; set; } = null!;
        public bool CanAccept { get; set; }
        public DateOnly DueDate { get; set; }
        public List<AppraisalInfo>? Appraisals { get; set; } = null!;

        /// <summary>
        /// AppraisalOverallScore is not copied into the DTO; only the OverallScore object is
        /// carried over.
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

    /// <summary>
    /// Handles the query wrapped in QueryEnvelope, with MediatR routing by that envelope type
    /// rather than by Query itself.
    /// </summary>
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

        /// <summary>
        /// The parameter order differs from the field order, so arguments should be matched by type
        /// and name, not by position.
        /// </summary>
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
    }
}
