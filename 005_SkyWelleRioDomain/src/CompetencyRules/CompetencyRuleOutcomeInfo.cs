/*
 * Describes the outcome a competency rule expects for one competency at one proficiency level: an
 * optional weight, whether that level must be passed, and whether the level before it must be
 * passed. It is a value object, and its equality ignores RuleOutcomeId and EntityState. One Create
 * overload makes a new outcome marked Added with no id. The other rebuilds an outcome from a known
 * id and a state supplied by the caller, so a persistence state travels alongside the values.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.CompetencyRules
{
    public class CompetencyRuleOutcomeInfo : ValueObject
    {
        /// <summary>
        /// Leaves RuleOutcomeId unset and marks the state as Added, so RuleOutcomeId keeps its
        /// default value until another instance is built through the second constructor.
        /// </summary>
        private CompetencyRuleOutcomeInfo(Id competencyId,
                                          Id proficiencyLevelId,
                                          decimal? weight,
                                          bool mustPass,
                                          bool mustPassPreviousLevel)
        {
            CompetencyId = competencyId;
            ProficiencyLevelId = proficiencyLevelId;
            Weight = weight;
            MustPass = mustPass;
            MustPassPreviousLevel = mustPassPreviousLevel;
            EntityState = EntityState.Added;
        }

        /// <summary>
        /// Used to rebuild an outcome whose id and state are already known.
        /// </summary>
        private CompetencyRuleOutcomeInfo(Id ruleOutcomeId,
                                          Id competencyId,
                                          Id proficiencyLevelId,
                                          decimal? weight,
                                          bool mustPass,
                                          bool mustPassPreviousLevel,
                                          EntityState entityState)
        {
            RuleOutcomeId = ruleOutcomeId;
            CompetencyId = competencyId;
            ProficiencyLevelId = proficiencyLevelId;
            Weight = weight;
            MustPass = mustPass;
            MustPassPreviousLevel = mustPassPreviousLevel;
            EntityState = entityState;
        }

        public Id RuleOutcomeId { get; private set; }
        public Id CompetencyId { get; private set; }
        public Id ProficiencyLevelId { get; private set; }
        /// <summary>
        /// May be null; any value, including null, is stored without checks.
        /// </summary>
        public decimal? Weight { get; private set; }
        public bool MustPass { get; private set; }
        public bool MustPassPreviousLevel { get; private set; }
        public EntityState EntityState { get; private set; }

        /// <summary>
        /// Both overloads wrap the constructor with no checks, so the returned Result is always a
        /// success.
        /// </summary>
        public static Result<CompetencyRuleOutcomeInfo, Error> Create(Id competencyId,
                                                                      Id proficiencyLevelId,
                                                                      decimal? weight,
                                                                      bool mustPass,
                                                                      bool mustPassPreviousLevel)
        {
            return new CompetencyRuleOutcomeInfo(competencyId,
                                                 proficiencyLevelId,
                                                 weight,
                                                 mustPass,
                                                 mustPassPreviousLevel);
        }

        public static Result<CompetencyRuleOutcomeInfo, Error> Create(Id ruleOutcomeId,
                                                                      Id competencyId,
                                                                      Id proficiencyLevelId,
                                                                      decimal? weight,
                                                                      bool mustPass,
                                                                      bool mustPassPreviousLevel,
                                                                      EntityState entityState)
        {
            return new CompetencyRuleOutcomeInfo(ruleOutcomeId,
                                                 competencyId,
                                                 proficiencyLevelId,
                                                 weight,
                                                 mustPass,
                                                 mustPassPreviousLevel,
                                                 entityState);
        }

        /// <summary>
        /// Two outcomes with the same competency, level, weight and flags are equal even when their
        /// RuleOutcomeId or EntityState differ. This matters when a stored outcome is compared with
        /// a newly created one that has no id.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return CompetencyId;
            yield return ProficiencyLevelId;
            yield return Weight!;
            yield return MustPass!;
            yield return MustPassPreviousLevel!;
        }
    }
}
