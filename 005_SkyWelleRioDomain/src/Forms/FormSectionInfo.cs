using CSharpFunctionalExtensions;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Forms
{
    /// <summary>
    /// Describes a form section, with its appraisal method, titles, position and question list, as
    /// a value object built through Create.
    /// </summary>
    public class FormSectionInfo : ValueObject
    {

        public List<FormSectionQuestionInfo> Questions { get; private set; } = new();

        private FormSectionInfo(Id appraisalMethodId, string sectionTitle, string sectionTitleAlternate, EntityState state, List<FormSectionQuestionInfo> formSectionQuestionInfos)
        {
            AppraisalMethodId = appraisalMethodId;
            SectionTitle = sectionTitle;
            SectionTitleAlternate = sectionTitleAlternate;
            State = state;

            // A null question list is replaced by an empty one, so Questions is never null after
            // either constructor.
            Questions = formSectionQuestionInfos ?? new();

        }
        private FormSectionInfo(Id sectionId, Id appraisalMethodId, int sectionNumber, string sectionTitle, string sectionTitleAlternate, EntityState state, List<FormSectionQuestionInfo> formSectionQuestionInfos)
        {
            AppraisalMethodId = appraisalMethodId;
            SectionId = sectionId;
            SectionNumber = sectionNumber;
            SectionTitle = sectionTitle;
            SectionTitleAlternate = sectionTitleAlternate;
            State = state;
            Questions = formSectionQuestionInfos ?? new();

        }
        public Id AppraisalMethodId { get; private set; }
        public Id SectionId { get; private set; }
        public int SectionNumber { get; private set; }
        public string SectionTitle { get; private set; }
        public string SectionTitleAlternate { get; private set; }
        public EntityState State { get; private set; }

        /// <summary>
        /// Picks a constructor based on sectionId. When one is given it is stored together with the
        /// number. When sectionId is null, the shorter constructor leaves SectionId at its default
        /// and SectionNumber is set afterwards, so both paths end with the number passed in.
        /// Nothing is validated, so the Result always succeeds.
        /// </summary>
        public static Result<FormSectionInfo, Error> Create(Id sectionId, int sectionNumber, Id appraisalMethodId, string sectionTitle, string sectionTitleAlternate, EntityState state, List<FormSectionQuestionInfo> questions)
        {
            if (sectionId != null) return new FormSectionInfo(sectionId, appraisalMethodId, sectionNumber, sectionTitle, sectionTitleAlternate, state, questions);

            var response = new FormSectionInfo(appraisalMethodId, sectionTitle, sectionTitleAlternate, state, questions);

            response.SectionNumber = sectionNumber;
            return response;
        }

        /// <summary>
        /// SectionId, SectionNumber, State and Questions are left out, so two sections with the
        /// same method and titles are equal even if their numbers or questions differ.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return AppraisalMethodId;
            yield return SectionTitle;
            yield return SectionTitleAlternate;

        }


    }
}
