/*
 * Returns every proficiency level of one property with its id, display name, colour and level
 * number, sorted by level number. The handler reads the cluster preferences first and passes their
 * error through if that fails. It then uses them together with the query's flag to choose between
 * alternate and main names. The levels are filtered by property, projected into Data, loaded into
 * a list and ordered in memory. Data's DTO conversion leaves out LevelNumber, which here serves
 * only for the ordering.
 */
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

public static class GetProficiencyLevelsBasicDetails
{
    /// <summary>
    /// Immutable once built; Create simply forwards to the public constructor.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Query(
            Id propertyId,
            bool displayAlternateNames)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public static Query Create(Id propertyId, bool displayAlternateNames)
        {
            return new Query(propertyId, displayAlternateNames);
        }
    }

    public class Data
    {
        public Id PropertyId { get; set; } = null!;
        public Id LevelId { get; set; } = null!;
        public string LevelName { get; set; } = null!;
        public Color Color { get; set; } = null!;
        public int LevelNumber { get; set; }
        /// <summary>
        /// Converts to the basic-details DTO with Color flattened to its HexCode, so Color must be
        /// set or the read throws.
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

            // True only when the query asks for alternate names and the cluster preference allows
            // them.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferenceResult.Value.UseAlternateNames;

            // Each row falls back to LevelName when alternate names are off or when its alternate
            // name is null, empty or whitespace.
            var q = _proficiencyLevelsReadRepo.GetAll().Where(proficiencyLevel => proficiencyLevel.PropertyId.Equals(query.PropertyId))
                .Select(proficiencyLevel => new Data
                {
                    PropertyId = proficiencyLevel.PropertyId,
                    LevelId = proficiencyLevel.LevelId,
                    LevelName = useAlternateNames && !string.IsNullOrWhiteSpace(proficiencyLevel.LevelNameAlternate) ? proficiencyLevel.LevelNameAlternate : proficiencyLevel.LevelName,
                    Color = proficiencyLevel.Color,
                    LevelNumber =  proficiencyLevel.LevelNumber

                });

            // The query is executed here and then sorted in memory, ascending by LevelNumber. Ties
            // keep repository order because OrderBy is stable.
            List<Data> result = q.ToList();

            result=result.OrderBy(x=>x.LevelNumber).ToList();

            // A property with no levels yields an empty list as a success, not a not-found error.
            return Task.FromResult(Result.Success<List<Data>, Error>(result));
        }
    }
}
