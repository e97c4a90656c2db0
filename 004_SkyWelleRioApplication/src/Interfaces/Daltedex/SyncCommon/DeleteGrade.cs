/*
 * Deletes a grade from a property, but only when no employee still holds it. Before the grade
 * itself goes, it detaches the grade from every position and grade collection that references it.
 * It also deletes the competency and appraisal rules tied to it. Handle finds the grade, asks
 * CanHandle for permission, then works through positions, collections, competency rules and
 * appraisal rules in that order. It removes the grade last.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class DeleteGrade
    {
        private IRepository<Grade> _gradeRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        private IRepository<GradeCollection> _gradeCollectionRepo;
        private IReadOnlyRepository<GradeCollectionItem> _gradeCollectionItemReadRepo;
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<Grade> _gradeReadRepo;
        private IRepository<CompetencyRule> _competencyRuleRepo;
        private IRepository<AppraisalRule> _appraiserRuleRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public DeleteGrade(
            IRepository<Grade> gradeRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IRepository<Domain.Interfaces.Interface> interfaceRepo,
            IRepository<GradeCollection> gradeCollectionRepo,
            IReadOnlyRepository<GradeCollectionItem> gradeCollectionItemReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<Grade> gradeReadRepo,
            IRepository<CompetencyRule> competencyRuleRepo,
            IRepository<AppraisalRule> appraiserRuleRepo,
            GetClusterPreferences getClusterPreferences
        )
        {
            _gradeRepo = gradeRepo;
            _employeeReadRepo = employeeReadRepo;
            _interfaceRepo = interfaceRepo;
            _gradeCollectionRepo = gradeCollectionRepo;
            _gradeCollectionItemReadRepo = gradeCollectionItemReadRepo;
            _positionReadRepo = positionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _competencyRuleRepo = competencyRuleRepo;
            _appraiserRuleRepo = appraiserRuleRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Returns true on success, and NotFound when the property has no grade with this id. It
        /// returns the CanHandle error when an employee holds the grade, or the first failure
        /// reported by a grade collection.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id gradeId)
        {

            // GradePKSpecification is given only the property id, so the match on the grade id is
            // done in memory afterwards.
            var result = _gradeRepo.Find(new GradePKSpecification(propertyId)).Where(g => g.GradeId == gradeId).TryFirst();

            if (result.HasNoValue)
                return Error.NotFound("Grade", "Grade", $"{propertyId} - {gradeId}");

            var canHandle = CanHandle(result.Value);

            if (canHandle.IsFailure)
                return canHandle.Error;

            // Only positions whose grade list contains this grade are loaded, and each one drops
            // the grade through its own DeleteGrade.
            var positions = _positionReadRepo.Find(new PositionWithGradesSpecification(propertyId)).Where(p => p.PositionGrades.Any(pg => pg.GradeId == gradeId)).ToList();

            if (positions != null && positions.Count > 0)
            {
                foreach (var position in positions)
                {
                    position.DeleteGrade(gradeId);
                }
            }

            // Each collection item referencing the grade points to its owning collection through
            // CollectionId. That collection is loaded with its items so it can drop the grade
            // itself.
            var gradeCollectio = _gradeCollectionItemReadRepo.GetAll().Where(gci => gci.PropertyId == propertyId && gci.GradeId == gradeId).ToList();
            
            if(gradeCollectio != null && gradeCollectio.Count > 0)
            {
                foreach (var item in gradeCollectio)
                {
                    // First() throws if no collection matches the item's CollectionId, rather than
                    // returning an Error.
                    var gradeCollection = _gradeCollectionRepo.Find(new GradeCollectionPKSpecificationWithItems(propertyId, item.CollectionId)).First();

                    var deleteGradeResult = gradeCollection.DeleteGrade(gradeId);

                    // Returns at the first collection that refuses the deletion, so later
                    // collections, the rules and the grade itself are left untouched.
                    if (deleteGradeResult.IsFailure)
                        return deleteGradeResult.Error;
                }
            }

            // The outcomes are included by the specification because they are cleared before each
            // rule is removed.
            var competencyRulesToDelete = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(propertyId)).Where(cr => cr.GradeId == gradeId).ToList();

            if (competencyRulesToDelete != null && competencyRulesToDelete.Count > 0)
            {
                foreach (var competencyRule in competencyRulesToDelete)
                {

                    // Every rule on the property numbered above the one being deleted moves down
                    // by one to close the gap. For example, deleting rule 3 of rules 1 to 5 turns
                    // 4 and 5 into 3 and 4. The list is queried again for each deleted rule.
                    var competencyRulesAfterDisplayRule = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(propertyId)).Where(x => x.RuleNumber > competencyRule.RuleNumber).OrderBy(p => p.RuleNumber).ToList();

                    // Outcomes are cleared on the rule before it is handed to Remove.
                    competencyRule.DeleteCompetencyRuleOutcomes();

                    foreach (var item in competencyRulesAfterDisplayRule)
                        item.UpdateRuleNumber(item.RuleNumber - 1);

                    _competencyRuleRepo.Remove(competencyRule);
                }
            }
            
            var appraiserRulesToDelete = _appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId)).Where(ar => ar.GradeId == gradeId).ToList();

            if (appraiserRulesToDelete != null && appraiserRulesToDelete.Count > 0)
            {
                foreach (var appraiserRule in appraiserRulesToDelete)
                {

                    // Appraisal rules use the same renumbering: each rule numbered above the
                    // deleted one is lowered by one.
                    var competencyRulesAfterDisplayRule = _appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId)).Where(x => x.RuleNumber > appraiserRule.RuleNumber).OrderBy(p => p.RuleNumber).ToList();

                    foreach (var item in competencyRulesAfterDisplayRule)
                        item.UpdateRuleNumber(item.RuleNumber - 1);

                    _appraiserRuleRepo.Remove(appraiserRule);
                }
            }

            // Removed only after every position, collection and rule referencing the grade has
            // been handled.
            _gradeRepo.Remove(result.Value);
            return true;
        }

        private Result<bool, Error> CanHandle(Grade grade)
        {
            // Any one employee on the same property with this grade blocks the deletion. The error
            // names that employee's property and employee number.
            var employee = _employeeReadRepo.GetAll().Where(e => e.PropertyId == grade.PropertyId && e.GradeId == grade.GradeId).TryFirst();

            if(employee.HasValue)
                return Error.InvalidEntityState("Employee", $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", "GradeId");

            return true;
        }
    }
}
