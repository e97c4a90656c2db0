using Sky.WelleRio.Application.ExternalUsers.Contracts;

namespace Sky.WelleRio.Application.ExternalUsers.Queries
{
    /// <summary>
    /// Lists one external user's roles, with one entry per property holding that property's roles.
    /// </summary>
    public static class GetExternalUserRoles
    {
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public Id UserId { get; private set; }
            /// <summary>
            /// Passed through to the handler; this type does not itself read it.
            /// </summary>
            public bool DisplayAlternateNames { get; private set; }

            private Query(Id userId, bool displayAlternateNames)
            {
                UserId = userId;
                DisplayAlternateNames = displayAlternateNames;
            }
            public static Query Create(Id userId, bool displayAlternateNames)
            {
                return new Query(userId, displayAlternateNames);
            }
        }

        public sealed class Data
        {
            /// <summary>
            /// Ids default to null, so RolePropertyId must be set before conversion.
            /// </summary>
            public Id RoleId { get; set; } = null;
            public Id RolePropertyId { get; set; } = null;
            public string RolePropertyName { get; set; } = null;
            /// <summary>
            /// Starts as an empty list, so a property with no roles yields an empty Roles list, not
            /// null.
            /// </summary>
            public List<RoleDTO> ExternalUserRoles { get; set; } = new List<RoleDTO>();
            /// <summary>
            /// The cast of RolePropertyId to int needs a property id to have been set.
            /// </summary>
            public RoleListDTO ToExternalUserRoleListDTO()
            {
                return new RoleListDTO
                {
                    PropertyId = (int)RolePropertyId,
                    PropertyName = RolePropertyName,
                    Roles = ExternalUserRoles
                };
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private IReadOnlyRepository<Role> _roleReadRepo;
            private IReadOnlyRepository<UserRole> _userRoleReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            public Handler(IReadOnlyRepository<Role> roleReadRepo,
                           IReadOnlyRepository<UserRole> userRoleReadRepo,
                           IReadOnlyRepository<Property> propertyReadRepo,
                           GetClusterPreferences getClusterPreferences)
            {
                _roleReadRepo = roleReadRepo;
                _userRoleReadRepo = userRoleReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _propertyReadRepo = propertyReadRepo;
            }
        }
    }
}
