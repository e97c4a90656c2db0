/*
 * Links a question to a numbered slot within a form section. It rejects question numbers below one
 * on update and provides Error builders for duplicate values, numbering gaps and mismatched
 * appraisal methods.
 */
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Forms
{
    public class FormSectionQuestion : Entity
    {
        private FormSectionQuestion(Id propertyId, Id formId, Id sectionId, Id questionId, int questionNumber)
        {
            PropertyId = propertyId;
            FormId = formId;
            SectionId = sectionId;
            QuestionId = questionId;
            QuestionNumber = questionNumber;
        }

        public Id PropertyId { get; private set; }
        public Id FormId { get; private set; }
        public Id SectionId { get; private set; }
        public Id QuestionId { get; private set; }
        public int QuestionNumber { get; private set; }

        public Result<bool, Error> UpdateMainInfo(int questionNumber)
        {
            // Zero and negative numbers are rejected and the stored number stays as it was. For
            // example, 0 returns an error and 3 is accepted.
            if (questionNumber <= 0) return Error.ValueInvalid(nameof(QuestionNumber), "QuestionNumber");
            QuestionNumber = questionNumber;
            return true;
        }

        /// <summary>
        /// Applies exactly the same rule and assignment as UpdateMainInfo.
        /// </summary>
        public Result<bool, Error> UpdateQuestionNumber(int questionNumber)
        {
            if (questionNumber <= 0) return Error.ValueInvalid(nameof(QuestionNumber), "QuestionNumber");
            this.QuestionNumber = questionNumber;
            return true;
        }

        public static class Factory
        {
            /// <summary>
            /// Unlike the update methods, this does not check questionNumber, so a zero or negative
            /// number can be set at creation.
            /// </summary>
            public static Result<FormSectionQuestion, Error> Create(Id propertyId, Id formId, Id sectionId, Id questionId, int questionNumber)
            {
                return new FormSectionQuestion(propertyId, formId, sectionId, questionId, questionNumber);
            }
        }


        /// <summary>
        /// The three keywords are given in the same order as the {0}, {1} and {2} placeholders in
        /// the message.
        /// </summary>
        public static Error ValueAlreadyExist(string source, string value, int sectionNumber)
        {
            return new Error(source, "{0}: {1} already exists in section number: {2}", new List<ExceptionKeyword> { new ExceptionKeyword(source), new ExceptionKeyword(value), new ExceptionKeyword(sectionNumber.ToString()) });
        }

        /// <summary>
        /// The section number is turned into a string so it can fill the single placeholder.
        /// </summary>
        public static Error InvalidQuestionNumber(int sectionNumber)
        {
            return new Error("QuestionNumber", "Invalid operation. There is a gap in question numbering in section number: {0}", [new ExceptionKeyword(sectionNumber.ToString())]);
        }

        public static Error InvalidQuestionAppraisalMethod(string sectionName)
        {
            return new Error("QuestionNumber", "Invalid question appraisal method in section: {0}", [new ExceptionKeyword(sectionName)]);
        }

    }
}
