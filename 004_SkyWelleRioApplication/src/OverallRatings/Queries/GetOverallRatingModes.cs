/*
 * Lists every overall rating mode as an id and a display name, sorted by that name. The handler
 * first reads the cluster preferences, and if that fails it returns the error unchanged without
 * reading any modes. Alternate names are shown only when both the cluster preference and the
 * query's flag are true. Even then, a mode whose alternate name is blank keeps its primary name.
 * The work runs synchronously and is wrapped in a completed task.
 */
#region

using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

#endregion

namespace Sky.WelleRio.Application.OverallRatings.Queries;

public class GetOverallRatingModes
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }

        /// <summary>
        /// Caller's request for alternate names; it has no effect unless the cluster preference
        /// also allows them.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }

        public static Query Create(bool displayAlternateNames)
        {
            return new Query(displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public Id OverallRatingModeId { get; set; }
        public string OverallRatingModeName { get; set; }

        /// <summary>
        /// Converts to the contract shape, turning the Id into an int through its explicit
        /// conversion.
        /// </summary>
        public OverallRatingModeDTO ToOverallRatingModeDTO()
        {
            return new OverallRatingModeDTO
            {
                OverallRatingModeName = OverallRatingModeName,
                OverallRatingModeId = (int)OverallRatingModeId
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
        Result<List<Data>, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        public IReadOnlyRepository<OverallRatingMode> _overallRatingModeReadRepo;

        public Handler(GetClusterPreferences getClusterPreferences,
            IReadOnlyRepository<OverallRatingMode> overallRatingModeReadRepo)
        {
            _getClusterPreferences = getClusterPreferences;
            _overallRatingModeReadRepo = overallRatingModeReadRepo;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;
            var isUseAlternateNamesResult = _getClusterPreferences.GetData();
            if (isUseAlternateNamesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(
                    isUseAlternateNamesResult.Error);
            // Both must hold: a preference of true with a flag of false, for instance, yields
            // primary names for every mode.
            var isUseAlternateNames =
                isUseAlternateNamesResult.Value.UseAlternateNames && query.DisplayAlternateNames;
            var overallRatingModeList = _overallRatingModeReadRepo
                .GetAll()
                .Select(overAllMode => new Data
                {
                    OverallRatingModeId = overAllMode.ID,
                    OverallRatingModeName = isUseAlternateNames &&
                                            !string.IsNullOrWhiteSpace(overAllMode.NameAlternate)
                        ? overAllMode.NameAlternate!
                        : overAllMode.Name
                })
                .OrderBy(o => o.OverallRatingModeName)
                .ToList();
            return Task.FromResult<Result<List<Data>, Error>>(overallRatingModeList);
        }
    }
}
