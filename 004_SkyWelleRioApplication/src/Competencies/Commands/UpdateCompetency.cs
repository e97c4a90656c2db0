/*
 * Applies an edit to one competency within a property: its name, alternate name, description and
 * category, plus the proficiency levels and indicators attached to it. The command carries the
 * requested values, and the handler runs in a fixed order. It loads the property's preferences and
 * the cluster preferences, and preloads the referenced proficiency level definitions. It then
 * validates everything against read-only repositories, and only after that applies the changes to
 * the competency loaded from the writable repository. Each failure returns a Result carrying an
 * Error rather than throwing, and the first failure met stops the whole update.
 */
using FluentValidation;
using MediatR;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Application.Competencies.Commands;

/// <summary>
/// Groups the command and its handler under one name so the pair can be dispatched together through
/// the command envelope.
/// </summary>
public static class UpdateCompetency
{
    /// <summary>
    /// Holds the requested changes. It is built only through Create, because the constructor is
    /// private, and every setter is private, so the values are fixed once built.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id competencyId, string competencyName,
            Id categoryId, string competencyNameAlternate, string description,
            List<ProficiencyLevelInfo> proficiencyLevelToUpdate, bool displayAlternateNames)
        {
            CategoryId = categoryId;
            PropertyId = propertyId;
            CompetencyId = competencyId;
            CompetencyName = competencyName;
            CompetencyNameAlternate = competencyNameAlternate;
            Description = description;
            ProficiencyLevels = proficiencyLevelToUpdate;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }

        public Id CompetencyId { get; private set; }

        public Id CategoryId { get; private set; }

        public string CompetencyName { get; private set; }

        public string? CompetencyNameAlternate { get; private set; }

        public string? Description { get; private set; }

        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// A null list means levels are left untouched: Handle skips both the level preload and the
        /// level loop when this is null.
        /// </summary>
        public List<ProficiencyLevelInfo>? ProficiencyLevels { get; private set; }


        /// <summary>
        /// The parameter order here differs from the private constructor, where competencyName
        /// comes before categoryId; the call below reorders the arguments so each value lands in
        /// the matching property.
        /// </summary>
        public static Command Create(Id propertyId, Id competencyId,
            Id categoryId,
            string competencyName, string competencyNameAlternate, string description,
            List<ProficiencyLevelInfo> proficiencyLevelToUpdate, bool displayAlternateNames)
        {
            return new Command(propertyId, competencyId, competencyName, categoryId,
                competencyNameAlternate, description, proficiencyLevelToUpdate, displayAlternateNames);
        }
    }

    /// <summary>
    /// Handles the enveloped command. All of its work is synchronous, and each return wraps the
    /// Result with Task.FromResult.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>,
        Result<bool, Error>>
    {
        private IRepository<Competency> _competencyRepo;
        private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private IReadOnlyRepository<RatingScaleScore> _ratingScaleScoreReadRepo;
        private IReadOnlyRepository<CompetencyRuleOutcome> _competencyRuleOutcomeReadRepo;
        private IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;
        private IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<Competency> competencyRepo, IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<Competency> competencyReadRepo,
            IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
            IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo,
            IReadOnlyRepository<CompetencyRuleOutcome> competencyRuleOutcomeReadRepo,
            IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo,
            IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo,
            GetClusterPreferences getClusterPreferences,
            IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo)
        {
            this._competencyRepo = competencyRepo;
            _competencyReadRepo = competencyReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            this._ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
            this._competencyRuleOutcomeReadRepo = competencyRuleOutcomeReadRepo;
            this._propertyReadRepo = propertyReadRepo;
            this._competencyRuleReadRepo = competencyRuleReadRepo;
            this._appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
            this._getClusterPreferences = getClusterPreferences;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
        }

        /// <summary>
        /// Stops at the first failure. Validation reads only from read-only repositories, and no
        /// entity method is called until ValidateCompetency succeeds. During the apply loop, an
        /// earlier level change may already be made on the entity before a later level fails.
        /// </summary>
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;
            // The property is loaded with its preferences included, because the weighing method
            // and the category switch are both read from them below.
            var property = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId))
                .TryFirst();
            if (property.HasNoValue)
            {
                return Task.FromResult(
                    Result.Failure<bool, Error>(
                        Error.NotFound("Property", "Property", (int)command.PropertyId)));
            }

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
            {
                return Task.FromResult(Result.Failure<bool, Error>(clusterPreferencesResult.Error));
            }

            var propertyPreferences = property.Value.PropertyPreferences;
            if (propertyPreferences == null)
            {
                return Task.FromResult(
                    Result.Failure<bool, Error>(Error.NotFound("PropertyPreferences", "PropertyPreferences",
                        (int)command.PropertyId)));
            }

            var weighingMethodId = propertyPreferences.WeighingMethodId;
            var useCompetencyCategory = propertyPreferences.UseCompetencyCategory;
            bool useAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;
            // displayAlternateNames is true only when the command asks for it and the cluster
            // allows it. Validation receives this combined flag, while the entity methods receive
            // the cluster flag alone. For example, with a request flag of false and a cluster flag
            // of true, an alternate name is not required by ValidateCompetency, but
            // AddProficiencyLevel still gets true.
            bool displayAlternateNames =
                command.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // Stays null when the command carries no level list. The later uses that assume a
            // value occur only on paths where the list exists.
            List<ProficiencyLevel>? proficiencyLevels = null;
            if (command.ProficiencyLevels != null)
            {
                var proficiencyLevelIds = command.ProficiencyLevels.Select(p => p.ProficiencyLevelId).ToList();
                // Restricts the definitions to the command's property so that a matching LevelId
                // from another property is not picked up. ValidateProficiencyLevel reports
                // NotFound for any requested id missing from this list.
                proficiencyLevels = _proficiencyLevelReadRepo.GetAll()
                    .Where(c => c.PropertyId == command.PropertyId && proficiencyLevelIds.Contains(c.LevelId)).ToList();
            }


            var validationResult = ValidateCompetency(command, useCompetencyCategory, displayAlternateNames,
                weighingMethodId, proficiencyLevels);

            if (validationResult.IsFailure)
            {
                return Task.FromResult(Result.Failure<bool, Error>(validationResult.Error));
            }

            // Loaded again through the writable repository, with the same specification that
            // ValidateCompetency used on the read-only repository, which already returned NotFound
            // when no match existed. That earlier check is why the null-forgiving uses below are
            // expected to hold.
            var competency = _competencyRepo
                .Find(new CompetencyPKSpecificationWithProficiencyLevels(command.PropertyId, command.CompetencyId))
                .FirstOrDefault();

            // Placeholder only: every path that reads result assigns it first.
            Result<bool, Error> result = default!;
            if (command.ProficiencyLevels != null && command.ProficiencyLevels.Count > 0)
            {
                // Only Added and Updated entries are applied here. Entries in any other state were
                // still checked by ValidateProficiencyLevel but produce no change in this loop.
                foreach (var levelInfo in command.ProficiencyLevels)
                {
                    if (levelInfo.EntityState == EntityState.Added)
                    {
                        result = competency!.AddProficiencyLevel(levelInfo, useAlternateNames, weighingMethodId);
                        if (result.IsFailure)
                        {
                            return Task.FromResult(Result.Failure<bool, Error>(result!.Error));
                        }
                    }
                    else if (levelInfo.EntityState == EntityState.Updated)
                    {
                        // Matches the submitted level against the competency's own level links,
                        // not against the property-wide definitions loaded earlier.
                        var proficiencyLevel = competency!.CompetencyProficiencyLevels
                            .Where(x => x.ProficiencyLevelId == levelInfo.ProficiencyLevelId)
                            .TryFirst();

                        if (proficiencyLevel.HasNoValue)
                        {
                            return Task.FromResult(Result.Failure<bool, Error>(Error.NotFound(
                                "CompetencyProficiencyLevel", "CompetencyProficiencyLevel",
                                (int)levelInfo.ProficiencyLevelId!)));
                        }

                        proficiencyLevel.Value.UpdateMainInfo(levelInfo);

                        // Activation follows the submitted flag on every update. Deactivation was
                        // already refused in validation if any competency rule outcome still uses
                        // this level.
                        if (levelInfo.IsActive)
                            proficiencyLevel.Value.Activate();
                        else
                            proficiencyLevel.Value.Deactivate();

                        if (levelInfo.Indicators != null && levelInfo.Indicators.Count > 0)
                        {
                            var proficiencyLevelEntity =
                                competency.CompetencyProficiencyLevels.Where(l =>
                                    l.ProficiencyLevelId == levelInfo.ProficiencyLevelId).TryFirst();
                            if (proficiencyLevelEntity.HasNoValue)
                            {
                                return Task.FromResult(Result.Failure<bool, Error>(Error.NotFound("ProficiencyLevelId",
                                    "ProficiencyLevelId", levelInfo.ProficiencyLevelId!.Value)));
                            }

                            // Counts what will remain against what is being removed. For example,
                            // if the level holds 3 indicators and all 3 arrive marked Deleted with
                            // no others, deletedIndicator is 3 and indicatorCount is 0, so the
                            // whole level is removed instead of being left empty.
                            var indicatorCount = levelInfo.Indicators.Where(x => x.EntityState != EntityState.Deleted)
                                .Count();
                            var deletedIndicator =
                                levelInfo.Indicators.Where(x => x.EntityState == EntityState.Deleted).Count();


                            if (deletedIndicator == proficiencyLevelEntity.Value.Indicators.Count && indicatorCount <= 0)
                            {
                                // ValidateProficiencyLevel ran the same count test and refused the
                                // change if a competency rule outcome still references this level,
                                // so removal is reached only for unused levels.
                                result = competency.DeleteProficiencyLevel(proficiencyLevel.Value.ProficiencyLevelId);
                                if (result.IsFailure)
                                {
                                    return Task.FromResult(Result.Failure<bool, Error>(result!.Error));
                                }
                            }
                            else
                            {
                                // Receives the full submitted indicator list, including the
                                // deleted entries. Deleted indicators that appraisal answers still
                                // reference were already refused during validation.
                                result = proficiencyLevel.Value.UpdateLevelIndicators(levelInfo.Indicators,
                                    useAlternateNames, weighingMethodId);
                                if (result.IsFailure)
                                {
                                    // The entity reports duplicates with a generic message. It is
                                    // rebuilt here into an error that names the level, using the
                                    // alternate level name when alternate names are in use and one
                                    // is set, and that carries the indicator number parsed from
                                    // the message text.
                                    if (result.Error.Message.Contains("Duplicate IndicatorName"))
                                    {
                                        // proficiencyLevels is non-null here because this branch
                                        // runs only when the command has levels, and First
                                        // succeeds because validation already confirmed each
                                        // submitted level id exists in that list.
                                        var levelName = proficiencyLevels!.Where(x =>
                                                x.LevelId == proficiencyLevelEntity.Value.ProficiencyLevelId)
                                            .Select(x => useAlternateNames && !string.IsNullOrWhiteSpace(x.LevelNameAlternate)? x.LevelNameAlternate : x.LevelName)
                                            .First();

                                        int indicatorNum = ExtractIndicatorNumber(result.Error.Message);
                                        var error = CompetencyIndicator.DuplicateIndicatorError(result.Error.Source,
                                            result.Error.Source, indicatorNum, levelName);
                                        return Task.FromResult(Result.Failure<bool, Error>(error));
                                    }

                                    // Matched on a fixed message prefix, so the entity's wording
                                    // for the weight-sum rule must keep this exact text for the
                                    // friendlier error to be produced. Any other failure is passed
                                    // through unchanged.
                                    if (result.Error.Message.Contains(
                                            "The summation of Indicators' weights should be 100 for Level :"))
                                    {
                                        var levelName = proficiencyLevels!.Where(x =>
                                                x.LevelId == proficiencyLevelEntity.Value.ProficiencyLevelId)
                                            .Select(x => useAlternateNames && !string.IsNullOrWhiteSpace(x.LevelNameAlternate) ? x.LevelNameAlternate : x.LevelName)
                                            .First();

                                        var error = CompetencyIndicator.InvalidWeightSummation(levelName);
                                        return Task.FromResult(Result.Failure<bool, Error>(error));
                                    }

                                    return Task.FromResult(Result.Failure<bool, Error>(result!.Error));
                                }
                            }
                        }

                        // Checked for every updated level, whether or not indicators were sent. It
                        // uses the cluster flag alone, so under alternate names each remaining
                        // indicator on the level needs an alternate name, including ones left
                        // unchanged by this request.
                        if (proficiencyLevel.Value.Indicators.Any(x => x.IndicatorNameAlternate == null) &&
                            clusterPreferencesResult.Value.UseAlternateNames)
                        {
                            return Task.FromResult(
                                Result.Failure<bool, Error>(CompetencyIndicator.ValueRequired(
                                    "IndicatorNameAlternate", "IndicatorNameAlternate",
                                    proficiencyLevel.Value.ProficiencyLevelId.ToString())));
                        }
                    }
                }
            }

            // Runs last, after all level changes. The category switch comes from the property
            // preferences, and the alternate-name flag comes from the cluster.
            result = competency!.UpdateMainInfo(command.CompetencyName, command.CategoryId,
                command.CompetencyNameAlternate, command.Description,
                useAlternateNames, useCompetencyCategory);
            if (result.IsFailure)
                return Task.FromResult(Result.Failure<bool, Error>(result!.Error));
            else
            {
                return Task.FromResult(Result.Success<bool, Error>(true));
            }
        }


        /// <summary>
        /// Checks run in this order: the competency must exist, then the category rules, then name
        /// uniqueness, then alternate-name rules, then each submitted level. The useAlternateNames
        /// parameter receives the combined display flag from Handle, not the raw cluster flag.
        /// </summary>
        private Result<bool, Error> ValidateCompetency(Command command, bool useCompetencyCategory,
            bool useAlternateNames, Id weighingMethodId, List<ProficiencyLevel>? proficiencyLevels)
        {
            var competency = _competencyReadRepo
                .Find(new CompetencyPKSpecificationWithProficiencyLevels(command.PropertyId, command.CompetencyId))
                .TryFirst();
            if (competency.HasNoValue)
            {
                // The key in this error combines both ids, because a competency is identified by
                // property and competency together.
                return Result.Failure<bool, Error>(Error.NotFound("Competency",
                    $"{command.PropertyId} - {command.CompetencyId}"));
            }

            ISpecification<Competency> propertySpecification =
                new CompetencyByPropertySpecification(command.PropertyId);

            // When categories are in use, a category is required and must belong to the same
            // property. When they are off, any category is rejected, so a competency can never
            // point to a category while the feature is disabled.
            if (useCompetencyCategory)
            {
                if (command.CategoryId == null)
                {
                    return Result.Failure<bool, Error>(Error.ValueRequired("CompetencyCategory",
                        "CompetencyCategory"));
                }

                var isExistCategory = _competencyCategoryReadRepo.GetAll().Where(c =>
                    c.PropertyId == command.PropertyId && c.CategoryId == command.CategoryId).Any();
                if (!isExistCategory)
                {
                    return Result.Failure<bool, Error>(Error.NotFound("CompetencyCategory",
                        "CompetencyCategory", (int)command.CategoryId));
                }
            }
            else
            {
                if (command.CategoryId != null)
                {
                    return Result.Failure<bool, Error>(CompetencyCategory.CategoryMustBeNull());
                }
            }

            // Uniqueness is case-insensitive and excludes the competency being edited. Only the
            // incoming name is trimmed, so a request for "Leadership " matches a stored
            // "leadership", while a stored value that has trailing spaces is compared as it
            // stands.
            var isExist = _competencyReadRepo
                .Find(propertySpecification!)
                .Where(c => c.CompetencyId != command.CompetencyId &&
                            c.CompetencyName.ToLower() == command.CompetencyName.Trim().ToLower())
                .Any();
            if (isExist)
                return Result.Failure<bool, Error>(Error.ValueAlreadyExist("CompetencyName", "CompetencyName",
                    command.CompetencyName));

            // With alternate names on, a non-blank alternate name is required. It must also be
            // unique among the other competencies of the property, and stored nulls are skipped so
            // they never match.
            if (useAlternateNames)
            {
                if (!string.IsNullOrWhiteSpace(command.CompetencyNameAlternate))
                {
                    isExist = _competencyReadRepo
                        .Find(propertySpecification)
                        .Where(c => c.CompetencyId != command.CompetencyId &&
                                    c.CompetencyNameAlternate != null &&
                                    c.CompetencyNameAlternate.ToLower() == command.CompetencyNameAlternate.Trim().ToLower())
                        .Any();
                    if (isExist)
                    {
                        return Result.Failure<bool, Error>(Error.ValueAlreadyExist("CompetencyNameAlternate",
                            "CompetencyNameAlternate", command.CompetencyNameAlternate));
                    }
                }
                else
                {
                    return Result.Failure<bool, Error>(Error.ValueRequired("CompetencyNameAlternate",
                        "CompetencyNameAlternate"));
                }
            }

            if (command.ProficiencyLevels != null)
            {
                var proficiencyLevelIdList = command.ProficiencyLevels.Select(x => x.ProficiencyLevelId).ToList();
                // Loaded once for all submitted levels and projected to just the three ids needed.
                // ValidateProficiencyLevel then filters this list in memory for each level instead
                // of querying again.
                var appraisalIndicatorAnswers =
                    _appraisalIndicatorAnswerReadRepo.GetAll().Where(x =>
                        x.PropertyId == command.PropertyId && x.CompetencyId == command.CompetencyId &&
                        proficiencyLevelIdList.Contains(x.ProficiencyLevelId)).Select(x => new AppraisalIndicatorAnswerDto
                        {
                            ProficiencyLevelId = x.ProficiencyLevelId,
                            IndicatorId = x.IndicatorId,
                            AppraisalId = x.AppraisalId
                        }).ToList();


                // Every submitted level is checked regardless of its entity state, and the first
                // failing level ends validation.
                foreach (var competencyProficiencyLevelInfo in command.ProficiencyLevels)
                {
                    var validationResult =
                        ValidateProficiencyLevel(command, competencyProficiencyLevelInfo, useAlternateNames,
                            weighingMethodId,
                            competency.Value, appraisalIndicatorAnswers, proficiencyLevels!);
                    if (validationResult.IsFailure)
                    {
                        return Result.Failure<bool, Error>(validationResult.Error);
                    }
                }
            }


            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// A slim projection of an appraisal answer, holding only the ids used to decide whether a
        /// deleted indicator is still in use.
        /// </summary>
        class AppraisalIndicatorAnswerDto
        {
            public required Id ProficiencyLevelId { get; set; }
            public required Id IndicatorId { get; set; }
            public required Id AppraisalId { get; set; }
        }

        /// <summary>
        /// Checks one submitted level against its definition, against competency rule usage and
        /// against appraisal answers. It returns the first problem found, and the level name used
        /// in messages follows the same alternate-name choice as Handle.
        /// </summary>
        private Result<bool, Error> ValidateProficiencyLevel(Command command,
            ProficiencyLevelInfo competencyProficiencyLevelInfo,
            bool useAlternateNames,
            Id weighingMethodId, Competency competency,
            List<AppraisalIndicatorAnswerDto> appraisalIndicatorAnswers, List<ProficiencyLevel> proficiencyLevels)
        {
            var proficiencyLevel = proficiencyLevels.Where(c =>
                c.LevelId == competencyProficiencyLevelInfo.ProficiencyLevelId).TryFirst();
            if (proficiencyLevel.HasNoValue)
            {
                return Result.Failure<bool, Error>(Error.NotFound("ProficiencyLevel", "ProficiencyLevel",
                    (int)competencyProficiencyLevelInfo.ProficiencyLevelId!));
            }

            var proficiencyLevelValue = proficiencyLevel.Value;
            var levelName = useAlternateNames && !string.IsNullOrWhiteSpace(proficiencyLevelValue.LevelNameAlternate)
                ? proficiencyLevelValue.LevelNameAlternate
                : proficiencyLevelValue.LevelName;

            // A level cannot be made inactive while a competency rule outcome for this competency
            // still refers to it.
            if (!competencyProficiencyLevelInfo.IsActive)
            {
                var resultIsLevelUsed = validateIsLevelUsed(command.PropertyId, command.CompetencyId,
                    competencyProficiencyLevelInfo.ProficiencyLevelId, levelName);
                if (resultIsLevelUsed.IsFailure)
                {
                    return Result.Failure<bool, Error>(resultIsLevelUsed.Error);
                }
            }

            if (competencyProficiencyLevelInfo.Indicators != null &&
                competencyProficiencyLevelInfo.Indicators.Count() > 0)
            {
                // Repeats the full-removal test that Handle uses on updated levels. A level that
                // is about to be deleted is held to the same rule-usage check as one being
                // deactivated.
                if (competencyProficiencyLevelInfo.EntityState == EntityState.Updated)
                {
                    var proficiencyLevelEntity =
                        competency.CompetencyProficiencyLevels.Where(l =>
                            l.ProficiencyLevelId == competencyProficiencyLevelInfo.ProficiencyLevelId).TryFirst();
                    if (proficiencyLevelEntity.HasNoValue)
                    {
                        return Result.Failure<bool, Error>(Error.NotFound("ProficiencyLevelId", "ProficiencyLevelId",
                            (int)competencyProficiencyLevelInfo.ProficiencyLevelId!));
                    }

                    var indicatorCount =
                        competencyProficiencyLevelInfo.Indicators.Where(i => i.EntityState != EntityState.Deleted)
                            .Count();
                    var deletedIndicator = competencyProficiencyLevelInfo.Indicators
                        .Where(x => x.EntityState == EntityState.Deleted).Count();
                    if (deletedIndicator == proficiencyLevelEntity.Value.Indicators.Count && indicatorCount <= 0)
                    {
                        var result = validateIsLevelUsed(command.PropertyId, command.CompetencyId,
                            competencyProficiencyLevelInfo.ProficiencyLevelId, levelName);
                        if (result.IsFailure)
                        {
                            return Result.Failure<bool, Error>(result.Error);
                        }
                    }
                }
            }

            if (competencyProficiencyLevelInfo.Indicators != null && competencyProficiencyLevelInfo.Indicators.Count > 0)
            {
                // Each deleted indicator that an appraisal answer still references blocks the
                // update. At most three appraisal ids are listed in the error, and the first such
                // indicator ends the check.
                foreach (var ind in competencyProficiencyLevelInfo.Indicators.Where(x =>
                             x.EntityState == EntityState.Deleted))
                {
                    var relatedAppraisals = appraisalIndicatorAnswers.Where(x =>
                            x.ProficiencyLevelId == competencyProficiencyLevelInfo.ProficiencyLevelId &&
                            x.IndicatorId == ind.IndicatorId)
                        .Select(x => x.AppraisalId.ToString()).Take(3).ToList();

                    if (relatedAppraisals.Count > 0)
                    {
                        return Result.Failure<bool, NetCore.Exception.Error>(NetCore.Exception.Error.InUse(
                            "Competency", "IndicatorNumber", ind.IndicatorNumber.ToString(), "Appraisals",
                            relatedAppraisals.ToArray()));
                    }
                }
            }

            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// Looks through the property's competency rules and their outcomes for any outcome with
        /// this competency and level. It reports an in-use error listing up to three rule numbers,
        /// naming the level by the name passed in.
        /// </summary>
        private Result<bool, Error> validateIsLevelUsed(Id propertyId, Id competencyId, Id? proficiencyLevelId,
            string levelName)
        {
            var competencyRules = _competencyRuleReadRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(propertyId))
                .Where(x => x.CompetencyRuleOutcomes.Any(x =>
                    x.CompetencyId == competencyId && x.ProficiencyLevelId == proficiencyLevelId))
                .Select(x => x.RuleNumber.ToString()).Take(3).ToList();
            if (competencyRules.Count > 0)
                return Result.Failure<bool, NetCore.Exception.Error>(NetCore.Exception.Error.InUse("Competency",
                    "Competency", levelName, "CompetencyRules", competencyRules.ToArray()));
            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// Takes the text after the first colon, trims it, and parses the first space-separated
        /// token. For a message such as "X: 7 more", the result is 7. A message with no colon, or
        /// with a non-numeric token there, throws instead of returning a Result.
        /// </summary>
        private int ExtractIndicatorNumber(string message)
        {
            var parts = message.Split(':');
            var numberPart = parts[1].Trim().Split(' ')[0];
            return int.Parse(numberPart);
        }
    }
}
