/*
 * Holds the indicators of one proficiency level within a competency and keeps their numbering,
 * names and weights consistent. Factory.Create first validates a ProficiencyLevelInfo. It then
 * builds one CompetencyIndicator per info in IndicatorNumber order, with ids from 1, and spreads
 * equal weights when the level uses them. UpdateLevelIndicators applies a batch of
 * CompetencyIndicatorInfo changes by EntityState: deletes, then updates, then adds. It then
 * recomputes equal weights and only after that validates the whole set. Validation failures come
 * back as an Error inside a Result, and the private indicators list is the state every step
 * shares.
 */
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;

namespace Sky.WelleRio.Domain.Competencies
{
    /// <summary>
    /// Outside code can read the indicators but can change them only through the methods below.
    /// </summary>
    public class CompetencyProficiencyLevel : Entity
    {
        public Id PropertyId { get; private set; } = null;
        public Id CompetencyId { get; private set; } = null;
        public Id ProficiencyLevelId { get; private set; } = null;

        public Id PassingScoreScaleId { get; private set; }
        public Score PassingScore { get; private set; }
        public bool HasEqualWeightIndicators { get; private set; } = false;

        public bool IsActive { get; private set; } = true;
        /// <summary>
        /// Backing list in insertion order; AssignEqualWeightsIndicicators relies on this order to
        /// give the rounding remainder to the last entry.
        /// </summary>
        private readonly List<CompetencyIndicator> indicators = new List<CompetencyIndicator>();


        /// <summary>
        /// Takes ProficiencyLevelId, the equal-weight flag and IsActive from the info; the
        /// indicators passed in are already built by Factory.Create.
        /// </summary>
        private CompetencyProficiencyLevel(Id propertyId, Id competencyId, ProficiencyLevelInfo proficiencyLevelInfo, List<CompetencyIndicator> competencyIndicators)
        {
            PropertyId = propertyId;
            CompetencyId = competencyId;
            ProficiencyLevelId = proficiencyLevelInfo.ProficiencyLevelId;
            HasEqualWeightIndicators = proficiencyLevelInfo.HasEqualWeightIndicators;
            IsActive = proficiencyLevelInfo.IsActive;
            indicators.AddRange(competencyIndicators);
        }
        private CompetencyProficiencyLevel() { }

        /// <summary>
        /// Returns a new list on every read, so callers cannot change the level. It also lets the
        /// delete loop in UpdateLevelIndicators search it while removing from the backing list.
        /// </summary>
        public virtual IReadOnlyList<CompetencyIndicator> Indicators => indicators.ToList();

        /// <summary>
        /// New ids continue from the highest existing id, not from the count: ids 1, 2 and 5 give
        /// 6. A null maximum starts the numbering at 1.
        /// </summary>
        private Id GetNewIndicatorId()
        {
            Id maximum = Indicators.Select(x => x.IndicatorId).Max();
            return maximum == null ? Id.Of(1) : Id.Of((int)maximum + 1);
        }
        /// <summary>
        /// Copies only the equal-weight flag; existing weights stay as they are until
        /// UpdateLevelIndicators runs AssignEqualWeightsIndicicators.
        /// </summary>
        public void UpdateMainInfo(ProficiencyLevelInfo proficiencyLevelInfo)
        {
            HasEqualWeightIndicators = proficiencyLevelInfo.HasEqualWeightIndicators;
        }
        public void Activate()
        {
            IsActive = true;
        }
        public void Deactivate()
        {
            IsActive = false;
        }

