/*
 * Models one indicator within a competency's proficiency level, holding its number, names, N/A
 * answer flag and weight. Factory.Create checks that the name is present, that the alternate name
 * is present when alternate names are in use, and that the weight has at most two decimal places;
 * it then copies fields from CompetencyIndicatorInfo. Later edits are split three ways:
 * UpdateMainInfo changes the names, number and N/A flag, UpdateWeight changes only the weight, and
 * UpdateIndicatorNumber renumbers without checks. The static error builders describe rules such as
 * indicator weights summing to 100 per level, which this type does not check itself.
 */
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sky.WelleRio.Domain.Competencies
{
    public class CompetencyIndicator : Entity
    {
        private CompetencyIndicator(Id propertyId,
                                    Id indicatorId,
                                    Id competencyId,
                                    Id proficiencyLevelId,
                                    CompetencyIndicatorInfo competencyIndicatorInfo,
                                    decimal weight)
        {
            PropertyId = propertyId;
            IndicatorId = indicatorId;
            CompetencyId = competencyId;
            ProficiencyLevelId = proficiencyLevelId;
            IndicatorNumber = competencyIndicatorInfo.IndicatorNumber;
            IndicatorName = competencyIndicatorInfo.IndicatorName;
            AcceptNAAnswer = competencyIndicatorInfo.AcceptNAAnswer;
            Weight = weight;
        }

        /// <summary>
        /// Parameterless constructor for code that builds the object without arguments; it leaves
        /// the required members unset.
        /// </summary>
        private CompetencyIndicator() { }

        public Id PropertyId { get; private set; } = null!;
        public Id CompetencyId { get; private set; } = null!;
        public Id ProficiencyLevelId { get; private set; } = null!;
        public Id IndicatorId { get; private set; } = null!;
        public int IndicatorNumber { get; private set; }

        [MaxLength(250)]
        public string IndicatorName { get; private set; } = null!;

        [MaxLength(250)]
        public string? IndicatorNameAlternate { get; private set; } = null!;

        public bool AcceptNAAnswer { get; private set; } = false;

        /// <summary>
        /// Stored as decimal(19,2), which matches the two-decimal-place check applied on creation
        /// and in UpdateWeight.
        /// </summary>
        [Column(TypeName = "decimal(19,2)")]
        public decimal Weight { get; private set; }

        /// <summary>
        /// All checks come before the writes, so a failure leaves the indicator unchanged. Weight
        /// is not touched here, and the alternate name is kept when useAlternateNames is false.
        /// </summary>
        public Result<bool, Error> UpdateMainInfo(CompetencyIndicatorInfo competencyIndicator,
                                                  bool useAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(competencyIndicator.IndicatorName))
                return Error.ValueRequired("IndicatorName", "IndicatorName");
            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(competencyIndicator.IndicatorNameAlternate))
                    return Error.ValueRequired("IndicatorNameAlternate");
                IndicatorNameAlternate = string.IsNullOrWhiteSpace(competencyIndicator.IndicatorNameAlternate) ? null : competencyIndicator.IndicatorNameAlternate.Trim();
            }

            IndicatorName = competencyIndicator.IndicatorName;
            AcceptNAAnswer = competencyIndicator.AcceptNAAnswer;
            IndicatorNumber = competencyIndicator.IndicatorNumber;
            return true;
        }

        public Result<bool, Error> UpdateWeight(decimal weight)
        {
            // A value passes only if rounding it to two places leaves it unchanged. For example,
            // 12.34 and 12.5 pass, while 12.345 rounds to a different value and fails.
            if (Math.Round(weight, 2) != weight)
            {
                return InvalidWeightPrecisionException(ProficiencyLevelId, IndicatorNumber);
            }
            Weight = weight;
            return true;
        }

        public void UpdateIndicatorNumber(int indicatorNumber)
        {
            IndicatorNumber = indicatorNumber;
        }

        /// <summary>
        /// Message template with the level name as {0}. The total of 100 appears only in the text
        /// and is not computed in this type.
        /// </summary>
        public static Error InvalidWeightSummation(string levelName)
        {
            return new Error("Weight", "The summation of Indicators' weights should be 100 for Level : {0}",
                new List<ExceptionKeyword> { new(levelName) });
        }

        public static Error InvalidIndicatorNumber(string levelName)
        {
            return new Error("IndicatorNumber", "Invalid Indicator's order in level: {0}",
                new List<ExceptionKeyword> { new(levelName) });
        }

        public static Error ValueRequired(string source, string fieldName, string levelName)
        {
            return new Error(source, "{0} Value is required for level: {1}",
                new List<ExceptionKeyword> { new(fieldName, true), new(levelName) });
        }

        /// <summary>
        /// Placeholders are filled in list order: the field name as {0}, the indicator number as
        /// {1} and the level name as {2}.
        /// </summary>
        public static Error DuplicateIndicatorError(string source, string fieldName, int IndicatorNumber, string levelName)
        {
            return new Error(source, "Duplicate {0} for indicator number : {1} in level: {2}",
                new List<ExceptionKeyword> { new(fieldName, true), new(IndicatorNumber), new(levelName) });
        }

        public static Error WeightShouldBeNullWhenHasEqualWeightTrue()
        {
            return new Error("CompetencyIndicator", "Weight should be null when has equal weight indicator value is true");
        }


        /// <summary>
        /// Unlike the other builders, this one writes the number and level id straight into the
        /// message instead of passing them as keywords.
        /// </summary>
        public static Error InvalidWeightPrecisionException(Id ProficiencyLevelId, int IndicatorNumber)
        {
            return new Error("CompetencyIndicator", $"Weight must have 0 - 2 decimal places, " +
                $"in indicator number : {IndicatorNumber} in level : {ProficiencyLevelId.Value}");
        }


        public static class Factory
        {
            public static Result<CompetencyIndicator, Error> Create(Id propertyId,
                                                     Id indicatorId,
                                                     Id competencyId,
                                                     Id proficiencyLevelId,
                                                     CompetencyIndicatorInfo competencyIndicatorInfo,
                                                     decimal weight,
                                                     bool useAlternateNames)
            {
                // The first failing check wins, so a missing name is reported before any
                // alternate-name or weight problem.
                if (string.IsNullOrWhiteSpace(competencyIndicatorInfo.IndicatorName))
                    return Error.ValueRequired("IndicatorName", "IndicatorName");
                else if (useAlternateNames && string.IsNullOrWhiteSpace(competencyIndicatorInfo.IndicatorNameAlternate))
                    return Error.ValueRequired("IndicatorNameAlternate", "IndicatorNameAlternate");
                else if (Math.Round(weight, 2) != weight)
                {
                    return InvalidWeightPrecisionException(proficiencyLevelId, competencyIndicatorInfo.IndicatorNumber);
                }
                var result = new CompetencyIndicator(propertyId,
                                                     indicatorId,
                                                     competencyId,
                                                     proficiencyLevelId,
                                                     competencyIndicatorInfo,
                                                     weight);
                // Set after construction because the constructor does not copy the alternate name.
                // With the flag off, it keeps its initial value.
                if (useAlternateNames) result.IndicatorNameAlternate = string.IsNullOrWhiteSpace(competencyIndicatorInfo.IndicatorNameAlternate) ? null : competencyIndicatorInfo.IndicatorNameAlternate.Trim();
                return result;
            }
        }
    }
}
