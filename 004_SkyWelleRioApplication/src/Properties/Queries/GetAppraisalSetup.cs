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

namespace Sky.WelleRio.Application.Properties.Queries;

/// <summary>
/// Query for a site's appraisal setup: posting role, overall rating mode and bands, and auto
/// acceptance.
/// </summary>
public class GetAppraisalSetup
{
    /// <summary>
    /// Built only through Create, so the values are fixed once the query exists.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; } = null!;
        /// <summary>
        /// Asks for alternate names; whether they are used may also depend on cluster preferences,
        /// as in GetPropertiesBasicDetails.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; } = false;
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

    public sealed class Data
    {
        public int? PostingRoleId { get; set; }
        public string? PostingRoleName { get; set; }
        public int OverallRatingModeId { get; set; }
        public string? OverallRatingModeName { get; set; } = null!;
        /// <summary>
        /// Copied as is into the DTO, so a null list here replaces the DTO's empty-list default
        /// with null.
        /// </summary>
        public List<OverallRatingDTO>? OverallRating { get; set; } = null!;
        public bool AutoAcceptApprisal { get; set; }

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
    /// Reads through read-only repositories only; cluster preferences decide alternate-name use.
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
    }
}
