/*
 * Returns the result sections of an appraisal in one of two modes, chosen by request.Source. For
 * KeyIndicator, it builds one Data from the job's key-responsibility settings and the indicator
 * answers, optionally names it from the request, and wraps it in a one-item list. For any other
 * source, it maps the packages for that source and evaluator. It then filters them by page only
 * when they span more than one page, names them through one batched form lookup, and groups the
 * sections by group name id.
 */
using System.Linq.Expressions;
using System.Net.Http;
using Microsoft.Extensions.Localization;
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Common;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.AppraisalCycles;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Dispatcher.Contracts;
using Sky.NetCore.DispatcherHandler;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Paging;
using Sky.NetCore.Web.Extensions;
using Sky.NetCore.Web.ViewModels;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler(IAppraisalRepository repository, IStringLocalizer<MessagesResource> messagesLocalizer, IFormRepository formRepository) : IRequestHandler<QueryEnvelope<GetMyResultSections.Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        public async Task<Result<List<Data>, Error>> Handle(GetMyResultSections.Query request, CancellationToken cancellationToken)
        {
            // The KeyIndicator branch returns here and never reaches the package mapping below.
            if (request.Source is  Source.KeyIndicator)
            {
                return await repository.GetAppraisal(request.AppraisalId)
                    .Map(appraisal => GetKeyResponsibilities(appraisal, messagesLocalizer))
                    .Bind(async packageSections =>
                    {
                        // Both the form id and the package name must be filled. The names set on
                        // the result come from request.PackageName, not from the loaded form. Even
                        // so, a failed GetForm turns the whole result into that failure.
                        if(request.AppraisalPackageFormId is {IsFilled: true} && request.PackageName is {IsFilled:true})
                        {
                            return await formRepository.GetForm(request.AppraisalPackageFormId!)
                                .Map(form => (packageSections as Data).SetFormName(request.PackageName!.English, request.PackageName!.Arabic));
                        }
                        return packageSections;
                    })
                    .Map(result => new List<Data>{result});
            }
            // GetPackagesMapToDto is joined with Bind rather than Map, so its own failure also
            // ends the query.
            return await repository.GetAppraisal(request.AppraisalId)
                .Bind(appraisal => appraisal.GetPackagesMapToDto(messagesLocalizer, request.Source,  request.EvaluatorId))
                .Bind(async packageSections =>
                {
                    //check package belong to appraisal page count is greater than 1
                    var checkPackageBelongToPages = (packageSections.MaxBy(ps => ps.PageNumber)?.PageNumber ?? 0) > 1;
                    //filter packages data
                    packageSections = packageSections.Where(ps => ps.PageNumber == request.Page || !checkPackageBelongToPages).ToList();
                    // Example: if the highest PageNumber is 3 and request.Page is 2, only the
                    // page-2 packages remain. If the highest is 1, or the list is empty so the
                    // value falls back to 0, the flag is false and every package is kept whatever
                    // the page. The same flag is passed to Sections.
                    return await Task.FromResult(packageSections).Bind(p => formRepository.GetFormsByIds(p.Select(p => p.FormId.Id).ToList()) // Fetch all forms with a single call
                        .Map(forms => new { PackageSections = packageSections, Forms = forms }) // Combine results
                        .Map(combined => // Modify packageSections using results
                            combined.PackageSections.SetFormNames(combined.Forms).ToList()))
                        .Map(result => result.GroupByToList(ps => ps.GroupName.Id, ps => ps.Sections(checkPackageBelongToPages)));
                });
        }
        
        /// <summary>
        /// Builds a single Data from appraisal.Job. The job's name is used as the form name. The
        /// indicator answers from all sections are flattened and grouped by indicator id. Each
        /// answer becomes a Question whose only essay entry is its notes. TotalScore is left as an
        /// empty string.
        /// </summary>
        private Data GetKeyResponsibilities(Appraisal appraisal, IStringLocalizer<MessagesResource> messagesLocalizer)
        {
            return new Data
            {
                FormId = appraisal.Job.KeyResponsibilitiesFormId,
                FormName = appraisal.Job.Name,
                Rate = appraisal.Job.ChoicesRate,
                HasRatingRateChoices = appraisal.Job.HasRatingsScale,
                Sections = appraisal.Sections.SelectMany(s => s.IndicatorAnswers).GroupByToList(i => i.Indicator.Id,
                    i => new Question
                    {
                        Essay = [i.Description.Notes],
                        Id = i.Indicator.Id.Id,
                        QuestionName = i.Indicator.Name,
                        Score = i.Score,
                        AppraisalQuestionId = i.Id.Id,
                        Rate = i.Rate,
                        RatingsScale = i.RatingsScale
                    }),
                TotalScore = ""
            };
        }
    }
}
