/*
 * Integration tests that drive appraisal rules and appraisal requests through the program's
 * dispatcher, against the per-fixture database that AppFactory creates. A static seed task builds
 * the shared data once for the class: sites, units and staff arrive as HR notices, and role,
 * scale, competency, form and rule are added by commands. Every test awaits that task first and
 * then only adds to the data. The AP tests use different employees (2002, 2003 and 2005, then
 * 2004), so no appraisal is looked up twice. The rule tests use sites RB and RC, so AP's rule
 * numbering is left alone. Helpers read ids and state numbers back with raw SQL.
 */
using System.Net;
using CSharpFunctionalExtensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.AdminUnits.Queries;
using Sky.WelleRio.Application.AppraisalRules.Commands;
using Sky.WelleRio.Application.AppraisalRules.Queries;
using Sky.WelleRio.Application.Appraisals.Commands;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Competencies.Commands;
using Sky.WelleRio.Application.CompetencyRules.Commands;
using Sky.WelleRio.Application.Employees.Commands;
using Sky.WelleRio.Application.Forms.Commands;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.WelleRio.Application.Positions.Commands;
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
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources.Localization;
using Xunit;
using Band = Sky.WelleRio.Application.Properties.Contracts.OverallRating;
using FormState = Sky.WelleRio.Domain.Forms.EntityState;
using RequestForm = Sky.WelleRio.Application.Appraisals.Contracts.Form;

using static Sky.WelleRio.Tests.AppFactory;

namespace Sky.WelleRio.Tests;

