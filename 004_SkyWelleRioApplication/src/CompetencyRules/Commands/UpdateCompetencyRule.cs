/*
 * Applies an edit to an existing competency rule of a property. Handle loads the property with its
 * preferences and returns NotFound if either is missing. It then runs CanHandle, which checks that
 * every key the rule info references exists and that its outcomes are consistent. After that it
 * loads the rule with its outcomes from the writable repository and has the entity apply the info
 * under the property's weighing method. Each stage returns the first failure it meets, and true
 * signals that every stage passed. Because validation runs before the rule is loaded, an invalid
 * info for a missing rule is reported as a validation error, not as a missing rule.
 */
using MediatR;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;

namespace Sky.WelleRio.Application.CompetencyRules.Commands;

public static partial class UpdateCompetencyRule
{
    /// <summary>
    /// The constructor is private, so commands are built through Create and their properties are
    /// not reassigned afterwards.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id RuleId { get; private set; }
        public CompetencyRuleInfo CompetencyRuleInfo { get; private set; }

        private Command(Id propertyId, Id ruleId, CompetencyRuleInfo competencyRuleInfo)
        {
            PropertyId = propertyId;
            RuleId = ruleId;
            CompetencyRuleInfo = competencyRuleInfo;
        }

        public static Command Create(Id propertyId, Id ruleId, CompetencyRuleInfo competencyRuleInfo)
        {
            return new Command(propertyId, ruleId, competencyRuleInfo);
        }
    }


    public sealed partial class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        /// <summary>
        /// This is the one writable repository. The rule entity is loaded through it and then
        /// changed by UpdateCompetencyRule. The read-only repositories serve only the existence
        /// lookups.
        /// </summary>
        private readonly IRepository<CompetencyRule> _competencyRuleRepo;
        private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;
        private readonly IReadOnlyRepository<CompetencyRuleOutcome> _competencyRuleOutcomeReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly IReadOnlyRepository<PositionState> _positionStateReadRepo;
        private readonly IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
        private readonly IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;

        public Handler(IRepository<CompetencyRule> competencyRuleRepo,
                        IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo,
                        IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
                        IReadOnlyRepository<CompetencyRuleOutcome> competencyRuleOutcomeReadRepo,
                        IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo,
                        IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> proficiencyLevelReadRepo,
                        IReadOnlyRepository<Competency> competencyReadRepo,
                        IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
                        IReadOnlyRepository<Position> positionReadRepo,
                        IReadOnlyRepository<Grade> gradeReadRepo,
                        IReadOnlyRepository<PositionState> positionStateReadRepo,
                        IReadOnlyRepository<PositionCollection> positionCollectionReadRepo,
                        IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo)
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

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // This specification loads the property together with its preferences, which are
            // needed for the weighing method id.
            Maybe<Domain.Properties.Property> propertyMayBe = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
            if (propertyMayBe.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(Domain.Properties.Property), nameof(Domain.Properties.Property), command.PropertyId));

            var propertyPreferences = propertyMayBe.Value.PropertyPreferences;

            // A property can exist without preferences. That case gets its own NotFound error,
            // keyed by the property id.
            if (propertyPreferences is null)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(Domain.Properties.PropertyPreferences), nameof(Domain.Properties.PropertyPreferences), command.PropertyId));

            // All reference checks finish before the rule itself is fetched.
            var result = CanHandle(command, 
                propertyPreferences.WeighingMethodId);

            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);

            // The specification includes the rule's outcomes, so the entity that
            // UpdateCompetencyRule changes comes with them loaded.
            var competencyRule = _competencyRuleRepo.Find(
                new CompetencyRulePKSpecificationWithOutcomes(command.PropertyId, command.RuleId)).FirstOrDefault();

            if (competencyRule is null)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(CompetencyRule), nameof(CompetencyRule), command.RuleId));

            // The domain method applies the info using the property's weighing method. It can
            // still reject the change, and any such failure is passed back unchanged.
            var updatedRule = competencyRule.UpdateCompetencyRule(command.CompetencyRuleInfo, propertyPreferences.WeighingMethodId);

            if (updatedRule.IsFailure)
                return Task.FromResult<Result<bool, Error>>(updatedRule.Error);

            // The boolean carries no further detail; true only marks success.
            return Task.FromResult<Result<bool, Error>>(true);

        }

        /// <summary>
        /// Returns the first failure: every key of the rule's scope must exist in the property, every
        /// outcome kept must name a level its competency holds, and weights must follow
        /// HasEqualWeightCompetencies (none with equal weights, one each otherwise).
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, Id weighingMethodId)
        {
            var info = command.CompetencyRuleInfo;

            // Each reference in the info is optional; a null key skips its check. The admin unit
            // must belong to the command's property.
            if (info.AdminUnitId != null && _adminUnitReadRepo.Find(new AdminUnitByPropertyAdminUnitIdSpecification(command.PropertyId, info.AdminUnitId)).TryFirst().HasNoValue)
                return Error.NotFound(nameof(Domain.AdminUnits.AdminUnit), nameof(Domain.AdminUnits.AdminUnit), info.AdminUnitId);

            // A position or grade key names either one item or a collection of the property.
            if (info.Position != null && (info.Position.Type == Sky.NetCore.Model.KeyType.Item
                    ? !_positionReadRepo.Find(new PositionPKSpecification(command.PropertyId, Id.Of(info.Position.Key))).Any()
                    : !_positionCollectionReadRepo.Find(new PositionCollectionByPropertySpecification(command.PropertyId)).Any(x => x.CollectionId == Id.Of(info.Position.Key))))
                return Error.NotFound("Position/PositionCollection", "Position/PositionCollection", info.Position.Key);

            // Same rule as for positions. For example, a grade key of type Item with key K is
            // looked up by primary key (property, K). Any other type loads the property's grade
            // collections and looks for one whose CollectionId is K.
            if (info.Grade != null && (info.Grade.Type == Sky.NetCore.Model.KeyType.Item
                    ? !_gradeReadRepo.Find(new GradePKSpecification(command.PropertyId, Id.Of(info.Grade.Key))).Any()
                    : !_gradeCollectionReadRepo.Find(new GradeCollectionByPropertySpecification(command.PropertyId)).Any(x => x.CollectionId == Id.Of(info.Grade.Key))))
                return Error.NotFound("Grade/GradeCollection", "Grade/GradeCollection", info.Grade.Key);

            // Position states are matched across every stored state, not limited to the property.
            if (info.PositionStateId != null && !_positionStateReadRepo.GetAll().Any(x => x.ID == info.PositionStateId))
                return Error.NotFound(nameof(PositionState), nameof(PositionState), info.PositionStateId);

            // All competency-and-level pairs of the property are read once into memory, so the
            // loop below tests each outcome without running another query.
            var levels = _competencyProficiencyLevelReadRepo.Find(new CompetencyProficiencyLevelByPropertySpecification(command.PropertyId))
                .Select(x => new { x.CompetencyId, x.ProficiencyLevelId }).ToList();

            // Outcomes marked Deleted are skipped entirely. Neither their level nor their weight
            // is checked, so removing an outcome whose level no longer exists still passes.
            foreach (var outcome in info.CompetencyRuleOutcomes.Where(x => x.EntityState != EntityState.Deleted))
            {
                if (!levels.Any(x => x.CompetencyId == outcome.CompetencyId && x.ProficiencyLevelId == outcome.ProficiencyLevelId))
                    return Error.NotFound(nameof(CompetencyProficiencyLevel), nameof(CompetencyProficiencyLevel), $"{outcome.CompetencyId} - {outcome.ProficiencyLevelId}");

                // For example, with equal weights switched on, an outcome with weight 5 fails with
                // the domain's dedicated error.
                if (info.HasEqualWeightCompetencies && outcome.Weight is not null)
                    return CompetencyRuleOutcome.WeightShouldBeNullWhenHasEqualWeightTrue();

                // With equal weights switched off, every kept outcome needs a weight; the first
                // one with a null weight returns ValueRequired.
                if (!info.HasEqualWeightCompetencies && outcome.Weight is null)
                    return Error.ValueRequired("Weight", "Weight");
            }

            // Reached when every check passes, which includes an info with no outcomes or with
            // only deleted ones.
            return true;
        }
    }
}
