/*
 * Defines a request that holds only load options, plus a FluentValidation validator. The validator
 * requires those options and passes them to BasicLoadOptionsValidator for checking.
 */
using FluentValidation;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Properties.Contracts;

public class GetPropertiesRequest
{
    public  BasicLoadOptions? LoadOptions { get; set; }
}

public class GetPropertiesRequestValidator : AbstractValidator<GetPropertiesRequest>
{
    public GetPropertiesRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x =>  x)
        .NotEmpty();

        RuleFor(x => x.LoadOptions).NotNull().SetValidator(new BasicLoadOptionsValidator());
    }
}
