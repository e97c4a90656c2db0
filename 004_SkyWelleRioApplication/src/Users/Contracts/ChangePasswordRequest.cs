/*
 * Carries a password change with login id, access token, current and new password, and validates
 * it. The Stop cascade at rule level means each field reports at most one message.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class ChangePasswordRequest
    {
        public string LoginId { get; set; } = null;

        public string AccessToken { get; set; } = null;

        public string CurrentPassword { get; set; } = null;

        public string NewPassword { get; set; } = null;
    }

    public class ChangePasswordRequestValidator : AbstractValidator<ChangePasswordRequest>
    {
        public ChangePasswordRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.LoginId).NotEmpty();

            RuleFor(x => x.AccessToken).NotEmpty();
            RuleFor(x => x.CurrentPassword).NotEmpty();

            
            // Checks run in order and stop at the first failure. "abcdefgh" passes the length
            // check and is reported only for the missing uppercase letter. "Passw0rd" fails only
            // on the special-character set, which accepts just @ $ ! % * # ? &.
            RuleFor(x => x.NewPassword)
                .NotEmpty()
                .MinimumLength(8)
                .Matches(@"[A-Z]").WithMessage("Password must contain at least one uppercase letter.")
                .Matches(@"[a-z]").WithMessage("Password must contain at least one lowercase letter.")
                .Matches(@"\d").WithMessage("Password must contain at least one number.")
                .Matches(@"[@$!%*#?&]").WithMessage("Password must contain at least one special character.");;
        }
    }
    
}
