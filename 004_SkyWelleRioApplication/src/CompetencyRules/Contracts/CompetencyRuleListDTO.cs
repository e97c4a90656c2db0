/*
 * Row shapes for a rule listing. Each rule carries display names plus PropertyId, RuleId and
 * RuleNumber, and an optional list of outcome rows that hold no ids.
 */
using System.Collections.Generic;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class CompetencyRuleListDTO
    {
        public int PropertyId { get; set; }
        public int RuleId { get; set; }
        public int RuleNumber { get; set; }
        public string AdminUnitName { get; set; }
        public string PositionName { get; set; }
        public string PositionCollectionName { get; set; }
        public string GradeName { get; set; }
        public string GradeCollectionName { get; set; }
        public string PositionStateName { get; set; }
        public bool HasEqualWeightCompetencies { get; set; }
        /// <summary>
        /// Defaults to null, unlike CompetencyRuleDTO.Competencies, so a row whose outcomes were
        /// not filled in has no list at all.
        /// </summary>
        public List<CompetencyRuleOutcomeListDTO>? Competencies { get; set; } = null;
    }

    public class CompetencyRuleOutcomeListDTO
    {
        public string CompetencyName { get; set; } = null;
        public string ProficiencyLevelName { get; set; } = null;
        public string ProficiencyLevelColor { get; set; } = null;
        public decimal Weight { get; set; }
        public bool MustPass { get; set; }
        public bool MustPassPreviousLevel { get; set; }
    }
}
