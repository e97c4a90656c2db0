/*
 * Validates a request to add a role to an external user: the request, both ids and the start date
 * must be present, and each id must build a valid Id.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ExternalUsers.Contracts;

public class AddExternalUserRoleRequestValidator : AbstractValidator<AddExternalUserRoleRequest>
{
	public AddExternalUserRoleRequestValidator()
	{
		// Each rule stops at its first failing check, so Id.Create is not tried on an empty id.
		RuleLevelCascadeMode = CascadeMode.Stop;

		RuleFor(x => x).NotEmpty();

		RuleFor(x => x.RolePropertyId).NotEmpty().MustBeValueObject(x =>Id.Create(x, "RolePropertyId"));

		RuleFor(x => x.RoleId).NotEmpty().MustBeValueObject(x => Id.Create(x, "RoleId"));

		RuleFor(x => x.StartDate).NotNull();
	}
}
