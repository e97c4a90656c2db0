/*
 * Represents one numbered section of an appraisal and holds the indicator answers and question
 * answers that belong to it. Factory.Create builds each child answer from the
 * AppraisalSectionInfo, then the section, and copies the alternate title only when alternate names
 * are in use. The reset methods reset every child answer and set LastModifiedOn back to null.
 * SetLastModifiedOn stamps the current UTC time.
 */
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalSection : Entity
{
    [MaxLength(50)] public string SectionTitle { get; private set; } = null!;
    /// <summary>
    /// The backing lists are private and filled only by the constructor; the public properties
    /// below return copies.
    /// </summary>
    private readonly List<AppraisalIndicatorAnswer> appraisalIndicatorAnswers = new();
    private readonly List<AppraisalQuestionAnswer> appraisalQuestionAnswers = new();

    private AppraisalSection()
    {
    }

    private AppraisalSection(Id propertyId, Id appraisalId, int sectionNumber, string sectionTitle,
        Id appraisalMethodId,
        List<AppraisalIndicatorAnswer> appraisalIndicatorAnswers,
        List<AppraisalQuestionAnswer> appraisalQuestionAnswers)
    {
        PropertyId = propertyId;
        AppraisalId = appraisalId;
        SectionNumber = sectionNumber;
        SectionTitle = sectionTitle;
        AppraisalMethodId = appraisalMethodId;
        this.appraisalQuestionAnswers.AddRange(appraisalQuestionAnswers);
        this.appraisalIndicatorAnswers.AddRange(appraisalIndicatorAnswers);
    }

    public Id PropertyId { get; private set; }
    public Id AppraisalId { get; private set; }
    public int SectionNumber { get; private set; }
    [MaxLength(50)] public string? SectionTitleAlternate { get; private set; }

    public Id AppraisalMethodId { get; private set; }
    
    public DateTime? LastModifiedOn { get; private set; }


    /// <summary>
    /// ToList builds a new list on each access, so adding or removing through it never changes the
    /// section, although the answer objects themselves are shared.
    /// </summary>
    public virtual IReadOnlyList<AppraisalIndicatorAnswer> AppraisalIndicatorAnswers =>
        appraisalIndicatorAnswers.ToList();

    public virtual IReadOnlyList<AppraisalQuestionAnswer> AppraisalQuestionAnswers => appraisalQuestionAnswers.ToList();


    public void SetLastModifiedOn()
    {
        LastModifiedOn = DateTime.UtcNow;
    }


    
    /// <summary>
    /// The loop walks a copied list but resets the shared answer objects. It then sets
    /// LastModifiedOn to null, the value a newly created section has.
    /// </summary>
    public void ResetSectionQuestions()
    {
        foreach (var answeredEssayQuestion in AppraisalQuestionAnswers)
            answeredEssayQuestion.ResetEssayQuestion();

        LastModifiedOn = null;
    }

    /// <summary>
    /// Indicator answers are reset the same way as question answers, and the modified time is
    /// cleared too.
    /// </summary>
    public void ResetSectionCompetencyIndicators()
    {
        foreach (var appraisalIndicatorAnswer in AppraisalIndicatorAnswers)
            appraisalIndicatorAnswer.ResetAnswer();
        
        
        LastModifiedOn = null;
    }
    

    public static class Factory
    {
        /// <summary>
        /// Child answers are created before the section so they can be passed to its constructor,
        /// and each gets the same propertyId and appraisalId as the section.
        /// </summary>
        public static Result<AppraisalSection, Error> Create(Id propertyId, Id appraisalId,
            AppraisalSectionInfo appraisalSectionInfo, bool useAlternateNames)
        {
            var appraisalIndicatorAnswers = new List<AppraisalIndicatorAnswer>();
            foreach (var appraisalIndicatorAnswerInfo in appraisalSectionInfo.AppraisalIndicatorAnswersInfo)
            {
                var appraisalIndicatorAnswer =
                    AppraisalIndicatorAnswer.Factory.Create(propertyId, appraisalId, appraisalIndicatorAnswerInfo);

                appraisalIndicatorAnswers.Add(appraisalIndicatorAnswer);
            }

            var appraisalQuestionAnswers = new List<AppraisalQuestionAnswer>();
            foreach (var appraisalQuestionAnswerInfo in appraisalSectionInfo.AppraisalQuestionAnswersInfo)
            {
                var appraisalQuestionAnswer =
                    AppraisalQuestionAnswer.Factory.Create(propertyId, appraisalId, appraisalQuestionAnswerInfo);
                appraisalQuestionAnswers.Add(appraisalQuestionAnswer);
            }


            var appraisalSection = new AppraisalSection(propertyId, appraisalId, appraisalSectionInfo.SectionNumber,
                appraisalSectionInfo.SectionTitle, appraisalSectionInfo.AppraisalMethodId,
                appraisalIndicatorAnswers, appraisalQuestionAnswers);

            // When useAlternateNames is false, the alternate title stays null whatever the info
            // holds. When it is true, "  Goals " becomes "Goals" and a blank or whitespace-only
            // value becomes null. SectionTitle itself is stored untrimmed.
            if (useAlternateNames)
                appraisalSection.SectionTitleAlternate =
                    string.IsNullOrWhiteSpace(appraisalSectionInfo.SectionTitleAlternate)
                        ? null
                        : appraisalSectionInfo.SectionTitleAlternate.Trim();

            return appraisalSection;
        }
    }
}
