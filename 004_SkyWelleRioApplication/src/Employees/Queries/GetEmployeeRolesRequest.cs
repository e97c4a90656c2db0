/*
 * Carries an optional role property id, and its validator lets a missing value pass while a given
 * value must be greater than zero.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public class GetEmployeeRolesRequest
    {
        public int? RolePropertyId { get; set; }
    }

    public class GetEmployeeRolesRequestValidator : AbstractValidator<GetEmployeeRolesRequest>
    {
        public GetEmployeeRolesRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();
            RuleFor(x => x.RolePropertyId).NotNull().GreaterThan(0).When(x => x.RolePropertyId.HasValue);
        }
    }
}
