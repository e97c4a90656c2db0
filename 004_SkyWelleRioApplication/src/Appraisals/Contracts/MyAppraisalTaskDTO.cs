/*
 * Shapes one appraisal task for a list: property, appraised employee, request reason, due date,
 * the appraisal type and the actions to show.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts
{
    public class MyAppraisalTaskDTO
    {
        public int PropertyId { get; set; }
        public string PropertyName { get; set; }
        public string PropertySymbol { get; set; }

        public int AppraisalId { get; set; }
        public string EmployeeNumber { get; set; }
        public string EmployeePhotoKey { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeePositionName { get; set; }
        public string RequestReason { get; set; }
        /// <summary>
        /// Progress is read from this pair, e.g. 4 answered of 10 questions.
        /// </summary>
        public int QuestionsCount { get; set; }
        public int AnsweredQuestionsCount { get; set; }
        public DateOnly DueDate { get; set; }
        /// <summary>
        /// Declared nullable yet starts as an empty list, so it is null only if a caller sets it
        /// so.
        /// </summary>
        public List<AppraisalAction>? VisibleActions { get; set; } = [];
        public AppraisalTypes AppraisalType { get; set; }

    }
}
