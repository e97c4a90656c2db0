/*
 * Defines the body for adding a role and the rules that check it. AddRoleRequestValidator checks
 * the role's own fields and passes each entry of Properties to RolePropertyValidator, which checks
 * the property id and each admin unit id.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;

namespace Sky.WelleRio.Application.Roles.Contracts
{
    public class AddRoleRequest
    {
        public string RoleName { get; set; } = null!;
        public string? RoleNameAlternate { get; set; }
        public string? Description { get; set; }
        public string? MenuRights { get; set; }

        public List<Property>? Properties { get; set; }
    }

    public class Property
    {
        public int PropertyId { get; set; }
        public List<int> AdminUnitIds { get; set; }
    }

    public class AddRoleRequestValidator : AbstractValidator<AddRoleRequest>
    {
        public AddRoleRequestValidator()
        {
            // Stop ends each rule at its first failed check, so a field reports at most one error
            // per rule.
            this.RuleLevelCascadeMode = CascadeMode.Stop;

            // Fails when the request object itself is null.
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

            // When set, MenuRights must be exactly 200 characters because the minimum and maximum
            // are equal. A null value skips the rule.
            this.RuleFor(x => x.MenuRights)
                .MinimumLength(200)
                .MaximumLength(200)
                .When(c => c.MenuRights != null);

            // RuleForEach yields no items for a null Properties list, so a role with no properties
            // passes.
            this.RuleForEach(x => x.Properties)
                .SetValidator(new RolePropertyValidator());

        }
    }

    public class RolePropertyValidator : AbstractValidator<Property>
    {
        public RolePropertyValidator()
        {
            this.RuleLevelCascadeMode = CascadeMode.Stop;

            this.RuleFor(x => x.PropertyId)
                .NotEmpty()
                .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, "PropertyId"));

            // Each admin unit id must be non-zero and must pass Id.Create under the name
            // AdminUnitId. An empty list passes.
            this.RuleForEach(x => x.AdminUnitIds)
                .NotEmpty()
                .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, "AdminUnitId"));

        }
    }
}
