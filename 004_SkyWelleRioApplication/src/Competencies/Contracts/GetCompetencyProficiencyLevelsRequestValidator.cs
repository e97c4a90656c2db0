/*
 * Validates GetCompetencyProficiencyLevelsRequest only by requiring that the request object itself
 * is not empty, so any IsActive value, including null, passes.
 */
using FluentValidation;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using static CSharpFunctionalExtensions.Result;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class GetCompetencyProficiencyLevelsRequestValidator : AbstractValidator<GetCompetencyProficiencyLevelsRequest>
{
    public GetCompetencyProficiencyLevelsRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();
    }
}
