/*
 * Carries a form's id and name as plain data.
 */
namespace Sky.WelleRio.Application.Questions.Contracts
{
    public class FormBasicDetailsDTO
    {
        public int FormId { get; set; }

        public string FormName { get; set; }
    }
}
