/*
 * Deletes one appraisal rule of a property and closes the gap it leaves in the rule numbering.
 * Every later rule of the same property moves down by one, and then the rule itself is removed
 * from the repository. A missing rule fails as NotFound before anything is changed.
 */
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;
using System.Linq;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class DeleteAppraiserRule
    {

        private IRepository<AppraisalRule> _appraiserRuleRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public DeleteAppraiserRule(IRepository<AppraisalRule> appraiserRule,
            GetClusterPreferences getClusterPreferences)
        {
            _appraiserRuleRepo = appraiserRule;
            _getClusterPreferences = getClusterPreferences;
        }

        public Result<bool, Error> Handle(Id propertyId, Id ruleId)
        {
            //Get Record to be deleted
            var appraiserRuleToDelete = _appraiserRuleRepo.Find(new AppraisalRulePKSpecification( propertyId,ruleId)).TryFirst();
            if (appraiserRuleToDelete.HasNoValue)
                return Error.NotFound("AppraisalRule", "AppraisalRule", $"{propertyId} - {ruleId}");

            // Only rules numbered above the deleted one are touched, in ascending order. Deleting
            // rule 3 of rules 1 to 5 turns 4 and 5 into 3 and 4.
            var appraiserRulesToUpdate = _appraiserRuleRepo.Find(new AppraisalRuleByPropertySpecification(propertyId)).Where(x => x.RuleNumber > appraiserRuleToDelete.Value.RuleNumber).OrderBy(p =>p.RuleNumber).ToList();

            foreach (var rule in appraiserRulesToUpdate)
            {
                rule.UpdateRuleNumber(rule.RuleNumber - 1);
            }

            
            _appraiserRuleRepo.Remove(appraiserRuleToDelete.Value);
            return true;
            
        }


    }
}
