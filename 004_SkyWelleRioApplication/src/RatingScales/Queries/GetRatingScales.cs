/*
 * Answers a query for one property's rating scales as a name-sorted list, where each entry holds
 * the scale's name, its type's name and its score count. Query is built through Create and reaches
 * Handler inside a QueryEnvelope. Handler first reads the cluster preferences, then joins scales
 * to their types, picks plain or alternate names and sorts the rows. Last, it applies an optional
 * case-insensitive text filter in memory. Data is the row type, and ToRatingScaleListDTO copies it
 * into the list DTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.RatingScales.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.RatingScales.Queries;

public class GetRatingScales
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, bool displayAlternateNames, string search)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public string Search { get; private set; }
        /// <summary>
        /// Create is the only way to build a Query, since the constructor is private.
        /// </summary>
        public static Query Create(Id propertyId, bool displayAlternateNames, string search) =>
            new(propertyId, displayAlternateNames, search);
    }

    public sealed class Data
    {
        public Id RatingScaleId { get; set; } = null!;

        public string RatingScaleName { get; set; } = null!;

        public string RatingScaleTypeName { get; set; } = null!;

        public int NumberOfScores { get; set; }

        /// <summary>
        /// The name and the type name are joined with no separator, so a search can span the
        /// boundary: "Pain" + "Likert" gives "PainLikert", which matches "inlik".
        /// </summary>
        public string SearchableText() => RatingScaleName + RatingScaleTypeName;

        public RatingScaleListDTO ToRatingScaleListDTO()
        {
            return new()
            {
                RatingScaleId = RatingScaleId,
                RatingScaleName = RatingScaleName,
                RatingScaleTypeName = RatingScaleTypeName,
                NumberOfScores = NumberOfScores,
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<RatingScale> _ratingScaleReadRepo;
        private IReadOnlyRepository<RatingScaleType> _ratingScaleTypeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<RatingScale> ratingScaleReadRepo,
            IReadOnlyRepository<RatingScaleType> ratingScaleTypeReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _ratingScaleReadRepo = ratingScaleReadRepo;
            _ratingScaleTypeReadRepo = ratingScaleTypeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            Query query = request.Query;

            var clusterPreference = _getClusterPreferences.GetData();
            // A preference failure is returned as the result before either repository is read.
            if (clusterPreference.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreference.Error);

            // The inner join below drops any scale whose RatingScaleTypeId matches no type.
            var result = _ratingScaleReadRepo.GetAll();
            var typesResult = _ratingScaleTypeReadRepo.GetAll();

            // Alternate names are shown only when the caller asks for them and the cluster
            // preference allows them. Even then, each name falls back on its own to its primary
            // value when the alternate is blank or whitespace. Rows are sorted by whichever name
            // is shown, and a null NumberOfScores becomes 0.
            bool isUseAlternateNames = query.DisplayAlternateNames && clusterPreference.Value.UseAlternateNames;

            // read from db
            var ratingScales = result
                .Join(typesResult,
                    ratingScale => ratingScale.RatingScaleTypeId,
                    ratingScaleType => ratingScaleType.ID,
                    (ratingScale, ratingScaleType) => new { ratingScale, ratingScaleType }
                    )
                .Where(r => r.ratingScale.PropertyId.Equals(query.PropertyId))
                .Select(r => new Data()
                {
                    RatingScaleId = r.ratingScale.RatingScaleId,
                    RatingScaleName = isUseAlternateNames && !string.IsNullOrWhiteSpace(r.ratingScale.RatingScaleNameAlternate)
                                        ? r.ratingScale.RatingScaleNameAlternate
                                        : r.ratingScale.RatingScaleName,
                    RatingScaleTypeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(r.ratingScaleType.NameAlternate)
                                        ? r.ratingScaleType.NameAlternate
                                        : r.ratingScaleType.Name,
                    NumberOfScores = r.ratingScale.NumberOfScores.GetValueOrDefault()
                })
                .OrderBy(r => r.RatingScaleName)
                .ToList();

            // filter by search
            if (!string.IsNullOrWhiteSpace(query.Search))
            {
                // The filter runs on the already sorted list, so matches keep their order. It
                // compares ordinally, ignoring case, against the names shown, so with alternate
                // names on, a search for a primary name matches only if that text also appears in
                // what is shown.
                ratingScales = ratingScales.Where(d => d.SearchableText().Contains(query.Search, System.StringComparison.OrdinalIgnoreCase)).ToList();
            }

            // The work is synchronous. The list converts implicitly to a success result and is
            // wrapped in a completed task.
            return Task.FromResult<Result<List<Data>, Error>>(ratingScales);
        }
    }
}
