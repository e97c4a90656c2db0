/*
 * Request holding an optional EmployeeState and BasicLoadOptions paging, with a validator that
 * checks both.
 */
using FluentValidation;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class EmployeeBasicDetailsRequest
    {
        public EmployeeState? EmployeeState { get; set; }
        
        public BasicLoadOptions LoadOptions { get; set; } = null;
    }

    public class UserBasicDetailsRequestValidator : AbstractValidator<EmployeeBasicDetailsRequest>
    {
        public UserBasicDetailsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            // A null state skips the enum check; a set value must be a defined EmployeeState
            // member.
            RuleFor(x => x.EmployeeState).IsInEnum().When(x => x.EmployeeState.HasValue);

            // LoadOptions is required, and BasicLoadOptionsValidator then applies its paging rules
            // to it.
            RuleFor(x => x.LoadOptions)
            .NotNull()
            .SetValidator(new BasicLoadOptionsValidator());
        }
    }

}
