using FluentValidation;
using Sky.WelleRio.Domain.Forms;

namespace Sky.WelleRio.Application.Forms.Contracts;

/// <summary>
/// Edit payload for a form; each section and question carries its own change state for the save
/// step.
/// </summary>
public class UpdateFormRequest
{
    public string FormName { get; set; } = null!;
    public string FormNameAlternate { get; set; } = null!;
    public List<SectionToUpdate> Sections { get; set; } = null!;
}

public class SectionToUpdate
{
    public int? SectionId { get; set; }
    public int SectionNumber { get; set; }
    public string SectionTitle { get; set; } = null!;
    public string SectionTitleAlternate { get; set; } = null!;
    public AppraisalMethods AppraisalMethod { get; set; }
    /// <summary>
    /// Tells the save step what to do with this section, so it must be a real value and not the
    /// default.
    /// </summary>
    public EntityState State { get; set; }

    public List<QuestionToUpdate> Questions { get; set; } = null!;
}

public class QuestionToUpdate
{
    public int? QuestionId { get; set; }
    public int QuestionNumber { get; set; }
    public string QuestionText { get; set; } = null!;
    public string QuestionTextAlternate { get; set; } = null!;
    public int? AnswerMaximumCharactersCount { get; set; }
    public bool IsQuestionDetailsModified { get; set; }
    public EntityState State { get; set; }
}

public class UpdateFormRequestValidator : AbstractValidator<UpdateFormRequest>
{
    public UpdateFormRequestValidator()
    {
        // Each rule stops at its first failure, so an empty FormName reports only NotEmpty and not
        // a length error too.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.FormName)
            .NotEmpty()
            .MaximumLength(50);

        RuleFor(x => x.FormNameAlternate)
            .MaximumLength(50);

        // A null Sections list is skipped entirely; only sent sections are checked.
        When(x => x.Sections != null, ValidateSections);
    }

    private void ValidateSections()
    {
        RuleForEach(x => x.Sections)
            .SetValidator(new SectionsForUpdateValidator());
    }
}

/// <summary>
/// The SectionId rules run only when an ID is sent, so new sections can omit it while existing ones
/// must give a positive ID.
/// </summary>
public class SectionsForUpdateValidator : AbstractValidator<SectionToUpdate>
{
    public SectionsForUpdateValidator()
    {
        RuleFor(x => x) //An Appraisal Section object must be passed in the action request body
            .NotEmpty()
            .NotNull();

        RuleFor(x => x.SectionId) //If Section ID hav value then the value must de in the format of an integer greater than 0
            .NotEmpty()
            .GreaterThan(0)
            .When(x => x.SectionId != null);

        // NotEmpty on an enum rejects its default value, so the enum member at zero can never be
        // sent as a state.
        RuleFor(x => x.State) //The state of a property indetifies the DB action, and it cannot be null
            .NotEmpty();

        RuleFor(x => x.SectionNumber) //Section number is required and cannot be equal to 0
            .NotEmpty()
            .GreaterThan(0);

        RuleFor(x => x.SectionTitle) //Section title is required and cannot be longer that 50 characters
            .NotEmpty()
            .MaximumLength(50);

        RuleFor(x => x.SectionTitleAlternate) //Section title in alternate language is not mandetory information and cannot be longer than 50 characters
            .MaximumLength(50);

        // NotEmpty also rejects the enum's zero value, so that member cannot be chosen even if
        // IsInEnum would allow it.
        RuleFor(x => x.AppraisalMethod) //Appraisal Method is required and must be one of Appraisal Methods enum values
            .NotEmpty()
            .IsInEnum();

        When(x => x.Questions != null, ValidateQuestions); //Validate Questions list elements if availble in the request
    }

    private void ValidateQuestions()
    {
        RuleForEach(x => x.Questions)
            .SetValidator(new QuestionsForUpdateValidator());
    }
}

/// <summary>
/// Same length limits as QuestionValidator, plus a required State for each question.
/// </summary>
public class QuestionsForUpdateValidator : AbstractValidator<QuestionToUpdate>
{
    public QuestionsForUpdateValidator()
    {
        RuleFor(x => x.QuestionId) //If Question ID hav value then the value must de in the format of an integer greater than 0
            .NotEmpty()
            .GreaterThan(0)
            .When(x => x.QuestionId != null);

        RuleFor(x => x.QuestionNumber) //Question number is required and cannot be equal to 0
            .NotEmpty()
            .GreaterThan(0);

        // As with sections, the zero-valued EntityState member is refused.
        RuleFor(x => x.State) //The state of a property indetifies the DB action, and it cannot be null
            .NotEmpty();

        RuleFor(x => x.QuestionText) //Question text is not mandetory information and cannot be longer than 150
            .MaximumLength(150);

        RuleFor(x => x.QuestionTextAlternate) //Question text in alternate language is not mandetory information and cannot be longer than 150
            .MaximumLength(150);

        // The condition checks the object rather than the count; a null count still passes because
        // GreaterThan ignores nulls.
        RuleFor(x => x.AnswerMaximumCharactersCount) //If having value aswer maximum number of charachters count must be greater than 0
            .GreaterThan(0)
            .When(x => x != null);
    }
}
