/*
 * Builds and edits an appraisal form made of numbered sections, and keeps the form's section
 * rules: section numbers run 1..n with no gaps or repeats, section titles are unique, and a
 * question id appears in only one place across all sections. Factory.Create checks the raw
 * FormSectionInfo list before any section exists and only then builds the form. UpdateSections and
 * ReplaceSections change the private section list first and check the result afterwards. Every
 * operation reports problems as a Result error rather than by throwing, and each one stops at the
 * first check that fails.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Forms;

/// <summary>
/// Aggregate root whose sections can only be changed through its own methods, each of which returns
/// Result&lt;bool, Error&gt;.
/// </summary>
public class Form : AggregateRoot
{
    [MaxLength(50)]
    public string FormName { get; private set; } = null!;
    /// <summary>
    /// The one store of sections; FormSections hands out a fresh copy, so callers cannot add or
    /// remove sections behind these checks.
    /// </summary>
    private readonly List<FormSection> formSections = [];
    private Form() { }
    private Form(Id propertyId, Id formId, Id appraisalTypeId, string formName,
        List<FormSection> formSections)
    {
        PropertyId = propertyId;
        FormId = formId;
        AppraisalTypeId = appraisalTypeId;
        // A blank or null name is stored as given; Factory.Create has already rejected blank names
        // before reaching here.
        FormName = string.IsNullOrWhiteSpace(formName) ? formName : formName.Trim();
        this.formSections.AddRange(formSections);
    }
    public Id PropertyId { get; private set; } = null!;
    public Id FormId { get; private set; } = null!;
    [MaxLength(50)]
    public string? FormNameAlternate { get; private set; }
    public Id AppraisalTypeId { get; private set; } = null!;
    /// <summary>
    /// ToList builds a new list on each read, so repeated access in a loop copies the sections each
    /// time.
    /// </summary>
    public virtual IReadOnlyList<FormSection> FormSections => formSections.ToList();

    /// <summary>
    /// Both checks run before any assignment, so a failure leaves the names untouched; with
    /// useAlternateNames false the old alternate name is kept, not cleared.
    /// </summary>
    public Result<bool, Error> UpateMainInfo(string formName, string? formNameAlternate, bool useAlternateNames)
    {
        if (string.IsNullOrWhiteSpace(formName))
            return Error.ValueRequired(nameof(FormName), nameof(FormName));

        if (useAlternateNames && string.IsNullOrWhiteSpace(formNameAlternate))
            return Error.ValueRequired(nameof(FormNameAlternate), nameof(FormNameAlternate));

        FormName = formName.Trim();
        if (useAlternateNames)
            FormNameAlternate = formNameAlternate!.Trim();
        return true;
    }

    /// <summary>
    /// Applies edits by state in a fixed order: deletes, then adds, then updates, then whole-form
    /// checks. Edits already applied stay in place if a later step fails.
    /// </summary>
    public Result<bool, Error> UpdateSections(List<FormSectionInfo> formSectionInfos, bool useAlternateNames)
    {
        // Materialised so the deletion loop works over a fixed set of the caller's entries while
        // formSections is being changed.
        var sectionsToDelete = formSectionInfos.Where(s => s.State == EntityState.Deleted).ToList();
        foreach (var sectionInfo in sectionsToDelete)
        {
            var checkForSection = formSections.Where(s => s.SectionId == sectionInfo.SectionId)
                .TryFirst();
            if (checkForSection.HasNoValue)
                return Error.NotFound(nameof(FormSection.SectionId), nameof(FormSection.SectionId));
            // The section's questions are deleted before the section leaves the list, while the
            // section is still reachable.
            checkForSection.Value.DeleteQuestions();
            formSections.Remove(checkForSection.Value);
        }

        var sectionsToAdd = formSectionInfos.Where(s => s.State == EntityState.Added).ToList();
        foreach (var formSectionInfo in sectionsToAdd)
        {
            // The id is recomputed after each Add, so if the highest id is 4, two added sections
            // get 5 and 6. Deletions run first, so removing the section with id 4 lets the next
            // add take 4 again. The caller's SectionNumber is used as given and checked only
            // later.
            var createFormSectionResult = FormSection.Factory.Create(PropertyId, FormId, GetNewSectionId(),
                formSectionInfo.SectionNumber, formSectionInfo, useAlternateNames);
            if (createFormSectionResult.IsFailure)
                return createFormSectionResult.Error;
            formSections.Add(createFormSectionResult.Value);
        }

        var sectionToUpdate = formSectionInfos.Where(s => s.State == EntityState.Updated).ToList();
        foreach (var formSectionInfo in sectionToUpdate)
        {
            var checkForSection = formSections.Where(s => s.SectionId == formSectionInfo.SectionId)
                .TryFirst();
            if (checkForSection.HasNoValue)
                return Error.NotFound("formSection", "formSection", formSectionInfo.SectionId.Value);

            // Starts as success so the same variable can carry the main-info result; a null or
            // empty Questions list leaves the section's existing questions alone.
            Result<bool, Error> updateQuestionsResult = true;
            if (formSectionInfo.Questions != null && formSectionInfo.Questions.Count > 0)
            {
                updateQuestionsResult = checkForSection.Value.UpdateQuestions(formSectionInfo.Questions, useAlternateNames);
                if (updateQuestionsResult.IsFailure)
                    return updateQuestionsResult.Error;
            }

            updateQuestionsResult = checkForSection.Value.UpdateMainInfo(formSectionInfo, useAlternateNames);
            if (updateQuestionsResult.IsFailure)
                return updateQuestionsResult.Error;
        }

        // Runs only after all edits, so a batch that swaps two section numbers passes even though
        // it clashes part-way through.
        var validateSectionsResult = ValidateSections(useAlternateNames);
        if (validateSectionsResult.IsFailure)
            return validateSectionsResult.Error;

        // Flattens every section's questions, so a repeated QuestionId is caught whether the two
        // copies sit in one section or in different ones.
        var duplicateSectionQuestions = formSections.SelectMany(q => q.FormSectionQuestions)
                                   .ToList()
                                   .GroupBy(q => q.QuestionId)
                                   .FirstOrDefault(g => g.Count() > 1);
        if (duplicateSectionQuestions is not null)
        {
            var duplicateSectionQuestion = formSections.SelectMany(q => q.FormSectionQuestions)
                .Where(q => q.QuestionId == duplicateSectionQuestions.Key)
                .FirstOrDefault();
            // The message uses the QuestionId's string form, not a question number.
            return DuplicateFormSectionQuestions(duplicateSectionQuestion!.QuestionId!.ToString()!);
        }

        var validateSequenceResult = ValidateSectionSequence();
        if (validateSequenceResult.IsFailure)
            return validateSequenceResult.Error;

        return true;
    }

    /// <summary>
    /// Every section's questions are removed before the list is cleared.
    /// </summary>
    public void DeleteFormSections()
    {
        foreach (var section in formSections)
            section.DeleteSectionQuestions();
        formSections.Clear();
    }
    /// <summary>
    /// Existing sections are dropped, with their questions, before the new ones are built, and new
    /// ids continue after the dropped ones, so no new key meets a dropped one. A failure part-way
    /// leaves the form with only the sections created so far.
    /// </summary>
    public Result<bool, Error> ReplaceSections(List<FormSectionInfo> formSectionInfos, bool useAlternateNames)
    {
        int newSectionId = GetNewSectionId();
        DeleteFormSections();
        foreach (var formSectionInfo in formSectionInfos)
        {
            // Post-increment: if the highest id before the drop was 7, the new sections get 8, 9,
            // 10 in input order.
            var createFormSectionResult = FormSection.Factory.Create(PropertyId, FormId, Id.Of(newSectionId++),
                formSectionInfo.SectionNumber, formSectionInfo, useAlternateNames);
            if (createFormSectionResult.IsFailure)
                return createFormSectionResult.Error;
            formSections.Add(createFormSectionResult.Value);
        }
        // An empty input is caught only after the old sections are gone, so the form is then left
        // with no sections.
        if (formSections.Count == 0)
            return FormMustHaveSections();

        var validateSectionsResult = ValidateSections(useAlternateNames);
        if (validateSectionsResult.IsFailure)
            return validateSectionsResult.Error;

        var validateSequenceResult = ValidateSectionSequence();
        if (validateSequenceResult.IsFailure)
            return validateSequenceResult.Error;

        return true;
    }

    /// <summary>
    /// Titles are compared in lower case, so "Goals" and "goals" clash here; only the first
    /// duplicate found is reported.
    /// </summary>
    private Result<bool, Error> ValidateSections(bool useAlternateNames)
    {
        var duplicateSectionNumbers = formSections.GroupBy(i => i.SectionNumber)
                                   .FirstOrDefault(g => g.Count() > 1);
        if (duplicateSectionNumbers != null)
            return Error.ValueAlreadyExist(nameof(FormSection.SectionNumber), nameof(FormSection.SectionNumber),
                duplicateSectionNumbers.Key.ToString());

        var duplicateSectionTitles = formSections.GroupBy(x => x.SectionTitle.ToLower())
                                   .FirstOrDefault(g => g.Count() > 1);
        if (duplicateSectionTitles != null)
            return Error.ValueAlreadyExist(nameof(FormSection.SectionTitle), nameof(FormSection.SectionTitle),
                duplicateSectionTitles.FirstOrDefault()!.SectionTitle);
        if (useAlternateNames)
        {
            // With alternate names on, every section needs a non-null alternate title; only null
            // is tested here.
            var requiredSectionTitleAlternate = formSections.Where(s => s.SectionTitleAlternate == null).FirstOrDefault();
            if (requiredSectionTitleAlternate != null)
            {
                return Error.ValueRequired(nameof(FormSection.SectionTitleAlternate),
                    nameof(FormSection.SectionTitleAlternate));
            }
            var duplicateSectionTitlesAlternate = formSections.Where(s => s.SectionTitleAlternate != null)
                                   .GroupBy(x => x.SectionTitleAlternate!.ToLower())
                                   .FirstOrDefault(g => g.Count() > 1);
            if (duplicateSectionTitlesAlternate != null)
                return Error.ValueAlreadyExist(nameof(FormSection.SectionTitleAlternate), nameof(FormSection.SectionTitleAlternate),
                duplicateSectionTitlesAlternate.FirstOrDefault()!.SectionTitleAlternate!);
        }
        return true;
    }

    /// <summary>
    /// Sorts the numbers and compares them with 1..count: 2,1,3 passes, 1,2,4 fails, and repeats
    /// are reported by name first.
    /// </summary>
    private Result<bool, Error> ValidateSectionSequence()
    {
        var duplicateSectionNumbers = formSections.GroupBy(i => i.SectionNumber)
                                   .FirstOrDefault(g => g.Count() > 1);
        if (duplicateSectionNumbers != null)
            return Error.ValueAlreadyExist(nameof(FormSection.SectionNumber), nameof(FormSection.SectionNumber),
                duplicateSectionNumbers.Key.ToString());
        var result = formSections.Select(i => i.SectionNumber)
                                       .OrderBy(n => n)
                                       .ToList()
                                       .Cast<int>()
                                       .SequenceEqual(Enumerable.Range(1, formSections.Count()));

        if (result == false)
            return FormSection.InvalidSectionNumber();
        return true;
    }
    /// <summary>
    /// With no sections the max is null and the first id is 1; otherwise the highest id plus one,
    /// so 5 gives 6.
    /// </summary>
    private Id GetNewSectionId()
    {
        var maxId = formSections.Select(x => x.SectionId).Max();
        return maxId is null ? Id.Of(1) : Id.Of(maxId.Value + 1);
    }

    public static Error FormMustHaveSections()
    {
        return new Error(nameof(Form), "Form must have at least one section");
    }
    public static Error FormMustHaveOneCompetenecySection()
    {
        return new Error("Form", "Form must have one section with appraisal method: competency");
    }
    /// <summary>
    /// The id goes in as a keyword meant for the {0} placeholder of the message.
    /// </summary>
    public static Error DuplicateFormSectionQuestions(string questionNumber)
    {
        var keyWords = new List<ExceptionKeyword>();
        keyWords.Add(new ExceptionKeyword(questionNumber));

        return new Error("QuestionId", "Question Id: {0} already exists in different sections", keyWords);
    }
    /// <summary>
    /// Builds a form only from input that passes every check, so a failed call creates no form.
    /// </summary>
    public static class Factory
    {
        public static Result<Form, Error> Create(Id propertyId,
        Id formId, string formName,
        string? formNameAlternate,
        Id appraisalTypeId, List<FormSectionInfo> formSectionsInfo,
        bool useAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(formName))
                return Error.ValueRequired(nameof(FormName), nameof(FormName));

            if (useAlternateNames && string.IsNullOrWhiteSpace(formNameAlternate))
                return Error.ValueRequired(nameof(FormNameAlternate), nameof(FormNameAlternate));

            if (formSectionsInfo.Count == 0)
                return FormMustHaveSections();

            // Groups only competency sections; two or more of them fail.
            var competenciesAppraisalSections = formSectionsInfo.Where(s => s.AppraisalMethodId == AppraisalMethod.Competency)
                .GroupBy(q => q.AppraisalMethodId)
           .FirstOrDefault(g => g.Count() > 1);
            if (competenciesAppraisalSections != null)
                return FormMustHaveOneCompetenecySection();

            var duplicateSectionNumbers = formSectionsInfo.GroupBy(i => i.SectionNumber)
                                   .FirstOrDefault(g => g.Count() > 1);
            if (duplicateSectionNumbers != null)
                return Error.ValueAlreadyExist(nameof(FormSection.SectionNumber), nameof(FormSection.SectionNumber),
                    duplicateSectionNumbers.Key.ToString());

            // Same gap-free 1..n rule as ValidateSectionSequence, applied to the input: numbers
            // 3,1,2 pass, 1,3 fails.
            var result = formSectionsInfo.Select(i => i.SectionNumber)
                                               .OrderBy(n => n)
                                               .ToList()
                                               .Cast<int>()
                                               .SequenceEqual(Enumerable.Range(1, formSectionsInfo.Count));

            if (result == false)
                return FormSection.InvalidSectionNumber();

            // Titles are trimmed but not lowered here, so "Goals" and " Goals " clash while
            // "Goals" and "goals" do not.
            var duplicateSectionTitles = formSectionsInfo.GroupBy(s => s.SectionTitle.Trim())
                                   .FirstOrDefault(g => g.Count() > 1);
            if (duplicateSectionTitles != null)
                return Error.ValueAlreadyExist(nameof(FormSection.SectionTitle), nameof(FormSection.SectionTitle),
                    duplicateSectionTitles.Key.ToString());

            if (useAlternateNames)
            {
                // Alternate titles that are null are skipped rather than required in this path.
                var duplicateSectionTitleAlternates = formSectionsInfo.Where(s => s.SectionTitleAlternate != null)
                    .GroupBy(s => s.SectionTitleAlternate!.Trim())
                                              .FirstOrDefault(g => g.Count() > 1);
                if (duplicateSectionTitleAlternates != null)
                    return Error.ValueAlreadyExist(nameof(FormSection.SectionTitleAlternate), nameof(FormSection.SectionTitleAlternate),
                        duplicateSectionTitleAlternates.Key.ToString());
            }

            var sequenceNumber = 1;
            var formSections = new List<FormSection>();
            // Sections are built in SectionNumber order with ids counting from 1, and since the
            // numbers are already proven to be 1..n, each new section's id matches its number.
            foreach (var sectionInfo in formSectionsInfo.OrderBy(s => s.SectionNumber).ToList())
            {
                var createFormSectionResult = FormSection.Factory.Create(propertyId, formId, Id.Of(sequenceNumber),
                    sectionInfo.SectionNumber, sectionInfo, useAlternateNames);
                if (createFormSectionResult.IsFailure)
                    return createFormSectionResult.Error;
                formSections.Add(createFormSectionResult.Value);
                sequenceNumber = sequenceNumber + 1;
            }
            // Questions are read from the input; FormSectionInfo never holds a null Questions list.
            var duplicateSectionQuestions = formSectionsInfo.SelectMany(q => q.Questions)
                .Where(q => q.State != EntityState.Deleted)
                .ToList()
               .GroupBy(q => q.QuestionId)
               .FirstOrDefault(g => g.Count() > 1);
            if (duplicateSectionQuestions != null)
            {
                var duplicateSectionQuestion = formSectionsInfo.SelectMany(q => q.Questions)
                    .Where(q => q.QuestionId == duplicateSectionQuestions.Key)
                    .FirstOrDefault();
                return DuplicateFormSectionQuestions(duplicateSectionQuestion!.QuestionId!.ToString()!);
            }

            // Runs only after the question check, so no form exists when question ids clash; the
            // constructor trims the name.
            var form = new Form(propertyId, formId, appraisalTypeId, formName, formSections);
            // The alternate name is kept, trimmed, only when the flag is on; otherwise it is
            // stored as null.
            form.FormNameAlternate = useAlternateNames && !string.IsNullOrWhiteSpace(formNameAlternate) ? formNameAlternate.Trim() : null;
            return form;
        }
    }
}
