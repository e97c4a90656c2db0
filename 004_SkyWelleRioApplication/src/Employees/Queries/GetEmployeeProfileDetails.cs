using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.Roles;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Appraisal = Sky.WelleRio.Domain.Appraisals.Appraisal;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public class GetEmployeeProfileDetails
    {
        /// <summary>
        /// Reads one employee's profile for a site. The result carries main details plus a list of
        /// recent appraisals.
        /// </summary>
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            public Id PropertyId { get; private set; }
            public string EmployeeNumber { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            /// <summary>
            /// The token travels with the query and is stored unchanged by Create.
            /// </summary>
            public string AWSAccessToken { get; private set; }

            private Query(Id propertyId, string employeeNumber, bool displayAlternateNames, string aWSAccessToken)
            {
                PropertyId = propertyId;
                EmployeeNumber = employeeNumber;
                DisplayAlternateNames = displayAlternateNames;
                AWSAccessToken = aWSAccessToken;
            }

            /// <summary>
            /// Factory is the only way to build a Query because the constructor is private. Nothing
            /// is checked here, so an empty or null employee number reaches the handler as given.
            /// </summary>
            public static Query Create(Id propertyId, string employeeNumber, bool displayAlternateNames, string aWSAccessToken)
            {
                return new Query(propertyId, employeeNumber, displayAlternateNames, aWSAccessToken);
            }
        }

        /// <summary>
        /// Result shape: MainDetails may stay null, while LastAppraisals starts empty rather than
        /// null.
        /// </summary>
        public sealed class Data
        {
            /// <summary>
            /// Null means no main details were filled in. Callers of the DTO must allow for that.
            /// </summary>
            public EmployeeMainDetails? MainDetails { get; set; } = null;
            /// <summary>
            /// Starts as an empty list, so the DTO always gets a list, even when there are no
            /// appraisals.
            /// </summary>
            public List<LastAppraisals> LastAppraisals { get; set; } = new List<LastAppraisals>();

            /// <summary>
            /// Hands over the same MainDetails object and the same list instance rather than
            /// copies. Later changes to this Data are seen through the DTO.
            /// </summary>
            public EmployeeProfileDetailsDTO ToEmployeeProfileDetailsDTO()
            {
                return new EmployeeProfileDetailsDTO()
                {
                    MainDetails = MainDetails,
                    LastAppraisals = LastAppraisals
                };
            }
        }

        /// <summary>
        /// Answers a wrapped Query with either the profile Data or an Error.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<GetEmployeeProfileDetails.Query, Result<GetEmployeeProfileDetails.Data, Error>>, Result<GetEmployeeProfileDetails.Data, Error>>
        {
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<Position> _positionReadRepo;
            private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
            private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
            private readonly IReadOnlyRepository<Gender> _genderReadRepo;
            private readonly IReadOnlyRepository<EmployeeType> _employeeTypeReadRepo;
            private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
            private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
            private readonly IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
            private readonly IReadOnlyRepository<EmployeeCollectionItem> _employeeCollectionItemReadRepo;
            private readonly IReadOnlyRepository<Form> _formReadRepo;
            private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
            private readonly IReadOnlyRepository<Country> _countryReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly IReadOnlyRepository<OverallRating> _overallRatingReadRepo;
            private readonly IReadOnlyRepository<PropertyPreferences> _propertyPreferencesReadRepo;
            private readonly IReadOnlyRepository<RatingScaleScore> _ratingScaleScoresReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            /// <summary>
            /// Computes overall appraisal scores. It sits beside the rating-scale and
            /// overall-rating repositories used for appraisal results.
            /// </summary>
            private readonly GetOverallScore _getOverallScore;


            /// <summary>
            /// Parameter order here differs from the field order. Dependency injection matches by
            /// type, so only the types matter.
            /// </summary>
            public Handler(
                IReadOnlyRepository<Employee> employeeReadRepo,
                IReadOnlyRepository<Position> positionReadRepo,
                IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
                IReadOnlyRepository<Grade> gradeReadRepo,
                GetClusterPreferences getClusterPreferences,
                IReadOnlyRepository<Property> propertyReadRepo,
                IReadOnlyRepository<Appraisal> appraisalReadRepo,
                IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
                IReadOnlyRepository<Form> formReadRepo,
                IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo,
                IReadOnlyRepository<Country> countryReadRepo,
                IReadOnlyRepository<PropertyPreferences> propertyPreferencesReadRepo,
                IReadOnlyRepository<RatingScaleScore> ratingScaleScoresReadRepo,
                IReadOnlyRepository<OverallRating> overallRatingReadRepo,
                IReadOnlyRepository<Gender> genderReadRepo,
                IReadOnlyRepository<EmployeeType> employeeTypeReadRepo,
                IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo,
                IReadOnlyRepository<EmployeeCollectionItem> employeeCollectionItemReadRepo,
                GetOverallScore getOverallScore)
            {
                _employeeReadRepo = employeeReadRepo;
                _positionReadRepo = positionReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _propertyReadRepo = propertyReadRepo;
                _appraisalReadRepo = appraisalReadRepo;
                _appraisalRequestReadRepo = appraisalRequestReadRepo;
                _formReadRepo = formReadRepo;
                _appraisalTypeReadRepo = appraisalTypeReadRepo;
                _countryReadRepo = countryReadRepo;
                _propertyPreferencesReadRepo = propertyPreferencesReadRepo;
                _ratingScaleScoresReadRepo = ratingScaleScoresReadRepo;
                _overallRatingReadRepo = overallRatingReadRepo;
                _genderReadRepo = genderReadRepo;
                _employeeTypeReadRepo = employeeTypeReadRepo;
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
                _employeeCollectionItemReadRepo = employeeCollectionItemReadRepo;
                _getOverallScore = getOverallScore;
            }

        }
    }
}
