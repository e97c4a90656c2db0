/*
 * Read models for an employee's appraisal result. The header type carries request and employee
 * details, the appraisers and whether overall results may be shown. Per-section results nest
 * section, competency category, competency and indicator, then one note and one score per
 * appraiser, while essay questions hold one answer per appraiser. A second, overall tree groups
 * competencies under a category name and pairs each indicator's average score with every
 * appraiser's score, photo key and notes; an essay list does the same for written answers.
 */
using Sky.WelleRio.Application.Forms.Contracts;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class MyResultMainDetailsDTO
{
    public string PropertyName { get; set; }
    public string PropertySymbol { get; set; }
    public string RequestedByUserName { get; set; }
    public DateOnly RequestedOn { get; set; }
    public string RequestReason { get; set; }

    public string EmployeeNumber { get; set; }
    public string EmployeeName { get; set; }
    public string EmployeeAdminUnitName { get; set; }
    public string EmployeePositionName { get; set; }
    public string EmployeePhotoKey { get; set; }
    public string EmployeePositionStateName { get; set; }
    public DateOnly EmployeeJoiningDate { get; set; }

    /// <summary>
    /// Collections start empty, so a consumer can enumerate them without a null check unless a
    /// setter assigns null.
    /// </summary>
    public List<RequestAction> VisibleActions { get; set; } = [];
    public List<AppraiserDetailsDTO> Appraisers { get; set; } = [];
    public bool CanViewOverallResults { get; set; }
}

public class AppraiserDetailsDTO
{
    public int AppraisalId { get; set; }
    /// <summary>
    /// Marked required: any object initializer must set EmployeeNumber or the code will not
    /// compile, while other members may stay null.
    /// </summary>
    public required string EmployeeNumber { get; set; }
    public string PropertyName { get; set; }
    public string PropertySymbol { get; set; }
    public string EmployeeName { get; set; }
    public string EmployeePositionName { get; set; }
    public AppraisalTypes AppraisalType { get; set; }
}

/// <summary>
/// A section holds both competency categories and essay questions, each list empty by default.
/// </summary>
public class MyResultSectionDTO
{
    public int SectionNumber { get; set; }
    public string SectionTitle { get; set; }
    public AppraisalMethods AppraisalMethod { get; set; }
    public List<CompetencyCategoryDTO> CompetencyCategories { get; set; } = [];
    public List<QuestionDTO> Questions { get; set; } = [];
}

public class CompetencyCategoryDTO
{
    public string CategoryName { get; set; }
    public int CategoryOrder { get; set; }
    public OverallScore OverallScore { get; set; }
    /// <summary>
    /// Required and not defaulted, so every category must be built with an explicit competencies
    /// list.
    /// </summary>
    public required List<CompetencyDTO> Competencies { get; set; }
}

public class CompetencyDTO
{
    public string CompetencyName { get; set; }
    public string LevelName { get; set; }
    public OverallScore OverallScore { get; set; }
    public List<IndicatorAnswerDTO> Indicators { get; set; } = [];
}

public class IndicatorAnswerDTO
{
    public int IndicatorNumber { get; set; }
    public string IndicatorName { get; set; }
    public OverallScore OverallScore { get; set; }
    public List<NotesDTO> Notes { get; set; } = [];
    /// <summary>
    /// Notes and scores are separate lists, each entry naming its appraiser, so the same appraiser
    /// may appear in both.
    /// </summary>
    public List<ScoreDTO> Scores { get; set; } = [];
}

public class NotesDTO
{
    public string AppraiserName { get; set; }
    public string? Notes { get; set; }
}

public class ScoreDTO
{
    public string AppraiserName { get; set; }
    public AppraisalTypes AppraisalType { get; set; }
    public bool IsNAAnswer { get; set; }
    /// <summary>
    /// Score and its description are nullable alongside the IsNAAnswer flag, so an answer can carry
    /// no score.
    /// </summary>
    public int? Score { get; set; }
    public string? ScoreDescription { get; set; }
}

public class QuestionDTO
{
    public int QuestionNumber { get; set; }
    public string QuestionText { get; set; }
    public List<QuestionEssayAnswer> EssayAnswers { get; set; } = [];
}

public class QuestionEssayAnswer
{
    public string AppraiserName { get; set; }
    public string? EssayAnswer { get; set; }
    public bool IsNAAnswer { get; set; }
}

public class OverallCompetencySectionDTO
{
    public string CategoryName { get; set; }
    /// <summary>
    /// Required, so each overall category is created with its competency list.
    /// </summary>
    public required List<OverllCompetencyDTO> Competencies { get; set; }
}

public class OverllCompetencyDTO
{
    public string CompetencyName { get; set; }
    public string LevelName { get; set; }
    public string LevelColor { get; set; }
    public List<CompetencyIndicatorDTO> Indicators { get; set; } = [];
}

public class CompetencyIndicatorDTO
{
    public int IndicatorNumber { get; set; }
    public string IndicatorName { get; set; }
    /// <summary>
    /// Nullable decimal, so an indicator may carry no average alongside its per-appraiser Scores.
    /// </summary>
    public decimal? AvgScore { get; set; }
    public List<IndicatorScoreDTO> Scores { get; set; } = []; 
}

public class IndicatorScoreDTO
{
    public string AppraiserName { get; set; }
    public string AppraiserPhotoKey { get; set; }
    public AppraisalTypes AppraisalType { get; set; }
    public bool IsNAAnswer { get; set; }
    public int? Score { get; set; }
    public string? Notes { get; set; }
}

public class OverallEssayDTO
{
    public string QuestionText { get; set; }
    public List<QuestionAnswer> EssayAnswers { get; set; } = [];
}

public class QuestionAnswer
{
    public string AppraiserName { get; set; }
    public string AppraiserPhotoKey { get; set; }
    public string? EssayAnswer { get; set; }
    public bool IsNAAnswer { get; set; }
}
