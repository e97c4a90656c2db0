/*
 * Adds a Likert rating scale to a property. Command carries the property id, name, optional
 * alternate name, score count and scores. Handler reads cluster preferences, rejects names already
 * used in that property, takes the next per-property scale id, builds the scale through the domain
 * factory and adds it to the write repository. The UseAlternateNames flag is read once and handed
 * to both CanHandle and the factory, so both apply the same rule. Failures from preferences,
 * CanHandle and the factory come back as Error results, and all work finishes synchronously inside
 * a completed Task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.RatingScales.Commands
{
    public class AddLikertRatingScale
    {
        /// <summary>
        /// The constructor and setters are private, so the values are fixed once Create builds the
        /// command.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, string ratingScaleName, int numberOfScores, List<RatingScaleScoreInfo> ratingScaleScores, string ratingScaleNameAlternate)
            {
                PropertyId = propertyId;
                RatingScaleName = ratingScaleName;
                RatingScaleNameAlternate = ratingScaleNameAlternate;
                NumberOfScores = numberOfScores;
                RatingScaleScores = ratingScaleScores;
            }
            public Id PropertyId { get; private set; } = null!;
            public string RatingScaleName { get; private set; } = null!;
            public string? RatingScaleNameAlternate { get; private set; }
            public int NumberOfScores { get; private set; }
            public List<RatingScaleScoreInfo> RatingScaleScores { get; private set; } = null!;


            /// <summary>
            /// Passes its arguments on unchanged and checks nothing; the handler and the domain
            /// factory do the validation.
            /// </summary>
            public static Command Create(Id propertyId, string ratingScaleName, int numberOfScores, List<RatingScaleScoreInfo> ratingScaleScores, string ratingScaleNameAlternate)
            {
                return new(propertyId, ratingScaleName, numberOfScores, ratingScaleScores, ratingScaleNameAlternate);
            }

        }


        /// <summary>
        /// Receives the command wrapped in a CommandEnvelope. The write repository hands out ids
        /// and stores the scale, and the read repository serves the duplicate checks.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private IRepository<RatingScale> _ratingScaleRepo;
            private IReadOnlyRepository<RatingScale> _ratingScaleReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            public Handler(IRepository<RatingScale> ratingScaleRepo
             , IReadOnlyRepository<RatingScale> ratingScaleReadRepo, GetClusterPreferences getClusterPreferences
             , IReadOnlyRepository<Property> propertyReadRepo)
            {
                _ratingScaleRepo = ratingScaleRepo;
                _ratingScaleReadRepo = ratingScaleReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _propertyReadRepo = propertyReadRepo;
            }

            /// <summary>
            /// Order matters here. The flag is needed by both CanHandle and the factory, and the
            /// name checks run before the id lookup, so a rejected command never reaches GetNextId
            /// or Add.
            /// </summary>
            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // Cluster preferences decide whether the alternate name is required and checked.
                var clusterPreferencesResult = _getClusterPreferences.GetData();
                // The Error converts implicitly to a failed Result<bool, Error>, and returning
                // here skips every later step.
                if (clusterPreferencesResult.IsFailure) return Task.FromResult<Result<bool, Error>>(clusterPreferencesResult.Error);

                var isUseAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;

                var canHandle = CanHandle(command, isUseAlternateNames);
                if (canHandle.IsFailure) return Task.FromResult<Result<bool, Error>>(canHandle.Error);

                // Scale ids are numbered within the property.
                var ratingScaleId = _ratingScaleRepo.GetNextId(r => r.RatingScaleId, r => r.PropertyId == command.PropertyId);
                // If the factory fails, the method returns before Add, so no scale is added.
                var ratingScale = RatingScale.Factory.CreateLikertRatingScale(command.PropertyId, ratingScaleId, command.RatingScaleName,
                    command.NumberOfScores, command.RatingScaleScores, command.RatingScaleNameAlternate, isUseAlternateNames);
                if (ratingScale.IsFailure) return Task.FromResult<Result<bool, Error>>(ratingScale.Error);

                _ratingScaleRepo.Add(ratingScale.Value);

                // true converts implicitly to a successful Result.
                return Task.FromResult<Result<bool, Error>>(true);
            }

            /// <summary>
            /// Checks, within one property, that the name is unused, and also the alternate name
            /// when alternate names are on. Case is ignored, and so are surrounding spaces in the
            /// input. Example: an existing "Agree Scale" and the input " agree SCALE " both lower
            /// to "agree scale", so ValueAlreadyExist is returned. The same name in another
            /// property passes.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, bool isUseAlternateNames)
            {

                // This filter is deferred, so each Any below runs it again.
                var query = _ratingScaleReadRepo.GetAll().Where(r => r.PropertyId == command.PropertyId);

                bool ratingScaleNameExist = query.Any(p => p.RatingScaleName.ToLower() == command.RatingScaleName.Trim().ToLower());
                if (ratingScaleNameExist)
                    return Error.ValueAlreadyExist(nameof(Command.RatingScaleName), nameof(Command.RatingScaleName), command.RatingScaleName);

                // With alternate names off, the alternate name is neither required nor checked for
                // duplicates here.
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(command.RatingScaleNameAlternate))
                        return Error.ValueRequired(nameof(Command.RatingScaleNameAlternate), nameof(Command.RatingScaleNameAlternate));

                    // Stored null alternates are skipped. The input is already known to be
                    // non-blank, so Trim cannot hit null.
                    ratingScaleNameExist = query.Any(p => p.RatingScaleNameAlternate != null && p.RatingScaleNameAlternate.ToLower() == command.RatingScaleNameAlternate.Trim().ToLower());
                    if (ratingScaleNameExist)
                        return Error.ValueAlreadyExist(nameof(Command.RatingScaleNameAlternate), nameof(Command.RatingScaleNameAlternate), command.RatingScaleNameAlternate);
                }

                return true;
            }
        }
    }
}
