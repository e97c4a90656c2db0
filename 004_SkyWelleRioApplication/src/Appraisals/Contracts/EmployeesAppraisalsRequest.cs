/*
 * Requests employee appraisals for one property, optionally narrowed to one admin unit, with
 * BasicLoadOptions attached. Its validator checks the property id, the load options and the unit
 * id.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

using Sky.NetCore.Web.Data.LoadOptions;
using Sky.NetCore.Model.ValueObjects;
using FluentValidation;

public class EmployeesAppraisalsRequest
{
    public int PropertyId { get; set; }
    public int? AdminUnitId { get; set; }
    public BasicLoadOptions? LoadOptions { get; set; } = null;
}

public class EmployeesAppraisalOverviewRequestValidator : AbstractValidator<EmployeesAppraisalsRequest>
{
    public EmployeesAppraisalOverviewRequestValidator()
    {
        // Stop ends a rule at its first failure, so the nested validator runs only on non-null
        // LoadOptions.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
          .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "PropertyId"));

        RuleFor(x => x.LoadOptions)
          .NotNull()
          .SetValidator(new BasicLoadOptionsValidator());

        // When covers the whole rule: a null AdminUnitId skips it, while 0 or a negative value
        // fails GreaterThan(0).
        RuleFor(x => x.AdminUnitId)
          .NotNull()
          .GreaterThan(0)
          .When(x => x.AdminUnitId is not null);
    
    }   
}
