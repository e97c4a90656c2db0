/*
 * Request to refresh tokens for a user. It is validated so that the object, UserName and
 * RefreshToken are all present, and each rule stops at its first failure.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class RefreshTokenRequest
    {
        public string UserName { get; set; } = null;

        public string RefreshToken { get; set; } = null;
    }

    public class RefreshTokenRequestValidator : AbstractValidator<RefreshTokenRequest>
    {
        public RefreshTokenRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.UserName).NotEmpty();

            RuleFor(x => x.RefreshToken).NotEmpty();
        }
    }
}
