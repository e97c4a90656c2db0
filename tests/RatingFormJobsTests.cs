/*
 * Drives the rating scale, overall rating, question, form and dashboard jobs end to end. Each test
 * builds commands or queries, sends them through the fixture's dispatcher and checks the stored
 * outcome by reading it back with queries. Every Get and Run first awaits a one-time seed. The
 * seed writes the company, cluster, HR interface and admin user by SQL and adds three properties
 * as HR notices. All tests share one database, so list assertions on Alpha and Beta rely on no
 * other test adding scales, questions or forms to that property.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.Competencies.Commands;
using Sky.WelleRio.Application.Dashboard.Queries;
using Sky.WelleRio.Application.Forms.Commands;
using Sky.WelleRio.Application.Forms.Queries;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.WelleRio.Application.OverallRatings.Queries;
using Sky.WelleRio.Application.ProficiencyLevels.Commands;
using Sky.WelleRio.Application.ProficiencyLevels.Queries;
using Sky.WelleRio.Application.Properties.Commands;
using Sky.WelleRio.Application.Properties.Queries;
using Sky.WelleRio.Application.Questions.Commands;
using Sky.WelleRio.Application.Questions.Queries;
using Sky.WelleRio.Application.RatingScales.Commands;
using Sky.WelleRio.Application.RatingScales.Queries;
using Sky.WelleRio.Application.Roles.Commands;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.RatingScales;
using Xunit;
using Band = Sky.WelleRio.Application.Properties.Contracts.OverallRating;
using Competencies = Sky.WelleRio.Domain.Competencies;

using static Sky.WelleRio.Tests.AppFactory;

namespace Sky.WelleRio.Tests;

/// <summary>
/// Jobs of rating scales, overall ratings, questions, forms and the dashboard, dispatched through
/// the program's IDispatcher on MariaDB. The property "Alpha" comes in as an HR notice; scales,
/// questions and forms are made by the jobs themselves.
/// </summary>
public class RatingFormJobsTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// Static, so the seed runs once for all tests of this class even though xUnit makes a new
    /// instance per test; later callers await the same stored task.
    /// </summary>
    private static Task? _seeded;
    /// <summary>
    /// User id the seed inserts by SQL for the admin; the dashboard test asks for this user's
    /// statistics and results.
    /// </summary>
    private const int Admin = 1;

    /// <summary>
    /// The first call starts Seed and stores its task; every later call returns that same task,
    /// whether it has finished or not.
    /// </summary>
    private Task Seeded() => _seeded ??= Seed();

    private async Task Seed()
    {
        // Rows go in parent first: the cluster refers to company 1, and the preferences, interface
        // and user refer to cluster 1.
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C1', 'Company')");
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL1', 'Cluster', 1)");
        // The default language is whichever row SystemLanguages returns first; with no language
        // rows the select yields nothing and no preference row is inserted.
        await app.Sql("insert into ClusterPreferences (ClusterId, UseAlternateNames, DefaultLanguageCode) select 1, 0, LanguageCode from SystemLanguages limit 1");
        await app.Sql("insert into Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) values (1, 'HR', 1, 1, 1)");
        await app.Sql("insert into Users (UserId, ClusterId, UserTypeId, LoginId, UserName, UserScopeId, Email) values (@p0, 1, 1, 'admin', 'Admin', 1, 'admin@example.com')", Admin);
        // Properties come in through the HR notice endpoint rather than by SQL, and their ids are
        // looked up later by name in Property.
        Assert.True((await app.PostNotice("PropertyAdded", new { PropertyCode = "P1", PropertyName = "Alpha" })).IsSuccessStatusCode);
        Assert.True((await app.PostNotice("PropertyAdded", new { PropertyCode = "P2", PropertyName = "Beta" })).IsSuccessStatusCode);
        Assert.True((await app.PostNotice("PropertyAdded", new { PropertyCode = "P3", PropertyName = "Gamma" })).IsSuccessStatusCode);
    }

    /// <summary>
    /// Every query and command path awaits the seed first, so any of them can be a test's first
    /// step.
    /// </summary>
    private async Task<T> Get<T>(IQuery<Result<T, Error>> query) { await Seeded(); return await app.Get(query); }

    /// <summary>
    /// Returns the Result as it is, error included, for tests that expect a refusal and read
    /// Error.Source.
    /// </summary>
    private async Task<Result<bool, Error>> Run(ICommand<Result<bool, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }
    private async Task<Result<int, Error>> Run(ICommand<Result<int, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }

    /// <summary>
    /// Hands the result to AppFactory.Ok and returns what it gives back; used where a job is meant
    /// to succeed.
    /// </summary>
    private async Task<bool> Ok(ICommand<Result<bool, Error>> command) => AppFactory.Ok(await Run(command));
    private async Task<int> Ok(ICommand<Result<int, Error>> command) => AppFactory.Ok(await Run(command));

    /// <summary>
    /// Single throws unless exactly one property has the name, so the three seeded names must stay
    /// distinct.
    /// </summary>
    private async Task<Id> Property(string name) => Id.Of((await Get(GetPropertiesBasicDetails.Query.Create(false))).Single(p => p.PropertyName == name).PropertyId);

    /// <summary>
    /// Scores are numbered from 1 in label order: Scores("No", "Maybe", "Yes") gives 1 No, 2 Maybe,
    /// 3 Yes.
    /// </summary>
    private static List<RatingScaleScoreInfo> Scores(params string[] labels) => labels.Select((l, i) => RatingScaleScoreInfo.Create(Score.Of(i + 1), l, null)).ToList();

    /// <summary>
    /// Builds a new essay section without an id, marked Added, whose questions are ordered 1, 2,
    /// ... as passed: Essay(1, "About you", q1, q2) puts q1 at 1 and q2 at 2.
    /// </summary>
    private static FormSectionInfo Essay(int number, string title, params int[] questions) => FormSectionInfo.Create(null, number, AppraisalMethod.Essay.ID, title, null, EntityState.Added,
        questions.Select((q, i) => FormSectionQuestionInfo.Create(Id.Of(q), i + 1, false, EntityState.Added)).ToList()).Value;

    [Fact]
    public async Task Rating_scales_are_added_listed_read_and_updated()
    {
        var alpha = await Property("Alpha");
        Assert.True(await Ok(AddLikertRatingScale.Command.Create(alpha, "Agreement", 3, Scores("No", "Maybe", "Yes"), null)));
        Assert.True(await Ok(AddNumericRatingScale.Command.Create(alpha, "Five", NumericScale.Create(1, 5, 1, "Low", "High").Value, null)));

        // The same name in another case is refused and nothing is added.
        var twin = await Run(AddLikertRatingScale.Command.Create(alpha, " agreement ", 2, Scores("No", "Yes"), null));
        // The spaces padding the name do not set it apart either.
        Assert.Equal("RatingScaleName", twin.Error.Source);
        var scales = await Get(GetRatingScales.Query.Create(alpha, false, null));
        // Agreement comes before Five; the numeric scale from 1 to 5 in steps of 1 counts as 5
        // scores.
        Assert.Equal([("Agreement", 3), ("Five", 5)], scales.Select(s => (s.RatingScaleName, s.NumberOfScores)));
        Assert.Equal(["Agreement", "Five"], (await Get(GetRatingScalesBasicDetails.Query.Create(alpha, false))).Select(s => s.RatingScaleName));
        // The search text "fiv" finds "Five" despite the case and leaves out "Agreement".
        Assert.Equal("Five", (await Get(GetRatingScales.Query.Create(alpha, false, "fiv"))).Single().RatingScaleName);
        var types = (await Get(GetRatingScaleTypes.Query.Create(false))).Select(t => t.RatingScaleTypeName);
        // Each listed scale's type name must be one of the known rating scale types.
        Assert.All(scales, s => Assert.Contains(s.RatingScaleTypeName, types));

        // Index 0 is the Likert scale because of the order checked above.
        var likert = scales[0].RatingScaleId;
        var numeric = scales[1].RatingScaleId;
        Assert.True(await Ok(UpdateLikertRatingScale.Command.Create(alpha, likert, "Agree", 4, Scores("No", "Rather not", "Rather", "Yes"), null, false)));
        // Narrows the numeric scale to 1 to 3 in steps of 1, so its scores read back as 1, 2 and
        // 3.
        Assert.True(await Ok(UpdateNumericRatingScale.Command.Create(alpha, numeric, "Three", NumericScale.Create(1, 3, 1, "Low", "High").Value, null, false)));
        var read = await Get(GetRatingScaleById.Query.Create(alpha, likert));
        Assert.Equal(("Agree", 4), (read.RatingScaleName, read.RatingScaleScores.Count));
        Assert.Equal([1, 2, 3], (await Get(GetRatingScaleScore.Query.Create(alpha, numeric))).Select(s => s.Score.Value));
    }

    [Fact]
    public async Task The_scale_competencies_are_rated_on_is_in_use_once_a_competency_is_made()
    {
        var gamma = await Property("Gamma"); // a property of its own, apart from the scales test
        Assert.True(await Ok(AddLikertRatingScale.Command.Create(gamma, "Agreement", 2, Scores("No", "Yes"), null)));
        Assert.True(await Ok(AddNumericRatingScale.Command.Create(gamma, "Five", NumericScale.Create(1, 5, 1, "Low", "High").Value, null)));
        var scales = await Get(GetRatingScales.Query.Create(gamma, false, null));
        // Same order as in the scales test: Agreement first, then Five.
        var (likert, numeric) = (scales[0].RatingScaleId, scales[1].RatingScaleId);
        // Makes the Likert scale the one competencies are rated on, weighed by weight.
        Assert.True(await Ok(UpdateCompetencySetup.Command.Create(gamma, false, WeighingMethod.Weight.ID, likert, false)));
        Assert.True(await Ok(AddProficiencyLevel.Command.Create(gamma, 1, "Basic", Color.Create("#000001").Value, null)));
        // Single holds because this is Gamma's only proficiency level.
        var level = (await Get(GetProficiencyLevelsBasicDetails.Query.Create(gamma, false))).Single().LevelId;
        // The competency gets one proficiency level with one indicator; its result is not
        // asserted, but the in-use checks below depend on it having been stored.
        await Ok(AddCompetency.Command.Create(gamma, null, "Service", [Competencies.ProficiencyLevelInfo.Create(level, true, true, Competencies.EntityState.Added,
            [Competencies.CompetencyIndicatorInfo.Create(1, "Greets", false, null, null)]).Value], null, null, false));

        // Competencies are rated on the Likert scale now: it is in use, its scores stay and the
        // property keeps rating on it.
        Assert.True((await Get(GetRatingScaleById.Query.Create(gamma, likert))).IsRatingScaleUsed);
        // Changing the in-use scale from 2 scores to 3 is refused.
        Assert.Equal("RatingScale", (await Run(UpdateLikertRatingScale.Command.Create(gamma, likert, "Agreement", 3, Scores("No", "Maybe", "Yes"), null, false))).Error.Source);
        Assert.Equal("RatingScale", (await Run(UpdateCompetencySetup.Command.Create(gamma, false, WeighingMethod.Weight.ID, numeric, false))).Error.Source);
        // Writes the numeric scale into the preference directly, since the command above refuses
        // the switch, so the numeric scale becomes the competency scale.
        await app.Sql("update PropertyPreferences set CompetencyRatingScaleId = @p0 where PropertyId = @p1", (int)numeric, (int)gamma);
        // The numeric scale is now refused as well, with no competency added since the preference
        // was pointed at it.
        Assert.Equal("RatingScale", (await Run(UpdateNumericRatingScale.Command.Create(gamma, numeric, "Five", NumericScale.Create(1, 3, 1, "Low", "High").Value, null, false))).Error.Source);
    }

    [Fact]
    public async Task Replacing_every_section_of_a_form_stores_just_the_new_ones()
    {
        var gamma = await Property("Gamma");
        var q = await Ok(AddQuestion.Command.Create(gamma, AppraisalMethod.Essay.ID, "Goals met?", null, 500));
        var form = Id.Of(await Ok(AddForm.Command.Create(gamma, "Year review", null, AppraisalType.Self.ID, [Essay(1, "Old", q)])));
        // The form was made with one section, so Single yields the id the update must name to
        // delete it.
        var old = (await Get(GetFormById.Query.Create(gamma, form, false))).Sections.Single().SectionId;
        // Names the stored section by its id and marks it Deleted, with an empty question list.
        var gone = FormSectionInfo.Create(Id.Of(old), 1, AppraisalMethod.Essay.ID, "Old", null, EntityState.Deleted, []).Value;
        // The deleted old section and the new one both use number 1; only the new one is kept.
        Assert.True(await Ok(UpdateForm.Command.Create(gamma, form, "Year review", null, [gone, Essay(1, "New", q)])));
        // The new section holds the same question the old one did.
        Assert.Equal([("New", "Goals met?")], (await Get(GetFormById.Query.Create(gamma, form, false))).Sections.Select(s => (s.SectionTitle, s.Questions.Single().QuestionText)));
    }

    [Fact]
    public async Task A_question_id_the_property_lacks_is_refused_behind_a_question_without_an_id()
    {
        var gamma = await Property("Gamma");
        var q = await Ok(AddQuestion.Command.Create(gamma, AppraisalMethod.Essay.ID, "Any wishes?", null, 500));
        var form = Id.Of(await Ok(AddForm.Command.Create(gamma, "Exit talk", null, AppraisalType.Self.ID, [Essay(1, "Wishes", q)])));
        // The first question has no id and the second names 999, a question Gamma lacks.
        FormSectionInfo Stray(int number) => FormSectionInfo.Create(null, number, AppraisalMethod.Essay.ID, "Stray", null, EntityState.Added,
            [FormSectionQuestionInfo.Create(null, 1, false, EntityState.Added), FormSectionQuestionInfo.Create(Id.Of(999), 2, false, EntityState.Added)]).Value;
        // The refusal points at the bad id even though the entry before it has none.
        Assert.Equal("QuestionId", (await Run(AddForm.Command.Create(gamma, "Stray talk", null, AppraisalType.Self.ID, [Stray(1)]))).Error.Source);
        // The same check applies when updating the form made above, with the stray section
        // numbered 2.
        Assert.Equal("QuestionId", (await Run(UpdateForm.Command.Create(gamma, form, "Exit talk", null, [Stray(2)]))).Error.Source);
    }

    [Fact]
    public async Task A_new_form_leaves_out_deleted_entries_and_takes_a_competency_section_without_a_question_list()
    {
        var gamma = await Property("Gamma");
        var kept = await Ok(AddQuestion.Command.Create(gamma, AppraisalMethod.Essay.ID, "Best moment?", null, 500));
        var dropped = await Ok(AddQuestion.Command.Create(gamma, AppraisalMethod.Essay.ID, "Worst moment?", null, 500));
        // The deleted entry shares order 1 with the kept one and is still left out of the new
        // form.
        var essay = FormSectionInfo.Create(null, 1, AppraisalMethod.Essay.ID, "Moments", null, EntityState.Added,
            [FormSectionQuestionInfo.Create(Id.Of(kept), 1, false, EntityState.Added), FormSectionQuestionInfo.Create(Id.Of(dropped), 1, false, EntityState.Deleted)]).Value;
        // A competency section is given null instead of a question list.
        var skills = FormSectionInfo.Create(null, 2, AppraisalMethod.Competency.ID, "Skills", null, EntityState.Added, null).Value;
        var form = Id.Of(await Ok(AddForm.Command.Create(gamma, "Moments review", null, AppraisalType.Managerial.ID, [essay, skills])));
        var sections = (await Get(GetFormById.Query.Create(gamma, form, false))).Sections;
        // Sections come back in section order, and the competency section has no questions.
        Assert.Equal([("Moments", 1), ("Skills", 0)], sections.Select(s => (s.SectionTitle, s.Questions.Count)));
        // The one question left is the kept one.
        Assert.Equal(kept, sections[0].Questions.Single().QuestionId);
    }

    [Fact]
    public async Task Overall_rating_modes_and_the_bands_of_a_property_are_read()
    {
        // The three mode ids are sorted before comparing, so the order the query returns them in
        // does not matter.
        Assert.Equal([1, 2, 3], (await Get(GetOverallRatingModes.Query.Create(false))).Select(m => (int)m.OverallRatingModeId).Order());
        var alpha = await Property("Alpha");
        // The role is tied to Alpha with an empty list; the appraisal setup below takes its id.
        var role = await Ok(AddRole.Command.Create("Posting", null, null, null, [new(alpha, [])]));
        // Band limits rise from 50 to 100.
        List<Band> bands = [new() { OverallRatingName = "Low", OverallRatingLimit = 50, Color = "#FF0000" }, new() { OverallRatingName = "High", OverallRatingLimit = 100, Color = "#00FF00" }];
        Assert.True(await Ok(UpdateAppraisalSetup.Command.Create(alpha, Id.Of(role), OverallRatingModes.ScoreAndLabel, false, bands)));
        // Bands come back in the order they were saved, Low then High.
        Assert.Equal([("Low", 50), ("High", 100)], (await Get(GetOverallRatings.Query.Create(alpha, OverallRatingModes.ScoreAndLabel))).Select(b => (b.OverallRatingName, b.OverallRatingLimit)));
        // The same property yields no bands when asked in score-only mode.
        Assert.Empty(await Get(GetOverallRatings.Query.Create(alpha, OverallRatingModes.ScoreOnly)));
    }

    [Fact]
    public async Task Questions_are_added_listed_read_updated_and_deleted()
    {
        var alpha = await Property("Alpha");
        // The last argument sets the answer's maximum character count, read back as
        // AnswerMaximumCharactersCount.
        var goals = await Ok(AddQuestion.Command.Create(alpha, AppraisalMethod.Essay.ID, "Goals met?", null, 500));
        var plans = await Ok(AddQuestion.Command.Create(alpha, AppraisalMethod.Essay.ID, "Plans ahead?", null, 300));

        // An empty text is refused and nothing is added.
        var empty = await Run(AddQuestion.Command.Create(alpha, AppraisalMethod.Essay.ID, " ", null, 100));
        // A text of a single space counts as empty.
        Assert.Equal("QuestionText", empty.Error.Source);
        // Alpha holds only these two questions, so the list must match exactly.
        Assert.Equal(["Goals met?", "Plans ahead?"], (await Get(GetQuestions.Query.Create(alpha, false, null, null))).Select(q => q.QuestionText));
        // Filtered by the essay method, the basic list includes plans.
        Assert.Contains(plans, (await Get(GetQuestionsBasicDetails.Query.Create(alpha, AppraisalMethod.Essay.ID, false, null))).Select(q => (int)q.QuestionId));

        Assert.True(await Ok(UpdateQuestion.Command.Create(alpha, Id.Of(goals), "Goals reached?", null, 800)));
        var read = await Get(GetQuestionById.Query.Create(alpha, Id.Of(goals), false));
        Assert.Equal(("Goals reached?", 800), (read.QuestionText, read.AnswerMaximumCharactersCount));

        Assert.True(await Ok(DeleteQuestion.Command.Create(alpha, Id.Of(plans), false)));
        // The search "Goal" finds the renamed question, and the deleted one no longer appears.
        Assert.Equal(["Goals reached?"], (await Get(GetQuestions.Query.Create(alpha, false, null, "Goal"))).Select(q => q.QuestionText));
        // Deleting the same question again is refused with the source Question.
        Assert.Equal("Question", (await Run(DeleteQuestion.Command.Create(alpha, Id.Of(plans), false))).Error.Source);
    }

    [Fact]
    public async Task Forms_are_added_listed_read_updated_and_deleted()
    {
        var beta = await Property("Beta"); // a property of its own, apart from the questions test
        var q1 = await Ok(AddQuestion.Command.Create(beta, AppraisalMethod.Essay.ID, "Strengths?", null, 500));
        var q2 = await Ok(AddQuestion.Command.Create(beta, AppraisalMethod.Essay.ID, "Weaknesses?", null, 500));
        // Both forms use q1, which the FormsCount check below relies on.
        var self = await Ok(AddForm.Command.Create(beta, "Self review", null, AppraisalType.Self.ID, [Essay(1, "About you", q1, q2)]));
        var boss = await Ok(AddForm.Command.Create(beta, "Boss review", null, AppraisalType.Managerial.ID, [Essay(1, "Notes", q1)]));

        // A second form of the same name is refused and not added.
        var twin = await Run(AddForm.Command.Create(beta, "SELF review", null, AppraisalType.Self.ID, [Essay(1, "More", q2)]));
        Assert.Equal("FormName", twin.Error.Source);
        // Boss review is listed before Self review although it was added second.
        Assert.Equal(["Boss review", "Self review"], (await Get(GetForms.Query.Create(beta, false, null, null))).Select(f => f.FormName));
        // Filtering by the self appraisal type leaves only Self review.
        Assert.Equal("Self review", (await Get(GetForms.Query.Create(beta, false, AppraisalType.Self.ID, null))).Single().FormName);

        var read = await Get(GetFormById.Query.Create(beta, Id.Of(self), false));
        Assert.Equal(["Strengths?", "Weaknesses?"], read.Sections.Single().Questions.Select(q => q.QuestionText));
        // Sorted before comparing, so the query's order does not matter.
        Assert.Equal(["Boss review", "Self review"], (await Get(GetQuestionForms.Query.Create(beta, Id.Of(q1), false))).Select(f => f.FormName).Order());
        // q1 is used by both forms, so its count is 2.
        Assert.Equal(2, (await Get(GetQuestions.Query.Create(beta, false, null, "Strength"))).Single().FormsCount);

        // An empty section list is accepted, and the form is renamed.
        Assert.True(await Ok(UpdateForm.Command.Create(beta, Id.Of(boss), "Manager review", null, [])));
        Assert.Equal("Manager review", (await Get(GetFormById.Query.Create(beta, Id.Of(boss), false))).FormName);
        Assert.True(await Ok(DeleteForm.Command.Create(beta, Id.Of(boss), false)));
        Assert.Equal(["Self review"], (await Get(GetForms.Query.Create(beta, false, null, null))).Select(f => f.FormName));
    }

    [Fact]
    public async Task Dashboard_counts_open_tasks_and_finds_no_result_for_a_user_never_appraised()
    {
        // This Get also awaits the seed that inserted the admin.
        var statistics = await Get(GetMyAppraisalsStatistics.Query.Create(Id.Of(Admin), false));
        Assert.Equal((0, 0), (statistics.OverDueTasksCount, statistics.NewTasksCount));
        // A user who was never appraised has no latest result.
        var none = await app.Dispatch(d => d.Dispatch(GetMyAppraisalResults.Query.Create(Id.Of(Admin), false)));
        // Dispatched directly rather than through Get, so the failed Result is kept and its error
        // source can be read; the seed was already awaited by the Get above.
        Assert.Equal("AppraisalRequest", none.Error.Source);
    }
}
