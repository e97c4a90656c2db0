/*
 * Builds the assessment view for one appraisal. The appraisal is mapped to an assessment DTO, with
 * flags for whether to show scores and whether the evaluator is the employee being appraised. When
 * the DTO has a form id, that form is loaded and its English and Arabic names are copied onto the
 * result. A failure from either repository call is returned and the later steps do not run.
 */
using Microsoft.Extensions.Localization;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Common;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.AppraisalCycles;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Dispatcher.Contracts;
using Sky.NetCore.DispatcherHandler;
using Sky.NetCore.Exception;
using Sky.NetCore.Paging;
using CSharpFunctionalExtensions;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetMyAssessment
{
    public sealed class Handler(IAppraisalRepository repository, IStringLocalizer<MessagesResource> messagesLocalizer, IFormRepository formRepository) : IRequestHandler<QueryEnvelope<GetMyAssessment.Query, Result<Data, Error>>, Result<Data, Error>>
    {
        public async Task<Result<Data, Error>> Handle(GetMyAssessment.Query request, CancellationToken cancellationToken)
        {
            // The last argument is true only when request.EvaluatorId equals appraisal.EmployeeId,
            // which is the self-assessment case.
            return await repository.GetAppraisal(request.AppraisalId)
                .Map(appraisal  => appraisal.MapToAssessmentDto(messagesLocalizer, request.ShowScores, request.EvaluatorId == appraisal.EmployeeId) )
                .Bind(async appraisal =>
                {
                    // The form is loaded only when FormId is not null and IsFilled is true.
                    // Otherwise the DTO is returned without a form name.
                    if(appraisal.FormId is {IsFilled: true})
                    {
                        // If GetForm fails, the whole query fails, even though the appraisal
                        // itself was loaded.
                        return await formRepository.GetForm(FormId.Of(appraisal.FormId!.Id))
                            .Map(form => (appraisal as Data).SetFormName(form.Name.English, form.Name.Arabic));
                    }

                    return appraisal;
                });
        }
    }
}
