/*
 * Validates a BasicLoadOptions instance: the object must be present, and PageSize and PageIndex
 * must both be set and greater than zero, so a PageIndex of 0 is rejected.
 */
using Sky.NetCore.Web.Data.LoadOptions;
using FluentValidation;

namespace Sky.WelleRio.Application
{

    public class BasicLoadOptionsValidator : AbstractValidator<BasicLoadOptions>
    {
        public BasicLoadOptionsValidator()
        {
            RuleFor(loadOptions => loadOptions)
                .NotNull()
                .NotEmpty();

            RuleFor(loadOptions => loadOptions.PageSize)
                .NotNull()
                .GreaterThan(0);

            RuleFor(loadOptions => loadOptions.PageIndex)
                .NotNull()
                .GreaterThan(0);
        }
    }
}
