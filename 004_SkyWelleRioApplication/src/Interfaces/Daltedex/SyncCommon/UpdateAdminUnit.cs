/*
 * Validates and applies an incoming admin unit update to the stored unit and its position links,
 * returning the updated entity or an Error. Handle reads the cluster preferences to learn whether
 * alternate names are in use, then Update loads the unit, runs the CanHandle checks, applies the
 * main fields and reconciles positions. A position link is removed only if
 * CanDeleteAdminUnitPosition finds no employee holding that unit and position pair;
 * ClearAdminUnitPositions applies the same check to every link before clearing. Changes are made
 * on the entity loaded through the writable repository, while every other lookup goes through
 * read-only repositories.
 */
using System.Collections.Generic;
using System.Linq;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class UpdateAdminUnit
    {
        /// <summary>
        /// Writable repository whose loaded AdminUnit is the one mutated and returned; the
        /// read-only repositories below serve only as lookups for validation.
        /// </summary>
        private IRepository<AdminUnit> _adminUnitRepo;
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public UpdateAdminUnit(
            IRepository<AdminUnit> adminUnitRepo
            , IReadOnlyRepository<Position> positionReadRepo
            , IReadOnlyRepository<AdminUnit> adminUnitReadRepo
            , IReadOnlyRepository<Employee> employeeReadRepo
            , GetClusterPreferences getClusterPreferences)
        {
            (_adminUnitRepo, _positionReadRepo, _adminUnitReadRepo, _employeeReadRepo, _getClusterPreferences) = (adminUnitRepo, positionReadRepo, adminUnitReadRepo, employeeReadRepo, getClusterPreferences);
        }

        public Result<AdminUnit, Error> Handle(Id adminUnitId, AdminUnitInfo adminUnitInfo)
        {
            var resultPreferences = _getClusterPreferences.GetData();
            if (resultPreferences.IsFailure) return resultPreferences.Error;

            var isUseAlternateNames = resultPreferences.Value.UseAlternateNames;

            // With alternate names switched on, a blank or whitespace alternate name fails here
            // before any lookup of the unit.
            if (isUseAlternateNames && string.IsNullOrWhiteSpace(adminUnitInfo.AdminUnitNameAlternate)) return Error.ValueRequired(nameof(adminUnitInfo.AdminUnitNameAlternate));

            var result = Update(adminUnitId, adminUnitInfo, isUseAlternateNames);
            if (result.IsFailure) return result.Error;
            return result.Value;
        }

        private Result<AdminUnit, Error> Update(Id adminUnitId, AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {
            // Mutates the caller's AdminUnitInfo so that later validation and UpdateMainInfo see
            // the main name as the alternate.
            if(isUseAlternateNames && string.IsNullOrWhiteSpace(adminUnitInfo.AdminUnitNameAlternate)) adminUnitInfo.AdminUnitNameAlternate = adminUnitInfo.AdminUnitName;

            var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(adminUnitInfo.PropertyId, adminUnitId)).TryFirst();
            if (adminUnit.HasNoValue) return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{adminUnitInfo.PropertyId} - {adminUnitId}");

            // Runs after the existence check, so an unknown unit reports NotFound rather than a
            // name conflict.
            var canHandleResult = CanHandle(adminUnitId, adminUnitInfo, isUseAlternateNames);
            if (canHandleResult.IsFailure) return canHandleResult.Error;

            // adminUnit was checked for a value above; an id with no matching unit for this property
            // has already returned a NotFound error.
            var updateResult = adminUnit.Value.UpdateMainInfo
                   (adminUnitInfo.ParentAdminUnitId
                   , adminUnitInfo.AdminUnitName
                   , adminUnitInfo.AdminUnitNameAlternate
                   , adminUnitInfo.IsActive
                   , adminUnitInfo.UnitHeadPropertyId
                   , adminUnitInfo.UnitHeadEmployeeNumber, isUseAlternateNames);
            if (updateResult.IsFailure) return updateResult.Error;

            // A null or empty PositionIds leaves the existing links untouched;
            // ClearAdminUnitPositions is the route that removes them all.
            if(adminUnitInfo.PositionIds != null && adminUnitInfo.PositionIds.Count > 0)
            {
                // Requested ids with no matching position in the property are dropped without
                // error; for example, a request of {A, B, X} where X is absent yields {A, B}.
                List<Position> reqAdminUnitPositions = _positionReadRepo.Find(new PositionPKSpecification(adminUnitInfo.PropertyId)).Where(f => adminUnitInfo.PositionIds.Contains(f.PositionId)).ToList();

                // Example: the unit is linked to {B, C} and the request resolves to {A, B}, so A
                // is added here and C becomes the removal candidate below.
                List<Position> adminUnitPositionsToAdd = reqAdminUnitPositions.Where(p1 => !adminUnit.Value.AdminUnitPositions.Any(p2 => p2.PropertyId == p1.PropertyId && p2.PositionId == p1.PositionId)).ToList();
                foreach (Position position in adminUnitPositionsToAdd) adminUnit.Value.AddPosition(position.PositionId);

                IEnumerable<AdminUnitPosition> adminUnitPositionToRemove = adminUnit.Value.AdminUnitPositions.Where(p => !reqAdminUnitPositions.Any(p2 => p2.PropertyId == p.PropertyId && p2.PositionId == p.PositionId));
                // Removal stops at the first link still held by an employee; the adds and earlier
                // deletes have already been applied to the loaded entity when that error is
                // returned.
                foreach (var position in adminUnitPositionToRemove)
                {
                    var result = CanDeleteAdminUnitPosition(adminUnitInfo.PropertyId, adminUnitId, position.PositionId);
                    if (result.IsFailure) return result.Error;

                    adminUnit.Value.DeletePosition(position.PositionId);
                }
            }
            return adminUnit.Value;
        }

        /// <summary>
        /// Either every link passes the employee check and all are cleared, or the first blocked
        /// link returns an error before ClearPositions runs.
        /// </summary>
        public Result<bool, Error> ClearAdminUnitPositions(Id propertyId, Id adminUnitId)
        {
            var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId, adminUnitId)).TryFirst();
            if (adminUnit.HasNoValue) return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{propertyId} - {adminUnitId}");

            IEnumerable<AdminUnitPosition> adminUnitPositionToRemove = adminUnit.Value.AdminUnitPositions.Where(p => p.PropertyId == propertyId && p.AdminUnitId == adminUnitId);
            foreach (var position in adminUnitPositionToRemove)
            {
                var result = CanDeleteAdminUnitPosition(propertyId, adminUnitId, position.PositionId);
                if (result.IsFailure) return result.Error;
            }

            adminUnit.Value.ClearPositions();

            return true;
        }
        /// <summary>
        /// A link is blocked when any employee in the property is assigned to this unit and
        /// position together; the error names the first such employee.
        /// </summary>
        private Result<bool, Error> CanDeleteAdminUnitPosition(Id propertyId, Id adminUnitId, Id positionId)
        {
            Maybe<Employee> employeeExists = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId)).Where(e => e.AdminUnitId == adminUnitId && e.PositionId == positionId).TryFirst();

            if (employeeExists.HasValue) return Error.InvalidEntityState(nameof(Employee), $"{employeeExists.Value.PropertyId} - {employeeExists.Value.EmployeeNumber}", "AdminUnitId - PositionId");

            return true;
        }
        private Result<bool, Error> CanHandle(Id adminUnitId, AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {
            // The current unit is excluded so keeping its own name passes; the stored name is only
            // lowercased while the incoming one is also trimmed, so an incoming " Sales " collides
            // with another unit named "sales".
            var adminUnitExists = _adminUnitReadRepo.GetAll().Where(f => f.PropertyId == adminUnitInfo.PropertyId).Any(p => p.AdminUnitId != adminUnitId && p.AdminUnitName.ToLower() == adminUnitInfo.AdminUnitName.Trim().ToLower());
            if (adminUnitExists) return Error.ValueAlreadyExist(nameof(adminUnitInfo.AdminUnitName), nameof(adminUnitInfo.AdminUnitName), adminUnitInfo.AdminUnitName);

            // Runs only when alternate names are in use; stored units with no alternate name are
            // skipped rather than compared.
            if (isUseAlternateNames && !string.IsNullOrWhiteSpace(adminUnitInfo.AdminUnitNameAlternate))
            {
                bool exists = _adminUnitReadRepo.GetAll().Where(f => f.PropertyId == adminUnitInfo.PropertyId).Any(p => p.AdminUnitId != adminUnitId && p.AdminUnitNameAlternate != null && (p.AdminUnitNameAlternate.ToLower() == adminUnitInfo.AdminUnitNameAlternate.Trim().ToLower()));
                if (exists) return Error.ValueAlreadyExist(nameof(AdminUnit.AdminUnitNameAlternate), nameof(AdminUnit.AdminUnitNameAlternate), adminUnitInfo.AdminUnitNameAlternate);
            }

            if (adminUnitInfo.ParentAdminUnitId != null)
            {
                // The parent must be an existing unit in the same property as the unit being
                // updated.
                var adminUnitParentExists = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId)).Where(a => a.AdminUnitId == adminUnitInfo.ParentAdminUnitId).TryFirst();
                if (adminUnitParentExists.HasNoValue) return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{adminUnitInfo.PropertyId} - {adminUnitInfo.ParentAdminUnitId}");

                // A parent that has any employee assigned directly to it is rejected.
                var adminUnitParentIsValid = _employeeReadRepo.GetAll().Where(e => e.PropertyId == adminUnitInfo.PropertyId && e.AdminUnitId == adminUnitInfo.ParentAdminUnitId).TryFirst();
                if (adminUnitParentIsValid.HasValue) return Error.InvalidEntityState(nameof(Employee), $"{adminUnitParentIsValid.Value.PropertyId} - {adminUnitParentIsValid.Value.EmployeeNumber}", "AdminUnitId");
            }

            // The unit head is checked only when both parts are given; if just one is set, no
            // lookup is made here.
            if (adminUnitInfo.UnitHeadPropertyId != null && adminUnitInfo.UnitHeadEmployeeNumber != null)
            {
                var employeeHeadExists = _employeeReadRepo.Find(new EmployeePKSpecification(adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber)).TryFirst();
                if (employeeHeadExists.HasNoValue) return Error.NotFound(nameof(Employee), nameof(Employee), $"{adminUnitInfo.UnitHeadPropertyId} - {adminUnitInfo.UnitHeadEmployeeNumber}");
            }

            return true;
        }
    }
}
