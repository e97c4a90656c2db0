/*
 * Deletes one position collection of a property, refusing while rules still point at it. The
 * handler looks the collection up among the property's collections by collection id. If it is
 * absent, it returns a not-found error keyed as "propertyId - collectionId". It then checks
 * competency rules and, only if none refer to the collection, the property's appraisal rules. The
 * first kind found in use stops the delete with an in-use error naming up to three rule numbers.
 * Only when both checks pass is the collection removed and true returned.
 */
#region

using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

#endregion

namespace Sky.WelleRio.Application.Positions.Commands;

public class DeletePositionCollection
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id collectionId)
        {
            PropertyId = propertyId;
            CollectionId = collectionId;
        }

        public Id PropertyId { get; private set; }
        public Id CollectionId { get; private set; }

        public static Command Create(Id propertyId, Id collectionId)
        {
            return new Command(propertyId, collectionId);
        }
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private IReadOnlyRepository<AppraisalRule> _appraiserRuleReadRepo;
        private IReadOnlyRepository<CompetencyRule> _competencyRulesReadRepo;
        private IRepository<PositionCollection> _positionCollectionsRepo;
        private IReadOnlyRepository<PositionCollection> _positionCollectionsReadRepo;

        public Handler(IRepository<PositionCollection> positionCollectionsRepo,
            IReadOnlyRepository<PositionCollection> positionCollectionsReadRepo,
            IReadOnlyRepository<AppraisalRule> appraiserRuleReadRepo,
            IReadOnlyRepository<CompetencyRule> competencyRulesReadRepo)
        {
            _positionCollectionsRepo = positionCollectionsRepo;
            _positionCollectionsReadRepo = positionCollectionsReadRepo;
            _competencyRulesReadRepo = competencyRulesReadRepo;
            _appraiserRuleReadRepo = appraiserRuleReadRepo;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;
            // Only collections returned for this property are searched, so the same collection id
            // under another property does not match.
            var result =
                _positionCollectionsReadRepo
                    .Find(new PositionCollectionByPropertySpecification(command.PropertyId))
                    .Where(p => p.CollectionId == command.CollectionId)
                    .TryFirst();
            if (result.HasNoValue) return Task.FromResult<Result<bool, Error>>(
                Error.NotFound(nameof(PositionCollection), nameof(PositionCollection),
                    $"{command.PropertyId} - {command.CollectionId}"));

            var competencyRuleInUse =
                _competencyRulesReadRepo
                    .Find(new CompetencyRuleByPropertySpecification(command.PropertyId))
                    .Where(r => r.PositionCollectionId != null && r.PositionCollectionId == command.CollectionId)
                    .Select(r => r.RuleNumber)
                    .Take(3)
                    .ToList();
            // Competency rules are checked before appraisal rules, so when both refer to the
            // collection only the competency error is returned.
            if (competencyRuleInUse.Count > 0) return Task.FromResult<Result<bool, Error>>(
                Error.InUse(nameof(PositionCollection), nameof(PositionCollection), "CompetencyRules",
                    [.. competencyRuleInUse.Select(r => r.ToString())]));

            var appraisalRuleInUse =
                _appraiserRuleReadRepo
                    .Find(new AppraisalRuleByPropertySpecification(command.PropertyId))
                    .Where(r => r.PositionCollectionId != null && r.PositionCollectionId == command.CollectionId)
                    .Select(r => r.RuleNumber)
                    .Take(3)
                    .ToList();
            if (appraisalRuleInUse.Count > 0) return Task.FromResult<Result<bool, Error>>(
                Error.InUse(nameof(PositionCollection), nameof(PositionCollection), nameof(AppraisalRule),
                    [.. appraisalRuleInUse.Select(r => r.ToString())]));


            // Removal goes through the writable repository, using the entity found by the read
            // repository above.
            _positionCollectionsRepo.Remove(result.Value);
            // Returning true converts implicitly to a successful result.
            return Task.FromResult<Result<bool, Error>>(true);
        }
    }
}
