using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Common;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Users.Extensions;
using Sky.WelleRio.Domain.UserSettings;
using Sky.WelleRio.Resources.Clusters;
using Sky.WelleRio.Resources.Identity;
using Sky.WelleRio.Resources.PropertyPrerequisites;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Logging.Interfaces;
using Sky.NetCore.Localization;
using Sky.NetCore.Localization.Extensions;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.RatingScales.Commands
{
    /// <summary>
    /// Adds a numeric rating scale to a property after checking name uniqueness.
    /// </summary>
    public class AddNumericRatingScale
    {
        /// <summary>
        /// The constructor is private so that instances are built only through Create.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, string ratingScaleName, NumericScale numericScale, string ratingScaleNameAlternate)
            {
                PropertyId = propertyId;
                RatingScaleName = ratingScaleName;
                RatingScaleNameAlternate = ratingScaleNameAlternate;
                NumericScale = numericScale;
            }
            public Id PropertyId { get; private set; } = null!;
            public string RatingScaleName { get; private set; } = null!;
            public string? RatingScaleNameAlternate { get; private set; }
            public NumericScale NumericScale { get; private set; }


            public static Command Create(Id propertyId, string ratingScaleName, NumericScale numericScale, string ratingScaleNameAlternate)
            {
                return new(propertyId, ratingScaleName, numericScale, ratingScaleNameAlternate);
            }

        }


        /// <summary>
        /// Handler for the command envelope. It returns either true or an Error.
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
            /// Returns the first rule broken, checked in order: duplicate primary name, missing
            /// alternate name, duplicate alternate name. Returns true if none is broken.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, bool isUseAlternateNames)
            {

                // Uniqueness applies only within the command's property, and numeric and Likert
                // scales share this check.
                var query = _ratingScaleReadRepo.GetAll().Where(r => r.PropertyId == command.PropertyId);

                // The comparison ignores case, and only the incoming name is trimmed before
                // comparing.
                bool ratingScaleNameExist = query.Any(p => p.RatingScaleName.ToLower() == command.RatingScaleName.Trim().ToLower());
                if (ratingScaleNameExist)
                    return Error.ValueAlreadyExist(nameof(Command.RatingScaleName), nameof(Command.RatingScaleName), command.RatingScaleName);

                // The alternate name is required and checked only when the property uses alternate
                // names. Otherwise it is ignored.
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(command.RatingScaleNameAlternate))
                        return Error.ValueRequired(nameof(Command.RatingScaleNameAlternate), nameof(Command.RatingScaleNameAlternate));

                    // Stored scales with a null alternate name are skipped, so they never count as
                    // duplicates.
                    ratingScaleNameExist = query.Any(p => p.RatingScaleNameAlternate != null && p.RatingScaleNameAlternate.ToLower() == command.RatingScaleNameAlternate.Trim().ToLower());
                    if (ratingScaleNameExist)
                        return Error.ValueAlreadyExist(nameof(Command.RatingScaleNameAlternate), nameof(Command.RatingScaleNameAlternate), command.RatingScaleNameAlternate);
                }

                return true;
            }
        }
    }
}
