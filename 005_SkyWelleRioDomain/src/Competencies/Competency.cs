/*
 * Models a competency as an aggregate that owns its proficiency levels and keeps them consistent.
 * Factory.Create checks the name, the optional alternate name and category, and rejects an empty
 * or repeated set of level ids. It then builds each CompetencyProficiencyLevel through that type's
 * own factory before the competency itself exists. Later changes go through UpdateMainInfo,
 * AddProficiencyLevel and the delete methods, which return Result failures instead of throwing.
 * The useAlternateNames and useCompetencyCategory flags are passed in on each call and decide
 * which optional fields are required and written.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Competencies
{
    /// <summary>
    /// Proficiency levels can be changed only through this class's methods, because the backing
    /// list is private and the public property hands out a copy.
    /// </summary>
    public class Competency : AggregateRoot
    {
        /// <summary>
        /// Called only by Factory.Create after validation has passed; it copies the supplied levels
        /// into the owned list.
        /// </summary>
        private Competency(Id propertyId,
                         Id competencyId,
                         string competencyName,
                         List<CompetencyProficiencyLevel> competencyProficiencyLevels)
        {
            PropertyId = propertyId;
            CompetencyId = competencyId;
            CompetencyName = competencyName;
            this.competencyProficiencyLevels.AddRange(competencyProficiencyLevels);
        }

        /// <summary>
        /// Parameterless constructor for code that builds the object without arguments, such as a
        /// persistence layer; it leaves the required members unset.
        /// </summary>
        private Competency() { }

        public Id PropertyId { get; private set; } = null!;
        /// <summary>
        /// Stays unset unless the category flag is on at creation or update, or LinkWithCategory is
        /// called.
        /// </summary>
        public Id CategoryId { get; private set; } = null!;
        public Id CompetencyId { get; private set; } = null!;

        [MaxLength(80)]
        public string CompetencyName { get; private set; } = null!;

        [MaxLength(80)]
        public string? CompetencyNameAlternate { get; private set; }

        public bool IsActive { get; private set; } = true;

        [MaxLength(250)]
        public string? Description { get; private set; }

        private readonly List<CompetencyProficiencyLevel> competencyProficiencyLevels = new();

        /// <summary>
        /// ToList returns a new list on each read, so callers cannot add or remove levels behind
        /// the aggregate's checks.
        /// </summary>
        public virtual IReadOnlyList<CompetencyProficiencyLevel> CompetencyProficiencyLevels => competencyProficiencyLevels.ToList();

        /// <summary>
        /// Every check runs before any field is written, so a failure leaves the competency
        /// unchanged. When useAlternateNames is false the stored alternate name is kept, and when
        /// useCompetencyCategory is false CategoryId is kept. Description is always replaced, and a
        /// blank value clears it.
        /// </summary>
        public Result<bool, Error> UpdateMainInfo(string competencyName,
                                                  Id categoryId,
                                                  string competencyNameAlternate,
                                                  string? description,
                                                  bool useAlternateNames,
                                                  bool useCompetencyCategory)
        {
            if (string.IsNullOrWhiteSpace(competencyName))
                return Error.ValueRequired("CompetencyName", "CompetencyName");

            else if (useCompetencyCategory && categoryId == null)
                return Error.ValueRequired("CompetencyCategory", "CompetencyCategory");

            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(competencyNameAlternate))
                    return Error.ValueRequired("CompetencyNameAlternate", "CompetencyNameAlternate");
                CompetencyNameAlternate = competencyNameAlternate.Trim();
            }
            CompetencyName = competencyName;
            if (useCompetencyCategory)
                CategoryId = categoryId;
            Description = string.IsNullOrWhiteSpace(description) ? null : description.Trim();
            return true;
        }

        /// <summary>
        /// Rejects a level id that is already present, then builds the level with this competency's
        /// own PropertyId and CompetencyId. The level is added only if its factory succeeds.
        /// </summary>
        public Result<bool, Error> AddProficiencyLevel(ProficiencyLevelInfo proficiencyLevelInfo,
                                                       bool useAlternateNames,
                                                       Id weighingMethodId)
        {
            var proficiencyLevelExist = competencyProficiencyLevels.Any(x => x.ProficiencyLevelId == proficiencyLevelInfo.ProficiencyLevelId);
            if (proficiencyLevelExist)
                return Error.ValueAlreadyExist("ProficiencyLevel", "ProficiencyLevel", proficiencyLevelInfo.ProficiencyLevelId.ToString());
            Result<CompetencyProficiencyLevel, Error> addResult = CompetencyProficiencyLevel.Factory.Create(
                PropertyId, CompetencyId, proficiencyLevelInfo, weighingMethodId, useAlternateNames);
            if (addResult.IsFailure) return addResult.Error;

            competencyProficiencyLevels.Add(addResult.Value);
            return true;
        }

        /// <summary>
        /// Clears each level's indicators first and then empties the list. Unlike
        /// DeleteProficiencyLevel, it returns nothing, so no error is reported when no levels
        /// remain.
        /// </summary>
        public void DeleteProficiencyLevels()
        {
            foreach (var proficiencyLevel in competencyProficiencyLevels)
                proficiencyLevel.DeleteLevelIndicators();

            competencyProficiencyLevels.Clear();
        }

        public static class Factory
        {
            public static Result<Competency, Error> Create(Id propertyId,
                                                           Id categoryId,
                                                           Id competencyId,
                                                           string competencyName,
                                                           List<ProficiencyLevelInfo> proficiencyLevelsInfo,
                                                           string competencyNameAlternate,
                                                           string? description,
                                                           Id weighingMethodId,
                                                           bool useAlternateNames,
                                                           bool useCompetencyCategory)
            {
                // The checks run in this order and the first failure is returned, so an empty
                // level list is reported even when the name is also missing.
                if (proficiencyLevelsInfo.Count == 0)
                    return CompetencyMustHaveProficiencyLevels();

                else if (string.IsNullOrWhiteSpace(competencyName))
                    return Error.ValueRequired("CompetencyName", "CompetencyName");

                else if (useAlternateNames && string.IsNullOrWhiteSpace(competencyNameAlternate))
                    return Error.ValueRequired("CompetencyNameAlternate", "CompetencyNameAlternate");

                else if (useCompetencyCategory && categoryId == null)
                    return Error.ValueRequired("CompetencyCategory", "CompetencyCategory");

                // Groups the level infos by id and takes the first group with more than one entry.
                // For ids A, B, A the group for A has two entries, so A is reported.
                var repeatedValues = proficiencyLevelsInfo.GroupBy(i => i.ProficiencyLevelId).FirstOrDefault(g => g.Count() > 1);

                if (repeatedValues != null)
                    return Error.ValueAlreadyExist("ProficiencyLevelId", "ProficiencyLevelId", repeatedValues.Key.ToString());

                var proficiencyLevels = new List<CompetencyProficiencyLevel>();
                // Every level is built before the competency exists. The first level whose factory
                // fails ends the whole creation with that level's error.
                foreach (var proficiencyLevelInfo in proficiencyLevelsInfo)
                {
                    Result<CompetencyProficiencyLevel, Error> addResult = CompetencyProficiencyLevel.Factory.Create(propertyId,
                                                                                                                    competencyId,
                                                                                                                    proficiencyLevelInfo,
                                                                                                                    weighingMethodId,
                                                                                                                    useAlternateNames);
                    if (addResult.IsFailure) return addResult.Error;
                    proficiencyLevels.Add(addResult.Value);
                }

                var result = new Competency(propertyId, competencyId, competencyName, proficiencyLevels);
                result.Description = string.IsNullOrWhiteSpace(description) ? null : description.Trim();
                result.IsActive = true;
                // The alternate name is stored trimmed only when the flag is on. With the flag off
                // it stays null, even if a value was passed.
                if (useAlternateNames) result.CompetencyNameAlternate = string.IsNullOrWhiteSpace(competencyNameAlternate) ? null : competencyNameAlternate.Trim();
                if (useCompetencyCategory) result.CategoryId = categoryId;
                return result;
            }
        }

        /// <summary>
        /// Writes the category id directly, without the useCompetencyCategory rule that
        /// UpdateMainInfo applies.
        /// </summary>
        public void LinkWithCategory(Id categoryId) => CategoryId = categoryId;

        /// <summary>
        /// Finds the level by id and returns NotFound when it is absent. Otherwise it clears the
        /// level's indicators and removes it, and the at-least-one-level rule is checked on the
        /// list that remains after the removal.
        /// </summary>
        public Result<bool, Error> DeleteProficiencyLevel(Id proficiencyLevelId)
        {
            var proficiencyLevel = competencyProficiencyLevels.Where(x => x.ProficiencyLevelId == proficiencyLevelId).TryFirst();
            if (proficiencyLevel.HasNoValue)
                return Error.NotFound("ProficiencyLevel", proficiencyLevelId.ToString());
            proficiencyLevel.Value.DeleteLevelIndicators();
            competencyProficiencyLevels.Remove(proficiencyLevel.Value);

            if (competencyProficiencyLevels.Count == 0) return CompetencyMustHaveProficiencyLevels();
            else return true;
        }

        /// <summary>
        /// Shared error for the rule that a competency keeps at least one proficiency level;
        /// creation and single-level deletion both use it.
        /// </summary>
        public static Error CompetencyMustHaveProficiencyLevels() =>
          new Error("Competency", "Competency must have at least one proficiency level");
    }
}