        /// <summary>
        /// Applies the batch in three passes (deleted, updated, then added), so deleted entries are
        /// gone before updates look up ids and new ids are taken after removals. The first failure
        /// returns at once, and removals and updates already made are not undone. After the passes
        /// the whole set is checked: numbers must form 1..n, names and alternate names must be
        /// unique ignoring case and surrounding spaces, weights must sum to 100 under the Weight
        /// method, and every indicator needs an alternate name when useAlternateNames is set.
        /// </summary>
        public Result<bool, Error> UpdateLevelIndicators(List<CompetencyIndicatorInfo> competencyIndicatorsInfo, bool useAlternateNames, Id weighingMethodId)
        {
            foreach (CompetencyIndicatorInfo competencyIndicatorInfo in competencyIndicatorsInfo.Where(x => x.EntityState == EntityState.Deleted))
            {
                // An info without an IndicatorId never matches and so reaches the NotFound branch,
                // just like an unknown id.
                Maybe<CompetencyIndicator> existIndicator = Indicators.Where(x => competencyIndicatorInfo.IndicatorId != null && x.IndicatorId == competencyIndicatorInfo.IndicatorId).TryFirst();
                if (existIndicator.HasNoValue)
                    return Error.NotFound("CompetencyIndicator", "CompetencyIndicator", (int)competencyIndicatorInfo.IndicatorId);

                indicators.Remove(existIndicator.Value);
            }

            foreach (CompetencyIndicatorInfo competencyIndicatorInfo in competencyIndicatorsInfo.Where(x => x.EntityState == EntityState.Updated))
            {
                Maybe<CompetencyIndicator> oldIndicator = Indicators.Where(x => competencyIndicatorInfo.IndicatorId != null && x.IndicatorId == competencyIndicatorInfo.IndicatorId).TryFirst();
                if (oldIndicator.HasNoValue)
                    return Error.NotFound("CompetencyIndicator", "CompetencyIndicator", (int)competencyIndicatorInfo.IndicatorId);

                // With equal weights the caller must leave Weight null, because
                // AssignEqualWeightsIndicicators overwrites every weight after the passes.
                if (HasEqualWeightIndicators && competencyIndicatorInfo.Weight != null)
                    return CompetencyIndicator.WeightShouldBeNullWhenHasEqualWeightTrue();

                if (!HasEqualWeightIndicators)
                {
                    Result<bool, Error> resultUpdateWeigh = oldIndicator.Value.UpdateWeight((decimal)competencyIndicatorInfo.Weight);
                    if (resultUpdateWeigh.IsFailure)
                        return resultUpdateWeigh.Error;
                }

                Result<bool, Error> resultUpdateMainInfo = oldIndicator.Value.UpdateMainInfo(competencyIndicatorInfo, useAlternateNames);
                if (resultUpdateMainInfo.IsFailure)
                    return resultUpdateMainInfo.Error;
            }

            foreach (CompetencyIndicatorInfo competencyIndicatorInfo in competencyIndicatorsInfo.Where(x => x.EntityState == EntityState.Added))
            {
                Result<bool, Error> resultAdd = AddLevelIndicator(competencyIndicatorInfo, weighingMethodId, useAlternateNames);
                if (resultAdd.IsFailure)
                    return resultAdd.Error;
            }


            // Re-spreads the weights over the final count, replacing the provisional weight each
            // added indicator received.
            if (HasEqualWeightIndicators)
                AssignEqualWeightsIndicicators(weighingMethodId);

            // The sorted numbers must equal 1..Count: {3, 1, 2} passes, while {1, 2, 4} and {1, 1,
            // 2} fail.
            bool hasSameNumberIndicator = Indicators.Select(i => i.IndicatorNumber).ToList().OrderBy(n => n).Cast<int>().SequenceEqual(Enumerable.Range(1, Indicators.Count()));
            if (!hasSameNumberIndicator)
                return CompetencyIndicator.InvalidIndicatorNumber(ProficiencyLevelId.ToString());


            // Names are compared after Trim and ToLower, so " Speed" and "speed" collide. The
            // error reports the number of the first indicator carrying that name.
            IGrouping<string, CompetencyIndicator> dublicatedIndicatorName = Indicators.GroupBy(i => i.IndicatorName.Trim().ToLower()).FirstOrDefault(g => g.Count() > 1);
            if (dublicatedIndicatorName != null)
            {
                int dublicatedIndicatorNumber = Indicators.Where(i => i.IndicatorName.Trim().ToLower() == dublicatedIndicatorName.Key.Trim().ToLower()).FirstOrDefault().IndicatorNumber;
                return CompetencyIndicator.DuplicateIndicatorError("IndicatorName", "IndicatorName", dublicatedIndicatorNumber, ProficiencyLevelId.ToString());
            }

            // Indicators without an alternate name are skipped here; missing alternate names are
            // caught by the check below when useAlternateNames is set.
            dublicatedIndicatorName = Indicators.Where(i => i.IndicatorNameAlternate != null).GroupBy(i => i.IndicatorNameAlternate.Trim().ToLower()).FirstOrDefault(g => g.Count() > 1);
            if (dublicatedIndicatorName != null)
            {
                int dublicatedIndicatorNumber = Indicators.Where(i => i.IndicatorNameAlternate != null && i.IndicatorNameAlternate.Trim().ToLower() == dublicatedIndicatorName.Key.Trim().ToLower()).FirstOrDefault().IndicatorNumber;
                return CompetencyIndicator.DuplicateIndicatorError("IndicatorNameAlternate", "IndicatorNameAlternate", dublicatedIndicatorNumber, ProficiencyLevelId.ToString());
            }


            // Rounding to a whole number lets rounded shares pass: 33.33, 33.33 and 33.34 sum to
            // exactly 100, and a total of 99.99 also rounds to 100.
            if (weighingMethodId == (Id)WeighingMethod.Weight)
            {
                decimal totalWeight = indicators.Sum(x => x.Weight);
                if (Math.Round(totalWeight) != 100)
                    return CompetencyIndicator.InvalidWeightSummation(ProficiencyLevelId.ToString());
            }

            if (indicators.Any(x => x.IndicatorNameAlternate == null) && useAlternateNames)
                return CompetencyIndicator.ValueRequired("IndicatorNameAlternate", "IndicatorNameAlternate", ProficiencyLevelId.ToString());

            return true;
        }