/// <summary>
/// Appraisal rules and the life of an appraisal request, dispatched through the program's
/// IDispatcher on MariaDB. Site "AP": HQ (head 2001 Mona, the requester, who works in Ops) > Sales
/// (no head) with 2002, 2003, 2004, 2005; rule 1 sends 2003 to 2004. Sites "RB" and "RC" are for the rule jobs alone.
/// Organisation and people come in as HR notices; questions, competency, form, role come from jobs.
/// </summary>
public class AppraisalLifeTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// Cached seed task, shared by every test in the class, so the seed runs once; if it throws,
    /// the faulted task stays cached and each later await rethrows.
    /// </summary>
    private static Task? _seeded;
    private static readonly DateOnly Today = DateOnly.FromDateTime(DateTime.Today);
    /// <summary>
    /// Ids captured during Seed and passed by the tests to answer commands; they hold real values
    /// only once Seeded has completed.
    /// </summary>
    private static int _formId, _competency, _level;
    /// <summary>
    /// Ids of the two essay questions in the order they were added; _questions[0] is the one with
    /// the 20-character limit.
    /// </summary>
    private static List<int> _questions = [];

    /// <summary>
    /// With ??=, the first caller starts Seed and every later caller awaits that same task instead
    /// of seeding again.
    /// </summary>
    private Task Seeded() => _seeded ??= Seed();

    /// <summary>
    /// Rows that no notice creates are put in by SQL first; then each site's organisation and staff
    /// arrive as notices; then a sync run names the HQ head; the remaining setup goes through
    /// commands.
    /// </summary>
    private async Task Seed()
    {
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C1', 'Company')");
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL1', 'Cluster', 1)");
        // The cluster's default language is whichever SystemLanguages row comes first, so this
        // relies on the program's own database set-up having filled that table.
        await app.Sql("insert into ClusterPreferences (ClusterId, UseAlternateNames, DefaultLanguageCode) select 1, 0, LanguageCode from SystemLanguages limit 1");
        await app.Sql("insert into Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) values (1, 'Daltedex', 1, 1, 1)");
        await app.Sql("insert into Users (UserId, ClusterId, UserTypeId, LoginId, UserName, UserScopeId, Email) values (1, 1, 1, 'admin', 'Admin', 1, 'admin@example.com')");
        // One nationality is used for every hire: the first country code found.
        var nationality = (string?)await app.Sql("select CountryCode from Countries limit 1");
        // AP gets five staff, while RB and RC get two each; employee numbers differ across sites,
        // so a number alone finds one employee.
        foreach (var (code, staff) in new[] { ("AP", new[] { "2001", "2002", "2003", "2004", "2005" }), ("RB", new[] { "3001", "3002" }), ("RC", new[] { "4001", "4002" }) })
        {
            await app.Notice("PropertyAdded", new { PropertyCode = code, PropertyName = "Site " + code });
            await app.Notice("AdminUnitLevelAdded", new { PropertyCode = code, LevelNumber = 1, LevelName = "Division" });
            await app.Notice("AdminUnitLevelAdded", new { PropertyCode = code, LevelNumber = 2, LevelName = "Department" });
            // Each site gets the same tree: HQ at level 1, with Sales and Ops under it at level 2;
            // the position RCP may be held in both units.
            await app.Notice("AdminUnitAdded", new { PropertyCode = code, AdminUnitCode = "HQ", AdminUnitName = "HQ", UnitLevel = 1, IsActive = true });
            await app.Notice("AdminUnitAdded", new { PropertyCode = code, AdminUnitCode = "S", AdminUnitName = "Sales", ParentAdminUnitCode = "HQ", UnitLevel = 2, IsActive = true });
            await app.Notice("AdminUnitAdded", new { PropertyCode = code, AdminUnitCode = "O", AdminUnitName = "Ops", ParentAdminUnitCode = "HQ", UnitLevel = 2, IsActive = true });
            await app.Notice("GradeAdded", new { PropertyCode = code, GradeCode = "G1", GradeName = "Grade One" });
            await app.Notice("PositionAdded", new { PropertyCode = code, PositionCode = "RCP", PositionName = "Receptionist", GradeCodes = new[] { "G1" }, AdminUnitCodes = new[] { "S", "O" }, IsActive = true });
            await app.Notice("EmployeeTypeAdded", new { PropertyCode = code, EmployeeTypeCode = "FT", EmployeeTypeName = "Full time" });
            // Numbers ending in 1 (2001, 3001, 4001) are hired into Ops and all the others into
            // Sales.
            foreach (var number in staff)
                await app.Notice("EmployeeHired", new
                {
                    PropertyCode = code, EmployeeNumber = number, EmployeeName1 = "E" + number, EmployeeName4 = "Test", PositionCode = "RCP",
                    AdminUnitCode = number.EndsWith('1') ? "O" : "S", GradeCode = "G1", EmployeeTypeCode = "FT", PositionState = "probation",
                    JoiningDate = new DateTime(2024, 1, 15), Gender = "female", Email = $"{number}@example.com", NationalityCode = nationality
                });
        }
        // A unit head comes only inside a sync run.
        await app.Notice("SyncStarted", new { PropertyCode = "AP" });
        // Only AP's HQ gets a head; RB and RC have no unit heads at all.
        await app.Notice("AdminUnitHeadSync", new { PropertyCode = "AP", AdminUnitCode = "HQ", UnitHeadPropertyCode = "AP", UnitHeadEmployeeNumber = "2001" });
        await app.Notice("SyncEnded", new { PropertyCode = "AP" });

        // The requester's role covers both units and is the posting role; Mona holds it.
        var site = await Site("AP");
        // Every unit but HQ, that is Sales and Ops, goes into the role, so the role covers every
        // unit an AP employee works in.
        var units = (await app.Get(GetAdminUnitsBasicDetails.Query.Create(site, false, null))).Where(u => u.AdminUnitName != "HQ").Select(u => u.AdminUnitId).ToList();
        var role = Ok(await app.Dispatch(d => d.Dispatch(AddRole.Command.Create("Appraisers", null, null, null, [new(site, units)]))));
        Ok(await Run(AddEmployeeRole.Command.Create(site, "2001", Id.Of(1), false, new(site, Id.Of(role), Today, null))));
        List<Band> bands = [new() { OverallRatingName = "Low", OverallRatingLimit = 50, Color = "#FF0000" }, new() { OverallRatingName = "High", OverallRatingLimit = 100, Color = "#00FF00" }];
        // The role just given to 2001 becomes the posting role, with two score bands whose limits
        // are 50 and 100.
        Ok(await Run(UpdateAppraisalSetup.Command.Create(site, Id.Of(role), OverallRatingModes.ScoreAndLabel, false, bands)));

        // Scores 1..5, one competency with one indicator at one level, a rule giving it to all.
        Ok(await Run(AddNumericRatingScale.Command.Create(site, "Five", NumericScale.Create(1, 5, 1, "low", "high").Value, null)));
        // Single throws unless the site has exactly one scale, the one added above.
        var scale = (await app.Get(GetRatingScalesBasicDetails.Query.Create(site, false))).Single().RatingScaleId;
        Ok(await Run(UpdateCompetencySetup.Command.Create(site, false, WeighingMethod.Weight.ID, scale, false)));
        Ok(await Run(AddProficiencyLevel.Command.Create(site, 1, "Basic", Color.Create("#000001").Value, null)));
        _level = (await app.Get(GetProficiencyLevelsBasicDetails.Query.Create(site, false))).Single().LevelId;
        // The indicator is numbered 1; the N/A test later expects an error message built from this
        // number.
        var levelInfo = ProficiencyLevelInfo.Create(Id.Of(_level), true, true, Domain.Competencies.EntityState.Added, [CompetencyIndicatorInfo.Create(1, "Greets guests", false, null, null)]).Value;
        _competency = Ok(await app.Dispatch(d => d.Dispatch(AddCompetency.Command.Create(site, null, "Service", [levelInfo], null, null, false))));
        var outcome = CompetencyRuleOutcomeInfo.Create(Id.Of(_competency), Id.Of(_level), null, false, false).Value;
        // Because of this rule, each appraisal created later has an indicator answer row, which
        // the tests read back by AppraisalId.
        Ok(await Run(AddCompetencyRule.Command.Create(site, CompetencyRuleInfo.Create(1, [outcome], true, null, null, null, null).Value)));

        // A managerial form: an essay section of two questions and a competency section.
        foreach (var text in new[] { "Strengths?", "Goals?" })
            _questions.Add(Ok(await app.Dispatch(d => d.Dispatch(AddQuestion.Command.Create(site, AppraisalMethod.Essay.ID, text, null, 20)))));
        // Section 1 is the essay section, and its questions are numbered 1 and 2 in list order;
        // essay answers later name section 1.
        var essay = FormSectionInfo.Create(null, 1, AppraisalMethod.Essay.ID, "Essay", null, FormState.Added,
            _questions.Select((q, i) => FormSectionQuestionInfo.Create(Id.Of(q), i + 1, null, FormState.Added)).ToList()).Value;
        // Section 2 has no questions of its own; indicator answers later name section 2.
        var skills = FormSectionInfo.Create(null, 2, AppraisalMethod.Competency.ID, "Skills", null, FormState.Added, []).Value;
        _formId = Ok(await app.Dispatch(d => d.Dispatch(AddForm.Command.Create(site, "Yearly", null, AppraisalType.Managerial.ID, [essay, skills]))));

        // This is AP's rule 1: the appraiser of employee 2003 is 2004.
        Ok(await Run(AddAppraisalRule.Command.Create(site, Rule(site, appraisee: "2003", appraiser: "2004"), 1)));
    }

    /// <summary>
    /// The result is returned still wrapped, so tests can inspect failures; Ok unwraps it where
    /// success is expected.
    /// </summary>
    private Task<Result<bool, Error>> Run(ICommand<Result<bool, Error>> command) => app.Dispatch(d => d.Dispatch(command));

    /// <summary>
    /// The site is found by its name; Single requires exactly one match, and "Site AP", "Site RB"
    /// and "Site RC" each match only themselves.
    /// </summary>
    private async Task<Id> Site(string code) => Id.Of((await app.Get(GetProperties.Query.Create(false, "Site " + code))).Single().PropertyId);

    /// <summary>
    /// Gives the first cell as an int. When no row is found, the scalar is null, which Convert
    /// turns into 0; a SQL NULL cell arrives as DBNull, which Convert rejects.
    /// </summary>
    private async Task<int> Number(string sql, params object?[] values) => Convert.ToInt32(await app.Sql(sql, values));

    private async Task<Id> UserOf(string number) => Id.Of(await Number("select UserId from Employees where EmployeeNumber = @p0", number));

    /// <summary>
    /// Builds a rule from named parts. The appraisee becomes a single-item key, and the site is set
    /// as the appraiser's site only when an appraiser is named. A level brings the unit-head
    /// designation. For example, Rule(site, unit: Sales, level: 1) leaves both people empty and
    /// points to the head at level 1. The call to Value assumes Create succeeds.
    /// </summary>
    private static AppraisalRuleInfo Rule(Id site, string? appraisee = null, string? appraiser = null, Id? unit = null, int? level = null)
        => AppraisalRuleInfo.Create(unit, null, null, null, appraisee == null ? null : new CollectionItemKey<string> { Type = KeyType.Item, Key = appraisee },
            appraiser == null ? null : site, appraiser, level, level == null ? null : Designation.UnitHead.ID).Value;

    /// <summary>
    /// 2001's user submits the request, due 30 days from today, with the seeded form at weight 100.
    /// The result pairs the new request id with each employee's HTTP status.
    /// </summary>
    private async Task<(int request, Dictionary<string, HttpStatusCode> feedback)> Submit(Id site, params string[] employees)
    {
        // The localizer is taken from a scope that InScope disposes on return, and is then handed
        // to the command.
        var localizer = await app.InScope(sp => Task.FromResult(sp.GetRequiredService<IStringLocalizer<Localization>>()));
        var command = SubmitAppraisalRequest.Command.Create(site, await UserOf("2001"), "Yearly review", Today.AddDays(30),
            [new RequestForm { FormId = _formId, Weight = 100 }], [.. employees], false, localizer);
        var envelope = Ok(await app.Dispatch(d => d.Dispatch(command)));
        // Each submit adds a request, so the highest RequestId for the site is the one just made;
        // coalesce keeps an empty site from giving a NULL cell, which Number would reject.
        var request = await Number("select coalesce(max(RequestId), 0) from AppraisalRequests where PropertyId = @p0", (int)site);
        // Keyed by employee number, so submitting the same number twice in one call would throw
        // here.
        return (request, envelope.ResponseData.ToDictionary(i => i.Body.EmployeeNumber, i => i.Status));
    }

    /// <summary>
    /// Looks up by employee number across all requests; if a number had several appraisals, the
    /// first row would win.
    /// </summary>
    private Task<int> AppraisalOf(string number) => Number("select AppraisalId from Appraisals where EmployeeNumber = @p0", number);

    /// <summary>
    /// The state numbers seen in these tests are 1 for a new appraisal, 2 after the appraiser
    /// submits, 4 after acceptance, 5 after posting and 6 after cancelling.
    /// </summary>
    private Task<int> StateOf(string number) => Number("select StateId from Appraisals where EmployeeNumber = @p0", number);

    [Fact]
    public async Task A_request_is_submitted_answered_assessed_accepted_and_posted()
    {
        // Each test awaits the seed first, so the order in which the tests run does not matter.
        await Seeded();
        var site = await Site("AP");
        var mona = await UserOf("2001");
        // Sales has no head, so the head of HQ appraises 2002; 9999 is nobody under Mona's units.
        var (request, feedback) = await Submit(site, "2002", "9999");
        Assert.Equal(HttpStatusCode.OK, feedback["2002"]);
        Assert.Equal(HttpStatusCode.BadRequest, feedback["9999"]);
        var appraisal = Id.Of(await AppraisalOf("2002"));
        // 2001 heads HQ, the parent of Sales, and so becomes the appraiser.
        Assert.Equal((int)mona, await Number("select AppraiserUserId from Appraisals where AppraisalId = @p0", (int)appraisal));

        // An answer over the question's 20 characters is refused and nothing is kept.
        var tooLong = await Run(AnswerEssayQuestions.Command.Create(site, appraisal, mona, 1, [new() { QuestionId = _questions[0], EssayAnswer = new string('x', 21) }]));
        Assert.True(tooLong.IsFailure);
        // The refused call keeps no essay answer at all.
        Assert.Equal(0, await Number("select count(*) from AppraisalQuestionAnswers where AppraisalId = @p0 and EssayAnswer is not null", (int)appraisal));

        Ok(await Run(AnswerEssayQuestions.Command.Create(site, appraisal, mona, 1,
            [new() { QuestionId = _questions[0], EssayAnswer = "Kind to guests" }, new() { QuestionId = _questions[1], IsNAAnswer = true }])));
        // This is the indicator row that the competency rule attached to the appraisal.
        var indicator = await Number("select IndicatorId from AppraisalIndicatorAnswers where AppraisalId = @p0", (int)appraisal);
        // Section 2, at the seeded competency and level, takes a score of 4, which lies inside the
        // 1 to 5 scale.
        Ok(await Run(AnswerIndicators.Command.Create(site, appraisal, 2, Id.Of(_competency), Id.Of(_level), mona, [new() { IndicatorId = indicator, Score = 4 }])));
        Assert.Equal(4, await Number("select Score from AppraisalIndicatorAnswers where AppraisalId = @p0", (int)appraisal));

        Ok(await Run(SubmitAppraisal.Command.Create(site, appraisal, mona)));
        Assert.Equal(2, await StateOf("2002"));
        // Acceptance is done by the appraisee, with 2002's own user.
        Ok(await Run(AcceptAppraisalRequest.Command.Create(site, Id.Of(request), await UserOf("2002"))));
        Assert.Equal(4, await StateOf("2002"));
        Ok(await Run(PostAppraisals.Command.Create(site, mona, [new RequestKeys { RequestId = request, EmployeeNumber = "2002" }])));
        Assert.Equal(5, await StateOf("2002"));
    }

    [Fact]
    public async Task An_appraisal_is_reassigned_and_a_request_cancelled()
    {
        await Seeded();
        var site = await Site("AP");
        var mona = await UserOf("2001");
        var (request, feedback) = await Submit(site, "2003", "2005");
        // Both 2003 and 2005 work in Sales, which the requester's role covers.
        Assert.All(feedback.Values, status => Assert.Equal(HttpStatusCode.OK, status));
        // Rule 1 names 2004 as the appraiser of 2003.
        Assert.Equal((int)await UserOf("2004"), await Number("select AppraiserUserId from Appraisals where EmployeeNumber = '2003'"));

        // Only the requester may reassign: 2004 is refused, Mona hands it to 2002.
        var appraisal = Id.Of(await AppraisalOf("2003"));
        // 2004 is the current appraiser but not the requester, and the message must match the
        // domain's exact error.
        Assert.Equal(Appraisal.AppraisalRequestedByAnotherRequester().Message,
            (await Run(ReassignAppraisal.Command.Create(site, appraisal, site, "2002", await UserOf("2004")))).Error.Message);
        Ok(await Run(ReassignAppraisal.Command.Create(site, appraisal, site, "2002", mona)));
        Assert.Equal((int)await UserOf("2002"), await Number("select AppraiserUserId from Appraisals where EmployeeNumber = '2003'"));

        Ok(await Run(CancelEmployeeAppraisalRequest.Command.Create(site, Id.Of(request), mona, "2003")));
        // Cancelling for one employee moves only 2003 to state 6; 2005 is still at 1.
        Assert.Equal((6, 1), (await StateOf("2003"), await StateOf("2005")));
        // Cancelling the whole request then moves the remaining appraisal as well.
        Ok(await Run(CancelAppraisalRequest.Command.Create(site, Id.Of(request), mona)));
        Assert.Equal(6, await StateOf("2005"));
    }

    [Fact]
    public async Task Appraisal_rules_are_added_read_updated_moved_and_deleted()
    {
        await Seeded();
        var site = await Site("RB");
        var units = (await app.Get(GetAdminUnitsBasicDetails.Query.Create(site, false, null))).ToDictionary(u => u.AdminUnitName, u => u.AdminUnitId);
        // RB has no rules yet, so the next number is 1.
        Assert.Equal(1, await app.Get(GetNextRuleNumber.Query.Create(site)));
        Ok(await Run(AddAppraisalRule.Command.Create(site, Rule(site, appraisee: "3002", appraiser: "3001"), 1)));
        // Rule 2 is by unit: the level-1 unit head appraises Sales.
        Ok(await Run(AddAppraisalRule.Command.Create(site, Rule(site, unit: units["Sales"], level: 1), 2)));

        // A rule number past the end is refused and adds nothing.
        Assert.True((await Run(AddAppraisalRule.Command.Create(site, Rule(site, unit: units["HQ"], level: 1), 9))).IsFailure);
        // The rules read back are numbered 1 and 2 only, which shows that the refused number 9
        // added nothing.
        var rules = await app.Get(GetAppraisalRules.Query.Create(site, false, null));
        Assert.Equal([1, 2], rules.Select(r => r.RuleNumber));
        // An employee's name shows as EmployeeName1 and EmployeeName4 joined by a space, as in
        // "E3002 Test".
        Assert.Equal(("E3002 Test", "E3001 Test"), (rules[0].AppraiseeEmployeeName, rules[0].AppraiserEmployeeName));
        // The lower-case term "sales" finds the rule for the unit named "Sales", and only that
        // rule.
        Assert.Equal([2], (await app.Get(GetAppraisalRules.Query.Create(site, false, "sales"))).Select(r => r.RuleNumber));
        Assert.Equal("Sales", (await app.Get(GetAppraisalRuleMainDetailsByNumber.Query.Create(site, 2, false))).AdminUnitName);

        // rules[1] is rule number 2, the Sales rule, since the list came back in number order.
        var salesRule = Id.Of(rules[1].RuleId);
        Ok(await Run(UpdateAppraisalRule.Command.Create(site, salesRule, Rule(site, unit: units["HQ"], level: 1))));
        var read = await app.Get(GetAppraisalRuleById.Query.Create(site, salesRule, false));
        // After the update the rule reads back HQ, whose level-1 name is Division.
        Assert.Equal(("HQ", "Division", 1), (read.AdminUnitName, read.AdminUnitLevelName, (int)read.DesignationId!));

        Ok(await Run(MoveAppraisalRule.Command.Create(site, salesRule, 1)));
        // After the move, the HQ rule is number 1 and the person rule number 2; deleting the
        // person rule leaves only (1, HQ).
        Ok(await Run(DeleteAppraisalRules.Command.Create(site, Id.Of(rules[0].RuleId))));
        Assert.Equal([(1, "HQ")], (await app.Get(GetAppraisalRules.Query.Create(site, false, null))).Select(r => (r.RuleNumber, r.AdminUnitName)));
    }

    [Fact]
    public async Task Indicator_answers_keep_notes_and_take_NA_only_where_accepted()
    {
        await Seeded();
        var site = await Site("AP");
        var mona = await UserOf("2001");
        await Submit(site, "2004");
        var appraisal = Id.Of(await AppraisalOf("2004"));
        var indicator = await Number("select IndicatorId from AppraisalIndicatorAnswers where AppraisalId = @p0", (int)appraisal);
        // "Greets guests" does not accept N/A.
        var na = await Run(AnswerIndicators.Command.Create(site, appraisal, 2, Id.Of(_competency), Id.Of(_level), mona, [new() { IndicatorId = indicator, IsNAAnswer = true }]));
        Assert.Equal(AppraisalIndicatorAnswer.CompetencyIndicatorDoesNotAcceptNotApplicableAnswer(1).Message, na.Error.Message);
        // A score of 3 with notes is taken where N/A was refused, and the notes are stored as
        // given.
        Ok(await Run(AnswerIndicators.Command.Create(site, appraisal, 2, Id.Of(_competency), Id.Of(_level), mona, [new() { IndicatorId = indicator, Score = 3, Notes = "Very polite" }])));
        Assert.Equal("Very polite", await app.Sql("select Notes from AppraisalIndicatorAnswers where AppraisalId = @p0", (int)appraisal));
    }

    [Fact]
    public async Task Rules_are_renumbered_on_insert_and_their_people_and_positions_checked()
    {
        await Seeded();
        // RC holds the rules; AP's id serves only as the appraiser's site below.
        var (site, ap) = (await Site("RC"), await Site("AP"));
        var units = (await app.Get(GetAdminUnitsBasicDetails.Query.Create(site, false, null))).ToDictionary(u => u.AdminUnitName, u => u.AdminUnitId);
        // Three unit rules, numbered 1 to 3.
        foreach (var (unit, number) in new[] { ("Sales", 1), ("Ops", 2), ("HQ", 3) })
            Ok(await Run(AddAppraisalRule.Command.Create(site, Rule(site, unit: units[unit], level: 1), number)));
        // A rule put in at a taken number pushes that rule and the later ones down.
        Ok(await Run(AddAppraisalRule.Command.Create(site, Rule(site, appraisee: "4001", appraiser: "4002"), 1)));
        var rules = await app.Get(GetAppraisalRules.Query.Create(site, false, null));
        // A person rule has no unit name, so the appraisee's name stands in for it.
        Assert.Equal([(1, "E4001 Test"), (2, "Sales"), (3, "Ops"), (4, "HQ")], rules.Select(r => (r.RuleNumber, r.AdminUnitName ?? r.AppraiseeEmployeeName)));
        Assert.Equal(5, await app.Get(GetNextRuleNumber.Query.Create(site)));

        // 2002 works in AP: named as of RC it is not found; as of AP it is taken.
        Assert.True((await Run(AddAppraisalRule.Command.Create(site, Rule(site, appraisee: "2002", appraiser: "4002"), 5))).IsFailure);
        Assert.True((await Run(AddAppraisalRule.Command.Create(site, Rule(site, unit: units["HQ"], appraiser: "2002"), 5))).IsFailure);
        // The unit is still RC's HQ; only the appraiser's site changes, to AP, where 2002 works.
        Ok(await Run(AddAppraisalRule.Command.Create(site, Rule(ap, unit: units["HQ"], appraiser: "2002"), 5)));

        // An update to an unknown appraiser is refused; position 1 is taken although collection 1 exists too.
        var rule = Id.Of(rules[0].RuleId);
        // 7777 matches no employee, and the message must equal the domain's not-found error for
        // it.
        Assert.Equal(Error.NotFound("Employee", "Employee", "7777").Message, (await Run(UpdateAppraisalRule.Command.Create(site, rule, Rule(site, appraisee: "4001", appraiser: "7777")))).Error.Message);
        Ok(await app.Dispatch(d => d.Dispatch(AddPositionCollection.Command.Create(site, PositionCollectionInfo.Create("Desk", null, [PositionCollectionItemInfo.Create(Id.Of(1), GradeCollectionInfo.EntityState.Added)])))));
        // The position is given as a single item with key 1 instead of as a collection, and the
        // update succeeds.
        Ok(await Run(UpdateAppraisalRule.Command.Create(site, rule, AppraisalRuleInfo.Create(null, new CollectionItemKey<int> { Type = KeyType.Item, Key = 1 }, null, null, null, site, "4002", null, null).Value)));
    }
}
