/*
 * For one numbered section of one appraisal, reports each answered competency and whether it is
 * complete. The handler reads the cluster preferences, checks that the section exists, loads that
 * section's indicator answers and the property's competencies that those answers refer to. It then
 * groups the answers by competency, joins the groups with the competencies and sorts by the name
 * shown. Data.ToCompetenciesProgressDTO maps each row to the progress contract.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Competency = Sky.WelleRio.Domain.Competencies.Competency;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetApprisalCompetencies
{
    /// <summary>
    /// Unlike the other queries, its properties have public setters, so values can change after
    /// Create.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, Id appraisalId, int sectionNumber, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            DisplayAlternateNames = displayAlternateNames;
            SectionNumber = sectionNumber;
        }

        public Id PropertyId { get; set; }
        public Id AppraisalId { get; set; }
        public int SectionNumber { get; set; }
        public bool DisplayAlternateNames { get; set; }

        public static Query Create(Id propertyId, Id appraisalId, int sectionNumber, bool displayAlternateNames) => new Query(propertyId, appraisalId, sectionNumber, displayAlternateNames);
    }

    public sealed class Data
    {
        public int CompetencyId { get; set; }
        public string CompetencyName { get; set; }
        public Boolean Completed { get; set; }


        /// <summary>
        /// Completed is passed on as IsCompleted.
        /// </summary>
        public CompetencyProgressDTO ToCompetenciesProgressDTO()
        {
            return new CompetencyProgressDTO
            {
                CompetencyId = CompetencyId,
                CompetencyName = CompetencyName,
                IsCompleted = Completed
            };
        }
    }

    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
        private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo, IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo, IReadOnlyRepository<Competency> competencyReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Only whether the section exists matters here. A missing section gives NotFound keyed
            // by appraisal id and section number joined with a dash, for example "12-3".
            var section = _appraisalSectionReadRepo.GetAll()
                .Where(s => s.PropertyId == query.PropertyId && s.AppraisalId == query.AppraisalId && s.SectionNumber == query.SectionNumber)
                .TryFirst();
            if (section.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("AppraisalSection", "AppraisalSection", $"{query.AppraisalId}-{query.SectionNumber}"));

            // Answers are filtered by the same three keys as the section and loaded into memory
            // for grouping.
            var answers = _appraisalIndicatorAnswerReadRepo.GetAll()
                .Where(a => a.PropertyId == query.PropertyId && a.AppraisalId == query.AppraisalId && a.SectionNumber == query.SectionNumber)
                .ToList();
            // Repeated ids are removed; a section with no answers gives an empty id list and, in
            // turn, an empty result.
            var competencyIds = answers.Select(a => a.CompetencyId).Distinct().ToList();
            // Limited to the property and to the answered ids, so competencies that were not
            // answered in this section are not loaded.
            var competencies = _competencyReadRepo.GetAll()
                .Where(c => c.PropertyId == query.PropertyId && competencyIds.Contains(c.CompetencyId))
                .ToList();

            // A competency is completed when every one of its indicators has a score, a score
            // scale or is marked not applicable, as Assess counts an answered indicator.
            var result = answers
                .GroupBy(a => a.CompetencyId)
                .Join(competencies, g => g.Key, c => c.CompetencyId, (g, c) => new Data
                {
                    CompetencyId = (int)c.CompetencyId,
                    CompetencyName = isUseAlternateNames && !string.IsNullOrWhiteSpace(c.CompetencyNameAlternate) ? c.CompetencyNameAlternate : c.CompetencyName,
                    Completed = g.All(a => a.Score != null || a.ScoreScaleId != null || a.IsNA)
                })
                .OrderBy(d => d.CompetencyName)
                .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
