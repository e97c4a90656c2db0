/*
 * Builds the answer for one appraisal indicator from a group of per-appraiser entries keyed by
 * indicator number and name. The overall score is converted by the supplied function. Each entry
 * becomes a score row, and each entry with non-blank notes becomes a note row. Both kinds of row
 * are matched to appraisers by user id; score rows are ordered by appraisal type and note rows by
 * appraiser name.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using AppraisalTypes = Sky.WelleRio.Application.Appraisals.Contracts.AppraisalTypes;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static partial class GetMyResultSections
    {
        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            /// <summary>
            /// One appraiser's answer to one indicator; a null Score or a true IsNA both leave the
            /// score row empty.
            /// </summary>
            private sealed record IndicatorEntry(Id AppraiserUserId, bool IsNA, decimal? Score, string ScoreScaleDescription, string Notes, decimal Weight);

            private static IndicatorAnswerDTO GetIndicatorAnswer(
                IGrouping<(int IndicatorNumber, string IndicatorName), IndicatorEntry> indicatorGroup,
                decimal? overallScore,
                List<AppraiserDTO> appraisers,
                Func<decimal?, OverallScore> getOverallScore)
            {
                // A score is kept only when an appraiser matches, the answer is not NA and a value
                // is present; otherwise both the score and its scale description are null. An
                // entry with no matching appraiser is reported as an NA answer.
                IndicatorAnswerDTO indicator = new()
                {
                    IndicatorNumber = indicatorGroup.Key.IndicatorNumber,
                    IndicatorName = indicatorGroup.Key.IndicatorName,
                    OverallScore = getOverallScore(overallScore),
                    Scores = (from i in indicatorGroup.DefaultIfEmpty()
                              let appraiser = appraisers.FirstOrDefault(m => m.AppraiserUserId == i.AppraiserUserId)
                              let appraiserExist = appraiser != null && appraiser.AppraiserUserId == i.AppraiserUserId
                              let score = appraiserExist && !i.IsNA && i.Score.HasValue ? i.Score.Value : (decimal?)null
                              let scoreDescription = !score.HasValue ? null : i.ScoreScaleDescription
                              select new ScoreDTO()
                              {
                                  // Self, Managerial and Subordinate are matched by type id; any
                                  // other id, or no matching appraiser, falls to Peers. Scores
                                  // round half away from zero to whole numbers, so 2.5 becomes 3
                                  // and 2.4 becomes 2.
                                  AppraisalType = appraiser?.AppraisalTypeId == (Id)AppraisalType.Self ? AppraisalTypes.Self : appraiser?.AppraisalTypeId == (Id)AppraisalType.Managerial ? AppraisalTypes.Managerial : appraiser?.AppraisalTypeId == (Id)AppraisalType.Subordinate ? AppraisalTypes.Subordinate : AppraisalTypes.Peers,
                                  AppraiserName = appraiser?.AppraiserName,
                                  IsNAAnswer = appraiserExist ? i.IsNA : true,
                                  Score = score.HasValue ? (int)Math.Round(score.Value, 0, MidpointRounding.AwayFromZero) : null,
                                  ScoreDescription = scoreDescription
                              })
                              .OrderBy(i => i.AppraisalType).ToList(),
                    Notes = (from i in indicatorGroup.DefaultIfEmpty()
                             where !string.IsNullOrWhiteSpace(i.Notes)
                             let appraiserUser = appraisers.FirstOrDefault(m => m.AppraiserUserId == i.AppraiserUserId)
                             select new NotesDTO()
                             {
                                 // The name is null when no appraiser matches the entry, and the
                                 // default string ordering sorts such notes first.
                                 AppraiserName = appraiserUser?.AppraiserName,
                                 Notes = i.Notes
                             })
                             .OrderBy(i => i.AppraiserName).ToList()
                };

                return indicator;
            }
        }
    }
}
