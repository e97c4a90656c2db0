/*
 * Handles an admin-unit-added sync message from the Daltedex interface. It turns the message's
 * external mapping codes into internal ids, creates the admin unit, and records the new code-to-id
 * mapping on the interface. Handle resolves the interface, property, unit head, parent unit and
 * positions in that order, packs them into an AdminUnitInfo, passes it to Add, and then writes the
 * mapping through the writable interface repository. A failed lookup or step ends the handler
 * early with a faulted task that carries the error message. RecalculateNestedSets places a unit in
 * its property's nested-set tree, and CanHandle holds the validation rules for a new unit.
 */
#region

using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
#endregion

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

#region Command Contracts
public static partial class AdminUnitAddedEvent
{


    public sealed partial class Handler : INotificationHandler<EventEnvelope<AdminUnitAddedMessage>>
    {
        #region members
        /// <summary>
        /// The read repositories serve lookups. The writable ones (_adminUnitRepo, _interfaceRepo)
        /// are used where entities change, as in the nested-set shift and the interface mapping
        /// write.
        /// </summary>
        private IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;
        private readonly IRepository<Domain.AdminUnits.AdminUnit> _adminUnitRepo;
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;

        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IRepository<Domain.AdminUnits.AdminUnit> adminUnitRepo, IRepository<Domain.Interfaces.Interface> interfaceRepo, IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo,
            IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _employeeReadRepo = employeeReadRepo;
            _interfaceRepo = interfaceRepo;
            _interfaceReadRepo = interfaceReadRepo;
            _adminUnitRepo = adminUnitRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        #endregion

        /// <summary>
        /// Failures come back as Task.FromException rather than being thrown, so a caller sees them
        /// only when awaiting the task. Every code is resolved before Add runs, so no unit is
        /// created if any code fails to resolve.
        /// </summary>
        public Task Handle(EventEnvelope<AdminUnitAddedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            Sky.NetCore.Model.ValueObjects.Id? _unitHeadPropertyId = null;
            string? _unitHeadEmployeeNumber = null;

            // This copy comes from the read-only repository and is used only for lookups; a second
            // copy is fetched from the writable repository before the mapping is added.
            var maybeInterface = _interfaceReadRepo.Find(new Domain.Grades.Specifications.ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex)).TryFirst();

            if (maybeInterface.HasNoValue) return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", Domain.Interfaces.InterfaceType.Daltedex).Message));

            var maybeInterfaceProperty = maybeInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

            // A matching but inactive property is reported as an invalid state, and that check
            // runs before the not-found check.
            if (maybeInterfaceProperty.HasValue && !maybeInterfaceProperty.Value.IsActive) return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (maybeInterfaceProperty.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // Guards against a repeated event: if the admin unit code is already mapped under this
            // property, the handler fails instead of creating the unit again.
            var maybeExistent = maybeInterfaceProperty.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();

            if (maybeExistent.HasValue) return Task.FromException(new Exception(Error.ValueAlreadyExist("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode).Message));

            // The unit head is resolved only when both its property code and its employee number
            // are non-blank; if only one is given, the unit is created without a head. The head's
            // property is searched among all interface properties, so it can differ from the
            // unit's own property.
            if (!string.IsNullOrWhiteSpace(request_.UnitHeadPropertyCode) && !string.IsNullOrWhiteSpace(request_.UnitHeadEmployeeNumber))
            {
                var maybeUnitHeadProperty = maybeInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.UnitHeadPropertyCode).TryFirst();

                if (maybeUnitHeadProperty.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.UnitHeadPropertyCode).Message));

                var maybeUnitHeadEmployee = _employeeReadRepo.Find(new EmployeePKSpecification(maybeUnitHeadProperty.Value.PropertyId, request_.UnitHeadEmployeeNumber)).TryFirst();
                if (maybeUnitHeadEmployee.HasValue)
                {
                    _unitHeadPropertyId = maybeUnitHeadProperty.Value.PropertyId;
                    _unitHeadEmployeeNumber = maybeUnitHeadEmployee.Value.EmployeeNumber;
                }
                else
                {
                    return Task.FromException(new Exception(Error.NotFound("Employee", "Employee", request_.UnitHeadEmployeeNumber).Message));
                }
            }

            //Find Parent Admin Unit
            Sky.NetCore.Model.ValueObjects.Id? parentAdminUnitId = null;

            // The parent code is looked up only in this property's admin unit mappings, so a
            // parent must already be mapped. A blank code leaves the parent null, which makes the
            // unit a root.
            if (!string.IsNullOrWhiteSpace(request_.ParentAdminUnitCode))
            {
                var maybeParentAdminUnitId = maybeInterfaceProperty.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.ParentAdminUnitCode).TryFirst();

                if (maybeParentAdminUnitId.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.ParentAdminUnitCode).Message));

