/*
 * Deletes one grade collection of a property, but only after confirming that it exists and that no
 * competency rule or appraisal rule of that property still refers to it. The Command carries the
 * two ids and is built through Create. The Handler receives it inside a CommandEnvelope and runs
 * three read-only lookups in a fixed order before calling Remove on the writable repository. The
 * first failing check returns its Error instead of true, so at most one reason is reported.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Grades.Commands
{
    public class DeleteGradeCollection
    {
        public DeleteGradeCollection()
        {
            // This constructor is intentionally empty
        }


        /// <summary>
        /// Both ids are set once by the private constructor, so Create is the only way to build a
        /// command.
        /// </summary>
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
            #region Private Fields

            /// <summary>
            /// The writable repository is used only for the final removal, and the three read-only
            /// repositories only for the existence and usage checks.
            /// </summary>
            private IRepository<Domain.Grades.GradeCollection> _gradeCollectionsRepo;
            private IReadOnlyRepository<Domain.CompetencyRules.CompetencyRule> _competencyRulesReadRepo;
            private IReadOnlyRepository<Domain.Grades.GradeCollection> _gradeCollectionsReadRepo;
            private IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> _appraiserRuleReadRepo;

            #endregion // Private Fields

            #region Constructors

            public Handler(
                IRepository<Domain.Grades.GradeCollection> gradeCollectionsRepo,
                IReadOnlyRepository<Domain.Grades.GradeCollection> gradeCollectionsReadRepo,
                IReadOnlyRepository<Domain.CompetencyRules.CompetencyRule> competencyRulesReadRepo,
                IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> appraiserRuleReadRepo
            )
            {
                _gradeCollectionsRepo = gradeCollectionsRepo;
                _gradeCollectionsReadRepo = gradeCollectionsReadRepo;
                _competencyRulesReadRepo = competencyRulesReadRepo;
                _appraiserRuleReadRepo = appraiserRuleReadRepo;
            }

            #endregion //Constructors

            #region Handler Methods

            /// <summary>
            /// Runs synchronously and wraps each outcome in Task.FromResult, and the cancellation
            /// token is not consulted. The checks return NotFound first, then InUse for competency
            /// rules, then InUse for appraisal rules, and the handler returns true only when all
            /// three pass.
            /// </summary>
            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {

                var command = request.Command;

                // Check for existance of _gradeCollectionsReadRepo <command.CollectionId, command.PropertyId>
                var gradeCollectionSpecification = new GradeCollectionByPropertySpecification(command.PropertyId);
                // Loads every grade collection of the property and picks the requested one in
                // memory, so a collection id that belongs to another property is reported as not
                // found.
                var _gradeCollections = _gradeCollectionsReadRepo.Find(gradeCollectionSpecification);
                var maybeGradeCollection = _gradeCollections.Where(p => p.CollectionId == command.CollectionId).TryFirst();

                // The NotFound error names the missing collection by both ids, joined with " - ".
                if (maybeGradeCollection.HasNoValue)
                    return Task.FromResult((Result<bool, Error>)Error.NotFound(nameof(Domain.Grades.GradeCollection), nameof(Domain.Grades.GradeCollection), $"{command.PropertyId} - {command.CollectionId}"));

                // Check if grade collection is in use in CompetencyRules
                var competencyRulesSpecification = new CompetencyRuleByPropertySpecification(command.PropertyId);
                var _competencyRules = _competencyRulesReadRepo.Find(competencyRulesSpecification);

                // Collects at most three referencing rule numbers, in the order Find returns them.
                // For example, if rules 4, 7, 9 and 12 all use the collection, the error lists 4,
                // 7 and 9. Rules without a grade collection never match.
                var usedInCompetencyRules = _competencyRules.Where(r => r.GradeCollectionId != null && r.GradeCollectionId == command.CollectionId).Select(r => r.RuleNumber).Take(3).ToList();

                if (usedInCompetencyRules.Count > 0)
                    return Task.FromResult((Result<bool, Error>)Error.InUse(nameof(Domain.Grades.GradeCollection), nameof(Domain.Grades.GradeCollection), "CompetencyRules", (usedInCompetencyRules.Select(r => r.ToString()).ToArray()))); // Collection is in use

                // Check if grade collection is in use in AppraiserRules
                var appraiserRuleSpecification = new AppraisalRuleByPropertySpecification(command.PropertyId);
                var _appraiserRules = _appraiserRuleReadRepo.Find(appraiserRuleSpecification);

                // This check is reached only when no competency rule uses the collection, so the
                // error names one kind of rule at a time.
                var usedInAppraiserRules = _appraiserRules.Where(r => r.GradeCollectionId != null && r.GradeCollectionId == command.CollectionId).Select(r => r.RuleNumber).Take(3).ToList();

                if (usedInAppraiserRules.Count > 0)
                    return Task.FromResult((Result<bool, Error>)Error.InUse(nameof(Domain.Grades.GradeCollection), nameof(Domain.Grades.GradeCollection), "AppraisalRule", (usedInAppraiserRules.Select(r => r.ToString()).ToArray()))); // Collection is in use

                // remove the collection
                _gradeCollectionsRepo.Remove(maybeGradeCollection.Value);

                // Reached only after the collection was found and no rule of either kind
                // references it.
                return Task.FromResult((Result<bool, Error>)true);
            }

            #endregion //Handler Methods
        }
    }
}
