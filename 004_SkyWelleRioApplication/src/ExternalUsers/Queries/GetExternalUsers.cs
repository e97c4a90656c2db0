/*
 * Lists the external users of the cluster named in the cluster preferences, with counts of their
 * properties and roles. The query takes no parameters. Handle filters users by cluster and user
 * type, loads every user-role assignment and keeps those of the selected users in memory. It then
 * builds one Data item per user, sorted by UserName. UserPhotoKey carries the stored key as is,
 * not a downloaded image, and ToExternalUserListDTO copies each item into the contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.ExternalUsers.Contracts;

namespace Sky.WelleRio.Application.ExternalUsers.Queries
{
    public static class GetExternalUsers
    {
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            /// <summary>
            /// There are no filters to pass, so Create is the only way to build a query.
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
            public string? UserPhotoKey { get; set; }
            public int PropertiesCount { get; set; }
            public int RolesCount { get; set; }

            /// <summary>
            /// UserId is cast to int for the contract. Every item built by Handle has it set.
            /// </summary>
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

            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                // Only the users of the cluster in the cluster preferences are listed.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

                // The cluster and type filters apply before anything else, so users of other
                // clusters or other types never reach the counts.
                var users = _userReadRepo.GetAll()
                    .Where(u => u.ClusterId == clusterPreferences.Value.ClusterId && u.UserTypeId == UserType.ExternalUser)
                    .ToList();
                // The ids are kept as ints so that the Contains test below can compare them
                // directly.
                var userIds = users.Select(u => (int)u.UserId).ToList();
                // ToList runs before Where, so all assignments are read and then filtered in
                // memory. For example, a user holding two roles at property 3 and one at property
                // 4 gets PropertiesCount 2 and RolesCount 3.
                var userRoles = _userRoleReadRepo.GetAll().ToList().Where(ur => userIds.Contains(ur.UserId)).ToList();

                // A property counts once however many roles the user holds there; every role
                // assignment counts towards RolesCount.
                var data = users.Select(u => new Data
                {
                    UserId = u.UserId,
                    LoginId = u.LoginId,
                    UserName = u.UserName,
                    UserPhotoKey = u.PhotoKey,
                    PropertiesCount = userRoles.Where(ur => (int)ur.UserId == (int)u.UserId).Select(ur => (int)ur.PropertyId).Distinct().Count(),
                    RolesCount = userRoles.Count(ur => (int)ur.UserId == (int)u.UserId)
                })
                .OrderBy(u => u.UserName)
                .ToList();

                // When the cluster has no external users, the result is a successful empty list.
                return Task.FromResult<Result<List<Data>, Error>>(data);
            }
        }
    }
}
