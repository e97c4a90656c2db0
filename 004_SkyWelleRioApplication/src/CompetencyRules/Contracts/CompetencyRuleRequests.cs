/*
 * Plain data carriers for a request that adds a numbered competency rule to a property, holding
 * the rule's scope and the competencies it requires. Neither class has behavior or validation.
 */
using Sky.NetCore.Model;


namespace Sky.WelleRio.Application.CompetencyRules.Contracts;

public class AddCompetencyRuleRequest
{
    public int PropertyId { get; set; }

    public int RuleNumber { get; set; }

    public int? AdminUnitId { get; set; }

    public CollectionItemKey<int> PositionKey { get; set; }

    public CollectionItemKey<int> GradeKey { get; set; }

    public PositionStates? PositionState { get; set; }

    public bool HasEqualWeightCompetencies { get; set; }

    public List<CompetencyToAdd> Competencies { get; set; }
}

public class CompetencyToAdd
{
    public int CompetencyId { get; set; }

    public int ProficiencyLevelId { get; set; }

    /// <summary>
    /// Nullable, so an entry can leave its weight unset.
    /// </summary>
    public decimal? Weight { get; set; }

    public bool MustPass { get; set; }

    public bool MustPassPreviousLevel { get; set; }
}
