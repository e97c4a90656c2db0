/*
 * Looks up one proficiency level of a property by its level number and returns its id, display
 * name and colour, or an error. The handler first loads the cluster preferences and stops with
 * their error if that fails. Otherwise it combines them with the query's flag to decide whether to
 * use alternate names. It then filters the property's levels to the requested number, projects the
 * first match into Data, and reports NotFound when none matches. Data can then be turned into the
 * basic-details DTO for output.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.ProficiencyLevels.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.ProficiencyLevels.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ProficiencyLevels.Queries;

public static class GetProficiencyLevelBasicDetailsByLevelNumber
{
    /// <summary>
    /// Immutable request that can only be built through Create, because the constructor is private
    /// and the setters are private too.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(
            Id propertyId,
            int levelNumber,
            bool displayAlternateNames)
        {
            PropertyId = propertyId;
            LevelNumber = levelNumber;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public int LevelNumber { get; private set; }
        public bool DisplayAlternateNames { get; private set;}
        /// <summary>
        /// The second argument is stored as LevelNumber, which is the value the handler compares
        /// against each level's number.
        /// </summary>
        public static Query Create(Id propertyId, int ruleNumber, bool displayAlternateNames)
        {
            return new Query(propertyId, ruleNumber, displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public Id PropertyId { get; set; } = null!;
        public Id LevelId { get; set; } = null!;
        public string LevelName { get; set; } = null!;
        public Color Color { get; set; } = null!;
        /// <summary>
        /// Copies the fields into the DTO and flattens Color to its HexCode, so Color must be set
        /// before this is called.
        /// </summary>
        public ProficiencyLevelsBasicDetailsDTO ToProficiencyLevelListDTO()
        {
            return new ProficiencyLevelsBasicDetailsDTO
            {
                PropertyId = PropertyId,
                LevelId = LevelId,
                LevelName = LevelName,
                Color = Color.HexCode

            };
        }
    }

    /// <summary>
    /// Handles the query synchronously, and every path returns an already completed task.
    /// </summary>
    public sealed class
        Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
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

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Preferences are read before any level lookup, so a preferences failure is returned
            // unchanged and the repository is never queried.
            Result<ClusterPreferences, Error> clusterPreferencesResult = _getClusterPreferences.GetData();

            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterPreferencesResult.Error));

            // The alternate-name flag is only on when both the caller and the organisation's
            // preferences ask for it.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // The display name is chosen per row: with alternate names on, a level whose alternate
            // name is null, empty or whitespace still shows its main LevelName, so an alternate of
            // "  " falls back.
            var q = _proficiencyLevelsReadRepo.Find(new ProficiencyLevelByPropertySpecification(query.PropertyId))
                .Where(proficiencyLevel=>proficiencyLevel.LevelNumber.Equals(query.LevelNumber))
                .Select(proficiencyLevel=>new Data
                {
                    PropertyId = proficiencyLevel.PropertyId,
                    LevelId = proficiencyLevel.LevelId,
                    LevelName = useAlternateNames && !string.IsNullOrWhiteSpace(proficiencyLevel.LevelNameAlternate)?proficiencyLevel.LevelNameAlternate:proficiencyLevel.LevelName,
                    Color = proficiencyLevel.Color,
                });

            // TryFirst yields an empty Maybe when nothing matches; if several levels share the
            // number, whichever the query returns first is used.
            var proficiencyLevel = q.TryFirst();

            // The not-found key joins the property id and the level number with " - ", so level 3
            // is reported as "<property id> - 3".
            if (proficiencyLevel.HasNoValue)
                return Task.FromResult(
                    Result.Failure<Data, Error>(Error.NotFound("ProficiencyLevel", "ProficiencyLevel",
                        $"{query.PropertyId} - {query.LevelNumber}")));

            return Task.FromResult(Result.Success<Data, Error>(proficiencyLevel.Value));
        }
    }
}