        public void DeleteLevelIndicators()
        {
            indicators.Clear();
        }

        /// <summary>
        /// Gives every indicator the same weight, and returns false without changes when the level
        /// does not use equal weights. Under Share each indicator gets 1. Otherwise the rounding
        /// remainder goes to the last indicator: for 3 indicators the weight is 33.33, and 100
        /// minus 99.99 leaves 0.01, so the last one gets 33.34.
        /// </summary>
        private Result<bool, Error> AssignEqualWeightsIndicicators(Id weighingMethodId)
        {
            if (!HasEqualWeightIndicators)
                return false;

            int countOfIndicators = indicators.Count;
            decimal weight = CalculateEqualWeightValue(weighingMethodId, indicators.Count);
            var remainWeight = 100 - Math.Round(weight * indicators.Count, 2);
            for (int i = 0; i < countOfIndicators; i++)
            {
                if (weighingMethodId == (Id)WeighingMethod.Share)
                {
                    indicators[i].UpdateWeight(weight);
                    continue;
                }

                if (i == countOfIndicators - 1 && remainWeight != 0)
                    indicators[i].UpdateWeight(weight + remainWeight);
                else
                    indicators[i].UpdateWeight(weight);
            }
            return true;
        }

        /// <summary>
        /// Builds one indicator with the next id and appends it. Under equal weights its weight is
        /// computed from the count before the add (with 2 existing under Weight, 50). That value is
        /// provisional until AssignEqualWeightsIndicicators runs.
        /// </summary>
        private Result<bool, Error> AddLevelIndicator(CompetencyIndicatorInfo indicatorInfo, Id weighingMethodId, bool useAlternateNames)
        {
            if (HasEqualWeightIndicators && indicatorInfo.Weight != null)
                return CompetencyIndicator.WeightShouldBeNullWhenHasEqualWeightTrue();

            decimal indicatorWeight = 1;

            if (HasEqualWeightIndicators)
                indicatorWeight = CalculateEqualWeightValue(weighingMethodId, indicators.Count);

            Result<CompetencyIndicator, Error> resultCreateIndictor = CompetencyIndicator.Factory.Create(PropertyId, GetNewIndicatorId(), CompetencyId, ProficiencyLevelId, indicatorInfo, HasEqualWeightIndicators == true ? indicatorWeight : (decimal)indicatorInfo.Weight, useAlternateNames);
            if (resultCreateIndictor.IsFailure)
                return resultCreateIndictor.Error;

            indicators.Add(resultCreateIndictor.Value);
            return true;
        }

