/*
 * Validates employee-detail parameters: load options are required and go to the shared basic
 * load-options validator only after NotNull passes, because Stop cascade ends the rule at its
 * first failure. A request state is optional but, if given, must be a defined enum value.
 */
using FluentValidation;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetRequestEmployeeDetailsParamsValidator 
    : AbstractValidator<GetRequestEmployeeDetailsParams>
{
    public GetRequestEmployeeDetailsParamsValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.LoadOptions)
            .NotNull()
            .SetValidator(new BasicLoadOptionsValidator());

        When(
            x => x.RequestState.HasValue,
            () => RuleFor(x => x.RequestState)
                .NotNull()
                .IsInEnum()
        );
    }
}

public class GetRequestEmployeeDetailsParams
{
    public AppraisalState? RequestState { get; set; }

    public BasicLoadOptions? LoadOptions { get; set; } = null;
}
