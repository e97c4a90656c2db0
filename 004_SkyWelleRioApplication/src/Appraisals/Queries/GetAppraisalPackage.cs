/*
 * Loads one appraisal and returns its self packages for the requested page, grouped by group name
 * id. The appraisal's self packages are mapped to DTOs using the localizer. Only the sections
 * whose PageNumber equals request.Page are kept. The form names for those sections are then filled
 * in from a single batched form lookup. Because the chain uses Map and Bind, an error from the
 * appraisal lookup or the form lookup skips all later steps and is returned as is.
 */
using System.Linq.Expressions;
using Microsoft.Extensions.Localization;
using CSharpFunctionalExtensions;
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

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetAppraisalPackage
{
    public sealed class Handler(IAppraisalRepository repository, IStringLocalizer<MessagesResource> messagesLocalizer, IFormRepository formRepository) : IRequestHandler<QueryEnvelope<GetAppraisalPackage.Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        public async Task<Result<List<Data>, Error>> Handle(GetAppraisalPackage.Query request, CancellationToken cancellationToken)
        {
            // The page filter runs before GetFormsByIds, so only the forms on the requested page
            // are fetched. The anonymous pair keeps the filtered sections next to the loaded
            // forms, so SetFormNames can match them up. Each group is then turned into its self
            // sections.
            return await repository.GetAppraisal(request.AppraisalId)
                .Map(appraisal => appraisal.GetSelfPackagesMapToDto(messagesLocalizer))
                .Map(packageSections => packageSections.Where(ps => ps.PageNumber == request.Page).ToList())
                .Bind(packageSections => formRepository.GetFormsByIds(packageSections.Select(p => p.FormId.Id).ToList()) // Fetch all forms with a single call
                    .Map(forms => new { PackageSections = packageSections, Forms = forms }) // Combine results
                    .Map(combined => // Modify packageSections using results
                        combined.PackageSections.SetFormNames(combined.Forms).ToList())
                    .Map(result => result.GroupByToList(ps => ps.GroupName.Id, ps => ps.SelfSections())));
        }
    }
}
