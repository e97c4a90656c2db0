/*
 * Moves an existing appraisal rule of a property to the number that another of its rules holds,
 * and shifts the rules in between by one to close the gap. Handle loads the property's rules
 * sorted by number, CanHandle checks the move, and the renumbering then works by list position.
 * For index RuleNumber - 1 to point at the right rule, the numbers must run 1, 2, 3 and so on
 * without gaps.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.AppraisalRules.Commands
{
    public static class MoveAppraisalRule
    {
        /// <summary>
        /// An immutable request that names the rule by its RuleId and gives the number it should
        /// take.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            public Id PropertyId { get; private set; }
            public Id CurrentRuleId { get; private set; }
            public int MoveToRuleNumber { get; private set; }
            private Command(Id propertyId, Id currentRuleId, int moveToRuleNumber)
            {
                PropertyId = propertyId;
                CurrentRuleId = currentRuleId;
                MoveToRuleNumber = moveToRuleNumber;
            }
            public static Command Create(Id propertyId, Id currentRuleId, int moveToRuleNumber)
            {
                return new Command(propertyId, currentRuleId, moveToRuleNumber);
            }
        }

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<AppraisalRule> _appraisalRuleRepo;
            private readonly IReadOnlyRepository<AppraisalRule> _appraisalRuleReadRepo;
            public Handler(IRepository<AppraisalRule> appraiserRuleRepo,
                            IReadOnlyRepository<AppraisalRule> appraiserRuleReadRepo)
            {
                _appraisalRuleRepo = appraiserRuleRepo;
                _appraisalRuleReadRepo = appraiserRuleReadRepo;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;
                var appraiserRules = _appraisalRuleRepo.Find(new AppraisalRuleByPropertySpecification(command.PropertyId))
                                                                .OrderBy(p => p.RuleNumber).ToList();
                //appraiser Rules are sorted
                var valResult = CanHandle(command, appraiserRules);
                if (valResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(valResult.Error);
                // CanHandle has already shown that this rule exists, so First does not throw here.
                var entityToMove = appraiserRules.Where(p => p.RuleId == command.CurrentRuleId).First();
                int ori = entityToMove.RuleNumber;

                int orginalIndex = entityToMove.RuleNumber - 1;
                int movingToIndex = command.MoveToRuleNumber - 1;
                int rule = 0;
                // The rules between the two indexes are the ones that shift. The moved rule sits
                // at minIndex when it goes to a later number and at maxIndex when it goes to an
                // earlier one.
                int minIndex = Math.Min(orginalIndex, movingToIndex);
                int maxIndex = Math.Max(orginalIndex, movingToIndex);

                // Moving to a later number: each rule after the moved one, up to the target, drops
                // by one. For example, with rules 1 to 5, moving rule 2 to 4 turns rules 3 and 4
                // into 2 and 3, and then the moved rule takes 4.
                if (command.MoveToRuleNumber > ori)
                {
                    for (int r = minIndex + 1; r <= maxIndex; r++)
                    {
                        rule = appraiserRules[r].RuleNumber;
                        appraiserRules[r].UpdateRuleNumber(rule -= 1);
                    }

                    appraiserRules[minIndex].UpdateRuleNumber(command.MoveToRuleNumber); ;
                }
                else
                {
                    // Moving to an earlier number: each rule from the target up to just before the
                    // moved one rises by one. For example, moving rule 4 to 2 turns rules 2 and 3
                    // into 3 and 4, and then the moved rule takes 2.
                    for (int r = minIndex; r < maxIndex; r++)
                    {
                        rule = appraiserRules[r].RuleNumber;
                        appraiserRules[r].UpdateRuleNumber(rule += 1);
                    }
                    appraiserRules[maxIndex].UpdateRuleNumber(command.MoveToRuleNumber);
                }

                return Task.FromResult<Result<bool, Error>>(true);
            }

            /// <summary>
            /// Checks, in order, that the rule to move belongs to the property, that some rule
            /// already holds the target number, and that these two are not the same rule. Because
            /// the target must already be held, a move never goes past the last rule.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, List<AppraisalRule> appraiserRules)
            {
                var currentAppraisalRuleMaybe = appraiserRules.Where(p => p.RuleId == command.CurrentRuleId).TryFirst();
                if (currentAppraisalRuleMaybe.HasNoValue)
                    return Error.NotFound(nameof(AppraisalRule), nameof(AppraisalRule), command.CurrentRuleId);

                var targetAppraisalRuleMaybe = appraiserRules.Where(p => p.RuleNumber == command.MoveToRuleNumber).TryFirst();
                if (targetAppraisalRuleMaybe.HasNoValue)
                    return Error.NotFound(nameof(AppraisalRule.RuleNumber), nameof(AppraisalRule.RuleNumber), command.MoveToRuleNumber);

                if (currentAppraisalRuleMaybe.Value.RuleNumber == targetAppraisalRuleMaybe.Value.RuleNumber)
                    return AppraisalRule.RuleCantBeMovedToSameRuleNumber(command.MoveToRuleNumber);
                

                return true;
            }

        }
    }
}
