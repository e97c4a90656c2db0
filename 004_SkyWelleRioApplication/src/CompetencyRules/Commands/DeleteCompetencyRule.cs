/*
 * Deletes one competency rule of a property and closes the gap it leaves in the rule numbering.
 * The handler finds the rule with its outcomes by property and rule id, then loads the property's
 * rules numbered above it. It clears the outcomes, moves each of those rules down by one and
 * removes the rule from the writable repository. A rule that is not found ends the command with
 * NotFound before anything changes.
 */
namespace Sky.WelleRio.Application.CompetencyRules.Commands;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using CSharpFunctionalExtensions;
using Domain.CompetencyRules;
using Domain.CompetencyRules.Specifications;
using Sky.NetCore.Exception;
using MediatR;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Dispatcher = Sky.NetCore.Dispatcher;

public static class DeleteCompetencyRule
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id ruleId)
        {
           PropertyId = propertyId;
           RuleId = ruleId;
        }
        
        public Id PropertyId { get; private set; }

        public Id RuleId { get; private set; }

        public static Command Create(Id propertyId, Id ruleId)
        {
            return new Command(propertyId, ruleId);
        }        
    }

    public sealed class Handler: IRequestHandler<Dispatcher.CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {        
        private readonly IRepository<CompetencyRule> _competencyRuleRepo;
        
        public Handler(
            IRepository<CompetencyRule> competencyRuleRepo)
        {
            _competencyRuleRepo = competencyRuleRepo;
        }
    
        public Task<Result<bool, Error>> Handle(Dispatcher.CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {                                                   
            var command = request.Command;
            
            //get CompetencyRule to be deleted with Outcomes
            var competencyRuleToDelete = _competencyRuleRepo.Find(new CompetencyRulePKSpecificationWithOutcomes(command.PropertyId, command.RuleId)).TryFirst();            
            // The error key joins both ids as "property - rule", because the rule is looked up
            // within its property.
            if (competencyRuleToDelete.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(CompetencyRule), nameof(CompetencyRule), $"{command.PropertyId} - {command.RuleId}"));

            //Update Rule numbers for a share of CompetencyRules
            var competencyRules = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(command.PropertyId))
                .Where(x => x.RuleNumber > competencyRuleToDelete.Value.RuleNumber)
                .OrderBy(p => p.RuleNumber)
                .ToList();
            
            //Delete CompetencyRuleOutcomes in the aggregate and Transition RuleState to Modified
            competencyRuleToDelete.Value.DeleteCompetencyRuleOutcomes();   
            
            //Update Rule numbers
            foreach (var rule in competencyRules)
                rule.UpdateRuleNumber(rule.RuleNumber - 1);

            //Remove CompetencyRule from DB
            _competencyRuleRepo.Remove(competencyRuleToDelete.Value);
                        
            return Task.FromResult<Result<bool, Error>>(true);
        }
    }
}
