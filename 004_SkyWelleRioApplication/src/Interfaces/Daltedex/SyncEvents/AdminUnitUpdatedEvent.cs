/*
 * Applies an admin-unit update event from the active Daltedex interface to the stored admin unit.
 * The MediatR Handle method maps the event's external codes to internal ids: the property, the
 * unit, an optional parent, an optional unit head and any positions. It packs these into an
 * AdminUnitInfo and passes it to the synchronous Handle overload, which reads cluster preferences
 * and calls Update. Update runs CanHandle's checks before changing anything, then updates the
 * unit's main fields and syncs its positions. When the parent changes, it rebuilds the nested-set
 * extents for every unit of the property.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class AdminUnitUpdatedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitUpdatedMessage>>
    {
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        /// <summary>
        /// Writable repository, used wherever a unit is loaded to be changed (Update,
        /// ClearAdminUnitPositions, CreateAdminUnitsNestedSets); the read-only repositories serve
        /// the checks.
        /// </summary>
        private IRepository<AdminUnit> _adminUnitRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo
            , IReadOnlyRepository<Employee> employeeReadRepo
            , IReadOnlyRepository<AdminUnit> adminUnitReadRepo
            , IRepository<AdminUnit> adminUnitRepo
            , IReadOnlyRepository<Position> positionReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _employeeReadRepo = employeeReadRepo;
            _interfaceReadRepo = interfaceReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _adminUnitRepo = adminUnitRepo;
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task Handle(EventEnvelope<AdminUnitUpdatedMessage> request, CancellationToken cancellationToken)
        {
            AdminUnitUpdatedMessage request_ = request.Event;
            Id? unitHeadPropertyId = null;
            string? unitHeadEmployeeNumber = null;

            // Only the first active Daltedex interface is used. Every failure in this handler comes
            // back as a faulted Task rather than a thrown exception, so callers must await the
            // Task to see the error.
            var activeInterfaces_ = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

            if (activeInterfaces_.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", (string)InterfaceType.Daltedex).Message));

            // Properties are matched by MappingCode; a matching but inactive property fails before
            // the not-found check below.
            var property_ = activeInterfaces_.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

            if (property_.HasValue && !property_.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));

            if (property_.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            var adminUnit_ = property_.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();

            if (adminUnit_.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode).Message));

            // The unit head is resolved only when both the head property code and the employee
            // number are non-blank; otherwise both head fields stay null in the AdminUnitInfo.
            if (!string.IsNullOrWhiteSpace(request_.UnitHeadPropertyCode) && !string.IsNullOrWhiteSpace(request_.UnitHeadEmployeeNumber))
            {
                // The head's property is searched among all properties of the interface, not just
                // the event's property, so the head may belong to another property.
                var unitHeadPropertyMapping_ = activeInterfaces_.Value.InterfaceProperties.Where(f => f.MappingCode == request_.UnitHeadPropertyCode).TryFirst();

                if (unitHeadPropertyMapping_.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.UnitHeadPropertyCode).Message));

                var unitHeadEmployee_ = _employeeReadRepo.Find(new EmployeePKSpecification(unitHeadPropertyMapping_.Value.PropertyId, request_.UnitHeadEmployeeNumber)).TryFirst();

                if (unitHeadEmployee_.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Employee", "Employee", $"{unitHeadPropertyMapping_.Value.PropertyId} - {request_.UnitHeadEmployeeNumber}").Message));

                unitHeadPropertyId = unitHeadPropertyMapping_.Value.PropertyId;
                unitHeadEmployeeNumber = unitHeadEmployee_.Value.EmployeeNumber;
            }

            // A blank ParentAdminUnitCode leaves the parent null, which CreateAdminUnitsNestedSets
            // treats as a root unit.
            Id? parentAdminUnitId = null;
            if (!string.IsNullOrWhiteSpace(request_.ParentAdminUnitCode))
            {
                // Parent codes are resolved only within the event property's own admin-unit
                // mappings.
                var parentAdminUnit_ = property_.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.ParentAdminUnitCode).TryFirst();

                if (parentAdminUnit_.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.ParentAdminUnitCode).Message));

                parentAdminUnitId = parentAdminUnit_.Value.AdminUnitId;
            }


            var positionIds_ = new List<Id>();
            // A null or empty PositionCodes list leaves positionIds_ empty, so Update clears the
            // unit's positions instead of syncing them.
            if (request_.PositionCodes != null && request_.PositionCodes.Count > 0)
            {
                foreach (var positionCode in request_.PositionCodes)
                {
                    // One unmapped code fails the whole event before anything is changed, because
                    // every mapping is resolved before Handle is called.
                    var interfacePositionMapping = property_.Value.InterfacePositions.Where(f => f.MappingCode == positionCode).TryFirst();
                    if (interfacePositionMapping.HasNoValue)
                        return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", positionCode).Message));

                    positionIds_.Add(interfacePositionMapping.Value.PositionId);
                }
            }

            var adminUnitInfo = new AdminUnitInfo
            {
                PropertyId = property_.Value.PropertyId,
                AdminUnitName = request_.AdminUnitName,
                AdminUnitNameAlternate = request_.AdminUnitNameAlternate,
                ParentAdminUnitId = parentAdminUnitId,
                UnitHeadEmployeeNumber = unitHeadEmployeeNumber,
                UnitHeadPropertyId = unitHeadPropertyId,
                PositionIds = positionIds_,
                NodeLevel = request_.UnitLevel,
                MappingCode = request_.AdminUnitCode
            };

            // Calls the synchronous overload and converts its Result into the Task outcome.
            var result = Handle(adminUnit_.Value.AdminUnitId, adminUnitInfo);

            if (result.IsFailure)
                return Task.FromException(new Exception(result.Error.Message));

            return Task.FromResult(true);
        }

        public Result<AdminUnit, Error> Handle(Id adminUnitId, AdminUnitInfo adminUnitInfo)
        {
            var getClusterPreferencesResult_ = _getClusterPreferences.GetData();
            if (getClusterPreferencesResult_.IsFailure)
                return getClusterPreferencesResult_.Error;

            // This preference decides whether CanHandle checks the alternate name for uniqueness,
            // and it is passed on to UpdateMainInfo.
            var isUseAlternateNames_ = getClusterPreferencesResult_.Value.UseAlternateNames;

            var saveResult = Update(adminUnitId, adminUnitInfo, isUseAlternateNames_);
            if (!saveResult.IsSuccess)
                return saveResult.Error;

            return saveResult.Value;
        }

        private Result<AdminUnit, Error> Update(Id adminUnitId, AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {
            var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(adminUnitInfo.PropertyId, adminUnitId)).TryFirst();

            // Computed before UpdateMainInfo runs, so the comparison is with the stored parent; it
            // decides at the end whether nested sets are rebuilt.
            var isParentUnitChanged_ = adminUnit.Value.ParentAdminUnitId != adminUnitInfo.ParentAdminUnitId;

            // Validation runs before any change to the entity, so a failing check leaves the unit
            // untouched.
            var canSaveResult = CanHandle(adminUnitId, adminUnitInfo, isUseAlternateNames);
            if (canSaveResult.IsFailure)
                return canSaveResult.Error;

            var unitSaveResult = adminUnit.Value.UpdateMainInfo(
                        adminUnitInfo.ParentAdminUnitId,
                        adminUnitInfo.AdminUnitName,
                        adminUnitInfo.AdminUnitNameAlternate,
                        adminUnitInfo.IsActive,
                        adminUnitInfo.UnitHeadPropertyId,
                        adminUnitInfo.UnitHeadEmployeeNumber,
                        isUseAlternateNames);

            if (unitSaveResult.IsFailure)
                return unitSaveResult.Error;

            if (adminUnitInfo.PositionIds != null && adminUnitInfo.PositionIds.Count > 0)
            {
                // Requested ids that are not positions of this property are dropped by the filter.
                // Example: a request for [5, 9] when the property has only 5 keeps just 5.
                var reqAdminUnitPositions = _positionReadRepo.Find(new PositionPKSpecification(adminUnitInfo.PropertyId)).Where(f => adminUnitInfo.PositionIds.Contains(f.PositionId)).ToList();

                // Continuing the example, if the unit currently has positions {5, 7}, none are
                // added and position 7 goes to the delete loop below.
                var adminUnitAddedPositions = reqAdminUnitPositions.Where(p1 => !adminUnit.Value.AdminUnitPositions.Any(p2 => p2.PropertyId == p1.PropertyId && p2.PositionId == p1.PositionId)).ToList();

                foreach (var adminUnitAddedPosition in adminUnitAddedPositions)
                    adminUnit.Value.AddPosition(adminUnitAddedPosition.PositionId);

                var adminUnitDeletedPositions = adminUnit.Value.AdminUnitPositions.Where(p => !reqAdminUnitPositions.Any(p2 => p2.PropertyId == p.PropertyId && p2.PositionId == p.PositionId));
                foreach (var adminUnitDeletedPosition in adminUnitDeletedPositions)
                {
                    // A position still held by an employee of this unit is deactivated rather than
                    // deleted.
                    var canDeleteAdminUnitPositionResult = CanDeleteAdminUnitPosition(adminUnitInfo.PropertyId, adminUnitId, adminUnitDeletedPosition.PositionId);
                    if (canDeleteAdminUnitPositionResult.IsFailure)
                        adminUnit.Value.DeactivatePosition(adminUnitDeletedPosition.PositionId);
                    else
                        adminUnit.Value.DeletePosition(adminUnitDeletedPosition.PositionId);
                }
            }
            else
            {
                // No positions requested means every position the unit has is removed or
                // deactivated.
                var clearResult = ClearAdminUnitPositions(adminUnitInfo.PropertyId, adminUnitId);
                if (clearResult.IsFailure)
                    return clearResult.Error;
            }
            // Only a parent change triggers a rebuild; name, head or position changes leave the
            // extents as they are.
            if (isParentUnitChanged_)
                CreateAdminUnitsNestedSets(adminUnitInfo.PropertyId);

            return adminUnit.Value;
        }

        /// <summary>
        /// وحدة إدارية بدون وظائف ستعرض لجميع الموظفين
        /// </summary>
        public Result<bool, Error> ClearAdminUnitPositions(Id propertyId, Id adminUnitId)
        {
            // Reloads the unit by property and id rather than taking the instance Update already
            // holds.
            var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId, adminUnitId)).TryFirst();

            // Removal follows the same rule as in Update: delete a position unless an employee of
            // this unit holds it, and deactivate it otherwise.
            var adminUnitDeletedPositions = adminUnit.Value.AdminUnitPositions.Where(p => p.PropertyId == propertyId && p.AdminUnitId == adminUnitId);
            foreach (var adminUnitDeletedPosition in adminUnitDeletedPositions)
            {
                var canDeleteAdminUnitPositionResult = CanDeleteAdminUnitPosition(propertyId, adminUnitId, adminUnitDeletedPosition.PositionId);
                if (canDeleteAdminUnitPositionResult.IsFailure)
                    adminUnit.Value.DeactivatePosition(adminUnitDeletedPosition.PositionId);
                else
                    adminUnit.Value.DeletePosition(adminUnitDeletedPosition.PositionId);
            }
            // The result is always success; positions that cannot be deleted are deactivated
            // instead of failing.
            Result<bool, Error> retVal = true;

            return retVal;
        }

        private Result<bool, Error> CanDeleteAdminUnitPosition(Id propertyId, Id adminUnitId, Id positionId)
        {
            // Scans the property's employees for one assigned to exactly this unit and position;
            // finding one makes the position undeletable.
            var employeeWithAdminUnitPosition = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId)).TryFirst(e => e.AdminUnitId == adminUnitId && e.PositionId == positionId);

            if (employeeWithAdminUnitPosition.HasValue)
                return Error.InvalidEntityState("Employee", $"{employeeWithAdminUnitPosition.Value.PropertyId} - {employeeWithAdminUnitPosition.Value.EmployeeNumber}", "AdminUnitId - PositionId");

            return true;
        }
        /// <summary>
        /// Recomputes left and right extents for the property's units with an iterative depth-first
        /// walk that keeps a single counter.
        /// </summary>
        public void CreateAdminUnitsNestedSets(Id propertyId)
        {
            // Loads every unit of the property, because moving one unit can shift the extents of
            // all the others.
            var adminUnits = _adminUnitRepo.Find(new AdminUnitPKSpecification(propertyId)).ToList();
            List<TemporaryAdminUnitView> items = new List<TemporaryAdminUnitView>();
            // parentId is the unit whose children are scanned next, with null for the roots; x is
            // the next extent number; index numbers the items in visiting order; prevId holds the
            // last index seen, so the loop can tell whether an iteration opened a new item.
            Id? parentId = null;
            int x = 1;
            int? prevId = null;
            int index = 0;
            while (true)
            {
                int? findId = null;
                AdminUnit? adminUnit = null;
                // A null parent and a parent that casts to 0 both count as roots, since both sides
                // map null to 0 before comparing.
                var childUnits = adminUnits.Where(i => (i.ParentAdminUnitId == null ? 0 : (int)i.ParentAdminUnitId) == (parentId == null ? 0 : (int)parentId)).ToList();
                foreach (var item in childUnits)
                {
                    // Picks the first child that has not been visited yet; already visited
                    // children are skipped, so each unit is opened at most once.
                    if (!items.Exists(x => x.UnitID == item.AdminUnitId))
                    {
                        adminUnit = item;
                        break;
                    }

                }
                if (adminUnit != null)
                {
                    index++;
                    // The newly opened unit takes the current counter as its left extent.
                    var tmp = new TemporaryAdminUnitView { Id=Id.Of(index), UnitID = adminUnit.AdminUnitId, LeftExtent = x };
                    items.Add(tmp);
                }

                // If no item was opened this iteration, index still equals prevId, so findId
                // becomes null below; an empty items list yields 0, which equals the initial x2 of
                // 0.
                findId = items.Count == 0 ? 0 : index;
                int x2 = prevId == null ? 0 : prevId.Value;

                if (findId == x2)
                    findId = null;
                else
                {
                    prevId = findId;
                    x++;
                }

                // With no unvisited child left, the walk closes the open item with the highest
                // index (the most recently opened one still open), gives it right extent x and
                // moves up to its parent; otherwise it descends into the item it just opened.
                // Trace with root A and child B: A gets left 1, B gets left 2, B gets right 3, A
                // gets right 4, and the walk stops once no item is open.
                if (findId == null)
                {
                    var tmp = items.Where(i => i.RightExtent == null).OrderByDescending(x => x.Id).FirstOrDefault();
                    if (tmp != null)
                        findId = (int)tmp.Id;

                    // No open item remains, so every reachable unit has both extents and the walk
                    // ends.
                    if (findId == null)
                        break;

                    foreach (var item in items)
                    {
                        x2 = (int)item.Id;
                        int x3 = findId == null ? 0 : findId.Value;
                        if (x2 == x3)
                            item.RightExtent = x;
                    }
                    x++;

                    // Because of the null check above, findId here always matches an existing
                    // item.
                    var unitId = items.Find(x => (int)x.Id == findId).UnitID;
                    parentId = adminUnits.Where(i => i.AdminUnitId == unitId).FirstOrDefault().ParentAdminUnitId;
                }
                else
                    parentId = items.Find(x => (int)x.Id == findId).UnitID;
            }
            // Items are in visiting order, so a parent's UpdateNestedSet call runs before its
            // children's. Units that cannot be reached from a root get no item and keep their
            // current extents.
            foreach (var item in items)
            {
                var unit = adminUnits.Where(k => k.AdminUnitId == item.UnitID).FirstOrDefault();
                if (unit != null)
                {
                    var parent = adminUnits.Where(k => k.AdminUnitId == unit.ParentAdminUnitId).FirstOrDefault();
                    // The level is one more than the parent's NestedSet.NodeLevel, and 1 for a
                    // unit whose parent is not found in the property.
                    int level = parent == null ? 1 : parent.NestedSet.NodeLevel + 1;
                    unit.UpdateNestedSet((int)item.LeftExtent, (int)item.RightExtent, level);
                }
            }
        }
        /// <summary>
        /// Scratch record for the walk: Id is the visiting-order number, not an admin-unit id, and
        /// UnitID is the unit it stands for.
        /// </summary>
        private class TemporaryAdminUnitView
        {
            public Id Id { get; set; } = null!;

            public Id UnitID { get; set; } = null!;
            public int? LeftExtent { get; set; }
            public int? RightExtent { get; set; }
        }

        private Result<bool, Error> CanHandle(Id adminUnitId, AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {

            // Every check runs against the stored units of the same property only; the unit being
            // updated is excluded by its id.
            var propertyUnitsQuery = _adminUnitReadRepo.GetAll().Where(f => f.PropertyId == adminUnitInfo.PropertyId);

            // A name clash counts only at the same node level and ignores case; the incoming name
            // is trimmed but stored names are not.
            var exists = propertyUnitsQuery.Any(p => p.AdminUnitId != adminUnitId && p.AdminUnitName.ToLower() == adminUnitInfo.AdminUnitName.Trim().ToLower() && p.NestedSet.NodeLevel == adminUnitInfo.NodeLevel);
            if (exists)
                return Error.ValueAlreadyExist("AdminUnitName", "AdminUnitName", adminUnitInfo.AdminUnitName);

            // The alternate name is checked only when the cluster uses alternate names and the
            // incoming alternate name is non-blank; units without an alternate name never clash.
            if (isUseAlternateNames && !string.IsNullOrWhiteSpace(adminUnitInfo.AdminUnitNameAlternate))
            {
                exists = propertyUnitsQuery.Any(p => p.AdminUnitId != adminUnitId && p.AdminUnitNameAlternate != null && p.AdminUnitNameAlternate.ToLower() == adminUnitInfo.AdminUnitNameAlternate.Trim().ToLower() && p.NestedSet.NodeLevel == adminUnitInfo.NodeLevel);
                if (exists)
                    return Error.ValueAlreadyExist("AdminUnitNameAlternate", "AdminUnitNameAlternate", adminUnitInfo.AdminUnitNameAlternate);

            }

            if (adminUnitInfo.ParentAdminUnitId != null)
            {
                // The parent must be a unit of the same property.
                var propertyUnits = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId)).ToList();
                var parentExists = propertyUnits.Where(a => a.AdminUnitId == adminUnitInfo.ParentAdminUnitId).TryFirst();
                if (parentExists.HasNoValue)
                    return Error.NotFound("AdminUnit", "AdminUnit", $"{adminUnitInfo.PropertyId} - {adminUnitInfo.ParentAdminUnitId}");

                // The new parent must not be the unit itself or one of its descendants.
                Id? ancestorId = adminUnitInfo.ParentAdminUnitId;
                // Walks up from the new parent. If the walk reaches the unit itself, the move
                // would create a cycle and fails. The loop is capped at the unit count plus one,
                // so an existing loop in the stored data cannot make it spin forever.
                for (int i = 0; ancestorId != null && i <= propertyUnits.Count; i++)
                {
                    if (ancestorId == adminUnitId)
                        return Error.InvalidEntityState("AdminUnit", $"{adminUnitInfo.PropertyId} - {adminUnitId}", "ParentAdminUnitId");
                    var currentAncestorId = ancestorId;
                    ancestorId = propertyUnits.Where(a => a.AdminUnitId == currentAncestorId).Select(a => a.ParentAdminUnitId).FirstOrDefault();
                }

                // A unit that has employees assigned directly to it cannot become a parent.
                var parentUnitEmployee = _employeeReadRepo.GetAll().TryFirst(e => e.PropertyId == adminUnitInfo.PropertyId && e.AdminUnitId == adminUnitInfo.ParentAdminUnitId);
                if (parentUnitEmployee.HasValue)
                    return Error.InvalidEntityState("Employee", $"{parentUnitEmployee.Value.PropertyId} - {parentUnitEmployee.Value.EmployeeNumber}", "AdminUnitId");
            }
            // The unit head is checked again here because this overload is public and can be
            // called without the event mapping above.
            if (adminUnitInfo.UnitHeadPropertyId != null && adminUnitInfo.UnitHeadEmployeeNumber != null)
            {
                var unitHeadEmployeeExists = _employeeReadRepo.Find(new EmployeePKSpecification(adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber)).TryFirst();
                if (unitHeadEmployeeExists.HasNoValue)
                    return Error.NotFound("Employee", "Employee", $"{adminUnitInfo.UnitHeadPropertyId} - {adminUnitInfo.UnitHeadEmployeeNumber}");
            }

            return true;
        }
    }
}
