/*
 * Request body for giving an employee a role at a property from a start date, with an optional end
 * date, and the validator that checks both ids.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class AddEmployeeRoleRequest
    {
        public int RolePropertyId { get; set; }
        public int RoleId { get; set; }
        public DateOnly StartDate { get; set; }
        public DateOnly? EndDate { get; set; }
    }

    #region AddEmployee Role Request Validator
    public class AddEmployeeRoleRequestValidator : AbstractValidator<AddEmployeeRoleRequest>
    {
        public AddEmployeeRoleRequestValidator()
        {
            RuleFor(x => x).NotEmpty();
            // No cascade mode is set in this validator, so a zero id still goes on to
            // MustBeValueObject after NotEmpty fails and may report two errors.
            RuleFor(x => x.RolePropertyId).NotEmpty().MustBeValueObject(x => Id.Create(x, $"{nameof(AddEmployeeRoleRequest.RolePropertyId)}"));
            RuleFor(x => x.RoleId).NotEmpty().MustBeValueObject(x => Id.Create(x, $"{nameof(AddEmployeeRoleRequest.RoleId)}"));
            RuleFor(x => x.StartDate).NotNull();
        }
    }
    #endregion Add Employee Role Request Validator
}
