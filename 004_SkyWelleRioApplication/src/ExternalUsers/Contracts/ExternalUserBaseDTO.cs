/*
 * Defines the shapes used to return external users: a single user's details, list rows with
 * property and role counts, and roles grouped by property with their dates and an expiry flag.
 */
using System;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.ExternalUsers.Contracts
{
    public class ExternalUserDTO
    {
        public string UserName { get; set; } = default!;
        public string LoginId { get; set; } = default!;
        public int? UserScopeId { get; set; }
        public string? Email { get; set; }
        public string MobileNumber { get; set; }
        public string? UserPhotoKey { get; set; }
    }

    public class ExternalUserListDTO
    {
        public int UserId { get; set; }
        public string UserName { get; set; } = default!;
        public string LoginId { get; set; } = default!;
        public string? UserPhotoKey { get; set; }
        public int PropertiesCount { get; set; } = default!;
        public int RolesCount { get; set; } = default!;
    }

    public class RoleListDTO
    {
        public string PropertyName { get; set; } = default!;
        public int PropertyId { get; set; } = default!; 
        /// <summary>
        /// The list starts empty, so callers can add roles without first checking for null.
        /// </summary>
        public List<RoleDTO> Roles { get; set; } = new();
    }

    public class RoleDTO
    {
        public int RoleId { get; set; }

        public string? RoleName { get; set; }

        public DateOnly StartDate { get; set; }
        public DateOnly? EndDate { get; set; }

        /// <summary>
        /// Nothing here computes this flag; it holds whatever value the code filling the DTO sets.
        /// </summary>
        public bool IsExpired { get; set; }

        /// <summary>
        /// Builds a new RoleDTO with each of the five values copied from this one.
        /// </summary>
        public RoleDTO ToExternalUserRoleDTO()
        {
            return new RoleDTO
            {
                RoleId = RoleId,
                RoleName = RoleName,
                StartDate = StartDate,
                EndDate = EndDate,
                IsExpired = IsExpired,
            };
        }
    }
}
