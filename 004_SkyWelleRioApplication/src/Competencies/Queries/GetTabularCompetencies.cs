/*
 * Builds a table of one property's active competencies, each with its active proficiency levels
 * and their indicators, in answer to a MediatR query. Query carries the property id, an
 * alternate-names flag and an optional search text. Handler first reads cluster preferences and
 * the property's own preferences, either of which can end the call with an Error result. It then
 * projects competencies joined to proficiency levels, optionally left-joins categories, applies
 * the search filter and returns the rows sorted by category order and then by name. Data rows can
 * be turned into CompetencyTabularDTO for callers that need plain int ids.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using ProficiencyLevel = Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel;

namespace Sky.WelleRio.Application.Competencies.Queries;

public static class GetTabularCompetencies
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; set; }

        public bool DisplayAlternateNames { get; set;  }



        public string Search { get; private set; }

        /// <summary>
        /// The constructor is private, so Create is the only way to build a Query.
        /// </summary>
        private Query(Id propertyId, bool displayAlternateNames, string search)
        {
            this.PropertyId = propertyId;
            this.DisplayAlternateNames = displayAlternateNames;
            this.Search = search;
        }
        /// <summary>
        /// Nothing is validated here; Search may be null or whitespace, and Handler treats either
        /// as no filter.
        /// </summary>
        public static GetTabularCompetencies.Query Create(Id propertyId, bool displayAlternateNames, string search)
        {
            return new GetTabularCompetencies.Query(propertyId, displayAlternateNames, search);
        }
    }

    public sealed class Data
    {
        public Id PropertyId { get; set; }

        public Id CompetencyId { get; set; }

        public string? CompetencyName { get; set; }

        public string? CategoryName { get; set; }

        public List<ProficiencyLevelTabularDTO> ProficiencyLevels { get; set; } = new List<ProficiencyLevelTabularDTO>();

        public Id CategoryId { get; set; }

        public int CategoryOrder { get; set; }

        public string? Description { get; set; }




        /// <summary>
        /// Id values are converted to int through explicit casts. CategoryId and CategoryOrder are
        /// not carried over, and the ProficiencyLevels list is assigned by reference rather than
        /// copied.
        /// </summary>
        public CompetencyTabularDTO ToCompetencyTabularDTO()
        {
            return new CompetencyTabularDTO
            {
                PropertyId = (int)PropertyId,
                CompetencyId = (int)CompetencyId,
                CompetencyName = CompetencyName,
                CategoryName = CategoryName,
                Description = Description,
                ProficiencyLevels = ProficiencyLevels
            };
        }
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        /// <summary>
        /// Read-only repositories supply competencies, categories, proficiency levels and
        /// properties; GetClusterPreferences supplies the cluster-wide alternate-name setting.
        /// </summary>
        private IReadOnlyRepository<Competency> _competencyReadRepo;
        private IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<Competency> competencyReadRepo, IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo, GetClusterPreferences getClusterPreferences, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo)
        {
            _competencyReadRepo = competencyReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
        }

        /// <summary>
        /// Runs synchronously and wraps every outcome, success or Error, in a completed Task.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var propertyPreferencesPKSpec = new PropertyPKSpecification(query.PropertyId);

            var clusterPreferencesResult = _getClusterPreferences.GetData();

            // A failed preferences lookup is passed straight back, so no repository is queried.
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

            // Alternate names need both the caller's flag and the cluster setting. For example, a
            // request with the flag true under a cluster setting of false still gets primary
            // names. Even when enabled, each alternate name is used only if it is non-blank.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var propertyResult = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();

            // A missing property yields a NotFound error that carries the requested id.
            if (propertyResult.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("property", "property", (int)query.PropertyId));

            // This property preference decides below whether categories are joined and whether
            // CategoryName is filled in.
            var useCompetencyCategory = propertyResult.Value.PropertyPreferences.UseCompetencyCategory;
            var competencies = _competencyReadRepo.Find(new CompetencyPKSpecificationWithProficiencyLevels(query.PropertyId));
            var proficiencyLevelsQuery = _proficiencyLevelReadRepo.GetAll();
            // Inactive competencies are dropped. CategoryOrder starts at 1 so that, when
            // categories are not joined, every row shares the same order and sorting falls back to
            // the name. Levels are matched on both PropertyId and level id, then narrowed to the
            // current competency's active links. They are sorted by LevelNumber, and each level's
            // indicators are sorted by IndicatorNumber.
            var test = competencies.Where(competency => competency.IsActive)
                    .Select(competency => new Data
                    {
                        PropertyId = competency.PropertyId,
                        CompetencyId = competency.CompetencyId,
                        CategoryOrder = 1, //assignning 1 as default value for category order
                        CompetencyName = useAlternateNames && !string.IsNullOrWhiteSpace(competency.CompetencyNameAlternate) ? competency.CompetencyNameAlternate : competency.CompetencyName,
                        CategoryId = competency.CategoryId,
                        Description = competency.Description,
                        ProficiencyLevels = competency.CompetencyProficiencyLevels
                        .Join(
                            proficiencyLevelsQuery,
                            competencylevel => new { competencylevel.PropertyId, LevelId = competencylevel.ProficiencyLevelId },
                            level => new { level.PropertyId, level.LevelId },
                            (competencylevel, level) => new { competencylevel, level }
                        )
                        .Where(h => h.competencylevel.PropertyId == competency.PropertyId && h.competencylevel.CompetencyId == competency.CompetencyId && h.competencylevel.IsActive)
                        .OrderBy(h => h.level.LevelNumber)
                        .Select(h => new ProficiencyLevelTabularDTO
                        {
                            ProficiencyLevelName = useAlternateNames && !string.IsNullOrWhiteSpace(h.level.LevelNameAlternate) ? h.level.LevelNameAlternate : h.level.LevelName,
                            Color = h.level.Color.HexCode,
                            HasEqualWeightIndicators = h.competencylevel.HasEqualWeightIndicators,
                            Indicators = h.competencylevel.Indicators.Select(i => new IndicatorTabularDTO
                            {
                                IndicatorNumber = i.IndicatorNumber,
                                IndicatorName = useAlternateNames && !string.IsNullOrWhiteSpace(i.IndicatorNameAlternate) ? i.IndicatorNameAlternate : i.IndicatorName,
                                Weight = i.Weight
                            }).OrderBy(i => i.IndicatorNumber).ToList()
                        }).ToList()
                    });

            // When categories are not in use, CategoryName stays null and CategoryOrder stays 1.
            if (useCompetencyCategory)
            {
                // GroupJoin followed by SelectMany with DefaultIfEmpty acts as a left join, so a
                // competency with no matching category is kept. Such a row keeps CategoryOrder 1
                // and gets a null CategoryName, while a match with CategoryOrder 3 sorts as 3.
                // Every other field is copied from the earlier projection.
                test = test.GroupJoin(
                    _competencyCategoryReadRepo.GetAll(),
                    outerPk => new { outerPk.PropertyId, outerPk.CategoryId },
                    innerPk => new { innerPk.PropertyId, innerPk.CategoryId },
                    (c, compeCate) => new { c, compeCate })
                    .SelectMany(h => h.compeCate.DefaultIfEmpty(), (heir, competencyCategory) => new Data
                    {
                        PropertyId = heir.c.PropertyId,
                        CompetencyId = heir.c.CompetencyId,
                        CompetencyName = heir.c.CompetencyName,
                        CategoryId = heir.c.CategoryId,
                        CategoryOrder = competencyCategory != null ? competencyCategory.CategoryOrder : heir.c.CategoryOrder,
                        CategoryName = useCompetencyCategory && heir.c.CategoryId != null && competencyCategory != null ?
                            (useAlternateNames && !string.IsNullOrWhiteSpace(competencyCategory.CategoryNameAlternate) ?
                              competencyCategory.CategoryNameAlternate : competencyCategory.CategoryName) : null,
                        Description = heir.c.Description,
                        ProficiencyLevels = heir.c.ProficiencyLevels
                    });
            }

            // A blank or null search skips filtering entirely.
            if (!string.IsNullOrWhiteSpace(query.Search))
            {
                // A row matches if the text appears in its competency name, its category name
                // (only when categories are used), its description, or any of its level or
                // indicator names. Those names are already the alternate or primary forms chosen
                // above.
                test = test.Where(c => c.CompetencyName.Contains(query.Search) ||
                                (useCompetencyCategory && c.CategoryName != null && c.CategoryName.Contains(query.Search)) ||
                                (c.Description != null && c.Description.Contains(query.Search)) ||
                                c.ProficiencyLevels.Any(l => l.ProficiencyLevelName.Contains(query.Search) || l.Indicators.Any(i => i.IndicatorName.Contains(query.Search)))
                            );
            }

            // Rows are sorted by category order, then by the displayed competency name. Without
            // categories every order is 1, so the list is effectively sorted by name alone.
            var result = test.OrderBy(c => c.CategoryOrder).ThenBy(c => c.CompetencyName).ToList();

            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
