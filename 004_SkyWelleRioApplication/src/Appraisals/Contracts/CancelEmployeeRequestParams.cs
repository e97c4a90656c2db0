/*
 * Holds the employee number for cancelling an employee request, with a FluentValidation validator
 * that rejects a null object or an empty number.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

using FluentValidation;

public class CancelEmployeeRequestParams
{
    public string EmployeeNumber { get; set; } = null;
}

public class CancelEmployeeRequestParamsValidator : AbstractValidator<CancelEmployeeRequestParams>
{
    public CancelEmployeeRequestParamsValidator()
    {
        // Each rule stops at its first failing check.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.EmployeeNumber)
            .NotEmpty();
    }
}
