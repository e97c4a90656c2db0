/*
 * Carries the data for one competency indicator as it arrives to create or change a proficiency
 * level: its number, name, optional alternate name, optional weight, whether an NA answer is
 * accepted, and an EntityState that tells the batch what to do with it. The first Create overload
 * is for new indicators, so it marks them Added and sets no IndicatorId. The second also takes an
 * existing id and an explicit state, such as Updated or Deleted.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Competencies
{
    public class CompetencyIndicatorInfo : ValueObject
    {
        public string IndicatorName { get; private set; } = null;
        public string IndicatorNameAlternate { get; private set; } = null;
        private CompetencyIndicatorInfo(int indicatorNumber, string indicatorName, bool acceptNAAnswer, string indicatorNameAlternate, decimal? weight)
        {
            IndicatorNumber = indicatorNumber;
            IndicatorName = indicatorName;
            IndicatorNameAlternate = indicatorNameAlternate;
            Weight = weight;
            AcceptNAAnswer = acceptNAAnswer;
            // New data is always tagged Added, and IndicatorId stays unset.
            EntityState = EntityState.Added;
        }

        private CompetencyIndicatorInfo(Id indicatorId, int indicatorNumber, string indicatorName, bool acceptNAAnswer, string indicatorNameAlternate, decimal? weight, EntityState state)
        {
            IndicatorId = indicatorId;
            IndicatorNumber = indicatorNumber;
            IndicatorName = indicatorName;
            IndicatorNameAlternate = indicatorNameAlternate;
            Weight = weight;
            AcceptNAAnswer = acceptNAAnswer;
            EntityState = state;
        }
        public Id IndicatorId { get; private set; }


        public int IndicatorNumber { get; private set; }
        public decimal? Weight { get; private set; }
        public bool AcceptNAAnswer { get; private set; }
        public EntityState EntityState { get; private set; }


        /// <summary>
        /// Equality looks only at the two names, so two infos that differ just in number, weight,
        /// id, NA flag or state compare equal.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return IndicatorName;
            yield return IndicatorNameAlternate;
        }

        public static CompetencyIndicatorInfo Create(int indicatorNumber, string indicatorName, bool acceptNAAnswer, string indicatorNameAlternate, decimal? weight)
        {
            return new CompetencyIndicatorInfo(indicatorNumber, indicatorName, acceptNAAnswer, indicatorNameAlternate, weight);
        }
        public static CompetencyIndicatorInfo Create(Id indicatorId, int indicatorNumber, string indicatorName, bool acceptNAAnswer, string indicatorNameAlternate, decimal? weight, EntityState state)
        {
            return new CompetencyIndicatorInfo(indicatorId, indicatorNumber, indicatorName, acceptNAAnswer, indicatorNameAlternate, weight, state);
        }

    }
}
