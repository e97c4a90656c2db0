/*
 * Answers a request for one form of a property by loading the form with its sections and questions
 * and returning them as flat DTOs, with names chosen from primary or alternate text. The caller
 * builds a Query with Create, and MediatR passes it to the Handler inside a QueryEnvelope. The
 * Handler reads the cluster preferences first, then loads the form, then its appraisal type,
 * appraisal methods and questions. It also checks the property's other forms to flag each question
 * as used. Failures come back as an Error in the Result; a missing form gives a NotFound error.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.WelleRio.Domain.Questions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Question = Sky.WelleRio.Domain.Questions.Question;

namespace Sky.WelleRio.Application.Forms.Queries;

public static class GetFormById
{
    /// <summary>
    /// Immutable request: its properties can only be set through Create, which passes its arguments
    /// straight to the private constructor.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id propertyId, Id formId, bool displayAlternateNames)
        {
            PropertyId = propertyId; FormId = formId; DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId
        {
            get; private set;
        }

        public Id FormId
        {
            get; private set;
        }

        /// <summary>
        /// Only asks for alternate names; the Handler also needs the cluster preference to allow
        /// them.
        /// </summary>
        public bool DisplayAlternateNames
        {
            get; private set;
        }

        public static Query Create(Id propertyId, Id formId, bool displayAlternateNames)
        {
            return new Query(propertyId, formId, displayAlternateNames);
        }
    }

    /// <summary>
    /// Result payload; its properties default to null or zero until the Handler fills them.
    /// </summary>
    public sealed class Data
    {
        public Id PropertyId { get; set; } = default!;
        public string FormName { get; set; } = default!;
        public string FormNameAlternate { get; set; } = default!;
        public int AppraisalTypeId { get; set; } = default!;
        public string AppraisalTypeName { get; set; } = default!;
        public List<FormSectionDTO> Sections { get; set; } = default!;

        /// <summary>
        /// Casts PropertyId to int and passes the same Sections list instance on, so later changes
        /// to the list show in both objects.
        /// </summary>
        public FormDTO ToFormDTO()
        {
            return new FormDTO()
            {
                PropertyId = (int)PropertyId,
                FormName = FormName,
                FormNameAlternate = FormNameAlternate,
                AppraisalTypeId = AppraisalTypeId,
                AppraisalTypeName = AppraisalTypeName,
                Sections = Sections,
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<Form> _formReadRepo;
        private IReadOnlyRepository<FormSectionQuestion> _formSectionQuestionReadRepo;
        private IReadOnlyRepository<Question> _questionReadRepo;
        private IReadOnlyRepository<AppraisalMethod> _appraisalMethodReadRepo;
        private IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<Form> formReadRepo,
            IReadOnlyRepository<FormSectionQuestion> formSectionQuestionReadRepo,
            IReadOnlyRepository<Question> questionReadRepo,
            IReadOnlyRepository<AppraisalMethod> appraisalMethodReadRepo,
            IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo,
            GetClusterPreferences getClusterPreferences
            )
        {
            _formReadRepo = formReadRepo;
            _formSectionQuestionReadRepo = formSectionQuestionReadRepo;
            _appraisalMethodReadRepo = appraisalMethodReadRepo;
            _appraisalMethodReadRepo = appraisalMethodReadRepo;
            _questionReadRepo = questionReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Does all its work synchronously and returns an already completed task.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // A failure here returns the preferences error before any form data is read.
            var getClusterResult = _getClusterPreferences.GetData();
            if (getClusterResult.IsFailure)
            {
                return Task.FromResult<Result<Data, Error>>(getClusterResult.Error);
            }

            // Both flags must be true. For example, DisplayAlternateNames true with a cluster
            // UseAlternateNames of false gives primary names throughout.
            var useAlternateNames = query.DisplayAlternateNames && getClusterResult.Value.UseAlternateNames;
            // The specification loads the form by property and form id together with its sections;
            // TryFirst turns an empty result into an empty Maybe.
            var form = _formReadRepo.Find(new FromPKSpecificationWithSections(query.PropertyId, query.FormId)).TryFirst();

            if (form.HasNoValue)
            {
                // The not-found key joins both ids, for example "12 - 40".
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Form", "Form", $"{query.PropertyId} - {query.FormId}"));
            }

            // First needs an appraisal type with the form's AppraisalTypeId and throws if none
            // exists.
            var appraisalType = _appraisalTypeReadRepo.GetAll().Where(appraisalType => appraisalType.ID == form.Value.AppraisalTypeId).First();

            // Flattens the question links of every section of this form into one list. Each
            // section later filters this list by its own ids.
            var formSecitonQuestions = form.Value.FormSections.SelectMany(x => x.FormSectionQuestions).ToList();

            // Holds links to questions on the property's other forms, keeping only form, section
            // and question ids. The query is deferred and runs again for each question's IsUsed
            // check.
            var formSectionQuestionsQuery = _formSectionQuestionReadRepo.GetAll()
                .Where(sectionQuestion => sectionQuestion.PropertyId == query.PropertyId && sectionQuestion.FormId != query.FormId)
                .Select(sectionQuestion => new { sectionQuestion.FormId, sectionQuestion.SectionId, sectionQuestion.QuestionId });

            var data = new Data()
            {
                PropertyId = form.Value.PropertyId,
                FormName = form.Value.FormName,
                FormNameAlternate = form.Value.FormNameAlternate,
                AppraisalTypeId = (int)form.Value.AppraisalTypeId,
                AppraisalTypeName = ((useAlternateNames && !string.IsNullOrWhiteSpace(appraisalType.NameAlternate)) ? appraisalType.NameAlternate : appraisalType.Name),
                Sections = form.Value.FormSections.Join(
                    _appraisalMethodReadRepo.GetAll(),
                    section => section.AppraisalMethodId,
                    method => method.ID,
                    (section, method) => new FormSectionDTO()
                    {
                        SectionId = (int)section.SectionId,
                        SectionNumber = section.SectionNumber,
                        SectionTitle = section.SectionTitle,
                        SectionTitleAlternate = section.SectionTitleAlternate,
                        AppraisalMethodId = (int)method.ID,
                        AppraisalMethodName = (useAlternateNames && !string.IsNullOrWhiteSpace(method.NameAlternate)) ? method.NameAlternate : method.Name,
                        Questions = formSecitonQuestions.Join(
                            _questionReadRepo.GetAll(),
                            sectionQuestion => new { sectionQuestion.PropertyId, sectionQuestion.QuestionId },
                            question => new { question.PropertyId, question.QuestionId },
                            (sectionQuestion, question) => new { sectionQuestion, question, })
                            .Where(a => a.sectionQuestion.PropertyId == section.PropertyId && a.sectionQuestion.SectionId == section.SectionId)
                            .Select(a => new FormSectionQuestionDTO()
                            {
                                QuestionId = (int)a.sectionQuestion.QuestionId,
                                QuestionNumber = a.sectionQuestion.QuestionNumber,
                                QuestionText = (useAlternateNames && !string.IsNullOrWhiteSpace(a.question.QuestionTextAlternate)) ? a.question.QuestionTextAlternate : a.question.QuestionText,
                                IsUsed = formSectionQuestionsQuery.Any(q => !(q.FormId == a.sectionQuestion.FormId && q.SectionId == a.sectionQuestion.SectionId) && q.QuestionId == a.sectionQuestion.QuestionId),
                            }).OrderBy(ind => ind.QuestionNumber).ToList(),

                    }).OrderBy(ind => ind.SectionNumber).ToList(),
            };


            return Task.FromResult<Result<Data, Error>>(data);
        }
    }
}
