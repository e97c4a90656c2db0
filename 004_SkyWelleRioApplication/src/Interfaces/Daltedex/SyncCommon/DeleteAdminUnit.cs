/*
 * Deletes an admin unit together with every unit nested beneath it in the same property, using
 * nested-set extents to find the subtree. Handle needs cluster preferences to load, then looks up
 * the target unit, gathers its descendants and deletes them deepest level first, and deletes the
 * target last. Each deletion goes through DeleteUnit: it refuses a unit that still has an
 * employee, then clears positions, deletes the unit's competency and appraiser rules through their
 * own handlers, detaches role access entries and removes the unit. The first failure stops the run
 * and its error is returned at once. RecalculateNestedSets is a separate step that closes the gap
 * a removed subtree leaves in the extents of later units.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees.Specifications;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class DeleteAdminUnit
    {
        private IRepository<AdminUnit> _adminUnitRepo;
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private IRepository<CompetencyRule> _competencyRuleRepo;
        private IRepository<AppraisalRule> _appraiserRuleRepo;
        private IRepository<Role> _roleRepo;
        private DeleteCompetencyRule _deleteCompetencyRule;
        private DeleteAppraiserRule _deleteAppraiserRule;
        private readonly GetClusterPreferences _getClusterPreferences;

        public DeleteAdminUnit(IRepository<AdminUnit> adminUnitRepo
            , IReadOnlyRepository<AdminUnit> adminUnitReadRepo
            , IReadOnlyRepository<Employee> employeeReadRepo
            , IRepository<CompetencyRule> competencyRule
            , IRepository<AppraisalRule> appraiserRule
            , IRepository<Role> roleRepo
            , DeleteCompetencyRule deleteCompetencyRule
            , DeleteAppraiserRule deleteAppraiserRule
            , GetClusterPreferences getClusterPreferences)
        {
            _adminUnitRepo = adminUnitRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _competencyRuleRepo = competencyRule;
            _appraiserRuleRepo = appraiserRule;
            _roleRepo = roleRepo;
            _deleteCompetencyRule = deleteCompetencyRule;
            _deleteAppraiserRule = deleteAppraiserRule;
            _getClusterPreferences = getClusterPreferences;
        }
        /// <summary>
        /// Returns true only when the whole subtree has been deleted; otherwise returns the first
        /// error met.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id adminUnitId)
        {
            // Get Cluster Preferences
            var clusterResult = _getClusterPreferences.GetData();
            // Only the failure of the cluster lookup matters here; it is returned before any unit
            // is read or changed.
            if (clusterResult.IsFailure)
            {
                return clusterResult.Error;
            }
            var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId, adminUnitId)).TryFirst();
            // An unknown property and unit pair ends with NotFound, and nothing is deleted.
            if (adminUnit.HasNoValue)
                return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{propertyId} - {adminUnitId}");


            // Descendants are units whose extents lie strictly inside the target's. For example,
            // with a target at 2..9, a unit at 3..4 is kept, a sibling at 10..11 is not, and the
            // target itself drops out because the comparisons are strict.
            var adminUnits = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId)).Where(a => a.NestedSet.LeftExtent > adminUnit.Value.NestedSet.LeftExtent
            && a.NestedSet.RightExtent < adminUnit.Value.NestedSet.RightExtent).ToList();

            // Deepest level first means children go before their parents. For example, level 3
            // units are deleted before level 2 units.
            adminUnits = adminUnits.OrderByDescending(a => a.NestedSet.NodeLevel).ToList();

            foreach (var item in adminUnits)
            {
                var deleteIterationResult = DeleteUnit(item);
                if (deleteIterationResult.IsFailure)
                {
                    return deleteIterationResult.Error;
                }
            }

            // The target is deleted only after every descendant has been deleted without error.
            var deletedResult = DeleteUnit(adminUnit.Value);
            if (deletedResult.IsFailure)
                return deletedResult.Error;

            return true;
        }

        /// <summary>
        /// Shifts the extents of units after a removed subtree left by that subtree's width, which
        /// is right minus left plus one. Example: a unit at 4..7 has width 4, so a later unit at
        /// 8..13 becomes 4..9, and an ancestor at 1..14 keeps left 1 while its right becomes 10.
        /// The unit passed in must still carry its original extents. Updates go through
        /// UpdateNestedSet, and the first failure is returned.
        /// </summary>
        public Result<bool, Error> RecalculateNestedSets(AdminUnit adminUnit)
        {
            var originalLeftExtent = adminUnit.NestedSet.LeftExtent;
            var originalRightExtent = adminUnit.NestedSet.RightExtent;
            var unitOriginalSpace = (originalRightExtent - originalLeftExtent) + 1;

            var adminUnits = _adminUnitRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId)).Where(a => a.NestedSet.RightExtent > originalRightExtent
            || a.NestedSet.LeftExtent > originalRightExtent).ToList();
            if (adminUnits != null && adminUnits.Count > 0)
            {
                foreach (var item in adminUnits)
                {
                    var newRightExtent = item.NestedSet.RightExtent;
                    var newLeftExtent = item.NestedSet.LeftExtent;
                    // Only the right extent moves when a unit encloses the removed range; a unit
                    // that lies wholly after it has both extents moved.
                    if (item.NestedSet.RightExtent > originalRightExtent)
                        newRightExtent = item.NestedSet.RightExtent - unitOriginalSpace;

                    if (item.NestedSet.LeftExtent > originalRightExtent)
                        newLeftExtent = item.NestedSet.LeftExtent - unitOriginalSpace;

                    var itemSetResult = item.UpdateNestedSet(newLeftExtent, newRightExtent, item.NestedSet.NodeLevel);
                    if (itemSetResult.IsFailure)
                        return itemSetResult.Error;

                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the unit after that it's confirmed deleted it
        /// </summary>

        private Result<bool, Error> DeleteUnit(AdminUnit adminUnit)
        {
            // The employee check runs before anything is changed, so a blocked unit keeps its
            // positions, rules and role links.
            var canDeleteResult = CanHandle(adminUnit.PropertyId, adminUnit.AdminUnitId);
            if (canDeleteResult.IsFailure)
            {
                return canDeleteResult;
            }
            //clear positions first
            adminUnit.ClearPositions();

            // Remove CompetencyRules
            var competencyRules = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(adminUnit.PropertyId)).Where(cr => cr.AdminUnitId == adminUnit.AdminUnitId).ToList();
            if (competencyRules != null && competencyRules.Count > 0)
            {
                foreach (var competencyRule in competencyRules)
                {
                    var cr = _deleteCompetencyRule.Handle(adminUnit.PropertyId, competencyRule.RuleId);
                    if (cr.IsFailure)
                        return cr.Error;
                }
            }

            // Remove Appraiser Rules
            var appraiserRules = _appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(adminUnit.PropertyId)).Where(ar => ar.AdminUnitId == adminUnit.AdminUnitId).ToList();
            if (appraiserRules != null && appraiserRules.Count > 0)
            {
                foreach (var appraiserRule in appraiserRules)
                {
                    var ar = _deleteAppraiserRule.Handle(adminUnit.PropertyId, appraiserRule.RuleId);
                    if (ar.IsFailure)
                        return ar.Error;
                }
            }

            // Remove Role Data Access - AdminUnit 
            var roles = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(adminUnit.PropertyId)).Where(r => r.RoleProperties.Any(rp => rp.RoleAdminUnits.Any(rau => rau.AdminUnitId == adminUnit.AdminUnitId))).ToList();
            if (roles != null && roles.Count > 0)
            {
                foreach (var role in roles)
                {
                    foreach (var roleProperty in role.RoleProperties)
                    {
                        // Within a matching role, only the role properties that reference the unit
                        // have the entry removed.
                        if (roleProperty.RoleAdminUnits.Any(rau => rau.AdminUnitId == adminUnit.AdminUnitId))
                        {
                            var ra = roleProperty.RemoveRoleAdminUnit(adminUnit.AdminUnitId);
                            if (ra.IsFailure)
                                return ra.Error;
                        }
                    }
                }
            }

            // The unit is removed from the repository only after its positions, rules and role
            // links have been dealt with.
            _adminUnitRepo.Remove(adminUnit);
            return true;
        }

        /// <summary>
        /// Any employee of the property who is assigned to the unit blocks deletion. The error
        /// identifies the first such employee by property and employee number.
        /// </summary>
        private Result<bool, Error> CanHandle(Id propertyId, Id adminUnitId)
        {
            var employee = _employeeReadRepo.GetAll().TryFirst(e => e.PropertyId == propertyId && e.AdminUnitId == adminUnitId);
            if (employee.HasValue)
            {
                return Error.InvalidEntityState(nameof(Employee), $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", nameof(Employee.AdminUnitId));
            }

            return true;
        }
    }
}
