/*
 * Defines the input for adding an appraisal rule and its FluentValidation validator. A rule is
 * scoped by property and rule number and can be narrowed by admin unit, position, grade,
 * appraisee, position state or designation. The appraiser is given either by employee number or
 * indirectly by admin unit level or designation. Each optional field is checked only when it is
 * supplied, so a null leaves it unconstrained.
 */
using FluentValidation;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.AppraisalRules.Contracts;

public class AddAppraisalRuleRequest
{
    public int PropertyId { get; set; }
    public int RuleNumber { get; set; }
    public int? AdminUnitId { get; set; }
    public CollectionItemKey<int> PositionKey { get; set; }
    public CollectionItemKey<int> GradeKey { get; set; }
    public CollectionItemKey<string> AppraiseeEmployeeKey { get; set; }
    public PositionStates? PositionState { get; set; }
    public int? AppraiserPropertyId { get; set; }
    public string AppraiserEmployeeNumber { get; set; }
    public int? AdminUnitLevelNumber { get; set; }
    public Designations? Designation { get; set; }
}

public class AddAppraisalRuleRequestValidator : AbstractValidator<AddAppraisalRuleRequest>
{
    public AddAppraisalRuleRequestValidator()
    {
        // Each rule chain stops at its first failure, so a RuleNumber of 0 reports only the
        // NotEmpty error, not also GreaterThan.
        this.RuleLevelCascadeMode = CascadeMode.Stop;
        
        this.RuleFor(x => x).NotEmpty();
        this.RuleFor(x => x.PropertyId).NotEmpty().MustBeValueObject(id => Id.Create(id, "PropertyId"));
        this.RuleFor(x => x.RuleNumber).NotEmpty().GreaterThan(0);
        this.RuleFor(x => x.AdminUnitId).NotEmpty().GreaterThan(0).When(x => x.AdminUnitId.HasValue);
        // The When guard keeps the Key selector from dereferencing a null PositionKey; GradeKey
        // and AppraiseeEmployeeKey follow the same pattern.
        this.RuleFor(x => x.PositionKey.Key).NotEmpty().GreaterThan(0).When(x => x.PositionKey is not null);
        this.RuleFor(x => x.GradeKey.Key).NotEmpty().GreaterThan(0).When(x => x.GradeKey is not null);
        this.RuleFor(x => x.AppraiseeEmployeeKey.Key).NotEmpty().When(x => x.AppraiseeEmployeeKey is not null);
        // Type is checked only once a key value is present, so a key object whose Key is null
        // skips the type check.
        this.RuleFor(x => x.PositionKey.Type).NotEmpty().IsInEnum().When(x => x.PositionKey is not null && x.PositionKey.Key != null);
        this.RuleFor(x => x.GradeKey.Type).NotEmpty().IsInEnum().When(x => x.GradeKey is not null && x.GradeKey.Key != null);
        this.RuleFor(x => x.AppraiseeEmployeeKey.Type).NotEmpty().IsInEnum().When(x => x.AppraiseeEmployeeKey is not null && x.AppraiseeEmployeeKey.Key is not null);
        this.RuleFor(x => x.PositionState).NotEmpty().IsInEnum().When(x => x.PositionState.HasValue);
        this.RuleFor(x => x.Designation).NotEmpty().IsInEnum().When(x => x.Designation.HasValue);
        this.RuleFor(x => x.AppraiserPropertyId).NotNull().GreaterThanOrEqualTo(1).When(x => x.AppraiserPropertyId.HasValue);
        // An appraiser employee number is required unless the appraiser is resolved another way:
        // with AdminUnitLevelNumber = 2 or any Designation set, a null number passes.
        this.RuleFor(x => x.AppraiserEmployeeNumber).NotNull().When(x => !x.AdminUnitLevelNumber.HasValue && !x.Designation.HasValue);
        this.RuleFor(x => x.AdminUnitLevelNumber).NotNull().GreaterThanOrEqualTo(1).When(x => x.AdminUnitLevelNumber.HasValue);
    }
}
