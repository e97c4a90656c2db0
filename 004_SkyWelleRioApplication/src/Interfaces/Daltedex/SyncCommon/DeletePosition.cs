/*
 * Deletes one position of a property together with what refers to it, after checking that no
 * employee still holds it. Handle loads the position with its grades and asks CanHandle for the
 * employee check. It then detaches the position from each admin unit and position collection that
 * lists it, and removes its competency and appraisal rules while closing the gaps in their rule
 * numbering. The position itself is removed last. Errors come back as Result values rather than
 * exceptions, and Handle itself calls no save or commit.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class DeletePosition
    {
        private IRepository<Position> _positionRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private IRepository<AdminUnit> _adminUnitRepo;
        private IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        private IRepository<PositionCollection> _positionCollectionRepo;
        private IReadOnlyRepository<PositionCollectionItem> _positionCollectionItemReadRepo;
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private IRepository<CompetencyRule> _competencyRuleRepo;
        private IRepository<AppraisalRule> _appraiserRuleRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public DeletePosition(IRepository<Position> positionRepo,
            IReadOnlyRepository<Employee> employeeReadRepo, 
            IRepository<Domain.Interfaces.Interface> interfaceRepo,
            IRepository<AdminUnit> adminUnitRepo,
            IRepository<PositionCollection> positionCollectionRepo,
            IReadOnlyRepository<PositionCollectionItem> positionCollectionItemReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo, 
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IRepository<CompetencyRule> competencyRuleRepo,
            IRepository<AppraisalRule> appraiserRuleRepo, 
            GetClusterPreferences getClusterPreferences)
        {
            _positionRepo = positionRepo;
            _employeeReadRepo = employeeReadRepo;
            _interfaceRepo = interfaceRepo;
            _adminUnitRepo = adminUnitRepo;
            _positionCollectionRepo = positionCollectionRepo;
            _positionCollectionItemReadRepo = positionCollectionItemReadRepo;
            _positionReadRepo = positionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _competencyRuleRepo = competencyRuleRepo;
            _appraiserRuleRepo = appraiserRuleRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Returns true on success, or the first error met. The checks on the position and employee
        /// run before any entity is changed, so those two failures leave everything untouched.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id positionId)
        {
            var position = _positionRepo
                .Find(new PositionWithGradesSpecification(propertyId, positionId))
                .TryFirst();
            // The error key combines both ids, for example "P1 - POS7".
            if (position.HasNoValue)
                return Error.NotFound(nameof(Position), nameof(Position),
                    $"{propertyId} - {positionId}");
            // An employee still assigned to this position blocks the whole deletion.
            var canHandle = CanHandle(position.Value);
            if (canHandle.IsFailure) return canHandle.Error;

            // Every admin unit of the property is loaded with its positions, and only those
            // linking this position are kept, so each one drops its link.
            var adminUnits = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId))
                .Where(au => au.AdminUnitPositions.Any(aup => aup.PositionId == positionId)).ToList();
            if (adminUnits is {Count: > 0})
            {
                foreach (var adminUnit in adminUnits)
                {
                    adminUnit.DeletePosition(positionId);
                }
            }

            // Items are read through the read-only repository only to learn which collections hold
            // the position. Each collection is then loaded through the writable repository with
            // its items, so the delete acts on the aggregate.
            var positionCollectionItems = _positionCollectionItemReadRepo.GetAll()
                .Where(pci => pci.PropertyId == propertyId && pci.PositionId == positionId)
                .ToList();
            if (positionCollectionItems is {Count: > 0})
            {
                foreach (var positionCollectionItem in positionCollectionItems)
                {
                    var collection = _positionCollectionRepo
                        .Find(new PositionCollectionPKSpecificationWithItems(propertyId, positionCollectionItem.CollectionId))
                        .First();
                    // A failing collection stops the handler and returns that collection's error.
                    // Admin units already processed stay changed in memory.
                    var deleteResult = collection.DeletePosition(positionId);
                    if (deleteResult.IsFailure)
                        return deleteResult.Error;
                }
            }

            // Rule numbers are a sequence per property, so deleting one rule shifts every later
            // rule down by one. For example, with rules 1 to 5, removing rule 3 renumbers 4 and 5
            // to 3 and 4.
            var competencyRules = _competencyRuleRepo
                .Find(new CompetencyRuleByPropertySpecificationWithOutcomes(propertyId))
                .Where(cr => cr.PositionId == positionId)
                .ToList();
            if (competencyRules is {Count: > 0})
            {
                foreach (var competencyRule in competencyRules)
                {
                    // Only rules with a higher number than the one being removed are selected, in
                    // ascending order, so each moves down exactly one place.
                    var competencyRuleToUpdate = _competencyRuleRepo
                        .Find(new CompetencyRuleByPropertySpecification(propertyId))
                        .Where(x => x.RuleNumber > competencyRule.RuleNumber)
                        .OrderBy(p => p.RuleNumber)
                        .ToList();
                    // The outcomes are cleared before the rule is removed. That is why the rules
                    // were loaded with the outcomes specification.
                    competencyRule.DeleteCompetencyRuleOutcomes();
                    foreach (var ruleNumber in competencyRuleToUpdate)
                        ruleNumber.UpdateRuleNumber(ruleNumber.RuleNumber - 1);
                    _competencyRuleRepo.Remove(competencyRule);
                }
            }

            // The same renumbering as for competency rules, applied to the property's appraisal
            // rules. For example, removing appraisal rule 2 of 4 turns rules 3 and 4 into 2 and 3.
            var appraiserRules = _appraiserRuleRepo
                .Find(new AppraisalRuleByPropertySpecification(propertyId))
                .Where(ar => ar.PositionId == positionId)
                .ToList();
            if (appraiserRules is {Count: > 0})
            {
                foreach (var appraiserRule in appraiserRules)
                {
                    var appraiserRuleToUpdate = _appraiserRuleRepo
                        .Find(new AppraisalRuleByPropertySpecification(propertyId))
                        .Where(x => x.RuleNumber > appraiserRule.RuleNumber)
                        .OrderBy(p => p.RuleNumber)
                        .ToList();
                    foreach (var ruleNumber in appraiserRuleToUpdate)
                        ruleNumber.UpdateRuleNumber(ruleNumber.RuleNumber - 1);
                    _appraiserRuleRepo.Remove(appraiserRule);
                }
            }

            // The position goes last, after every admin unit, collection and rule has dropped its
            // reference.
            _positionRepo.Remove(position.Value);

            return true;
        }

        /// <summary>
        /// Fails with an invalid entity state naming the first matching employee, keyed as property
        /// and employee number. Returns true when no employee of the same property holds the
        /// position id.
        /// </summary>
        private Result<bool, Error> CanHandle(Position position)
        {
            var employee = _employeeReadRepo.GetAll()
                .Where(e => e.PropertyId == position.PropertyId
                            && e.PositionId == position.PositionId)
                .TryFirst();
            if(employee.HasValue)
                return Error.InvalidEntityState(nameof(Employee), $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}",
                    nameof(employee.Value.PositionId));
            return true;
        }
    }
}
