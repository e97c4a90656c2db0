/*
 * Defines the body for adding an external user, with nested role assignments and a photo
 * reference, plus a FluentValidation validator for it. The validator sets rule-level cascade to
 * Stop, so within each RuleFor chain the first failing check ends that chain. For example, an
 * empty Email reports only NotEmpty, not the length or Email.Create checks.
 */
using System;
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ExternalUsers.Contracts
{
    public class AddExternalUserRequest
    {
        public string UserName { get; set; } = null;
        public string LoginId { get; set; } = null;
        public string Email { get; set; } = null;
        public string MobileNumber { get; set; } = null;
        public UserScope UserScope { get; set; }

        /// <summary>
        /// Starts as an empty list, so RuleForEach finds nothing to check when a caller sends no
        /// roles.
        /// </summary>
        public List<AddExternalUserRoleRequest> Roles { get; set; } = new List<AddExternalUserRoleRequest>();
        public UserPhoto UserPhoto { get; set; }
    }

    public class UserPhoto
    {
        public string PhotoKey { get; set; }
        public string Type { get; set; }
    }

    public class AddExternalUserRequestValidator : AbstractValidator<AddExternalUserRequest>
    {
        public AddExternalUserRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x) //An Add External User Request object must be passed in the action request body
                .NotEmpty();

            RuleFor(x => x.UserName)
                .NotEmpty()
                .MaximumLength(50);

            RuleFor(x => x.LoginId)
                .NotEmpty()
                .MaximumLength(20);



            // NotEmpty on an enum rejects its default value, so a zero scope fails here even if
            // zero is a defined member.
            RuleFor(x => x.UserScope)
                .NotEmpty()
                .IsInEnum();

            RuleFor(x => x.Email) //Email must be a non empty string without more than 50 characters
                .NotEmpty()
                .MaximumLength(50)
                .MustBeValueObject(x => Sky.NetCore.Model.ValueObjects.Email.Create(x));

            RuleFor(x => x.MobileNumber)
                .MaximumLength(13).Matches("[+][0-9]{12}").WithMessage("Please enter a valid mobile number in the format '+' followed by 12 digits, e.g., +123456789012.")
                .When(x => !string.IsNullOrEmpty(x.MobileNumber));

            RuleForEach(x => x.Roles)
                .ChildRules(r =>
                {
                    // NotEmpty on an int rejects 0 before Id.Create is reached, and the same holds
                    // for RoleId below.
                    r.RuleFor(y => y.RolePropertyId).NotEmpty().MustBeValueObject(y => Sky.NetCore.Model.ValueObjects.Id.Create(y, nameof(AddExternalUserRoleRequest.RolePropertyId)));
                    r.RuleFor(y => y.RoleId).NotEmpty().MustBeValueObject(y => Sky.NetCore.Model.ValueObjects.Id.Create(y, nameof(AddExternalUserRoleRequest.RoleId)));
                    r.RuleFor(y => y.StartDate).NotNull();
                });
        }
    }

    public class AddExternalUserRoleRequest
    {
        public int RolePropertyId { get; set; }
        public int RoleId { get; set; }
        public DateOnly StartDate { get; set; }
        public DateOnly? EndDate { get; set; }

    }

}
