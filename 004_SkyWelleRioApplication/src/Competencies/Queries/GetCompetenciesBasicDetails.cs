/*
 * Returns the id and display name of each competency of a property, optionally filtered by active
 * state and sorted by name. The handler reads cluster preferences first, and a failure there
 * becomes the returned result before the repository is queried. Alternate names are shown only
 * when the query asks for them and the preferences allow them, and then only for competencies
 * whose alternate name is not blank. Results come back as Data items, which can be converted into
 * CompetencyBasicDetailsDTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Competencies.Queries;

public static class GetCompetenciesBasicDetails
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, bool? isActive, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            IsActive = isActive;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public bool? IsActive { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// The private constructor leaves Create as the only way to build a Query, and the private
        /// setters keep its values fixed afterwards.
        /// </summary>
        public static Query Create(Id propertyId, bool? isActive, bool displayAlternateNames)
        {
            return new Query(propertyId, isActive, displayAlternateNames);
        }
    }

    public sealed class Data
    {
        /// <summary>
        /// Uses Id's explicit conversion to int and relies on both properties being set, as the
        /// handler does for every item it builds.
        /// </summary>
        public CompetencyBasicDetailsDTO ToCompetenciesBasicDetailsDTO()
        {
            return new CompetencyBasicDetailsDTO
            {
                CompetencyId = (int)CompetencyId!,
                CompetencyName = CompetencyName!
            };
        }

        public Id CompetencyId { get; set; } = null!;
        public string CompetencyName { get; set; } = null!;
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Competency> competencyReadRepo,
            IReadOnlyRepository<CompetencyIndicator> competencyIndicatorReadRepo,
            IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _competencyReadRepo = competencyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            ISpecification<Competency> specification = new CompetencyByPropertySpecification(query.PropertyId);

            // Preferences are read before any query is built, so if reading them fails, that Error
            // is returned as the failed Result and the competency repository is never used.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

            // Both flags must be true: a query asking for alternate names gets the normal names
            // when the cluster preference is off.
            bool useAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var competenciesQuery = _competencyReadRepo.Find(specification);

            var existingCompetencies = competenciesQuery
                .Where(competency => !query.IsActive.HasValue || competency.IsActive == query.IsActive)
                .Select(competency => new Data
                {
                    CompetencyId = competency.CompetencyId,
                    CompetencyName = useAlternateNames && !string.IsNullOrWhiteSpace(competency.CompetencyNameAlternate) ?
                    competency.CompetencyNameAlternate : competency.CompetencyName
                });

            // Sorting runs on the projected name, so the order follows the names shown; a
            // competency named "Alpha" with the alternate name "Zeta" sorts last when alternate
            // names are used. ToList materializes the results here.
            var orderedCompetencies = existingCompetencies.OrderBy(c => c.CompetencyName).ToList();

            // The work is synchronous, so the list is wrapped as a successful Result in a
            // completed Task.
            return Task.FromResult<Result<List<Data>, Error>>(orderedCompetencies);
        }
    }
}
