/*
 * Validates an appraisal request submission: due date, a reason of at most 50 characters,
 * non-empty employee numbers, and, for each form, a weight and a form id passed through Id.Create.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class SubmitAppraisalRequestRequestValidator : AbstractValidator<SubmitAppraisalRequestParams>
{
    public SubmitAppraisalRequestRequestValidator()
    {
        this.RuleFor(x => x).NotEmpty().NotNull();
        
        this.RuleFor(x => x.DueDate).NotNull();
        this.RuleForEach(x => x.Forms).NotNull();
        this.RuleForEach(x => x.EmployeeNumbers).NotEmpty();
        this.RuleFor(x => x.RequestReason).NotEmpty().MaximumLength(50);
        
        this.RuleForEach(x => x.Forms).ChildRules(rule =>
        {
            rule.RuleFor(x => x).NotEmpty();
            // Bounds are inclusive: a weight of 0 or 100 passes, while 101 fails.
            rule.RuleFor(x => x.Weight).NotNull().GreaterThanOrEqualTo(0).LessThanOrEqualTo(100);
            rule.RuleFor(x => x.FormId).NotNull().MustBeValueObject(id => Id.Create(id, "FormId"));
        });
    }
}
