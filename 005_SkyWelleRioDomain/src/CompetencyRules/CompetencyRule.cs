/*
 * Holds one competency rule: its matching conditions (admin unit, position state, a position or
 * position collection, a grade or grade collection) and the competency outcomes it requires, each
 * with a weight. Factory.Create builds a rule from a CompetencyRuleInfo and numbers its outcomes
 * from 1. UpdateCompetencyRule applies an info whose outcomes are tagged Deleted, Added or
 * Updated, handling them in that order. When equal weighting is on, both paths end by spreading
 * weights with AssignEqualWeightsCompetency, and CalculateWeightValue supplies the per-outcome
 * value to both.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Resources;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.CompetencyRules
{
    public class CompetencyRule : AggregateRoot
    {
        public bool HasEqualWeightCompetencies { get; private set; } = false;// Equal weight for competency

        /// <summary>
        /// Backing list for the outcomes. Its order decides which outcome receives the rounding
        /// remainder in AssignEqualWeightsCompetency.
        /// </summary>
        private readonly List<CompetencyRuleOutcome> competencyRuleOutcomes = new();

        private CompetencyRule(Id propertyId, Id ruleId, int ruleNumber,
            bool hasEqualWeightCompetencies,
            List<CompetencyRuleOutcomeInfo> competencyRuleOutcomesInfo,
            decimal weight)
        {
            PropertyId = propertyId;
            RuleId = ruleId;
            RuleNumber = ruleNumber;
            HasEqualWeightCompetencies = hasEqualWeightCompetencies;

            foreach (var outcomeInfo in competencyRuleOutcomesInfo)
            {
                // In equal-weight mode every outcome starts with the shared computed weight.
                // Otherwise the outcome's own Weight must be present, because .Value is read.
                var outcomeWeight = HasEqualWeightCompetencies ? weight : outcomeInfo.Weight.Value;

                // Ids are read from the growing list one at a time, so a new rule numbers its
                // outcomes 1, 2, 3 in input order.
                CompetencyRuleOutcome competencyRuleOutcome = new(propertyId, ruleId, GetNewRuleOutcomeId(), outcomeInfo, outcomeWeight);

                AddCompetencyRuleOutcome(competencyRuleOutcome);
            }
        }

        private CompetencyRule() { }//for EF


        public Id PropertyId { get; private set; }
        public Id RuleId { get; private set; }
        public int RuleNumber { get; private set; }
        public Id AdminUnitId { get; private set; }
        public Id? PositionId { get; private set; }
        public Id? PositionCollectionId { get; private set; }
        public Id? GradeId { get; private set; }
        public Id? GradeCollectionId { get; private set; }
        public Id PositionStateId { get; private set; }

        /// <summary>
        /// ToList returns a new list on each read, so callers cannot change the backing field
        /// through it.
        /// </summary>
        public virtual IReadOnlyList<CompetencyRuleOutcome> CompetencyRuleOutcomes => competencyRuleOutcomes.ToList();

        /// <summary>
        /// Returns the highest existing RuleOutcomeId plus one, or 1 when there are none, since Max
        /// over an empty sequence of a reference type yields null. Gaps are not filled: with ids 1,
        /// 2 and 5 the next is 6.
        /// </summary>
        private Id GetNewRuleOutcomeId()
        {
            Id? id = CompetencyRuleOutcomes.Select(x => x.RuleOutcomeId).Max();

            if (id == null) return Id.Of(1);

            return Id.Of((int)id + 1);
        }

        private void AddCompetencyRuleOutcome(CompetencyRuleOutcome competencyRuleOutcome)
        {
            competencyRuleOutcomes.Add(competencyRuleOutcome);
        }

        /// <summary>
        /// Returns true, or the first error met. An error return keeps every change made before it.
        /// Outcomes whose state is not Deleted, Added or Updated are left as they are.
        /// </summary>
        public Result<bool, Error> UpdateCompetencyRule(CompetencyRuleInfo competencyRuleInfo, Id weighingMethodId)
        {
            AdminUnitId = competencyRuleInfo.AdminUnitId;
            PositionStateId = competencyRuleInfo.PositionStateId;
            HasEqualWeightCompetencies = competencyRuleInfo.HasEqualWeightCompetencies;

            // Both ids are cleared first, so at most one is set, and none when Position is null or
            // of another key type. The grade block follows the same rule.
            PositionId = null;
            PositionCollectionId = null;

            if (competencyRuleInfo.Position is not null && competencyRuleInfo.Position.Type == KeyType.Collection)
                PositionCollectionId = Id.Of(competencyRuleInfo.Position.Key);
            else if (competencyRuleInfo.Position is not null && competencyRuleInfo.Position.Type == KeyType.Item)
                PositionId = Id.Of(competencyRuleInfo.Position.Key);

            GradeId = null;
            GradeCollectionId = null;

            if (competencyRuleInfo.Grade is not null && competencyRuleInfo.Grade.Type == KeyType.Collection)
                GradeCollectionId = Id.Of(competencyRuleInfo.Grade.Key);
            else if (competencyRuleInfo.Grade is not null && competencyRuleInfo.Grade.Type == KeyType.Item)
                GradeId = Id.Of(competencyRuleInfo.Grade.Key);

            // Taken before the deletions run, so a deleted highest id is not handed out again in
            // this call. For example, with ids 1–3 and 3 deleted, the first added outcome still
            // gets 4.
            Id ruleOutcomeId = GetNewRuleOutcomeId();

            // Deletions run first, so a competency freed by a deleted outcome can be reused below
            // without tripping the duplicate checks.
            foreach (var item in competencyRuleInfo.CompetencyRuleOutcomes.Where(x => x.EntityState == Competencies.EntityState.Deleted))
            {
                var competenyRuleOutcome = competencyRuleOutcomes.Where(x => x.RuleOutcomeId == item.RuleOutcomeId).TryFirst();

                if (competenyRuleOutcome.HasNoValue)
                    return Error.NotFound("CompetencyRuleOutcome", "CompetencyRuleOutcome", (int)item.RuleOutcomeId);

                DeleteCompetencyRuleOutcome(competenyRuleOutcome.Value);
            }

            foreach (var item in competencyRuleInfo.CompetencyRuleOutcomes.Where(x => x.EntityState != Competencies.EntityState.Deleted))
            {
                // The count includes outcomes tagged Deleted. In equal-weight mode the value is
                // replaced by AssignEqualWeightsCompetency after the loop.
                decimal weight = CalculateWeightValue(weighingMethodId, competencyRuleInfo.CompetencyRuleOutcomes.Count);

                if (item.EntityState == Competencies.EntityState.Added)
                {
                    // Checked against the live list, which already holds outcomes added earlier in
                    // this loop, so two Added entries for one competency also fail.
                    if (competencyRuleOutcomes.Any(x => x.CompetencyId == item.CompetencyId))
                        return Error.ValueAlreadyExist("Competency", "Competency", item.CompetencyId.ToString());

                    // An explicit weight must be present and have at most two decimals: 12.5
                    // passes, 12.505 fails.
                    decimal _weight = HasEqualWeightCompetencies ? weight : item.Weight!.Value;

                    if (Math.Round(_weight, 2) != _weight)
                        return CompetencyRuleOutcome.InvalidWeightPrecisionException(item.CompetencyId);

                    var competencyRuleOutcome = new CompetencyRuleOutcome(PropertyId, RuleId, ruleOutcomeId, item, _weight);

                    AddCompetencyRuleOutcome(competencyRuleOutcome);

                    ruleOutcomeId = Id.Of(ruleOutcomeId.Value + 1);
                }
                else if (item.EntityState == Competencies.EntityState.Updated)
                {
                    Maybe<CompetencyRuleOutcome> competencyRuleOutcomeMayBe = competencyRuleOutcomes
                        .Where(x => x.RuleOutcomeId == item.RuleOutcomeId).TryFirst();

                    if (competencyRuleOutcomeMayBe.HasNoValue)
                        return Error.NotFound("CompetencyRuleOutcome", "CompetencyRuleOutcome", (int)item.RuleOutcomeId);

                    // An outcome may keep its own competency but may not take one held by another
                    // outcome.
                    if (competencyRuleOutcomes.Any(x => x.RuleOutcomeId != item.RuleOutcomeId && x.CompetencyId == item.CompetencyId))
                        return Error.ValueAlreadyExist("Competency", "Competency", item.CompetencyId.ToString());

                    competencyRuleOutcomeMayBe.Value.UpdateCompetencyRuleOutcome(item);

                    if (!HasEqualWeightCompetencies)
                    {
                        Result<bool, Error> isWeightValid = competencyRuleOutcomeMayBe.Value.UpdateWeight(item.Weight.Value);

                        if (isWeightValid.IsFailure)
                            return CompetencyRuleOutcome.InvalidWeightPrecisionException(item.CompetencyId);
                    }
                }
            }

            if (competencyRuleOutcomes.Count > 0)
            {
                if (HasEqualWeightCompetencies)
                    AssignEqualWeightsCompetency(weighingMethodId);

                decimal totalWeight = competencyRuleOutcomes.Select(x => x.Weight).Sum();

                // Math.Round with no digit count rounds to a whole number, half to even. Totals
                // from 99.5 to 100.5 therefore pass; for example, 99.99 becomes 100. The Share
                // method skips this check.
                if (weighingMethodId == WeighingMethod.Weight && !HasEqualWeightCompetencies &&
                    Math.Round(totalWeight) != 100)
                    return InvalidWeightSummation(RuleNumber);
            }
            else
            {
                return CompetencyRuleMustHaveCompetencyRuleOutcome();
            }

            return true;
        }

        /// <summary>
        /// Under the Weight method the last outcome absorbs the rounding remainder. With 3 outcomes
        /// each gets 33.33, overflow is 100 - 99.99 = 0.01, so the last gets 33.34. With 6 outcomes
        /// each gets 16.67 and the last gets 16.65. Under Share every outcome gets 1. Every value
        /// has two decimals, so UpdateWeight accepts it, and its result is not read.
        /// </summary>
        private void AssignEqualWeightsCompetency(Id weighingMethodId)
        {
            if (!HasEqualWeightCompetencies) return;

            int countOfRuleOutcomes = competencyRuleOutcomes.Count;
            decimal eachWeightValue = CalculateWeightValue(weighingMethodId, competencyRuleOutcomes.Count);
            decimal overflowValue = 100 - Math.Round(eachWeightValue * competencyRuleOutcomes.Count, 2);

            for (int i = 0; i < countOfRuleOutcomes; i++)
            {
                if (weighingMethodId == WeighingMethod.Share)
                {
                    competencyRuleOutcomes[i].UpdateWeight(eachWeightValue);
                }
                else
                {
                    if (i == countOfRuleOutcomes - 1 && overflowValue != 0)
                        competencyRuleOutcomes[i].UpdateWeight(eachWeightValue + overflowValue);
                    else
                        competencyRuleOutcomes[i].UpdateWeight(eachWeightValue);
                }
            }
        }

        /// <summary>
        /// Under the Weight method this is 100 divided by the count, rounded to two places: 4
        /// outcomes give 25, 7 give 14.29. Share and any other method give 1.
        /// </summary>
        private static decimal CalculateWeightValue(Id weighingMethodId, int countOfOutcomes)
        {
            decimal eachWeightValue = 1;

            if (weighingMethodId == WeighingMethod.Weight)
                eachWeightValue = Math.Round(100m / countOfOutcomes, 2);
            else if (weighingMethodId == WeighingMethod.Share)
                eachWeightValue = 1;

            return eachWeightValue;
        }

        public void DeleteCompetencyRuleOutcomes()
        {
            competencyRuleOutcomes.Clear();
        }

        public void DeleteCompetencyRuleOutcome(CompetencyRuleOutcome competencyRuleOutcome)
        {
            competencyRuleOutcomes.Remove(competencyRuleOutcome);
        }

        public void UpdateRuleNumber(int ruleNumber)
        {
            RuleNumber = ruleNumber;
        }

        public static Error InvalidWeightSummation(int ruleNumber)
        {
            return new Error(
                "Weight",
                "The summation of rule outecome weights should be 100% for rule number : {0}",
                new List<ExceptionKeyword> { new ExceptionKeyword(ruleNumber) });
        }

        public static Error InvalidRuleNumber(int ruleNumber)
        {
            return new Error(
                "RuleNumber",
                "Invalid value. a rule number must be {0}",
                new List<ExceptionKeyword> { new ExceptionKeyword(ruleNumber) });
        }

        public static Error CompetencyRuleMustHaveCompetencyRuleOutcome()
        {
            return new Error(
                "CompetencyRule",
                $"Competency rule must have at least one competency");
        }

        public static Error RuleConditionAlreadyExist(string value)
        {
            return new Error(
                "CompetencyRule",
                "Rule condition matches rule number {0} condition",
                new List<ExceptionKeyword> { new ExceptionKeyword(value) });
        }

        public static Error RuleCantBeMovedToSameRuleNumber(int ruleNumber)
        {
            return new Error(
                "RuleNumber",
                "Rule cannot be moved to same rule number: {0}",
                new List<ExceptionKeyword> { new ExceptionKeyword(ruleNumber) });
        }

        public static class Factory
        {
            /// <summary>
            /// OrderNumber must have a value, because casting a null int? throws
            /// InvalidOperationException. With explicit weights, every outcome must carry a Weight.
            /// </summary>
            public static Result<CompetencyRule, Error> Create(
                Id propertyId, Id ruleId,
                CompetencyRuleInfo competencyRuleInfo,
                Id weighingMethodId)
            {
                decimal weight = CalculateWeightValue(weighingMethodId, competencyRuleInfo.CompetencyRuleOutcomes.Count);

                if (!competencyRuleInfo.HasEqualWeightCompetencies)
                {
                    // Finds the first outcome whose weight has more than two decimals; its
                    // competency is named in the error.
                    var item = competencyRuleInfo.CompetencyRuleOutcomes.FirstOrDefault(x =>
                        (Math.Round(x.Weight!.Value, 2) != x.Weight));

                    if (item != null)
                    {
                        return CompetencyRuleOutcome.InvalidWeightPrecisionException(item.CompetencyId);
                    }
                }

                var competencyRule = new CompetencyRule(propertyId, ruleId, (int)competencyRuleInfo.OrderNumber!,
                    competencyRuleInfo.HasEqualWeightCompetencies,
                    competencyRuleInfo.CompetencyRuleOutcomes, weight);

                competencyRule.PositionStateId = competencyRuleInfo.PositionStateId;
                competencyRule.AdminUnitId = competencyRuleInfo.AdminUnitId;

                competencyRule.PositionId = null;
                competencyRule.PositionCollectionId = null;

                if (competencyRuleInfo.Position != null && competencyRuleInfo.Position.Type == KeyType.Collection)
                    competencyRule.PositionCollectionId = Id.Of(competencyRuleInfo.Position.Key);
                else if (competencyRuleInfo.Position != null && competencyRuleInfo.Position.Type == KeyType.Item)
                    competencyRule.PositionId = Id.Of(competencyRuleInfo.Position.Key);

                competencyRule.GradeId = null;
                competencyRule.GradeCollectionId = null;

                if (competencyRuleInfo.Grade != null && competencyRuleInfo.Grade.Type == KeyType.Collection)
                    competencyRule.GradeCollectionId = Id.Of(competencyRuleInfo.Grade.Key);
                else if (competencyRuleInfo.Grade != null && competencyRuleInfo.Grade.Type == KeyType.Item)
                    competencyRule.GradeId = Id.Of(competencyRuleInfo.Grade.Key);

                // Runs after the constructor so the provisional equal weights are recomputed with
                // the rounding remainder.
                if (competencyRuleInfo.HasEqualWeightCompetencies)
                    competencyRule.AssignEqualWeightsCompetency(weighingMethodId);

                return competencyRule;
            }
        }
    }
}
