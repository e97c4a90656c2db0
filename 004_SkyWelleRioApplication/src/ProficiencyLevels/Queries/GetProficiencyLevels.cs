/*
 * Lists the proficiency levels of one property, optionally filtered by a search text and always
 * ordered by level number. The handler reads the cluster preferences first and returns their error
 * if that fails. Otherwise it combines their alternate-name setting with the query's flag. It
 * loads the property's levels, projects each into Data with its chosen display name, and
 * materialises the list. The search filter then runs in memory over Data.SearchableText, and the
 * sorted result is returned as a success even when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.ProficiencyLevels.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ProficiencyLevels.Queries;

public static class GetProficiencyLevels
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Query(Id propertyId, bool displayAlternateNames, string search)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public string Search { get; private set; }
        public static Query Create(Id propertyId, bool displayAlternateNames, string search)
        {
            return new Query(propertyId, displayAlternateNames, search);
        }
    }

    public class Data
    {
        public Id PropertyId { get; set; } = null!;
        public Id LevelId { get; set; } = null!;
        public int LevelNumber { get; set; }
        public string LevelName { get; set; } = null!;
        public Color Color { get; set; } = null!;
        /// <summary>
        /// Number and name are joined without a separator, so level 2 named Expert gives "2Expert".
        /// A search for "2exp" therefore matches it, and a search for "2" also matches level 12.
        /// </summary>
        public string SearchableText()
        {
            return $"{LevelNumber}{LevelName}";
        }
        /// <summary>
        /// Color is read for its HexCode, so it must not be null when this runs.
        /// </summary>
        public ProficiencyLevelListDTO ToProficiencyLevelListDTO()
        {
            return new ProficiencyLevelListDTO
            {
                PropertyId = PropertyId,
                LevelId = LevelId,
                LevelNumber = LevelNumber,
                LevelName = LevelName,
                Color = Color.HexCode
            };
        }
    }

    public sealed class
        Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelsReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<ProficiencyLevel> proficiencyLevelsReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _proficiencyLevelsReadRepo = proficiencyLevelsReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;
            Result<ClusterPreferences, Error> clusterPreferenceResult = _getClusterPreferences.GetData();

            if (clusterPreferenceResult.IsFailure)
                return Task.FromResult(Result.Failure<List<Data>, Error>(clusterPreferenceResult.Error));

            // Alternate names apply only when both the query flag and the cluster preference are
            // true.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferenceResult.Value.UseAlternateNames;

            // The name is picked before the search runs, so with alternate names on the search
            // sees the alternate name. It falls back to LevelName when the alternate is null,
            // empty or whitespace.
            var q=_proficiencyLevelsReadRepo.GetAll()
                .Where(proficiencyLevel=>proficiencyLevel.PropertyId.Equals(query.PropertyId))
                .Select(proficiencyLevel=>new Data
                {
                    PropertyId = proficiencyLevel.PropertyId,
                    LevelId = proficiencyLevel.LevelId,
                    LevelName = useAlternateNames && !string.IsNullOrWhiteSpace(proficiencyLevel.LevelNameAlternate)?proficiencyLevel.LevelNameAlternate:proficiencyLevel.LevelName,
                    LevelNumber = proficiencyLevel.LevelNumber,
                    Color = proficiencyLevel.Color,
                });

            // ToList executes the repository query here, and every step after this works on
            // objects in memory.
            List<Data> data=q.ToList();

            // A null or empty search leaves the list unfiltered. Matching is ordinal and
            // case-insensitive, so "EXP" finds "2Expert".
            if (!string.IsNullOrEmpty(query.Search))
            {
                data = data.Where(d => d.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase))
                    .ToList();
            }

            // Sorting happens last, after filtering. OrderBy is stable, so levels that share a
            // number keep the order the repository returned.
            data = data.OrderBy(x => x.LevelNumber).ToList();

            // Finding no match is not an error, and an empty list is returned as a success.
            return Task.FromResult(Result.Success<List<Data>, Error>(data));
        }
    }
}
