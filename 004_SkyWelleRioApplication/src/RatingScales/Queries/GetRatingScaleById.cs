/*
 * Answers a read request for one rating scale of a site. A caller builds a Query through Create,
 * and Handler takes it wrapped in a QueryEnvelope and returns either a NotFound error or a filled
 * Data. Handler loads the scale with its scores and asks two repositories whether the scale is in
 * use. It then flattens the optional numeric settings and the sorted scores into Data.
 * ToRatingScaleDTO maps that Data onto the contract type used by callers.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.RatingScales.Contracts;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.RatingScales.Specifications;

namespace Sky.WelleRio.Application.RatingScales.Queries
{
    public class GetRatingScaleById
    {
        /// <summary>
        /// A Query can be built only through Create, and its private setters keep both ids fixed
        /// once it is built.
        /// </summary>
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            private Query(Id propertyId, Id ratingScaleId)
            {
                PropertyId = propertyId;
                RatingScaleId = ratingScaleId;
            }
            public Id PropertyId { get; private set; }
            public Id RatingScaleId { get; private set; }

            public static Query Create(
                Id propertyId,
                Id ratingScaleId
            )
            {
                return new Query(
                    propertyId,
                    ratingScaleId);
            }
        }
        /// <summary>
        /// Flat result of the lookup. The numeric-scale fields stay null when the scale has no
        /// numeric part, and NumberOfScores is 0 when the stored count is null.
        /// </summary>
        public sealed class Data
        {
            public Id RatingScaleId { get; set; } = null!;
            public string RatingScaleName { get; set; } = null!;
            public string? RatingScaleNameAlternate { get; set; }
            public Id RatingScaleTypeId { get; set; } = null!;
            public int NumberOfScores { get; set; }
            public int? RangeFrom { get; set; }
            public int? RangeTo { get; set; }
            public int? StepSize { get; set; }
            public string? AnchorLabelFrom { get; set; }
            public string? AnchorLabelTo { get; set; }
            public List<RatingScaleScoreDTO>? RatingScaleScores { get; set; } = null!;
            public bool IsRatingScaleUsed { get; set; }

            /// <summary>
            /// Copies every field except RatingScaleId onto the contract. It casts
            /// RatingScaleTypeId to int and renames the two anchor labels to LabelAnchorsFrom and
            /// LabelAnchorsTo. The scores list is assigned by reference, so the DTO and Data share
            /// one list.
            /// </summary>
            public RatingScaleDTO ToRatingScaleDTO()
            {
                return new RatingScaleDTO
                {
                    RatingScaleName = this.RatingScaleName,
                    RatingScaleNameAlternate = this.RatingScaleNameAlternate,
                    RatingScaleTypeId = (int)this.RatingScaleTypeId,
                    NumberOfScores = this.NumberOfScores,
                    IsRatingScaleUsed = this.IsRatingScaleUsed,
                    RatingScaleScores = this.RatingScaleScores,
                    RangeFrom = this.RangeFrom,
                    RangeTo = this.RangeTo,
                    StepSize = this.StepSize,
                    LabelAnchorsFrom = this.AnchorLabelFrom,
                    LabelAnchorsTo = this.AnchorLabelTo
                };
            }
        }
        /// <summary>
        /// The handler holds three read repositories, set once by the constructor, and does all its
        /// work synchronously inside Handle.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
        {
            private IReadOnlyRepository<RatingScale> _ratingScaleReadRepo;
            private IReadOnlyRepository<CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;

            public Handler(
               IReadOnlyRepository<RatingScale> ratingScaleReadRepo,
               IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo,
               IReadOnlyRepository<Property> propertyReadRepo
            )
            {
                _ratingScaleReadRepo = ratingScaleReadRepo;
                _competencyProficiencyLevelReadRepo = competencyProficiencyLevelReadRepo;
                _propertyReadRepo = propertyReadRepo;
            }
            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query,
                Result<Data, Error>> request,
                CancellationToken cancellationToken)
            {
                var query = request.Query;

                // The specification is given both the property id and the rating scale id.
                // TryFirst turns the result into a Maybe that is empty when nothing matches, and
                // otherwise holds the first match.
                var ratingScale = _ratingScaleReadRepo.Find(new RatingScalePKSpecificationWithScores(query.PropertyId, query.RatingScaleId)).TryFirst();
                // A missing scale ends the call here with a NotFound error whose detail joins both
                // ids with " - ", so no usage check runs.
                if (ratingScale.HasNoValue)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound("RatingScale", "RatingScale", $"{query.PropertyId} - {query.RatingScaleId}"));
                // A scale counts as used when it is the one the site's preferences rate
                // competencies on and the site has a proficiency level of a competency.
                var isRatingScaleUsed = _propertyReadRepo.GetAll().Any(p => p.PropertyId == query.PropertyId && p.PropertyPreferences.CompetencyRatingScaleId == query.RatingScaleId)
                    && _competencyProficiencyLevelReadRepo.GetAll().Any(p => p.PropertyId == query.PropertyId);
                // The && in the usage check stops after the property query when it finds nothing,
                // so proficiency levels are read only when the site's preferences point at this
                // scale. A null NumericScale turns all five numeric fields into null through the
                // ?. reads. Scores are cast to int and sorted ascending, so stored scores 3, 1, 2
                // come back as 1, 2, 3.
                var ratingScaleData = new Data
                {
                    RatingScaleId = ratingScale.Value.RatingScaleId,
                    RatingScaleName = ratingScale.Value.RatingScaleName,
                    RatingScaleNameAlternate = ratingScale.Value.RatingScaleNameAlternate,
                    RatingScaleTypeId = ratingScale.Value.RatingScaleTypeId,
                    NumberOfScores = ratingScale.Value.NumberOfScores ?? 0,
                    RangeFrom = ratingScale.Value.NumericScale?.RangeFrom,
                    RangeTo = ratingScale.Value.NumericScale?.RangeTo,
                    StepSize = ratingScale.Value.NumericScale?.StepSize,
                    AnchorLabelFrom = ratingScale.Value.NumericScale?.LabelAnchorsFrom,
                    AnchorLabelTo = ratingScale.Value.NumericScale?.LabelAnchorsTo,
                    IsRatingScaleUsed = isRatingScaleUsed,
                    RatingScaleScores = ratingScale.Value.RatingScaleScores.Select(ratingScaleScore => new RatingScaleScoreDTO()
                    {
                        Description = ratingScaleScore.Description,
                        DescriptionAlternate = ratingScaleScore.DescriptionAlternate,
                        Score = (int)ratingScaleScore.Score
                    }).OrderBy(r => r.Score).ToList(),
                };
                // Handle never awaits. The Data converts implicitly to a successful Result and is
                // returned as an already completed task.
                return Task.FromResult<Result<Data, Error>>(ratingScaleData);
            }
        }
    }
}
