/*
 * Lists the roles assigned to one user, grouped by property. Handle reads the cluster preferences
 * to decide whether alternate names are shown. It loads the user's role assignments, all roles and
 * all properties into memory, and joins them by integer id. Each property group becomes one Data
 * item with its roles sorted by display name, and the groups are sorted by property display name.
 * ToExternalUserRoleListDTO turns one Data item into the contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties;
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
    public static class GetExternalUserRoles
    {
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            /// <summary>
            /// The setters are private, so a query cannot change after Create.
            /// </summary>
            public Id UserId { get; private set; }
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
            public Id RoleId { get; set; } = null;
            public Id RolePropertyId { get; set; } = null;
            public string RolePropertyName { get; set; } = null;
            public List<RoleDTO> ExternalUserRoles { get; set; } = new List<RoleDTO>();
            /// <summary>
            /// The cast to int needs RolePropertyId to be set, which Handle does for every item it
            /// builds.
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

            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

                // Alternate names are used only when both the caller and the cluster preferences
                // ask for them; a blank alternate falls back to the primary name.
                var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

                // A user with no role assignments gives an empty list, not an error. Roles and
                // properties are loaded whole and matched in memory below.
                var userRoles = _userRoleReadRepo.GetAll().Where(ur => ur.UserId == query.UserId).ToList();
                var roles = _roleReadRepo.GetAll().ToList();
                var properties = _propertyReadRepo.GetAll().ToList();

                // A role whose end date has passed is still listed, marked as expired.
                var today = DateOnly.FromDateTime(DateTime.Today);
                // Assignments are grouped by integer property id. For example, roles A and B at
                // property 5 and role C at property 7 give two Data items, one holding two roles
                // and one holding one.
                var data = userRoles
                    .GroupBy(ur => (int)ur.PropertyId)
                    .Select(group =>
                    {
                        // First throws InvalidOperationException when an assignment points to a
                        // property id not found in the loaded properties.
                        var property = properties.First(p => (int)p.PropertyId == group.Key);
                        return new Data
                        {
                            RolePropertyId = property.PropertyId,
                            RolePropertyName = useAlternateNames && !string.IsNullOrWhiteSpace(property.PropertyNameAlternate) ? property.PropertyNameAlternate : property.PropertyName,
                            ExternalUserRoles = group.Select(ur =>
                            {
                                // Likewise, First throws when no loaded role has the assignment's
                                // role id.
                                var role = roles.First(r => (int)r.RoleId == (int)ur.RoleId);
                                return new RoleDTO
                                {
                                    RoleId = role.RoleId,
                                    RoleName = useAlternateNames && !string.IsNullOrWhiteSpace(role.RoleNameAlternate) ? role.RoleNameAlternate : role.RoleName,
                                    StartDate = ur.DatePeriod.StartDate,
                                    EndDate = ur.DatePeriod.EndDate,
                                    IsExpired = ur.DatePeriod.EndDate.HasValue && ur.DatePeriod.EndDate.Value < today
                                };
                            })
                            .OrderBy(r => r.RoleName)
                            .ToList()
                        };
                    })
                    .OrderBy(d => d.RolePropertyName)
                    .ToList();

                return Task.FromResult<Result<List<Data>, Error>>(data);
            }
        }
    }
}
