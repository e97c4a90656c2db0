/*
 * Builds the view of one competency inside one appraisal section: the section title, the
 * competency name, the proficiency level its answers point to with that level's name and colour,
 * and the indicators answered at that level. Handler receives the Query inside a QueryEnvelope and
 * reads the cluster preferences first. It then checks that the appraisal and section exist and
 * loads the answers, competency, level and indicators. From these it fills a Data, which
 * ToCompetencyDTO maps to the outgoing contract. Every lookup is scoped by PropertyId, and each
 * missing piece ends the query early with a NotFound error instead of a partial result.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.ViewResult.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.ComponentModel.DataAnnotations;
using CompetencyDTO = Sky.WelleRio.Application.Appraisals.ViewResult.Contracts.CompetencyDTO;

namespace Sky.WelleRio.Application.Appraisals.Queries;
public static class GetAppraisalCompetencyIndicators
{
    /// <summary>
    /// Carries the keys of the competency to show; the constructor is private, so Create is the
    /// only way to build one, though every property stays settable afterwards.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, NetCore.Exception.Error>>
    {
        private Query(Id propertyId, Id appraisalId, int sectionNumber, Id competencyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            SectionNumber = sectionNumber;
            CompetencyId = competencyId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; set; }
        public Id AppraisalId { get; set; }
        public int SectionNumber { get; set; }
        public Id CompetencyId { get; set; }
        public bool DisplayAlternateNames { get; set; }
        public static Query Create(Id propertyId, Id appraisalId, int sectionNumber, Id competencyId, bool displayAlternateNames)
        {
            return new Query(propertyId, appraisalId, sectionNumber, competencyId, displayAlternateNames);
        }


    }
    /// <summary>
    /// Result shape of the handler; its names are already resolved to primary or alternate text, so
    /// ToCompetencyDTO only copies fields across.
    /// </summary>
    public sealed class Data
    {
        public string SectionTitle { get; set; }
        public string CompetencyName { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; }
        public string LevelColor { get; set; }
        public List<IndicatorDTO> Indicators { get; set; }
        public CompetencyDTO ToCompetencyDTO()
        {
            return new CompetencyDTO
            {
                LevelColor = LevelColor,
                CompetencyName = CompetencyName,
                LevelId = LevelId,
                LevelName = LevelName,
                SectionTitle = SectionTitle,
                Indicators = Indicators,
            };
        }
    }
    /// <summary>
    /// Resolves one Query into Data, reading only through read-only repositories.
    /// </summary>
    public sealed class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<Data, NetCore.Exception.Error>>, Result<Data, NetCore.Exception.Error>>
    {
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalSection> _appraisalSectionReadRepo;
        private readonly IReadOnlyRepository<Domain.Appraisals.Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
        private readonly IReadOnlyRepository<Domain.Competencies.Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Domain.Competencies.CompetencyIndicator> _indicatorReadRepo;
        /// <summary>
        /// Supplies the cluster-wide preferences, whose UseAlternateNames flag decides whether
        /// alternate names may be shown at all.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(
            IReadOnlyRepository<Domain.Appraisals.AppraisalSection> appraisalSectionReadRepo,
            IReadOnlyRepository<Domain.Appraisals.Appraisal> appraisalReadRepo,
            IReadOnlyRepository<Domain.Appraisals.AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo,
            IReadOnlyRepository<Domain.Competencies.Competency> competencyReadRepo,
            IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> proficiencyLevelReadRepo,
            IReadOnlyRepository<Domain.Competencies.CompetencyIndicator> indicatorReadRepo,
            GetClusterPreferences getClusterPreferences
            )
        {
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _indicatorReadRepo = indicatorReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Runs synchronously and wraps the outcome in a completed task, as the methods query does.
        /// </summary>
        public Task<Result<Data, NetCore.Exception.Error>> Handle(QueryEnvelope<Query, Result<Data, NetCore.Exception.Error>> request, CancellationToken cancellationToken)
        {
            // Each early return below wraps its Error in an already completed task, so missing
            // records come back as a failed Result, not as an exception.
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            // A preferences failure is passed through unchanged before any repository is read.
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<Data, NetCore.Exception.Error>>(clusterPreferences.Error);
            // Alternate names are used only when the caller asks for them and the cluster allows
            // them; if either is false, every name below uses its primary text. Even when true,
            // each name falls back to the primary one when its alternate is null or whitespace.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The appraisal is loaded only to confirm it exists in the property; none of its
            // fields feed the result. The NotFound key joins both ids with a dash.
            var appraisal = _appraisalReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.AppraisalId == query.AppraisalId)
                .TryFirst();
            if (appraisal.HasNoValue)
                return Task.FromResult<Result<Data, NetCore.Exception.Error>>(NetCore.Exception.Error.NotFound("Appraisal", "Appraisal", $"{query.PropertyId}-{query.AppraisalId}"));

            // The section is matched by its number within the appraisal.
            var section = _appraisalSectionReadRepo.GetAll()
                .Where(s => s.PropertyId == query.PropertyId && s.AppraisalId == query.AppraisalId && s.SectionNumber == query.SectionNumber)
                .TryFirst();
            if (section.HasNoValue)
                return Task.FromResult<Result<Data, NetCore.Exception.Error>>(NetCore.Exception.Error.NotFound("AppraisalSection", "AppraisalSection", query.SectionNumber));

            // The answers of the competency in this section carry its level and indicators.
            var answers = _appraisalIndicatorAnswerReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.AppraisalId == query.AppraisalId
                    && a.SectionNumber == query.SectionNumber && a.CompetencyId == query.CompetencyId)
                .OrderBy(a => a.IndicatorNumber)
                .ToList();
            var competency = _competencyReadRepo.GetAll()
                .Where(c => c.PropertyId == query.PropertyId && c.CompetencyId == query.CompetencyId)
                .TryFirst();
            // No answers and no competency are reported the same way, so a competency that exists
            // but has no answers in this section is NotFound too.
            if (answers.Count == 0 || competency.HasNoValue)
                return Task.FromResult<Result<Data, NetCore.Exception.Error>>(NetCore.Exception.Error.NotFound("Competency", "Competency", query.CompetencyId));

            // The level comes from the first answer after ordering by IndicatorNumber: for answers
            // numbered 3, 1 and 2, the one numbered 1 decides it, and answers pointing at other
            // levels do not change it.
            var levelId = answers.First().ProficiencyLevelId;
            var level = _proficiencyLevelReadRepo.GetAll()
                .Where(l => l.PropertyId == query.PropertyId && l.LevelId == levelId)
                .TryFirst();
            if (level.HasNoValue)
                return Task.FromResult<Result<Data, NetCore.Exception.Error>>(NetCore.Exception.Error.NotFound("ProficiencyLevel", "ProficiencyLevel", levelId));

            // Only indicators defined for this competency at the chosen level are loaded, which
            // decides which answers survive the join below.
            var indicators = _indicatorReadRepo.GetAll()
                .Where(i => i.PropertyId == query.PropertyId && i.CompetencyId == query.CompetencyId && i.ProficiencyLevelId == levelId)
                .ToList();

            // Indicators come from an inner join of answers with those indicators on IndicatorId:
            // an answer whose indicator is not defined at this level is dropped, and the join
            // keeps the answers' order, so the list stays sorted by IndicatorNumber. Score, notes
            // and the NA flag come from the answer; the name and whether NA is accepted come from
            // the indicator. LevelColor is null when the level has no colour.
            var data = new Data
            {
                SectionTitle = isUseAlternateNames && !string.IsNullOrWhiteSpace(section.Value.SectionTitleAlternate) ? section.Value.SectionTitleAlternate : section.Value.SectionTitle,
                CompetencyName = isUseAlternateNames && !string.IsNullOrWhiteSpace(competency.Value.CompetencyNameAlternate) ? competency.Value.CompetencyNameAlternate : competency.Value.CompetencyName,
                LevelId = (int)level.Value.LevelId,
                LevelName = isUseAlternateNames && !string.IsNullOrWhiteSpace(level.Value.LevelNameAlternate) ? level.Value.LevelNameAlternate : level.Value.LevelName,
                LevelColor = level.Value.Color?.HexCode,
                Indicators = answers
                    .Join(indicators, a => a.IndicatorId, i => i.IndicatorId, (a, i) => new IndicatorDTO
                    {
                        IndicatorId = (int)i.IndicatorId,
                        IndicatorNumber = a.IndicatorNumber,
                        IndicatorName = isUseAlternateNames && !string.IsNullOrWhiteSpace(i.IndicatorNameAlternate) ? i.IndicatorNameAlternate : i.IndicatorName,
                        Notes = a.Notes,
                        IsNAAnswer = a.IsNA,
                        AcceptNAAnswer = i.AcceptNAAnswer,
                        Score = a.Score
                    })
                    .ToList()
            };

            return Task.FromResult<Result<Data, NetCore.Exception.Error>>(data);
        }
    }


}
