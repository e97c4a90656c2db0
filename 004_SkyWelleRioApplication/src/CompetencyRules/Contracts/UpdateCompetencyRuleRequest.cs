/*
 * Update payload for a rule. It has the criteria fields of an add request, without PropertyId and
 * RuleNumber, and a competency list in which each entry carries an EntityState.
 */
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Model;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class UpdateCompetencyRuleRequest
    {
        public int? AdminUnitId { get; set; }
        public CollectionItemKey<int> PositionKey { get; set; }
        public CollectionItemKey<int> GradeKey { get; set; }
        public PositionStates? PositionState { get; set; }
        public bool HasEqualWeightCompetencies { get; set; }
        public List<CompetencyToUpdate> Competencies { get; set; }
    }

    public class CompetencyToUpdate
    {
        /// <summary>
        /// RuleOutcomeId may be null, unlike CompetencyRuleOutcomeDTO.RuleOutcomeId. Weight is
        /// nullable as well.
        /// </summary>
        public int? RuleOutcomeId { get; set; }
        public int CompetencyId { get; set; }
        public int ProficiencyLevelId { get; set; }
        public decimal? Weight { get; set; }
        public bool MustPass { get; set; }
        public bool MustPassPreviousLevel { get; set; }
        public EntityState EntityState { get; set; }
    }
}
