/*
 * Handles a Daltedex "position deleted" sync event by turning the external property and position
 * codes into internal ids through the active Daltedex interface's mappings, then deleting that
 * position and what depends on it. The notification Handle resolves the interface, the property
 * mapping and the position mapping in turn. It then calls the id-based Handle to remove the
 * position and, only if that succeeds, calls UnmapPosition to drop the mapping. The id-based
 * Handle refuses while an employee still holds the position. Otherwise it detaches the position
 * from admin units and position collections, removes its competency and appraisal rules while
 * closing the gaps in rule numbering, and removes the position last. The notification path reports
 * each failure as a faulted task carrying the error message rather than throwing.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class PositionDeletedEvent
{
    /// <summary>
    /// Receives an envelope whose Event carries the property and position codes as Daltedex knows
    /// them, not internal ids.
    /// </summary>
    public sealed class Handler(IRepository<Position> positionRepo,
        IReadOnlyRepository<Interface> interfaceReadRepo,
        IReadOnlyRepository<Position> positionReadRepo,
        IRepository<Interface> interfaceRepo,
        IReadOnlyRepository<PositionCollection> positionCollectionReadRepo,
        UnmapPosition unmapPosition,
        IReadOnlyRepository<Employee> employeeReadRepo,
        IRepository<AdminUnit> adminUnitRepo,
        IRepository<PositionCollection> positionCollectionRepo,
        IReadOnlyRepository<PositionCollectionItem> positionCollectionItemReadRepo,
        IReadOnlyRepository<Grade> gradeReadRepo,
        IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
        IRepository<CompetencyRule> competencyRuleRepo,
        IRepository<AppraisalRule> appraiserRuleRepo,
        GetClusterPreferences getClusterPreferences)
        : INotificationHandler<EventEnvelope<PositionDeletedMessage>>
    {
        public Task Handle(EventEnvelope<PositionDeletedMessage> request,
            CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            //Find the interface that implements DaltedexInterface
            var interfaceResult = interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                .TryFirst();
            // Without an active Daltedex interface there is no mapping to resolve, so the event
            // fails.
            if (interfaceResult.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            // Matches the property by MappingCode; if several mappings share the code, TryFirst
            // keeps the first.
            var interfacePropertyResult = interfaceResult.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode)
                .TryFirst();

            // An existing but inactive mapping fails with InvalidEntityState, which is distinct
            // from the not-found case checked next.
            if (interfacePropertyResult.HasValue && !interfacePropertyResult.Value.IsActive)
            {
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode")
                    .Message));
            }

            if (interfacePropertyResult.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // The position code is looked up only among the matched property's InterfacePositions,
            // so the same code under another property does not match.
            var interfacePositionResult = interfacePropertyResult.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode)
                .TryFirst();
            // This not-found error reports the position code that had no mapping.
            if (interfacePositionResult.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PositionCode)
                    .Message));

            // Deletion runs before unmapping, so if deletion fails (for example, an employee still
            // holds the position) the mapping is left in place.
            var result = Handle(interfacePropertyResult.Value.PropertyId, interfacePositionResult.Value.PositionId);
            if (result.IsFailure)
                return Task.FromException(new Exception(result.Error.Message));

            // Passes the mapping's PositionStateId and the raw position code along with the
            // resolved ids.
            var result2 = unmapPosition.Handle(interfacePropertyResult.Value.PropertyId, interfacePositionResult.Value.PositionId,
                interfacePositionResult.Value.PositionStateId, request_.PositionCode);
            if (result2.IsFailure)
                return Task.FromException(new Exception(result2.Error.Message));

            return Task.FromResult(true);
        }

        /// <summary>
        /// Works on internal ids directly and returns true, or the first error met; the position
        /// must exist and pass CanHandle before anything is changed.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id positionId)
        {
            // Loads the position by its composite key of property id and position id.
            var positionResult = positionRepo.Find(new PositionWithGradesSpecification(propertyId, positionId))
                .TryFirst();

            if (positionResult.HasNoValue)
                return Error.NotFound("Position", "Position", $"{propertyId} - {positionId}");

            var validationResult = CanHandle(positionResult.Value);
            if (validationResult.IsFailure)
                return validationResult.Error;

            // Every admin unit in the property whose AdminUnitPositions reference the position
            // drops it through DeletePosition.
            var adminUnits = adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId))
                .Where(au => au.AdminUnitPositions.Any(aup => aup.PositionId == positionId))
                .ToList();
            if (adminUnits != null && adminUnits.Count > 0)
                foreach (var au in adminUnits)
                    au.DeletePosition(positionId);

            // Each collection item pointing at the position leads to its parent collection, loaded
            // with items by (propertyId, CollectionId); First throws if that collection is not
            // found.
            var positionCollectionItems = positionCollectionItemReadRepo.GetAll()
                .Where(pci => pci.PropertyId == propertyId && pci.PositionId == positionId)
                .ToList();
            if (positionCollectionItems != null && positionCollectionItems.Count > 0)
                foreach (var pc in positionCollectionItems)
                {
                    var positionCollection = positionCollectionRepo.Find(
                            new PositionCollectionPKSpecificationWithItems(propertyId, pc.CollectionId))
                        .First();
                    var result2 = positionCollection.DeletePosition(positionId);
                    // A failed DeletePosition stops here, after the admin units have already been
                    // changed in memory.
                    if (result2.IsFailure) return result2.Error;
                }

            // If competency rules found, delete competency rules then update rule numbers.
            var competencyRules
                = competencyRuleRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(propertyId))
                    .Where(cr => cr.PositionId == positionId)
                    .ToList();
            if (competencyRules != null && competencyRules.Count > 0)
                foreach (var competencyRule in competencyRules)
                {
                    // Re-queried per deleted rule, this takes every rule in the property numbered
                    // above the one being removed. For example, with rules 1 to 5 and rule 3
                    // deleted, rules 4 and 5 become 3 and 4.
                    var cr = competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(propertyId))
                        .Where(x => x.RuleNumber > competencyRule.RuleNumber)
                        .OrderBy(p => p.RuleNumber).ToList();

                    // Outcomes are cleared before the rule itself is removed.
                    competencyRule.DeleteCompetencyRuleOutcomes();

                    foreach (var c in cr) c.UpdateRuleNumber(c.RuleNumber - 1);
                    competencyRuleRepo.Remove(competencyRule);
                }

            // If appraiser rules found, delete appraiser rules then update rule numbers.
            var appraiserRules = appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId))
                .Where(ar => ar.PositionId == positionId)
                .ToList();
            if (appraiserRules != null && appraiserRules.Count > 0)
                foreach (var appraiserRule in appraiserRules)
                {
                    // Same renumbering as for competency rules, for example appraisal rules 2 and
                    // 3 shift down to 1 and 2 when rule 1 goes; appraisal rules have no outcomes
                    // to clear.
                    var ar = appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId))
                        .Where(x => x.RuleNumber > appraiserRule.RuleNumber)
                        .OrderBy(p => p.RuleNumber).ToList();

                    foreach (var pg in ar) pg.UpdateRuleNumber(pg.RuleNumber - 1);
                    appraiserRuleRepo.Remove(appraiserRule);
                }

            // The position is removed only after all references to it have been detached.
            positionRepo.Remove(positionResult.Value);
            return true;
        }

        /// <summary>
        /// Blocks deletion if any employee in the same property has this position, naming that
        /// employee's property id and employee number in the error.
        /// </summary>
        private Result<bool, Error> CanHandle(Position position)
        {
            // If an employee still holds the position, return error
            var employee = employeeReadRepo.GetAll()
                .TryFirst(e => e.PropertyId == position.PropertyId
                               && e.PositionId == position.PositionId);

            if (employee.HasValue)
                return Error.InvalidEntityState("Employee", $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", "PositionId");

            return true;
        }
    }
}
