/*
 * Validates a count request under Stop cascading: PropertyId must be non-null and form an Id value
 * object, while the two optional ids face the same value-object check only when present.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class GetEmployeesCountRequestValidator : AbstractValidator<GetEmployeesCountRequest>
{
	public GetEmployeesCountRequestValidator()
	{
		RuleLevelCascadeMode = CascadeMode.Stop;

		CustomValidators.NotEmpty(RuleFor(x => x));

		CustomValidators
			.NotNull(RuleFor(x => x.PropertyId))
			.MustBeValueObject(id => Id.Create(id, nameof(GetEmployeesCountRequest.PropertyId)));

		// The ?? 0 fallback never applies, because When runs this rule only when the id has a
		// value.
		RuleFor(r => r.EmployeePropertyId)
			.MustBeValueObject(id => Id.Create(id ?? 0, nameof(GetEmployeesCountRequest.PropertyId)))
			.When(r => r.EmployeePropertyId.HasValue);

		RuleFor(r => r.RoleId)
			.MustBeValueObject(id => Id.Create(id ?? 0, nameof(GetEmployeesCountRequest.RoleId)))
			.When(r => r.RoleId.HasValue);
	}
}
