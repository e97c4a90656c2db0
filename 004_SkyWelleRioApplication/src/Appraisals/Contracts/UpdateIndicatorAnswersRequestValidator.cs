/*
 * Validates a competency section update by passing the proficiency level id and each indicator id
 * through Id.Create. Because each rule chain stops at its first failure, a failed NotNull skips
 * that id check. Scores and notes are not checked here.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class UpdateIndicatorAnswersRequestValidator : AbstractValidator<UpdateCompetencySectionRequest>
{
    public UpdateIndicatorAnswersRequestValidator()
    {
        this.RuleLevelCascadeMode = CascadeMode.Stop;
        
        this.RuleFor(x => x.ProficiencyLevelId).NotNull().MustBeValueObject(id => Id.Create(id, "ProficiencyLevelId"));
        
        this.RuleFor(x => x).NotNull();
        
        this.RuleForEach(x => x.IndicatorAnswers).ChildRules(r =>
            {
                r.RuleFor(x => x.IndicatorId).NotNull().MustBeValueObject(id => Id.Create(id, "IndicatorId"));
            });
    }
}
