/*
 * Section descriptions built from competency and category details; SectionKey names one section of
 * one appraisal by its id and section number.
 */
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Application.CompetencyCategories.Contracts;
using Sky.WelleRio.Application.Forms.Contracts;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class SectionDTO
{
    public int SectionNumber { get; set; }
    public string SectionTitle { get; set; }
    public AppraisalMethods AppraisalMethod { get; set; }

    public List<CompetencyCategoryBasicDetailsDTO> CompetencyCategories { get; set; }
    public List<CompetencyBasicDetailsDTO> Competencies { get; set; }
}

public class SectionKey
{
    public int AppraisalId { get; set; }
    public int SectionNumber { get; set; }
}

public class RequestSectionDTO
{
    public string SectionTitle { get; set; }
    public AppraisalMethods AppraisalMethod { get; set; }

    public List<CompetencyCategoryBasicDetailsDTO> CompetencyCategories { get; set; }
    public List<CompetencyBasicDetailsDTO> Competencies { get; set; }

    /// <summary>
    /// Has no section number of its own and instead lists keys, so one section description can
    /// stand for the same section in several appraisals.
    /// </summary>
    public List<SectionKey> SectionKeys { get; set; }
}
