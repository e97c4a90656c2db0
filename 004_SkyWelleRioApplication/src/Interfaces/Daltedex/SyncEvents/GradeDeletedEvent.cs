/*
 * Handles a sync event saying a grade was deleted in Daltedex by removing the matching local grade
 * and its mapping. Handle(envelope) resolves the active Daltedex interface, then the property
 * mapping by PropertyCode, then the grade mapping by GradeCode, which yields the local property
 * and grade ids. Handle(propertyId, gradeId) refuses if any employee still holds the grade,
 * detaches the grade from positions and grade collections, removes its competency and appraisal
 * rules with renumbering, and removes the grade. UnmapGrade runs only after that succeeds. Each
 * failure becomes a faulted Task carrying the error message, not a thrown exception.
 */
using CSharpFunctionalExtensions;
using MediatR;

using Microsoft.Extensions.Localization;

using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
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
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class GradeDeletedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<GradeDeletedMessage>>
    {
        /// <summary>
        /// Writable repositories hold the entities this handler changes or removes; the read-only
        /// ones serve lookups and checks.
        /// </summary>
        private readonly IRepository<Grade> _gradeRepo;
        private IRepository<Interface> _interfaceRepo;
        private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;
        private IRepository<GradeCollection> _gradeCollectionRepo;
        private readonly IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<GradeCollectionItem> _gradeCollectionItemReadRepo;
        private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly IRepository<Position> _positionRepo;
        private readonly IRepository<CompetencyRule> _competencyRuleRepo;
        private readonly IRepository<AppraisalRule> _appraiserRuleRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<Grade> gradeRepo, IRepository<Interface> interfaceRepo, IRepository<CompetencyRule> competencyRuleRepo, IRepository<AppraisalRule> appraiserRuleRepo, IRepository<GradeCollection> gradeCollectionRepo, IRepository<Position> positionRepo, IReadOnlyRepository<Interface> interfaceReadRepo, IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<GradeCollectionItem> gradeCollectionItemReadRepo, IReadOnlyRepository<Grade> gradeReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _interfaceRepo = interfaceRepo;
            _gradeRepo = gradeRepo;
            _interfaceReadRepo = interfaceReadRepo;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _gradeCollectionRepo = gradeCollectionRepo;
            _gradeCollectionItemReadRepo = gradeCollectionItemReadRepo;
            _positionRepo = positionRepo;
            _gradeReadRepo = gradeReadRepo;
            _competencyRuleRepo = competencyRuleRepo;
            _appraiserRuleRepo = appraiserRuleRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task Handle(EventEnvelope<GradeDeletedMessage> request, CancellationToken cancellationToken)
        {
            // The envelope wraps the message; only its PropertyCode and GradeCode are used below.
            var request_ = request.Event;

            var interfaceSpecification = new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex);
            var findInterface = _interfaceReadRepo.Find(interfaceSpecification).TryFirst();
            // Without an active Daltedex interface no mapping can be resolved, so the event fails
            // at once.
            if (findInterface.HasNoValue) return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            var findInterfaceProperty = findInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // This inactive check comes before the not-found check and guards on HasValue itself,
            // so a mapping that exists but is inactive gets an invalid-state error rather than a
            // not-found one.
            if (findInterfaceProperty.HasValue && !findInterfaceProperty.Value.IsActive) return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (findInterfaceProperty.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            var findInterfaceGrade = findInterfaceProperty.Value.InterfaceGrades.Where(f => f.MappingCode == request_.GradeCode).TryFirst();
            if (findInterfaceGrade.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceGradeMappings", "InterfaceGradeMappings", request_.GradeCode).Message));

            // The external codes are now turned into local ids; the grade is deleted before the
            // mapping is removed, so a refused deletion returns early and leaves the mapping in
            // place.
            var handleDeletedGrade = Handle(findInterfaceProperty.Value.PropertyId, findInterfaceGrade.Value.GradeId);
            if (handleDeletedGrade.IsFailure) return Task.FromException(new Exception(handleDeletedGrade.Error.Message));

            var unmapGradeResult = UnmapGrade(findInterfaceProperty.Value.PropertyId, findInterfaceGrade.Value.GradeId, request_.GradeCode);
            if (unmapGradeResult.IsFailure) return Task.FromException(new Exception(unmapGradeResult.Error.Message));

            return Task.FromResult(true);
        }

        /// <summary>
        /// Works on local ids and reports problems as Result errors. Dependents are detached before
        /// the grade itself is removed. An error in a later step returns after earlier steps have
        /// already changed positions or collections in memory.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id gradeId)
        {
            var findGrade = _gradeRepo.Find(new GradePKSpecification(propertyId, gradeId)).TryFirst();
            if (findGrade.HasNoValue) return Error.NotFound("Grade", "Grade", $"{propertyId} - {gradeId}");

            var canHandle = CanHandle(findGrade.Value);
            if (canHandle.IsFailure) return canHandle.Error;

            // Only positions of this property that list the grade among their PositionGrades are
            // touched.
            var positions = _positionRepo.Find(new PositionWithGradesSpecification(propertyId)).Where(p => p.PositionGrades.Any(pg => pg.GradeId == gradeId)).ToList();
            if (positions != null && positions.Count > 0) foreach (var position in positions) position.DeleteGrade(gradeId);

            // Collection items come from the read-only repository; the collections themselves are
            // loaded with items from the writable one. Each item is matched to its collection by
            // CollectionId. The first failing DeleteGrade stops the loop and its error is
            // returned.
            var gradeCollectionItems = _gradeCollectionItemReadRepo.GetAll().Where(gci => gci.PropertyId == propertyId && gci.GradeId == gradeId).ToList();
            var gradeCollections = _gradeCollectionRepo.Find(new GradeCollectionPKSpecificationWithItems(propertyId)).ToList();

            if (gradeCollectionItems != null && gradeCollectionItems.Count > 0)
            {
                foreach (var gradeCollectionItem in gradeCollectionItems)
                {
                    var gradeCollection = gradeCollections.Where(x => x.CollectionId == gradeCollectionItem.CollectionId).TryFirst();

                    var deleteGradeResult = gradeCollection.Value.DeleteGrade(gradeId);
                    if (deleteGradeResult.IsFailure) return deleteGradeResult.Error;
                }
            }

            // The first query selects the rules to delete, loaded with their outcomes and filtered
            // to this grade. The second loads every rule of the property so that later rule
            // numbers can be shifted.
            var competencyRulesResults = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(propertyId)).Where(cr => cr.GradeId == gradeId).ToList();
            var competencyRules = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(propertyId)).ToList();

            if (competencyRulesResults != null && competencyRulesResults.Count > 0)
            {
                foreach (var competencyRule in competencyRulesResults)
                {
                    // Every rule numbered after the removed one moves down by one to keep the
                    // numbering closed. For example, with rules 1 to 5 and rule 3 removed, rules 4
                    // and 5 become 3 and 4.
                    var updateRuleNumbers = competencyRules.Where(x => x.RuleNumber > competencyRule.RuleNumber).OrderBy(p => p.RuleNumber).ToList();

                    // Outcomes are cleared from the rule before the rule is removed.
                    competencyRule.DeleteCompetencyRuleOutcomes();

                    foreach (var updateRuleNumber in updateRuleNumbers) updateRuleNumber.UpdateRuleNumber(updateRuleNumber.RuleNumber - 1);
                    _competencyRuleRepo.Remove(competencyRule);
                }
            }


            // Appraisal rules follow the same select, renumber and remove pattern as competency
            // rules, with no outcome step.
            var appraisalRulesResults = _appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId)).Where(ar => ar.GradeId == gradeId).ToList();
            var appraisalRules = _appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId)).ToList();

            if (appraisalRulesResults != null && appraisalRulesResults.Count > 0)
            {
                foreach (var appraiserRule in appraisalRulesResults)
                {
                    var updateRuleNumbers = appraisalRules.Where(x => x.RuleNumber > appraiserRule.RuleNumber).OrderBy(p => p.RuleNumber).ToList();

                    foreach (var updateRuleNumber in updateRuleNumbers) updateRuleNumber.UpdateRuleNumber(updateRuleNumber.RuleNumber - 1);
                    _appraiserRuleRepo.Remove(appraiserRule);
                }
            }

            // The grade is removed last, once nothing handled above still refers to it.
            _gradeRepo.Remove(findGrade.Value);

            return true;
        }

        /// <summary>
        /// Blocks deletion while any employee of the same property has this grade. The error names
        /// the first such employee by property and employee number.
        /// </summary>
        private Result<bool, Error> CanHandle(Grade grade)
        {
            var findEmployee = _employeeReadRepo.GetAll().Where(e => e.PropertyId == grade.PropertyId && e.GradeId == grade.GradeId).TryFirst();
            if (findEmployee.HasValue) return Error.InvalidEntityState("Employee", $"{findEmployee.Value.PropertyId} - {findEmployee.Value.EmployeeNumber}", "GradeId");

            return true;
        }

        /// <summary>
        /// Reloads the Daltedex interface through the writable repository so that the mapping
        /// removal is made on a tracked entity. The mapping is identified by property, grade and
        /// the external grade code together.
        /// </summary>
        private Result<bool, Error> UnmapGrade(Id propertyId, Id gradeId, string mappingCode)
        {
            var interfaceSpecification = new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex);
            var interfaceEntity = _interfaceRepo.Find(interfaceSpecification).TryFirst();

            // RemoveInterfaceGrade reports its own failure, which is passed back unchanged.
            var result = interfaceEntity.Value.RemoveInterfaceGrade(propertyId, gradeId, mappingCode);
            if (result.IsFailure) return result.Error;

            return true;
        }
    }
}
