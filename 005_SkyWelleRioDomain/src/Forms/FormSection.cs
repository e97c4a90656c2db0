/*
 * Models a form section and the ordered questions it holds, and enforces the rules those questions
 * must keep. Factory.Create checks a FormSectionInfo, drops entries marked Deleted, and builds one
 * FormSectionQuestion per remaining entry in question-number order before calling the private
 * constructor. After creation, UpdateMainInfo edits the title and number but keeps the appraisal
 * method fixed. UpdateQuestions either hands a full replacement to ReplaceQuestions or applies
 * deletes, adds and renumbers in place. Both question paths end with ValidateQuestionSequence and
 * the competency rules: a competency section holds no questions, and any other section holds at
 * least one. Rule failures come back as Error values inside a Result.
 */
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Enumeration = Sky.NetCore.Model.Enumeration;

namespace Sky.WelleRio.Domain.Forms;

public class FormSection : Entity
{
    /// <summary>
    /// Backing list for the questions. All changes go through this class's methods, because the
    /// public property hands out a copy.
    /// </summary>
    private readonly List<FormSectionQuestion> formSectionQuestions = new();

    /// <summary>
    /// Leaves all properties at their defaults; the factory uses the other constructor.
    /// </summary>
    private FormSection()
    {
    }

    /// <summary>
    /// Takes values that are already validated: it trims the title but checks nothing. AddRange
    /// copies the caller's list, so later changes to that list do not reach this section.
    /// SectionTitleAlternate stays null here and is set by the factory.
    /// </summary>
    private FormSection(Id propertyId, Id formId, Id sectionId, int sectionNumber, FormSectionInfo formSectionInfo,
        List<FormSectionQuestion> formSectionQuestionsList)
    {
        PropertyId = propertyId;
        FormId = formId;
        SectionId = sectionId;
        SectionNumber = sectionNumber;
        AppraisalMethodId = formSectionInfo.AppraisalMethodId;
        SectionTitle = formSectionInfo.SectionTitle.Trim();

        formSectionQuestions.AddRange(formSectionQuestionsList);
    }

    public Id PropertyId { get; private set; }
    public Id FormId { get; private set; }
    public Id SectionId { get; private set; }
    public int SectionNumber { get; private set; }
    /// <summary>
    /// MaxLength is only an annotation. The factory and UpdateMainInfo check that titles are not
    /// blank, but they do not check length.
    /// </summary>
    [MaxLength(50)] public string SectionTitle { get; private set; } = null!;
    [MaxLength(50)] public string? SectionTitleAlternate { get; private set; }
    public Id AppraisalMethodId { get; private set; }


    /// <summary>
    /// ToList builds a new list on each read, so adding to or removing from the returned list
    /// leaves the section unchanged.
    /// </summary>
    public virtual IReadOnlyList<FormSectionQuestion> FormSectionQuestions => formSectionQuestions.ToList();


    public static class Factory
    {
        /// <summary>
        /// Checks run in a fixed order and the first failure is returned: titles, question count
        /// against the appraisal method, duplicate QuestionId, duplicate QuestionNumber, then the
        /// 1..N sequence. Only entries whose State is not Deleted count in any of these checks.
        /// </summary>
        public static Result<FormSection, Error> Create(Id propertyId, Id formId, Id sectionId, int sectionNumber,
            FormSectionInfo formSectionInfo, bool useAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(formSectionInfo.SectionTitle))
                return Error.ValueRequired(nameof(formSectionInfo.SectionTitle), "SectionTitle");

            // The alternate title is required only when useAlternateNames is set. Otherwise it is
            // ignored and the property stays null.
            if (useAlternateNames && string.IsNullOrWhiteSpace(formSectionInfo.SectionTitleAlternate))
                return Error.ValueRequired(nameof(formSectionInfo.SectionTitleAlternate), "SectionTitleAlternate");

            // Example: a non-competency section whose two questions are both marked Deleted has
            // zero live questions and fails here.
            if (formSectionInfo.AppraisalMethodId != AppraisalMethod.Competency &&
                formSectionInfo.Questions.Where(s => s.State != EntityState.Deleted).Count() == 0)
                return FormSectionMustHaveQuestion(sectionNumber);

            if (formSectionInfo.AppraisalMethodId == AppraisalMethod.Competency &&
                formSectionInfo.Questions.Where(s => s.State != EntityState.Deleted).Count() > 0)
                return FormSection.CompetencySectionCannotHaveQuestions(sectionNumber.ToString());

            // Groups live entries by QuestionId and takes the first group with more than one
            // member. Its key names the duplicate in the error, which carries
            // formSectionInfo.SectionNumber rather than the sectionNumber argument.
            var duplicateQuestionId = formSectionInfo.Questions.Where(i => i.State != EntityState.Deleted).GroupBy(i => i.QuestionId).FirstOrDefault(g => g.Count() > 1);

