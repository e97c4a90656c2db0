/*
 * Builds the results view of one employee's appraisals within an appraisal request as a list of
 * sections. Handle checks cluster preferences and loads the request with its appraisals and the
 * property. It keeps the employee's appraisals that are past Assigned, optionally narrowed to one
 * appraisal, and joins them to the property's forms and to user-linked employees to get each
 * appraisal's type and appraiser name. It passes these to the competency and essay section
 * builders. GetAppraisalCompetencySections merges sections by title and rolls indicator answers up
 * into weighted averages, each mapped to an overall score. Managerial sections come first in the
 * result.
 */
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
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;
using AppraisalTypes = Sky.WelleRio.Application.Appraisals.Contracts.AppraisalTypes;
using Competency = Sky.WelleRio.Domain.Competencies.Competency;
using Form = Sky.WelleRio.Domain.Forms.Form;
using Question = Sky.WelleRio.Domain.Questions.Question;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    /// <summary>
    /// Holds the request's key pair (PropertyId, RequestId), an AppraisalId that narrows the result
    /// to one appraisal unless it is default, the employee whose appraisals are read, and whether
    /// alternate names are wanted. The constructor is private, so instances come from Create.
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
    /// One section of the result. AppraisalType is used only by Handle to order sections, and
    /// ToMyResultSectionsDTO does not copy it; the DTO gets the other five properties.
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
        /// <summary>
        /// Handle reads requests, properties, forms and employees through these repositories; the
        /// competency builder reads competencies, categories, proficiency levels, indicators,
        /// rating scale scores and overall ratings.
        /// </summary>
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
        /// <summary>
        /// _getClusterPreferences supplies the UseAlternateNames switch, and _getOverallScore turns
        /// an average score into the OverallScore shown at indicator, competency and category
        /// level.
        /// </summary>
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
        /// Runs synchronously and wraps every outcome in a completed task. Each failure
        /// (preferences, missing request, missing property) is an Error, which converts implicitly
        /// into the failed Result.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            var preferences = _getClusterPreferences.GetData();
            // A preferences failure ends the query before any repository is read.
            if (preferences.IsFailure)
            {
                return Task.FromResult<Result<List<Data>, Error>>(preferences.Error);
            }

            // Alternate names are used only when both the caller asks for them and the cluster
            // preference allows them, for sections and appraiser names alike.
            var isUseAlternateNames = query.DisplayAlternateNames && preferences.Value.UseAlternateNames;
           
            Maybe<AppraisalRequest> maybeRequest;
            // TryFirst yields an empty Maybe when no request matches the property and request ids.
            // The NotFound key then joins both ids, so property 5 and request 12 give "5-12".
            maybeRequest = _requestReadRepo
                        .Find(new AppraisalRequestPKSpecificationWithAppraisalSections(query.PropertyId, query.RequestId))
                        .TryFirst();
            if (maybeRequest.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound(nameof(AppraisalRequest), nameof(AppraisalRequest), $"{query.PropertyId}-{query.RequestId}"));

            var maybeProperty = _propertyReadRepo
                .Find(new PropertyPkWithPreferencesSpecification(query.PropertyId))
                .TryFirst();
            if (maybeProperty.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound(nameof(Property), nameof(Property), query.PropertyId));

            // Decides whether the competency builder groups competencies by their category or puts
            // them all under one unnamed group.
            var useCompetencyCategory = maybeProperty.Value.PropertyPreferences.UseCompetencyCategory;
            // Only the appraisals of the requested employee that have moved past Assigned produce
            // sections.
            var appraisals = maybeRequest.Value.Appraisals.Where(a => a.EmployeeNumber == query.EmployeeNumber && a.StateId != AppraisalState.Assigned.StateId).ToList();

            // A default AppraisalId means no narrowing. Any other id keeps only appraisals with
            // that id, so an id that is not among this employee's appraisals leaves an empty list
            // rather than an error.
            if (query.AppraisalId != default!)
            {
                appraisals = appraisals.Where(a => a.AppraisalId == query.AppraisalId).ToList();
            }

            // The join below keeps only the forms that match an appraisal's FormId.
            var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId).ToList();

            // This is an inner join, so an appraisal whose FormId has no matching form drops out
            // here. A form can match only if its FormId equals the appraisal's FormId.
            var formWithAppraisals = appraisals
                .Join(forms, a => a.FormId, f => f.FormId, (a, f) => new { Appraisal = a, Form = f })
                .ToList();

            // Only employees that have a user id can be matched to an appraiser user in the join
            // below.
            var employees = _employeeReadRepo.GetAll().Where(e => e.UserId != null).ToList();



            // Each appraisal's appraiser is the employee linked to its appraiser user. An inner
            // join drops any appraisal whose appraiser user matches no employee. If nothing
            // matches, the list is empty and is still passed on to the section builders.
            var evaluatees = formWithAppraisals
                    .Join(employees, af => af.Appraisal.AppraiserUserId, e => e.UserId,
                          (af, e) => new { af.Appraisal, af.Form, Evaluatee = e })
                    .Select(x => new AppraiserDTO
                    {
                        PropertyId = x.Appraisal.PropertyId,
                        AppraisalId = x.Appraisal.AppraisalId,
                        AppraisalTypeId = x.Form.AppraisalTypeId,
                        AppraiserUserId = x.Appraisal.AppraiserUserId,
                        AppraiserName = isUseAlternateNames && !string.IsNullOrWhiteSpace(x.Evaluatee.DisplayNameAlternate) ? x.Evaluatee.DisplayNameAlternate : x.Evaluatee.DisplayName,
                    })
                       .ToList();


            // Both builders receive the full appraisal list, not the joined one. The competency
            // builder keeps only sections whose appraisal appears in the appraiser list, so
            // appraisals dropped by either join add no competency sections.
            var appraiseeSections = GetAppraisalCompetencySections(appraisals, evaluatees, query, maybeProperty.Value, isUseAlternateNames, useCompetencyCategory);

            var evalueeEssaySections = GetAppraisalEssaySections(appraisals, evaluatees, query, isUseAlternateNames);

            // Competency sections go in before essay sections. Together with the stable sorts
            // below, this puts a competency section ahead of an essay section with the same type
            // and number.
            List<Data> sections = [];
            sections.AddRange(appraiseeSections);
            sections.AddRange(evalueeEssaySections);


            // The result holds two kinds: all Managerial sections by section number, then the
            // sections of the other appraisal types by section number. Sections with equal numbers
            // keep their insertion order, because OrderBy is a stable sort.
            var appraiseeFilter = sections.Where(s => s.AppraisalType == AppraisalTypes.Managerial).OrderBy(s => s.SectionNumber).ToList();
            var evaluateeFiler = sections.Where(s => s.AppraisalType != AppraisalTypes.Managerial).OrderBy(s => s.SectionNumber).ToList();

            sections = appraiseeFilter;
            sections.AddRange(evaluateeFiler);



            // An empty list is still returned as a success.
            return Task.FromResult<Result<List<Data>, Error>>(sections);
        }

        /// <summary>
        /// Builds the competency sections of a results view from the given appraisals and
        /// appraisers: one Data per distinct section title, with its competencies (grouped by
        /// category when the property uses categories), each indicator with every appraiser's
        /// score and note, and overall scores at indicator, competency and category level.
        /// </summary>
        private List<Data> GetAppraisalCompetencySections(List<Appraisal> appraisals, List<AppraiserDTO> appraisers, Query query,
            Property property, bool useAlternateNames, bool useCompetencyCategory)
        {
            // Only competency sections of appraisals whose appraiser is known take part.
            var sections = appraisals.SelectMany(a => a.AppraisalSections)
                .Where(s => s.AppraisalMethodId == AppraisalMethod.Competency.ID && appraisers.Any(ap => ap.AppraisalId == s.AppraisalId))
                .ToList();
            // All is also true for an empty list. So no competency sections at all, or sections
            // with no indicator answers, return an empty list before any more repositories are
            // read.
            if (sections.All(s => s.AppraisalIndicatorAnswers.Count == 0))
                return new List<Data>();

            // Competencies and indicators are loaded only for the competency ids that were
            // actually answered, and only within the query's property.
            var competencyIds = sections.SelectMany(s => s.AppraisalIndicatorAnswers).Select(a => a.CompetencyId).Distinct().ToList();
            var competencies = _competencyReadRepo.GetAll().Where(c => c.PropertyId == query.PropertyId && competencyIds.Contains(c.CompetencyId)).ToList();
            var categories = _competencyCategoriesReadRepo.GetAll().Where(c => c.PropertyId == query.PropertyId).ToList();
            var levels = _proficiencyLevelReadRepo.GetAll().Where(l => l.PropertyId == query.PropertyId).ToList();
            var indicators = _indicatorReadRepo.GetAll().Where(i => i.PropertyId == query.PropertyId && competencyIds.Contains(i.CompetencyId)).ToList();
            // Scores come from the competency rating scale chosen in the property preferences.
            // Their highest value becomes maxScore, which is passed with every score to the
            // overall score mapping.
            var scaleScores = _ratingScaleScoreReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.RatingScaleId == property.PropertyPreferences.CompetencyRatingScaleId)
                .ToList();
            var maxScore = scaleScores.Select(x => x.Score).Max();
            var overallRatings = _overallRatingReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();

            // Maps an average, which may be null when nothing was scored, to an OverallScore using
            // the property, its overall ratings and maxScore.
            OverallScore ToOverallScore(decimal? score) => _getOverallScore.GetData(property, overallRatings, maxScore, score, useAlternateNames).Value;
            // Each score counts by its weight (sum of score times weight over sum of weight), as in
            // Appraisal.CalculateOverallScore; the weight of the given scores is carried up.
            static (decimal? Score, decimal Weight) Average(IEnumerable<(decimal? Score, decimal Weight)> scores)
            {
                // Null scores drop out before both sums, so they neither pull the average down nor
                // add weight.
                var given = scores.Where(s => s.Score.HasValue).ToList();
                var weight = given.Sum(s => s.Weight);
                // Example: (4, w2), (null, w1), (2, w1) keep two scores with weight 3, giving (8 +
                // 2) / 3 ≈ 3.33 and weight 3. With no given score the weight is 0 and the score is
                // null.
                return (weight != 0 ? given.Sum(s => s.Score!.Value * s.Weight) / weight : null, weight);
            }
            // The section filter keeps only sections whose appraisal has an appraiser entry, so
            // First always finds one here. The form's AppraisalTypeId is cast through int to the
            // contract enum.
            AppraisalTypes TypeOf(AppraisalSection section) => (AppraisalTypes)(int)appraisers.First(ap => ap.AppraisalId == section.AppraisalId).AppraisalTypeId;
            // Uses the main name when alternates are off or the alternate is blank or whitespace.
            string Name(string name, string? alternate) => useAlternateNames && !string.IsNullOrWhiteSpace(alternate) ? alternate : name;

            // Sections of the same title (trimmed, lower-cased) merge, as the essay sections do;
            // the managerial section, when there is one, gives the type, number and title.
            return sections
                .GroupBy(s => s.SectionTitle.Trim().ToLower())
                .Select(sectionGroup =>
                {
                    // Ordering by a bool puts false first, so the managerial section wins. Because
                    // the sort is stable, a group with no managerial section falls back to its
                    // first section.
                    var first = sectionGroup.OrderBy(s => TypeOf(s) != AppraisalTypes.Managerial).First();
                    // Answers from all merged sections are pooled per competency, so different
                    // appraisers who rated the same competency end up in one competency entry.
                    var competencyEntries = sectionGroup
                        .SelectMany(s => s.AppraisalIndicatorAnswers)
                        .GroupBy(a => a.CompetencyId)
                        .Select(competencyGroup =>
                        {
                            // competencyIds came from these same answers, so a competency is
                            // looked up only for an id that was answered.
                            var competency = competencies.First(c => c.CompetencyId == competencyGroup.Key);
                            // The proficiency level is taken from the first answer of the
                            // competency. If no level matches, LevelName stays null.
                            var level = levels.FirstOrDefault(l => l.LevelId == competencyGroup.First().ProficiencyLevelId);
                            // Answers are grouped by indicator number together with the resolved
                            // indicator name, so each appraiser's answer to one indicator becomes
                            // one entry of that group. An answer with no matching indicator groups
                            // under a null name.
                            var indicatorAnswers = competencyGroup
                                .GroupBy(a =>
                                    {
                                        var indicator = indicators.FirstOrDefault(i => i.CompetencyId == a.CompetencyId && i.IndicatorId == a.IndicatorId);
                                        return (a.IndicatorNumber, indicator == null ? null : Name(indicator.IndicatorName, indicator.IndicatorNameAlternate));
                                    },
                                    a => new IndicatorEntry(
                                        appraisals.First(ap => ap.AppraisalId == a.AppraisalId).AppraiserUserId,
                                        a.IsNA,
                                        a.Score == null ? null : (int)a.Score,
                                        scaleScores.Where(x => a.Score != null && x.Score == a.Score).Select(x => Name(x.Description, x.DescriptionAlternate)).FirstOrDefault(),
                                        a.Notes,
                                        a.Weight))
                                .Select(indicatorGroup =>
                                {
                                    // N/A answers are left out of the average but stay in the
                                    // group passed to GetIndicatorAnswer. Example: 3 (w1), N/A, 5
                                    // (w1) average to 4 with weight 2.
                                    var (score, weight) = Average(indicatorGroup.Where(e => !e.IsNA).Select(e => (e.Score, e.Weight)));
                                    return (Score: score, Weight: weight, Answer: GetIndicatorAnswer(indicatorGroup, score, appraisers, ToOverallScore));
                                })
                                .OrderBy(i => i.Answer.IndicatorNumber)
                                .ToList();
                            // Each indicator counts by the summed weight of its scored answers.
                            // Indicator A at 4 with weight 2 and indicator B at 1 with weight 1
                            // give (8 + 1) / 3 = 3 with weight 3, and that weight is carried up to
                            // the category.
                            var (competencyScore, competencyWeight) = Average(indicatorAnswers.Select(i => (i.Score, i.Weight)));
                            return new
                            {
                                competency,
                                Score = competencyScore,
                                Weight = competencyWeight,
                                Dto = new CompetencyDTO
                                {
                                    CompetencyName = Name(competency.CompetencyName, competency.CompetencyNameAlternate),
                                    LevelName = level == null ? null : Name(level.LevelName, level.LevelNameAlternate),
                                    OverallScore = ToOverallScore(competencyScore),
                                    Indicators = indicatorAnswers.Select(i => i.Answer).ToList()
                                }
                            };
                        })
                        .ToList();

                    // Without categories in the property's preferences all competencies come in
                    // one category with no name.
                    var competencyCategories = competencyEntries
                        .GroupBy(c => useCompetencyCategory ? c.competency.CategoryId : null)
                        .Select(categoryGroup =>
                        {
                            // A key that matches no category gives a null CategoryName and
                            // CategoryOrder 0, so such a group sorts before categories with a
                            // positive order.
                            var category = categories.FirstOrDefault(c => c.CategoryId == categoryGroup.Key);
                            // The category score is weighted by each competency's carried weight.
                            // Competencies within a category are sorted by display name, and
                            // categories are sorted by CategoryOrder.
                            return new CompetencyCategoryDTO
                            {
                                CategoryName = category == null ? null : Name(category.CategoryName, category.CategoryNameAlternate),
                                CategoryOrder = category?.CategoryOrder ?? 0,
                                OverallScore = ToOverallScore(Average(categoryGroup.Select(c => (c.Score, c.Weight))).Score),
                                Competencies = categoryGroup.Select(c => c.Dto).OrderBy(c => c.CompetencyName).ToList()
                            };
                        })
                        .OrderBy(c => c.CategoryOrder)
                        .ToList();

                    // Competency sections always carry an empty Questions list and report the
                    // Competency method, whatever the merged sections hold.
                    return new Data
                    {
                        AppraisalType = TypeOf(first),
                        SectionNumber = first.SectionNumber,
                        AppraisalMethod = AppraisalMethods.Competency,
                        SectionTitle = Name(first.SectionTitle, first.SectionTitleAlternate),
                        CompetencyCategories = competencyCategories,
                        Questions = []
                    };
                })
                .ToList();
        }
    }

}
