/*
 * Builds one employee's profile within a property: main details, with each lookup resolved to a
 * display name, and the posted appraisals grouped by year with their overall scores. The Handler
 * checks three things in order: it needs the cluster preferences, the employee found by property
 * and number, and the property with its preferences. Any one failing ends the query with an error
 * result. A lookup that finds nothing, such as position or grade, leaves only that name null. The
 * appraisal part runs only when posted appraisals exist, and the local Name function applies the
 * alternate-name rule to every name it resolves.
 */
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
using Form = Sky.WelleRio.Domain.Forms.Form;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Properties.Specifications;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public class GetEmployeeProfileDetails
    {
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            public Id PropertyId { get; private set; }
            public string EmployeeNumber { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            public string AWSAccessToken { get; private set; }

            private Query(Id propertyId, string employeeNumber, bool displayAlternateNames, string aWSAccessToken)
            {
                PropertyId = propertyId;
                EmployeeNumber = employeeNumber;
                DisplayAlternateNames = displayAlternateNames;
                AWSAccessToken = aWSAccessToken;
            }

            public static Query Create(Id propertyId, string employeeNumber, bool displayAlternateNames, string aWSAccessToken)
            {
                return new Query(propertyId, employeeNumber, displayAlternateNames, aWSAccessToken);
            }
        }

        public sealed class Data
        {
            /// <summary>
            /// Stays null only on error paths; every successful Handle fills it before any
            /// appraisal work.
            /// </summary>
            public EmployeeMainDetails? MainDetails { get; set; } = null;
            /// <summary>
            /// Starts as an empty list, so an employee with no posted appraisals gets an empty list
            /// rather than null.
            /// </summary>
            public List<LastAppraisals> LastAppraisals { get; set; } = new List<LastAppraisals>();

            /// <summary>
            /// Assigns both properties as they stand, with no further mapping or filtering.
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
            private readonly GetOverallScore _getOverallScore;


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

            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult<Result<Data, Error>>(clusterPreferences.Error);

                var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
                // Picks the alternate only when alternate names are in use and the alternate has
                // visible text. For example, an alternate of null or whitespace falls back to the
                // main name, even with both switches on.
                string Name(string name, string? alternate) => useAlternateNames && !string.IsNullOrWhiteSpace(alternate) ? alternate : name;

                // The employee is matched on property and number together; TryFirst yields None
                // when nothing matches and takes the first row if several do.
                var employeeMaybe = _employeeReadRepo.GetAll()
                    .Where(e => e.PropertyId == query.PropertyId && e.EmployeeNumber == query.EmployeeNumber)
                    .TryFirst();
                if (employeeMaybe.HasNoValue)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound("Employee", "Employee", $"{query.PropertyId} - {query.EmployeeNumber}"));

                // The specification loads the property with its preferences. They are needed later
                // for the competency rating scale id and for the overall score, so a missing
                // property fails the whole query even though the employee was found.
                var propertyMaybe = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();
                if (propertyMaybe.HasNoValue)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound("Property", "Property", query.PropertyId));

                var employee = employeeMaybe.Value;
                var employeeType = _employeeTypeReadRepo.GetAll().Where(t => t.PropertyId == query.PropertyId && t.EmployeeTypeId == employee.EmployeeTypeId).TryFirst();
                // The admin unit is optional on the employee: a null id skips the query and yields
                // None, so AdminUnitName ends up null.
                var adminUnit = employee.AdminUnitId == null ? Maybe<AdminUnit>.None
                    : _adminUnitReadRepo.GetAll().Where(a => a.PropertyId == query.PropertyId && a.AdminUnitId == employee.AdminUnitId).TryFirst();
                var position = _positionReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId && p.PositionId == employee.PositionId).TryFirst();
                var grade = _gradeReadRepo.GetAll().Where(g => g.PropertyId == query.PropertyId && g.GradeId == employee.GradeId).TryFirst();
                // Genders are not scoped by property: the whole table is loaded into memory and
                // then matched on ID.
                var gender = _genderReadRepo.GetAll().ToList().TryFirst(g => g.ID == employee.GenderId);
                // Countries are matched only by the employee's nationality code, again without a
                // property filter.
                var country = _countryReadRepo.GetAll().Where(c => c.CountryCode == employee.NationalityCode).TryFirst();

                // The groups the employee belongs to, by name.
                var collectionIds = _employeeCollectionItemReadRepo.GetAll()
                    .Where(i => i.PropertyId == query.PropertyId && i.EmployeeNumber == query.EmployeeNumber)
                    .Select(i => i.CollectionId).ToList();
                // The rows are materialized before the projection, so Name runs on loaded objects.
                // The result is sorted by the name actually shown, and an employee with no
                // collection items gets an empty list.
                var collections = _employeeCollectionReadRepo.GetAll()
                    .Where(c => c.PropertyId == query.PropertyId && collectionIds.Contains(c.CollectionId)).ToList()
                    .Select(c => new Collection { CollectionId = c.CollectionId, CollectionName = Name(c.CollectionName, c.CollectionNameAlternate) })
                    .OrderBy(c => c.CollectionName).ToList();

                // The employee's own names are passed in both main and alternate forms, not
                // through Name. The state is cast through int, so it relies on the domain and
                // contract enums sharing numeric values.
                var data = new Data
                {
                    MainDetails = new EmployeeMainDetails
                    {
                        EmployeeNumber = employee.EmployeeNumber,
                        EmployeeName1 = employee.EmployeeName1,
                        EmployeeName2 = employee.EmployeeName2,
                        EmployeeName3 = employee.EmployeeName3,
                        EmployeeName4 = employee.EmployeeName4,
                        EmployeeNameAlternate1 = employee.EmployeeName1Alternate,
                        EmployeeNameAlternate2 = employee.EmployeeName2Alternate,
                        EmployeeNameAlternate3 = employee.EmployeeName3Alternate,
                        EmployeeNameAlternate4 = employee.EmployeeName4Alternate,
                        EmployeePhotoKey = employee.PhotoKey,
                        EmployeeTypeName = employeeType.HasValue ? Name(employeeType.Value.EmployeeTypeName, employeeType.Value.EmployeeTypeNameAlternate) : null,
                        AdminUnitName = adminUnit.HasValue ? Name(adminUnit.Value.AdminUnitName, adminUnit.Value.AdminUnitNameAlternate) : null,
                        PositionName = position.HasValue ? Name(position.Value.PositionName, position.Value.PositionNameAlternate) : null,
                        GradeName = grade.HasValue ? Name(grade.Value.GradeName, grade.Value.GradeNameAlternate) : null,
                        JoiningDate = employee.JoiningDate,
                        TerminationDate = employee.TerminationDate,
                        GenderName = gender.HasValue ? Name(gender.Value.Name, gender.Value.NameAlternate) : null,
                        NationalityName = country.HasValue ? Name(country.Value.NationalityName, country.Value.NationalityNameAlternate) : null,
                        BusinessEmail = employee.BusinessEmail?.ToString(),
                        MobileNumber = employee.MobileNumber,
                        EmployeeCollections = collections,
                        EmployeeState = (Contracts.EmployeeState)(int)employee.EmployeeStateId
                    }
                };

                // Last appraisals: the requests holding posted appraisals of the employee, newest
                // year first, each with its overall score.
                var postedAppraisals = _appraisalReadRepo.GetAll()
                    .Where(a => a.PropertyId == query.PropertyId && a.EmployeeNumber == query.EmployeeNumber && a.StateId == Domain.Appraisals.AppraisalState.Posted.StateId)
                    .ToList();
                // No posted appraisals means the profile is complete as built, with LastAppraisals
                // left empty.
                if (postedAppraisals.Count == 0)
                    return Task.FromResult<Result<Data, Error>>(data);

                // Several appraisals can belong to one request, so request ids are deduplicated to
                // load each request once.
                var requestIds = postedAppraisals.Select(a => a.RequestId).Distinct().ToList();
                // Each matched request is loaded again through the key specification that brings
                // its appraisals along, because the score calculation below needs them. First
                // assumes that the request found just before is still found.
                var appraisalRequests = _appraisalRequestReadRepo.GetAll()
                    .Where(r => r.PropertyId == query.PropertyId && requestIds.Contains(r.RequestId)).ToList()
                    .Select(r => _appraisalRequestReadRepo.Find(new AppraisalRequestPKSpecificationWithAppraisal(query.PropertyId, r.RequestId)).First())
                    .ToList();
                // Only forms used by the posted appraisals are loaded; they link each appraisal to
                // its appraisal type.
                var formIds = postedAppraisals.Select(a => a.FormId).Distinct().ToList();
                var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId && formIds.Contains(f.FormId)).ToList();
                // Appraisal types are loaded whole, with no property filter.
                var appraisalTypes = _appraisalTypeReadRepo.GetAll().ToList();
                var overallRatings = _overallRatingReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                // The top score of the property's competency rating scale becomes the maximum
                // passed to the overall score. For example, a scale with scores 1 to 5 gives 5.
                var maxScore = _ratingScaleScoresReadRepo.GetAll()
                    .Where(x => x.PropertyId == query.PropertyId && x.RatingScaleId == propertyMaybe.Value.PropertyPreferences.CompetencyRatingScaleId)
                    .ToList().Select(x => x.Score).Max();

                // Requests are grouped by the year they were requested, the latest year first.
                // Requests from two years give two entries, the later one first; inside each year
                // the newest request comes first.
                foreach (var year in appraisalRequests.GroupBy(r => r.RequestedOn.Year).OrderByDescending(g => g.Key))
                {
                    // The year is stored as text in the contract.
                    var lastAppraisals = new LastAppraisals { Year = year.Key.ToString() };
                    foreach (var appraisalRequest in year.OrderByDescending(r => r.RequestedOn))
                    {
                        // Only this employee's posted appraisals in this request count toward the
                        // score and the type names.
                        var requestAppraisals = postedAppraisals.Where(a => a.RequestId == appraisalRequest.RequestId).ToList();
                        var score = appraisalRequest.CalculateRequestOverallScore(query.EmployeeNumber, requestAppraisals.Select(a => a.AppraisalId).ToList());
                        // Turns the raw request score into the overall score result, using the
                        // property, its overall ratings, the maximum scale score and the name
                        // choice.
                        var overallScore = _getOverallScore.GetData(propertyMaybe.Value, overallRatings, maxScore, score, useAlternateNames);
                        // One failing score aborts the whole profile, and the details built so far
                        // are discarded.
                        if (overallScore.IsFailure)
                            return Task.FromResult<Result<Data, Error>>(overallScore.Error);

                        // Chains each appraisal to its form, then to its appraisal type; an
                        // appraisal whose form or type is not found is dropped. Duplicates are
                        // then removed, so two appraisals of the same type list that type once.
                        // The survivors are joined with ", ".
                        var typeNames = requestAppraisals
                            .Select(a => forms.FirstOrDefault(f => f.FormId == a.FormId)?.AppraisalTypeId)
                            .Select(typeId => appraisalTypes.FirstOrDefault(type => type.ID == typeId))
                            .Where(type => type != null)
                            .Select(type => Name(type.Name, type.NameAlternate))
                            .Distinct();

                        lastAppraisals.Appraisals.Add(new Contracts.Appraisal
                        {
                            RequestId = appraisalRequest.RequestId,
                            Reason = appraisalRequest.RequestReason,
                            Type = string.Join(", ", typeNames),
                            OverallScore = overallScore.Value
                        });
                    }
                    // Each year entry holds at least one request, since it comes from a non-empty
                    // group.
                    data.LastAppraisals.Add(lastAppraisals);
                }

                return Task.FromResult<Result<Data, Error>>(data);
            }
        }
    }
}
