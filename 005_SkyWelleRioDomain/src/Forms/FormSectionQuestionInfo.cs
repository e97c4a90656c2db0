using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Forms
{
    /// <summary>
    /// Carries one question's id, optional number, modified flag and entity state as a value
    /// object.
    /// </summary>
    public class FormSectionQuestionInfo : ValueObject
    {
        private FormSectionQuestionInfo(Id questionId, int? questionNumber, bool? isQuestionDetailsModified, EntityState state)
        {
            QuestionId = questionId;
            QuestionNumber = questionNumber;
            State = state;
            IsQuestionDetailsModified = isQuestionDetailsModified;
        }

        public Id QuestionId { get; private set; }
        /// <summary>
        /// Nullable, so the caller can leave the number or the modified flag unset.
        /// </summary>
        public int? QuestionNumber { get; private set; }
        public bool? IsQuestionDetailsModified { get; private set; }
        public EntityState State { get; private set; }

        /// <summary>
        /// Equality depends only on QuestionId, so two entries for the same question with different
        /// numbers or states count as equal.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return QuestionId;
        }

        /// <summary>
        /// Passes its arguments through without validation.
        /// </summary>
        public static FormSectionQuestionInfo Create(Id questionId, int? questionNumber, bool? isQuestionDetailsModified, EntityState state)
        {
            return new FormSectionQuestionInfo(questionId, questionNumber, isQuestionDetailsModified, state);
        }
    }
}
