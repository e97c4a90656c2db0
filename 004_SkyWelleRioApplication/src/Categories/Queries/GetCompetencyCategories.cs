/*
 * Lists the competency categories of one property, sorted by their order, and can show each
 * category's alternate name in place of its regular name. The handler reads cluster preferences
 * first, and if that read fails it returns the error without querying any categories. Alternate
 * names are used only when the query asks for them and the cluster preferences allow them. Even
 * then, a category whose alternate name is blank keeps its regular name. Each resulting Data row
 * can be mapped to a CompetencyCategoryListDTO.
 */
using MediatR;
using Sky.WelleRio.Application.Categories.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using NinjaNye.SearchExtensions;

namespace Sky.WelleRio.Application.Categories.Queries;

public static class GetCompetencyCategories
{
    /// <summary>
    /// The constructor is private, so a query can only be built through Create, and its properties
    /// cannot be changed after that.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        private Query(Id propertyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public static Query Create(Id propertyId, bool displayAlternateNames) => 
            new (propertyId, displayAlternateNames);
    }

    /// <summary>
    /// Carries only the name that was finally chosen. Unlike the single-category lookup, it has no
    /// separate alternate-name field.
    /// </summary>
    public sealed class Data
    {
        public Id PropertyId { get; set; } = null!;
        public Id CategoryId { get; set; } = null!;
        public string CategoryName { get; set; } = null!;
        public int CategoryOrder { get; set; }

        public CompetencyCategoryListDTO ToCompetencyCategoryListDTO() => new()
        {
            PropertyId = PropertyId,
            CategoryId = CategoryId,
            CategoryOrder = CategoryOrder,
            CategoryName = CategoryName,
            
        };

    }



    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Preferences are read before the repository, so a failed preference read stops the
            // handler before any category query runs.
            var clusterPreferences = _getClusterPreferences.GetData();

            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Both flags must be true. For example, DisplayAlternateNames true with
            // UseAlternateNames false yields regular names for every category.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // A property with no categories gives an empty list, which is returned as a success,
            // not as an error. A category with alternate name "  " and regular name "Core" is
            // shown as "Core".
            var dataList = _competencyCategoryReadRepo.Find(new CompetencyCategoryByPropertySpecification(query.PropertyId))
                                                 .OrderBy(c => c.CategoryOrder)
                                                 .Select(c => new Data
                                                 {
                                                     PropertyId = c.PropertyId,
                                                     CategoryId = c.CategoryId,
                                                     CategoryOrder = c.CategoryOrder,
                                                     CategoryName = isUseAlternateNames && !string.IsNullOrWhiteSpace(c.CategoryNameAlternate)
                                                                         ? c.CategoryNameAlternate
                                                                         : c.CategoryName
                                                 })
                                                 .ToList();
            // All the work runs synchronously, so the list is wrapped in a completed task and
            // converted implicitly into a success result.
            return Task.FromResult<Result<List<Data>, Error>>(dataList);
        }
    }



}
