/*
 * Validates a basic-details request: the whole request gets the shared non-empty check, PropertyId
 * must form an Id value object, and LoadOptions must be non-null before BasicLoadOptionsValidator
 * checks it.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class GetEmployeesBasicDetailsRequestValidator : AbstractValidator<GetEmployeesBasicDetailsRequest>
{
	public GetEmployeesBasicDetailsRequestValidator()
	{
		RuleLevelCascadeMode = CascadeMode.Stop;

		CustomValidators.NotEmpty(RuleFor(x => x));

		CustomValidators
			.NotNull(RuleFor(x => x.PropertyId))
			.MustBeValueObject(id => Id.Create(id, nameof(GetEmployeesBasicDetailsRequest.PropertyId)));

		CustomValidators.NotNull(RuleFor(x => x.LoadOptions))
			.SetValidator(new BasicLoadOptionsValidator());
	}
}
