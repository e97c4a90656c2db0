/*
 * Request for a result's main details; unlike the sibling NotNull checks, NotEmpty here also
 * rejects an empty or whitespace employee number such as "" or "  ".
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetResultMainDetailsRequest
{
    public string EmployeeNumber { get; set; } 
}

public class GetResultMainDetailsRequestValidator : AbstractValidator<GetResultMainDetailsRequest>
{
    public GetResultMainDetailsRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x).NotEmpty();

        RuleFor(x => x.EmployeeNumber)
            .NotEmpty();
    }
}
