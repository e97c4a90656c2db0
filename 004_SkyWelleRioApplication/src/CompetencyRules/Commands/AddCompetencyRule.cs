/*
 * Adds a competency rule to a property after checking the request against stored data. The handler
 * loads the property with its preferences and then the property's rules, sorted by rule number. It
 * derives the new rule id, then checks the outcomes and each optional admin unit, position,
 * position state and grade key, returning the first failure as an Error. Only after that does
 * CanHandle check the requested order number and shift later rules up by one to free that slot.
 * The domain factory then builds the rule, which is added to the writable repository, and every
 * path returns an already completed task.
 */
namespace Sky.WelleRio.Application.CompetencyRules.Commands;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using CSharpFunctionalExtensions;
using Domain.Competencies;
using Domain.Competencies.Specifications;
using Domain.CompetencyRules;
using Domain.CompetencyRules.Specifications;
using Sky.NetCore.Exception;
using MediatR;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Dispatcher = Sky.NetCore.Dispatcher;

/// <summary>
/// Pairs the command with its MediatR handler, which receives it wrapped in a dispatcher envelope.
/// </summary>
public static class AddCompetencyRule
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        /// <summary>
        /// The constructor is private, so Create is the only way to build a command; it copies both
        /// values without checks and leaves all validation to the handler.
        /// </summary>
        private Command(
            Id propertyId, 
            CompetencyRuleInfo competencyRuleInfo)
        {
           PropertyId = propertyId;
           CompetencyRuleInfo = competencyRuleInfo;
        }        

        /// <summary>
        /// Every lookup and the new rule itself are limited to this property id.
        /// </summary>
        public Id PropertyId { get; private set; }

        public CompetencyRuleInfo CompetencyRuleInfo { get; private set; }

        /// <summary>
        /// Create only forwards its arguments to the private constructor.
        /// </summary>
        public static Command Create(
            Id propertyId, 
            CompetencyRuleInfo competencyRuleInfo)
        {
            return new Command(
                propertyId,
                competencyRuleInfo);
        }        
    }

    /// <summary>
    /// Answers with true on success or an Error; all work runs synchronously, so every return wraps
    /// its value in a completed task.
    /// </summary>
    public sealed class Handler: IRequestHandler<Dispatcher.CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {        
        /// <summary>
        /// The writable rule repository both loads the rules that CanHandle renumbers and takes the
        /// new rule, so the shifted numbers and the addition reach the same repository.
        /// </summary>
        private readonly IRepository<CompetencyRule> _competencyRuleRepo;
        private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;        
        private readonly IReadOnlyRepository<CompetencyRuleOutcome> _competencyRuleOutcomeReadRepo;        
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;       
        private readonly IReadOnlyRepository<CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;       
        private readonly IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;
        private readonly IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.PositionState> _positionStateReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.PositionCollection> _positionCollectionReadRepo;
        private readonly IReadOnlyRepository<Domain.Grades.GradeCollection> _gradeCollectionReadRepo;
        
        public Handler(
            IRepository<CompetencyRule>      competencyRuleRepo,
            IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo,
            IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
            IReadOnlyRepository<CompetencyRuleOutcome> competencyRuleOutcomeReadRepo,
            IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo,
            IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> proficiencyLevelReadRepo,
            IReadOnlyRepository<Competency> competencyReadRepo,
            IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Domain.Positions.Position> positionReadRepo,
            IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo,
            IReadOnlyRepository<Domain.Positions.PositionState> positionStateReadRepo,
            IReadOnlyRepository<Domain.Positions.PositionCollection> positionCollectionReadRepo,
            IReadOnlyRepository<Domain.Grades.GradeCollection> gradeCollectionReadRepo)
        {
            _competencyRuleRepo = competencyRuleRepo;
            _competencyRuleReadRepo = competencyRuleReadRepo;
            _competencyRuleOutcomeReadRepo = competencyRuleOutcomeReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _competencyProficiencyLevelReadRepo = competencyProficiencyLevelReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _positionStateReadRepo = positionStateReadRepo;
            _positionCollectionReadRepo = positionCollectionReadRepo;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
        }
    
        /// <summary>
        /// Checks run in a fixed order and the first failure ends the handler, so a request with
        /// several problems reports only the earliest one.
        /// </summary>
        public Task<Result<bool, Error>> Handle(Dispatcher.CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The weighing method of the property's preferences decides how outcome weights are
            // spread, as in UpdateCompetencyRule.
            var property = _propertyReadRepo.Find(new Domain.Properties.Specifications.PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
            // A missing property and a property without preferences are separate NotFound errors,
            // both keyed by the property id.
            if (property.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(Domain.Properties.Property), nameof(Domain.Properties.Property), command.PropertyId));
            if (property.Value.PropertyPreferences is null)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(Domain.Properties.PropertyPreferences), nameof(Domain.Properties.PropertyPreferences), command.PropertyId));

            // Rules of this property only, sorted by RuleNumber; CanHandle below may shift their
            // RuleNumbers before the new rule is built.
            var competencyRules = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(command.PropertyId))
                .OrderBy(p => p.RuleNumber)
                .ToList();

            // The new id is one past the highest existing RuleId, not the count of rules: ids 1, 2
            // and 5 give 6, and a property with no rules gives 1 through DefaultIfEmpty(0).
            var newCompetencyRuleId = Id.Of(competencyRules.Select(i => (int)i.RuleId).DefaultIfEmpty(0).Max() + 1);

            var outcomes = command.CompetencyRuleInfo.CompetencyRuleOutcomes;
            // Null and empty outcome lists both fall to the else branch and fail before any key
            // lookup or renumbering.
            if (outcomes != null && outcomes.Count != 0)
            {
                // Two outcomes for the same competency reject the whole command; the error names
                // the first repeated competency id.
                var duplicateOutcomes = outcomes
                    .GroupBy(i => new { i.CompetencyId })
                    .Where(g => g.Count() > 1)
                    .Select(y =>  y.Key.CompetencyId.Value)
                    .ToList();
                if(duplicateOutcomes.Any())
                    return Task.FromResult<Result<bool, Error>>(Error.ValueAlreadyExist("Competency", "Competency", duplicateOutcomes.First().ToString()));

                //////// 1- Get all the CompetencyProficiencyLevels of the property
                var possibleCombinations = _competencyProficiencyLevelReadRepo.Find(
                        new CompetencyProficiencyLevelByPropertySpecification(command.PropertyId))
                    .Select(level => new { level.CompetencyId, level.ProficiencyLevelId })
                    .ToList();

                //////// 2- Validate all outcomes combinations have CompetencyProficiencyLevels
                var missedCompetencyProficiencyLevel = outcomes
                    .FirstOrDefault(outcome => !possibleCombinations.Any(level =>
                        level.CompetencyId == outcome.CompetencyId &&
                        level.ProficiencyLevelId == outcome.ProficiencyLevelId));

                // A competency must hold the level an outcome asks for.
                if (missedCompetencyProficiencyLevel != null)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(CompetencyProficiencyLevel), nameof(CompetencyProficiencyLevel),
                        $"{missedCompetencyProficiencyLevel.CompetencyId} - {missedCompetencyProficiencyLevel.ProficiencyLevelId}"));
            }
            else
                return Task.FromResult<Result<bool, Error>>(CompetencyRule.CompetencyRuleMustHaveCompetencyRuleOutcome());

            // Each condition below is optional; a given key must exist within this property.
            if (command.CompetencyRuleInfo.AdminUnitId != null)
            {
                // The admin unit must belong to this property; the same id under another property
                // still gives NotFound.
                var adminUnitExists = _adminUnitReadRepo.GetAll()
                    .Any(x => x.PropertyId == command.PropertyId && x.AdminUnitId == command.CompetencyRuleInfo.AdminUnitId);

                if(!adminUnitExists)
                    return Task.FromResult<Result<bool, Error>>(
                        Error.NotFound(nameof(Domain.AdminUnits.AdminUnit), nameof(Domain.AdminUnits.AdminUnit), command.CompetencyRuleInfo.AdminUnitId));
            }

            // A position key names either one position or a position collection.
            var position = command.CompetencyRuleInfo.Position;
            // A key of type Item is checked as a single position and a key of any other type as a
            // position collection; in both cases the key is turned into an Id and must belong to
            // this property.
            if (position != null && position.Type == Sky.NetCore.Model.KeyType.Item)
            {
                var positionExists = _positionReadRepo.GetAll()
                    .Any(x => x.PropertyId == command.PropertyId && x.PositionId == Id.Of(position.Key));

                if (!positionExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Positions.Position),
                        nameof(Domain.Positions.Position),
                        position.Key)
                    );
            }
            else if (position != null)
            {
                // Here the converted key is matched against CollectionId rather than PositionId.
                var classificationExists = _positionCollectionReadRepo.GetAll()
                    .Any(x => x.PropertyId == command.PropertyId && x.CollectionId == Id.Of(position.Key));

                if(!classificationExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Positions.PositionCollection),
                        nameof(Domain.Positions.PositionCollection),
                        position.Key)
                    );
            }

            // Position states are shared by all properties, so only the id is looked up.
            if (command.CompetencyRuleInfo.PositionStateId != null)
            {
                var statusExists = _positionStateReadRepo.GetAll()
                    .Any(x => x.ID == command.CompetencyRuleInfo.PositionStateId);

                if (!statusExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Positions.PositionState),
                        nameof(Domain.Positions.PositionState),
                        command.CompetencyRuleInfo.PositionStateId));
            }

            // A grade key names either one grade or a grade collection.
            var grade = command.CompetencyRuleInfo.Grade;
            // Grades follow the position pattern: Item means one grade and any other key type
            // means a grade collection, both limited to this property.
            if (grade != null && grade.Type == Sky.NetCore.Model.KeyType.Item)
            {
                var gradeExists = _gradeReadRepo.GetAll()
                    .Any(x => x.PropertyId == command.PropertyId && x.GradeId == Id.Of(grade.Key));

                if(!gradeExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Grades.Grade),
                        nameof(Domain.Grades.Grade),
                        grade.Key)
                    );
            }
            else if (grade != null)
            {
                var gradeCollectionExists = _gradeCollectionReadRepo.GetAll()
                    .Any(x => x.PropertyId == command.PropertyId && x.CollectionId == Id.Of(grade.Key));

                if(!gradeCollectionExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Grades.GradeCollection),
                        nameof(Domain.Grades.GradeCollection),
                        grade.Key)
                    );
            }

            // CanHandle runs only after every lookup has passed, so a rejected key or outcome
            // leaves the loaded rules' numbers unchanged.
            var result = CanHandle(command, competencyRules);
            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);

            // The factory numbers the outcomes 1, 2, 3... in input order and spreads equal weights
            // by the weighing method.
            var competencyRule = CompetencyRule.Factory.Create(
                command.PropertyId,
                newCompetencyRuleId,
                command.CompetencyRuleInfo,
                property.Value.PropertyPreferences.WeighingMethodId
            );
            // A factory failure is passed back unchanged as the command's error.
            if (competencyRule.IsFailure)
                return Task.FromResult<Result<bool, Error>>(competencyRule.Error);

            // Nothing is saved here; the earlier RuleNumber shifts and this add are kept together
            // by the repository's unit of work.
            _competencyRuleRepo.Add(competencyRule.Value);

            // Success carries only true; the new rule id is not returned to the caller.
            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Rejects a RuleNumber past the end of the list, otherwise frees the slot by moving every
        /// rule at or above it up by one.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, List<CompetencyRule> competencyRules)
        {
            // Rule numbers run 1..n without gaps, so a new rule may take any of 1..n+1.
            var nextRuleNumber = competencyRules.Select(i => i.RuleNumber).DefaultIfEmpty(0).Max() + 1;
            // OrderNumber is nullable and must lie in 1..nextRuleNumber: with rules 1, 2 and 3 the
            // next number is 4, so null, 0 and 5 fail, and with no rules only 1 passes.
            if(command.CompetencyRuleInfo.OrderNumber is null || command.CompetencyRuleInfo.OrderNumber < 1 || command.CompetencyRuleInfo.OrderNumber > nextRuleNumber)
                    return CompetencyRule.InvalidRuleNumber(nextRuleNumber);

            // When the new rule goes at nextRuleNumber, no rule sits at or above it, so nothing
            // shifts and the rule is appended.
            if(competencyRules.Where(x => x.RuleNumber >= command.CompetencyRuleInfo.OrderNumber).Count() >= 1)
            { //Update RuleNumbers
                // Each rule is renumbered on the loaded entity itself; list order plays no part,
                // since every matching number moves up by exactly one.
                foreach (var ruleInfo in competencyRules)
                {
                    // E.g. a new RuleNumber 2 with existing 1, 2 and 3 would give 1, 3 and 4.
                    if (ruleInfo.RuleNumber >= command.CompetencyRuleInfo.OrderNumber)
                        ruleInfo.UpdateRuleNumber(ruleInfo.RuleNumber + 1);
                }
            }

            // True here only means the slot is free; building the rule is left to the factory in
            // Handle.
            return true;
        }
    }
}
