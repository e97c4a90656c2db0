/*
 * Sign-in credentials with a validator requiring the object, UserName and Password to be
 * non-empty; unlike its neighbours it sets no cascade mode.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class SignInRequest
    {
        public string UserName { get; set; } = null;

        public string Password { get; set; } = null;
    }


    public class SignInRequestValidator : AbstractValidator<SignInRequest>
    {
        public SignInRequestValidator()
        {
            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.UserName).NotEmpty();

            RuleFor(x => x.Password).NotEmpty();
            
        }
    }
}
