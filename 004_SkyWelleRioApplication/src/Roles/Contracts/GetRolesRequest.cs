/*
 * Carries the load options and active flag for listing roles. It checks that the request and its
 * LoadOptions are present and hands LoadOptions to BasicLoadOptionsValidator.
 */
using FluentValidation;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Roles.Contracts
{
    public class GetRolesRequest
    {
        public BasicLoadOptions LoadOptions { get; set; } = null!;
        public bool IsActive { get; set; }
    }

    public class GetRolesRequestValidator : AbstractValidator<GetRolesRequest>
    {
        public GetRolesRequestValidator()
        {
            this.RuleLevelCascadeMode = CascadeMode.Stop;

            this.RuleFor(x => x)
                .Cascade(CascadeMode.Stop)
                .NotEmpty();

            // NotNull runs first, so with Stop a null LoadOptions never reaches the nested
            // validator.
            this.RuleFor(x => x.LoadOptions)
                .NotNull()
                .SetValidator(new BasicLoadOptionsValidator());

            this.RuleFor(x => x.IsActive)
                .NotNull();
        }
    }
}
