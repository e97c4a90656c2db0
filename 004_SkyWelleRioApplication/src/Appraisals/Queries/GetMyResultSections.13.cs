/*
 * Builds the signed-in user's appraisal results as a list whose categories, competencies and
 * indicators each carry a weighted average score. Handle first groups the user's positions by
 * campaign assess id. It then loads every result section for those ids, together with its answers
 * and campaign calculation data. Scored, non-N/A answers are grouped three levels deep: category,
 * then competency and level, then indicator. Each level's score is passed through
 * _getOverallScore.GetData. The per-position data is mapped to Data items, which all share one
 * category list, and the list is returned reversed.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Dispatcher.Repository;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Helper;
using System.Linq.Expressions;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler(IDispatcherRepository<Position> positionRepository,
                                IDispatcherRepository<CampaignAssessTemp> campaignAssessRepository,
                                IDispatcherRepository<ResultSection> resultSectionRepository) :
                                IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        #region Local Methods

        /// <summary>
        /// One row per loaded result section, used only to find an appraiser's type and name from
        /// the AppraiserUserId stored on each answer.
        /// </summary>
        private class AppraiserDTO
        {
            public decimal Weight { get; set; }

            /// <summary>
            /// Compared against AppraisalType.Self, Managerial and Subordinate to pick the ScoreDTO
            /// type; any other id falls through to AppraisalTypes.Core.
            /// </summary>
            public Id AppraisalTypeId { get; set; } = null!;

            /// <summary>
            /// Lookup key for answers; several sections can share one appraiser, and the lookups
            /// below take the first matching row.
            /// </summary>
            public Id AppraiserUserId { get; set; } = null!;

            public string AppraiserName { get; set; } = null!;
        }

        #endregion Local Methods

        /// <summary>
        /// The only exit shown returns Result.Success; repository failures, a missing "Weight" meta
        /// property (First throws) or a failed Convert.ChangeType surface as exceptions rather than
        /// as an Error.
        /// </summary>
        public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            // MyLogger is static, so this assignment is seen by every reader of
            // MyLinqExtensions.MyLogger from here on, not just this request.
            MyLinqExtensions.MyLogger = request.MyLogger;

            #region 1) get current logged in user result sections

            // Keeps positions whose employee is assigned to the current user and groups them by
            // CampaignAssess.Id. Keys become the ids queried next, and each group's positions feed
            // the Max taken before mapping.
            var positionsWithCampaignAssess = await positionRepository.GetListGroupedByAsync(
                search: position => position.Employee!.AssignedUserId == request.CurrentUser.Id,
                groupBy: position => position.CampaignAssess!.Id,
                pagingFilter: new(),
                sortingFilter: new(),
                includeProperties: position => new()
                {
                    position.CampaignAssess!.Campaign!.CalculationBase!,
                    position.CampaignAssess.Campaign.OverallRating!
                }, cancellationToken: cancellationToken);

            // When the user has no positions this list is empty, so the Contains filter matches no
            // section. Both competencyCategories and data then end up empty.
            var campaignAssessIds = positionsWithCampaignAssess.Keys.ToList();

            // A single page of short.MaxValue (32767) rows is requested, so at most that many
            // sections are loaded. ResultAnswers and the calculation base must be included,
            // because the grouping below reads them in memory.
            var resultSections = await resultSectionRepository.GetListAsync(
                search: resultSection => campaignAssessIds.Contains(resultSection.CampaignAssessTempId),
                pagingFilter: new () { PageSize = short.MaxValue, PageIndex = 1 },
                sortingFilter: new(),
                includeProperties:
                [
                    resultSection => resultSection.ResultAnswers,
                    resultSection => resultSection.CampaignAssessTemp.CampaignAssess.Campaign.CalculationBase!,
                    resultSection => resultSection.CampaignAssessTemp.CampaignAssess.Campaign.OverallRating!,
                ],
                configureWhere: null
            , cancellationToken: cancellationToken);

            #endregion 1) get current logged in user result sections

            #region 2) group competencies

            // The request's Property is read without a null check and passed unchanged to every
            // GetData call.
            var property = request.Property!.Value;
            // These three values are never reassigned in Handle, so every GetData call receives
            // null ratings, a null max score and false.
            List<OverallRating>? overallRatings = null;
            decimal? maxRatingScore = null;
            var useAlternateNames = false;
            // One DTO is made per section, with no de-duplication, so an appraiser with several
            // sections appears several times.
            var appraisers = resultSections
                .Select(resultSection => new AppraiserDTO
                {
                    AppraisalTypeId = resultSection.AppraisalTypeId,
                    AppraiserUserId = resultSection.AppraiserUserId,
                    AppraiserName = resultSection.AppraiserName
                }).ToList();

            // Only answers with a Score and IsNA false enter the query. The weight is the
            // QuestionnaireTemp meta property named "Weight", converted to decimal. Score is kept
            // only if it equals one of the level master's LevelScores values and is otherwise
            // null; null-score items stay in the groups but are excluded from every average. Each
            // level scores as sum(score × weight) / sum(weight), rounded to 2 places away from
            // zero. Example: 4 at weight 2 and 3 at weight 1 give 11 / 3 = 3.666…, which rounds to
            // 3.67.
            var competencyCategories
                = (from resultSection in resultSections
                   from answer in resultSection.ResultAnswers
                   where
                     answer.Score.HasValue && !answer.IsNA
                   let competency = answer.CampaignAssessQuestion.CampaignAssessPosition.CampaignAssessCompetency.Competency
                   let weight = (decimal)Convert.ChangeType(answer.CampaignAssessQuestion.QuestionnaireTemp.MetaProperties
                       .First(metaProperty => metaProperty.Name == "Weight").Value, typeof(decimal))!
                   let Level = answer.CampaignAssessQuestion.CampaignAssessPosition.CampaignAssessCompetency.Level
                   let valueByScore = Level.Master.LevelScores.Any(position => position.Value == answer.Score)
                   let Score = valueByScore ? answer.Score : null
                   let section = new
                   {
                       // Per-answer payload that every grouping level reads. AppraiserUserId is
                       // kept so each score and note can later be matched to its appraiser row.
                       indicator = new
                       {
                           answer.CampaignAssessQuestion.IndicatorNumber,
                           answer.CampaignAssessQuestion.IndicatorName,
                           Weight = weight,
                           answer.IsNA,
                           Score,
                           resultSection.AppraiserUserId,
                           answer.ScoreScaleDescription,
                           answer.Notes
                       },
                       competency,
                       level = Level
                   }
                   group new
                   {
                       // Wrapping the section gives range variables like i.section, and deeper
                       // levels chain further (category.section, competency.category.section).
                       section
                   }
                   by new
                   {
                       // Sections from different campaigns with the same CategoryOrder and
                       // CategoryName merge into one category. The outer list has no OrderBy, so
                       // it keeps grouping order.
                       resultSection.CampaignAssessTemp.CampaignAssess.Campaign.CalculationBase!.CategoryOrder,
                       resultSection.CampaignAssessTemp.CampaignAssess.Campaign.CalculationBase.CategoryName
                   } into categoryGroup
                   let categoryScores = categoryGroup
                       .Where(i => i.section.indicator.Score.HasValue && !i.section.indicator.IsNA)
                       .ToList()
                   let totalCategoryScore =
                   categoryScores.Count == 0
                   ? null
                   : (decimal?)categoryScores.Sum(i =>
                       i.section.indicator.Score!.Value * i.section.indicator.Weight)
                   let categoryWeightSum =
                   categoryScores.Count == 0
                   ? decimal.Zero
                   : categoryScores.Sum(i => i.section.indicator.Weight)
                   let categoryOverallScore =
                   categoryWeightSum == decimal.Zero || !totalCategoryScore.HasValue
                   ? null
                   : (decimal?)Math.Round(totalCategoryScore.Value / categoryWeightSum, 2, MidpointRounding.AwayFromZero)
                   select new CompetencyCategoryDTO()
                   {
                       // If no item in the category has a score, or the weights sum to zero, null
                       // is passed to GetData, and .Value is taken from its result either way.
                       CategoryOrder = categoryGroup.Key.CategoryOrder,
                       CategoryName = categoryGroup.Key.CategoryName,
                       OverallScore = _getOverallScore.GetData(property, overallRatings, maxRatingScore, categoryOverallScore, useAlternateNames)!.Value,
                       Competencies
                       = (from category in categoryGroup.DefaultIfEmpty()
                          group new
                          {
                              // Regroups the category's items, so competency scores use only
                              // answers already inside this category.
                              category
                          }
                          by new
                          {
                              // Name and level name together form the key, so the same competency
                              // at two levels becomes two entries, sorted by competency name.
                              CompetencyName = category.section.competency.CompetencyName,
                              LevelName = category.section.level.LevelName,
                          } into competencyGroup
                          let competencyScores = competencyGroup
                              .Where(i =>
                                  i.category.section.indicator.Score.HasValue &&
                                  !i.category.section.indicator.IsNA)
                              .ToList()
                          let totalCompetencyScore =
                          competencyScores.Count == 0
                          ? null
                          : (decimal?)competencyScores.Sum(i =>
                              i.category.section.indicator.Score!.Value * i.category.section.indicator.Weight)
                          let competencyWeightSum =
                          competencyScores.Count == 0
                          ? decimal.Zero
                          : competencyScores.Sum(i => i.category.section.indicator.Weight)
                          let competencyOverallScore =
                          competencyWeightSum == decimal.Zero || !totalCompetencyScore.HasValue
                          ? null
                          : (decimal?)Math.Round(totalCompetencyScore.Value / competencyWeightSum, 2, MidpointRounding.AwayFromZero)
                          select new CompetencyDTO()
                          {
                              // Same formula as the category, over this competency's answers only.
                              // Example: 2 at weight 1 and 4 at weight 3 give 14 / 4 = 3.5.
                              CompetencyName = competencyGroup.Key.CompetencyName,
                              LevelName = competencyGroup.Key.LevelName,
                              OverallScore = _getOverallScore.GetData(property, overallRatings, maxRatingScore, competencyOverallScore, useAlternateNames)!.Value,
                              Indicators
                              = (from competency in competencyGroup.DefaultIfEmpty()
                                 group new
                                 {
                                     competency
                                 }
                                 by new
                                 {
                                     // Indicators are keyed by number and name and ordered by
                                     // IndicatorNumber.
                                     IndicatorNumber = competency.category.section.indicator.IndicatorNumber,
                                     IndicatorName = competency.category.section.indicator.IndicatorName,
                                 } into indicatorGroup
                                 let indicatoreScores = indicatorGroup
                                     .Where(i => i.competency.category.section.indicator.Score.HasValue &&
                                        !i.competency.category.section.indicator.IsNA)
                                     .ToList()
                                 let totalScore =
                                 indicatoreScores.Count == 0
                                 ? null
                                 : (decimal?)indicatoreScores.Sum(i =>
                                   i.competency.category.section.indicator.Score!.Value * i.competency.category.section.indicator.Weight)
                                 let weightSum =
                                 indicatoreScores.Count == 0
                                 ? decimal.Zero
                                 : indicatoreScores.Sum(i => i.competency.category.section.indicator.Weight)
                                 let overallScore =
                                 weightSum == decimal.Zero || !totalScore.HasValue
                                 ? null
                                 : (decimal?)Math.Round(totalScore.Value / weightSum, 2, MidpointRounding.AwayFromZero)
                                 select new IndicatorAnswerDTO()
                                 {
                                     // This average spans every appraiser's answer to the
                                     // indicator. Example: self 4 and manager 5, both at weight 1,
                                     // give 4.5.
                                     IndicatorNumber = indicatorGroup.Key.IndicatorNumber,
                                     IndicatorName = indicatorGroup.Key.IndicatorName,
                                     OverallScore = _getOverallScore.GetData(property, overallRatings, maxRatingScore, overallScore, useAlternateNames)!.Value,
                                     Scores = (from i in indicatorGroup.DefaultIfEmpty()
                                               let appraiser = appraisers
                                                   .Where(dto => dto.AppraiserUserId == i.competency.category.section.indicator.AppraiserUserId)
                                                   .FirstOrDefault()
                                               let appraiserExist = appraiser != null &&
                                                   appraiser.AppraiserUserId == i.competency.category.section.indicator.AppraiserUserId
                                               let score = appraiserExist &&
                                                   !i.competency.category.section.indicator.IsNA &&
                                                   i.competency.category.section.indicator.Score.HasValue
                                                   ? i.competency.category.section.indicator.Score.Value
                                                   : (decimal?)null
                                               let scoreDescription = !score.HasValue
                                                   ? null
                                                   : i.competency.category.section.indicator.ScoreScaleDescription
                                               select new ScoreDTO()
                                               {
                                                   // One ScoreDTO is built per answer in the indicator
                                                   // group, ordered by AppraisalType. Score is rounded
                                                   // to a whole number away from zero, so 3.5 becomes 4
                                                   // and 2.5 becomes 3. When score is null,
                                                   // ScoreDescription is null too. IsNAAnswer is forced
                                                   // true only when no appraiser row matched.
                                                   AppraisalType =
                                                   appraiser.AppraisalTypeId == AppraisalType.Self
                                                   ? AppraisalTypes.Self
                                                   : appraiser.AppraisalTypeId == AppraisalType.Managerial
                                                   ? AppraisalTypes.Managerial
                                                   : appraiser.AppraisalTypeId == AppraisalType.Subordinate
                                                   ? AppraisalTypes.Subordinate
                                                   : AppraisalTypes.Core,
                                                   Score =
                                                   score.HasValue ? (int?)Math.Round(score.Value, 0, MidpointRounding.AwayFromZero) : null,
                                                   AppraiserName = appraiser.AppraiserName,
                                                   IsNAAnswer = appraiserExist ? i.competency.category.section.indicator.IsNA : true,
                                                   ScoreDescription = scoreDescription,
                                               }).OrderBy(i => i.AppraisalType).ToList(),

                                     Notes = (from i in indicatorGroup.DefaultIfEmpty()
                                              where !string.IsNullOrWhiteSpace(i.competency.category.section.indicator.Notes)
                                              let appraiserUser = appraisers
                                                  .Where(dto => dto.AppraiserUserId == i.competency.category.section.indicator.AppraiserUserId)
                                                  .FirstOrDefault()
                                              select new NotesDTO()
                                              {
                                                  // Only answers with non-whitespace notes are listed,
                                                  // each named from the first matching appraiser row
                                                  // and sorted by that name.
                                                  AppraiserName = appraiserUser.AppraiserName,
                                                  Notes = i.competency.category.section.indicator.Notes,
                                              }).OrderBy(i => i.AppraiserName).ToList()
                                 }).OrderBy(i => i.IndicatorNumber).ToList(),
                          }).OrderBy(c => c.CompetencyName).ToList(),
                   }).ToList();
            #endregion 2) group competencies

            // The mapper receives only the highest CampaignAssess score from each position group;
            // each mapped result then takes the grouped competencyCategories.
            var data = _mapper.Map<List<Data>>(positionsWithCampaignAssess
                .Select(campainAssScore => campainAssScore.Value.Max(layer => layer.CampaignAssess!.Score!.Value)).ToList());
            // Every Data item gets a reference to the same list instance, so a change made through
            // one item is visible through all of them.
            data.ForEach(result => result.CompetencyCategories = competencyCategories);
            // Reverses in place, so the returned order is the opposite of the position groups'
            // enumeration order.
            data.Reverse();
            // The list is wrapped as a success even when it is empty.
            return Result.Success<List<Data>, Error>(data);
        }
    }
}
