/*
 * Builds the essay-result sections for an appraisal view as a Result that is either a list of Data
 * or an Error. Handle reads appraisals and employees from the repository, and fails if the
 * appraisal lookup returns null. It then loads question-and-answer join rows through
 * AppraisalSpecs.AppraisalJoinInclue, keeps only rows whose appraiser belongs to query.PropertyId,
 * and fails if that leaves an empty list. Otherwise it groups the rows by section title and then
 * by question, and collects every appraiser's essay answer under each question.
 */
using CSharpFunctionalExtensions;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.AppraisalTypeAggregate;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler : QueryHandler<Query, List<Data>>
    {
        /// <summary>
        /// Handle has two failure paths: a null appraisal lookup and an empty list of section rows.
        /// Every other path returns the grouped sections.
        /// </summary>
        public override async Task<Result<List<Data>, Error>> Handle(Query query, CancellationToken cancellationToken = default)
        {
            // Loads all employees at once, so appraiser names are looked up in memory by UserId
            // rather than through one query per appraisal.
            var employees = await Repository!.All<Employee>();

            // Handle never sets this flag to true, so AppraiserName below always uses DisplayName.
            bool isUseAlternateNames = false;

            // The filters on employee number and appraisal id are added only when the matching
            // query field is non-null. The projection keeps each appraisal with its Form, which
            // gives later steps the form's AppraisalTypeId and FormId.
            var appraisals = await Repository!
                .Select(AppraisalSpecs.Search(query.EmployeeNumber)
                                      .AndCallIf(a => a.EmployeeNumber == query.EmployeeNumber, query.EmployeeNumber != null)
                                      .AndCallIf(a => a.AppraisalId == query.AppraisalId, query.AppraisalId != null),
                        a => new { appraisal = a, form = a.Form },
                        true);

            // Only a null result fails here. An empty list passes this check and moves on.
            if (appraisals == null)
                return Result.Failure<List<Data>, Error>(new Error((int)ErrorType.NullObject, Messages.GetMyResultSections_NullObject_Description));

            var items = appraisals
                    .ConvertAll(a => new
                    {
                        appraisalForm = a,
                        employee = employees.FirstOrDefault(e => e.UserId == a.appraisal.AppraiserUserId)
                    })
                    .FindAll(a => query.AppraisalId == null || a.appraisalForm.appraisal.AppraisalId == query.AppraisalId);

            var forms = (await Repository!.All<AppraisalType>())
                .SelectMany(at => at.Forms.Where(form => form.ToDate == null))
                .Select(form => new { form.FormId, FormType = form.FormTypeId })
                .ToList();

            List<AppraiserDTO> list = items.ConvertAll(a => new AppraiserDTO
            {
                PropertyId = a.appraisalForm.appraisal.PropertyId,
                AppraisalId = a.appraisalForm.appraisal.AppraisalId,
                AppraisalTypeId = a.appraisalForm.form.AppraisalTypeId,
                AppraiserUserId = a.appraisalForm.appraisal.AppraiserUserId,
                AppraiserName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(a.employee!.DisplayNameAlternate)) ? a.employee.DisplayNameAlternate : a.employee!.DisplayName
            });
            List<AppraiserDTO> appraisers =
                list
                .GroupBy(group => new { group.AppraiserUserId, group.AppraisalId, group.AppraisalTypeId })
                .Select(group =>
                    new AppraiserDTO
                    {
                        PropertyId = group.First().PropertyId,
                        AppraiserUserId = group.Key.AppraiserUserId,
                        AppraisalId = group.Key.AppraisalId,
                        AppraiserName = group.FirstOrDefault()?.AppraiserName,
                        AppraisalTypeId = group.Key.AppraisalTypeId
                    })
                .ToList();

            if (query.AppraisalId != null)
                forms = forms.Where(f => items?.Where(x => x.appraisalForm.appraisal.AppraisalId == query.AppraisalId)?.Any(x => f.FormId == x.appraisalForm.form.FormId) == true)
                             .ToList();

            var source =
                    (from f in forms
                     join a in appraisers on f.FormType equals a.AppraisalTypeId
                     where f.FormId != null && a.PropertyId == query.PropertyId
                     select f)
                    .ToList();

            var competenciesIds = source.Where(f => f.FormType == (Id)FormTypes.Competencies.ID).Select(f => f.FormId).ToList();
            var proficiencyLevelIds = source.Where(f => f.FormType == (Id)FormTypes.ProficiencyLevels.ID).Select(f => f.FormId).ToList();
            var indicatorIds = source.Where(f => f.FormType == (Id)FormTypes.BehavioralIndicators.ID).Select(f => f.FormId).ToList();
            var formIds = source.Where(f => f.FormType == (Id)FormTypes.AppraisalEssayResult.ID).Select(f => f.FormId).ToList();
            var scoreScaleIds = source.Where(f => f.FormType == (Id)FormTypes.ScoreScale.ID).Select(f => f.FormId).ToList();
            var property = (await Repository!.Find(PropertySpecs.ById(query.PropertyId)));

            var proficiencyLevels = await Repository.Find(form => proficiencyLevelIds.Contains(form.FormId));

            var indicators = await Repository.Find(form => indicatorIds.Contains(form.FormId));

            var overallRatings = await Repository.All<OverallRating>();

            var maxRatingScore = await Repository.Find(form => scoreScaleIds.Contains(form.FormId) && form.FailureScore == null, descending: true, number: 1);

            // The three flags pick which join the spec builds. Group 0 is true when neither filter
            // is given, group 1 when an employee number is given, and group 2 when an appraisal id
            // is given. Groups 1 and 2 can both be true in the same call. Each join row is reduced
            // to its projection, which carries the appraiser, question and answer used below.
            var sections = await Repository.SelectMany(AppraisalSpecs.AppraisalJoinInclue(
                 // 0
                 query.EmployeeNumber == null && query.AppraisalId == null,

                 // 1
                 query.EmployeeNumber != null,
                 query.EmployeeNumber,

                 // 2
                 query.AppraisalId != null,
                 query.AppraisalId),
                join => join!.projection);
            // The property filter is applied in memory after the load, so the join itself returns
            // rows for every property.
            sections = sections?.Where(x => x.appraiser.PropertyId == query.PropertyId).ToList();

            // This failure differs from the first one. It carries an error-type URI, the global
            // null-object message, and the query and handler names as context.
            if (sections?.Count() == 0)
                return Result.Failure<List<Data>, Error>(new Error((int)ErrorType.NullObject, "https://errors.example/null-object", Messages.Global_NullObject_Description, $"{nameof(GetMyResultSections)}, {nameof(Handler)}"));

            // Rows are grouped by SectionTitle alone, so sections with the same title from
            // different appraisal types merge into one Data. The header fields come from a row of
            // the Managerial appraisal type when the group has one, and otherwise from the first
            // row. Questions are grouped by id and text. A question's number comes from its only
            // row, or else from a Managerial row, falling back to the first row. For example, a
            // self row numbered 3 and a managerial row numbered 5 give number 5. Answers are
            // sorted by appraiser name, questions by number, and sections by type and then section
            // number.
            return sections!
                   .GroupBy(x => new { x.SectionTitle })
                   .Select(sectionGroup => new
                   {
                       sectionGroup,
                       managerialType = sectionGroup.FirstOrDefault(x => x.appraiser.AppraisalTypeId == AppraisalType.Managerial.ID)
                   })
                   .Select(a => new Data
                   {
                       AppraisalType = a.managerialType != null ? a.managerialType.AppraisalType : a.sectionGroup.FirstOrDefault()!.AppraisalType,
                       SectionNumber = a.managerialType != null ? a.managerialType.SectionNumber : a.sectionGroup.FirstOrDefault()!.SectionNumber,
                       SectionTitle = a.managerialType != null ? a.managerialType.SectionTitle : a.sectionGroup.FirstOrDefault()!.SectionTitle,
                       AppraisalMethod = AppraisalMethods.Essay,
                       CompetencyCategories = [],
                       Questions = a.sectionGroup
                          .DefaultIfEmpty()
                          .GroupBy(section => new { section!.question.QuestionId, section.question.QuestionText },
                                   section => new { section })
                          .Select(questionGroup => new QuestionDTO
                          {
                              QuestionNumber = questionGroup.Count() == 1 ? questionGroup.FirstOrDefault()!.section!.answer.QuestionNumber
                              : questionGroup
                              .Where(x => x.section!.appraiser.AppraisalTypeId == AppraisalType.Managerial.ID).DefaultIfEmpty(questionGroup.First()).First()!.section!.answer.QuestionNumber,
                              QuestionText = questionGroup.Key.QuestionText,
                              EssayAnswers = questionGroup
                              .DefaultIfEmpty()
                              .Select(answer => new QuestionEssayAnswer
                              {
                                  AppraiserName = answer!.section!.appraiser.AppraiserName,
                                  EssayAnswer = answer.section!.answer.EssayAnswer,
                                  IsNAAnswer = answer.section!.answer.IsNA
                              })
                              .OrderBy(e => e.AppraiserName)
                              .ToList()
                          })
                          .OrderBy(q => q.QuestionNumber)
                          .ToList()
                   })
                   .OrderBy(q => q.AppraisalType)
                   .ThenBy(q => q.SectionNumber)
                   .ToList();
        }
    }
}
