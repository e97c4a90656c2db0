using FluentValidation;
using System.Diagnostics.CodeAnalysis;

namespace Sky.WelleRio.Application.Forms.Contracts
{
	/// <summary>
	/// Checks a whole appraisal section, and each of its questions when a question list is sent; a
	/// missing list is not an error.
	/// </summary>
	public class SectionValidator : AbstractValidator<Section>
	{
		public SectionValidator()
		{
			RuleFor(x => x) //An Appraisal Section object must be passed in the action request body
				.NotEmpty()
				.NotNull();

			RuleFor(x => x.SectionNumber) //Section number is required and cannot be equal to 0
				.NotEmpty()
				.GreaterThan(0);

			RuleFor(x => x.SectionTitle) //Section title is required and cannot be longer that 50 characters
				.NotEmpty()
				.MaximumLength(50);

			RuleFor(x => x.SectionTitleAlternate) //Section title in alternate language is not mandetory information and cannot be longer than 50 characters
				.MaximumLength(50);

			RuleFor(x => x.AppraisalMethod) //Appraisal Method is required and must be one of Appraisal Methods enum values
				.NotEmpty()
				.IsInEnum();

            // A null Questions list is skipped, while an empty list passes because there are no
            // elements to check.
            When(x => x.Questions != null, ValidateQuestions); //Validate Questions list elements if availble in the request
		}

		private void ValidateQuestions()
		{
			RuleForEach(x => x.Questions)
				.SetValidator(new QuestionValidator());
		}
	}

	public class QuestionValidator : AbstractValidator<Question>
	{
		public QuestionValidator() :base() 
		{
			// The condition tests the question object, not the ID, so the greater-than-zero check
			// applies whenever the question exists.
			RuleFor(x => x.QuestionId) //If Question ID hav value then the value must de in the format of an integer greater than 0
				.GreaterThan(0)
				.When(x => x != null);

			RuleFor(x => x.QuestionNumber) //Question number is required and cannot be equal to 0
				.NotEmpty()
				.GreaterThan(0);

			RuleFor(x => x.QuestionText) //Question text is not mandetory information and cannot be longer than 150
				.MaximumLength(150);

			RuleFor(x => x.QuestionTextAlternate) //Question text in alternate language is not mandetory information and cannot be longer than 150
				.MaximumLength(150);

			// This condition also tests the question object, so a null count is what lets the
			// GreaterThan rule pass.
			RuleFor(x => x.AnswerMaximumCharactersCount) //If having value aswer maximum number of charachters count must be greater than 0
				.GreaterThan(0)
				.When(x => x != null);
		}
	}
}
