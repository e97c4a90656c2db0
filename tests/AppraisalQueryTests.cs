/*
 * Builds one appraisal scenario and checks the appraisal read queries against it, mostly through
 * app.Get, with a few commands sent through app.Dispatch. Every test first awaits the same static
 * seeding task, so Seed runs once and its ids stay in static fields for all tests. Seed writes
 * base rows with raw SQL, sends HR notices, then dispatches setup, question, competency, form and
 * request commands. Submit and AnswerAndSubmit read the new ids back with SQL. Tests that write
 * data (posting request B, adding a role, rule, form and request) leave it in place, so any test
 * that runs later sees those rows too.
 */
using CSharpFunctionalExtensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.AdminUnits.Queries;
using Sky.WelleRio.Application.AppraisalRules.Commands;
using Sky.WelleRio.Application.Appraisals.Commands;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries;
using Sky.WelleRio.Application.Competencies.Commands;
using Sky.WelleRio.Application.CompetencyRules.Commands;
using Sky.WelleRio.Application.Dashboard.Queries;
using Sky.WelleRio.Application.Employees.Commands;
using Sky.WelleRio.Application.Forms.Commands;
using Sky.WelleRio.Application.ProficiencyLevels.Commands;
using Sky.WelleRio.Application.ProficiencyLevels.Queries;
using Sky.WelleRio.Application.Properties.Commands;
using Sky.WelleRio.Application.Properties.Queries;
using Sky.WelleRio.Application.Questions.Commands;
using Sky.WelleRio.Application.RatingScales.Commands;
using Sky.WelleRio.Application.RatingScales.Queries;
using Sky.WelleRio.Application.Roles.Commands;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources.Localization;
using Xunit;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Band = Sky.WelleRio.Application.Properties.Contracts.OverallRating;
using FormState = Sky.WelleRio.Domain.Forms.EntityState;
using GetRequestOverallScore = Sky.WelleRio.Application.Appraisals.Queries.GetRequestOverallScore;
using RequestForm = Sky.WelleRio.Application.Appraisals.Contracts.Form;

using static Sky.WelleRio.Tests.AppFactory;

namespace Sky.WelleRio.Tests;

