/*
 * Holds an optional end date for an employee role; its validator applies only the shared non-empty
 * check to the whole request.
 */
namespace Sky.WelleRio.Application.Employees.Contracts;
using FluentValidation;
using Microsoft.Extensions.Localization;
using Sky.NetCore.Web.Data;

public class UpdateEmployeeRoleRequest
{
	public DateOnly? EndDate { get; set; }
}

public class UpdateEmployeeRoleRequestValidator : AbstractValidator<UpdateEmployeeRoleRequest>
{
	public UpdateEmployeeRoleRequestValidator()
	{
		CustomValidators
			.NotEmpty(RuleFor(x => x));
	}
}
