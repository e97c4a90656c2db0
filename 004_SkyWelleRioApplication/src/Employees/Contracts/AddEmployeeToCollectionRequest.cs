/*
 * Request body naming one employee number to add to a collection, with a validator that requires
 * that number.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class AddEmployeeToCollectionRequest
    {
        public string EmployeeNumber { get; set; } = null!;
    }

    #region Add Employee To Collection Validator
    public class AddEmployeeToCollectionRequestValidator : AbstractValidator<AddEmployeeToCollectionRequest>
    {
        public AddEmployeeToCollectionRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            // Under Stop, a null number reports only NotNull; NotEmpty then catches empty and
            // whitespace-only text.
            RuleFor(x => x.EmployeeNumber).NotNull().NotEmpty();
        }
    }
    #endregion Add Employee To Collection Validator
}
