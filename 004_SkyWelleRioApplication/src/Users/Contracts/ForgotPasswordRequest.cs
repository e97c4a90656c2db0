/*
 * Request naming the user for a password reset. Its validator requires the object and a non-empty
 * UserName, and each rule stops at its first failure.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class ForgotPasswordRequest
    {
        public string UserName { get; set; } = null;
    }

    public class ForgotPasswordRequestValidator : AbstractValidator<ForgotPasswordRequest>
    {
        public ForgotPasswordRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.UserName).NotEmpty();

        }
    }
}