            if (duplicateQuestionId != null)
                return FormSectionQuestion.ValueAlreadyExist(nameof(FormSectionQuestion.QuestionId),
                    duplicateQuestionId.Key.ToString(), formSectionInfo.SectionNumber);

            var duplicateQuestionNumber =
                formSectionInfo.Questions.Where(i => i.State != EntityState.Deleted).GroupBy(i => i.QuestionNumber).FirstOrDefault(g => g.Count() > 1);
            if (duplicateQuestionNumber != null)
                return Error.ValueAlreadyExist(nameof(FormSectionQuestion.QuestionNumber),
                    nameof(FormSectionQuestion.QuestionNumber), duplicateQuestionNumber.Key.ToString()!);

            // Deleted questions are filtered here, so a deleted entry does not take part in the
            // numbering check.
            var questionsNumbers = formSectionInfo.Questions.Where(i => i.State != EntityState.Deleted).Select(i => i.QuestionNumber)
                .OrderBy(n => n).ToList();
            // Sorted numbers must equal 1..N where N counts non-deleted questions only, as in the
            // duplicate checks. Example: three questions
            // numbered 1, 2, 3 pass; 1, 2, 4 fail as a gap. Cast<int> throws at enumeration if a
            // number is null.
            var isValidSequence = questionsNumbers.Cast<int>().SequenceEqual(Enumerable.Range(1, questionsNumbers.Count));
            if (!isValidSequence) return FormSectionQuestion.InvalidQuestionNumber(formSectionInfo.SectionNumber);

            var formSectionQuestionsList = new List<FormSectionQuestion>();
            // Questions are built in ascending number order, so the stored list starts out sorted.
            // The sequence check above has already proved the numbers run 1..N.
            foreach (var fromSectionQuestionInfo in formSectionInfo.Questions.Where(q => q.State != EntityState.Deleted).OrderBy(q => q.QuestionNumber).ToList())
            {
                var formSectionQuestionCreationResult = FormSectionQuestion.Factory.Create(propertyId, formId,
                    sectionId, fromSectionQuestionInfo.QuestionId, fromSectionQuestionInfo.QuestionNumber!.Value!);

                // The first question that fails to build stops the whole creation, and its error
                // is returned unchanged.
                if (formSectionQuestionCreationResult.IsFailure)
                    return formSectionQuestionCreationResult.Error;

                formSectionQuestionsList.Add(formSectionQuestionCreationResult.Value);
            }