/// <summary>
/// Appraisal read jobs (Appraisals/Queries), dispatched through the program's IDispatcher on
/// MariaDB. Site "AQ": HQ (head 2001 Mona, the requester, in Ops) > Sales with 2002, 2003, 2004, 2005.
/// People come in as HR notices; setup, questions, competency and form come from jobs. Request A
/// holds 2002 (answered and submitted: essay "Kind to guests" + N/A, score 4 of 5) and 2003 (not
/// started); request B holds 2004, answered, submitted and accepted by 2004.
/// </summary>
public class AppraisalQueryTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// The first test to run stores Seed's task here, and the others await the same task. If
    /// seeding fails, the faulted task is kept, so every later await rethrows the same exception.
    /// </summary>
    private static Task? _seeded;
    /// <summary>
    /// Read once. It is used as the start date of each employee role and as the base of each
    /// request's due date, which is today plus 30 days.
    /// </summary>
    private static readonly DateOnly Today = DateOnly.FromDateTime(DateTime.Today);
    /// <summary>
    /// Filled by Seed and null until then, so a test must await seeding before it reads any of
    /// these.
    /// </summary>
    private static Id _site = null!, _mona = null!, _requestA = null!, _requestB = null!, _competency = null!, _level = null!;
    /// <summary>
    /// The essay question ids in creation order: index 0 is "Strengths?" and index 1 is "Goals?".
    /// AnswerAndSubmit and the last test rely on this order.
    /// </summary>
    private static readonly List<int> Questions = [];

    /// <summary>
    /// Runs in a fixed order: raw SQL rows, then notices for the site, units, grade, position,
    /// employee type and hires, then the unit-head sync, then commands that depend on ids read back
    /// from queries.
    /// </summary>
    private async Task Seed()
    {
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C1', 'Company')");
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL1', 'Cluster', 1)");
        // Copies the first row of SystemLanguages as the default language, so that table must
        // already hold at least one language.
        await app.Sql("insert into ClusterPreferences (ClusterId, UseAlternateNames, DefaultLanguageCode) select 1, 0, LanguageCode from SystemLanguages limit 1");
        await app.Sql("insert into Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) values (1, 'Daltedex', 1, 1, 1)");
        await app.Sql("insert into Users (UserId, ClusterId, UserTypeId, LoginId, UserName, UserScopeId, Email) values (1, 1, 1, 'admin', 'Admin', 1, 'admin@example.com')");
        // Any one country code serves. It is passed as the nationality of every hire below.
        var nationality = (string?)await app.Sql("select CountryCode from Countries limit 1");
        await app.Notice("PropertyAdded", new { PropertyCode = "AQ", PropertyName = "Site AQ" });
        await app.Notice("AdminUnitLevelAdded", new { PropertyCode = "AQ", LevelNumber = 1, LevelName = "Division" });
        await app.Notice("AdminUnitLevelAdded", new { PropertyCode = "AQ", LevelNumber = 2, LevelName = "Department" });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "AQ", AdminUnitCode = "HQ", AdminUnitName = "HQ", UnitLevel = 1, IsActive = true });
        // Sales and Ops both hang under HQ at level 2. The position notice below lists both units,
        // so hires can go to either one.
        await app.Notice("AdminUnitAdded", new { PropertyCode = "AQ", AdminUnitCode = "S", AdminUnitName = "Sales", ParentAdminUnitCode = "HQ", UnitLevel = 2, IsActive = true });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "AQ", AdminUnitCode = "O", AdminUnitName = "Ops", ParentAdminUnitCode = "HQ", UnitLevel = 2, IsActive = true });
        await app.Notice("GradeAdded", new { PropertyCode = "AQ", GradeCode = "G1", GradeName = "Grade One" });
        await app.Notice("PositionAdded", new { PropertyCode = "AQ", PositionCode = "RCP", PositionName = "Receptionist", GradeCodes = new[] { "G1" }, AdminUnitCodes = new[] { "S", "O" }, IsActive = true });
        await app.Notice("EmployeeTypeAdded", new { PropertyCode = "AQ", EmployeeTypeCode = "FT", EmployeeTypeName = "Full time" });
        // 2001 is placed in Ops and the other four in Sales. Mona's own unit is therefore not the
        // one whose employees are appraised.
        foreach (var number in new[] { "2001", "2002", "2003", "2004", "2005" })
            await app.Notice("EmployeeHired", new
            {
                PropertyCode = "AQ", EmployeeNumber = number, EmployeeName1 = "E" + number, EmployeeName4 = "Test", PositionCode = "RCP",
                AdminUnitCode = number == "2001" ? "O" : "S", GradeCode = "G1", EmployeeTypeCode = "FT", PositionState = "probation",
                JoiningDate = new DateTime(2024, 1, 15), Gender = "female", Email = $"{number}@example.com", NationalityCode = nationality
            });
        // The head assignment is sent between a start and an end sync notice for the site. It
        // makes 2001 the head of HQ.
        await app.Notice("SyncStarted", new { PropertyCode = "AQ" });
        await app.Notice("AdminUnitHeadSync", new { PropertyCode = "AQ", AdminUnitCode = "HQ", UnitHeadPropertyCode = "AQ", UnitHeadEmployeeNumber = "2001" });
        await app.Notice("SyncEnded", new { PropertyCode = "AQ" });

        // Mona's role covers Sales and Ops and is the posting role; ratings Low (to 50%) and High.
        _site = Id.Of((await app.Get(GetProperties.Query.Create(false, "Site AQ"))).Single().PropertyId);
        // _mona holds the UserId from the Employees row, not the employee number. Every command
        // acts as this user.
        _mona = await UserOf("2001");
        // Keeps only the units not named HQ, which are Sales and Ops. These ids become the role's
        // unit list for the site.
        var units = (await app.Get(GetAdminUnitsBasicDetails.Query.Create(_site, false, null))).Where(u => u.AdminUnitName != "HQ").Select(u => u.AdminUnitId).ToList();
        // The result unwrapped here is the new role's id, which the next two commands pass as
        // Id.Of(role).
        var role = Ok(await app.Dispatch(d => d.Dispatch(AddRole.Command.Create("Appraisers", null, null, null, [new(_site, units)]))));
        // The role starts today with no end date.
        Ok(await Run(AddEmployeeRole.Command.Create(_site, "2001", Id.Of(1), false, new(_site, Id.Of(role), Today, null))));
        // A score of 4 out of 5 is 80%. That is above Low's limit of 50, so it falls in High, as
        // the header assertion expects.
        List<Band> bands = [new() { OverallRatingName = "Low", OverallRatingLimit = 50, Color = "#FF0000" }, new() { OverallRatingName = "High", OverallRatingLimit = 100, Color = "#00FF00" }];
        // ScoreAndLabel is the mode under which queries report both a value such as "4/5" and a
        // band name.
        Ok(await Run(UpdateAppraisalSetup.Command.Create(_site, Id.Of(role), OverallRatingModes.ScoreAndLabel, false, bands)));

        // The scale runs from 1 to 5 in steps of 1, which gives scores written as "n/5".
        Ok(await Run(AddNumericRatingScale.Command.Create(_site, "Five", NumericScale.Create(1, 5, 1, "low", "high").Value, null)));
        // Single holds because this is the only scale on the site.
        var scale = (await app.Get(GetRatingScalesBasicDetails.Query.Create(_site, false))).Single().RatingScaleId;
        Ok(await Run(UpdateCompetencySetup.Command.Create(_site, false, WeighingMethod.Weight.ID, scale, false)));
        Ok(await Run(AddProficiencyLevel.Command.Create(_site, 1, "Basic", Color.Create("#000001").Value, null)));
        // The site's only level. Its id is used for the competency, the rule outcomes and the
        // indicator answers.
        _level = Id.Of((await app.Get(GetProficiencyLevelsBasicDetails.Query.Create(_site, false))).Single().LevelId);
        var levelInfo = ProficiencyLevelInfo.Create(_level, true, true, Domain.Competencies.EntityState.Added, [CompetencyIndicatorInfo.Create(1, "Greets guests", false, null, null)]).Value;
        // The competency "Service" has one indicator, "Greets guests", at _level.
        _competency = Id.Of(Ok(await app.Dispatch(d => d.Dispatch(AddCompetency.Command.Create(_site, null, "Service", [levelInfo], null, null, false)))));
        var outcome = CompetencyRuleOutcomeInfo.Create(_competency, _level, null, false, false).Value;
        // This rule gives no admin unit. The last test's rule for Care and Service is tied to
        // Sales instead.
        Ok(await Run(AddCompetencyRule.Command.Create(_site, CompetencyRuleInfo.Create(1, [outcome], true, null, null, null, null).Value)));
        // Each AddQuestion returns the new question's id, which is appended in order.
        foreach (var text in new[] { "Strengths?", "Goals?" })
            Questions.Add(Ok(await app.Dispatch(d => d.Dispatch(AddQuestion.Command.Create(_site, AppraisalMethod.Essay.ID, text, null, 20)))));
        // Section 1 holds both questions, numbered 1 and 2 from their index in Questions.
        var essay = FormSectionInfo.Create(null, 1, AppraisalMethod.Essay.ID, "Essay", null, FormState.Added,
            Questions.Select((q, i) => FormSectionQuestionInfo.Create(Id.Of(q), i + 1, null, FormState.Added)).ToList()).Value;
        // Section 2 lists no questions. The queries still show Service under Skills.
        var skills = FormSectionInfo.Create(null, 2, AppraisalMethod.Competency.ID, "Skills", null, FormState.Added, []).Value;
        // The managerial form "Yearly" holds the essay section and the competency section.
        var form = Ok(await app.Dispatch(d => d.Dispatch(AddForm.Command.Create(_site, "Yearly", null, AppraisalType.Managerial.ID, [essay, skills]))));

        // Only 2002 is answered, so 2003 stays Assigned and remains Mona's only open task.
        _requestA = await Submit(form, "2002", "2003");
        await AnswerAndSubmit("2002");
        _requestB = await Submit(form, "2004");
        await AnswerAndSubmit("2004");
        // 2004 accepts her own result as her own user. Only this request then counts as ready for
        // posting.
        Ok(await Run(AcceptAppraisalRequest.Command.Create(_site, _requestB, await UserOf("2004"))));
    }

    /// <summary>
    /// Mona submits a request for the given employees with one form weighted 100. The command's
    /// result is not an id, so the new request's id is taken as the site's highest RequestId, which
    /// assumes the newest request has the largest id.
    /// </summary>
    private async Task<Id> Submit(int form, params string[] employees)
    {
        // The localizer is resolved from a service scope and handed to the command.
        var localizer = await app.InScope(sp => Task.FromResult(sp.GetRequiredService<IStringLocalizer<Localization>>()));
        Ok(await app.Dispatch(d => d.Dispatch(SubmitAppraisalRequest.Command.Create(_site, _mona, "Yearly review", Today.AddDays(30),
            [new RequestForm { FormId = form, Weight = 100 }], [.. employees], false, localizer))));
        return Id.Of(await Number("select max(RequestId) from AppraisalRequests where PropertyId = @p0", (int)_site));
    }

    /// <summary>
    /// Mona answers and submits as appraiser in this order: section 1 (the essay answer and the
    /// N/A), then one indicator in section 2, then the submission.
    /// </summary>
    private async Task AnswerAndSubmit(string employee)
    {
        var appraisal = await AppraisalOf(employee);
        Ok(await Run(AnswerEssayQuestions.Command.Create(_site, appraisal, _mona, 1,
            [new() { QuestionId = Questions[0], EssayAnswer = "Kind to guests" }, new() { QuestionId = Questions[1], IsNAAnswer = true }])));
        // An indicator row already exists for the appraisal before anything is answered. The query
        // expects one row and takes its IndicatorId.
        var indicator = await Number("select IndicatorId from AppraisalIndicatorAnswers where AppraisalId = @p0", (int)appraisal);
        // A score of 4 for Service in section 2 gives the "4/5" that the result queries report.
        Ok(await Run(AnswerIndicators.Command.Create(_site, appraisal, 2, _competency, _level, _mona, [new() { IndicatorId = indicator, Score = 4 }])));
        Ok(await Run(SubmitAppraisal.Command.Create(_site, appraisal, _mona)));
    }

    /// <summary>
    /// Shorthand for commands that answer with Result&lt;bool, Error&gt;. Commands that return a
    /// new id are sent through app.Dispatch directly.
    /// </summary>
    private Task<Result<bool, Error>> Run(ICommand<Result<bool, Error>> command) => app.Dispatch(d => d.Dispatch(command));

    private async Task<int> Number(string sql, params object?[] values) => Convert.ToInt32(await app.Sql(sql, values));

    private async Task<Id> UserOf(string number) => Id.Of(await Number("select UserId from Employees where EmployeeNumber = @p0", number));

    /// <summary>
    /// Matches on the employee number alone. In the last test 2005 has two appraisals, so that test
    /// filters by FormId instead.
    /// </summary>
    private async Task<Id> AppraisalOf(string number) => Id.Of(await Number("select AppraisalId from Appraisals where EmployeeNumber = @p0", number));

    [Fact]
    public async Task Lookup_lists_are_read()
    {
        // Whichever test comes first starts seeding, and the rest wait for that same task.
        await (_seeded ??= Seed());
        Assert.Equal(8, (await app.Get(GetAppraisalStates.Query.Create(false))).Count);
        Assert.Equal(4, (await app.Get(GetAppraisalTypes.Query.Create(false))).Count);
        // Exactly these two methods are expected, in this order.
        Assert.Equal(["Competency", "Essay"], (await app.Get(GetAppraisalMethods.Query.Create(false))).Select(m => m.MethodName));
        Assert.NotEmpty(await app.Get(GetWeighingMethods.Query.Create(false)));
    }

    [Fact]
    public async Task One_appraisal_is_read_by_its_appraiser()
    {
        await (_seeded ??= Seed());
        // 2002 and 2004 are submitted, so 2003 is Mona's only task, and it has no answers yet.
        var appraisal = (await app.Get(GetMyAppraisalTasks.Query.Create(_mona, false))).Single();
        Assert.Equal(("2003", AppraisalTypes.Managerial, 0), (appraisal.EmployeeNumber, appraisal.AppraisalType, appraisal.AnsweredQuestionsCount));
        var done = await AppraisalOf("2002");

        var header = await app.Get(GetApprisalMainDetails.Query.Create(_site, done, false, null!));
        // "E2002 Test" joins name parts 1 and 4 from the hire notice. The score of 4/5 is 80%,
        // which lands in the High band.
        Assert.Equal(("E2002 Test", "Yearly review", "4/5", "High"), (header.EmployeeName, header.RequestReason, header.OverallScore!.OverallScoreValue, header.OverallScore.OverallRatingName));
        var sections = await app.Get(GetApprisalSectionsMainDetails.Query.Create(_site, done, false));
        // The N/A answer counts as answered, so Essay is 2 of 2. Skills counts its one scored
        // indicator, so it is 1 of 1.
        Assert.Equal([("Essay", 2, 2), ("Skills", 1, 1)], sections.Select(s => (s.SectionTitle, s.AnsweredQuestions, s.TotalQuestions)));
        // Essay has no competencies, so its joined list is the empty string.
        Assert.Equal([("Essay", ""), ("Skills", "Service")], (await app.Get(GetAppraisalSections.Query.Create(_site, done, false)))
            .Select(s => (s.SectionTitle!, string.Join(",", s.Competencies.Select(c => c.CompetencyName)))));

        var questions = await app.Get(GetAppraisalQuestions.Query.Create(_site, done, 1, false));
        // The N/A question has no essay text and its flag is set.
        Assert.Equal([("Strengths?", "Kind to guests", false), ("Goals?", null, true)], questions.Questions.Select(q => (q.QuestionText, q.EssayAnswer, q.IsNAAnswer)));
        // The competency is complete once its only indicator has a score.
        Assert.True((await app.Get(GetApprisalCompetencies.Query.Create(_site, done, 2, false))).Single(c => c.CompetencyName == "Service").Completed);
        var indicators = await app.Get(GetAppraisalCompetencyIndicators.Query.Create(_site, done, 2, _competency, false));
        Assert.Equal(("Basic", "Greets guests", 4), (indicators.LevelName, indicators.Indicators!.Single().IndicatorName, indicators.Indicators!.Single().Score));
        // Both null arguments leave the category filter open.
        var byCategory = await app.Get(GetAppraisalCompetenciesByCategory.Query.Create(_site, done, 2, null, null, false));
        Assert.Equal(4, byCategory.Single().Competencies.Single().Indicators.Single().Score);

        // An unknown appraisal is the query's NotFound error.
        var missing = await app.Dispatch(d => d.Dispatch(GetApprisalMainDetails.Query.Create(_site, Id.Of(9999), false, null!)));
        // An unknown id comes back as an error in the Result instead of being thrown. The key is
        // written as site-id.
        Assert.Equal(Error.NotFound("Appraisal", "Appraisal", $"{_site}-9999").Message, missing.Error.Message);
    }

    [Fact]
    public async Task A_request_and_an_employee_result_are_read()
    {
        await (_seeded ??= Seed());
        var mine = await app.Get(GetMyAppraisalRequests.Query.Create(_mona, false));
        // Ordered by id: request A has none of its two employees accepted, and request B has its
        // one employee, 2004, accepted.
        Assert.Equal([(0, 2), (1, 1)], mine.OrderBy(r => r.RequestId).Select(r => (r.AcceptedEmployeesCount, r.EmployeesCount)));
        // While request A is still open, Mona is offered only Cancel.
        Assert.Equal([RequestAction.Cancel], (await app.Get(GetRequestMainDetails.Query.Create(_site, _mona, _requestA, false))).VisibleActions);
        var employees = await app.Get(GetRequestEmployeeAppraisals.Query.Create(_site, _requestA, _mona, false, null!, null));
        // A submitted appraisal reads as Assessed and an unstarted one as Assigned.
        Assert.Equal([("2002", "Assessed"), ("2003", "Assigned")], employees.OrderBy(e => e.EmployeeNumber).Select(e => (e.EmployeeNumber, e.Appraisals.Single().AppraisalStateName)));
        Assert.All(employees, e => Assert.Equal(("E2001 Test", "2001"), (e.Appraisals.Single().AppraiserName, e.Appraisals.Single().AppraiserEmployeeNumber)));

        // Mona, as requester and appraiser, may see the overall results.
        var result = await app.Get(GetResultMainDetails.Query.Create(_site, _requestA, "2002", null!, _mona, false));
        Assert.Equal(("E2001 Test", true), (result.Appraisers.Single().EmployeeName, result.CanViewOverallResults));
        // 2002 sees her own result with the Accept action, since she has not accepted yet.
        var own = await app.Get(GetMyResultMainDetails.Query.Create(_site, _requestA, "2002", null!, await UserOf("2002"), false));
        Assert.Equal([RequestAction.Accept], own.VisibleActions);
        Assert.Equal("Sales", own.EmployeeAdminUnitName);
        Assert.Equal("4/5", (await app.Get(GetRequestOverallScore.Query.Create(_site, _requestA, null!, "2002", false))).OverallScoreValue);

        // Skills comes before Essay in this query, unlike the per-appraisal sections above.
        // overall[1] below is the Essay section.
        var overall = await app.Get(GetRequestOverallResultSections.Query.Create(_site, _requestA, "2002", false));
        Assert.Equal([("Skills", "Service"), ("Essay", "")], overall.Select(s => (s.SectionTitle, string.Join(",", s.Competencies.Select(c => c.CompetencyName)))));
        // The Essay section's own keys choose which appraisals' answers are gathered.
        var essay = await app.Get(GetRequestOverallEssaySection.Query.Create(_site, _requestA, "2002", overall[1].SectionKeys, false));
        Assert.Equal([("Goals?", null), ("Strengths?", "Kind to guests")], essay.OrderBy(q => q.QuestionText).Select(q => (q.QuestionText, q.EssayAnswers.Single().EssayAnswer)));
        var competencies = await app.Get(GetRequestOverallCompetencySection.Query.Create(_site, _requestA, null!, null!, "2002", false));
        // With a single appraiser, the average of the one score of 4 is 4.
        Assert.Equal(4m, competencies.Single().Competencies.Single().Indicators.Single().AvgScore);
        var sections = await app.Get(GetMyResultSections.Query.Create(_site, _requestA, null!, "2002", false));
        // Skills carries competencies rather than questions, so its question count is 0.
        Assert.Equal([("Essay", 2), ("Skills", 0)], sections.OrderBy(s => s.SectionNumber).Select(s => (s.SectionTitle, s.Questions.Count)));
        Assert.Equal("4/5", sections.Single(s => s.SectionTitle == "Skills").CompetencyCategories.Single().Competencies.Single().OverallScore.OverallScoreValue);
    }

    [Fact]
    public async Task Employees_are_listed_posted_and_their_history_read()
    {
        await (_seeded ??= Seed());
        // All five hires appear in number order, including Mona.
        Assert.Equal(["2001", "2002", "2003", "2004", "2005"], (await app.Get(GetEmployees.Query.Create(_site, _mona, false, null!, null!, null!, null))).Select(e => e.EmployeeNumber));
        Assert.Equal("Sales", (await app.Get(GetEmployees.Query.Create(_site, _mona, false, "2004"))).Single().AdminUnitName);

        // Only 2004 is ready, because 2004 accepted request B. 2002 has not accepted request A.
        var forPosting = await app.Get(GetEmployeesAppraisalsForPosting.Query.Create(_site, _mona, null!, false, null!, null!));
        Assert.Equal([("2004", "4/5")], forPosting.Select(p => (p.EmployeeNumber, p.OverallScore.OverallScoreValue)));
        // Posting request B's appraisal for 2004 removes it from the posting list.
        Ok(await Run(PostAppraisals.Command.Create(_site, _mona, [new RequestKeys { RequestId = (int)_requestB, EmployeeNumber = "2004" }])));
        Assert.Empty(await app.Get(GetEmployeesAppraisalsForPosting.Query.Create(_site, _mona, null!, false, null!, null!)));

        // Filtering by the Posted final state returns only the appraisal just posted.
        var history = await app.Get(GetAppraisalHistory.Query.Create(_site, _mona, null!, null!, null!, AppraisalFinalState.Posted, false, null!, null!));
        Assert.Equal([("2004", "Posted")], history.Select(h => (h.EmployeeNumber, h.AppraisalStateName)));
        var summary = await app.Get(GetLastAppraisalSummary.Query.Create(_site, Id.Of(2004), false));
        // One posted review scored 4 gives an average of 4.
        Assert.Equal(("E2004 Test", 4m, 1), (summary.EmployeeName, summary.AverageScore, summary.AppraisalsReviewsCount));
        // Mona submitted the appraisals of 2002 and 2004, which makes 2.
        Assert.Equal(2, (await app.Get(GetLastAppraisalSummary.Query.Create(_site, Id.Of(2001), false))).AppraisalsSubmittedCount);
    }

    [Fact]
    public async Task Results_weigh_answers_leave_drafts_out_and_feed_the_dashboard()
    {
        await (_seeded ??= Seed());
        // 2003 may request for Sales; a rule sends 2005 to 2002; Sales is asked Care (weight 80, indicators 70/30) and Service (20).
        var sales = (await app.Get(GetAdminUnitsBasicDetails.Query.Create(_site, false, null))).Single(u => u.AdminUnitName == "Sales").AdminUnitId;
        var role = Ok(await app.Dispatch(d => d.Dispatch(AddRole.Command.Create("Leads", null, null, null, [new(_site, [sales])]))));
        // The "Leads" role covers only Sales, so 2003 can submit a request for 2005.
        Ok(await Run(AddEmployeeRole.Command.Create(_site, "2003", Id.Of(1), false, new(_site, Id.Of(role), Today, null))));
        var appraisee = new CollectionItemKey<string> { Type = KeyType.Item, Key = "2005" };
        Ok(await Run(AddAppraisalRule.Command.Create(_site, AppraisalRuleInfo.Create(null, null, null, null, appraisee, _site, "2002", null, null).Value, 1)));
        // Care's two indicators carry 70 and 30, the weights used in the worked score below.
        var levelInfo = ProficiencyLevelInfo.Create(_level, false, true, Domain.Competencies.EntityState.Added,
            [CompetencyIndicatorInfo.Create(1, "Smiles", false, null, 70), CompetencyIndicatorInfo.Create(2, "Listens", false, null, 30)]).Value;
        var care = Id.Of(Ok(await app.Dispatch(d => d.Dispatch(AddCompetency.Command.Create(_site, null, "Care", [levelInfo], null, null, false)))));
        // Care is weighted 80 and Service 20, which sum to 100, at the same level.
        List<CompetencyRuleOutcomeInfo> outcomes = [CompetencyRuleOutcomeInfo.Create(care, _level, 80, false, false).Value, CompetencyRuleOutcomeInfo.Create(_competency, _level, 20, false, false).Value];
        // Unlike Seed's rule, this rule is tied to Sales, where 2005 works.
        Ok(await Run(AddCompetencyRule.Command.Create(_site, CompetencyRuleInfo.Create(1, outcomes, false, Id.Of(sales), null, null, null).Value)));
        var section = FormSectionInfo.Create(null, 1, AppraisalMethod.Essay.ID, "Essay", null, FormState.Added, [FormSectionQuestionInfo.Create(Id.Of(Questions[0]), 1, null, FormState.Added)]).Value;
        // A self form with one essay section that holds only "Strengths?".
        var self = Ok(await app.Dispatch(d => d.Dispatch(AddForm.Command.Create(_site, "Self", null, AppraisalType.Self.ID, [section]))));
        // The lowest FormId on the site is Seed's "Yearly" form, since it was the first form
        // added.
        var yearly = await Number("select min(FormId) from Forms where PropertyId = @p0", (int)_site);
        var localizer = await app.InScope(sp => Task.FromResult(sp.GetRequiredService<IStringLocalizer<Localization>>()));
        var requester = await UserOf("2003");
        // 2003 requests two forms at 50 each for 2005. The Yearly form's appraisal is then
        // answered by 2002 and the self form's by 2005.
        Ok(await app.Dispatch(d => d.Dispatch(SubmitAppraisalRequest.Command.Create(_site, requester, "Mid-year", Today.AddDays(30),
            [new RequestForm { FormId = yearly, Weight = 50 }, new RequestForm { FormId = self, Weight = 50 }], ["2005"], false, localizer))));
        var request = Id.Of(await Number("select max(RequestId) from AppraisalRequests where PropertyId = @p0", (int)_site));
        // 2005 has one appraisal per form, so each is picked out by FormId.
        var managerial = Id.Of(await Number("select AppraisalId from Appraisals where EmployeeNumber = '2005' and FormId = @p0", yearly));
        var own = Id.Of(await Number("select AppraisalId from Appraisals where EmployeeNumber = '2005' and FormId = @p0", self));

        // 2002 answers and submits; 2005 starts her self review and leaves it a draft.
        var (appraiser, employee) = (await UserOf("2002"), await UserOf("2005"));
        Ok(await Run(AnswerEssayQuestions.Command.Create(_site, managerial, appraiser, 1,
            [new() { QuestionId = Questions[0], EssayAnswer = "Kind" }, new() { QuestionId = Questions[1], IsNAAnswer = true }])));
        // Care scores 4 and 2. With weights 70 and 30 that gives (280 + 60) / 100 = 3.4.
        Ok(await Run(AnswerIndicators.Command.Create(_site, managerial, 2, care, _level, appraiser, [new() { IndicatorId = 1, Score = 4 }, new() { IndicatorId = 2, Score = 2 }])));
        // Service scores 5. It enters the section score with its rule weight of 20.
        Ok(await Run(AnswerIndicators.Command.Create(_site, managerial, 2, _competency, _level, appraiser, [new() { IndicatorId = 1, Score = 5 }])));
        Ok(await Run(SubmitAppraisal.Command.Create(_site, managerial, appraiser)));
        // 2005 answers only "Strengths?" and never submits, so this appraisal stays a draft.
        Ok(await Run(AnswerEssayQuestions.Command.Create(_site, own, employee, 1, [new() { QuestionId = Questions[0], EssayAnswer = "Draft self note" }])));

        // Care is (4·70 + 2·30) / 100 = 3.4, the section (4·56 + 2·24 + 5·20) / 100 = 3.72; the draft is left out.
        var sections = await app.Get(GetMyResultSections.Query.Create(_site, request, null!, "2005", false));
        var category = sections.Single(s => s.SectionTitle == "Skills").CompetencyCategories.Single();
        // The section score of 3.72 is shown to one decimal as "3.7/5", and Care's 3.4 as "3.4/5".
        Assert.Equal(("3.7/5", "3.4/5"), (category.OverallScore.OverallScoreValue, category.Competencies.Single(c => c.CompetencyName == "Care").OverallScore.OverallScoreValue));
        // Only the submitted answer appears. "Draft self note" is left out.
        Assert.Equal(["Kind"], sections.Single(s => s.SectionTitle == "Essay").Questions.Single(q => q.QuestionText == "Strengths?").EssayAnswers.Select(a => a.EssayAnswer));
        var overall = await app.Get(GetRequestOverallResultSections.Query.Create(_site, request, "2005", false));
        // Every section key points at the managerial appraisal, because the self appraisal is
        // still a draft.
        Assert.All(overall.SelectMany(s => s.SectionKeys), k => Assert.Equal((int)managerial, k.AppraisalId));
        List<SectionKey> keys = [new() { AppraisalId = (int)managerial, SectionNumber = 1 }, new() { AppraisalId = (int)own, SectionNumber = 1 }];
        // The draft's key is passed on purpose, and its answer is still left out.
        var essay = await app.Get(GetRequestOverallEssaySection.Query.Create(_site, request, "2005", keys, false));
        Assert.Equal(["Kind"], essay.Single(q => q.QuestionText == "Strengths?").EssayAnswers.Select(a => a.EssayAnswer));

        // The started self review is not new; 2002 may accept request A, whose appraisal is assessed.
        Assert.Equal(0, (await app.Get(GetMyAppraisalsStatistics.Query.Create(employee, false))).NewTasksCount);
        // 2002 may accept request A, whose appraisal is Assessed.
        Assert.True((await app.Get(GetMyAppraisalResults.Query.Create(appraiser, false))).CanAccept);
    }
}
