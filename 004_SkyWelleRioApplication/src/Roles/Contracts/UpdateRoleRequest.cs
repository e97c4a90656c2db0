/*
 * Defines the body for updating a role and the rules that check it. Unlike the add request, each
 * property and each of its admin units carries an EntityState value from the domain, so entries
 * can differ in state within one request. UpdateRoleRequestValidator checks the role's fields and
 * passes each property to UpdateRolePropertyValidator. That validator in turn passes each admin
 * unit to UpdateAdminUnitValidator.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Domain.Roles;

namespace Sky.WelleRio.Application.Roles.Contracts
{
    public class UpdateRoleRequest
    {
        public string RoleName { get; set; } = null!;
        public string? RoleNameAlternate { get; set; }
        public string? Description { get; set; }
        public string? MenuRights { get; set; }

        public List<PropertyToUpdate>? Properties { get; set; }
    }

    public class PropertyToUpdate
    {
        public int PropertyId { get; set; }
        public List<AdminUnit> AdminUnits { get; set; }
        public EntityState State { get; set; }
    }

    public class AdminUnit
    {
        public int AdminUnitId { get; set; }
        public EntityState State { get; set; }
    }

    public class UpdateRoleRequestValidator : AbstractValidator<UpdateRoleRequest>
    {
        public UpdateRoleRequestValidator()
        {
            // Stop ends each rule at its first failed check, so a RoleName longer than 100
            // characters reports only the length error.
            this.RuleLevelCascadeMode = CascadeMode.Stop;

            this.RuleFor(x => x)
                .Cascade(CascadeMode.Stop)
                .NotEmpty();

            this.RuleFor(x => x.RoleName)
                .MaximumLength(100)
                .NotEmpty();

            this.RuleFor(x => x.RoleNameAlternate)
                .MaximumLength(100);

            this.RuleFor(x => x.Description)
                .MaximumLength(250);

            // A non-null MenuRights must be exactly 200 characters, because the minimum and
            // maximum lengths are the same.
            this.RuleFor(x => x.MenuRights)
                .MinimumLength(200)
                .MaximumLength(200)
                .When(c => c.MenuRights != null);

            // A null Properties list yields no items, so an update that sends no properties passes
            // this rule.
            this.RuleForEach(x => x.Properties)
                .SetValidator(new UpdateRolePropertyValidator());

        }
    }

    public class UpdateRolePropertyValidator : AbstractValidator<PropertyToUpdate>
    {
        public UpdateRolePropertyValidator()
        {
            this.RuleLevelCascadeMode = CascadeMode.Stop;

            // The property id must be non-zero and must pass Id.Create under the name PropertyId.
            this.RuleFor(x => x.PropertyId)
                .NotEmpty()
                .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, "PropertyId"));

            // Only AdminUnitId is checked for each admin unit. The State of the property and of
            // each unit is not validated here.
            this.RuleForEach(x => x.AdminUnits)
                .SetValidator(new UpdateAdminUnitValidator());

        }
    }
    public class UpdateAdminUnitValidator : AbstractValidator<AdminUnit>
    {
        public UpdateAdminUnitValidator()
        {
            this.RuleLevelCascadeMode = CascadeMode.Stop;

            this.RuleFor(x => x.AdminUnitId)
                .NotEmpty()
                .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, "AdminUnitId"));
        }
    }
}
