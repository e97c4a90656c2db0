/*
 * Returns one position's view of a property's tree of admin units, or an Error. Query is built
 * with Create and reaches Handler inside a QueryEnvelope. Handler first checks the cluster
 * preferences and that the position exists. It then left-joins the property's active admin units
 * to this position's links. A linked unit's activity comes from its whole nested-set subtree. Each
 * row becomes a Data, which can be mapped to a PositionAdminUnitsDTO.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Positions.Queries;

public static class GetPositionAdminUnits
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, Id positionId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            PositionId = positionId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; private set; }
        public Id PositionId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        /// <summary>
        /// Create is the only way to build a Query, because the constructor is private, and it
        /// stores the three values unchanged.
        /// </summary>
        public static Query Create(Id propertyId, Id positionId, bool displayAlternateNames)
        {
            return new Query(propertyId, positionId, displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public int AdminUnitId { get; set; }
        public Nullable<int> ParentAdminUnitId { get; set; }
        public string? AdminUnitName { get; set; } = null;
        public bool Linked { get; set; }
        /// <summary>
        /// Null for units the position is not linked to; for linked units, Handler sets it from the
        /// unit's own link and the links of its descendants.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public PositionAdminUnitsDTO ToPositionAdminUnitsDTO()
        {
            return new PositionAdminUnitsDTO
            {
                AdminUnitId = AdminUnitId,
                AdminUnitName = AdminUnitName,
                ParentAdminUnitId = ParentAdminUnitId,
                Linked = Linked,
                IsActive = IsActive
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        /// <summary>
        /// Each repository is read only through GetAll, and each read is filtered by PropertyId.
        /// </summary>
        public IReadOnlyRepository<AdminUnitPosition> _adminUnitPositionReadRepo;
        public IReadOnlyRepository<Position> _positionReadRepo;
        public IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        public Handler(
            GetClusterPreferences getClusterPreferences,
            IReadOnlyRepository<AdminUnitPosition> adminUnitPositionReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo
        )
        {
            this._getClusterPreferences = getClusterPreferences;
            this._adminUnitPositionReadRepo = adminUnitPositionReadRepo;
            this._adminUnitReadRepo = adminUnitReadRepo;
            this._positionReadRepo = positionReadRepo;
        }
        /// <summary>
        /// Runs synchronously and returns an already completed task; failures are passed back as
        /// Result values.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var result = _getClusterPreferences.GetData();

            // A failure in the cluster preferences is passed on with its Error unchanged, before
            // any repository is read.
            if (result.IsFailure)
                return Task.FromResult(Result.Failure<List<Data>, Error>(result.Error));

            // The position is only checked for existence; none of its fields are used afterwards.
            var position = _positionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId && x.PositionId == query.PositionId).TryFirst();

            if (position.HasNoValue)
                return Task.FromResult(Result.Failure<List<Data>, Error>(Error.NotFound("Position", "Position", $"{query.PropertyId} - {query.PositionId}")));

            // Alternate names are used only when both the caller and the cluster preferences ask
            // for them, and the projection below still falls back to the main name when the
            // alternate is blank.
            var isUseAlternateNames = query.DisplayAlternateNames && result.Value.UseAlternateNames;

            var positionAdminUnits = _adminUnitPositionReadRepo.GetAll()
                                    .Where(x => x.PropertyId == query.PropertyId && x.PositionId == query.PositionId);

            // Only active units of the property are listed, so an inactive unit never appears,
            // even when the position is linked to it.
            var units = _adminUnitReadRepo.GetAll()
                    .Where(x => x.PropertyId == query.PropertyId && x.IsActive);

            // GroupJoin followed by SelectMany with DefaultIfEmpty is a left outer join. Every
            // active unit yields a row, and units without a link get a null positionAdminUnit, so
            // Linked and IsActive are false. A unit with several matching links yields one row per
            // link.
            var adminUnits = units.GroupJoin(positionAdminUnits,
                                    adminUnit => adminUnit.AdminUnitId,
                                    positionAdminUnit => positionAdminUnit.AdminUnitId,
                                    (adminUnit, positionAdminUnitGroup) => new { adminUnit, positionAdminUnitGroup })
                            .SelectMany(
                                    x => x.positionAdminUnitGroup.DefaultIfEmpty(),
                                    (x, positionAdminUnit) => new
                                    {
                                        x.adminUnit.AdminUnitId,
                                        AdminUnitName = isUseAlternateNames && !string.IsNullOrWhiteSpace(x.adminUnit.AdminUnitNameAlternate)
                                                            ? x.adminUnit.AdminUnitNameAlternate
                                                            : x.adminUnit.AdminUnitName,
                                        x.adminUnit.ParentAdminUnitId,
                                        Linked = positionAdminUnit != null,
                                        IsActive = positionAdminUnit != null ? positionAdminUnit.IsActive : false,
                                        x.adminUnit.NestedSet
                                    }).ToList();

            // Rolls activity up the tree. A unit counts as active when any listed row whose
            // nested-set extents lie within its own, itself included, has an active link. For
            // example, a parent spanning 1 to 6 whose own link is inactive gets true when a child
            // spanning 2 to 3 is linked and active.
            var data = adminUnits.Select(adminUnit => new
            {
                adminUnit,
                isActive = adminUnits.Any(u => u.NestedSet.LeftExtent >= adminUnit.NestedSet.LeftExtent &&
                                                u.NestedSet.RightExtent <= adminUnit.NestedSet.RightExtent &&
                                                u.IsActive)
            })
                            .Select(a => new Data
                            {
                                AdminUnitId = (int)a.adminUnit.AdminUnitId,
                                AdminUnitName = a.adminUnit.AdminUnitName,
                                ParentAdminUnitId = (int?)a.adminUnit.ParentAdminUnitId,
                                Linked = a.adminUnit.Linked,
                                IsActive = a.adminUnit.Linked ? a.isActive : null
                            }).OrderBy(a => a.AdminUnitName).ToList();
            // Rows are sorted by the displayed name, so choosing alternate names changes the
            // order. A property with no active units still gives a successful empty list.
            return Task.FromResult(Result.Success<List<Data>, Error>(data));
        }
    }
}
