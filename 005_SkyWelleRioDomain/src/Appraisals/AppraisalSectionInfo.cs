/*
 * Carries the input for building an AppraisalSection: number, titles, appraisal method and the
 * indicator and question answer infos. Create passes every argument straight to the private
 * constructor with no checks.
 */
using Sky.WelleRio.Domain.Competencies;
using CSharpFunctionalExtensions;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalSectionInfo : ValueObject
{
    public string SectionTitle { get; private set; } = null!;

    private AppraisalSectionInfo(int sectionNumber, string sectionTitle, Id appraisalMethodId,
        string? sectionTitleAlternate,
        List<AppraisalIndicatorAnswerInfo> appraisalIndicatorAnswersInfo,
        List<AppraisalQuestionAnswerInfo> appraisalQuestionAnswersInfo)
    {
        SectionNumber = sectionNumber;
        SectionTitle = sectionTitle;
        SectionTitleAlternate = sectionTitleAlternate;
        AppraisalIndicatorAnswersInfo = appraisalIndicatorAnswersInfo;
        AppraisalQuestionAnswersInfo = appraisalQuestionAnswersInfo;
        AppraisalMethodId = appraisalMethodId;
    }

    public int SectionNumber { get; private set; }

    public Id AppraisalMethodId { get; private set; }

    public string? SectionTitleAlternate { get; private set; }
    /// <summary>
    /// The lists are stored by reference, so later changes to the caller's list show through here.
    /// </summary>
    public List<AppraisalIndicatorAnswerInfo> AppraisalIndicatorAnswersInfo { get; private set; }
    public List<AppraisalQuestionAnswerInfo> AppraisalQuestionAnswersInfo { get; private set; }


    /// <summary>
    /// Equality uses only number, title and alternate title, so two infos that differ only in
    /// AppraisalMethodId or answer lists compare equal. The ! only silences the nullable warning; a
    /// null alternate title is still yielded.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return SectionNumber;
        yield return SectionTitle;
        yield return SectionTitleAlternate!;
    }


    public static AppraisalSectionInfo Create(int sectionNumber, string sectionTitle, Id appraisalMethodId,
        string? sectionTitleAlternate, List<AppraisalIndicatorAnswerInfo> appraisalIndicatorAnswersInfo,
        List<AppraisalQuestionAnswerInfo> appraisalQuestionAnswersInfo)
    {
        return new AppraisalSectionInfo(sectionNumber, sectionTitle, appraisalMethodId, sectionTitleAlternate,
            appraisalIndicatorAnswersInfo, appraisalQuestionAnswersInfo);
    }
}
