using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.DataManagement.Model.ValueObjects;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Repository.Specification.Interfaces;
using Sky.NetCore.Repository.Specification.v1;
using Competency = Sky.WelleRio.Application.Appraisals.Contracts.Competency;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Application.Appraisals.Queries;

/// <summary>
/// Read-side query that returns an appraisal's answered indicators for one section, grouped into
/// category, then competency and level, then indicator.
/// </summary>
public static class GetAppraisalCompetenciesByCategory
{
    /// <summary>
    /// Filters are fixed once created; the constructor is private so Create is the only way to
    /// build one.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id AppraisalId { get; private set; }
        public int SectionNumber { get; private set; }
        /// <summary>
        /// When null, indicators from every category in the section are included; the same holds
        /// for CompetencyId.
        /// </summary>
        public Id? CategoryId { get; private set; }
        public Id? CompetencyId { get; private set; }
        /// <summary>
        /// Alternate names are used per entity only when its alternate name is non-empty; otherwise
        /// the normal name is kept.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }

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
    /// One display block per category; Competencies is already ordered by name when produced by the
    /// handler.
    /// </summary>
    public sealed class Data
    {
        public string CompetencyCategoryName { get; set; }
        public List<Competency> Competencies { get; set; }

        /// <summary>
        /// Passes the same Competencies list rather than a copy, so changes through either object
        /// show in both.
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
    /// Builds the whole result in memory after one joined query; no step returns a failure, so the
    /// result is always Success.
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

        /// <summary>
        /// An unknown or deleted appraisal, or one with no answers in the section, yields an empty
        /// list rather than an error.
        /// </summary>
        public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            // Only answers whose indicator matches the section and the optional filters survive
            // the join on IndicatorId. Every row is also paired with each alive proficiency level,
            // because the level source has no join condition. For example, 3 answers and 4 alive
            // levels give 12 rows.
            var rows = await (from appraisal in _appraisalReadRepo.Query(m => m.DataState == DataState.Alive && m.Id == request.Envelope.AppraisalId)
                    from answersList in _appraisalIndicatorAnswerReadRepo.Query(m => m.AppraisalId == appraisal.Id && m.DataState == DataState.Alive)
                        .Select(m => new
                        {
                            m.IndicatorId,
                            m.Score,
                            m.Notes,
                            m.IsNAAnswer
                        })
                    from indicator in _indicatorReadRepo.Query(m => m.SectionNumber == request.Envelope.SectionNumber &&
                                                                    (request.Envelope.CategoryId == null || m.CompetencyCategoryId == request.Envelope.CategoryId) &&
                                                                    (request.Envelope.CompetencyId == null || m.CompetencyId == request.Envelope.CompetencyId))
                        .Select(m => new
                        {
                            m.Id,
                            m.Number,
                            Name = request.Envelope.DisplayAlternateNames && !string.IsNullOrEmpty(m.AlternateArabicNameTranslation) ? m.AlternateArabicNameTranslation : m.NameTranslation,
                            IndicatorDescription = request.Envelope.DisplayAlternateNames && !string.IsNullOrEmpty(m.AlternateArabicNameTranslation) ? m.AlternateArabicDescriptionTranslation : m.DescriptionTranslation,
                            m.MaxResultScore,
                            m.CompetencyId,
                            m.CompetencyCategoryId
                        })
                    from competency in _competencyReadRepo.Query(m => m.Id == indicator.CompetencyId)
                        .Select(m => new
                        {
                            m.Id,
                            Name = request.Envelope.DisplayAlternateNames && !string.IsNullOrEmpty(m.AlternateArabicNameTranslation) ? m.AlternateArabicNameTranslation : m.NameTranslation
                        })
                    from category in _competencyCategoryReadRepo.Query(m => m.Id == indicator.CompetencyCategoryId)
                        .Select(m => new
                        {
                            m.Id,
                            m.Ordering,
                            Name = request.Envelope.DisplayAlternateNames && !string.IsNullOrEmpty(m.AlternateArabicNameTranslation) ? m.AlternateArabicNameTranslation : m.NameTranslation
                        })
                    from platformLevel in _proficiencyLevelReadRepo.Query(m => m.DataState == DataState.Alive)
                        .Select(m => new
                        {
                            m.Id,
                            Name = request.Envelope.DisplayAlternateNames && !string.IsNullOrEmpty(m.AlternateArabicNameTranslation) ? m.AlternateArabicNameTranslation : m.NameTranslation,
                            m.Color,
                            m.Ordering,
                        })
                    where indicator != null && platformLevel != null && answersList.IndicatorId == indicator.Id
                    select new
                    {
                        // Indicator description follows the indicator name's choice: the alternate
                        // description is taken only when the alternate name is non-empty, even if
                        // the alternate description itself is empty.
                        IndicatorId = indicator.Id,
                        IndicatorNumber = indicator.Number,
                        IndicatorName = indicator.Name,
                        indicator.IndicatorDescription,
                        indicator.MaxResultScore,
                        indicator.CompetencyId,
                        CompetencyName = competency.Name,
                        indicator.CompetencyCategoryId,
                        CategoryName = category.Name,
                        CategoryOrder = category.Ordering,
                        PlatformLevelId = platformLevel.Id,
                        LevelName = platformLevel.Name,
                        PlatformLevelOrder = platformLevel.Ordering,
                        LevelColor = platformLevel.Color,
                        answersList.Notes,
                        answersList.Score,
                        answersList.IsNAAnswer
                    })
                .ToListAsync();

            // Categories are keyed by ordering and name, not id. Two categories sharing both
            // values are merged into one block, and ties in ordering keep the order in which the
            // query returned them.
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
                                    Score = (int?)indicatorGroup.FirstOrDefault().c.indicator.Score,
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