                parentAdminUnitId = maybeParentAdminUnitId.Value.AdminUnitId;
            }

            //Find Position
            var positionIds = new List<Sky.NetCore.Model.ValueObjects.Id>();

            // Each position code must be mapped on the unit's property, and the first unmapped
            // code aborts the whole event. A null or empty list yields an empty PositionIds.
            if (request_.PositionCodes != null && request_.PositionCodes.Count > 0)
                foreach (var positionCode in request_.PositionCodes)
                {
                    var maybePositionId = maybeInterfaceProperty.Value.InterfacePositions.Where(f => f.MappingCode == positionCode).TryFirst();
                    if (maybePositionId.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfacePositionMappings", "InterfacePositionMappings", positionCode).Message));
                    positionIds.Add(maybePositionId.Value.PositionId);
                }
            var adminUnitInfo = new AdminUnitInfo()
            {
                PropertyId = maybeInterfaceProperty.Value.PropertyId,
                AdminUnitName = request_.AdminUnitName,
                AdminUnitNameAlternate = request_.AdminUnitNameAlternate,
                ParentAdminUnitId = parentAdminUnitId,
                UnitHeadEmployeeNumber = _unitHeadEmployeeNumber,
                UnitHeadPropertyId = _unitHeadPropertyId,
                PositionIds = positionIds,
                MappingCode = request_.AdminUnitCode,
                NodeLevel = request_.UnitLevel,
                IsActive = request_.IsActive
            };

            // Add receives the fully resolved info; the AdminUnitId in its result is what the
            // interface mapping below points to.
            var resultAdd = this.Add(adminUnitInfo);

            if (resultAdd.IsFailure) return Task.FromException(new Exception(resultAdd.Error.Message));



            // Fetched again through the writable repository, because the earlier instance came
            // from the read-only one. The new mapping links the external admin unit code to the id
            // produced by Add.
            var writableInterface = _interfaceRepo.Find(new Domain.Grades.Specifications.ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex)).TryFirst();

            var resultAddAdminUnitMapping = writableInterface.Value.AddInterfaceAdminUnit(adminUnitInfo.PropertyId, resultAdd.Value.AdminUnitId, adminUnitInfo.MappingCode);
            if (resultAddAdminUnitMapping.IsFailure) return Task.FromException(new Exception(resultAddAdminUnitMapping.Error.Message));

            return Task.FromResult(true);
        }


        /// <summary>
        /// Gives a unit left and right extents so that each node's range encloses the ranges of its
        /// descendants within the property. Returns true on success, otherwise the first error from
        /// the parent lookup or from an UpdateNestedSet call.
        /// </summary>
        public Result<bool, Error> RecalculateNestedSets(Domain.AdminUnits.AdminUnit adminUnit)
        {
            #region Recalculate
            // A root is placed after every existing tree of the property at level 1. With a
            // largest right extent of 6 it gets (7, 8); with no units found it gets (1, 2).
            if (adminUnit.ParentAdminUnitId == null)
            {
                var adminUnitList = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId)).ToList();
                var maxRight = 0;
                if (adminUnitList.Any())
                    maxRight = adminUnitList.Max(x => x.NestedSet.RightExtent);

                var resultUpdateNestedSet = adminUnit.UpdateNestedSet(maxRight + 1, maxRight + 1 + 1, 1);
                if (resultUpdateNestedSet.IsFailure) return resultUpdateNestedSet.Error;
                return true;
            }

            // The parent is searched only within the same property; if it is not there, NotFound
            // reports the property and parent ids.
            var maybeParent = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId)).Where(a => a.AdminUnitId == adminUnit.ParentAdminUnitId).TryFirst();

            if (maybeParent.HasNoValue) return Error.NotFound("AdminUnit", "AdminUnit", $"{adminUnit.PropertyId} - {adminUnit.ParentAdminUnitId}");

            var nestedSet = maybeParent.Value.NestedSet;
            // The child takes the parent's current right extent as its own left, which makes it
            // the parent's last child.
            var newLeft = nestedSet.RightExtent;

            var newRight = nestedSet.RightExtent + 1;



            // Loaded from the writable repository because these nodes are modified. It covers
            // every node of the property whose left or right extent is at or past the insertion
            // point.
            var adminUnits = _adminUnitRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                    .Where(a => a.NestedSet.LeftExtent >= newLeft || a.NestedSet.RightExtent >= newLeft).ToList();



            foreach (var au in adminUnits)
            {
                var nodeLeft = au.NestedSet.LeftExtent;
                var nodeRight = au.NestedSet.RightExtent;
                // Left and right extents are shifted independently. The parent and its ancestors
                // have left extents below newLeft, so only their right extents grow. Example: a
                // parent at (1, 2) gives newLeft 2; the parent becomes (1, 4) and the child takes
                // (2, 3).
                if (au.NestedSet.LeftExtent >= newLeft) nodeLeft += 2;
                if (au.NestedSet.RightExtent >= newLeft) nodeRight += 2;

                var resultUpdateNestedSet = au.UpdateNestedSet(nodeLeft, nodeRight, au.NestedSet.NodeLevel);
                if (resultUpdateNestedSet.IsFailure) return resultUpdateNestedSet.Error;
            }

            // newLeft and newRight were taken from the parent before the shift, so moving the
            // parent does not change the child's slot. The child's level is the parent's level
            // plus 1.
            var newUnitUpdateResult = adminUnit.UpdateNestedSet(newLeft, newRight, nestedSet.NodeLevel + 1);
            if (newUnitUpdateResult.IsFailure) return newUnitUpdateResult.Error;

            return true;

            #endregion
        }

        #region helper Method
        /// <summary>
        /// Validates a new unit against the existing units of its property and returns the first
        /// rule it breaks, or true.
        /// </summary>
        private Result<bool, Error> CanHandle(AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {
            // Names are compared case-insensitively, and only among units at the same node level,
            // so the same name may appear on different levels. Only the incoming name is trimmed.
            if (_adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId)).Any(p => p.AdminUnitName.ToLower() == adminUnitInfo.AdminUnitName.Trim().ToLower() && p.NestedSet.NodeLevel == adminUnitInfo.NodeLevel)) return Error.ValueAlreadyExist("AdminUnitName", "AdminUnitName", adminUnitInfo.AdminUnitName);

            // When alternate names are in use, an alternate name is required and must be unique at
            // the same level in the same way. Stored units with a null alternate name are skipped.
            if (isUseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(adminUnitInfo.AdminUnitNameAlternate)) return Error.ValueRequired("AdminUnitNameAlternate", "AdminUnitNameAlternate");
                if (_adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId)).Any(p => p.AdminUnitNameAlternate != null && p.AdminUnitNameAlternate.ToLower() == adminUnitInfo.AdminUnitNameAlternate.Trim().ToLower() && p.NestedSet.NodeLevel == adminUnitInfo.NodeLevel)) return Error.ValueAlreadyExist("AdminUnitNameAlternate", "AdminUnitNameAlternate", adminUnitInfo.AdminUnitNameAlternate);
            }


            if (adminUnitInfo.ParentAdminUnitId != null)
            {
                // The parent must exist in the property. The check then fails if any employee of
                // the property is assigned to the parent unit.
                if (_adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId)).Where(a => a.AdminUnitId == adminUnitInfo.ParentAdminUnitId).TryFirst().HasNoValue) return Error.NotFound("AdminUnit", "AdminUnit", $"{adminUnitInfo.PropertyId} - {adminUnitInfo.ParentAdminUnitId}");

                var maybeParentEmployee = _employeeReadRepo.GetAll().Where(e => e.PropertyId == adminUnitInfo.PropertyId && e.AdminUnitId == adminUnitInfo.ParentAdminUnitId).TryFirst();
                if (maybeParentEmployee.HasValue) return Error.InvalidEntityState("Employee", $"{maybeParentEmployee.Value.PropertyId} - {maybeParentEmployee.Value.EmployeeNumber}", "AdminUnitId");
            }

            if (adminUnitInfo.UnitHeadPropertyId != null && adminUnitInfo.UnitHeadEmployeeNumber != null)
            {
                // The unit head is checked only when both its property id and its employee number
                // are set.
                if (_employeeReadRepo.Find(new EmployeePKSpecification(adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber)).TryFirst().HasNoValue) return Error.NotFound("Employee", "Employee", $"{adminUnitInfo.UnitHeadPropertyId} - {adminUnitInfo.UnitHeadEmployeeNumber}");
            }

            return true;
        }


        #endregion


    }
}
#endregion
