/*
 * Validates a LoadOptionsBase wrapper around BasicLoadOptions: its options member must be present,
 * and that member's PageIndex and PageSize must exceed zero.
 */
using Sky.NetCore.Web.Data.LoadOptions;
using FluentValidation;

namespace Sky.WelleRio.Application{

    public class LoadOptionsValidator : AbstractValidator<LoadOptionsBase<BasicLoadOptions>>
    {
        public LoadOptionsValidator()
        {
            RuleFor(loadOptions => loadOptions.options)
               .NotNull()
               .NotEmpty()
               .When(loadOptions => loadOptions != null, ApplyConditionTo.AllValidators);

            // This reads options.PageIndex, so it only runs when options is
            // present.
            RuleFor(loadOptions => loadOptions.options.PageIndex)
                .NotNull()
                .GreaterThan(0)
                .When(loadOptions => loadOptions.options != null, ApplyConditionTo.AllValidators);

            // Guarded like PageIndex above, so a missing options member yields only the failure
            // from the first rule.
            RuleFor(loadOptions => loadOptions.options.PageSize)
               .NotNull()
               .GreaterThan(0)
               .When(loadOptions => loadOptions.options != null, ApplyConditionTo.AllValidators);
        }
    }
}
