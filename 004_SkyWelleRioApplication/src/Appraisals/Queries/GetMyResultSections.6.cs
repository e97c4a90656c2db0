/*
 * Builds a per-staff appraisal result list from indicator rows that have a score, computing
 * competency and overall weighted averages and a blended final score. Handle runs the whole query
 * synchronously and wraps the materialised list in a completed task. The rows come from
 * projectTables.GetAllAsQueryable, which takes the envelope together with the section-indicator
 * query. Each staff member becomes one Data record. The list is ordered by ascending raw weighted
 * sum, not by final score.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        /// <summary>
        /// Worked example: a staff member with a competency indicator (score 4, weight 1) and
        /// another indicator (score 3, weight 2) gets total competency 4, competency weight sum 1
        /// and average competency 4.00. The weighted sum is 4·1 + 3·2 = 10 and the weight sum is 3,
        /// so the average weighted score is 10·100/3 = 333.33. The final score is 333.33·0.90 +
        /// 4.00·0.10 = 300.397, which rounds to 300.40. Only the overall average is scaled by 100.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> query, CancellationToken cancellationToken)
        {
            // Because unscored rows are filtered out first, every Score! dereference below is on a
            // non-null value. GroupBy never yields empty groups. Each chained Select carries the
            // earlier fields forward so later steps can build on them. The competency list is
            // materialised so its Count and Sum can be reused. A staff member with no competency
            // indicators gets null total and average, and the average counts as 0 in the final
            // score. If all weights are zero, the average weighted score is null and likewise
            // counts as 0. Every step rounds half away from zero to two decimals.
            return Task.FromResult<Result<List<Data>, Error>>(projectTables
                .GetAllAsQueryable(query, projectTables.GetAllAppraisalSectionIndicatorsQuery(query))
                .Where(x => x.category.section.indicator.Score.HasValue)
                .GroupBy(x => new { StaffId = x.staff.Id.Value, StaffName = x.staff.Name })
                .Select(g => new
                {
                    g,
                    competencyScores = g
                        .Where(i => i.category.section.indicator is CompetencyAppraisalIndicator)
                        .Where(i => i.category.section.indicator.Score != null)
                        .ToList()
                })
                .Select(x => new
                {
                    x.g,
                    x.competencyScores,
                    totalCompetencyScore = x.competencyScores.Count != 0
                        ? (decimal?)x.competencyScores.Sum(i => i.category.section.indicator.Score!.Value * i.category.section.indicator.Weight)
                        : null
                })
                .Select(x => new
                {
                    x.g,
                    x.competencyScores,
                    x.totalCompetencyScore,
                    competencyWeightSum = x.competencyScores.Count == 0 ? 0m : x.competencyScores.Sum(i => i.category.section.indicator.Weight)
                })
                .Select(x => new
                {
                    x.g,
                    x.competencyScores,
                    x.totalCompetencyScore,
                    x.competencyWeightSum,
                    averageCompetencyScore = x.competencyWeightSum != 0 && x.totalCompetencyScore.HasValue
                        ? (decimal?)Math.Round((x.totalCompetencyScore / x.competencyWeightSum).Value, 2, MidpointRounding.AwayFromZero)
                        : null
                })
                .Select(x => new
                {
                    x.g,
                    x.competencyScores,
                    x.totalCompetencyScore,
                    x.competencyWeightSum,
                    x.averageCompetencyScore,
                    weightedSum = x.g.Sum(i => (decimal?)i.category.section.indicator.Score!.Value * i.category.section.indicator.Weight),
                    weightSum   = x.g.Sum(i => (decimal?)i.category.section.indicator.Weight)
                })
                .Select(x => new
                {
                    x.g,
                    x.weightedSum,
                    x.weightSum,
                    x.competencyScores,
                    x.totalCompetencyScore,
                    x.competencyWeightSum,
                    x.averageCompetencyScore,
                    averageWeightedScore = x.weightSum != null && x.weightSum != 0 && x.weightedSum != null
                        ? (decimal?)Math.Round(x.weightedSum!.Value * 100m / x.weightSum!.Value, 2, MidpointRounding.AwayFromZero)
                        : null
                })
                .Select(x => new
                {
                    x.g,
                    x.weightedSum,
                    x.weightSum,
                    x.competencyScores,
                    x.totalCompetencyScore,
                    x.competencyWeightSum,
                    x.averageCompetencyScore,
                    x.averageWeightedScore,
                    finalScore = Math.Round(
                        ((x.averageWeightedScore ?? 0m) * 0.90m) + ((x.averageCompetencyScore ?? 0m) * 0.10m),
                        2, MidpointRounding.AwayFromZero)
                })
                .OrderBy(x => x.weightedSum)
                .Select(x => new Data(
                    x.g.Key.StaffId,
                    x.g.Key.StaffName,
                    x.weightedSum,
                    x.weightSum,
                    x.competencyScores
                        .Select(competency => new
                        {
                            competency.category.section.indicator.IndicatorNumber,
                            competency.category.section.indicator.IndicatorName
                        })
                        .Select(competency => new MyResultCompetency(
                            competency.IndicatorNumber,
                            competency.IndicatorName))
                        .ToList(),
                    x.totalCompetencyScore,
                    x.competencyWeightSum,
                    x.averageCompetencyScore,
                    x.averageWeightedScore,
                    x.finalScore))
                .ToList());
        }
    }
}
