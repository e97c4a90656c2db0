/*
 * Looks up one level by property id and level id and returns a Result holding either Data or a
 * not-found Error. A caller builds a Query with Query.Create and sends it through MediatR wrapped
 * in a QueryEnvelope. Handler reads the repository, keeps rows that match both ids, projects each
 * match to Data and takes the first. Data keeps the domain value objects Id and Color, and
 * ToProficiencyLevelDTO flattens them for output. The handler works synchronously and returns an
 * already completed Task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.ProficiencyLevels.Contracts;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.ProficiencyLevels.Queries
{
    /// <summary>
    /// Groups the query, its result shape and its handler under one name.
    /// </summary>
    public class GetProficiencyLevelById
    {
        ///<inheritdoc/>
        public GetProficiencyLevelById()
        {
        }

        /// <summary>
        /// Query model.
        /// </summary>
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            ///<inheritdoc/>
            public Query(Id propertyId, Id levelId)
            {
                PropertyId = propertyId;
                LevelId = levelId;
            }

            public Id PropertyId { get; private set; }

            public Id LevelId { get; private set; }

            /// <summary>
            /// Factory that matches the constructor and does no checks of its own on either id.
            /// </summary>
            public static Query Create(Id propertyId, Id levelId)
            {
                return new Query(propertyId, levelId);
            }
        }

        /// <summary>
        /// Data Transfer Object for ProficiencyLevel.
        /// </summary>
        public class Data
        {
            public Id PropertyId { get; set; } = null;
            public Id LevelId { get; set; } = null;
            public string LevelName { get; set; } = null;
            public int LevelNumber { get; set; }
            public string LevelNameAlternate { get; set; }
            public Color Color { get; set; } = null;

            /// <summary>
            /// The Id values convert implicitly to int on assignment, and Color is read for its
            /// HexCode, so Color must be set before this is called.
            /// </summary>
            public ProficiencyLevelDTO ToProficiencyLevelDTO()
            {
                return new ProficiencyLevelDTO
                {
                    PropertyId = PropertyId,
                    LevelId = LevelId,
                    LevelNumber = LevelNumber,
                    LevelName = LevelName,
                    LevelNameAlternate = LevelNameAlternate,
                    Color = Color.HexCode
                };
            }
        }

        /// <summary>
        /// Query handler.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
        {
            /// <summary>
            /// ProficiencyLevel read repository.
            /// </summary>
            private IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelsReadRepo;

            ///<inheritdoc/>
            public Handler(
                IReadOnlyRepository<ProficiencyLevel> proficiencyLevelsReadRepo)
            {
                _proficiencyLevelsReadRepo = proficiencyLevelsReadRepo;
            }

            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
            {
                Query query = request.Query;

                // Filtering on both ids keeps a level id from another property from matching; for
                // example, property 5 with level 12 returns a row only if level 12 belongs to
                // property 5. TryFirst yields a Maybe holding the first projected Data, or nothing
                // when no row matches.
                var result = _proficiencyLevelsReadRepo.GetAll()
                                   .Where(proficiencyLevel => proficiencyLevel.PropertyId.Equals(query.PropertyId)
                                                           && proficiencyLevel.LevelId.Equals(query.LevelId))
                                    .Select(proficiencyLevel => new Data
                                    {
                                        PropertyId = proficiencyLevel.PropertyId,
                                        LevelId = proficiencyLevel.LevelId,
                                        LevelNumber = proficiencyLevel.LevelNumber,
                                        LevelName = proficiencyLevel.LevelName,
                                        LevelNameAlternate = proficiencyLevel.LevelNameAlternate,
                                        Color = proficiencyLevel.Color,
                                    }).TryFirst();

                // With no match, the Error's key text joins the string forms of both ids with " -
                // ", and it converts implicitly to a failed Result.
                if (result.HasNoValue)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound(nameof(ProficiencyLevel), nameof(ProficiencyLevel), $"{query.PropertyId} - {query.LevelId}"));
                // The found Data converts implicitly to a successful Result.
                return Task.FromResult<Result<Data, Error>>(result.Value);
            }
        }
    }
}
