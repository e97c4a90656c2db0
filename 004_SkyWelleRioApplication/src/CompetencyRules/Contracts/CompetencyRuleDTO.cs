/*
 * Read-side shapes for competency rules. One is a basic summary of a rule's names. The other is a
 * full rule with its id keys, display names and a list of outcome rows. Each row pairs a
 * competency with a proficiency level, a weight and two pass flags.
 */
using Sky.NetCore.Model;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class CompetencyRuleBasicDetailsDTO
    {
        public int PropertyId { get; set; }
        public int RuleId { get; set; }
        public string AdminUnitName { get; set; }
        public string PositionName { get; set; }
        public string PositionCollectionName { get; set; }
        public string GradeName { get; set; }
        public string GradeCollectionName { get; set; }
        public string PositionStateName { get; set; }
    }

    /// <summary>
    /// Holds each id or key beside its display name, such as AdminUnitId with AdminUnitName and
    /// PositionKey with PositionName. AdminUnitId and PositionStateId may be null.
    /// </summary>
    public class CompetencyRuleDTO
    {
        public int PropertyId { get; set; }
        public int RuleNumber { get; set; }
        public int? AdminUnitId { get; set; }
        public string AdminUnitName { get; set; }
        public CollectionItemKey<int> PositionKey { get; set; }
        public string PositionName { get; set; }
        public CollectionItemKey<int> GradeKey { get; set; }
        public string GradeName { get; set; }
        public int? PositionStateId { get; set; }
        public string PositionStateName { get; set; }
        public bool HasEqualWeightCompetencies { get; set; }
        /// <summary>
        /// Starts as an empty list, so a rule with no outcomes has an empty Competencies rather
        /// than null, unless a caller assigns null.
        /// </summary>
        public List<CompetencyRuleOutcomeDTO> Competencies { get; set; } = new List<CompetencyRuleOutcomeDTO>();
    }

    public class CompetencyRuleOutcomeDTO
    {
        public int RuleOutcomeId { get; set; }
        public int CompetencyId { get; set; }
        public string CompetencyName { get; set; } = null;
        public int ProficiencyLevelId { get; set; }
        public string ProficiencyLevelName { get; set; } = null;
        public string ProficiencyLevelColor { get; set; } = null;
        public decimal Weight { get; set; }
        public bool MustPass { get; set; }
        public bool MustPassPreviousLevel { get; set; }
    }
}
