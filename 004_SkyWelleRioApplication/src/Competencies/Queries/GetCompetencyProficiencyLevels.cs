/*
 * Lists the proficiency levels linked to one competency within one property, each with its level
 * number, id, display name and colour, sorted by level number. Callers build a Query through
 * Create, and Handler receives it wrapped in a QueryEnvelope. Handler first reads the cluster
 * preferences and stops with their error if that read fails. Otherwise it joins competency-level
 * links to level definitions, filters them, projects each row to Data and materialises the list.
 * Data can then be copied into a CompetencyProficiencyLevelDTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using ProficiencyLevel = Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel;

namespace Sky.WelleRio.Application.Competencies.Queries;

public static class GetCompetencyProficiencyLevels
{
    /// <summary>
    /// Immutable request: the constructor is private, so Create is the only way to build one.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id CompetencyId { get; private set; }
        /// <summary>
        /// Null skips the active filter and returns both active and inactive links; true or false
        /// keeps only links whose IsActive matches.
        /// </summary>
        public bool? IsActive { get; private set; }
        /// <summary>
        /// Only a request; alternate names are used only when the cluster preference also allows
        /// them.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }
        private Query(Id propertyId, Id competencyId, bool? isActive, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            CompetencyId = competencyId;
            IsActive = isActive;
            DisplayAlternateNames = displayAlternateNames;
        }
        public static Query Create(Id propertyId, Id competencyId, bool? isActive, bool displayAlternateNames)
        {
            return new Query(propertyId, competencyId, isActive, displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public int ProficiencyLevelNumber { get; set; }
        public Id ProficiencyLevelId { get; set; } = null!;
        public string ProficiencyLevelName { get; set; } = null!;
        public string ProficiencyLevelColor { get; set; } = null!;
        /// <summary>
        /// Copies all four fields one to one.
        /// </summary>
        public CompetencyProficiencyLevelDTO ToCompetencyProficiencyLevelDTO()
        {
            return new CompetencyProficiencyLevelDTO()
            {
                ProficiencyLevelId = ProficiencyLevelId,
                ProficiencyLevelNumber = ProficiencyLevelNumber,
                ProficiencyLevelName = ProficiencyLevelName,
                ProficiencyLevelColor = ProficiencyLevelColor
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        readonly IReadOnlyRepository<CompetencyProficiencyLevel> _competencyproficiencyLevelReadRepo = null!;
        readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo = null!;
        readonly GetClusterPreferences _getClusterPreferences = null!;

        public Handler(
            IReadOnlyRepository<CompetencyProficiencyLevel> competencyproficiencyLevelReadRepo,
            IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
            IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _competencyproficiencyLevelReadRepo = competencyproficiencyLevelReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            // On failure no repository query is built and the preference error becomes the result.
            if (clusterPreferencesResult.IsFailure) return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            // Both flags must be true, so a caller asking for alternate names still gets standard
            // names when the cluster preference is off.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var competencyProficiencyLevelQuery = _competencyproficiencyLevelReadRepo.GetAll();
            var proficiencyLevelQuery = _proficiencyLevelReadRepo.GetAll();

            // Inner join on PropertyId plus level id, so a link is paired only with a level
            // definition from the same property. A link with no matching definition is dropped,
            // and a link matching two definitions yields two rows.
            var data = competencyProficiencyLevelQuery
                .Join(proficiencyLevelQuery,
                    competencyProficiencyLevel => new { competencyProficiencyLevel.PropertyId, LevelId = competencyProficiencyLevel.ProficiencyLevelId },
                    proficiencyLevel => new { proficiencyLevel.PropertyId, LevelId = proficiencyLevel.LevelId },
                    (competencyProficiencyLevel, proficiencyLevel) => new { competencyProficiencyLevel = competencyProficiencyLevel, proficiencyLevel = proficiencyLevel })
                .Where(x => x.competencyProficiencyLevel.PropertyId == query.PropertyId
                && x.competencyProficiencyLevel.CompetencyId == query.CompetencyId
                && (!query.IsActive.HasValue || x.competencyProficiencyLevel.IsActive == query.IsActive))
                .Select(x => new Data
                {
                    ProficiencyLevelId = x.competencyProficiencyLevel.ProficiencyLevelId,
                    ProficiencyLevelNumber = x.proficiencyLevel.LevelNumber,
                    ProficiencyLevelName = useAlternateNames && !string.IsNullOrWhiteSpace(x.proficiencyLevel.LevelNameAlternate) ? x.proficiencyLevel.LevelNameAlternate: x.proficiencyLevel.LevelName,
                    ProficiencyLevelColor = x.proficiencyLevel.Color.HexCode
                }).OrderBy(x => x.ProficiencyLevelNumber).ToList();
            // The work above runs synchronously, so the list is returned as an already completed
            // task, converted into a success Result.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
