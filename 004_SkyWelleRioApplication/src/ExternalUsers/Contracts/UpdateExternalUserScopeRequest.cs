/*
 * Carries a new scope for an external user, and validates it before use.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.ExternalUsers.Contracts
{
    public class UpdateExternalUserScopeRequest
    {
		public UserScope UserScope { get; set; } = default!;
    }

    public class UpdateExternalUserScopeRequestValidator : AbstractValidator<UpdateExternalUserScopeRequest>
    {
        public UpdateExternalUserScopeRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            // NotEmpty rejects the enum's default value, and IsInEnum rejects numbers that are not
            // defined members of UserScope.
            RuleFor(x => x.UserScope).NotEmpty().IsInEnum();
        }
    }
}
