/*
 * Represents one competency required by a rule: the competency, its proficiency level, two
 * must-pass flags and a weight, identified by PropertyId, RuleId and RuleOutcomeId. CompetencyRule
 * creates these and changes them through UpdateCompetencyRuleOutcome and UpdateWeight. The
 * constructor stores the weight as given, so the caller or UpdateWeight checks its precision.
 */
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Resources;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations.Schema;
using CSharpFunctionalExtensions;

namespace Sky.WelleRio.Domain.CompetencyRules
{
    public class CompetencyRuleOutcome : Sky.NetCore.Model.Entity
    {
        public CompetencyRuleOutcome(Id propertyId, Id ruleId,
            Id ruleOutcomeId, CompetencyRuleOutcomeInfo competencyRuleOutcomeInfo,
            decimal weight)
        {
            PropertyId = propertyId;
            RuleId = ruleId;
            RuleOutcomeId = ruleOutcomeId;
            CompetencyId = competencyRuleOutcomeInfo.CompetencyId;
            ProficiencyLevelId = competencyRuleOutcomeInfo.ProficiencyLevelId;
            Weight = weight;
            MustPass = competencyRuleOutcomeInfo.MustPass;
            MustPassPreviousLevel = competencyRuleOutcomeInfo.MustPassPreviousLevel;

        }

        private CompetencyRuleOutcome() { }//for EF

        public bool MustPass { get; private set; } = false;
        public bool MustPassPreviousLevel { get; private set; } = false;

        /// <summary>
        /// Copies the competency, level and must-pass flags from the request. Ids and Weight are
        /// left unchanged.
        /// </summary>
        public void UpdateCompetencyRuleOutcome(CompetencyRuleOutcomeInfo competencyRuleOutcomeInfo)
        {
            MustPassPreviousLevel = competencyRuleOutcomeInfo.MustPassPreviousLevel;
            ProficiencyLevelId = competencyRuleOutcomeInfo.ProficiencyLevelId;
            CompetencyId = competencyRuleOutcomeInfo.CompetencyId;
            MustPass = competencyRuleOutcomeInfo.MustPass;
        }

        /// <summary>
        /// Accepts at most two decimals, matching the decimal(19,2) column. 33.33 and 33.330 are
        /// stored; 33.333 returns the precision error and leaves Weight unchanged.
        /// </summary>
        public Result<bool, Error> UpdateWeight(decimal weight)
        {
            if (Math.Round(weight, 2) != weight)
            {
                return InvalidWeightPrecisionException(CompetencyId);
            }
            else
            {
                Weight = weight;

                return true;
            }
        }

        public Id PropertyId { get; private set; }
        public Id RuleId { get; private set; }
        public Id RuleOutcomeId { get; private set; }
        public Id CompetencyId { get; private set; }
        public Id ProficiencyLevelId { get; private set; }

        [Column(TypeName = "decimal(19,2)")]
        public decimal Weight { get; private set; }


        public static Error WeightShouldBeNullWhenHasEqualWeightTrue()
            => new(nameof(CompetencyRuleOutcome),
                $"Weight should be null when has equal weight competencies value is true");

        /// <summary>
        /// Names the competency whose weight has too many decimals. CompetencyRule returns it for
        /// both creation and update failures.
        /// </summary>
        public static Error InvalidWeightPrecisionException(Id CompetencyId)
        {
            return new(
             nameof(CompetencyRuleOutcome),
             $"Weight must have 0 - 2 decimal places. In Competency Id : {CompetencyId.Value}");
        }
    }


}
