using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources.Applications.Appraisals.Queries;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    /// <summary>
    /// This query reads the results of the employee with the given EmployeeNumber within one
    /// appraisal request of a property. AppraisalId may be default, which selects every appraisal
    /// in the request.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(
            Id propertyId,
            Id requestId,
            Id appraisalId,
            string employeeNumber,
            bool displayAlternateNames)
        {
            PropertyId = propertyId;
            RequestId = requestId;
            AppraisalId = appraisalId;
            EmployeeNumber = employeeNumber;
            DisplayAlternateNames = displayAlternateNames;
        }
        public static Query Create(Id propertyId, Id requestId, Id appraisalId, string employeeNumber, bool displayAlternateNames) =>
            new(propertyId, requestId, appraisalId, employeeNumber, displayAlternateNames);
        public Id PropertyId { get; set; }
        public Id RequestId { get; set; }
        public Id AppraisalId { get; set; }
        public string EmployeeNumber { get; set; } = default!;
        public bool DisplayAlternateNames { get; set; }
    }

    /// <summary>
    /// One result section. AppraisalType and SectionNumber are used only to order the sections;
    /// ToMyResultSectionsDTO does not copy AppraisalType.
    /// </summary>
    public sealed class Data
    {
        public AppraisalTypes AppraisalType { get; set; }
        public int SectionNumber { get; set; }
        public AppraisalMethods AppraisalMethod { get; set; }
        public string SectionTitle { get; set; } = default!;
        public List<CompetencyCategoryDTO> CompetencyCategories { get; set; } = [];
        public List<QuestionDTO> Questions { get; set; } = [];
        public MyResultSectionDTO ToMyResultSectionsDTO() => new()
        {
            SectionNumber = SectionNumber,
            SectionTitle = SectionTitle,
            AppraisalMethod = AppraisalMethod,
            CompetencyCategories = CompetencyCategories,
            Questions = Questions
        };
    }
    public sealed partial class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
            Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<AppraisalRequest> _requestReadRepo;
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
        private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
        private readonly IReadOnlyRepository<AppraisalQuestionAnswer> _appraisalQuestionAnswerReadRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<CompetencyIndicator> _indicatorReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoriesReadRepo;
        private readonly IReadOnlyRepository<RatingScaleScore> _ratingScaleScoreReadRepo;
        private readonly IReadOnlyRepository<OverallRating> _overallRatingReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;
        private readonly GetOverallScore _getOverallScore;

        public Handler(
            IReadOnlyRepository<AppraisalRequest> requestReadRepo,
            IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo,
            IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo,
            IReadOnlyRepository<AppraisalQuestionAnswer> appraisalQuestionAnswerReadRepo,
            IReadOnlyRepository<Question> questionReadRepo,
            IReadOnlyRepository<Competency> competencyReadRepo,
            IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
            IReadOnlyRepository<CompetencyIndicator> indicatorReadRepo,
            IReadOnlyRepository<Form> formReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<CompetencyCategory> competencyCategoriesReadRepo,
            IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo,
            IReadOnlyRepository<OverallRating> overallRatingReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            Clusters.Queries.Common.GetClusterPreferences getClusterPreferences,
            GetOverallScore getOverallScore)
        {
            _requestReadRepo = requestReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
            _appraisalQuestionAnswerReadRepo = appraisalQuestionAnswerReadRepo;
            _questionReadRepo = questionReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _competencyCategoriesReadRepo = competencyCategoriesReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _indicatorReadRepo = indicatorReadRepo;
            _formReadRepo = formReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _getOverallScore = getOverallScore;
        }
        /// <summary>
        /// The whole method runs synchronously, and the result is wrapped with Task.FromResult. The
        /// cancellation token is not checked.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            var preferences = _getClusterPreferences.GetData();
            // A failure to read the cluster preferences is returned as is, before any repository
            // is queried.
            if (preferences.IsFailure)
            {
                return Task.FromResult<Result<List<Data>, Error>>(preferences.Error);
            }

            // Alternate names are used for sections only when both the caller asks for them and
            // the cluster preference allows them. The evaluatee FullName below reads only
            // query.DisplayAlternateNames, so it can show the alternative name even when the
            // preference is off.
            var isUseAlternateNames = query.DisplayAlternateNames && preferences.Value.UseAlternateNames;
           
            Maybe<AppraisalRequest> maybeRequest;
            maybeRequest = _requestReadRepo
                        .Find(new AppraisalRequestPKSpecificationWithAppraisalSections(query.PropertyId, query.RequestId))
                        .TryFirst();
            // The request is looked up by both property and request id. A missing request gives
            // NotFound with the key formatted as "propertyId-requestId", which is checked before
            // the property itself.
            if (maybeRequest.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound(nameof(AppraisalRequest), nameof(AppraisalRequest), $"{query.PropertyId}-{query.RequestId}"));

            var maybeProperty = _propertyReadRepo
                .Find(new PropertyPkWithPreferencesSpecification(query.PropertyId))
                .TryFirst();
            // A missing property returns NotFound. This check is needed because the
            // UseCompetencyCategory preference below is read from the property.
            if (maybeProperty.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound(nameof(Property), nameof(Property), query.PropertyId));

            var useCompetencyCategory = maybeProperty.Value.PropertyPreferences.UseCompetencyCategory;
            // Appraisals without AppraisalDetails are skipped before any filtering or joining, so
            // they never produce sections.
            var appraisals = maybeRequest.Value.Appraisals.Where(a => a.AppraisalDetails is not null).ToList();

            // An AppraisalId equal to default means no filter, and every appraisal with details in
            // the request is kept. An id that is not in the request leaves an empty list rather
            // than a NotFound error.
            if (query.AppraisalId != default!)
            {
                appraisals = appraisals.Where(a => a.Id == query.AppraisalId).ToList();
            }

            // GetAll is called without a filter. The join below keeps only the forms that match an
            // appraisal's FormId.
            var forms = _formReadRepo.GetAll();

            // This is an inner join, so an appraisal whose FormId has no matching form drops out
            // here. A form can match only if its Id equals the appraisal's FormId.
            var formWithAppraisals = appraisals
                .Join(forms, a => a.FormId, f => f.Id, (a, f) => new { Appraisal = a, Form = f })
                .ToList();

            var employees = _employeeReadRepo.GetAll();



            // The appraisals are narrowed to those whose evaluatee has the requested employee
            // number. An inner join drops any appraisal whose EvaluateeId matches no employee. If
            // nothing matches, the list is empty and is still passed on to the section builders.
            var evaluatees = formWithAppraisals
                    .Join(employees, af => af.Appraisal.EvaluateeId, e => e.Id,
                          (af, e) => new { af.Appraisal, af.Form, Evaluatee = e })
                    .Where(x => x.Evaluatee.EmployeeNumber == query.EmployeeNumber)
                    .Select(x => new AppraiserDTO
                    {
                        FormType = x.Form.FormType.Value,
                        FormNumber = x.Appraisal.FormNumber,
                        EmployeeId = x.Appraisal.EvaluateeId.Value,
                        EmployeeNumber = x.Evaluatee.EmployeeNumber,
                        FullName = query.DisplayAlternateNames ? x.Evaluatee.FullAlternativeName : x.Evaluatee.FullName,
                    })
                       .ToList();


            // The competency sections also receive the property, since it carries the preferences
            // for how categories are shown.
            var appraiseeSections = GetAppraisalCompetencySections(appraisals, evaluatees, query, maybeProperty.Value, isUseAlternateNames, useCompetencyCategory);

            var evalueeEssaySections = GetAppraisalEssaySections(appraisals, evaluatees, query, isUseAlternateNames);

            // Competency sections are added first and essay sections after them. The final order
            // is still set by the type split and section number below, not by this order.
            List<Data> sections = [];
            sections.AddRange(appraiseeSections);
            sections.AddRange(evalueeEssaySections);


            // Sections whose type is neither Appraisee nor Evaluatee are dropped here, so the
            // result holds only these two kinds: all Appraisee sections by section number, then
            // all Evaluatee sections by section number. Sections with equal numbers keep their
            // insertion order, because OrderBy is a stable sort.
            var appraiseeFilter = sections.Where(s => s.AppraisalType == AppraisalTypes.Appraisee).OrderBy(s => s.SectionNumber).ToList();
            var evaluateeFiler = sections.Where(s => s.AppraisalType == AppraisalTypes.Evaluatee).OrderBy(s => s.SectionNumber).ToList();

            sections = appraiseeFilter;
            sections.AddRange(evaluateeFiler);



            return Task.FromResult<Result<List<Data>, Error>>(sections);
        }
    }

}
