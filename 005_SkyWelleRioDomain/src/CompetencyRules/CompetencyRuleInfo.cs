/*
 * Carries the input for creating or updating a competency rule: its order number, matching
 * conditions, the equal-weight flag and the outcome requests that CompetencyRule reads directly.
 * The two Create overloads differ only in whether an order number is supplied, and neither returns
 * a failure. As a value object, instances compare by the components yielded from
 * GetEqualityComponents.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.CompetencyRules
{
    public class CompetencyRuleInfo : Sky.NetCore.Model.ValueObject
    {
        private CompetencyRuleInfo(int? orderNumber,
            List<CompetencyRuleOutcomeInfo> competencyRuleOutcomesInfo,
            bool hasEqualWeightCompetencies,
            Id adminUnitId,
            CollectionItemKey<int>? position,
            CollectionItemKey<int>? grade,
            Id positionStateId)
        {
            OrderNumber = orderNumber;
            CompetencyRuleOutcomes = competencyRuleOutcomesInfo;
            AdminUnitId = adminUnitId;
            Position = position;
            Grade = grade;
            PositionStateId = positionStateId;
            HasEqualWeightCompetencies = hasEqualWeightCompetencies;
        }

        /// <summary>
        /// Leaves OrderNumber null. Such an info cannot go to CompetencyRule.Factory.Create, which
        /// casts OrderNumber to int.
        /// </summary>
        private CompetencyRuleInfo(
            List<CompetencyRuleOutcomeInfo> competencyRuleOutcomesInfo,
            bool hasEqualWeightCompetencies,
            Id adminUnitId,
            CollectionItemKey<int>? position,
            CollectionItemKey<int>? grade,
            Id positionStateId)
        {
            CompetencyRuleOutcomes = competencyRuleOutcomesInfo;
            AdminUnitId = adminUnitId;
            Position = position;
            Grade = grade;
            PositionStateId = positionStateId;
            HasEqualWeightCompetencies = hasEqualWeightCompetencies;
        }

        public int? OrderNumber { get; private set; }
        public Id AdminUnitId { get; private set; } = null!;
        
        public CollectionItemKey<int>? Position { get; private set; }
        public CollectionItemKey<int>? Grade { get; private set; }
        public Id PositionStateId { get; private set; } = null!;
        public bool HasEqualWeightCompetencies { get; private set; }
        /// <summary>
        /// Holds the caller's list reference as passed, so later changes to that list show here.
        /// </summary>
        public List<CompetencyRuleOutcomeInfo> CompetencyRuleOutcomes { get; private set; } = null!;

        public static Result<CompetencyRuleInfo, Error> Create(
            int orderNumber,
            List<CompetencyRuleOutcomeInfo> competencyRuleOutcomes,
            bool hasEqualWeightCompetencies,
            Id adminUnitId,
            CollectionItemKey<int>? position,
            CollectionItemKey<int>? grade,
            Id positionStateId)
        {
            return new CompetencyRuleInfo(orderNumber, competencyRuleOutcomes,hasEqualWeightCompetencies, adminUnitId, position, grade, positionStateId);
        }

        public static Result<CompetencyRuleInfo, Error> Create(
            List<CompetencyRuleOutcomeInfo> competencyRuleOutcomes,
            bool hasEqualWeightCompetencies,
            Id adminUnitId,
            CollectionItemKey<int>? position,
            CollectionItemKey<int>? grade,
            Id positionStateId)
        {
            return new CompetencyRuleInfo(competencyRuleOutcomes, hasEqualWeightCompetencies, adminUnitId, position, grade, positionStateId);
        }
        
        
        /// <summary>
        /// Equality compares the order number, the matching conditions, the weighting flag and the
        /// competency and level of each outcome.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            // Weights, must-pass flags and entity states are not yielded, so two infos that differ
            // only in those compare equal.
            yield return OrderNumber;
            yield return AdminUnitId;
            yield return Position?.Type;
            yield return Position?.Key;
            yield return Grade?.Type;
            yield return Grade?.Key;
            yield return PositionStateId;
            yield return HasEqualWeightCompetencies;
            // The ?? [] makes a null list yield no outcome components. Outcomes are yielded in
            // list order.
            foreach (var outcome in CompetencyRuleOutcomes ?? [])
            {
                yield return outcome.CompetencyId;
                yield return outcome.ProficiencyLevelId;
            }
        }

    }


}
