using Sky.WelleRio.Application.ExternalUsers.Contracts;

namespace Sky.WelleRio.Application.ExternalUsers.Queries
{
    /// <summary>
    /// Lists external users, each with how many properties and roles they hold.
    /// </summary>
    public static class GetExternalUsers
    {
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            /// <summary>
            /// Creation goes only through Create; the query carries no filters.
            /// </summary>
            private Query() { }
            public static Query Create()
            {
                return new Query();
            }
        }

        public sealed class Data
        {
            public Id UserId { get; set; } = null;
            public string LoginId { get; set; } = null;
            public string UserName { get; set; } = null;
            /// <summary>
            /// Optional, unlike the other fields, since a user may have no photo.
            /// </summary>
            public string? UserPhotoKey { get; set; }
            /// <summary>
            /// Counts default to 0 when a user holds no roles.
            /// </summary>
            public int PropertiesCount { get; set; }
            public int RolesCount { get; set; }

            public ExternalUserListDTO ToExternalUserListDTO()
            {
                return new ExternalUserListDTO
                {
                    UserId = (int)this.UserId,
                    LoginId = LoginId,
                    UserName = UserName,
                    UserPhotoKey = UserPhotoKey,
                    PropertiesCount = PropertiesCount,
                    RolesCount = RolesCount,
                };
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private IReadOnlyRepository<User> _userReadRepo;
            private IReadOnlyRepository<Role> _roleReadRepo;
            private IReadOnlyRepository<UserRole> _userRoleReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            public Handler(IReadOnlyRepository<User> userReadRepo,
                           IReadOnlyRepository<Role> roleReadRepo,
                           IReadOnlyRepository<UserRole> userRoleReadRepo,
                           GetClusterPreferences getClusterPreferences)
            {
                _userReadRepo = userReadRepo;
                _roleReadRepo = roleReadRepo;
                _userRoleReadRepo = userRoleReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
        }
    }
}
