/*
 * Asks for one employee's essay answers across the keyed sections.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class OverallEssaySection
{
    public string EmployeeNumber { get; set; }
    public List<SectionKey> SectionKeys { get; set; }
}
