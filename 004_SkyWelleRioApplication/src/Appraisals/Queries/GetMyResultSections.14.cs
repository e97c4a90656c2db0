/*
 * Builds a per-competency result breakdown from answers already loaded into the query envelope.
 * For each competency group it reports the supplied overall score and computes a weighted
 * indicator score. It then lists each appraiser's rounded score and every non-blank note. The
 * whole projection runs synchronously and is wrapped in an already-completed task carrying a
 * success result. Appraisers are matched to answers by AppraiserUserId against
 * envelope.Data.AppraiserUser, and rating settings such as Property, OverallRatings,
 * MaxRatingScore and UseAlternateNames are passed unchanged to _getOverallScore at both competency
 * and indicator level.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static partial class GetMyResultSections
    {
        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            /// <summary>
            /// Reads only envelope.Data; the cancellation token is never consulted, so the result
            /// is fully materialised by the ToList calls before the task is returned.
            /// </summary>
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> envelope, CancellationToken token)
            {
                // Competencies keep the order of envelope.Data.IndicatorAnswer, while indicators,
                // scores and notes inside each one are explicitly sorted.
                return Task.FromResult(Result.Success<List<Data>, Error>(
                    (from competency in envelope.Data.IndicatorAnswer
                     select new CompetencyDTO
                     {
                         // The competency score is not recalculated here: the precomputed
                         // competencyOverallScore is handed to _getOverallScore together with the
                         // rating settings, and the Value of what it returns is stored.
                         CompetencyName = competency.competencyGroup.Key.CompetencyName,
                         LevelName = competency.competencyGroup.Key.LevelName,
                         OverallScore = _getOverallScore.GetData(
                                                property: envelope.Data.Property,
                                                overallRatings: envelope.Data.OverallRatings,
                                                maxRatingScore: envelope.Data.MaxRatingScore,
                                                overallScore: competency.competencyOverallScore,
                                                useAlternateNames: envelope.Data.UseAlternateNames
                                            ).Value,
                         Indicators = (from answer in competency.competencyGroup.DefaultIfEmpty()
                                       group new { competency = answer } by new
                                       {
                                           // Answers sharing both IndicatorNumber and
                                           // IndicatorName form one indicator; every answer whose
                                           // Score is null or whose IsNA is set is then dropped
                                           // before averaging. The indicator score is a
                                           // weight-averaged mean rounded to two places away from
                                           // zero, for example scores 4 (weight 2) and 3 (weight
                                           // 1) give 11 / 3 = 3.666… which becomes 3.67. It stays
                                           // null when no answer is scored or when the weights add
                                           // up to zero, which also prevents division by zero.
                                           answer.category.section.indicator.IndicatorNumber,
                                           answer.category.section.indicator.IndicatorName
                                       } into indicatorGroup
                                       let indicatoreScores = indicatorGroup.Where(i => i.competency.category.section.indicator.Score.HasValue && !i.competency.category.section.indicator.IsNA).ToList()
                                       let totalScore = indicatoreScores.Count != 0
                                                            ? indicatoreScores.Sum(i => i.competency.category.section.indicator.Score.Value * i.competency.category.section.indicator.Weight)
                                                            : (decimal?)null
                                       let weightSum = indicatoreScores.Count == 0 ? 0 : indicatoreScores.Sum(i => i.competency.category.section.indicator.Weight)
                                       let overallScore = weightSum != 0 && totalScore.HasValue
                                                            ? Math.Round((totalScore / weightSum).Value, 2, MidpointRounding.AwayFromZero)
                                                            : (decimal?)null
                                       select new IndicatorAnswerDTO
                                                         {
                                                             // The computed indicator average, possibly null,
                                                             // goes through the same _getOverallScore call as the
                                                             // competency score, so both levels are shaped by the
                                                             // same rating settings.
                                                             IndicatorNumber = indicatorGroup.Key.IndicatorNumber,
                                                             IndicatorName = indicatorGroup.Key.IndicatorName,
                                                             OverallScore = _getOverallScore.GetData(
                                                                                property: envelope.Data.Property,
                                                                                overallRatings: envelope.Data.OverallRatings,
                                                                                maxRatingScore: envelope.Data.MaxRatingScore,
                                                                                overallScore: overallScore,
                                                                                useAlternateNames: envelope.Data.UseAlternateNames).Value,
                                                             Scores = (from i in indicatorGroup.DefaultIfEmpty()
                                                                       let appraiser = envelope.Data.AppraiserUser.FirstOrDefault(user => user.AppraiserUserId == i.competency.category.section.indicator.AppraiserUserId)
                                                                       let appraiserExist = appraiser != null && appraiser.AppraiserUserId == i.competency.category.section.indicator.AppraiserUserId
                                                                       let score = appraiserExist && !i.competency.category.section.indicator.IsNA && i.competency.category.section.indicator.Score.HasValue
                                                                                       ? i.competency.category.section.indicator.Score.Value
                                                                                       : (decimal?)null
                                                                       let scoreDescription = !score.HasValue ? null : i.competency.category.section.indicator.ScoreScaleDescription
                                                                       select new ScoreDTO
                                                                       {
                                                                           // Any appraiser type other than Self, Managerial or
                                                                           // Subordinate, including an answer with no matching
                                                                           // appraiser, is reported as Peers. Such an unmatched
                                                                           // answer is also flagged IsNAAnswer and gets no
                                                                           // score, even if a score was stored. A score only
                                                                           // appears when the appraiser is found, the answer is
                                                                           // not NA and a score exists; its description is
                                                                           // blanked otherwise. Scores are rounded to whole
                                                                           // numbers away from zero, so 3.5 becomes 4 and 2.5
                                                                           // becomes 3, and the list is sorted by the mapped
                                                                           // AppraisalType value.
                                                                           AppraisalType = appraiser?.AppraisalTypeId == AppraisalType.Self ? AppraisalTypes.Self :
                                                                                      appraiser?.AppraisalTypeId == AppraisalType.Managerial ? AppraisalTypes.Manager :
                                                                                      appraiser?.AppraisalTypeId == AppraisalType.Subordinate ? AppraisalTypes.Subordinate : AppraisalTypes.Peers,
                                                                           AppraiserName = appraiser?.AppraiserName,
                                                                           IsNAAnswer = appraiserExist ? i.competency.category.section.indicator.IsNA : true,
                                                                           Score = score.HasValue ? (int)Math.Round(score.Value, 0, MidpointRounding.AwayFromZero) : (int?)null,
                                                                           ScoreDescription = scoreDescription
                                                                       }).OrderBy(i => i.AppraisalType).ToList(),
                                                             Notes = (from i in indicatorGroup.DefaultIfEmpty()
                                                                      where !string.IsNullOrWhiteSpace(i.competency.category.section.indicator.Notes)
                                                                      select new
                                                                      {
                                                                          // Only notes that are not null, empty or whitespace
                                                                          // are kept; the appraiser is looked up separately
                                                                          // here, so a note whose AppraiserUserId matches no
                                                                          // appraiser still appears.
                                                                          appraiserUser = envelope.Data.AppraiserUser.FirstOrDefault(user => user.AppraiserUserId == i.competency.category.section.indicator.AppraiserUserId),
                                                                          i
                                                                      } into s
                                                                      select new NotesDTO
                                                                      {
                                                                          // An unmatched appraiser leaves AppraiserName null,
                                                                          // and notes are sorted by that name, so these
                                                                          // nameless notes sort together.
                                                                          AppraiserName = s.appraiserUser?.AppraiserName,
                                                                          Notes = s.i.competency.category.section.indicator.Notes
                                                                      }).OrderBy(i => i.AppraiserName).ToList()
                                                         }).OrderBy(i => i.IndicatorNumber).ToList()
                     }).ToList())
                );
            }
        }
    }
}
