/*
 * Moves a competency rule of a property to another existing rule number and renumbers the rules in
 * between. The handler loads the property's rules sorted by rule number. CanHandle then confirms
 * that the rule exists, that some rule holds the target number and that the two numbers differ.
 * The handler shifts the rules between the two positions by one toward the vacated slot and gives
 * the moved rule the target number. Nothing is added or removed, so the set of numbers stays the
 * same.
 */
namespace Sky.WelleRio.Application.CompetencyRules.Commands;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;

using CSharpFunctionalExtensions;
using Domain.CompetencyRules;
using Sky.NetCore.Exception;
using MediatR;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Dispatcher = Sky.NetCore.Dispatcher;
using Domain.CompetencyRules.Specifications;

public static class MoveCompetencyRule
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id currentRuleId, int moveToRuleNumber)
        {
           PropertyId = propertyId;
           CurrentRuleId = currentRuleId;
           MoveToRuleNumber = moveToRuleNumber;
        }
        
        public Id PropertyId { get; private set; }

        public Id CurrentRuleId { get; private set; }

        public int MoveToRuleNumber { get; private set; }        

        public static Command Create(Id propertyId, Id currentRuleId, int moveToRuleNumber)
        {
            return new Command(propertyId, currentRuleId, moveToRuleNumber);
        }        
    }

    public sealed class Handler: IRequestHandler<Dispatcher.CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {        
        private readonly IRepository<CompetencyRule> _competencyRuleRepo;
        private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;
        
        public Handler(
            IRepository<CompetencyRule> competencyRuleRepo,
            IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo)
        {
            _competencyRuleRepo = competencyRuleRepo;
            _competencyRuleReadRepo = competencyRuleReadRepo;
        }
    
        public Task<Result<bool, Error>> Handle(Dispatcher.CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {                                                   
            var command = request.Command;
            
            //get CompetencyRules
            var competencyRules = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(command.PropertyId))
                .OrderBy(p => p.RuleNumber)
                .ToList();
            
            var result = CanHandle(command, competencyRules);
            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);
                        
            // CanHandle has already found a rule with this id, so First finds it here.
            var currentRuleNumber = competencyRules.Where(p => p.RuleId == command.CurrentRuleId).First().RuleNumber;            
            // Indices are rule numbers minus one, which matches list positions only while the
            // sorted numbers run 1..n without gaps.
            var minIndex = Math.Min(currentRuleNumber, command.MoveToRuleNumber) - 1;
            var maxIndex = Math.Max(currentRuleNumber, command.MoveToRuleNumber) - 1;

            int ruleNumber = 0;                        
            // Moving to a larger number: with rules 1 to 5 and rule 2 moved to 4, minIndex is 1
            // and maxIndex is 3, rules 3 and 4 become 2 and 3, and the moved rule at index 1
            // becomes 4.
            if (command.MoveToRuleNumber > currentRuleNumber)
            {                                
                for (int i = minIndex + 1; i <= maxIndex; i++)
                    competencyRules[i].UpdateRuleNumber(ruleNumber = competencyRules[i].RuleNumber - 1);
                
                competencyRules[minIndex].UpdateRuleNumber(command.MoveToRuleNumber);
            }
            else
            {
                // Moving to a smaller number: moving rule 4 to 2 gives the same indices, rules 2
                // and 3 become 3 and 4, and the moved rule at index 3 becomes 2.
                for (int i = minIndex; i < maxIndex; i++)
                    competencyRules[i].UpdateRuleNumber(ruleNumber = competencyRules[i].RuleNumber + 1);
                
                competencyRules[maxIndex].UpdateRuleNumber(command.MoveToRuleNumber);
            }
            
            // Changes stay on the entities loaded from the writable repository; nothing is saved
            // here.
            return Task.FromResult<Result<bool, Error>>(true);
        }

        private Result<bool, Error> CanHandle(Command command, List<CompetencyRule> competencyRules)
        {
            // The rule is looked up by RuleId within this property's rules only.
            var competencyRuleToMove = competencyRules.Where(p => p.RuleId == command.CurrentRuleId).TryFirst();
            if(competencyRuleToMove.HasNoValue)
                return Error.NotFound(nameof(CompetencyRule), nameof(CompetencyRule), command.CurrentRuleId);
                    
            // The target must be a number that some rule already holds, so, unlike
            // AddCompetencyRule, the slot one past the last rule is rejected.
            var moveToCompetencyRule = competencyRules.Where(p => p.RuleNumber == command.MoveToRuleNumber).TryFirst();
            if(moveToCompetencyRule.HasNoValue)
                return Error.NotFound(nameof(CompetencyRule.RuleNumber), nameof(CompetencyRule.RuleNumber), command.MoveToRuleNumber);
            
            // Moving a rule onto its own number is reported as an error rather than treated as a
            // no-op success.
            if(competencyRuleToMove.Value.RuleNumber == moveToCompetencyRule.Value.RuleNumber) //no move needed
                return CompetencyRule.RuleCantBeMovedToSameRuleNumber(command.MoveToRuleNumber);

            return true;
        }
    }
}
