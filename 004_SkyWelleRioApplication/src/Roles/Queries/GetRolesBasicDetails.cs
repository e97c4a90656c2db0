/*
 * Lists the active roles linked to one property, giving each role's id and display name, sorted by
 * that name. A Query carries the property id and an alternate-name flag. The Handler reads cluster
 * preferences first and stops with their error if that fails. It then joins the property's role
 * links with active roles and projects each match into Data, which converts to a list DTO.
 * Alternate names are used only when the query flag and the cluster preference are both true.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Roles;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.WelleRio.Application.Roles.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;

namespace Sky.WelleRio.Application.Roles.Queries
{
    public static class GetRolesBasicDetails
    {
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public Id PropertyId { get; private set; }

            public bool DisplayAlternateNames { get; private set; }

            private Query(Id propertyId, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                DisplayAlternateNames = displayAlternateNames;
            }

            /// <summary>
            /// The constructor is private, so this factory is the only way to build a Query.
            /// </summary>
            public static Query Create(Id propertyId, bool displayAlternateNames)
            {
                return new Query(propertyId, displayAlternateNames);
            }
        }

        public sealed class Data
        {
            public Id RoleId { get; set; } = null!;

            public string RoleName { get; set; } = null!;

            /// <summary>
            /// The cast to int relies on a conversion operator that Id defines.
            /// </summary>
            public RolesBasicDetailsListDTO ToRoleByPropertyIdListDTO()
            {
                return new RolesBasicDetailsListDTO
                {
                    RoleId = (int)RoleId,
                    RoleName = RoleName,
                };
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private IReadOnlyRepository<Role> _roleReadRepo;
            private IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<Role> roleReadRepo, IReadOnlyRepository<RoleProperty> rolePropertyReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _roleReadRepo = roleReadRepo;
                _rolePropertyReadRepo = rolePropertyReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var clusterPreferenceObj = _getClusterPreferences.GetData();

                // A preference failure becomes a failed result, and no role lookup runs.
                if (clusterPreferenceObj.IsFailure) return Task.FromResult<Result<List<Data>, Error>>(clusterPreferenceObj.Error);

                // For example, a query flag of true with a preference of false gives primary
                // names.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferenceObj.Value.UseAlternateNames;
                var rolesQuery = _roleReadRepo.GetAll().Where(role => role.IsActive == true);

                // Links to inactive or unknown roles drop out of the inner join. A role linked
                // twice appears twice. A blank alternate name falls back to RoleName before
                // sorting.
                var result = _rolePropertyReadRepo.GetAll()
                    .Where(roleProperty => roleProperty.PropertyId == request.Query.PropertyId).Join(rolesQuery, roleProperty => roleProperty.RoleId, role => role.RoleId, (roleProperty, role) => new Data
                    {
                        RoleId = role.RoleId,
                        RoleName = isUseAlternateNames && !String.IsNullOrWhiteSpace(role.RoleNameAlternate) ? role.RoleNameAlternate : role.RoleName,
                    })
                    .OrderBy(role => role.RoleName).ToList();

                // All the work is synchronous, so the list is wrapped in an already completed
                // task.
                return Task.FromResult<Result<List<Data>, Error>>(result);
            }
        }
    }
}
