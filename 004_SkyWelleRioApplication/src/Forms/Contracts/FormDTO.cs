/*
 * Read-only shapes for returning appraisal forms, nested from form to sections to questions.
 * FormListDTO is a flatter row that carries FormId but no sections.
 */
namespace Sky.WelleRio.Application.Forms.Contracts
{
    public class FormDTO
    {
        public int PropertyId { get; set; }
        public string FormName { get; set; } = null!;
        public string? FormNameAlternate { get; set; } = null!;
        public int AppraisalTypeId { get; set; }
        public string AppraisalTypeName { get; set; } = null!;
        /// <summary>
        /// The null! initializer only quiets nullable warnings; the list stays null until a caller
        /// assigns it, so readers cannot count on an empty list.
        /// </summary>
        public List<FormSectionDTO> Sections { get; set; } = null!;
    }
    public class FormSectionDTO
    {
        public int SectionId { get; set; }
        public int SectionNumber { get; set; }
        public string SectionTitle { get; set; } = null!;
        public string? SectionTitleAlternate { get; set; }
        public int AppraisalMethodId { get; set; }
        public string AppraisalMethodName { get; set; } = null!;
        public List<FormSectionQuestionDTO> Questions { get; set; } = null!;
    }
    public class FormSectionQuestionDTO
    {
        public int QuestionId { get; set; }
        public int QuestionNumber { get; set; }
        public string QuestionText { get; set; } = null!;
        public bool IsUsed { get; set; }
    }

    public class FormListDTO
    {
        public int PropertyId { get; set; }
        public int FormId { get; set; }
        public string FormName { get; set; } = null!;
        public string AppraisalTypeName { get; set; } = null!;
    }

}
