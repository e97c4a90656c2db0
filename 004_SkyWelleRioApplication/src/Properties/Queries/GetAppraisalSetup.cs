/*
 * Answers a MediatR query for one property's appraisal setup, built from several read-only
 * repositories. The handler first reads the cluster preferences, which decide whether alternate
 * names may be shown and which cluster the property must belong to. It then requires both the
 * property and its preferences row, returning a NotFound failure if either is missing. After that
 * it collects the optional rating mode, the optional posting role and the property's rating bands.
 * The resulting Data converts to AppraisalSetupDTO, and all the work runs synchronously inside
 * already-completed tasks.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.Roles;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using OverallRating = Sky.WelleRio.Domain.RatingScales.OverallRating;

namespace Sky.WelleRio.Application.Properties.Queries;

public class GetAppraisalSetup
{
    /// <summary>
    /// An immutable request that can only be built through Create, because the constructor is
    /// private; the handler compares PropertyId against property, preferences and band rows.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; } = null!;
        public bool DisplayAlternateNames { get; private set; } = false;
        private Query(Id propertyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }
        /// <summary>
        /// Stores both values as given; whether the id is valid depends on how the Id value object
        /// was created.
        /// </summary>
        public static Query Create(Id propertyId, bool displayAlternateNames)
        {
            return new Query(propertyId, displayAlternateNames);
        }
    }

    /// <summary>
    /// Handler output that mirrors AppraisalSetupDTO field for field; when Handler produces it,
    /// OverallRating is a list, which may be empty.
    /// </summary>
    public sealed class Data
    {
        public int? PostingRoleId { get; set; }
        public string? PostingRoleName { get; set; }
        public int OverallRatingModeId { get; set; }
        public string? OverallRatingModeName { get; set; } = null!;
        public List<OverallRatingDTO>? OverallRating { get; set; } = null!;
        public bool AutoAcceptApprisal { get; set; }

        /// <summary>
        /// Copies each field; the OverallRating list is passed by reference, so the Data and the
        /// DTO share the same list instance.
        /// </summary>
        public AppraisalSetupDTO ToAppraisalSetupDTO()
        {
            return new AppraisalSetupDTO
            {
                PostingRoleId = PostingRoleId,
                PostingRoleName = PostingRoleName,
                OverallRatingModeId = OverallRatingModeId,
                OverallRatingModeName = OverallRatingModeName,
                OverallRating = OverallRating,
                AutoAcceptApprisal = AutoAcceptApprisal
            };
        }
    }

    /// <summary>
    /// Handles the enveloped Query; every repository here is used only for reads.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        public IReadOnlyRepository<Property> _propertyReadRepo;
        public IReadOnlyRepository<PropertyPreferences> _propertyPreferencesReadRepo;
        public IReadOnlyRepository<OverallRatingMode> _overallRatingModeReadRepo;
        public IReadOnlyRepository<Role> _roleReadRepo;
        public IReadOnlyRepository<OverallRating> _overallRatingReadRepo;

        public Handler(
            GetClusterPreferences getClusterPreferences,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<PropertyPreferences> propertyPreferencesReadRepo,
            IReadOnlyRepository<OverallRatingMode> overallRatingModeReadRepo,
            IReadOnlyRepository<Role> roleReadRepo,
            IReadOnlyRepository<OverallRating> overallRatingReadRepo)
        {
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
            _propertyPreferencesReadRepo = propertyPreferencesReadRepo;
            _overallRatingModeReadRepo = overallRatingModeReadRepo;
            _roleReadRepo = roleReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
        }

        /// <summary>
        /// The order matters: cluster preferences must succeed before the property can be limited
        /// to that cluster, and the property check runs before the preferences lookup. So a
        /// property in another cluster reports "Property" not found rather than
        /// "PropertyPreferences".
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // GetClusterPreferences takes no argument, so the cluster is whatever that service
            // resolves; its error is passed through unchanged.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));

            // Alternate names are used only when the caller asks for them and the cluster enables
            // them; a blank alternate falls back to the primary name.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // A property of another cluster is reported as not found, the same as an unknown id.
            var property = _propertyReadRepo.GetAll()
                .Where(p => p.PropertyId == query.PropertyId && p.ClusterId == clusterPreferences.Value.ClusterId)
                .TryFirst();
            if (property.HasNoValue)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("Property", "Property", (int)query.PropertyId)));

            // Preferences are matched by property id only, because the cluster was already checked
            // on the property; if several rows match, TryFirst takes the first.
            var preferences = _propertyPreferencesReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId).TryFirst();
            if (preferences.HasNoValue)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("PropertyPreferences", "PropertyPreferences", (int)query.PropertyId)));

            // The mode id is cast to int and compared with each mode's ID after all modes are
            // loaded with ToList. An id that matches no mode still keeps OverallRatingModeId and
            // leaves the mode name null.
            var modeId = (int)preferences.Value.OverallRatingModeId;
            var mode = _overallRatingModeReadRepo.GetAll().ToList().FirstOrDefault(m => (int)m.ID == modeId);

            // A site that never chose a posting role shows none.
            Role? postingRole = null;
            // A stored role id that matches no role also leaves both posting-role fields null.
            if (preferences.Value.AppraisalPostingRoleId != null)
                postingRole = _roleReadRepo.GetAll().Where(r => r.RoleId == preferences.Value.AppraisalPostingRoleId).FirstOrDefault();

            // Bands are listed from the lowest limit up, the order UpdateAppraisalSetup numbers
            // them in.
            var overallRatings = _overallRatingReadRepo.GetAll()
                .Where(r => r.PropertyId == query.PropertyId)
                .ToList()
                .OrderBy(r => r.OverallRatingLimit)
                .Select(r => new OverallRatingDTO
                {
                    OverallRatingName = r.OverallRatingName,
                    OverallRatingNameAlternate = r.OverallRatingNameAlternate,
                    Color = r.Color?.HexCode,
                    OverallRatingLimit = r.OverallRatingLimit
                })
                .ToList();

            // Example with useAlternateNames true: a role whose RoleNameAlternate is "  " still
            // shows RoleName, because whitespace counts as blank. With useAlternateNames false,
            // RoleName is shown even when an alternate exists, and the mode name follows the same
            // rule. The bands are sorted in memory, so limits 80, 40, 60 come out as 40, 60, 80.
            // Each band's Color is taken from Color.HexCode, or null when Color is null.
            var data = new Data
            {
                PostingRoleId = postingRole == null ? null : (int)postingRole.RoleId,
                PostingRoleName = postingRole == null ? null : useAlternateNames && !string.IsNullOrWhiteSpace(postingRole.RoleNameAlternate) ? postingRole.RoleNameAlternate : postingRole.RoleName,
                OverallRatingModeId = modeId,
                OverallRatingModeName = mode == null ? null : useAlternateNames && !string.IsNullOrWhiteSpace(mode.NameAlternate) ? mode.NameAlternate : mode.Name,
                OverallRating = overallRatings,
                AutoAcceptApprisal = preferences.Value.AutoAcceptApprisal
            };

            // Reaching this line means both the property and its preferences exist; a missing mode
            // or role only leaves its own fields null.
            return Task.FromResult(Result.Success<Data, Error>(data));
        }
    }
}
