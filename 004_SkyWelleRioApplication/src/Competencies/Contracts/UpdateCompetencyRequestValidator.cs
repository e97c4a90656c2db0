/*
 * Validates an UpdateCompetencyRequest from the top down. CompetencyName is required and at most
 * 80 characters, the alternate name is capped at 80 and the description at 250. CategoryId must
 * form a valid Id when given. Each proficiency level is passed to
 * ProficiencyLevelsForUpdateValidator, which in turn passes each indicator to
 * IndicatorsForUpdateValidator.
 */
using FluentValidation;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using static CSharpFunctionalExtensions.Result;


namespace Sky.WelleRio.Application.Competencies.Contracts;

public class UpdateCompetencyRequestValidator : AbstractValidator<UpdateCompetencyRequest>
{
    public UpdateCompetencyRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        // A null CategoryId skips the check; GetValueOrDefault only unwraps a value that is known
        // to be present.
        RuleFor(x => x.CategoryId)
            .MustBeValueObject(id => Id.Create(id.GetValueOrDefault(), nameof(UpdateCompetencyRequest.CategoryId)))
            .When(x => x.CategoryId.HasValue);

        RuleFor(x => x.CompetencyName)
            .NotEmpty()
            .MaximumLength(80);

        RuleFor(x => x.CompetencyNameAlternate)
            .MaximumLength(80);

        RuleFor(x => x.Description)
            .MaximumLength(250);

        // A null list skips all level checks, while an empty list has nothing to iterate.
        When(x => x.ProficiencyLevels != null, () =>
        {
            RuleForEach(x => x.ProficiencyLevels)
                .SetValidator(new ProficiencyLevelsForUpdateValidator());
        });
    }
}

public class ProficiencyLevelsForUpdateValidator : AbstractValidator<ProficiencyLevelToUpdate>
{
    public ProficiencyLevelsForUpdateValidator()
    {
        RuleFor(x => x)
            .NotEmpty()
            .NotNull();

        // NotEmpty rejects 0, so the id must be non-zero and also pass Id.Create.
        RuleFor(x => x.ProficiencyLevelId)
            .NotEmpty()
            .MustBeValueObject(id => Id.Create(id, nameof(ProficiencyLevelToUpdate.ProficiencyLevelId)));

        // NotEmpty on an enum rejects its default value, so State must be set explicitly.
        RuleFor(x => x.State)
            .NotEmpty();

        When(x => x.Indicators != null, () =>
        {
            RuleForEach(x => x.Indicators)
                .SetValidator(new IndicatorsForUpdateValidator());

            // With HasEqualWeightIndicators false, every indicator not marked Deleted needs a
            // weight that is neither null nor 0 and passes CustomGreaterThanOrEqualTo(0). A
            // deleted indicator's weight is not checked.
            RuleForEach(x => x.Indicators)
                .ChildRules(Indicator =>
                {
                    Indicator.RuleFor(c => c.Weight)
                        .NotEmpty()
                        .CustomGreaterThanOrEqualTo(0)
                        .When(x => x.State != EntityState.Deleted);
                })
                .When(x => x.HasEqualWeightIndicators is false);
        });
    }
}

public class IndicatorsForUpdateValidator : AbstractValidator<IndicatorToUpdate>
{
    public IndicatorsForUpdateValidator()
    {
        RuleFor(x => x)
            .NotEmpty()
            .NotNull();

        // A null IndicatorId is accepted, and a given one must be positive.
        RuleFor(x => x.IndicatorId)
            .NotEmpty()
            .GreaterThan(0)
            .When(x => x.IndicatorId.HasValue);

        // IndicatorNumber must be positive, so 0 fails.
        RuleFor(x => x.IndicatorNumber)
            .NotEmpty()
            .GreaterThan(0);

        RuleFor(x => x.State)
            .NotEmpty();

        RuleFor(x => x.IndicatorName)
            .NotEmpty()
            .MaximumLength(250);

        RuleFor(x => x.IndicatorNameAlternate)
            .MaximumLength(250);
    }
}
