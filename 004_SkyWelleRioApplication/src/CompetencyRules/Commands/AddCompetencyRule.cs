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
using Exception;
using MediatR;
using Model.Interfaces;
using Model.ValueObjects;
using Repository.Interfaces;

public static class AddCompetencyRule
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(
            Id propertyId, 
            CompetencyRuleInfo competencyRuleInfo)
        {
           PropertyId = propertyId;
           CompetencyRuleInfo = competencyRuleInfo;
        }        

        public Id PropertyId { get; private set; }

        public CompetencyRuleInfo CompetencyRuleInfo { get; private set; }

        public static Command Create(
            Id propertyId, 
            CompetencyRuleInfo competencyRuleInfo)
        {
            return new Command(
                propertyId,
                competencyRuleInfo);
        }        
    }

    public sealed class Handler: IRequestHandler<Dispatcher.CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {        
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
    
        public Task<Result<bool, Error>> Handle(Dispatcher.CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;
            
            // Rules of this property only, sorted by RuleNumber; CanHandle below may shift their
            // OrderNumbers before the new rule is built.
            var competencyRules = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(command.PropertyId))
                .OrderBy(p => p.RuleNumber)
                .ToList();
            
            var result = CanHandle(command, competencyRules);
            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);         
            
            // The new RuleId is one above the highest RuleId of the property, or 1 when it has no
            // rules yet; e.g. ids 3, 7 and 5 give 8.
            var newCompetencyRuleId = new Id(competencyRules.Select(i => (int)i.RuleId).DefaultIfEmpty(0).Max() + 1);           

            var competencyRuleOutcomes = new CompetencyRuleOutcomes();
            if (command.CompetencyRuleInfo.Outcomes != null && command.CompetencyRuleInfo.Outcomes.Count != 0)
            {
                // Two outcomes for the same competency reject the whole command; the error lists
                // each repeated competency id once.
                var duplicateOutcomes = command.CompetencyRuleInfo.Outcomes
                    .GroupBy(i => new { i.CompetencyId })
                    .Where(g => g.Count() > 1)
                    .Select(y =>  y.Key.CompetencyId.Value)
                    .ToList();
                if(duplicateOutcomes.Any())
                    return Task.FromResult<Result<bool, Error>>(CompetencyRuleOutcome.OutcomesMustHaveDistinctCompetencies(duplicateOutcomes));
                
                // When every weight sums to zero, each outcome is stored with a null weight
                // instead of zero.
                var sumOfAllOutcomesWeights = command.CompetencyRuleInfo.Outcomes.Sum(x => x.Weight);
                    
                var competencyRuleNumber = 1;                
                foreach (var outcome in command.CompetencyRuleInfo.Outcomes)
                {
                    // Highest outcome id across all rules of the property, or null when none exist
                    // yet; the same value is read on every pass.
                    var competencyRuleOutcomeId = (
                        from rule in competencyRules
                        from outcomeId in rule.Outcomes ?? Enumerable.Empty<CompetencyRuleOutcome>()
                        select (int?)outcomeId.CompetencyRuleOutcomeId
                    ).DefaultIfEmpty(null).Max();  
                                                      
                    // Outcome ids continue from that maximum in input order; e.g. maximum 12 and
                    // three outcomes give 13, 14 and 15.
                    competencyRuleOutcomes.OutcomeInfos.Add(
                        CompetencyRuleOutcome.Create(
                            new Id((competencyRuleOutcomeId ?? 0) + competencyRuleNumber),
                            newCompetencyRuleId,
                            outcome.CompetencyId,                        
                            outcome.ProficiencyLevelId,                        
                            sumOfAllOutcomesWeights == 0 ? null : outcome.Weight,
                            outcome.RuleNumber
                        )
                    );
                    competencyRuleNumber++;
                }                        

                //////// 1- Get all the possible CompetencyProficiencyLevel combinations
                var possibleCombinations = command.CompetencyRuleInfo.Outcomes
                    .SelectMany(outcome => _competencyProficiencyLevelReadRepo.Find(
                            new CompetencyProficiencyLevelByPropertySpecification(command.PropertyId)
                        )
                        .Where(level =>
                            level.CompetencyId.Equals(outcome.CompetencyId) &&
                            level.ProficiencyLevelId.Equals(outcome.ProficiencyLevelId)
                        )
                        .Select(level => new { outcome, level }))
                    .ToList();

                //////// 2- Group by CompetencyId, ProficiencyLevelId
                var groupedCombinations = possibleCombinations
                    .GroupBy(
                        x => new { x.outcome.CompetencyId, x.outcome.ProficiencyLevelId },
                        x => x.level 
                    )
                    .ToDictionary(
                        g => g.Key,
                        g => g.Select(i => i).First() 
                    );                                   


                //////// 3- Validate all outcomes combinations have CompetencyProficiencyLevels
                var missedCompetencyProficiencyLevels = command.CompetencyRuleInfo.Outcomes
                    .Select(outcome => new
                    {
                        outcome,
                        isValid = groupedCombinations.ContainsKey(new
                        {
                            CompetencyId = outcome.CompetencyId,
                            ProficiencyLevelId = outcome.ProficiencyLevelId
                        })
                    })
                    .Where(x => !x.isValid)
                    .Select(x => new[] 
                    {
                        x.outcome.CompetencyId, 
                        x.outcome.ProficiencyLevelId
                    })
                    .ToList();
                    
                // On any missing pair the error carries a new, unsaved CompetencyProficiencyLevel
                // for every non-deleted outcome without a match, as a list of what has to be
                // assigned.
                if (missedCompetencyProficiencyLevels.Any())
                    return Task.FromResult<Result<bool, Error>>(
                        CompetencyRuleOutcome.OutcomesMustHaveAssignedEntities(
                            command.CompetencyRuleInfo.Outcomes
                                .Where(x => x.EntityState != EntityState.Deleted)
                                .Where(x => _competencyProficiencyLevelReadRepo
                                    .Find(new CompetencyProficiencyLevelByPropertySpecification(x.PropertyId))
                                    .All(y => !(
                                        y.CompetencyId.Equals(x.CompetencyId) &&
                                        y.ProficiencyLevelId.Equals(x.ProficiencyLevelId)))
                                )            
                                .ToList()
                                .Select(x => Domain.Competencies.CompetencyProficiencyLevel.Create(
                                    x.PropertyId,
                                    x.CompetencyId,
                                    x.ProficiencyLevelId,
                                    null,
                                    null,
                                    null,
                                    null,
                                    null
                                ))
                                .ToList()
                        )
                    );
            }

            // Each condition below is optional; a given key must exist within this property, and
            // its name goes into the generated heading.
            string? adminUnitName = default;
            if (command.CompetencyRuleInfo.AdminUnitId != null) //Get AdminUnit{code, name} to build h1-paragraph
            {            
                // The admin unit name comes from the stored record, while position, classification
                // and grade names come from the command as sent.
                var adminUnit = _adminUnitReadRepo.AllReadOnly()
                    .FirstOrDefault(x =>
                    x.PropertyId.Equals(command.PropertyId) &&
                    x.AdminUnitId.Equals(command.CompetencyRuleInfo.AdminUnitId)
                );
                
                if(adminUnit == null)
                    return Task.FromResult<Result<bool, Error>>(
                        Error.NotFound(nameof(Domain.AdminUnits.AdminUnit), nameof(Domain.AdminUnits.AdminUnit), command.CompetencyRuleInfo.AdminUnitId));;
                
                adminUnitName = adminUnit.Name;                
            }                    
                
            string? positionName = default;
            if (command.CompetencyRuleInfo.Position != null) //Get Position{key-value} to build h1-paragraph
            {
                var positionExists = _positionReadRepo.AllReadOnly()
                    .Any(x => x.PropertyId.Equals(command.PropertyId) && (int)x.PositionId == command.CompetencyRuleInfo.Position.Key);
                
                if (!positionExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Positions.Position),
                        nameof(Domain.Positions.Position),
                        command.CompetencyRuleInfo.Position.Key)
                    );            
            
                positionName = command.CompetencyRuleInfo.Position.Value;
            }

            string? statusName = default;
            if (command.CompetencyRuleInfo.Status != null) //Get Status{key-value} to build h1-paragraph
            {
                // Status is not looked up, so any key and value are accepted.
                statusName = command.CompetencyRuleInfo.Status.Value;
            }

            string? classificationName = default;
            if (command.CompetencyRuleInfo.Classification != null) //Get Classification{key-value} to build h1-paragraph
            {
                var classificationExists = _positionCollectionReadRepo.AllReadOnly()
                    .Any(x => x.PropertyId.Equals(command.PropertyId) && (int)x.CollectionId == command.CompetencyRuleInfo.Classification.Key);
                
                if(!classificationExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Positions.PositionCollection),
                        nameof(Domain.Positions.PositionCollection),
                        command.CompetencyRuleInfo.Classification.Key)
                    );            
            
                classificationName = command.CompetencyRuleInfo.Classification.Value;
            }

            string? gradeName = default;
            if (command.CompetencyRuleInfo.Grade != null) //Get Grade{key-value} to build h1-paragraph
            {
                var gradeExists = _gradeReadRepo.AllReadOnly()
                    .Any(x => x.PropertyId.Equals(command.PropertyId) && (int)x.GradeId == command.CompetencyRuleInfo.Grade.Key);
                
                if(!gradeExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Grades.Grade),
                        nameof(Domain.Grades.Grade),
                        command.CompetencyRuleInfo.Grade.Key)
                    );            
            
                gradeName = command.CompetencyRuleInfo.Grade.Value;
            }
                        
            string? gradeCollectionName = default;            
            if (command.CompetencyRuleInfo.GradeCollection != null) //Get GradeCollection{key-value} to build h1-paragraph
            {
                var gradeCollectionExists = _gradeCollectionReadRepo.AllReadOnly()
                    .Any(x => x.PropertyId.Equals(command.PropertyId) && (int)x.CollectionId == command.CompetencyRuleInfo.GradeCollection.Key);
                
                if(!gradeCollectionExists)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(
                        nameof(Domain.Grades.GradeCollection),
                        nameof(Domain.Grades.GradeCollection),
                        command.CompetencyRuleInfo.GradeCollection.Key)
                    );            
            
                gradeCollectionName = command.CompetencyRuleInfo.GradeCollection.Value;
            }
                                                                                     
            // Only admin unit, position, status and classification feed the heading; grade and
            // grade collection names are collected but not passed.
            string generatedH1Paragraph = CompetencyRule.BuildRuleHeading(adminUnitName, positionName, statusName, classificationName);
            
            var competencyRule =  CompetencyRule.Create(
                command.PropertyId,
                newCompetencyRuleId,
                generatedH1Paragraph,                   
                command.CompetencyRuleInfo.AdminUnitId,
                command.CompetencyRuleInfo.Used,            
                command.CompetencyRuleInfo.Position?.Key,
                command.CompetencyRuleInfo.Status?.Key,
                command.CompetencyRuleInfo.Classification?.Key,            
                command.CompetencyRuleInfo.Grade?.Key,                       
                command.CompetencyRuleInfo.GradeCollection?.Key,
                competencyRules.Select(i => i.RuleNumber).DefaultIfEmpty(0).Max() + 1,
                command.CompetencyRuleInfo.RuleConditionOperator,
                command.CompetencyRuleInfo.DisplayOnProfile,
                competencyRuleOutcomes.OutcomeInfos
            );

            // Nothing is saved here; the earlier OrderNumber shifts and this add are kept together
            // by the repository's unit of work.
            _competencyRuleRepo.Add(competencyRule);
            
            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Rejects an OrderNumber already in use, otherwise frees the slot by moving every rule at
        /// or above it up by one.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, List<CompetencyRule> competencyRules)
        {
            // A null OrderNumber equals no rule with a non-null OrderNumber, and the error reports
            // 0 for it.
            if(competencyRules.Where(p => p.OrderNumber == command.CompetencyRuleInfo.OrderNumber).Count() >= 1)
                    return Error.OrderNumberAlreadyExists(command.CompetencyRuleInfo.OrderNumber.GetValueOrDefault());
            
            // The guard compares RuleNumber while the loop compares OrderNumber, so shifting
            // happens only when some RuleNumber reaches the requested OrderNumber.
            if(competencyRules.Where(x => x.RuleNumber >= command.CompetencyRuleInfo.OrderNumber).Count() >= 1)
            { //Update OrderNumbers
                foreach (var ruleInfo in competencyRules)
                {
                    // E.g. a new OrderNumber 2 with existing 1, 2 and 3 would give 1, 3 and 4.
                    if (ruleInfo.OrderNumber >= command.CompetencyRuleInfo.OrderNumber)
                        ruleInfo.ChangeOrderNumber((int)ruleInfo.OrderNumber + 1);
                }
            }

            return true;
        }    
    }
}
