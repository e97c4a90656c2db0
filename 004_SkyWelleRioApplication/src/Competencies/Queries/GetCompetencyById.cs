/*
 * Looks up one competency of one property and returns it as a Data record, or an Error when
 * something it needs is missing. Query carries the two ids and a caller flag. Handler takes the
 * Query out of a QueryEnvelope and builds the answer synchronously in GetData. GetData loads the
 * competency with its proficiency levels, then the cluster preferences, then the property with its
 * preferences, and stops at the first failure. Alternate names are used only when the caller flag
 * and the cluster preference are both on. The category is filled only when the property preference
 * enables it.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using ProficiencyLevel = Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel;

namespace Sky.WelleRio.Application.Competencies.Queries;

public static class GetCompetencyById
{
    /// <summary>
    /// The constructor is private, so instances come only from Create, and the two ids cannot be
    /// changed once set.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id propertyId,
            Id competencyId,
            bool displayAlternateNames)
        {
            PropertyId = propertyId;
            CompetencyId = competencyId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public Id CompetencyId { get; private set; }

        /// <summary>
        /// Unlike the ids, this flag stays settable after creation. It is only a request: GetData
        /// ANDs it with the cluster preference before any alternate name is chosen.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }

        public static Query Create(Id propertyId, Id competencyId, bool displayAlternateNames) =>
            new(propertyId, competencyId, displayAlternateNames);
    }


    public sealed class Data
    {
        public Id PropertyId { get; set; } = default!;
        public Id CompetencyId { get; set; } = default!;
        public string CompetencyName { get; set; } = default!;
        public string? CompetencyNameAlternate { get; set; }
        public string? Description { get; set; }
        public int? CategoryId { get; set; }
        public string? CategoryName { get; set; }
        public List<ProficiencyLevelDTO> ProficiencyLevels { get; set; } = default!;

        /// <summary>
        /// The ProficiencyLevels list is assigned by reference, so the DTO and this Data share one
        /// list, and a change to either shows in both.
        /// </summary>
        public Contracts.CompetencyDTO ToCompetencyDTO()
        {
            return new Contracts.CompetencyDTO
            {
                PropertyId = PropertyId,
                CompetencyName = CompetencyName,
                CompetencyNameAlternate = CompetencyNameAlternate,
                Description = Description,
                ProficiencyLevels = ProficiencyLevels,
                CategoryId = CategoryId,
                CategoryName = CategoryName
            };
        }
    }


    /// <summary>
    /// The handler holds only read-only repositories and the cluster preference reader. It never
    /// writes data, and each call rebuilds its answer from the repositories.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<CompetencyIndicator> _competencyIndicatorReadRepo;
        private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;

        public Handler(IReadOnlyRepository<Competency> competencyReadRepo,
            IReadOnlyRepository<CompetencyIndicator> competencyIndicatorReadRepo,
            IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
            GetClusterPreferences getClusterPreferences, IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, IReadOnlyRepository<Property> propertyReadRepo)
        {
            _competencyReadRepo = competencyReadRepo;
            _competencyIndicatorReadRepo = competencyIndicatorReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
            _propertyReadRepo = propertyReadRepo;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;
            
            // GetData does all its work synchronously, so its result is wrapped in a task that has
            // already completed.
            var result = GetData(query);
            
            return Task.FromResult(result);
        }

        private Result<Data, Error> GetData(Query query)
        {
            bool isUseAlternateNames;

            var compSpec = new CompetencyPKSpecificationWithProficiencyLevels(query.PropertyId, query.CompetencyId);
            // TryFirst turns the matches into a Maybe, and only the first match is used. The
            // specification also brings the proficiency levels that the indicator and level
            // projections below rely on.
            var competency = _competencyReadRepo.Find(compSpec).TryFirst();
            if (competency.HasNoValue)
                return Error.NotFound("Competency", "Competency", $"{query.PropertyId} - {query.CompetencyId}");

            // The cluster preferences are read only after the competency is found, so a missing
            // competency is reported as NotFound before any preference failure. A preference
            // failure is passed on unchanged.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return clusterPreferencesResult.Error;
            
            // For example, a caller flag of true with UseAlternateNames false gives false, and
            // every name then falls back to its primary value.
            isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var propertyMaybe = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();
            // This NotFound and the next one use the property id cast to int as the key, while the
            // competency error above uses the text of both ids.
            if (propertyMaybe.HasNoValue) return Error.NotFound("Property", "Property", (int)query.PropertyId);
            
            var preferences = propertyMaybe.Value.PropertyPreferences;
            // A property without preferences is reported as NotFound rather than being given
            // default preferences.
            if(preferences is null) return Error.NotFound("PropertyPreferences", "PropertyPreferences", (int)query.PropertyId);

            var isUseCompetencyCategory = preferences.UseCompetencyCategory;
          
            // Indicators from every proficiency level are flattened into one list here once, and
            // each level's projection below filters this list back down to its own indicators.
            List<CompetencyIndicator> indicators =
                competency.Value.CompetencyProficiencyLevels.SelectMany(x => x.Indicators).ToList();

            // The category is looked up only when the competency has a CategoryId and the property
            // uses categories. In every other case the category stays null.
            var competencyCategory = competency.Value.CategoryId != null && isUseCompetencyCategory ? _competencyCategoryReadRepo
                .Find(new CompetencyCategoryPKSpecification(competency.Value.PropertyId, competency.Value.CategoryId)).TryFirst() : null;

            // CategoryName prefers the alternate name only when alternate names are on and that
            // name is not blank. For example, with alternates on and a blank
            // CategoryNameAlternate, CategoryName is used. Proficiency levels are inner-joined
            // with all ProficiencyLevel rows on property and level id, so a competency level with
            // no matching row is dropped. The levels are ordered by LevelNumber, and each level's
            // indicators are matched on property, competency and level and sorted by
            // IndicatorNumber.
            var data = new Data()
            {
                PropertyId = competency.Value.PropertyId,
                CompetencyId = competency.Value.CompetencyId,
                CompetencyName = competency.Value.CompetencyName,
                CompetencyNameAlternate = competency.Value.CompetencyNameAlternate,
                Description = competency.Value.Description,
                CategoryId = isUseCompetencyCategory? (int?)competency.Value.CategoryId: null,
                CategoryName = competency.Value.CategoryId != null && isUseCompetencyCategory ? !isUseAlternateNames || string.IsNullOrWhiteSpace(competencyCategory.Value.CategoryNameAlternate) ? competencyCategory.Value.CategoryName : competencyCategory.Value.CategoryNameAlternate : null,
                ProficiencyLevels = competency.Value.CompetencyProficiencyLevels
                    .Join(
                        _proficiencyLevelReadRepo.GetAll(),
                        cpl => new { cpl.PropertyId, cpl.ProficiencyLevelId },
                        pl => new { pl.PropertyId, ProficiencyLevelId = pl.LevelId },
                        (cpl, pl) => new { cpl, pl })
                    .OrderBy(a => a.pl.LevelNumber)
                    .Select(a => new ProficiencyLevelDTO
                    {
                        ProficiencyLevelId = a.cpl.ProficiencyLevelId,
                        ProficiencyLevelName = isUseAlternateNames && !string.IsNullOrWhiteSpace(a.pl.LevelNameAlternate)
                            ? a.pl.LevelNameAlternate
                            : a.pl.LevelName,
                        Color = a.pl.Color.HexCode,
                        IsActive = a.cpl.IsActive,
                        HasEqualWeightIndicators = a.cpl.HasEqualWeightIndicators,
                        Indicators = indicators
                            .Where(ind =>
                                ind.PropertyId == a.cpl.PropertyId &&
                                ind.CompetencyId == a.cpl.CompetencyId &&
                                ind.ProficiencyLevelId == a.cpl.ProficiencyLevelId
                            )
                            .Select(ind => new IndicatorDTO
                            {
                                IndicatorId = ind.IndicatorId,
                                IndicatorNumber = ind.IndicatorNumber,
                                IndicatorName = ind.IndicatorName,
                                IndicatorNameAlternate = ind.IndicatorNameAlternate,
                                Weight = ind.Weight,
                                AcceptNAAnswer = ind.AcceptNAAnswer
                            })
                            .OrderBy(ind => ind.IndicatorNumber)
                            .ToList()
                    }).ToList()
            };

            // Data converts implicitly to a successful Result, just as the early returns convert
            // Error values into failed ones.
            return data;
        }
    }

}
