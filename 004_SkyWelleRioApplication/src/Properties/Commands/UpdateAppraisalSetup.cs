/*
 * Applies a property's appraisal setup, checking the inputs in order and stopping at the first
 * failure, which comes back as an Error result rather than an exception. The handler reads cluster
 * preferences and loads the property with its preferences. It confirms that the posting role is
 * active and linked to the property, then updates the preferences and passes the property to the
 * repository. Unless the mode is ScoreOnly, it validates the incoming rating bands, removes every
 * overall rating stored for the property and adds new ones, numbered by ascending limit. The work
 * runs synchronously and the result is wrapped in an already completed Task.
 */
using CSharpFunctionalExtensions;

using MediatR;

using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Roles;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Properties.Commands;

public class UpdateAppraisalSetup
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        /// <summary>
        /// The constructor is private, so code outside this class builds commands only through
        /// Create.
        /// </summary>
        private Command(Id propertyId, Id postingRoleId, OverallRatingModes overallRatingMode, bool autoAcceptApprisal, List<OverallRating> overallRatings)
        {
            PropertyId = propertyId;
            PostingRoleId = postingRoleId;
            OverallRatingMode = overallRatingMode;
            AutoAcceptApprisal = autoAcceptApprisal;
            OverallRatings = overallRatings;
        }
        public Id PropertyId { get; private set; }
        public Id PostingRoleId { get; set; }
        public OverallRatingModes OverallRatingMode { get; set; }
        public bool AutoAcceptApprisal { get; set; }
        public List<OverallRating> OverallRatings { get; set; }
        public static Command Create(Id propertyId, Id postingRoleId, OverallRatingModes overallRatingMode, bool autoAcceptApprisal, List<OverallRating> overallRatings)
        => new(propertyId, postingRoleId, overallRatingMode, autoAcceptApprisal, overallRatings);
    }
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        /// <summary>
        /// These fields hold the domain rating entity, written out in full because the unqualified
        /// OverallRating in the command is the incoming rating type; one repository is used for
        /// writes and a read-only one for queries.
        /// </summary>
        private IRepository<Sky.WelleRio.Domain.RatingScales.OverallRating> _overallRatingRepo;
        private readonly IRepository<Property> _propertyRepo;
        private IReadOnlyRepository<Sky.WelleRio.Domain.RatingScales.OverallRating> _overallRatingReadRepo;
        private IReadOnlyRepository<Sky.WelleRio.Domain.Roles.Role> _roleReadRepo;
        private IReadOnlyRepository<Sky.WelleRio.Domain.Roles.RoleProperty> _rolePropertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IRepository<Sky.WelleRio.Domain.RatingScales.OverallRating> overallRatingRepo, IReadOnlyRepository<Sky.WelleRio.Domain.RatingScales.OverallRating> overallRatingReadRepo,
            GetClusterPreferences getClusterPreferences, IRepository<Property> propertyRepo,
            IReadOnlyRepository<Sky.WelleRio.Domain.Roles.Role> roleReadRepo,
            IReadOnlyRepository<Sky.WelleRio.Domain.Roles.RoleProperty> rolePropertyReadRepo)
        {
            _overallRatingRepo = overallRatingRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyRepo = propertyRepo;
            _roleReadRepo = roleReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
        }
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;
            // Preferences are read first, so a failure here is returned before the property is
            // looked up; UseAlternateNames later drives both rating validation and entity
            // creation.
            var prefrenceResult = _getClusterPreferences.GetData();
            if (prefrenceResult.IsFailure)
                return Task.FromResult((Result<bool, Error>)prefrenceResult.Error);

            var useAlternateNames = prefrenceResult.Value.UseAlternateNames;
            // The specification loads the property by key together with its preferences, and
            // TryFirst turns an empty result into a Maybe with no value instead of throwing.
            Maybe<Property> prop = _propertyRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId))
                                 .TryFirst();
            if (prop.HasNoValue)
                return Task.FromResult((Result<bool, Error>)Error.NotFound("property", "property", (int)command.PropertyId));
            else
            {
                // The role check runs only after the property is known to exist, so a missing
                // property is always reported before a missing role.
                var result = CanHandle(command);
                if (result.IsFailure)
                    return Task.FromResult((Result<bool, Error>)result.Error);

                var preferences = prop.Value.PropertyPreferences;

                // The mode enum and the posting role are both converted to Id through an int cast.
                preferences.UpdateAppraisalSetup(Id.Of((int)command.OverallRatingMode),
                                                 Id.Of((int)command.PostingRoleId),
                                                 command.AutoAcceptApprisal);
                _propertyRepo.Update(prop.Value);

                // In ScoreOnly mode the rating list is neither validated nor touched, so any
                // ratings already stored for the property stay as they are.
                if (command.OverallRatingMode != Sky.WelleRio.Application.OverallRatings.Contracts.OverallRatingModes.ScoreOnly)
                {
                    var ratingValidateResult = CanHandleOverallRates(command.OverallRatings, useAlternateNames);
                    if (ratingValidateResult.IsFailure)
                        return Task.FromResult((Result<bool, Error>)ratingValidateResult.Error);

                    // The existing ratings are replaced as a whole: all rows for the property are
                    // fetched through the read repository and removed through the write repository
                    // before the new set is added.
                    var existingRating = _overallRatingReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId)
                                                                        .ToList();
                    _overallRatingRepo.RemoveRange(existingRating);

                    // Order numbers start at 1 and follow ascending limit, whatever the input
                    // order; for limits 100, 40 and 70 the orders become 1 for 40, 2 for 70 and 3
                    // for 100.
                    var ratingOrder = Id.Of(1);
                    foreach (var o in command.OverallRatings.OrderBy(x => x.OverallRatingLimit))
                    {
                        Result<Sky.WelleRio.Domain.RatingScales.OverallRating, Error> overallRating = Sky.WelleRio.Domain.RatingScales.OverallRating.Factory
                                                         .Create(command.PropertyId,
                                                         ratingOrder,
                                                         o.OverallRatingName,
                                                         o.OverallRatingLimit,
                                                         Color.Of(o.Color),
                                                         o.OverallRatingNameAlternate,
                                                         useAlternateNames);
                        // If the factory fails partway through, the error is returned after
                        // RemoveRange and any earlier Add calls have already been made on the
                        // repository.
                        if (overallRating.IsFailure)
                            return Task.FromResult((Result<bool, Error>)overallRating.Error);
                        _overallRatingRepo.Add(overallRating.Value);
                        ratingOrder = (Id)((int)ratingOrder + 1);
                    }
                }
                return Task.FromResult(Result.Success<bool, Error>(true));
            }
        }
        private Result<bool, Error> CanHandle(Command command)
        {
            var roleProperties = _rolePropertyReadRepo.GetAll();
            var roles = _roleReadRepo.GetAll();

            // Both key selectors return booleans, so rows pair up when both tests are true or both
            // are false; the Where keeps only pairs whose role-property row matches both ids and
            // whose role is active, which discards the false-with-false pairs.
            var role = roleProperties.Join(roles, rp => rp.PropertyId == command.PropertyId, r => r.RoleId == command.PostingRoleId, (rp, r) => new { rp, r })
                                  .Where(role => role.rp.PropertyId == command.PropertyId &&
                                           role.rp.RoleId == command.PostingRoleId && role.r.IsActive == true)
                                  .TryFirst();
            if (role.HasNoValue)
                return Error.NotFound("role", "role", (int)command.PostingRoleId);

            return true;
        }
        private Result<bool, Error> CanHandleOverallRates(List<OverallRating> overallRatings, bool useAlternateNames)
        {
            // Duplicates are counted on the pair of colour and name, so two bands may share a
            // colour if their names differ; the error names Color in either case.
            var dublicatedColor = overallRatings.GroupBy(i => new { i.Color, i.OverallRatingName })
                                                         .Where(g => g.Count() > 1)
                                                         .Select(g => g.Key)
                                                         .TryFirst();
            if (dublicatedColor.HasValue)
                return Error.ValueAlreadyExist("Color", "Color");

            if (useAlternateNames)
            {

                // Bands with no alternate name are left out, so several bands with a null
                // alternate and the same colour still pass.
                var dublicatedColorAlternate = overallRatings.Where(x => x.OverallRatingNameAlternate != null)
                                                             .GroupBy(i => new { i.Color, i.OverallRatingNameAlternate })
                                                             .Where(g => g.Count() > 1)
                                                             .Select(g => g.Key)
                                                             .TryFirst();
                if (dublicatedColorAlternate.HasValue)
                    return Error.ValueAlreadyExist("Color", "Color");
            }
            // Any limit that appears more than once fails; the value reported is read back from
            // the first band with that limit, which equals the group key.
            Maybe<IGrouping<int, OverallRating>> dublicatedRatingLimit = overallRatings.GroupBy(i => i.OverallRatingLimit)
                                                             .Where(g => g.Count() > 1)
                                                             .TryFirst();

            if (dublicatedRatingLimit.HasValue)
            {
                var limit = overallRatings.Where(i => i.OverallRatingLimit == dublicatedRatingLimit.Value.Key).FirstOrDefault().OverallRatingLimit;
                return Error.ValueAlreadyExist("OverallRatingLimit", "OverallRatingLimit", limit.ToString());
            }
            // One band must have a limit of exactly 100, presumably the top of the scale.
            if (!overallRatings.Any(x => x.OverallRatingLimit == 100))
                return Sky.WelleRio.Domain.RatingScales.OverallRating.InvalidOverallRatingLimit();

            // Between 2 and 10 bands inclusive are allowed; this runs after the check for 100, so
            // an empty list fails with the limit error rather than the count error.
            if (overallRatings.Count < 2 || overallRatings.Count > 10)
                return Sky.WelleRio.Domain.RatingScales.OverallRating.InvalidNumberOfrating();
            return true;
        }
    }
}
