/*
 * Lists the active admin units of one property that a user can reach through the roles they hold
 * on the current UTC date. The handler reads cluster preferences first and returns their error if
 * that fails. It then gathers the user's current role ids and the active units linked to those
 * roles. It keeps every active unit of the property whose nested-set range contains one of those
 * linked units, so each linked unit and all its ancestors are returned. Each result shows the
 * alternate name when both the query and the cluster preferences ask for it and that name is not
 * blank, and results are sorted by the shown name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.AdminUnits.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.AdminUnits.Queries;

public static class GetAdminUnitsByUser
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// The constructor is private, so instances are built only through Create.
        /// </summary>
        private Query(Id propertyId, Id userId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public Id UserId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        public static Query Create(Id propertyId, Id userId, bool displayAlternateNames)
        {
            return new Query(propertyId, userId, displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public Id? ParentAdminUnitId { get; set; }
        public Id AdminUnitId { get; set; } = null!;
        public string AdminUnitName { get; set; } = null!;

        public AdminUnitBasicDetailsDTO ToAdminUnitBasicDetailsDTO()
        {
            return new AdminUnitBasicDetailsDTO
            {
                ParentAdminUnitId = ParentAdminUnitId,
                AdminUnitId = AdminUnitId,
                AdminUnitName = AdminUnitName
            };
        }
    }

    /// <summary>
    /// Pairs a unit linked to one of the user's roles with its nested-set bounds, for the
    /// containment test in the handler.
    /// </summary>
    private class AdminUnitNestedSetDTO
    {
        public Id AdminUnitId { get; set; } = null!;
        public NestedSet NestedSet { get; set; } = null!;
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
        Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private IReadOnlyRepository<RoleAdminUnit> _roleAdminUnitReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<UserRole> userRoleReadRepo,
            IReadOnlyRepository<RoleAdminUnit> roleAdminUnitReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _adminUnitReadRepo = adminUnitReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// All work runs synchronously: the ToList calls run the queries, and the result is wrapped
        /// in a completed task.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query,
                Result<List<Data>, Error>>
            request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

            var unitsQuery =
                _adminUnitReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId && x.IsActive);

            // Roles are checked by calendar date in UTC, not local time.
            var currentDate = DateOnly.FromDateTime(DateTime.UtcNow);
            // A role counts from its start date through its end date, both inclusive, and a
            // missing end date means it never ends. The ids are loaded into a list here, so the
            // later Contains filters against this in-memory set. If it is empty, no unit matches
            // and an empty list is returned.
            var roleIds = _userRoleReadRepo.GetAll()
                .Where(userRole => userRole.PropertyId == query.PropertyId &&
                                   userRole.UserId == query.UserId &&
                                   currentDate >= userRole.DatePeriod.StartDate &&
                                   (!userRole.DatePeriod.EndDate.HasValue ||
                                    currentDate <= userRole.DatePeriod.EndDate))
                .Select(userRole => userRole.RoleId)
                .ToList();

            // Joining on both property and unit id keeps only links to units that are active and
            // belong to the requested property.
            var roleAdminUnitQuery = _roleAdminUnitReadRepo
                .GetAll()
                .Join(unitsQuery,
                    roleAdminUnit => new { PropertyId = roleAdminUnit.PropertyId, AdminUnitId = roleAdminUnit.AdminUnitId },
                    unit => new { PropertyId = unit.PropertyId, AdminUnitId = unit.AdminUnitId },
                    (roleAdminUnit, unit) => new { roleAdminUnit, unit })
                .Where(x => x.roleAdminUnit.PropertyId == query.PropertyId && roleIds.Contains(x.roleAdminUnit.RoleId))
                .Select(x => new AdminUnitNestedSetDTO { AdminUnitId = x.roleAdminUnit.AdminUnitId, NestedSet = x.unit.NestedSet });

            // Alternate names need both the caller's flag and the cluster preference to be set.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;
            // A unit is kept when a linked unit's extents fall within its own. For example, a unit
            // spanning 1..10 contains a linked unit at 3..4, so it is kept. A linked unit also
            // matches itself because the bounds are equal. Units below a linked unit are not
            // added.
            var results = unitsQuery
                .Where(unit => roleAdminUnitQuery.Any(u =>
                    u.NestedSet.LeftExtent >= unit.NestedSet.LeftExtent &&
                    u.NestedSet.RightExtent <= unit.NestedSet.RightExtent))
                .Select(unit => new Data
                {
                    ParentAdminUnitId = unit.ParentAdminUnitId,
                    AdminUnitId = unit.AdminUnitId,
                    AdminUnitName = (useAlternateNames && !string.IsNullOrWhiteSpace(unit.AdminUnitNameAlternate))
                        ? unit.AdminUnitNameAlternate
                        : unit.AdminUnitName
                })
                .OrderBy(unit => unit.AdminUnitName)
                .ToList();
            return Task.FromResult<Result<List<Data>, Error>>(results);
        }
    }
}
