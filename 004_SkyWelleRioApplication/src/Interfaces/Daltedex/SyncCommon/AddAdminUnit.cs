/*
 * Adds administrative units under cluster preferences and maintains their nested-set extents
 * within a property. Handle reads the cluster preferences, requires an alternate name when those
 * preferences enable alternate names, and passes that flag to Add. CanHandle validates an incoming
 * unit against the existing units and employees of the same property: a unique name, a unique
 * alternate name, an existing parent with no employees, and an existing unit head.
 * RecalculateNestedSets places a unit either after all existing trees or as the last child of its
 * parent, shifting later extents by two to make room.
 */
using System;
using System.Linq;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public partial class AddAdminUnit
    {
        /// <summary>
        /// In RecalculateNestedSets the writable repository supplies the units whose extents are
        /// shifted, while lookups go through the read-only repositories.
        /// </summary>
        private IRepository<AdminUnit> _adminUnitRepo;
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public AddAdminUnit(IRepository<AdminUnit> adminUnitRepo,
                            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
                            IReadOnlyRepository<Employee> employeeReadRepo,
                            GetClusterPreferences getClusterPreferences)
        {
            _adminUnitRepo = adminUnitRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Result<AdminUnit, Error> Handle(AdminUnitInfo adminUnitInfo)
        {
            // A failure to read the preferences is returned unchanged before the input is
            // examined.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure) return clusterPreferencesResult.Error;

            var isUseAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;
            // A whitespace-only alternate name counts as missing when alternate names are enabled;
            // when they are disabled, the alternate name is not checked here.
            if (isUseAlternateNames && string.IsNullOrWhiteSpace(adminUnitInfo.AdminUnitNameAlternate))
                return Error.ValueRequired(nameof(adminUnitInfo.AdminUnitNameAlternate));

            var addResult = Add(adminUnitInfo, isUseAlternateNames);
            if (addResult.IsFailure) return addResult.Error;

            return addResult.Value;
        }

        public Result<bool, Error> RecalculateNestedSets(AdminUnit adminUnit)
        {
            if (adminUnit.ParentAdminUnitId == null)
            {
                // The query matches units by property id, so it covers children as well as roots.
                // Because a root's right extent bounds its whole subtree, the maximum is the end
                // of the last tree. Example: a maximum right extent of 10 gives the new root 11
                // and 12 at level 1; with no units the root gets 1 and 2.
                var adminUnits = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId)).ToList();
                var index = 0;
                if (adminUnits.Any())
                    index = adminUnits.Select(x => x.NestedSet.RightExtent).Max();

                var rootNestedSetUpdateResult = adminUnit.UpdateNestedSet(index + 1, index + 2, 1);
                if (rootNestedSetUpdateResult.IsFailure) return rootNestedSetUpdateResult.Error;

                return true;
            }

            var parent = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                                           .TryFirst(a => a.AdminUnitId == adminUnit.ParentAdminUnitId);

            if (parent.HasNoValue)
                return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{adminUnit.PropertyId} - {adminUnit.ParentAdminUnitId}");

            // The new unit takes the slot at the parent's current right extent, which makes it the
            // parent's last child. Example: a parent at 1–4 with one child at 2–3 gives the new
            // unit 4–5.
            var newLeft = parent.Value.NestedSet.RightExtent;
            var newRight = parent.Value.NestedSet.RightExtent + 1;
            // Each extent at or past newLeft moves up by 2, and the two extents are checked
            // separately. The parent qualifies through its right extent, so in the example it
            // becomes 1–6, while the child at 2–3 stays where it is.
            var adminUnitsExist = _adminUnitRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                                                .Where(a => a.NestedSet.LeftExtent >= newLeft || a.NestedSet.RightExtent >= newLeft)
                                                .ToList();

            foreach (var admUnit in adminUnitsExist)
            {
                var left = admUnit.NestedSet.LeftExtent;
                var right = admUnit.NestedSet.RightExtent;
                if (admUnit.NestedSet.LeftExtent >= newLeft) left += 2;
                if (admUnit.NestedSet.RightExtent >= newLeft) right += 2;


                // Node levels stay as they are and only the extents move. The first failing update
                // stops the loop, which leaves earlier units already changed.
                var result = admUnit.UpdateNestedSet(left, right, admUnit.NestedSet.NodeLevel);
                if (result.IsFailure) return result.Error;
            }

            // The new unit sits one level below its parent. newLeft and newRight were taken from
            // the parent's extents before the shift.
            var parentNestedSetUpdateResult = adminUnit.UpdateNestedSet(newLeft, newRight, parent.Value.NestedSet.NodeLevel + 1);
            if (parentNestedSetUpdateResult.IsFailure) return parentNestedSetUpdateResult.Error;

            return true;
        }

        private Result<bool, Error> CanHandle(AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {
            // Only the incoming name is trimmed. Stored names are lowercased but not trimmed, so a
            // stored name with surrounding spaces does not match.
            var exist = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId))
                                          .Any(p => p.AdminUnitName.ToLower() == adminUnitInfo.AdminUnitName.Trim().ToLower());
            if (exist) return Error.ValueAlreadyExist(nameof(AdminUnitInfo.AdminUnitName), nameof(AdminUnitInfo.AdminUnitName), adminUnitInfo.AdminUnitName);

            if (isUseAlternateNames)
            {
                if (String.IsNullOrWhiteSpace(adminUnitInfo.AdminUnitNameAlternate))
                    return Error.ValueRequired(nameof(AdminUnitInfo.AdminUnitNameAlternate), nameof(AdminUnitInfo.AdminUnitNameAlternate));

                // Units without an alternate name are skipped, so the comparison never lowercases
                // null.
                exist = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId))
                                          .Any(p => p.AdminUnitNameAlternate != null && p.AdminUnitNameAlternate.ToLower() == adminUnitInfo.AdminUnitNameAlternate.Trim().ToLower());
                if (exist) return Error.ValueAlreadyExist(nameof(AdminUnitInfo.AdminUnitNameAlternate), nameof(AdminUnitInfo.AdminUnitNameAlternate), adminUnitInfo.AdminUnitNameAlternate);
            }

            if (adminUnitInfo.ParentAdminUnitId != null)
            {
                var parentExist = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId))
                                                   .Where(a => a.AdminUnitId == adminUnitInfo.ParentAdminUnitId)
                                                   .TryFirst();
                if (parentExist.HasNoValue)
                    return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{ adminUnitInfo.PropertyId} - {adminUnitInfo.ParentAdminUnitId}");

                // A parent that already has any employee of the same property assigned cannot
                // receive a child. The error names the first such employee found.
                var employeeInAdminUnit = _employeeReadRepo
                                          .GetAll().Where(e => e.PropertyId == adminUnitInfo.PropertyId
                                                          && e.AdminUnitId == adminUnitInfo.ParentAdminUnitId)
                                          .TryFirst();
                if (employeeInAdminUnit.HasValue)
                    return Error.InvalidEntityState(nameof(Employee),
                                                    $"{employeeInAdminUnit.Value.PropertyId} - {employeeInAdminUnit.Value.EmployeeNumber}",
                                                    nameof(Employee.AdminUnitId));
            }

            // The head is looked up only when both parts of its key are given; if either part is
            // null, the unit passes without a head check.
            if (adminUnitInfo.UnitHeadPropertyId != null && adminUnitInfo.UnitHeadEmployeeNumber != null)
            {
                var adminUnitHead = _employeeReadRepo.Find(new EmployeePKSpecification(adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber)).TryFirst();
                if (adminUnitHead.HasNoValue)
                    return Error.NotFound(nameof(Employee), nameof(Employee), $"{adminUnitInfo.UnitHeadPropertyId} - {adminUnitInfo.UnitHeadEmployeeNumber}");
            }

            // true only signals that every check passed; nothing is changed here.
            return true;
        }
    }
}
