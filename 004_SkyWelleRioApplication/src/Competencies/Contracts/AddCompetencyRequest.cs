/*
 * Defines the payload for adding a competency to a property, plus FluentValidation validators that
 * check it. A competency holds proficiency levels, and each level holds indicators.
 * AddCompetencyRequestValidator checks the top-level fields, then runs ProficiencyLevelsValidator
 * on each level, which runs IndicatorsValidator on each indicator. A level decides through
 * HasEqualWeightIndicators whether its indicators must each carry a Weight.
 */
using FluentValidation;
using FluentValidation.Results;
using Sky.NetCore.Exception;
using Sky.NetCore.Web.Extensions;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class AddCompetencyRequest
{
    public string CompetencyName { get; set; } = null!;

    public string? CompetencyNameAlternate { get; set; }

    public string? Description { get; set; }

    public int PropertyId { get; set; }

    public int? CategoryId { get; set; }

    public List<ProficiencyLevel> ProficiencyLevels { get; set; } = null!;
}

public class ProficiencyLevel
{
    public int ProficiencyLevelId { get; set; }
    public bool HasEqualWeightIndicators { get; set; }
    public bool IsActive { get; set; }
    public List<Indicator> Indicators { get; set; } = null!;
}

public class Indicator
{
    public int IndicatorNumber { get; set; }
    public string IndicatorName { get; set; } = null!;
    public string? IndicatorNameAlternate { get; set; }
    public decimal? Weight { get; set; }
    public bool AcceptNAAnswer { get; set; }
}

public class AddCompetencyRequestValidator : AbstractValidator<AddCompetencyRequest>
{
    public AddCompetencyRequestValidator()
    {
        // Inside each rule chain, the first failing check ends that chain. An empty PropertyId
        // therefore reports only the NotEmpty error, not also the Id.Create error.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        // NotEmpty rejects 0 for an int. Any other value must then pass Id.Create to count as
        // valid.
        RuleFor(x => x.PropertyId)
            .NotEmpty()
            .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, "PropertyId"));

        // The When guard runs this rule only when CategoryId has a value, so the cast never sees
        // null and an absent category is allowed.
        RuleFor(x => x.CategoryId)
            .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create((int)id!, "CategoryId"))
                .When(x => x.CategoryId.HasValue);

        RuleFor(x => x.CompetencyName)
            .NotEmpty()
            .MaximumLength(80);

        RuleFor(x => x.CompetencyNameAlternate)
            .MaximumLength(80);

        RuleFor(x => x.Description)
            .MaximumLength(250);

        RuleFor(x => x.ProficiencyLevels)
            .NotEmpty();

        RuleForEach(x => x.ProficiencyLevels)
            .SetValidator(new ProficiencyLevelsValidator());
    }
}

public class ProficiencyLevelsValidator : AbstractValidator<ProficiencyLevel>
{
    public ProficiencyLevelsValidator()
    {
        RuleFor(x => x)
            .NotEmpty()
            .NotNull();

        RuleFor(x => x.ProficiencyLevelId)
            .NotEmpty()
            .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, "ProficiencyLevelId"));

        RuleFor(x => x.Indicators)
            .NotEmpty();

        RuleForEach(x => x.Indicators)
            .SetValidator(new IndicatorsValidator());

        // When a level does not weight its indicators equally, every indicator in it needs a
        // Weight that is not null and is at least 0.
        RuleForEach(x => x.Indicators).ChildRules(Indicator =>
        {
            Indicator.RuleFor(c => c.Weight)
                .NotEmpty()
                .CustomGreaterThanOrEqualTo(0);
        }).When(x => !x.HasEqualWeightIndicators);
    }
}

public class IndicatorsValidator : AbstractValidator<Indicator>
{
    public IndicatorsValidator()
    {
        RuleFor(x => x)
            .NotEmpty()
            .NotNull();

        // NotEmpty rejects 0, and GreaterThan(0) also rejects negative numbers.
        RuleFor(x => x.IndicatorNumber)
            .NotEmpty()
             .GreaterThan(0);

        RuleFor(x => x.IndicatorName)
            .NotEmpty()
            .MaximumLength(250);

        RuleFor(x => x.IndicatorNameAlternate)
            .MaximumLength(250);

        // A Weight that is supplied must be at least 0, whatever the level's
        // HasEqualWeightIndicators flag says.
        RuleFor(x => x.Weight)
            .GreaterThanOrEqualTo(0)
            .When(x => x.Weight.HasValue);
    }
}
