/*
 * Builds one appraisal section's indicator answers as a list grouped by competency category, then
 * by competency, then by indicator. A caller makes a Query through Create. Handler first reads the
 * cluster preferences and checks that the appraisal exists. It then loads the section's answers
 * and the property's competencies, categories, levels and indicators into memory. Those are joined
 * into flat rows and nested into Data items, and each Data can be copied into a
 * CompetencySectionDTO. A failed preference lookup or a missing appraisal comes back as the
 * Result's error instead of being thrown.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Competency = Sky.WelleRio.Application.Appraisals.Contracts.Competency;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetAppraisalCompetenciesByCategory
{
    /// <summary>
    /// Carries the keys and filters for one request. A null CategoryId or CompetencyId means that
    /// filter is off. DisplayAlternateNames takes effect only when the cluster preferences also
    /// allow alternate names.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id AppraisalId { get; private set; }
        public int SectionNumber { get; private set; }
        public Id? CategoryId { get; private set; }
        public Id? CompetencyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// The constructor is private and the setters are private, so Create is the only way to
        /// build a Query, and its values cannot change afterwards.
        /// </summary>
        private Query(Id propertyId, Id appraisalId, int sectionNumber, Id? categoryId, Id? competencyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            SectionNumber = sectionNumber;
            CategoryId = categoryId;
            CompetencyId = competencyId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public static Query Create(Id propertyId, Id appraisalId, int sectionNumber, Id? categoryId, Id? competencyId, bool displayAlternateNames)
            => new(propertyId, appraisalId, sectionNumber, categoryId, competencyId, displayAlternateNames);
    }

    /// <summary>
    /// Holds one category of the result: its display name, which is null for competencies with no
    /// matching category, and its competencies sorted by name.
    /// </summary>
    public sealed class Data
    {
        public string CompetencyCategoryName { get; set; }
        public List<Competency> Competencies { get; set; }

        /// <summary>
        /// Both properties are assigned as they are, so the DTO and this Data share the same
        /// Competencies list instance.
        /// </summary>
        public CompetencySectionDTO ToCompetencySectionDTO()
        {
            return new CompetencySectionDTO()
            {
                CompetencyCategoryName = CompetencyCategoryName,
                Competencies = Competencies
            };
        }
    }

    /// <summary>
    /// Runs the query when it arrives wrapped in a QueryEnvelope. All joining, grouping and sorting
    /// happens in memory after the repository lists are materialized.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
        private readonly IReadOnlyRepository<Domain.Competencies.Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<CompetencyIndicator> _indicatorReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo, IReadOnlyRepository<Domain.Competencies.Competency> competencyReadRepo, IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo, IReadOnlyRepository<CompetencyIndicator> indicatorReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _indicatorReadRepo = indicatorReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // The preferences are read before anything else, so their failure is returned even
            // when the appraisal does not exist.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return clusterPreferences.Error;
            // Alternate names are used only when both the request and the cluster preferences ask
            // for them.
            var useAlt = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The appraisal is looked up only to check that it exists. The not-found error
            // identifies it by the property id and appraisal id joined with a hyphen.
            if (_appraisalReadRepo.GetAll().Where(m => m.PropertyId == query.PropertyId && m.AppraisalId == query.AppraisalId).TryFirst().HasNoValue)
                return Error.NotFound("Appraisal", "Appraisal", $"{query.PropertyId}-{query.AppraisalId}");

            // The answers of the section, narrowed by the optional category and competency, each
            // with its indicator, competency, category and level. The level is the one the answer
            // was given at.
            var answers = _appraisalIndicatorAnswerReadRepo.GetAll()
                .Where(m => m.PropertyId == query.PropertyId && m.AppraisalId == query.AppraisalId && m.SectionNumber == query.SectionNumber)
                .ToList()
                .Where(m => query.CompetencyId == null || m.CompetencyId == query.CompetencyId)
                .ToList();
            // The distinct competency ids from the filtered answers limit which competencies and
            // indicators are loaded. If there are no answers, both of those lists come back empty.
            var competencyIds = answers.Select(m => m.CompetencyId).Distinct().ToList();
            var competencies = _competencyReadRepo.GetAll().Where(m => m.PropertyId == query.PropertyId && competencyIds.Contains(m.CompetencyId)).ToList();
            // Categories and levels are not limited by competency, so every one belonging to the
            // property is loaded.
            var categories = _competencyCategoryReadRepo.GetAll().Where(m => m.PropertyId == query.PropertyId).ToList();
            var levels = _proficiencyLevelReadRepo.GetAll().Where(m => m.PropertyId == query.PropertyId).ToList();
            var indicators = _indicatorReadRepo.GetAll().Where(m => m.PropertyId == query.PropertyId && competencyIds.Contains(m.CompetencyId)).ToList();

            // The joins to indicators (on competency, level and indicator together), competencies
            // and levels are inner joins, so an answer with no match in any of them is dropped.
            // The category join is a left join, so a competency with no category is kept. The
            // CategoryId filter is applied here, after the joins: when it is set, only rows whose
            // competency has that category remain.
            var rows = (from answer in answers
                        join indicator in indicators on new { answer.CompetencyId, answer.ProficiencyLevelId, answer.IndicatorId }
                            equals new { indicator.CompetencyId, indicator.ProficiencyLevelId, indicator.IndicatorId }
                        join competency in competencies on answer.CompetencyId equals competency.CompetencyId
                        join category in categories on competency.CategoryId equals category.CategoryId into category_grp
                        from category in category_grp.DefaultIfEmpty()
                        join level in levels on answer.ProficiencyLevelId equals level.LevelId
                        where query.CategoryId == null || competency.CategoryId == query.CategoryId
                        select new
                        {
                            // Each name uses its alternate form only when useAlt is true and the
                            // alternate is not blank. For example, with useAlt on and
                            // IndicatorNameAlternate set to spaces, IndicatorName is used. A
                            // missing category gives a null name and order 0, and a level without
                            // a color gives a null LevelColor.
                            IndicatorId = indicator.IndicatorId,
                            IndicatorNumber = answer.IndicatorNumber,
                            IndicatorName = useAlt && !string.IsNullOrWhiteSpace(indicator.IndicatorNameAlternate) ? indicator.IndicatorNameAlternate : indicator.IndicatorName,
                            CompetencyName = useAlt && !string.IsNullOrWhiteSpace(competency.CompetencyNameAlternate) ? competency.CompetencyNameAlternate : competency.CompetencyName,
                            CategoryName = category == null ? null : useAlt && !string.IsNullOrWhiteSpace(category.CategoryNameAlternate) ? category.CategoryNameAlternate : category.CategoryName,
                            CategoryOrder = category == null ? 0 : category.CategoryOrder,
                            LevelName = useAlt && !string.IsNullOrWhiteSpace(level.LevelNameAlternate) ? level.LevelNameAlternate : level.LevelName,
                            LevelColor = level.Color?.HexCode,
                            answer.Notes,
                            Score = (int?)answer.Score,
                            IsNAAnswer = answer.IsNA
                        })
                .ToList();

            // Categories are grouped by order and name and sorted by order, so uncategorized rows
            // (order 0) come before any positive order. The sort is stable, so categories with
            // equal order keep the order they were first seen in. Within a category, competencies
            // are grouped by name, level name and color, so a competency answered at two levels
            // appears twice, and the groups are sorted by name. Indicators are grouped by id,
            // number and name. Every group has at least one row, so FirstOrDefault always returns
            // a row, and its values are taken. No rows gives a successful empty list.
            return Result.Success<List<Data>, Error>(rows
                .GroupBy(indicator => new
                {
                    indicator.CategoryOrder,
                    indicator.CategoryName
                }, indicator => new { indicator })
                .OrderBy(categoryGroup => categoryGroup.Key.CategoryOrder)
                .Select(categoryGroup => new Data
                {
                    // Set category details.
                    CompetencyCategoryName = categoryGroup.Key.CategoryName,

                    // Set list of competencies within the category.
                    Competencies = categoryGroup
                        .GroupBy(competency => new { competency.indicator.CompetencyName, competency.indicator.LevelName, competency.indicator.LevelColor }, competency => new { competency.indicator })
                        .Select(competencyGroup => new Competency
                        {
                            // Set competency details.
                            CompetencyName = competencyGroup.Key.CompetencyName,
                            LevelName = competencyGroup.Key.LevelName,
                            LevelColor = competencyGroup.Key.LevelColor,

                            // Set list of competency indicators.
                            Indicators = competencyGroup
                                .GroupBy(c => new { c.indicator.IndicatorId, c.indicator.IndicatorNumber, c.indicator.IndicatorName }, c => new { c })
                                .Select(indicatorGroup => new Indicator
                                {
                                    IsNAAnswer = indicatorGroup.FirstOrDefault().c.indicator.IsNAAnswer,
                                    IndicatorNumber = indicatorGroup.FirstOrDefault().c.indicator.IndicatorNumber,
                                    Notes = indicatorGroup.FirstOrDefault().c.indicator.Notes,
                                    Score = indicatorGroup.FirstOrDefault().c.indicator.Score,
                                    IndicatorName = indicatorGroup.FirstOrDefault().c.indicator.IndicatorName
                                })
                                .OrderBy(x => x.IndicatorNumber)
                                .ToList()
                        })
                        .OrderBy(c => c.CompetencyName)
                        .ToList()
                })
                .ToList());
        }
    }
}
