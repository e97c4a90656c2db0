/*
 * Answer to an expired-password challenge: the challenge name, user name, new password and
 * session, all of which the validator requires to be non-empty.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class ResetExpiredPasswordRequest
    {
        public string ChallengeName { get; set; } = null;

        public string UserName { get; set; } = null;

        public string NewPassword { get; set; } = null;

        public string Session { get; set; } = null;
    }

    public class ResetExpiredPasswordRequestValidator : AbstractValidator<ResetExpiredPasswordRequest>
    {
        public ResetExpiredPasswordRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.ChallengeName).NotEmpty();

            RuleFor(x => x.UserName).NotEmpty();

            // Only presence is checked; this validator applies no length or character rules to
            // NewPassword.
            RuleFor(x => x.NewPassword).NotEmpty();

            RuleFor(x => x.Session).NotEmpty();
            
            
        }
    }
}
