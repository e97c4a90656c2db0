/*
 * Request to reassign an appraisal by property id and employee number; the validator stops each
 * rule at its first failure and rejects a blank employee number.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class ReassignAppraisalRequest
{
    public int PropertyId { get; set; }
    public string EmployeeNumber { get; set; }
}

public class ReassignAppraisalRequestValidator : AbstractValidator<ReassignAppraisalRequest>
{
    public ReassignAppraisalRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x).NotEmpty();

        RuleFor(x => x.PropertyId)
            .MustBeValueObject(id => Id.Create(id, nameof(ReassignAppraisalRequest.PropertyId)))
            .NotNull();

        RuleFor(x => x.EmployeeNumber)
            .NotEmpty();
    }
}
