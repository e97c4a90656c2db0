/*
 * Carries an optional new end date for an external user's role; its validator only requires that
 * the request itself is present.
 */
using System;
using FluentValidation;

namespace Sky.WelleRio.Application.ExternalUsers.Contracts
{
    public class UpdateExternalUserRoleRequest
    {
		public DateOnly? EndDate { get; set; } = default!;
	}

	public class UpdateExternalUserRoleRequestValidator : AbstractValidator<UpdateExternalUserRoleRequest>
	{
		public UpdateExternalUserRoleRequestValidator()
		{
			RuleFor(x => x).NotEmpty();
		}
    }
}