        /// <summary>
        /// Returns the per-indicator share: 100 when the count is zero, 100 divided by the count
        /// and rounded to 2 decimals under Weight (16.67 for 6), and 1 under Share or any other
        /// method.
        /// </summary>
        private static decimal CalculateEqualWeightValue(Id weighingMethodId, int countOfIndicators)
        {
            if (countOfIndicators == 0)
                return 100;

            decimal weight = 1;

            if (weighingMethodId == (Id)WeighingMethod.Weight)
                weight = Math.Round(100 / (decimal)countOfIndicators, 2);
            else if (weighingMethodId == (Id)WeighingMethod.Share)
                weight = 1;
            return weight;
        }

        /// <summary>
        /// Checks a new level's infos before any indicator is built. It requires at least one
        /// indicator, explicit weights summing to exactly 100 under Weight, unique trimmed names,
        /// numbers forming 1..n, and unique alternate names when useAlternateNames is set. Names
        /// are matched case-sensitively here, unlike in UpdateLevelIndicators, and Sum skips null
        /// weights.
        /// </summary>
        private static Result<bool, Error> VaildateAddProficiencyLevel(ProficiencyLevelInfo proficiencyLevelInfo, bool useAlternateNames, Id weighingMethodId)
        {
            int total = 100;

            if (proficiencyLevelInfo.Indicators == null || proficiencyLevelInfo.Indicators.Count == 0)
                return ProficiencyLevelMustHaveIndicator();

            if (weighingMethodId == (Id)WeighingMethod.Weight && !proficiencyLevelInfo.HasEqualWeightIndicators)
            {
                decimal? totalWeight = proficiencyLevelInfo.Indicators.Sum(x => x.Weight);
                if (totalWeight != total)
                    return CompetencyIndicator.InvalidWeightSummation(proficiencyLevelInfo.ProficiencyLevelId.ToString());
            }

            IGrouping<string, CompetencyIndicatorInfo> dublicatedIndicatorName = proficiencyLevelInfo.Indicators.GroupBy(i => i.IndicatorName.Trim()).FirstOrDefault(g => g.Count() > 1);
            if (dublicatedIndicatorName != null)
            {
                CompetencyIndicatorInfo indicatorInfo = proficiencyLevelInfo.Indicators.Where(x => x.IndicatorName.Trim() == dublicatedIndicatorName.Key).FirstOrDefault();
                if (dublicatedIndicatorName != null)
                    return CompetencyIndicator.DuplicateIndicatorError("IndicatorName", "IndicatorName", indicatorInfo.IndicatorNumber, proficiencyLevelInfo.ProficiencyLevelId.ToString());
            }

            bool hasSameNumberIndicator = proficiencyLevelInfo.Indicators.Select(i => i.IndicatorNumber).ToList().OrderBy(n => n).Cast<int>().SequenceEqual(Enumerable.Range(1, proficiencyLevelInfo.Indicators.Count()));
            if (!hasSameNumberIndicator)
                return CompetencyIndicator.InvalidIndicatorNumber(proficiencyLevelInfo.ProficiencyLevelId.ToString());

            if (useAlternateNames)
            {
                dublicatedIndicatorName = proficiencyLevelInfo.Indicators.Where(x => x.IndicatorNameAlternate != null).GroupBy(i => i.IndicatorNameAlternate.Trim()).FirstOrDefault(g => g.Count() > 1);
                if (dublicatedIndicatorName != null)
                {
                    CompetencyIndicatorInfo indicatorInfo = proficiencyLevelInfo.Indicators.Where(x => x.IndicatorNameAlternate != null && x.IndicatorNameAlternate.Trim() == dublicatedIndicatorName.Key).FirstOrDefault();
                    if (dublicatedIndicatorName != null)
                        return CompetencyIndicator.DuplicateIndicatorError("IndicatorNameAlternate", "IndicatorNameAlternate", indicatorInfo.IndicatorNumber, proficiencyLevelInfo.ProficiencyLevelId.ToString());
                }

            }

            return true;
        }

