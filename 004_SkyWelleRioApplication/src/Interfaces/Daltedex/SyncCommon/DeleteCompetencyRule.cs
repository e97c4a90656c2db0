/*
 * Deletes one competency rule of a property, together with its outcomes, and renumbers the rules
 * after it so the numbering has no gaps. The rule is looked up first; if it is missing, the call
 * fails as NotFound and nothing is changed. Otherwise the later rules are gathered, the rule's
 * outcomes are deleted through the rule itself, each later rule moves down by one, and finally the
 * rule is removed.
 */
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;
using System.Linq;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class DeleteCompetencyRule
    {

        private IRepository<CompetencyRule> _competencyRuleRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public DeleteCompetencyRule(IRepository<CompetencyRule> competencyRule,
            GetClusterPreferences getClusterPreferences)
        {
            _competencyRuleRepo = competencyRule;
            _getClusterPreferences = getClusterPreferences;
        }


        public Result<bool, Error> Handle(Id propertyId, Id ruleId)
        {
 
            //Get Record to be deleted
            var competencyRuleToDelete = _competencyRuleRepo.Find(new CompetencyRulePKSpecificationWithOutcomes(propertyId,ruleId)).TryFirst();

            if (competencyRuleToDelete.HasNoValue)
                return Error.NotFound("CompetencyRule", "CompetencyRule", $"{propertyId} - {ruleId}");

            //Get records to be updated

            var competencyRulesToUpdate = _competencyRuleRepo.Find(new CompetencyRuleByPropertySpecification(propertyId)).Where(x => x.RuleNumber > competencyRuleToDelete.Value.RuleNumber).OrderBy(p => p.RuleNumber).ToList();

            //delete competency rule outcomes
            competencyRuleToDelete.Value.DeleteCompetencyRuleOutcomes();

            //update competency rule numbers
            foreach (var rule in competencyRulesToUpdate)
            {
                // Deleting rule 2 of rules 1 to 4 turns 3 and 4 into 2 and 3. Rules numbered below
                // the deleted one keep their numbers.
                rule.UpdateRuleNumber(rule.RuleNumber - 1);
            }

            
            _competencyRuleRepo.Remove(competencyRuleToDelete.Value);
            return true;

        }


    }
}
