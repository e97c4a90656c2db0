/*
 * Lists one property's categories in ascending order, reducing each to an id and a chosen display
 * name. The handler loads the cluster preferences first; if that fails, it returns that Error and
 * never reads categories. Alternate names are used only when the query asks for them, the
 * preference allows them, and the category's alternate name is not blank. Rows can be mapped to
 * the outward DTO through Data.
 */
using MediatR;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.CompetencyCategories.Contracts;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Exception;
using NinjaNye.SearchExtensions;

namespace Sky.WelleRio.Application.CompetencyCategories.Queries
{
    public class GetCompetencyCategoryBasicDetails
    {
        /// <summary>
        /// This is an immutable input built through Create. The alternate-name flag is only a
        /// request, because the cluster preference can still override it.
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

            public static Query Create(Id propertyId, bool displayAlternateNames)
            {
                return new Query(propertyId, displayAlternateNames);
            }
        }


        /// <summary>
        /// Represents one result row. CategoryName already holds whichever name was chosen.
        /// </summary>
        public sealed class Data
        {
            public Id CategoryId { get; set; } = null!;
            public string CategoryName { get; set; } = null!;

            public CompetencyCategoryBasicDetailsDTO ToCompetencyCategoryBasicDetailsDTO()
            {
                // CategoryId becomes a plain int through Id's explicit conversion.
                return new CompetencyCategoryBasicDetailsDTO
                {
                    CategoryId = (int)CategoryId,
                    CategoryName = CategoryName
                };
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _competencyCategoryReadRepo = competencyCategoryReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                Query p = request.Query;

                // Preferences are read before the repository, so a failure here skips the category
                // query entirely.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure) return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);
                // For example, if the query flag is true but the preference is false, this is
                // false, and every row keeps CategoryName.
                var isUseAlternateNames = p.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

                // Rows are sorted ascending by CategoryOrder. A category whose alternate name is
                // blank or only whitespace falls back to CategoryName, even when alternates are
                // switched on.
                List<Data> data = _competencyCategoryReadRepo.Find(new CompetencyCategoryByPropertySpecification(p.PropertyId))
                    .OrderBy(c => c.CategoryOrder)
                    .Select(c => new Data
                    {
                        CategoryId = c.CategoryId,
                        CategoryName = isUseAlternateNames && !string.IsNullOrWhiteSpace(c.CategoryNameAlternate) ? c.CategoryNameAlternate : c.CategoryName
                    })
                    .ToList();

                // Returns an already completed task, because all the work above runs
                // synchronously.
                return Task.FromResult<Result<List<Data>, Error>>(data);
            }
        }
    }
}
