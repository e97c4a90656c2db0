/*
 * Validates an essay section update by requiring the request itself and running each answer's
 * QuestionId through Id.Create; answer text and the N/A flag are not checked here.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class UpdateEssayQuestionAnswersRequestValidator : AbstractValidator<UpdateEssaySectionRequest>
{
    public UpdateEssayQuestionAnswersRequestValidator()
    {
        this.RuleLevelCascadeMode = CascadeMode.Stop;
        
        this.RuleFor(x => x).NotNull();

        this.RuleForEach(x => x.EssayQuestionAnswers).ChildRules(r =>
        {
            r.RuleFor(a => a.QuestionId).NotNull()
                .MustBeValueObject(id => Id.Create(id, "QuestionId"));
        });
    }
}
