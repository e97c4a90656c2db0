/*
 * Defines a MediatR command and handler that rename a rating scale and change its numeric values.
 * Handle first reads cluster preferences to learn whether alternate names are in use. CanHandle
 * then checks that the property and scale exist and that names are unique within the property,
 * ignoring case and the scale itself. It also refuses numeric changes to a scale in use. Only
 * after these checks is the scale loaded through the writable repository and updated. Failed
 * checks come back as Error values inside the Result rather than as exceptions.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.RatingScales.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.RatingScales.Commands
{
    /// <summary>
    /// Updates a numeric rating scale for one organisation, refusing value changes once
    /// competencies are rated on the scale.
    /// </summary>
    public class UpdateNumericRatingScale
    {
        /// <summary>
        /// The constructor is private and setters are private, so a command can only be built
        /// through Create and cannot change afterwards; no checks run here, they all happen in the
        /// handler.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id ratingScaleId, string ratingScaleName, NumericScale numericScale, string ratingScaleNameAlternate, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                RatingScaleId = ratingScaleId;
                RatingScaleName = ratingScaleName;
                RatingScaleNameAlternate = ratingScaleNameAlternate;
                NumericScale = numericScale;
                DisplayAlternateNames = displayAlternateNames;
            }
            public Id PropertyId { get; private set; }
            public Id RatingScaleId { get; private set; }
            public string RatingScaleName { get; private set; }
            public NumericScale NumericScale { get; private set; }
            public string RatingScaleNameAlternate { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            public static Command Create(Id propertyId, Id ratingScaleId, string ratingScaleName, NumericScale numericScale, string ratingScaleNameAlternate, bool displayAlternateNames)
            {
                return new Command(propertyId, ratingScaleId, ratingScaleName, numericScale, ratingScaleNameAlternate, displayAlternateNames);
            }
        }

        /// <summary>
        /// The handler is synchronous despite the Task signature: every path returns through
        /// Task.FromResult.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private IRepository<RatingScale> _ratingScaleRepo;
            private IReadOnlyRepository<RatingScale> _ratingScaleReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;
            private IReadOnlyRepository<CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;
            private IReadOnlyRepository<Competency> _competencyReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(
                IRepository<RatingScale> ratingScaleRepo,
                IReadOnlyRepository<RatingScale> ratingScaleReadRepo,
                IReadOnlyRepository<Property> propertyReadRepo,
                IReadOnlyRepository<Competency> competencyReadRepo,
                IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _ratingScaleRepo = ratingScaleRepo;
                _ratingScaleReadRepo = ratingScaleReadRepo;
                _propertyReadRepo = propertyReadRepo;
                _competencyProficiencyLevelReadRepo = competencyProficiencyLevelReadRepo;
                _competencyReadRepo = competencyReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // Preferences come first because their alternate-name flag drives both the checks
                // in CanHandle and how the entity applies the alternate name.
                var clusterPreferencesResult = _getClusterPreferences.GetData();

                if (clusterPreferencesResult.IsFailure) return Task.FromResult<Result<bool, Error>>(clusterPreferencesResult.Error);

                var isUseAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;

                var canHandle = CanHandle(command, isUseAlternateNames);

                if (canHandle.IsFailure) return Task.FromResult<Result<bool, Error>>(canHandle.Error);

                // CanHandle read the scale through the read-only repository; it is fetched again
                // here through the writable one, and that copy is the one updated.
                var entity = _ratingScaleRepo.Find(new RatingScalePKSpecificationWithScores(command.PropertyId, command.RatingScaleId)).FirstOrDefault();

                // The entity method may refuse the change itself; its error is passed back
                // unchanged.
                var result = entity.UpdateNumericRatingScale(command.RatingScaleName, command.NumericScale, command.RatingScaleNameAlternate, isUseAlternateNames);

                if (result.IsFailure) return Task.FromResult<Result<bool, Error>>(result.Error);

                return Task.FromResult<Result<bool, Error>>(true);
            }

            /// <summary>
            /// Checks run in a fixed order and the first failure is returned. The order is property
            /// exists, scale exists, name unique, alternate name present and unique when enabled,
            /// then value change against scale use.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command,bool isUseAlternateNames)
            {
                // The property is kept because its preferences are read further down.
                var property = _propertyReadRepo.Find(new Sky.WelleRio.Domain.Properties.Specifications.PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
                if (property.HasNoValue)
                    return Error.NotFound(nameof(Property), nameof(Property), (int)command.PropertyId);

                var ratingScale = _ratingScaleReadRepo.Find(new RatingScalePKSpecificationWithScores(command.PropertyId, command.RatingScaleId)).TryFirst();

                if (ratingScale.HasNoValue)
                    return Error.NotFound(nameof(RatingScale), nameof(RatingScale), $"{command.PropertyId} - {command.RatingScaleId}");

                // Only the incoming name is trimmed, while stored names are lower-cased but not
                // trimmed. An incoming " Gold " therefore clashes with another scale stored as
                // "gold", but not with one stored as "gold ". Excluding the current scale lets it
                // keep its own name.
                var isRatingScaleNameExist = _ratingScaleReadRepo.GetAll().Where(r => r.PropertyId == command.PropertyId && r.RatingScaleId != command.RatingScaleId &&
                r.RatingScaleName.ToLower() == command.RatingScaleName.Trim().ToLower()).Any();

                if (isRatingScaleNameExist)
                    return Error.ValueAlreadyExist(nameof(RatingScale.RatingScaleName), nameof(RatingScale.RatingScaleName), command.RatingScaleName);

                // Alternate names are required and checked for clashes only when the cluster uses
                // them; otherwise the alternate value is not checked here.
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(command.RatingScaleNameAlternate))
                        return Error.ValueRequired(nameof(RatingScale.RatingScaleNameAlternate), nameof(RatingScale.RatingScaleNameAlternate));

                    // Same rule as for the main name, except scales without an alternate name are
                    // skipped before the comparison.
                    var isRatingScaleNameAlternateExist = _ratingScaleReadRepo.GetAll()
                        .Where(r => r.PropertyId == command.PropertyId && r.RatingScaleId != command.RatingScaleId &&
                        r.RatingScaleNameAlternate != null && r.RatingScaleNameAlternate.ToLower() == command.RatingScaleNameAlternate.Trim().ToLower()).Any();
                    
                    if (isRatingScaleNameAlternateExist)
                        return Error.ValueAlreadyExist(nameof(RatingScale.RatingScaleNameAlternate), nameof(RatingScale.RatingScaleNameAlternate), command.RatingScaleNameAlternate);
                }

                // Competencies are rated on the scale set in the property's preferences. Only the
                // first competency found is taken, so the in-use error names a single competency
                // even if several use the scale.
                var competencyRatingScaleId = property.Value.PropertyPreferences?.CompetencyRatingScaleId;
                // The scale test compares the preference value rather than a field of each level.
                // So the result is the first competency id among all proficiency levels of the
                // property when the preferences point at this scale, and no value otherwise.
                var ratingScaleCompetencyUsed = _competencyProficiencyLevelReadRepo.GetAll()
                    .Where(c => c.PropertyId == command.PropertyId 
                    && competencyRatingScaleId == command.RatingScaleId)
                    .Select(c => c.CompetencyId).TryFirst();

                // The result rests on how NumericScale defines inequality; when the values are
                // unchanged, renaming goes ahead even on a scale in use.
                var isChangedRatingScaleValue = command.NumericScale != ratingScale.Value.NumericScale;

                // The update is refused only when both conditions hold: some proficiency level
                // is rated on this scale and the numeric values would change.
                if (ratingScaleCompetencyUsed.HasValue && isChangedRatingScaleValue)
                {
                    // The command's flag, not the cluster preference, decides here. The alternate
                    // name is shown only when that flag is set and a non-blank alternate is
                    // stored.
                    var ratingScaleName = command.DisplayAlternateNames && !string.IsNullOrWhiteSpace(ratingScale.Value.RatingScaleNameAlternate) ?
                    ratingScale.Value.RatingScaleNameAlternate :
                    ratingScale.Value.RatingScaleName;

                    // The competency id found above is looked up only to name it in the error
                    // message.
                    var competency = _competencyReadRepo.GetAll().Where(c => c.PropertyId == command.PropertyId && c.CompetencyId == ratingScaleCompetencyUsed.Value).TryFirst();

                    // The competency name is chosen by the same rule as the scale name: its
                    // alternate when the command asks for alternates and one is stored, else the
                    // main name.
                    var competencyName = competency != null ? (command.DisplayAlternateNames && !string.IsNullOrWhiteSpace(competency.Value.CompetencyNameAlternate) ?
                    competency.Value.CompetencyNameAlternate :
                    competency.Value.CompetencyName) : "";

                    // The in-use error carries the scale name and a list holding one competency
                    // name.
                    return Error.InUse(nameof(RatingScale), nameof(RatingScale.RatingScaleName), ratingScaleName, "CompetencyProficiencyLevels", [competencyName]);
                }
                else return true;
            }
        }
    }
}
