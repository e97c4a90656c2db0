/*
 * Defines the editable fields of a question and their validation rules: a required text, an
 * optional alternate text and an optional answer length cap.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Questions.Contracts;

public class UpdateQuestionRequest
{
    public string? QuestionText { get; set; }
    public string? QuestionTextAlternate { get; set; }
    public int? AnswerMaximumCharactersCount { get; set; } = null!;
}

public class UpdateQuestionRequestValidator : AbstractValidator<UpdateQuestionRequest>
{
    public UpdateQuestionRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty()
            .NotNull()
            ;

        // The text must be non-blank and at most 150 characters; with the Stop cascade, an empty
        // text reports only the NotEmpty error.
        RuleFor(x => x.QuestionText)
            .NotEmpty()
            .MaximumLength(150)
            ;

        RuleFor(x => x.QuestionTextAlternate)
            .MaximumLength(150)
            ;

        // The cap is optional, so null skips both checks; a value that is given must be at least
        // 1, and 0 or -5 fails.
        RuleFor(x => x.AnswerMaximumCharactersCount)
            .NotEmpty()
            .GreaterThan(0)
            .When(x => x.AnswerMaximumCharactersCount.HasValue)
            ;
    }
}
