/*
 * Defines transfer shapes for users: the user record with its properties and per-property roles,
 * display preferences, and scopes. The Required attributes mark the members that DataAnnotations
 * validation demands.
 */
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class UserDTO
    {
        public int UserId { get; set; }

        [Required]
        public int ClusterId { get; set; }

        [Required]
        public List<Property> UserProperties { get; set; }

        public List<UserRoleDTO> UserRoles { get; set; }

        [Required]
        public string UserName { get; set; } = null!;

        public string? UserNameAlternate { get; set; }
        public string? Email { get; set; }

        public int? AdminUnitId { get; set; }

        public int? PositionId { get; set; }
    }
    /// <summary>
    /// Pairs a role with the property it applies to, so one user can hold different roles on
    /// different properties.
    /// </summary>
    public class UserRoleDTO
    {
        public int PropertyId { get; set; }

        public int RoleId { get; set; }
    }
    public class UserPreferencesDTO
    {
        public bool UseAlternateNames { get; set; }

        public bool DisplayAlternateNames { get; set; }

        /// <summary>
        /// Required on this nullable id makes a null value fail DataAnnotations validation, even
        /// though the type allows null.
        /// </summary>
        [Required]
        public int? LoggedInUserId { get; set; }

        [Required]
        public int PropertyId { get; set; }
    }
    public class UserScopeDTO
    {
        public int ScopeId { get; set; }

        [Required]
        public string ScopeName { get; set; } = null!;
    }
}
