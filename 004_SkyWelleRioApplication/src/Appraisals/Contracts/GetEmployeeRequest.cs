/*
 * Validates a single-employee lookup: the request must be present and its employee number must not
 * be null, empty or whitespace.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetEmployeeRequestValidator : AbstractValidator<GetEmployeeRequest>
{
    public GetEmployeeRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.EmployeeNumber)
            .NotEmpty();
    }
}

public class GetEmployeeRequest
{
    public string EmployeeNumber { get; set; }
}
