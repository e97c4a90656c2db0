/*
 * Lists the scores of one rating scale within a property, ordered by score. The handler filters
 * scores on both ids, copies each into Data and sorts the result. No cluster preference is read,
 * so both descriptions are returned for every score. A scale with no scores gives a successful
 * empty list rather than an error.
 */
using CSharpFunctionalExtensions;
using MaybeType = CSharpFunctionalExtensions.Maybe;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Application.RatingScales.Contracts;
using RatingScaleScore = Sky.WelleRio.Domain.RatingScales.RatingScaleScore;

namespace Sky.WelleRio.Application.RatingScales.Queries;
public static class GetRatingScaleScore
{
    /// <summary>
    /// Both ids are set only through Create; the private setters keep them fixed afterwards.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(
           Id propertyId,
           Id ratingScaleId)
        {
            PropertyId = propertyId;
            RatingScaleId = ratingScaleId;
        }

        public Id PropertyId { get; private set; }
        public Id RatingScaleId { get; private set; }

        public static Query Create(Id propertyId, Id ratingScaleId)
            => new(propertyId, ratingScaleId);
    }

    public sealed class Data
    {
        public Id PropertyId { get; set; } = default!;
        public Id RatingScaleId { get; set; } = default!;
        public Score Score { get; set; } = default!;
        public string Description { get; set; } = default!;
        public string DescriptionAlternate { get; set; } = default!;

        /// <summary>
        /// A blank or whitespace DescriptionAlternate falls back to Description, so a score with
        /// Description "Poor" and alternate " " gets "Poor" for both; the two ids are not carried
        /// into the DTO.
        /// </summary>
        public RatingScaleScoreDTO ToRatingScaleScoreDTO()
            => new RatingScaleScoreDTO()
            {
                Score = Score,
                Description = Description,
                DescriptionAlternate = string.IsNullOrWhiteSpace(DescriptionAlternate) ? Description : DescriptionAlternate
            };
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<RatingScaleScore> _ratingScaleScoreReadRepo;

        public Handler(IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo)
        {
            _ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // Sorting happens after the projection, on Data.Score, and ToList builds the list
            // right away.
            var result = _ratingScaleScoreReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.RatingScaleId == query.RatingScaleId)
                .Select(p => new Data
                {
                    PropertyId = p.PropertyId,
                    RatingScaleId = p.RatingScaleId,
                    Score = p.Score,
                    Description = p.Description,
                    DescriptionAlternate = p.DescriptionAlternate
                })
                .OrderBy(x => x.Score)
                .ToList();
            // The list converts implicitly to a successful Result, whether it is empty or not.
            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
