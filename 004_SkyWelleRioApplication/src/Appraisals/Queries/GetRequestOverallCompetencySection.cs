/*
 * Builds the overall competency section for one employee in one appraisal request, grouped by
 * competency category. The handler first reads the cluster and property preferences and checks
 * that the request exists, returning an error as soon as one of these steps fails. It then loads
 * that employee's appraisals, their indicator answers and the matching competencies, levels and
 * indicators for the property. Appraiser details are resolved once per appraisal and reused while
 * each competency's indicators, scores and averages are assembled. Alternate names are shown only
 * when both the query flag and the cluster preference are on and a non-blank alternate exists.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Competency = Sky.WelleRio.Domain.Competencies.Competency;
using Form = Sky.WelleRio.Domain.Forms.Form;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static class GetRequestOverallCompetencySection
    {
        /// <summary>
        /// A null CategoryId or CompetencyId means that filter is not applied, because the handler
        /// checks each of them for null before comparing.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, NetCore.Exception.Error>>
        {
            /// <summary>
            /// Matched by equality against each appraisal's EmployeeNumber, so only appraisals of
            /// this employee are read.
            /// </summary>
            public string EmployeeNumber { get; set; }

            /// <summary>
            /// Private, so instances are built only through Create.
            /// </summary>
            private Query(Id propertyId, Id requestId, Id categoryId, Id competencyId, string employeeNumber, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                RequestId = requestId;
                CategoryId = categoryId;
                CompetencyId = competencyId;
                EmployeeNumber = employeeNumber;
                DisplayAlternateNames = displayAlternateNames;
            }

            public Id PropertyId { get; set; }
            public Id RequestId { get; set; }
            public Id CategoryId { get; set; }
            public Id CompetencyId { get; set; }
            /// <summary>
            /// Has effect only together with the cluster preference UseAlternateNames; with either
            /// one off, the primary names are used.
            /// </summary>
            public bool DisplayAlternateNames { get; set; }

            public static Query Create(Id propertyId, Id requestId, Id categoryId, Id competencyId, string employeeNumber, bool displayAlternateNames)
            {
                return new Query(propertyId, requestId, categoryId, competencyId, employeeNumber, displayAlternateNames);
            }
        }

        /// <summary>
        /// One category group of the result; CategoryName stays null when the property does not use
        /// categories or no category matches the group key.
        /// </summary>
        public sealed class Data
        {
            public string CategoryName { get; set; }
            public required List<OverllCompetencyDTO> Competencies { get; set; }

            /// <summary>
            /// Hands over the same Competencies list instance, so later changes to that list show
            /// in the DTO too.
            /// </summary>
            public OverallCompetencySectionDTO ToOverallCompetencySectionDTO()
            {
                return new OverallCompetencySectionDTO()
                {
                    CategoryName = CategoryName,
                    Competencies = Competencies
                };
            }

        }

        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, NetCore.Exception.Error>>,
            Result<List<Data>, NetCore.Exception.Error>>
        {
            /// <summary>
            /// Each repository is read through GetAll and filtered by PropertyId in the handler,
            /// except the employee repository, which is matched on UserId alone.
            /// </summary>
            private readonly IReadOnlyRepository<AppraisalRequest> _requestReadRepo;
            private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
            private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
            private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
            private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
            private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
            private readonly IReadOnlyRepository<CompetencyIndicator> _indicatorReadRepo;
            private readonly IReadOnlyRepository<Form> _formReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoriesReadRepo;
            /// <summary>
            /// Cluster preferences are read without arguments; property preferences are read for
            /// the query's PropertyId.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;
            private readonly GetPropertyPreferences _propertyPreferences;

            public Handler(IReadOnlyRepository<AppraisalRequest> requestReadRepo,
                IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo,
                IReadOnlyRepository<Appraisal> appraisalReadRepo,
                IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo,
                IReadOnlyRepository<Competency> competencyReadRepo,
                IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
                IReadOnlyRepository<CompetencyIndicator> indicatorReadRepo,
                IReadOnlyRepository<Form> formReadRepo,
                IReadOnlyRepository<Employee> employeeReadRepo,
                IReadOnlyRepository<CompetencyCategory> competencyCategoriesReadRepo,
                GetClusterPreferences getClusterPreferences,
                GetPropertyPreferences propertyPreferences)
            {
                _requestReadRepo = requestReadRepo;
                _appraisalSectionReadRepo = appraisalSectionReadRepo;
                _appraisalReadRepo = appraisalReadRepo;
                _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
                _competencyReadRepo = competencyReadRepo;
                _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
                _indicatorReadRepo = indicatorReadRepo;
                _formReadRepo = formReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _competencyCategoriesReadRepo = competencyCategoriesReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _propertyPreferences = propertyPreferences;
            }

            /// <summary>
            /// Runs synchronously and wraps every outcome in Task.FromResult. The checks run in a
            /// fixed order: cluster preferences, property preferences, then request existence. The
            /// first failure is returned as the Error side of the Result.
            /// </summary>
            public Task<Result<List<Data>, NetCore.Exception.Error>> Handle(QueryEnvelope<Query, Result<List<Data>, NetCore.Exception.Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(clusterPreferencesResult.Error);
                // For example, DisplayAlternateNames true with cluster UseAlternateNames false
                // gives false, and every name below falls back to the primary one.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

                var propertyPreferencesResult = _propertyPreferences.GetData(query.PropertyId);
                if (propertyPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(propertyPreferencesResult.Error);

                // The request is only checked for existence; none of its fields is used
                // afterwards.
                var appraisalRequest = _requestReadRepo.GetAll()
                    .Where(r => r.PropertyId == query.PropertyId && r.RequestId == query.RequestId)
                    .TryFirst();
                if (appraisalRequest.HasNoValue)
                    return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(NetCore.Exception.Error.NotFound(nameof(AppraisalRequest), nameof(AppraisalRequest), $"{query.PropertyId}-{query.RequestId}"));

                // As for the overall score, only appraisals that have moved past Assigned count.
                var appraisals = _appraisalReadRepo.GetAll()
                    .Where(a => a.PropertyId == query.PropertyId && a.RequestId == query.RequestId
                        && a.EmployeeNumber == query.EmployeeNumber && a.StateId != AppraisalState.Assigned.StateId)
                    .ToList();
                // Builds one AppraisalDTO per appraisal before any answers are read; GetCompetency
                // later joins answers to these DTOs by AppraisalId.
                var appraisalDTOs = GetAppraisers(appraisals, query, isUseAlternateNames);

                var appraisalIds = appraisals.Select(a => a.AppraisalId).ToList();
                // Answers are limited to the loaded appraisals. The optional competency filter
                // runs in memory after the first ToList. With no appraisals, appraisalIds is
                // empty, no answers match, and the result ends up as an empty list.
                var answers = _appraisalIndicatorAnswerReadRepo.GetAll()
                    .Where(a => a.PropertyId == query.PropertyId && appraisalIds.Contains(a.AppraisalId))
                    .ToList()
                    .Where(a => query.CompetencyId == null || a.CompetencyId == query.CompetencyId)
                    .ToList();

                // Competency ids come from the answers, so a competency without any answer never
                // appears in the result.
                var competencyIds = answers.Select(a => a.CompetencyId).Distinct().ToList();
                // The optional category filter is applied in memory after loading, and a null
                // CategoryId keeps every answered competency.
                var competencies = _competencyReadRepo.GetAll()
                    .Where(c => c.PropertyId == query.PropertyId && competencyIds.Contains(c.CompetencyId))
                    .ToList()
                    .Where(c => query.CategoryId == null || c.CategoryId == query.CategoryId)
                    .ToList();
                // All categories of the property are loaded and looked up below by the group key.
                var categories = _competencyCategoriesReadRepo.GetAll().Where(c => c.PropertyId == query.PropertyId).ToList();
                var levels = _proficiencyLevelReadRepo.GetAll().Where(l => l.PropertyId == query.PropertyId).ToList();
                // Indicators are loaded for every answered competency, including those the
                // category filter removed, and are matched per competency in GetCompetency.
                var indicators = _indicatorReadRepo.GetAll()
                    .Where(i => i.PropertyId == query.PropertyId && competencyIds.Contains(i.CompetencyId))
                    .ToList();

                // Without competency categories in the property's preferences all competencies
                // come in one group with no category name.
                var useCompetencyCategory = propertyPreferencesResult.Value.UseCompetencyCategory;
                // With categories off, every competency gets the key null and falls into one
                // group. A group whose key matches no category has a null order key, and with a
                // nullable key the default ordering puts that group ahead of groups that have a
                // CategoryOrder.
                var result = competencies
                    .GroupBy(c => useCompetencyCategory ? c.CategoryId : null)
                    .Select(categoryGroup => new
                    {
                        Category = categories.FirstOrDefault(c => c.CategoryId == categoryGroup.Key),
                        Competencies = categoryGroup
                    })
                    .OrderBy(g => g.Category?.CategoryOrder)
                    .Select(g => new Data
                    {
                        CategoryName = g.Category == null ? null
                            : isUseAlternateNames && !string.IsNullOrWhiteSpace(g.Category.CategoryNameAlternate) ? g.Category.CategoryNameAlternate : g.Category.CategoryName,
                        Competencies = g.Competencies
                            .Select(competency => GetCompetency(competency, answers.Where(a => a.CompetencyId == competency.CompetencyId).ToList(),
                                levels, indicators, appraisalDTOs, isUseAlternateNames))
                            .OrderBy(c => c.CompetencyName)
                            .ToList()
                    })
                    .ToList();

                return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(result);
            }

            /// <summary>
            /// The appraiser of each appraisal is the employee linked to its appraiser user; the
            /// appraisal type comes from the appraisal's form.
            /// </summary>
            private List<AppraisalDTO> GetAppraisers(List<Appraisal> appraisals, Query query, bool isUseAlternateNames)
            {
                // Forms are loaded once for all distinct form ids and then looked up per appraisal
                // instead of being queried for each one.
                var formIds = appraisals.Select(a => a.FormId).Distinct().ToList();
                var forms = _formReadRepo.GetAll().Where(f => f.PropertyId == query.PropertyId && formIds.Contains(f.FormId)).ToList();
                var appraiserUserIds = appraisals.Select(a => a.AppraiserUserId).Distinct().ToList();
                // Employees without a UserId are excluded, so they can never be matched as
                // appraisers.
                var appraisers = _employeeReadRepo.GetAll().Where(e => e.UserId != null && appraiserUserIds.Contains(e.UserId)).ToList();

                return appraisals.Select(a =>
                {
                    // If no employee matches, AppraiserName and AppraiserPhotoKey stay null. If no
                    // form matches, AppraisalTypeId stays null.
                    var appraiser = appraisers.FirstOrDefault(e => e.UserId == a.AppraiserUserId);
                    return new AppraisalDTO
                    {
                        PropertyId = a.PropertyId,
                        AppraisalId = a.AppraisalId,
                        AppraisalTypeId = forms.FirstOrDefault(f => f.FormId == a.FormId)?.AppraisalTypeId,
                        AppraiserUserId = a.AppraiserUserId,
                        AppraiserName = appraiser == null ? null
                            : isUseAlternateNames && !string.IsNullOrWhiteSpace(appraiser.DisplayNameAlternate) ? appraiser.DisplayNameAlternate : appraiser.DisplayName,
                        AppraiserPhotoKey = appraiser?.PhotoKey
                    };
                }).ToList();
            }

            /// <summary>
            /// One competency with its level and, per indicator, every appraiser's score and the
            /// average of the scores given (N/A and unscored answers left out).
            /// </summary>
            private static OverllCompetencyDTO GetCompetency(Competency competency, List<AppraisalIndicatorAnswer> answers, List<ProficiencyLevel> levels,
                List<CompetencyIndicator> indicators, List<AppraisalDTO> appraisals, bool isUseAlternateNames)
            {
                // The level comes from the first answer's ProficiencyLevelId only. With no answers
                // the condition is false for every level, so LevelName and LevelColor stay null.
                var level = levels.FirstOrDefault(l => answers.Count > 0 && l.LevelId == answers[0].ProficiencyLevelId);
                return new OverllCompetencyDTO
                {
                    CompetencyName = isUseAlternateNames && !string.IsNullOrWhiteSpace(competency.CompetencyNameAlternate) ? competency.CompetencyNameAlternate : competency.CompetencyName,
                    LevelName = level == null ? null
                        : isUseAlternateNames && !string.IsNullOrWhiteSpace(level.LevelNameAlternate) ? level.LevelNameAlternate : level.LevelName,
                    LevelColor = level?.Color?.HexCode,
                    Indicators = answers
                        .GroupBy(a => a.IndicatorId)
                        .Select(indicatorGroup =>
                        {
                            // The indicator is matched on both its id and the competency id, so an
                            // indicator id shared by two competencies resolves to this
                            // competency's indicator.
                            var indicator = indicators.FirstOrDefault(i => i.IndicatorId == indicatorGroup.Key && i.CompetencyId == competency.CompetencyId);
                            // For example, answers scored 3, N/A, unscored and 4 leave [3, 4], so
                            // AvgScore is 3.5. If every answer is N/A or unscored, the list is
                            // empty and AvgScore is null.
                            var scores = indicatorGroup.Where(a => !a.IsNA && a.Score != null).Select(a => (decimal)(int)a.Score).ToList();
                            return new CompetencyIndicatorDTO
                            {
                                IndicatorNumber = indicatorGroup.First().IndicatorNumber,
                                IndicatorName = indicator == null ? null
                                    : isUseAlternateNames && !string.IsNullOrWhiteSpace(indicator.IndicatorNameAlternate) ? indicator.IndicatorNameAlternate : indicator.IndicatorName,
                                AvgScore = scores.Count > 0 ? scores.Average() : null,
                                Scores = indicatorGroup
                                    .Join(appraisals, a => a.AppraisalId, d => d.AppraisalId, (a, d) => new IndicatorScoreDTO
                                    {
                                        AppraiserName = d.AppraiserName,
                                        AppraiserPhotoKey = d.AppraiserPhotoKey,
                                        AppraisalType = (AppraisalTypes)(int)d.AppraisalTypeId,
                                        IsNAAnswer = a.IsNA,
                                        Score = a.Score,
                                        Notes = a.Notes
                                    })
                                    .OrderBy(s => s.AppraisalType)
                                    .ToList()
                            };
                        })
                        .OrderBy(i => i.IndicatorNumber)
                        .ToList()
                };
            }

            /// <summary>
            /// Per-appraisal data resolved once in GetAppraisers. Only AppraisalId,
            /// AppraisalTypeId, AppraiserName and AppraiserPhotoKey are read when the score rows
            /// are built.
            /// </summary>
            private class AppraisalDTO
            {
                public Id PropertyId { get; set; }
                public Id AppraisalId { get; set; }
                public Id AppraisalTypeId { get; set; }
                public Id AppraiserUserId { get; set; }
                public string AppraiserName { get; set; }
                public string AppraiserPhotoKey { get; set; }
            }
        }
    }
}
