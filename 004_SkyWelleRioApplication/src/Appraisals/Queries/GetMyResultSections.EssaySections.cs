/*
 * Builds the essay-type result sections from a set of appraisals and their appraisers. The handler
 * method collects essay answers from the appraisals' sections. It loads form types and question
 * texts from the read repositories, then joins answers, questions, sections, appraisals and
 * appraisers in memory. Sections from different appraisals that share a title, ignoring case and
 * surrounding spaces, are merged into one entry, and a managerial appraisal is preferred for the
 * entry's type, number and title. The result holds one Data per merged section title, each listing
 * its questions and each matched appraiser's essay answer.
 */
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using AppraisalTypes = Sky.WelleRio.Application.Appraisals.Contracts.AppraisalTypes;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler
        : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        /// <summary>
        /// Returns an empty list when no essay answer is marked NA or has text. Otherwise it
        /// returns one Data per distinct normalized section title, with AppraisalMethod set to
        /// Essay and an empty competency category list. When useAlternateNames is set, the
        /// alternate question text is used if it is not blank.
        /// </summary>
        private List<Data> GetAppraisalEssaySections(List<Domain.Appraisals.Appraisal> appraisals,
            List<GetMyResultSections.Handler.AppraiserDTO> appraisers, Query query, bool useAlternateNames)
        {
            // Sections of all appraisals are kept together because the join below matches each
            // answer back to its section by property, appraisal and section number.
            var sections = appraisals.SelectMany(s => s.AppraisalSections).ToList();
            // Only sections using the Essay method contribute answers, and their answers are
            // flattened across all appraisals.
            var answers = sections.Where(a =>
                    a.AppraisalMethodId == Domain.Appraisals.AppraisalMethod.Essay.ID)
                .SelectMany(a => a.AppraisalQuestionAnswers)
                .ToList();
            // An answer counts only if it is marked NA or has non-blank essay text, so blank,
            // unmarked answers are dropped here.
            answers = answers.Where(q => q.IsNA || !string.IsNullOrWhiteSpace(q.EssayAnswer)).ToList();

            // Returning early skips the form and question repository queries when there is nothing
            // to show.
            if (answers.Count <= 0)
                return new List<Data>();

            // Distinct form ids limit the form query to the forms these appraisals use.
            var formIds = appraisals.Select(a => a.FormId)
                .Distinct()
                .ToList();
            // Only FormId and AppraisalTypeId are projected. The later forms.First lookup throws
            // if an appraisal's form is not in this list.
            var forms = _formReadRepo.GetAll()
                .Where(a => formIds.Contains(a.FormId))
                .Select(a => new { a.FormId, a.AppraisalTypeId })
                .ToList();

            // Question ids are de-duplicated before they feed the Contains filter of the next
            // query.
            var questionIds = answers.Select(a => a.QuestionId).Distinct().ToList();

            // Questions are filtered to query.PropertyId, so an answer whose question is not found
            // for that property has no match in the join below and is dropped. QuestionText falls
            // back to the standard text when alternates are off or the alternate is blank.
            var questions = _questionReadRepo.GetAll()
                .Where(question => question.PropertyId == query.PropertyId && questionIds.Contains(question.QuestionId))
                .Select(question => new
                {
                    question.PropertyId,
                    question.QuestionId,
                    QuestionText = useAlternateNames && !string.IsNullOrWhiteSpace(question.QuestionTextAlternate)
                        ? question.QuestionTextAlternate
                        : question.QuestionText
                })
                .ToList();

            // Each join is an inner join. An answer survives only if its question, its section,
            // its appraisal and an appraiser with the appraisal's AppraiserUserId all exist, and
            // an appraiser listed twice duplicates the answer. Grouping by
            // SectionTitle.Trim().ToLower() merges sections with the same title. For example,
            // "Goals" from a managerial form with section number 3 and "goals " from another form
            // with number 2 become one Data with type Managerial, number 3 and title "Goals".
            // Without a managerial item, the group's first item supplies these values.
            var data = answers
                .Join(questions, answer => new { answer.PropertyId, answer.QuestionId },
                    question => new { question.PropertyId, question.QuestionId },
                    (answer, question) => new { answer, question })
                .Join(sections, a => new { a.answer.PropertyId, a.answer.AppraisalId, a.answer.SectionNumber },
                    section => new
                    {
                        section.PropertyId,
                        section.AppraisalId,
                        section.SectionNumber
                    },
                    (a, section) => new
                    {
                        a.answer,
                        a.question,
                        section
                    })
                .Join(appraisals,
                    a => new
                    {
                        a.section.PropertyId,
                        a.section.AppraisalId
                    },
                    appraisal => new { appraisal.PropertyId, appraisal.AppraisalId },
                    (a, appraisal) => new
                    {
                        a.answer,
                        a.question,
                        a.section,
                        appraisal
                    }
                )
                .Join(appraisers,
                    a => a.appraisal.AppraiserUserId,
                    appraiser => appraiser.AppraiserUserId,
                    (a, appraiser) => new
                    {
                        a.answer,
                        a.question,
                        a.section,
                        a.appraisal,
                        appraiser
                    }
                )
                .Select(a => new
                {
                    a.answer,
                    a.question,
                    a.section,
                    a.appraisal,
                    a.appraiser,
                    sectionTitle = a.section.SectionTitle,
                    form = forms.First(f => f.FormId == a.appraisal.FormId)
                })
                .GroupBy(a => a.sectionTitle.Trim().ToLower(),
                    a => new
                    {
                        a.answer,
                        a.section,
                        a.question,
                        a.appraisal,
                        a.appraiser,
                        AppraisalType = (AppraisalTypes)(int)a.form.AppraisalTypeId,
                        a.section.SectionNumber,
                        SectionTitle = a.sectionTitle
                    })
                .Select(sectionGroup => new
                {
                    sectionGroup,
                    managerialType = sectionGroup
                        .Where(s => s.AppraisalType == AppraisalTypes.Managerial)
                        .FirstOrDefault()
                })
                .Select(a => new Data()
                {
                    AppraisalType = a.managerialType != null
                        ? a.managerialType.AppraisalType
                        : a.sectionGroup.FirstOrDefault().AppraisalType,
                    SectionNumber = a.managerialType != null
                        ? a.managerialType.SectionNumber
                        : a.sectionGroup.FirstOrDefault().SectionNumber,
                    SectionTitle = a.managerialType != null
                        ? a.managerialType.SectionTitle
                        : a.sectionGroup.FirstOrDefault().SectionTitle,
                    AppraisalMethod = AppraisalMethods.Essay,
                    CompetencyCategories = new List<CompetencyCategoryDTO>(),
                    Questions = a.sectionGroup
                        .DefaultIfEmpty()
                        .GroupBy(s => new
                        {
                            s.question.QuestionId,
                            s.question.QuestionText
                        },
                        s => new { section = s })
                        .Select(questionGroup => new QuestionDTO()
                        {
                            QuestionNumber =
                                questionGroup.Count() == 1
                                    ? questionGroup.FirstOrDefault().section.answer.QuestionNumber
                                    : questionGroup.Where(x =>
                                            x.section.appraiser.AppraisalTypeId ==
                                            Domain.Appraisals.AppraisalType.Managerial.ID)
                                        .FirstOrDefault()
                                        ?.section.answer.QuestionNumber
                                      ?? questionGroup.First().section.answer.QuestionNumber,
                            QuestionText = questionGroup.Key.QuestionText,
                            EssayAnswers = questionGroup
                                .DefaultIfEmpty()
                                .Select(answer => new QuestionEssayAnswer
                                {
                                    AppraiserName = answer.section.appraiser.AppraiserName,
                                    EssayAnswer = answer.section.answer.EssayAnswer,
                                    IsNAAnswer = answer.section.answer.IsNA,
                                })
                                .OrderBy(e => e.AppraiserName)
                                .ToList()
                        }).OrderBy(q => q.QuestionNumber)
                        .ToList()
                })
                .OrderBy(q => q.AppraisalType)
                .ThenBy(q => q.SectionNumber)
                .ToList();

            // Within a section, questions are grouped by id and text. A question with more than
            // one answer takes its number from the answer whose appraiser has the managerial
            // AppraisalTypeId, or else from the first answer. Essay answers are sorted by
            // appraiser name, questions by number, and sections by appraisal type and then section
            // number.
            return data;
        }
    }
}
