/*
 * Looks up one role by id and returns its names, description, menu rights and the properties it is
 * linked to, as a MediatR query handler. The handler reads the cluster preferences first, then
 * loads the role, then joins the role's property links against the property list to build the
 * property entries. A Query is built only through Create, and Data carries the result until
 * ToRoleDetailsDTO maps it to the outgoing contract. The work runs synchronously and the task is
 * returned already completed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Application.Roles.Contracts;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Error = Sky.NetCore.Exception.Error;
using Property = Sky.WelleRio.Domain.Properties.Property;

namespace Sky.WelleRio.Application.Roles.Queries;

public static class GetRoleById
{
    /// <summary>
    /// Only Create builds a Query, and its private setters keep the values fixed after that.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id roleId, bool displayAlternateNames)
        {
            RoleId = roleId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public bool DisplayAlternateNames { get; private set; }
        public Id RoleId { get; private set; }

        public static Query Create(Id roleId, bool displayAlternateNames) => new(roleId, displayAlternateNames);
    }

    public sealed class Data
    {
        public string RoleName { get; set; } = null!;
        public string? RoleNameAlternate { get; set; } = null;
        public string? Description { get; set; } = null;
        public string? MenuRights { get; set; }
        public List<PropertyBasicDetailsDTO> RoleProperties { get; set; } = null!;

        /// <summary>
        /// RoleProperties goes to the DTO as Properties, and the role names go out as stored,
        /// because the handler's alternate-name choice applies only to property names.
        /// </summary>
        public RoleDetailsDTO ToRoleDetailsDTO() => new()
        {
            RoleName = RoleName,
            RoleNameAlternate = RoleNameAlternate,
            Description = Description,
            MenuRights = MenuRights,
            Properties = RoleProperties
        };
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<Role> _roleReadRepo;
        private IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Role> roleReadRepo,
            IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _roleReadRepo = roleReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            // A preferences failure ends the request with that error before any repository is
            // read.
            if (clusterPreferencesResult.IsFailure) return Task.FromResult(Result.Failure<Data, Error>(clusterPreferencesResult.Error));

            // The caller's flag and the cluster setting must both be true; if either is false,
            // primary property names are kept.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            var role = _roleReadRepo.GetAll().Where(r => r.RoleId == query.RoleId).
                FirstOrDefault();
            // A missing role yields a NotFound error that carries the requested id as text, not an
            // empty Data.
            if (role == null) return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("Role", "Role", $"{query.RoleId}")));

            var properties =  _propertyReadRepo.GetAll();
            // The links are materialized into a list, so the join below runs in memory over them.
            var roleProperties = _rolePropertyReadRepo.GetAll().Where(roleProperty => roleProperty.RoleId == query.RoleId).
                ToList();
            // The group join with DefaultIfEmpty, followed by the null check, keeps only links
            // whose property exists. For example, a role linked to properties 3 and 7, where 7 is
            // absent from the property list, returns just property 3. Entries are sorted by the
            // name chosen for display.
            var model = new Data
            {
                RoleName = role.RoleName,
                RoleNameAlternate = role.RoleNameAlternate,
                Description = role.Description,
                MenuRights = role.MenuRights,
                RoleProperties = (from propertyRole in roleProperties
                        join property in properties on propertyRole.PropertyId equals property.PropertyId into propertyGroup
                        from property in propertyGroup.DefaultIfEmpty()
                        where property != null
                        select new PropertyBasicDetailsDTO
                        {
                            // A blank or whitespace alternate falls back to PropertyName even when
                            // alternate names are requested.
                            PropertyId = (int)property.PropertyId,
                            PropertyName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(property.PropertyNameAlternate))
                                    ? property.PropertyNameAlternate : property.PropertyName,
                        }).OrderBy(property => property.PropertyName).ToList()
            };
            return Task.FromResult(Result.Success<Data, Error>(model));
        }
    }
}
