/*
 * Identifies an employee within a property for the last-appraisal lookup. Its validator rejects a
 * null request and ids of 0, and passes each id through Id.Create via MustBeValueObject.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

using Sky.NetCore.Model.ValueObjects;
using FluentValidation;

public class EmployeeLastAppraisalRequestRequest
{
    public int PropertyId { get; set; }
    public int EmployeeId { get; set; }
}

public class EmployeeLastAppraisalRequestRequestValidator : AbstractValidator<EmployeeLastAppraisalRequestRequest>
{
    public EmployeeLastAppraisalRequestRequestValidator()
    {
        RuleFor(x => x)
            .NotEmpty()
            .NotNull();

        RuleFor(x => x.PropertyId)
            .NotEmpty()
            .MustBeValueObject(Id.Create);

        RuleFor(x => x.EmployeeId)
            .NotEmpty()
            .MustBeValueObject(Id.Create);
    }
}
