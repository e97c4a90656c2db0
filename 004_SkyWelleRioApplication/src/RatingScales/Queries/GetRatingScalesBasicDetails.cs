/*
 * Lists the rating scales of one property as id and display-name pairs, sorted by name. The
 * handler reads cluster preferences first and returns their error if that read fails. Otherwise it
 * filters scales on PropertyId, picks a display name for each scale and sorts on the chosen name.
 * A property without scales yields a successful empty list.
 */
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using MediatR;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using MaybeType = CSharpFunctionalExtensions.Maybe;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Application.RatingScales.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Clusters.Queries.Common;

namespace Sky.WelleRio.Application.RatingScales.Queries;
public static class GetRatingScalesBasicDetails
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(
           Id propertyId,
           bool displayAlternateNames
           )
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }

        /// <summary>
        /// Unlike DisplayAlternateNames, this setter is public, so the property id can be replaced
        /// after Create.
        /// </summary>
        public Id PropertyId { get; set; }
        public bool DisplayAlternateNames { get; private set; }
        public static Query Create(
            Id propertyId,
            bool displayAlternateNames
            )
            => new Query(
                propertyId,
                displayAlternateNames
                );

    }

    public sealed class Data
    {
        /// <summary>
        /// Copies both fields as they are; the name is already the one the handler chose.
        /// </summary>
        public RatingScaleBasicDetailsDTO ToRatingScaleBasicDetailsDTO()
            => new()
            {
                RatingScaleId = RatingScaleId,
                RatingScaleName = RatingScaleName,
            };
        public Id RatingScaleId { get; set; } = default!;
        public string RatingScaleName { get; set; } = default!;
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<RatingScale> _ratingScalesReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences; 

        public Handler(
            IReadOnlyRepository<RatingScale> ratingScalesReadRepo,
           GetClusterPreferences getClusterPreferences
            )
        {
            _ratingScalesReadRepo = ratingScalesReadRepo;
            _getClusterPreferences = getClusterPreferences; 
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            Query query = request.Query;

            // If this read fails, the preferences error is returned and the repository is not
            // read.
            var clusterPreference = _getClusterPreferences.GetData();
            if (clusterPreference.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreference.Error);

            // True only when the request asks for alternates and the cluster allows them.
            bool isUseAlternateNames = query.DisplayAlternateNames && clusterPreference.Value.UseAlternateNames;

            // The filter compares ids with Equals. A scale whose RatingScaleNameAlternate is blank
            // or whitespace keeps RatingScaleName even with alternates on. Sorting follows this
            // choice, so a scale named "B" with alternate "A" sorts as "A" when alternates are
            // used.
            var ratingScales = _ratingScalesReadRepo.GetAll()
                .Where(r => r.PropertyId.Equals(query.PropertyId))
                .Select(r => new Data()
                {
                    RatingScaleId = r.RatingScaleId,
                    RatingScaleName = isUseAlternateNames && !string.IsNullOrWhiteSpace(r.RatingScaleNameAlternate)
                                        ? r.RatingScaleNameAlternate
                                        : r.RatingScaleName
                })
                .OrderBy(r => r.RatingScaleName)
                .ToList();

            // The list converts implicitly to a successful Result.
            return Task.FromResult<Result<List<Data>, Error>>(ratingScales);
        }
    }
}