            // The alternate title is set through the object initializer because the constructor
            // does not take it. It is trimmed, and it is null when alternate names are off.
            var formSection = new FormSection(propertyId, formId, sectionId, sectionNumber, formSectionInfo,
                formSectionQuestionsList)
            {
                SectionTitleAlternate = useAlternateNames && !string.IsNullOrWhiteSpace(formSectionInfo.SectionTitleAlternate)
                        ? formSectionInfo.SectionTitleAlternate.Trim()
                        : null
            };
            return formSection;
        }
    }

    /// <summary>
    /// Rejects blank titles and any change of AppraisalMethodId before writing anything, so a
    /// failure leaves the section as it was.
    /// </summary>
    public Result<bool, Error> UpdateMainInfo(FormSectionInfo formSectionsInfo, bool useAlternateNames)
    {
        if (string.IsNullOrWhiteSpace(formSectionsInfo.SectionTitle))
            return Error.ValueRequired(nameof(formSectionsInfo.SectionTitle), "SectionTitle");

        if (useAlternateNames && string.IsNullOrWhiteSpace(formSectionsInfo.SectionTitleAlternate))
            return Error.ValueRequired(nameof(formSectionsInfo.SectionTitleAlternate), "SectionTitleAlternate");

        // The competency checks in the question methods read AppraisalMethodId. Keeping it fixed
        // here means those rules apply to the same method the section was created with.
        if (AppraisalMethodId != formSectionsInfo.AppraisalMethodId)
            return FormSection.SectionAppraisalMethodCannottModify(nameof(AppraisalMethod), SectionNumber.ToString());

        SectionNumber = formSectionsInfo.SectionNumber;
        SectionTitle = formSectionsInfo.SectionTitle.Trim();
        // When alternate names are off, the stored alternate title is kept as it was, not cleared.
        // Create, by contrast, leaves it null in that case.
        if (useAlternateNames && !string.IsNullOrWhiteSpace(formSectionsInfo.SectionTitleAlternate))
            SectionTitleAlternate = formSectionsInfo.SectionTitleAlternate.Trim();
        return true;
    }


    /// <summary>
    /// Sets the number with no check for gaps or for clashes with other sections.
    /// </summary>
    public void UpdateSectionNumber(int sectionNumber) => SectionNumber = sectionNumber;

    /// <summary>
    /// Empties the question list without running the competency rules, so a non-competency section
    /// can be left with none until questions are replaced.
    /// </summary>
    public void DeleteSectionQuestions() => formSectionQuestions.Clear();

    public Result<bool, Error> UpdateQuestions(List<FormSectionQuestionInfo> fromSectionQuestionInfos, bool useAlternateNames)
    {
        Result<bool, Error> result = true;

        var toBeDeletedQuestions = fromSectionQuestionInfos.Where(q=> q.State == EntityState.Deleted).ToList();

        // Compares counts only. When the Deleted entries number as many as the stored questions,
        // the section is rebuilt from all non-deleted entries. Example: with three stored
        // questions, three Deleted entries plus one Added entry numbered 1 rebuild the section
        // with just that question.
        if (formSectionQuestions.Count == toBeDeletedQuestions.Count)
        {
            var toBeUpdatedSections = fromSectionQuestionInfos.Where(s => s.State != EntityState.Deleted)
                .OrderBy(s => s.QuestionNumber).ToList();
            result = this.ReplaceQuestions(toBeUpdatedSections);
            if (result.IsFailure) return result;
        }
        else
        {
            foreach (var questionInfo in toBeDeletedQuestions)
            {
                // Each Deleted entry must match a stored question by QuestionId. An unknown id
                // stops the update with NotFound, and removals already made for earlier entries
                // stay in place.
                var questionResult = formSectionQuestions.Where(q => q.QuestionId == questionInfo.QuestionId).TryFirst(); if (questionResult.HasNoValue)
                    return Error.NotFound(nameof(questionInfo.QuestionId), "QuestionId");

                formSectionQuestions.Remove(questionResult.Value);
            }

            // Entries in any state other than Added, Updated or Deleted are not touched by these
            // passes.
            var toBeAddedQuestions = fromSectionQuestionInfos.Where(q => q.State == EntityState.Added)
                .OrderBy(q => q.QuestionNumber).ToList();

            foreach (var questionInfo in toBeAddedQuestions)
            {
                var questionResult = FormSectionQuestion.Factory.Create(PropertyId, FormId, SectionId, questionInfo.QuestionId, questionInfo.QuestionNumber!.Value);

                if (questionResult.IsFailure)
                    return questionResult.Error;

                formSectionQuestions.Add(questionResult.Value);
            }


            var toBeUpdatedQuestions = fromSectionQuestionInfos.Where(q => q.State == EntityState.Updated)
                .OrderBy(q => q.QuestionNumber).ToList();

           
            // Updated entries only change the number of a stored question matched by QuestionId.
            // No other field is changed.
            foreach (var questionsNumberInfo in toBeUpdatedQuestions)
            {
                var questionResult =
                    FormSectionQuestions.Where(q => q.QuestionId == questionsNumberInfo.QuestionId).TryFirst();
                if (questionResult.HasNoValue)
                    return Error.NotFound(nameof(FormSectionQuestion), nameof(FormSectionQuestion),
                        questionsNumberInfo.QuestionId);

                questionResult.Value.UpdateMainInfo(questionsNumberInfo.QuestionNumber!.Value);
            }


            // Validation runs on the final list, not after each step. Example: with stored
            // questions A=1 and B=2, Updated entries A=2 and B=1 swap cleanly, even though both
            // hold number 2 after the first update.
            result = this.ValidateQuestionSequence();
            if (result.IsFailure) return result;

            var duplicateQuestionId = this.formSectionQuestions.GroupBy(i => i.QuestionId)
                    .FirstOrDefault(g => g.Count() > 1);
            if (duplicateQuestionId != null)
                return FormSectionQuestion.ValueAlreadyExist(nameof(FormSectionQuestion.QuestionId),
                    duplicateQuestionId.Key.ToString(), SectionNumber);




            // Count rules come last here, whereas ReplaceQuestions checks them before the
            // sequence. The same bad input can therefore yield a different first error on each
            // path.
            if (this.formSectionQuestions.Count == 0 &&
                AppraisalMethodId != Appraisals.AppraisalMethod.Competency)
                return FormSectionMustHaveQuestion(SectionNumber);


            if ((formSectionQuestions.Count > 0) &&
                AppraisalMethodId == Appraisals.AppraisalMethod.Competency)
                return CompetencySectionCannotHaveQuestions(SectionNumber.ToString());



            
        }

        return true;
    }


    /// <summary>
    /// Same effect as DeleteSectionQuestions.
    /// </summary>
    public void DeleteQuestions() => formSectionQuestions.Clear();

    /// <summary>
    /// Clears first, then builds one question per entry in the given order. It does not filter by
    /// State, so the list must already exclude Deleted entries, as UpdateQuestions arranges.
    /// </summary>
    public Result<bool, Error> ReplaceQuestions(List<FormSectionQuestionInfo> formSectionQuestionInfos)
    {
        this.formSectionQuestions.Clear();

        Result<bool, Error> result = true;


        foreach (var formSectionQuestionInfo in formSectionQuestionInfos)
        {
            var questionResult = FormSectionQuestion.Factory.Create(PropertyId, FormId, SectionId, formSectionQuestionInfo.QuestionId, formSectionQuestionInfo.QuestionNumber!.Value);
            // A failed build returns at once, leaving the questions added so far in the list.
            if (questionResult.IsFailure)
                return questionResult.Error;

            formSectionQuestions.Add(questionResult.Value);
        }


        // Like Create and UpdateQuestions, this path rejects questions in a competency
        // section.
        if (this.AppraisalMethodId != Appraisals.AppraisalMethod.Competency &&
            this.formSectionQuestions.Count() == 0)
            return FormSectionMustHaveQuestion(SectionNumber);

        if (this.AppraisalMethodId == Appraisals.AppraisalMethod.Competency &&
            this.formSectionQuestions.Count() > 0)
            return CompetencySectionCannotHaveQuestions(SectionNumber.ToString());

        result = this.ValidateQuestionSequence();
        if (result.IsFailure) return result;

        // Numbers were checked in ValidateQuestionSequence, so this catches the same QuestionId
        // appearing under two different numbers.
        var duplicateQuestionId = this.formSectionQuestions.GroupBy(i => i.QuestionId)
            .FirstOrDefault(g => g.Count() > 1);
        if (duplicateQuestionId != null)
            return FormSectionQuestion.ValueAlreadyExist(nameof(FormSectionQuestion.QuestionId),
                duplicateQuestionId.Key.ToString(), SectionNumber);


        return true;
    }

    /// <summary>
    /// Checks the stored numbers, first for a repeated number and then that the sorted numbers are
    /// exactly 1..Count. An empty list passes, since Range(1, 0) is empty, and the count rules
    /// handle that case. Example: numbers 2, 3 fail against 1, 2.
    /// </summary>
    private Result<bool, Error> ValidateQuestionSequence()
    {
        var duplicateQuestionNumber =
            formSectionQuestions.GroupBy(i => i.QuestionNumber)
                .FirstOrDefault(g => g.Count() > 1);
        if (duplicateQuestionNumber != null)
            return Error.ValueAlreadyExist(nameof(FormSectionQuestion.QuestionNumber),
                nameof(FormSectionQuestion.QuestionNumber), duplicateQuestionNumber.Key.ToString()!);

        var questionsNumbers = formSectionQuestions.Select(i => i.QuestionNumber)
            .OrderBy(n => n).ToList();
        var isValidSequence = questionsNumbers.Cast<int>().SequenceEqual(Enumerable.Range(1, formSectionQuestions.Count()));
        if (!isValidSequence) return FormSectionQuestion.InvalidQuestionNumber(SectionNumber);

       
        return true;
    }


    /// <summary>
    /// The error is keyed by the SectionNumber property name and has a fixed message with no
    /// keywords.
    /// </summary>
    public static Error InvalidSectionNumber()
    {
        return new Error(nameof(SectionNumber), "Invalid operation. There is a gap in section numbering");
    }

    /// <summary>
    /// The section number is passed as the single keyword that matches the {0} placeholder.
    /// </summary>
    public static Error FormSectionMustHaveQuestion(int sectionNumber)
    {
        List<ExceptionKeyword> keywords = new();
        keywords.Add(new ExceptionKeyword(sectionNumber.ToString()));
        return new Error(nameof(FormSection), "Section number: {0} must have at least one question", keywords);
    }

    /// <summary>
    /// source names the field the error is keyed to; UpdateMainInfo passes the AppraisalMethod type
    /// name.
    /// </summary>
    public static Error SectionAppraisalMethodCannottModify(string source, string sectionNumber)
    {
        List<ExceptionKeyword> keywords = new();
        keywords.Add(new ExceptionKeyword(sectionNumber));

        return new Error(source, "Appraisal method in section number: {0} cannot be modified", keywords);
    }


    /// <summary>
    /// Takes the number as a string, so callers convert it with ToString first.
    /// </summary>
    public static Error CompetencySectionCannotHaveQuestions(string sectionNumber)
    {
        List<ExceptionKeyword> keywords = new();
        keywords.Add(new ExceptionKeyword(sectionNumber));
        return new Error(nameof(FormSection), "Competency section number: {0} cannot have questions", keywords);
    }
}
