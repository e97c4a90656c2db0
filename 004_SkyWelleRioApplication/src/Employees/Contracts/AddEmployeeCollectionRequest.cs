/*
 * Request body for creating an employee collection under a property, with its FluentValidation
 * rules: a valid property id, a required name and an optional alternate name of at most 50
 * characters each, and at least one employee number.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class AddEmployeeCollectionRequest
    {
        public int PropertyId { get; set; }
        public string CollectionName { get; set; } = null!;
        public string? CollectionNameAlternate { get; set; }
        public List<string> EmployeeNumbers { get; set; } = null!;
    }

    #region Add Employees Collection Validator
    public class AddEmployeesCollectionRequestValidator : AbstractValidator<AddEmployeeCollectionRequest>
    {
        public AddEmployeesCollectionRequestValidator()
        {
            // Each rule chain stops at its first failure, so a PropertyId of 0 reports NotEmpty
            // alone and never reaches Id.Create.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotEmpty()
                .MustBeValueObject(x => Id.Create(x, $"{nameof(AddEmployeeCollectionRequest.PropertyId)}"));

            RuleFor(x => x.CollectionName).NotEmpty().MaximumLength(50);
            RuleFor(x => x.CollectionNameAlternate).MaximumLength(50);

            // Both the list and each entry must be non-empty, so a null, empty or whitespace-only
            // number fails.
            RuleFor(x => x.EmployeeNumbers).NotEmpty().ForEach(x => x.NotEmpty());
        }
    }
    #endregion Add Employees Collection Validator
}
