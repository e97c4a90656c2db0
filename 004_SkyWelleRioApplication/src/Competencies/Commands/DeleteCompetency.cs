/*
 * Deletes one competency of a property, but only after checking that nothing still refers to it.
 * Handle first calls CanHandel, which loads the cluster preferences, confirms the competency
 * exists, and refuses the deletion when a competency rule outcome or an appraisal indicator answer
 * refers to it. A refusal names up to three of the referencing rule numbers or appraisal ids. Only
 * when every check passes does Handle load the competency with its proficiency levels, clear those
 * levels and remove the competency. The name shown in refusal messages depends on both the command
 * flag and the cluster preference.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.ProficiencyLevels.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Competencies.Commands
{
    public static class DeleteCompetency
    {
        /// <summary>
        /// Immutable request holding the property and competency keys, and whether refusal messages
        /// may use the alternate competency name; it is built only through Create.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id competencyId, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                CompetencyId = competencyId;
                DisplayAlternateNames = displayAlternateNames;
            }

            public Id PropertyId { get; private set; }
            public Id CompetencyId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }

            public static Command Create(Id propertyId, Id competencyId,bool displayAlternateNames)
            {
                return new Command(propertyId, competencyId, displayAlternateNames);
            }
        }

        /// <summary>
        /// Returns true on success, or the Error from the first failed check, in which case nothing
        /// is removed.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<Competency> _competencyRepo;
            private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
            private readonly IReadOnlyRepository<CompetencyRuleOutcome> _competencyRuleOutcomeReadRepo;
            private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;
            private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
            private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IRepository<Competency> competencyRepo, IReadOnlyRepository<Competency> competencyReadRepo,
                IReadOnlyRepository<CompetencyRuleOutcome> competencyRuleOutcomeReadRepo,
                IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo,
                IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
                IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _competencyRepo = competencyRepo;
                _competencyReadRepo = competencyReadRepo;
                _competencyRuleReadRepo = competencyRuleReadRepo;
                _competencyRuleOutcomeReadRepo = competencyRuleOutcomeReadRepo;
                _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
                _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                //Check rules

                var valid = CanHandel(command);
                // Validation runs before any change, so a failed check returns its error without
                // touching the repository.
                if (valid.IsFailure)
                    return Task.FromResult((Result<bool, Error>)valid.Error);

                // This specification also loads the proficiency levels, which
                // DeleteProficiencyLevels works on in the next step.
                var competency =
                    _competencyRepo.Find(new CompetencyPKSpecificationWithProficiencyLevels(command.PropertyId, command.CompetencyId))
                        .FirstOrDefault();

                // The child proficiency levels are cleared first, and only then is the competency
                // itself passed to Remove.
                competency.DeleteProficiencyLevels();


                _competencyRepo.Remove(competency);


                return Task.FromResult((Result<bool, Error>)true);
            }

            /// <summary>
            /// Checks run in a fixed order (preferences, existence, rules, appraisals), and the
            /// first failure is returned as the result.
            /// </summary>
            private Result<bool, Error> CanHandel(Command command)
            {
                // A failure to read the cluster preferences stops every later check and is
                // returned unchanged.
                var preferences = _getClusterPreferences.GetData();

                if (preferences.IsFailure)
                    return preferences.Error;

                var competency = _competencyReadRepo.Find(new CompetencyPKSpecification(command.PropertyId, command.CompetencyId)).TryFirst();

                if (competency.HasNoValue)
                    return Error.NotFound("Competency", "Competency", command.PropertyId + " - " + command.CompetencyId);

                // The alternate name is used only when both the flag and the preference are on and
                // the alternate is not blank; with both on and an alternate of "   ",
                // CompetencyName is shown instead.
                var useAlternateNames = command.DisplayAlternateNames && preferences.Value.UseAlternateNames;
                var competencyName = useAlternateNames && !string.IsNullOrWhiteSpace(competency.Value.CompetencyNameAlternate) ? competency.Value.CompetencyNameAlternate : competency.Value.CompetencyName;

                // Keeps this property's rules that have any outcome for this competency, and takes
                // at most three rule numbers for the message.
                var competencyRules = _competencyRuleReadRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(command.PropertyId))
                    .Where(x => x.CompetencyRuleOutcomes.Any(x => x.CompetencyId == command.CompetencyId)).Select(x => x.RuleNumber.ToString()).Take(3).ToList();

                if (competencyRules.Count > 0)
                    return Error.InUse("Competency", "CompetencyName", competencyName, "CompetencyRules", competencyRules.ToArray());


                // Matches answers on both property and competency and keeps at most three
                // appraisal ids, which may repeat when one appraisal has several matching answers.
                var appraisalIndicatorAnswers = _appraisalIndicatorAnswerReadRepo.GetAll()
                .Where(x => x.PropertyId == command.PropertyId && x.CompetencyId == command.CompetencyId)
                    .Select(x => x.AppraisalId.ToString()).Take(3).ToList();

                if (appraisalIndicatorAnswers.Count > 0)
                    return Error.InUse("Competency", "Competency", competencyName, "Appraisals", appraisalIndicatorAnswers.ToArray());

                // The competency exists and is referenced by neither a rule nor an appraisal.
                return true;
            }
        }
    }
}
