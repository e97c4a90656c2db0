/*
 * Carries a snapshot of a proficiency level: its identifier, active and equal-weight flags, an
 * entity state and its competency indicators. Instances are built only through Create, which wraps
 * the new object in a Result.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Domain.Competencies {
    /// <summary>
    /// Value object whose equality rests on the level id, its flags and its state; the indicators
    /// take no part.
    /// </summary>
    public class ProficiencyLevelInfo : ValueObject 
    {
        private ProficiencyLevelInfo( Id proficiencyLevelId, bool hasEqualWeightIndicators, bool isActive, EntityState entityState, List<CompetencyIndicatorInfo> indicators)
        {
          
            ProficiencyLevelId = proficiencyLevelId;
            HasEqualWeightIndicators = hasEqualWeightIndicators;
            IsActive = isActive;
            // The list is stored by reference, so later changes the caller makes to it show
            // through Indicators.
            Indicators = indicators;
            EntityState = entityState;
        }

        public Id ProficiencyLevelId { get; private set; }
        public bool HasEqualWeightIndicators { get; private set; }
        public bool IsActive { get; private set; }
        public EntityState EntityState { get; private set; }
      
        public List<CompetencyIndicatorInfo> Indicators { get; private set; }

        /// <summary>
        /// Every call returns a success result, because the object converts implicitly to Result
        /// and no input is checked.
        /// </summary>
        public static Result<ProficiencyLevelInfo, Error> Create(
              Id proficiencyLevelId, bool hasEqualWeightIndicators, bool isActive, EntityState entityState,List<CompetencyIndicatorInfo> indicators)
        {
            return new ProficiencyLevelInfo( proficiencyLevelId, hasEqualWeightIndicators, isActive, entityState, indicators);            
        }

        /// <summary>
        /// Each component must be IComparable, which the bools and the enum are. Adding a property
        /// to this sequence changes which instances compare equal.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {            
            yield return ProficiencyLevelId;
            yield return HasEqualWeightIndicators;
            yield return IsActive;
            yield return EntityState;
        }

    }
}
