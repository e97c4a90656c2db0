/*
 * Validates a collection update: CollectionName must be non-empty and at most 50 characters, and
 * CollectionNameAlternate is held to the 50-character limit only when it is not null.
 * EmployeeCollectionItemValidator separately checks one entry's number and state.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class UpdateEmployeeCollectionRequestValidator : AbstractValidator<UpdateEmployeeCollectionRequest>
{
	public UpdateEmployeeCollectionRequestValidator()
	{
		RuleLevelCascadeMode = CascadeMode.Stop;

		CustomValidators.NotEmpty(RuleFor(x => x));

		// NotEmpty wraps the rule before MaximumLength, so under Stop an empty name reports only
		// the emptiness error.
		CustomValidators
			.MaximumLength(CustomValidators.NotEmpty(RuleFor(x => x.CollectionName)), 50);

		CustomValidators
			.MaximumLength(RuleFor(x => x.CollectionNameAlternate), 50)
			.When(x => x.CollectionNameAlternate is not null);
	}
}

public class EmployeeCollectionItemValidator : AbstractValidator<EmployeeParams>
{
	public EmployeeCollectionItemValidator()
	{
		RuleLevelCascadeMode = CascadeMode.Stop;

		CustomValidators
			.NotEmpty(RuleFor(x => x.EmployeeNumber));

		CustomValidators
			.NotEmpty(RuleFor(x => x.State))
			.IsInEnum();
	}
}