        public static Error ProficiencyLevelMustHaveIndicator()
        {
            return new Error("ProficiencyLevel", "Competency proficiency level must have at least one competency indicator");
        }
        #region Factory
        public static class Factory
        {
            /// <summary>
            /// Validation runs first, so the loop can rely on numbers 1..n. Indicators are created
            /// in number order with ids counting from 1, so each initial id equals its number.
            /// </summary>
            public static Result<CompetencyProficiencyLevel, Error> Create(Id propertyId, Id competencyId, ProficiencyLevelInfo proficiencyLevelInfo, Id weighingMethodId, bool useAlternateNames)
            {
                Result<bool, Error> resultValidateProficiencyLevel = VaildateAddProficiencyLevel(proficiencyLevelInfo, useAlternateNames, weighingMethodId);
                if (resultValidateProficiencyLevel.IsFailure)
                    return resultValidateProficiencyLevel.Error;

                decimal indicatorWeight = 1;
                // Computed once from the full count; AssignEqualWeightsIndicicators, run after
                // construction, then adds the rounding remainder to the last indicator.
                if (proficiencyLevelInfo.HasEqualWeightIndicators)
                    indicatorWeight = CalculateEqualWeightValue(weighingMethodId, proficiencyLevelInfo.Indicators.Count);

                int indicatorCount = 1;
                List<CompetencyIndicator> competencyIndicators = new List<CompetencyIndicator>();
                foreach (CompetencyIndicatorInfo indicatorInfo in proficiencyLevelInfo.Indicators.OrderBy(x => x.IndicatorNumber))
                {
                    if (proficiencyLevelInfo.HasEqualWeightIndicators && indicatorInfo.Weight != null)
                        return CompetencyIndicator.WeightShouldBeNullWhenHasEqualWeightTrue();

                    if (useAlternateNames && indicatorInfo.IndicatorNameAlternate == null)
                        return CompetencyIndicator.ValueRequired("IndicatorNameAlternate", "IndicatorNameAlternate", proficiencyLevelInfo.ProficiencyLevelId.ToString());

                    Result<CompetencyIndicator, Error> resultCreateIndictor = CompetencyIndicator.Factory.Create(propertyId, Id.Of(indicatorCount), competencyId, proficiencyLevelInfo.ProficiencyLevelId, indicatorInfo, proficiencyLevelInfo.HasEqualWeightIndicators == true ? indicatorWeight : (decimal)indicatorInfo.Weight, useAlternateNames);
                    if (resultCreateIndictor.IsFailure)
                        return resultCreateIndictor.Error;

                    competencyIndicators.Add(resultCreateIndictor.Value);
                    indicatorCount++;
                }
                var competencyProficiencyLevel = new CompetencyProficiencyLevel(propertyId, competencyId, proficiencyLevelInfo, competencyIndicators);

                if (competencyProficiencyLevel.HasEqualWeightIndicators)
                    competencyProficiencyLevel.AssignEqualWeightsIndicicators(weighingMethodId);

                return competencyProficiencyLevel;
            }
        }

        #endregion

    }


}
