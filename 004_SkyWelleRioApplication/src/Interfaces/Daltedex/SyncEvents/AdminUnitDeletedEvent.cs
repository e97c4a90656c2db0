/*
 * Removes a local administrative unit, its whole subtree and the records that depend on them, in
 * response to a Daltedex message that the unit was deleted. The asynchronous Handle turns the
 * message's property code and unit code into local ids through the active Daltedex interface's
 * mappings. It then calls the synchronous Handle overload, which deletes descendants
 * deepest-first, deletes the unit and closes the gap in the nested-set numbering. Last, it drops
 * the interface mapping of every removed unit. Failures found along the way come back as a faulted
 * Task carrying the error message instead of being thrown.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

/// <summary>
/// Static container that groups the notification handler under the event's name.
/// </summary>
public static class AdminUnitDeletedEvent
{
    /// <summary>
    /// MediatR handler for the deletion message wrapped in an EventEnvelope.
    /// </summary>
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitDeletedMessage>>
    {
        /// <summary>
        /// Changes are made only through the writable repositories, so the entities that get
        /// modified or removed must be loaded through them. The read-only repositories are used
        /// only for lookups.
        /// </summary>
        private readonly IRepository<AdminUnit> _adminUnitRepo;
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private IRepository<CompetencyRule> _competencyRuleRepo;
        private IRepository<AppraisalRule> _appraiserRuleRepo;
        private IRepository<Role> _roleRepo;
        /// <summary>
        /// Only the failure state of the preferences lookup is used, as a gate before any deletion.
        /// </summary>
        private GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<AdminUnit> adminUnitRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IRepository<CompetencyRule> competencyRuleRepo,
            IRepository<AppraisalRule> appraiserRuleRepo,
            IRepository<Role> roleRepo,
            GetClusterPreferences getClusterPreferences,
            IRepository<Domain.Interfaces.Interface> interfaceRepo
            )
        {
            _adminUnitRepo = adminUnitRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _interfaceReadRepo = interfaceReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _competencyRuleRepo = competencyRuleRepo;
            _roleRepo = roleRepo;
            _appraiserRuleRepo = appraiserRuleRepo;
            _getClusterPreferences = getClusterPreferences;
            _interfaceRepo = interfaceRepo;
        }

        /// <summary>
        /// Nothing here is awaited. The method returns either a completed Task or a faulted Task
        /// whose exception holds the Error message.
        /// </summary>
        public Task Handle(EventEnvelope<AdminUnitDeletedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // Only the first active Daltedex interface found is used, together with its properties
            // and their unit mappings.
            var activeInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                       .TryFirst();
            if (activeInterface.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface),
                        InterfaceType.Daltedex)
                    .Message));

            // The message's PropertyCode is matched against each InterfaceProperty's MappingCode.
            // A property that exists but is inactive is reported as an invalid state before the
            // not-found case is checked.
            var property = activeInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode)
                .TryFirst();
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState(nameof(InterfaceProperty),request_.PropertyCode,nameof(property.Value.MappingCode)).Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), request_.PropertyCode)
                    .Message));

            // The unit code is looked up only among the mappings of the matched property, so the
            // same code under another property does not match.
            var adminUnitMapping = property.Value.InterfaceAdminUnits
                .Where(f => f.MappingCode == request_.AdminUnitCode)
                .TryFirst();
            
            if (adminUnitMapping.HasNoValue)
                return Task.FromException(new Exception(Error
                    .NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), request_.AdminUnitCode)
                    .Message));
            // Loaded only to read the unit's nested-set extents, which are used to find its
            // descendants.
            var adminUnit =
                _adminUnitReadRepo.Find(
                        new AdminUnitWithPositionsSpecification(property.Value.PropertyId,
                            adminUnitMapping.Value.AdminUnitId))
                    .TryFirst();

            // In the nested set, descendants lie strictly inside the unit's extents. For a unit at
            // (2,9), the nodes (3,4), (5,8) and (6,7) qualify, but (10,11) does not. The ids are
            // collected before deletion because the mappings are removed only after the units are
            // gone.
            var adminUnitAndChilds = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(property.Value.PropertyId))
                .Where(a => a.NestedSet.LeftExtent > adminUnit.Value.NestedSet.LeftExtent && a.NestedSet.RightExtent < adminUnit.Value.NestedSet.RightExtent)
                .Select(a => a.AdminUnitId).ToList();
            // The deleted unit itself is added last, so its own mapping is the last one removed.
            adminUnitAndChilds.Add(adminUnit.Value.AdminUnitId);

            // The deletion proper runs in the synchronous overload below.
            var isVacantCond = Handle(property.Value.PropertyId, adminUnitMapping.Value.AdminUnitId);

            if (isVacantCond.IsFailure)
                return Task.FromException(new Exception(isVacantCond.Error.Message));
            // A removed unit without a mapping code fails the handler. Any deletions already
            // issued to the repositories are not undone here.
            foreach (var id in adminUnitAndChilds)
            {
                var adminUnitCode = property.Value.InterfaceAdminUnits.Where(f => f.AdminUnitId == id).Select(f => f.MappingCode).FirstOrDefault();
                if (adminUnitCode is null)
                    return Task.FromException(new Exception(Error
                        .NotFound(nameof(InterfaceAdminUnitMappings), nameof(InterfaceAdminUnitMappings), (int)id)
                        .Message));
               // The interface is fetched again through the writable repository so that the
               // mapping removals are made on an entity it tracks.
               var interface_ = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

                // Each mapping is removed by property id, unit id and code together.
                var result = interface_.Value.RemoveInterfaceAdminUnit(property.Value.PropertyId, id, adminUnitCode);
                if (result.IsFailure)
                    return Task.FromException(new Exception(result.Error.Message));
            }

            return Task.FromResult(true);
        }


        /// <summary>
        /// Deletes a unit and its descendants, then renumbers the tree. The order is: check cluster
        /// preferences, load the unit, delete descendants, delete the unit, then recalculate the
        /// extents.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id adminUnitId)
        {
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return clusterPreferences.Error;
            var adminUnitToDelete =
                _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId,
                    adminUnitId)).TryFirst();
            if (adminUnitToDelete.HasNoValue)
                return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{propertyId} - {adminUnitId}");

            // Loaded through the writable repository because these children are removed and
            // changed, not only read.
            var childs = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId))
                .Where(a => a.NestedSet.LeftExtent > adminUnitToDelete.Value.NestedSet.LeftExtent &&
                            a.NestedSet.RightExtent < adminUnitToDelete.Value.NestedSet.RightExtent).ToList();
            // Deepest NodeLevel first, so children are always removed before their parents. If one
            // DeleteUnit fails, for example because an employee is still assigned, the loop stops
            // and the units already removed stay removed.
            childs = childs.OrderByDescending(a => a.NestedSet.NodeLevel).ToList();
            foreach (var unit in childs)
            {
                var deleteChildResult = DeleteUnit(unit);
                if (deleteChildResult.IsFailure)
                    return deleteChildResult.Error;
            }

            var result = DeleteUnit(adminUnitToDelete.Value);
            if (result.IsFailure)
                return result.Error;

            // The recalculation uses the deleted unit's old extents, which still sit on the
            // in-memory entity.
            var recalculateResult = RecalculateNestedSets(adminUnitToDelete.Value);
            if (recalculateResult.IsFailure)
                return recalculateResult.Error;

            return true;
        }


        /// <summary>
        /// Closes the gap the removed subtree leaves by shifting every extent to the right of it
        /// down by the subtree's width. For a deleted unit at (2,9), the width is 8: the node
        /// (10,11) becomes (2,3), and the root (1,12) becomes (1,4) because only its right extent
        /// exceeds 9. NodeLevel stays unchanged.
        /// </summary>
        public Result<bool, Error> RecalculateNestedSets(AdminUnit adminUnit)
        {
            var left = adminUnit.NestedSet.LeftExtent;
            var right = adminUnit.NestedSet.RightExtent;
            var decrementValue = right - left + 1;
            // Ancestors qualify through their right extent alone, and following nodes through both
            // extents. The deleted unit and its descendants qualify through neither, since their
            // right extents are at most right.
            var allNodesRight = _adminUnitRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                .Where(a => a.NestedSet.RightExtent > right || a.NestedSet.LeftExtent > right).ToList();

            if (allNodesRight is { Count: > 0 })
            {
                foreach (var adminUnit_ in allNodesRight)
                {
                    var newRightValue = adminUnit_.NestedSet.RightExtent;
                    var newLeftValue = adminUnit_.NestedSet.LeftExtent;
                    if (adminUnit_.NestedSet.RightExtent > right)
                    {
                        newRightValue = adminUnit_.NestedSet.RightExtent - decrementValue;
                    }

                    if (adminUnit_.NestedSet.LeftExtent > right)
                    {
                        newLeftValue = adminUnit_.NestedSet.LeftExtent - decrementValue;
                    }

                    var result =
                        adminUnit_.UpdateNestedSet(newLeftValue, newRightValue,
                            adminUnit_.NestedSet.NodeLevel);
                    if (result.IsFailure)
                        return result.Error;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes one unit and everything tied to it. It checks first for assigned employees, then
        /// clears positions, deletes competency and appraisal rules, detaches role links and
        /// finally removes the unit.
        /// </summary>
        private Result<bool, Error> DeleteUnit(AdminUnit adminUnit)
        {
            // This check comes first, so a unit that still has employees is left completely
            // unchanged.
            var canHandleResult = CanHandle(adminUnit.PropertyId, adminUnit.AdminUnitId);
            if (canHandleResult.IsFailure)
                return canHandleResult.Error;
            adminUnit.ClearPositions();
            // Rules are fetched for the whole property and filtered in memory to this unit.
            var competencyResult = _competencyRuleRepo
                .Find(new CompetencyRuleByPropertySpecificationWithOutcomes(adminUnit.PropertyId))
                .Where(cr => cr.AdminUnitId == adminUnit.AdminUnitId).ToList();

            if (competencyResult != null && competencyResult.Count > 0)
                foreach (var competecnyRule in competencyResult)
                {
                    // Each deletion also renumbers the property's later competency rules, so the
                    // rule numbers stay contiguous.
                    var deleteCompetencyRuleResult = DeleteCompetencyRule(adminUnit.PropertyId, competecnyRule.RuleId);
                    if (deleteCompetencyRuleResult.IsFailure)
                        return deleteCompetencyRuleResult.Error;
                }

            var appraiserResult = _appraiserRuleRepo
                .Find(new AppraisalRuleByPropertySpecification(adminUnit.PropertyId))
                .Where(ar => ar.AdminUnitId == adminUnit.AdminUnitId).ToList();
            if (appraiserResult != null && appraiserResult.Count > 0)
                foreach (var appraiserRule in appraiserResult)
                {
                    var deleteAppraiserRuleResult = DeleteAppraiserRule(adminUnit.PropertyId, appraiserRule.RuleId);
                    if (deleteAppraiserRuleResult.IsFailure)
                        return deleteAppraiserRuleResult.Error;
                }

            // Only roles whose properties reference this unit are loaded. The roles themselves are
            // kept, and only the link to the unit is removed.
            var roleResult = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(adminUnit.PropertyId))
                .Where(r => r.RoleProperties.Any(rp =>
                    rp.RoleAdminUnits.Any(rau => rau.AdminUnitId == adminUnit.AdminUnitId))).ToList();

            if (roleResult is { Count: > 0 })
                foreach (var role in roleResult)
                    foreach (var roleProp in role.RoleProperties)
                        if (roleProp.RoleAdminUnits.Any(rau =>
                                rau.AdminUnitId == adminUnit.AdminUnitId))
                        {
                            var removeRoleAdminUnitResult = roleProp.RemoveRoleAdminUnit(adminUnit.AdminUnitId);
                            if (removeRoleAdminUnitResult.IsFailure)
                                return removeRoleAdminUnitResult.Error;
                        }

            _adminUnitRepo.Remove(adminUnit);
            return true;
        }

        /// <summary>
        /// Any employee of the property whose AdminUnitId matches blocks deletion. The error names
        /// the first matching employee by property and employee number.
        /// </summary>
        private Result<bool, Error> CanHandle(Id propertyId, Id adminUnitId)
        {
            var employee = _employeeReadRepo.GetAll().Where(e =>
                e.PropertyId == propertyId && e.AdminUnitId == adminUnitId).TryFirst();
            if (employee.HasValue)
                return Error.InvalidEntityState(nameof(Employee), $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", nameof(employee.Value.AdminUnitId));
            return true;
        }
        /// <summary>
        /// Deletes a competency rule and moves each later rule in the same property one number
        /// down. Deleting rule 3 of rules 1 to 5 turns 4 and 5 into 3 and 4. The renumbering is
        /// done in ascending order.
        /// </summary>
        public Result<bool, Error> DeleteCompetencyRule(Id propertyId, Id ruleId)
        {
            var competencyRuleToDelete =
                _competencyRuleRepo.Find(new CompetencyRulePKSpecificationWithOutcomes(propertyId, ruleId)).TryFirst();
            if (competencyRuleToDelete.HasNoValue)
                return Error.NotFound(nameof(CompetencyRule), nameof(CompetencyRule), $"{propertyId} - {ruleId}");
            var rules = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(propertyId))
                .Where(x => x.RuleNumber > competencyRuleToDelete.Value.RuleNumber).OrderBy(p=>p.RuleNumber).ToList();
            // The rule's outcomes are cleared before the rule itself is removed.
            competencyRuleToDelete.Value.DeleteCompetencyRuleOutcomes();
            foreach (var item in rules)
                item.UpdateRuleNumber(item.RuleNumber - 1);
            _competencyRuleRepo.Remove(competencyRuleToDelete.Value);
            return true;
        }
        /// <summary>
        /// The same renumbering as DeleteCompetencyRule, applied to appraisal rules, which have no
        /// outcomes to clear.
        /// </summary>
        public Result<bool, Error> DeleteAppraiserRule(Id propertyId, Id ruleId)
        {
            var appraiserRuleToDelete =
                _appraiserRuleRepo
                    .Find(new AppraisalRulePKSpecification(propertyId, ruleId)).TryFirst();
            if (appraiserRuleToDelete.HasNoValue)
                return Error.NotFound(nameof(AppraisalRule), nameof(AppraisalRule), $"{propertyId} - {ruleId}");
            var rules = _appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId))
                .Where(x => x.RuleNumber > appraiserRuleToDelete.Value.RuleNumber).OrderBy(p => p.RuleNumber).ToList();

            foreach (var item in rules)
                item.UpdateRuleNumber(item.RuleNumber - 1);
            _appraiserRuleRepo.Remove(appraiserRuleToDelete.Value);
            return true;
        }
    }

}
