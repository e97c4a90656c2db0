/*
 * Lists every admin unit of one property and marks which of them a given role holds in that
 * property, as a MediatR query handler. The handler reads the cluster preferences and builds a set
 * of the role's linked unit ids for the property. It then projects each of the property's units
 * into Data with its display name and linked flag. Results are sorted by display name, and
 * ToRolePropertyAdminUnitListDTO turns each entry into the outgoing contract with ids as integers.
 * The task is returned already completed.
 */
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Roles.Contracts;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Roles;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Error = Sky.NetCore.Exception.Error;
using AdminUnit = Sky.WelleRio.Domain.AdminUnits.AdminUnit;

namespace Sky.WelleRio.Application.Roles.Queries;

public static class GetRolePropertyAdminUnits
{
    /// <summary>
    /// Only Create builds a Query, and its values cannot change afterwards.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, Id roleId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            RoleId = roleId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public Id RoleId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        public static Query Create(Id propertyId, Id roleId, bool displayAlternateNames) => new(propertyId, roleId, displayAlternateNames);
    }

    /// <summary>
    /// Holds one row per admin unit of the property; Linked is true when the role holds that unit
    /// in the property.
    /// </summary>
    public sealed class Data
    {
        public Id AdminUnitId { get; set; } = null!;
        public Id? AdminUnitParentId { get; set; }
        public string? AdminUnitName { get; set; } = null;
        public bool Linked { get; set; }

        public RolePropertyAdminUnitListDTO ToRolePropertyAdminUnitListDTO() => new()
        {
            AdminUnitId = (int)AdminUnitId,
            AdminUnitParentId = (int?)AdminUnitParentId,
            AdminUnitName = AdminUnitName,
            Linked = Linked
        };
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
        Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Role> _roleReadRepo;
        private IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private IReadOnlyRepository<RoleAdminUnit> _roleAdminUnitReadRepo;
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Role> roleReadRepo,
            IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
            IReadOnlyRepository<RoleAdminUnit> roleAdminUnitReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _roleReadRepo = roleReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// The role's linked ids are collected into a hash set first, so each unit's linked check
        /// is a set lookup and not a scan of the links.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            // A preferences failure is returned as the error result before any repository is read.
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Alternate names are used only when both the caller and the cluster preferences ask
            // for them; a blank alternate falls back to the primary name.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The units the role holds in this property; a role not linked to the property holds
            // none, so every unit comes back unlinked.
            var linkedAdminUnitIds = _roleAdminUnitReadRepo.GetAll()
                .Where(roleAdminUnit => roleAdminUnit.RoleId == query.RoleId && roleAdminUnit.PropertyId == query.PropertyId)
                .Select(roleAdminUnit => roleAdminUnit.AdminUnitId)
                .ToList()
                .Select(adminUnitId => (int)adminUnitId)
                .ToHashSet();

            // Units are filtered by property and materialized before projection, so the name
            // choice and the set lookup run in memory. For example, for a property with units 1, 2
            // and 3 where the role holds only 2, unit 2 comes back with Linked true and units 1
            // and 3 with false.
            var data = _adminUnitReadRepo.GetAll()
                .Where(unit => unit.PropertyId == query.PropertyId)
                .ToList()
                .Select(unit => new Data
                {
                    AdminUnitId = unit.AdminUnitId,
                    AdminUnitParentId = unit.ParentAdminUnitId,
                    AdminUnitName = isUseAlternateNames && !string.IsNullOrWhiteSpace(unit.AdminUnitNameAlternate) ? unit.AdminUnitNameAlternate : unit.AdminUnitName,
                    Linked = linkedAdminUnitIds.Contains(unit.AdminUnitId)
                })
                .OrderBy(unit => unit.AdminUnitName)
                .ToList();

            // An empty list is a success, not an error, when the property has no units.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
