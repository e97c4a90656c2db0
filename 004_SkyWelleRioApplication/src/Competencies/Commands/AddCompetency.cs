/*
 * Validates and adds a new competency to a property, returning the new competency id or the first
 * error found. Handle loads the property and its preferences, then reads cluster-wide preferences.
 * It then calls ValidateCompetency, which calls ValidateProficiencyLevel for each level, which in
 * turn calls ValidateIndicator for each indicator. Any failure at any depth is passed back
 * unchanged and stops the work. Only after validation passes does the handler read the next
 * property-scoped id, build the competency through its factory and add it to the writable
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CSharpFunctionalExtensions;

using MediatR;

using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;


namespace Sky.WelleRio.Application.Competencies.Commands;

/// <summary>
/// Static holder that keeps the command and its handler together under one name.
/// </summary>
public static class AddCompetency
{

    /// <summary>
    /// Input for adding a competency. A successful result carries the new competency id as an int.
    /// </summary>
    public sealed class Command : ICommand<Result<int, Error>>
    {
        private Command(Id propertyId, Id categoryId, string competencyName, List<ProficiencyLevelInfo> proficiencyLevels, string competencyNameAlternate, string description, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            CategoryId = categoryId;
            CompetencyName = competencyName;
            CompetencyNameAlternate = competencyNameAlternate;
            Description = description;
            ProficiencyLevels = proficiencyLevels;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public Id CategoryId { get; private set; }
        public string CompetencyName { get; private set; }
        public string CompetencyNameAlternate { get; private set; }
        public string Description { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public List<ProficiencyLevelInfo> ProficiencyLevels { get; private set; }

        /// <summary>
        /// The constructor is private, so this factory is the only way to build a Command. It
        /// copies the values as given and validates nothing; all checks happen in the handler.
        /// </summary>
        public static Command Create(Id propertyId, Id categoryId, string competencyName, List<ProficiencyLevelInfo> proficiencyLevels, string competencyNameAlternate, string description, bool displayAlternateNames) => new Command(propertyId, categoryId, competencyName, proficiencyLevels, competencyNameAlternate, description, displayAlternateNames);
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
    {
        /// <summary>
        /// Writes go through _competencyRepo, while duplicate-name checks read through
        /// _competencyReadRepo.
        /// </summary>
        private readonly IRepository<Competency> _competencyRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        /// <summary>
        /// Supplies cluster-level preferences; only UseAlternateNames is read here.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<Competency> competencyRepo, IReadOnlyRepository<Competency> competencyReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
            GetClusterPreferences getClusterPreferences, IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo)
        {
            _competencyRepo = competencyRepo;
            _propertyReadRepo = propertyReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
        }

        /// <summary>
        /// The work runs synchronously and each exit returns an already-completed task. The checks
        /// run in this order: property, cluster preferences, property preferences, validation,
        /// factory.
        /// </summary>
        public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;
            // TryFirst takes the first property matching the id. If none matches, the NotFound
            // error carries the id cast to int.
            var property = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
            if (property.HasNoValue)
                return Task.FromResult<Result<int, Error>>(Error.NotFound("Property", "Property", (int)command.PropertyId));

            // A cluster-preference failure is returned as is, before the property's preferences
            // are even examined.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<int, Error>>(clusterPreferences.Error);

            // Weighing method and category use come from the property's preferences.
            var propertyPreferences = property.Value.PropertyPreferences;
            if (propertyPreferences == null)
                return Task.FromResult<Result<int, Error>>(Error.NotFound("PropertyPreferences", "PropertyPreferences", (int)command.PropertyId));

            bool useAlternateNames = clusterPreferences.Value.UseAlternateNames;
            // Alternate names are displayed only when the command asks for it and the cluster
            // allows them. For example, a command value of true with cluster UseAlternateNames
            // false gives false. The flag only picks which level name appears in indicator errors.
            bool displayAlternateNames = command.DisplayAlternateNames && useAlternateNames;

            // Validation runs before GetNextId, so invalid input never reaches id generation or
            // the factory.
            var validation = ValidateCompetency(command, useAlternateNames, displayAlternateNames, propertyPreferences);
            if (validation.IsFailure)
                return Task.FromResult<Result<int, Error>>(validation.Error);

            // Competency ids are numbered within the property.
            var competencyId = _competencyRepo.GetNextId(c => c.CompetencyId, c => c.PropertyId == command.PropertyId);
            // The factory receives the cluster flag useAlternateNames, not displayAlternateNames.
            // It also gets the weighing method and category setting from the property preferences,
            // and it can still reject the data.
            var competency = Competency.Factory.Create(command.PropertyId, command.CategoryId, competencyId, command.CompetencyName,
                command.ProficiencyLevels, command.CompetencyNameAlternate, command.Description,
                propertyPreferences.WeighingMethodId, useAlternateNames, propertyPreferences.UseCompetencyCategory);
            if (competency.IsFailure)
                return Task.FromResult<Result<int, Error>>(competency.Error);

            // Only the repository Add happens here; the returned value is the id computed above.
            _competencyRepo.Add(competency.Value);

            return Task.FromResult(Result.Success<int, Error>(competencyId.Value));
        }

        /// <summary>
        /// Checks run in a fixed order: the category rule, duplicate name, alternate name,
        /// duplicate level ids, then each level. Errors convert implicitly to a failed Result and
        /// true to a success, so the first failing check decides the outcome.
        /// </summary>
        private Result<bool, Error> ValidateCompetency(Command command, bool useAlternateNames, bool displayAlternateNames, PropertyPreferences propertyPreferences)
        {
            // The same property-scoped specification serves both duplicate-name queries below.
            var specification = new CompetencyByPropertySpecification(command.PropertyId);

            // Check CategoryRequirement
            if (propertyPreferences.UseCompetencyCategory)
            {
                // When the property uses categories, a category id is mandatory.
                if (command.CategoryId == null)
                {
                    return Error.ValueRequired(nameof(command.CategoryId), nameof(command.CategoryId));
                }

                // The category must belong to this same property; a matching id under another
                // property does not count.
                var categoryExist = _competencyCategoryReadRepo.GetAll()
                    .Any(c => c.PropertyId == command.PropertyId && c.CategoryId == command.CategoryId);

                if (!categoryExist)
                {
                    return Error.NotFound(nameof(CompetencyCategory), nameof(CompetencyCategory), command.CategoryId);
                }
            }
            else
            {
                // When categories are off, supplying any category id is an error rather than being
                // ignored.
                if (command.CategoryId != null)
                {
                    return CompetencyCategory.CategoryMustBeNull();
                }
            }

            //check duplication in competency name
          
            var competencyNameDublicate = _competencyReadRepo.Find(specification).Any(c => c.CompetencyName.ToLower() == command.CompetencyName.Trim().ToLower());

            if (competencyNameDublicate)
                return Error.ValueAlreadyExist(nameof(command.CompetencyName), nameof(command.CompetencyName), command.CompetencyName);

            //check duplication in competency alternate name
            if (useAlternateNames)
            {
                // With alternate names enabled, an empty or whitespace-only alternate name is
                // rejected as missing. Stored competencies with a null alternate name are skipped
                // in the comparison.
                if (!string.IsNullOrWhiteSpace(command.CompetencyNameAlternate))
                {
                    var competencyNameAlternateDublicate = _competencyReadRepo.Find(specification).Any(c => c.CompetencyNameAlternate != null && c.CompetencyNameAlternate.ToLower() == command.CompetencyNameAlternate.Trim().ToLower());

                    if (competencyNameAlternateDublicate)
                        return Error.ValueAlreadyExist(nameof(command.CompetencyNameAlternate), nameof(command.CompetencyNameAlternate), command.CompetencyNameAlternate);

                }
                else
                {
                    return Error.ValueRequired(nameof(command.CompetencyNameAlternate), nameof(command.CompetencyNameAlternate));

                }
            }

            // Finds the first level id that appears more than once. Levels 1, 2, 1 fail with key 1
            // before any level is looked up.
            var duplicateProficiencyLevel = command.ProficiencyLevels.GroupBy(i => i.ProficiencyLevelId)
                    .FirstOrDefault(g => g.Count() > 1);

            if (duplicateProficiencyLevel != null)
                return Error.ValueAlreadyExist("LevelId", nameof(ProficiencyLevelInfo.ProficiencyLevelId), duplicateProficiencyLevel.Key.ToString());

            // Levels are checked in list order, and the first failing level's error is returned.
            foreach (var levelInfo in command.ProficiencyLevels)
            {
                var result = ValidateProficiencyLevel(command.PropertyId, levelInfo, propertyPreferences, useAlternateNames, displayAlternateNames);

                if (result.IsFailure)
                {
                    return result.Error;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks one level in order: indicators present, level exists, unique numbers, unique
        /// names, numbering 1..n, weight sum, then per-indicator rules.
        /// </summary>
        private Result<bool, Error> ValidateProficiencyLevel(Id propertyId, ProficiencyLevelInfo competencyProficiencyLevel, PropertyPreferences propertyPreferences ,bool useAlternateNames, bool displayAlternateNames)
        {
            // Required total for explicit indicator weights under the Weight weighing method.
            const int TotalWeight = 100;

            // Check proficiency level indicators
            if (competencyProficiencyLevel.Indicators == null || competencyProficiencyLevel.Indicators.Count == 0)
                return CompetencyProficiencyLevel.ProficiencyLevelMustHaveIndicator();

            // The level must exist for the same property; otherwise NotFound reports the requested
            // level id.
            var proficiencyLevelExist = _proficiencyLevelReadRepo.GetAll()
                .Where(c => c.PropertyId == propertyId && c.LevelId == competencyProficiencyLevel.ProficiencyLevelId)
                .TryFirst();
            
            if (proficiencyLevelExist.HasNoValue)
            {
                return Error.NotFound("LevelId", "LevelId", competencyProficiencyLevel.ProficiencyLevelId);

            }

            var proficiencyLevel = proficiencyLevelExist.Value;

            // Determine which proficiency level name to display
            // this name is shown in indacator validation erros
            var displayProficiencyLevelName = displayAlternateNames && !string.IsNullOrWhiteSpace(proficiencyLevel.LevelNameAlternate)
                ? proficiencyLevel.LevelNameAlternate
                : proficiencyLevel.LevelName;

            // Check duplication in indicator order number inside a proficiency level
            var duplicateIndicatorOrderNumber = competencyProficiencyLevel.Indicators
                .GroupBy(i => i.IndicatorNumber)
                .FirstOrDefault(g => g.Count() > 1);

            // The error reports the repeated number together with the display name of the level.
            if (duplicateIndicatorOrderNumber != null)
            {
                var duplicateIndicatorInfo = competencyProficiencyLevel.Indicators
                    .Where(x => (x.IndicatorNumber == duplicateIndicatorOrderNumber.Key)).First();
                return CompetencyIndicator.DuplicateIndicatorError("IndicatorNumber", "IndicatorNumber", duplicateIndicatorInfo.IndicatorNumber, displayProficiencyLevelName);
            };

            // Check duplication in indicatorname inside a proficiency level
            var dublicatedIndicatorName = competencyProficiencyLevel.Indicators
                .GroupBy(i => i.IndicatorName.Trim())
                .FirstOrDefault(g => g.Count() > 1);

            // Unlike competency names, indicator names are trimmed but compared with case
            // sensitivity, so "Lead" and "lead" both pass. The error reports the number of the
            // first indicator holding the repeated name.
            if (dublicatedIndicatorName != null)
            {
                var duplicateIndicatorInfo = competencyProficiencyLevel.Indicators
                    .Where(i => i.IndicatorName.Trim() == dublicatedIndicatorName.Key.ToString()).First();
                return CompetencyIndicator.DuplicateIndicatorError("IndicatorName", "IndicatorName", duplicateIndicatorInfo.IndicatorNumber, displayProficiencyLevelName);
            };

            //Ensure indicator number is not repeated and is in the proper order

            var invalidIndicatorNumber = !competencyProficiencyLevel.Indicators
                .Select(i => i.IndicatorNumber)
                .OrderBy(n => n)
                .Cast<int>()
                .ToList()
                .SequenceEqual(Enumerable.Range(1, competencyProficiencyLevel.Indicators.Count()));

            // The sorted numbers must equal 1..n. Three indicators numbered 2, 1, 3 pass, but 1,
            // 2, 4 fail because 1, 2, 3 is expected. Repeats were already caught above, so this
            // catches gaps and sequences that don't start at 1.
            if (invalidIndicatorNumber)
                return CompetencyIndicator.InvalidIndicatorNumber(displayProficiencyLevelName);

            // sum of indicator weight for one proficiency level should be 100
            
            if (propertyPreferences.WeighingMethodId == (Id)WeighingMethod.Weight &&
                   !competencyProficiencyLevel.HasEqualWeightIndicators)
            {
                // This sum runs before the per-indicator null check. If Weight is a nullable
                // number, a missing weight adds nothing, so 60 and null fail here on the total.
                // Weights 60 and 40 pass because they reach 100.
                var totalWeight = competencyProficiencyLevel.Indicators.Select(x => x.Weight).Sum();

                if (totalWeight != TotalWeight)
                {
                    return CompetencyIndicator.InvalidWeightSummation(displayProficiencyLevelName);
                }
            }

            // validate indicator infos
            foreach (var indicator in competencyProficiencyLevel.Indicators)
            {
                // validate weight
                if (!competencyProficiencyLevel.HasEqualWeightIndicators && indicator.Weight is null)
                {
                    // A weight is required whenever equal weights are off, whatever the weighing
                    // method.
                    return Error.ValueRequired(nameof(indicator.Weight), nameof(indicator.Weight));
                }

                // if indicators have eqaul weight, then they all should have weight = null
                if (competencyProficiencyLevel.HasEqualWeightIndicators && indicator.Weight is not null)
                {
                    // With equal weights on, every indicator must leave its weight null.
                    return CompetencyIndicator.WeightShouldBeNullWhenHasEqualWeightTrue();
                }

                // The whole indicator list is passed in so ValidateIndicator can look for
                // alternate-name duplicates across the level.
                var indicatorResult = ValidateIndicator(competencyProficiencyLevel.Indicators, indicator, useAlternateNames, displayProficiencyLevelName);

                if (indicatorResult.IsFailure)
                {
                    return indicatorResult.Error;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks alternate names only, and only when the cluster enables them. The duplicate
        /// search covers every indicator in the list, so it returns the same error for whichever
        /// indicator the caller happens to be checking. Comparison trims and lowercases; indicators
        /// with a null alternate name are left out of the grouping.
        /// </summary>
        private Result<bool, Error> ValidateIndicator(List<CompetencyIndicatorInfo> indicators, CompetencyIndicatorInfo indicatorInfo, bool useAlternateNames, string levelName)
        {
            if (useAlternateNames)
            {
                if (!string.IsNullOrWhiteSpace(indicatorInfo.IndicatorNameAlternate))
                {
                    var indicatorNamesAlternate = indicators
                        .Where(x => x.IndicatorNameAlternate != null)
                        .GroupBy(i => i.IndicatorNameAlternate.Trim().ToLower())
                        .FirstOrDefault(g => g.Count() > 1);

                    if (indicatorNamesAlternate != null)
                    {
                        var dublicatedInfo = indicators
                            .Where(x => x.IndicatorNameAlternate != null && x.IndicatorNameAlternate.Trim().ToLower() == indicatorNamesAlternate.Key).First();

                        return CompetencyIndicator.DuplicateIndicatorError(nameof(dublicatedInfo.IndicatorNameAlternate), nameof(dublicatedInfo.IndicatorNameAlternate), dublicatedInfo.IndicatorNumber, levelName);
                    }
                }
                else
                {
                    // A missing alternate name is reported together with the level's display name.
                    // Because the caller loops in order, an earlier indicator with no alternate
                    // name fails before a later duplicate is reached.
                    return CompetencyIndicator.ValueRequired(nameof(indicatorInfo.IndicatorNameAlternate), nameof(indicatorInfo.IndicatorNameAlternate), levelName);

                }
            }

            // No alternate-name problem was found for this indicator, or alternate names are off.
            return true;
        }

    }
}
