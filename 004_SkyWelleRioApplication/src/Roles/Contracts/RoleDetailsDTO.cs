/*
 * Holds one role's details as returned to callers, including the properties it is linked to as
 * PropertyBasicDetailsDTO entries.
 */
using Sky.WelleRio.Application.Properties.Contracts;
using FluentValidation;
using Microsoft.Extensions.Localization;

namespace Sky.WelleRio.Application.Roles.Contracts
{
    public class RoleDetailsDTO
    {
        public string RoleName { get; set; } = null!;
        public string? RoleNameAlternate { get; set; } = null!;
        public string? Description { get; set; } = null!;
        public string? MenuRights { get; set; }

        public List<PropertyBasicDetailsDTO> Properties { get; set; }
    }
}
