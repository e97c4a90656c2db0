/*
 * Validates UpdateClusterPreferencesRequest. DefaultLanguageCode is required and at most 3
 * characters. AlternateLanguageCode may be null, and otherwise it is capped at 3 characters; with
 * Stop, each rule reports only its first failure.
 */
using FluentValidation;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Clusters.Contracts;

public class UpdateClusterPreferencesRequestValidator : AbstractValidator<UpdateClusterPreferencesRequest>
{
    public UpdateClusterPreferencesRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.DefaultLanguageCode)
            .NotEmpty()
            .MaximumLength(3);

        RuleFor(x => x.AlternateLanguageCode)
            .MaximumLength(3);
    }
}
