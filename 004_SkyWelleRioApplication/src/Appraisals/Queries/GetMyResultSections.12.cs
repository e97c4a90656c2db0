/*
 * Builds the signed-in employee's result sections for the ongoing appraisal cycle of their
 * nationality, with one Data entry per result sheet on which they are assessed. The handler first
 * checks one numeric app setting and reads the singleton system configuration. It then resolves
 * the employee from the session, finds the cycle and loads that employee's result sheets. For each
 * sheet it left-joins the objective result versions that count as final to their appraisal scores,
 * then groups the rows by result structure and numbering into ResultSection values. The result is
 * a Failure when no ongoing cycle exists, and otherwise a Success list.
 */
using Sky.WelleRio.Application.Extensions;
using Sky.WelleRio.Application.Extensions.SecurityContext;
using Sky.WelleRio.Application.Localization;
using Sky.WelleRio.Domain.Data.Appraisals;
using Sky.WelleRio.Domain.Data.Appraisals.Repositories;
using Sky.NetCore.Exception;
using Sky.NetCore.Exception.Common;
using Sky.NetCore.Exception.Slugifier;
using Sky.NetCore.Localization;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Providers.SecurityContext;
using CSharpFunctionalExtensions;
using MediatR;
using System.Linq;
using Sky.WelleRio.Domain.Data.Employees.Aggregate;
using Sky.WelleRio.Application.Appraisals.Commands;
using Sky.WelleRio.Domain.Data.Appraisals.Specifications;
using Sky.WelleRio.Domain.Data.Appraisals.Repositories.Specifications;
using Sky.WelleRio.Domain.Data.JobTitles.Repositories.Specifications;
using Sky.WelleRio.Domain.Data.JobTitles.Repositories;
using Sky.WelleRio.Domain.Data;
using Sky.WelleRio.Domain.Data.FileManagement.Aggregate;
using Sky.WelleRio.Domain.Data.FileManagement.Specifications;
using Sky.WelleRio.Domain.Data.FileManagement.Repositories.Specifications;
using Sky.WelleRio.Domain.Data.FileManagement.Repositories;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Appraisals.Queries.ViewModel;
using Sky.NetCore.Dispatcher;
using Microsoft.AspNetCore.Identity;
using Sky.WelleRio.Domain.Configuration.KnownUsers;
using static Sky.WelleRio.Domain.Base.EnumClass;
using Sky.WelleRio.Domain.Data.JobTitles.Aggregate.AggregateAsTypes;
using Sky.WelleRio.Domain.Data.JobTitles;
using Sky.WelleRio.Domain.Scheduling.AppraisalActivation.Aggregate;
using Sky.WelleRio.Domain.Data.KnowledgeAndSkill.Aggregate;
using Sky.WelleRio.Domain.Data.KnowledgeAndSkill.Repositories.Specifications;
using Sky.WelleRio.Domain.Data.KnowledgeAndSkill.Repositories;
using Sky.WelleRio.Domain.Data.KnowledgeAndSkill.Specifications;
using Sky.WelleRio.Domain.Data.Employees;
using Sky.WelleRio.Domain.Data.JobTitles.Entities;
using Sky.WelleRio.Domain.Configuration.AppSettings;
using Microsoft.Extensions.Options;
using Sky.WelleRio.Domain.Configuration.Currency;
using System.Net.Http;
using Newtonsoft.Json;
using Sky.NetCore.Web;
using System.Threading;
using Microsoft.AspNetCore.Http;
using Sky.NetCore.Exception.SkyErrors;
using Microsoft.Extensions.Primitives;
using Microsoft.Extensions.Localization;
using Sky.NetCore.Dispatcher.Billing;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{

    public sealed partial class Handler(
            ISessionContextProvider<ISkySession> sessionProvider,
            IOptions<AppSettingsConfig> options,
            IResultSectionRepository repo,
            IIndicatorRepository indicatorRepo,
            ICycleRepository cycleRepo,
            IAppraisalCycleRepository appraisalCycleRepo,
            IRepository<CurrencyRateVO, Id> currencyRepo,
            IAuthenticationRepository authenticationRepository,
            ISystemConfigurationRepository systemConfigurationRepository,
            IEmployeeRepository employeeRepository,
            IResultSheetRepository resultSheetRepository
    ) :
            IRequestHandler<
                    QueryEnvelope<Query, Result<List<Data>, Error>>,
                    Result<List<Data>, Error>
            >
    {
        /// <summary>
        /// Runs in a fixed order: settings check, configuration, employee, cycle, sheets, then one
        /// Data per sheet; the only explicit Failure return is for a missing cycle.
        /// </summary>
        public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken ct)
        {

            // The pattern accepts only a string made entirely of digits, so "3" passes while "3a"
            // or " 3" does not.
            var pattern = @"^\d+$";
            var regex = new System.Text.RegularExpressions.Regex(pattern);
            // The null-forgiving operator only silences the compiler; Regex.IsMatch throws
            // ArgumentNullException if the setting is actually null.
            if (!regex.IsMatch(options.Value.CycleStatusForSendAppraisalToAppraisalAppealNumber!))
            {
                // A non-numeric setting is reported through the slug provider as an
                // AppSettingsError before any data is read.
                ExceptionErrorSlugProvider.HandleException(new AppSettingsError());
            }
            // System configuration is a single row addressed by Id.Singleton, so the list holds at
            // most that one record.
            var options2 = await systemConfigurationRepository.Get(new AppSettinshSpec().ById(Id.Singleton).BuildForList());
            // When no configuration row exists, the null-conditional access falls back to false,
            // so competency categories count as disabled.
            var useCompetencyCategories = options2.FirstOrDefault()?.UseCompetencyCategories ?? false;
            // Role membership decides later whether an empty set of sheets is reported as an
            // error.
            var isAppraisee = sessionProvider.GetSession().IsInRole(KnownRoles.Appraisee.Code);
            // The employee record is looked up by the session's Id, which this code treats as an
            // employee Id.
            var employee = await employeeRepository.Get(new EmployeeSpec().ById(sessionProvider.GetSession().Id).BuildForList());
            var employeeId = employee.FirstOrDefault()!.Id;
            // Nationality selects which ongoing appraisal cycle applies to this employee.
            var employeeNationality = employee.FirstOrDefault()!.Nationality;
            var appraisalCycle = await appraisalCycleRepo.Get(
                    new GetOngoingAppraisalCycleSpec(employeeNationality!).BuildForList()
            );
            // With no ongoing cycle for the nationality there is nothing to assess, so the handler
            // returns a Failure instead of an empty list.
            if (!appraisalCycle.Any())
            {
                return Result.Failure<List<Data>, Error>(new CannotDoError());
            }
            // Single() below assumes exactly one ongoing cycle matched; more than one makes it
            // throw InvalidOperationException.
            var specsFilter = new ResultSheetSpec();
            var resultSheets = await resultSheetRepository
                    .Get(
                            specsFilter
                                    .ByAssessedEmployeeIdAndAppraisalCycleId(employeeId, appraisalCycle.Single().Id)
                                    .BuildForList()
                    );


            // The materialized list drives the loop, while the unmaterialized resultSheets
            // sequence is reused below to compose each sheet's join.
            var resultSheetQuery = await resultSheets.ToListAsync(cancellationToken: ct);
            // An appraisee with no sheet in the cycle gets NoReviewError; other roles with no
            // sheets reach the loop with nothing and return an empty Success list.
            if (isAppraisee == true && resultSheetQuery.Count == 0)
            {
                ExceptionErrorSlugProvider.HandleException(new NoReviewError());
            }
            // Collects one Data per result sheet, in the order the sheets were returned.
            var contexts = new List<Data>();
            foreach (var resultSheet in resultSheetQuery)
            {
                // This is the same first employee whose Id filtered the sheets.
                var current = employee.FirstOrDefault();
                // Combines the employee's own group, nationality and department data with the job
                // title stored on this sheet. The job title therefore follows the sheet, not the
                // employee's current post. Management area, sector and administration are wrapped
                // only when the department has them; otherwise they are null.
                var model = new Employee(
                        current.Id,
                        $"{employee.FirstOrDefault().NameAr.FullName}",
                        $"{employee.FirstOrDefault().NameEn.FullName}",
                        current.Code,
                        Id.FromGuid(resultSheet.SheetJobTitleId.ToGuid()),
                        Id.FromGuid(resultSheet.SheetJobTitleId.ToGuid()),
                        resultSheet.SheetJobTitle.NameAr.Content.Value,
                        resultSheet.SheetJobTitle.NameEn.Content.Value,
                        string.Empty,
                        current.EmployeeGroupId.ToGuid(),
                        current.EmployeeGroup.NameAr.Content.Value,
                        current.EmployeeGroup.LookupCode,
                        current.EmployeeGroup.NameEn.Content.Value,
                        current.Nationality.Name.ContentUnCached.Value,
                        current.Nationality,
                        current.NationalityId.ToGuid(),
                        current.Nationality.Name.ContentUnCached.Value,
                        current.Nationality.Name.ContentUnCached.Value,
                        null!,
                        null!,
                        null!,
                        null!,
                        null!,
                        null!,
                        null!,
                        string.Empty,
                        null!,
                        Id.FromGuid(current.Department.Id.ToGuid()),
                        null!,
                        null!,
                        null!,
                        current.Department.NameAr.Content.Value,
                        current.Department.NameEn.Content.Value,
                        null!,
                        current.SectionJobTitle?.LevelNumber!,
                        null!,
                        null!,
                        current.Department.ManagementArea is not null ? new ManagemanAreaVO(Id.FromGuid(current.Department.ManagementArea!.Id.ToGuid()), current.Department.ManagementArea!.NameAr.Content.Value, current.Department.ManagementArea!.NameEn.Content.Value) : null!,
                        current.Department.ManagementSector is not null ? new ManagemanSectorVO(Id.FromGuid(current.Department.ManagementSector!.Id.ToGuid()), current.Department.ManagementSector!.NameAr.Content.Value, current.Department.ManagementSector!.NameEn.Content.Value) : null!,
                        current.Department.ManagementAdministration is not null ? new ManagemanAdministrationVO(Id.FromGuid(current.Department.ManagementAdministration!.Id.ToGuid()), current.Department.ManagementAdministration!.NameAr.Content.Value, current.Department.ManagementAdministration!.NameEn.Content.Value) : null!,
                        null!,
                        null!
                );
                // The configuration is read again for each sheet; only the first row's
                // AppealMaxCount is used, as the version limit in the join below.
                var maxAppealCount = await systemConfigurationRepository.Get(new AppSettinshSpec().ById(Id.Singleton).BuildForList());
                // Restricts the rows to this sheet and keeps versions of the same core result
                // section and cycle that count as final. These are non-reconsidered versions at
                // the phase's max score on a closed sheet, non-reconsidered versions whose Version
                // has reached AppealMaxCount (for example Version 2 with a limit of 2), or
                // reconsidered versions below max score on a closed sheet. Because && binds
                // tighter than ||, the max-score test applies only to the first case.
                var appraisalVersionScores =
                        from rs in resultSheets.Where(x => x.Id == resultSheet.Id)
                        from versionElement in _objectiveResultVersionRepo.ObjectiveResultVersions
                                .Where(versionElement => rs.CoreResultSection.Id == versionElement.CoreResultSection.Id && versionElement.CoreResultSection.AppraisalCycleId == appraisalCycle.Single().Id &&
                                        (versionElement.AppraisalScoreId == versionElement.AppraisalEvaluationPhase.MaxScoreId &&
                                        (!versionElement.IsReconsider && resultSheet.Status == ResultSheetStatus.Closed)
                            || (!versionElement.IsReconsider && maxAppealCount.FirstOrDefault()!.AppealMaxCount <= versionElement.Version)
                            || (versionElement.IsReconsider && versionElement.AppraisalScoreId != versionElement.AppraisalEvaluationPhase.MaxScoreId && resultSheet.Status == ResultSheetStatus.Closed))
                                        )
                                .DefaultIfEmpty()
                        from AppraisalScore in _objectiveResultVersionRepo.AppraisalScores
                                .Where(AppraisalScore => versionElement.AppraisalScoreId == AppraisalScore.Id)
                                .DefaultIfEmpty()
                        select new
                        {
                            // Both left joins use DefaultIfEmpty, so versionElement and
                            // AppraisalScore can be null in a row while rs is always the sheet
                            // itself.
                            rs,
                            versionElement,
                            AppraisalScore
                        };

                // Grouping runs in memory after AsEnumerable; since every row comes from one
                // sheet, all rows share one structure type and numbering and normally form a
                // single group.
                var result2 =
                        from gr in appraisalVersionScores.AsEnumerable().GroupBy(gr => new
                        {
                            gr.rs.CoreResultSection.ResultStructureType,
                            gr.rs.CoreResultSection.UsedNumbering
                        })
                        let categoryScores =
                                context_categoryScores(gr, current, resultSheet)
                        let categoryTotalScore = useCompetencyCategories && categoryScores.Count != 0
                                ? categoryScores.Sum(i => i.section.indicator.Score.Value * i.section.indicator.Weight)
                                : (decimal?)null
                        let categoryTotalWeight = !useCompetencyCategories
                                ? 0m
                                : categoryScores.Sum(i => i.section.indicator.Weight)
                        let categoryName = context_categroyName(gr, resultSheet)
                        select new ResultSection(
                                Id.Singleton,
                                Id.FromGuid(resultSheet.CoreResultSection.ResultStructureType!.Value),
                                ResultStructureType.FromValue(gr.Key.ResultStructureType!.Value),
                                gr.Key.UsedNumbering,
                                categoryScores
                        );

                // Every ResultSection gets Id.Singleton, so grouping by Id yields one group and
                // one Data holding all sections for the sheet. If no sections were produced,
                // SingleOrDefault returns null and null is added.
                contexts.Add(result2.GroupBy(x => x.Id).AsEnumerable().Select(x => new Data(x.Key, x.ToList())).SingleOrDefault());


            }

            // The list has one entry per materialized sheet, and it is empty when a non-appraisee
            // has no sheets.
            return Result.Success<List<Data>, Error>(contexts);
        }

    }

}
