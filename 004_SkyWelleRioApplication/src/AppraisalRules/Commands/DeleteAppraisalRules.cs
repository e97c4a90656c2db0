/*
 * Deletes one appraisal rule, found by its property and rule ids, and closes the gap it leaves in
 * that property's rule numbering. Callers build the Command with the static Create and send it
 * wrapped in a CommandEnvelope. The Handler looks the rule up through the repository, shifts later
 * rules down, then removes it.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.AppraisalRules.Contracts;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.AppraisalRules.Commands
{
	public class DeleteAppraisalRules
	{
		public sealed class Command : Sky.NetCore.Model.Interfaces.ICommand<Result<bool, Error>>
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

		public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
		{
			private readonly IRepository<AppraisalRule> _appraisalRuleRepo;

			public Handler(IRepository<AppraisalRule> appraislRuleRepo)
			{
				_appraisalRuleRepo = appraislRuleRepo;
			}

			public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
			{
				var c = request.Command;

				var appraisalRuleToDelete = _appraisalRuleRepo.Find(new AppraisalRulePKSpecification(c.PropertyId, c.RuleId)).TryFirst();

				// A missing rule returns a NotFound error keyed as "property - rule" instead of
				// throwing.
				if (appraisalRuleToDelete.HasNoValue)
					return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(AppraisalRule), nameof(AppraisalRule), $"{c.PropertyId} - {c.RuleId}"));

				// Every rule of the same property numbered after the deleted one drops by one, so
				// deleting rule 3 of rules 1 to 5 turns the old 4 and 5 into 3 and 4.
				var affectedRules = _appraisalRuleRepo.Find(new AppraisalRuleByPropertySpecification(c.PropertyId)).Where(x => x.RuleNumber > appraisalRuleToDelete.Value.RuleNumber).OrderBy(p => p.RuleNumber).ToList();
				foreach (var ar in affectedRules) ar.UpdateRuleNumber(ar.RuleNumber - 1);

				// The rule is removed only after the others are renumbered, and it is the same
				// tracked instance found above.
				_appraisalRuleRepo.Remove(appraisalRuleToDelete.Value);

				return Task.FromResult<Result<bool, Error>>(true);
			}
		}

	}
}
