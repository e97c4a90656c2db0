/*
 * Carries a verification code, user name and new password for a password reset, validated by
 * ConfirmForgotPasswordRequestValidator.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class ResetPasswordRequest
    {
        public string VerificationCode { get; set; } = null;

        public string UserName { get; set; } = null;

        public string Password { get; set; } = null;
    }

    public class ConfirmForgotPasswordRequestValidator : AbstractValidator<ResetPasswordRequest>
    {
        public ConfirmForgotPasswordRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            // The anchors require exactly six digits and nothing else: "123456" passes, while
            // "12345" and "12345a" fail.
            RuleFor(x => x.VerificationCode)
                .NotEmpty()
                .Matches(@"^\d{6}$").WithMessage("Verification code must be a 6-digit number.");

            RuleFor(x => x.UserName)
                .NotEmpty()
                .MaximumLength(50);

            // Same ordered checks as in ChangePasswordRequestValidator: at least eight characters,
            // then an upper, a lower, a digit and one of @ $ ! % * # ? &. With the Stop cascade,
            // only the first failure is reported.
            RuleFor(x => x.Password)
                .NotEmpty()
                .MinimumLength(8)
                .Matches(@"[A-Z]").WithMessage("Password must contain at least one uppercase letter.")
                .Matches(@"[a-z]").WithMessage("Password must contain at least one lowercase letter.")
                .Matches(@"\d").WithMessage("Password must contain at least one number.")
                .Matches(@"[@$!%*#?&]").WithMessage("Password must contain at least one special character.");

        }
    }
}
