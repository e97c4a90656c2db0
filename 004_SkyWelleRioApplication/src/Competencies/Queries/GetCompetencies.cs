/*
 * Builds the sorted list of active competencies for one property, with each competency's count of
 * active proficiency levels and their indicators. The handler first reads cluster preferences and
 * then the property. If either is missing or fails, it returns a failure before any competency
 * query runs. When the property's preferences enable categories, it then joins category data,
 * orders the rows, materializes them and filters them in memory by the search text.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Competencies.Queries;

public static class GetCompetencies
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// The constructor is private, so callers outside the class build queries through Create.
        /// </summary>
        private Query(Id propertyId, bool displayAlternateNames, string search)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public Id PropertyId { get; set; }
        public bool DisplayAlternateNames { get; set; }
        public string Search { get; private set; }

        public static Query Create(Id propertyId, bool displayAlternateNames, string search)
        {
            return new Query(propertyId, displayAlternateNames, search);
        }
    }

    /// <summary>
    /// One result row. CategoryName stays null unless the category join runs.
    /// </summary>
    public sealed class Data
    {
        public Id PropertyId { get; set; } = null;
        public int IndicatorsCount { get; set; }
        public int LevelsCount { get; set; }
        public Id CompetencyId { get; set; } = null;
        public string CompetencyName { get; set; } = null;
        public string CategoryName { get; set; } = null;
        public Id CategoryId { get; set; }
        public int CategoryOrder { get; set; }

        /// <summary>
        /// Converts the Id values to int through explicit casts. CategoryId and CategoryOrder are
        /// not carried into the DTO.
        /// </summary>
        public CompetencyListDTO ToCompetencyListDTO()
        {
            return new CompetencyListDTO
            {
                PropertyId = (int)PropertyId,
                CompetencyId = (int)CompetencyId,
                CompetencyName = CompetencyName,
                CategoryName = CategoryName,
                IndicatorsCount = IndicatorsCount,
                LevelsCount = LevelsCount
            };
        }
    }

    public sealed class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        private IReadOnlyRepository<Competency> _competencyReadRepo;
        private IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;

        public Handler(
            IReadOnlyRepository<Competency> competencyReadRepo,
            GetClusterPreferences getClusterPreferences, IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo)
        {
            _competencyReadRepo = competencyReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
        }

        public Task<Result<List<Data>, Error>> Handle(
            QueryEnvelope<Query, Result<List<Data>, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;

            var propertyByIdSpec = new PropertyPKSpecification(query.PropertyId);
            var compByProperty = new CompetencyByPropertySpecification(query.PropertyId);

            var clusterPref = _getClusterPreferences.GetData();
            if (clusterPref.IsFailure)
                return Task.FromResult(Result.Failure<List<Data>, Error>(clusterPref.Error));

            // Alternate names apply only when both the query and the cluster preference allow
            // them. For example, a query set to true with a cluster preference of false yields
            // standard names.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPref.Value.UseAlternateNames;

            // TryFirst returns an empty Maybe when no property matches, which the next check turns
            // into a NotFound error carrying the requested id.
            var property = _propertyReadRepo
                .Find(new PropertyPkWithPreferencesSpecification(query.PropertyId))
                .TryFirst();

            if (property.HasNoValue)
                return Task.FromResult(
                    Result.Failure<List<Data>, Error>(
                        Error.NotFound(nameof(property), "property", (int)query.PropertyId)));

            // Read from the loaded property's preferences. This flag decides both whether the
            // category join runs and whether the search also matches category names.
            var useCompetencyCategory = property.Value.PropertyPreferences.UseCompetencyCategory;

            // The query stays deferred until ToList below. Levels are filtered to active ones
            // before both counts, so indicators under inactive levels are not counted. The
            // alternate name is used only when it is not blank; otherwise the standard name is
            // kept. Every row starts with CategoryOrder 1.
            var result = _competencyReadRepo
                .Find(compByProperty)
                .Where(c => c.IsActive)
                .Select(c => new
                {
                    c,
                    levels = c.CompetencyProficiencyLevels.Where(c => c.IsActive)
                })
                .Select(c => new Data
                {
                    PropertyId = c.c.PropertyId,
                    CompetencyId = c.c.CompetencyId,
                    CategoryId = c.c.CategoryId,
                    CategoryOrder = 1,
                    CompetencyName =
                        isUseAlternateNames && !string.IsNullOrWhiteSpace(c.c.CompetencyNameAlternate)
                            ? c.c.CompetencyNameAlternate
                            : c.c.CompetencyName,
                    LevelsCount = c.levels.Count(),
                    IndicatorsCount = c.levels
                        .SelectMany(x => x.Indicators)
                        .Count()
                });

            // The group join followed by DefaultIfEmpty acts as a left outer join on PropertyId
            // and CategoryId. A competency with no matching category keeps the order of 1 it was
            // given earlier.
            if (useCompetencyCategory)
                result =
                    from c in result
                    join competencyCategory in _competencyCategoryReadRepo.GetAll() on new { c.PropertyId, c.CategoryId }
                        equals new { competencyCategory.PropertyId, competencyCategory.CategoryId } into compeCate
                    from competencyCategory in compeCate.DefaultIfEmpty()
                    select new Data
                    {
                        // The select builds a new Data object, so every field from the first
                        // projection has to be copied here explicitly.
                        PropertyId = c.PropertyId,
                        CompetencyId = c.CompetencyId,
                        CompetencyName = c.CompetencyName,
                        CategoryId = c.CategoryId,
                        CategoryOrder = competencyCategory != null ? competencyCategory.CategoryOrder : c.CategoryOrder,
                        CategoryName =
                            isUseAlternateNames && !string.IsNullOrWhiteSpace(competencyCategory
                                .CategoryNameAlternate)
                                ? competencyCategory.CategoryNameAlternate
                                : competencyCategory.CategoryName,
                        LevelsCount = c.LevelsCount,
                        IndicatorsCount = c.IndicatorsCount
                    };

            // Rows are sorted by category order, then by name within each order. For example, rows
            // with orders 2 and 1 come out with order 1 first. Without categories, every order is
            // 1, so the sort is by name alone. ToList runs the query.
            var finalResult = result.OrderBy(c => c.CategoryOrder).ThenBy(c => c.CompetencyName)
                .ToList();

            // The search runs in memory after sorting, so the order is kept. It is a
            // case-insensitive substring match on the competency name. It also matches a non-null
            // category name, but only when categories are in use. A blank or whitespace-only
            // search returns every row.
            if (!string.IsNullOrWhiteSpace(query.Search))
                finalResult = finalResult.Where(c =>
                    c.CompetencyName.Contains(query.Search, StringComparison.OrdinalIgnoreCase) ||
                    (useCompetencyCategory && c.CategoryName != null 
                                           && c.CategoryName.Contains(query.Search, StringComparison.OrdinalIgnoreCase))).ToList();

            // All of the work is synchronous, so the result is wrapped in a completed task.
            return Task.FromResult(Result.Success<List<Data>, Error>(finalResult));
        }
    }
}
