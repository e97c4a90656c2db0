/*
 * Validates an employee-list query: PropertyId must form an Id value object, the optional filters
 * are checked only when set, and LoadOptions must be non-null before BasicLoadOptionsValidator
 * runs on it.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class GetEmployeesRequestValidator : AbstractValidator<GetEmployeesRequest>
{
	public GetEmployeesRequestValidator()
	{
		RuleLevelCascadeMode = CascadeMode.Stop;

		CustomValidators.NotEmpty(RuleFor(x => x));

		CustomValidators
			.NotNull(RuleFor(x => x.PropertyId))
			.MustBeValueObject(id => Id.Create(id, nameof(GetEmployeesRequest.PropertyId)));

		// State is checked only when present, and then it must be a defined EmployeeAuthState
		// member.
		CustomValidators.NotNull(RuleFor(x => x.State))
			.IsInEnum()
			.When(x => x.State.HasValue);

		// When set, the id must be non-empty and above zero, so 0 or -3 fails.
		CustomValidators.NotEmpty(RuleFor(x => x.EmployeePropertyId))
			.GreaterThan(0)
			.When(x => x.EmployeePropertyId.HasValue);

		CustomValidators.NotEmpty(RuleFor(x => x.RoleId))
			.GreaterThan(0)
			.When(x => x.RoleId.HasValue);

		CustomValidators.NotNull(RuleFor(x => x.LoadOptions))
			.SetValidator(new BasicLoadOptionsValidator());
	}
}
