/*
 * Runs the proficiency-level, competency-category, competency and competency-rule commands and
 * queries from start to end through the AppFactory fixture, then checks both what they store and
 * what they refuse. Every Get or Run call first awaits Seeded, so the shared company, cluster,
 * interface and six sites exist before any test touches data. A test finds its site's id by name
 * with Site, adds numbered levels with Levels, and builds competencies from Level inputs with
 * NewCompetency. Refusals are checked through the returned Result's Error.Source, followed by a
 * read showing that nothing was stored.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.AdminUnits.Queries;
using Sky.WelleRio.Application.Categories.Queries;
using Sky.WelleRio.Application.Competencies.Commands;
using Sky.WelleRio.Application.Competencies.Queries;
using Sky.WelleRio.Application.CompetencyCategories.Commands;
using Sky.WelleRio.Application.CompetencyCategories.Queries;
using Sky.WelleRio.Application.CompetencyRules.Commands;
using Sky.WelleRio.Application.CompetencyRules.Queries;
using Sky.WelleRio.Application.Positions.Queries;
using Sky.WelleRio.Application.ProficiencyLevels.Commands;
using Sky.WelleRio.Application.ProficiencyLevels.Queries;
using Sky.WelleRio.Application.Properties.Queries;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.CompetencyRules;
using Xunit;

using static Sky.WelleRio.Tests.AppFactory;

namespace Sky.WelleRio.Tests;

/// <summary>
/// Jobs of proficiency levels, competency categories, competencies and competency rules,
/// dispatched through the program's IDispatcher on MariaDB. Each test works in a property of its
/// own (brought in by HR notices, with HQ, a grade and a position for the rules), so the tests
/// don't see each other's data.
/// </summary>
public class CompetencyJobsTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// Static, so one value serves every instance xUnit creates for the tests of this class; the
    /// first caller stores the Seed task and later callers await that same task instead of
    /// inserting the rows again.
    /// </summary>
    private static Task? _seeded;

    /// <summary>
    /// ??= assigns only while the field is null, so every call after the first returns the stored
    /// task; if seeding failed, each later await rethrows the same failure.
    /// </summary>
    private Task Seeded() => _seeded ??= Seed();

    /// <summary>
    /// Inserts the company, cluster, cluster preferences and interface rows with raw SQL, then
    /// posts notices that give each test a property of its own with a level, HQ, a grade and a
    /// position.
    /// </summary>
    private async Task Seed()
    {
        // Ids are written out (1) so the cluster, preferences and interface rows below can point
        // at them.
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C1', 'Company')");
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL1', 'Cluster', 1)");
        // The default language is whichever SystemLanguages row the database returns first; limit
        // 1 keeps this to a single preferences row.
        await app.Sql("insert into ClusterPreferences (ClusterId, UseAlternateNames, DefaultLanguageCode) select 1, 0, LanguageCode from SystemLanguages limit 1");
        // Active (IsActive = 1) and tied to cluster 1, and inserted before any notice in the loop
        // is posted.
        await app.Sql("insert into Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) values (1, 'HR', 1, 1, 1)");
        // One site per test: LV levels, CA categories, CO competencies, RU rules, UC
        // uncategorised, and AN for both the alternate-name test and the empty-rule test.
        foreach (var code in new[] { "LV", "CA", "CO", "RU", "AN", "UC" })
        {
            // The site name is "Site " plus the code, which is the name Site searches for later.
            await app.Notice("PropertyAdded", new { PropertyCode = code, PropertyName = "Site " + code });
            // Notices follow dependencies: the level before the unit at UnitLevel 1, and the grade
            // and unit before the position that names them.
            await app.Notice("AdminUnitLevelAdded", new { PropertyCode = code, LevelNumber = 1, LevelName = "Division" });
            await app.Notice("AdminUnitAdded", new { PropertyCode = code, AdminUnitCode = "HQ", AdminUnitName = "HQ", UnitLevel = 1, IsActive = true });
            await app.Notice("GradeAdded", new { PropertyCode = code, GradeCode = "G1", GradeName = "Grade One" });
            // Gives each site exactly one unit and one position, which the rules test picks with
            // Single.
            await app.Notice("PositionAdded", new { PropertyCode = code, PositionCode = "RCP", PositionName = "Receptionist", GradeCodes = new[] { "G1" }, AdminUnitCodes = new[] { "HQ" }, IsActive = true });
        }
    }

    /// <summary>
    /// Seeds before every query, so a test's first read also waits for the shared rows; the
    /// fixture's Get returns T out of the query's Result.
    /// </summary>
    private async Task<T> Get<T>(IQuery<Result<T, Error>> query) { await Seeded(); return await app.Get(query); }

    /// <summary>
    /// Two overloads because commands yield either a bool or an int; both seed first and return the
    /// Result as it is, so tests can read Error.Source on a refusal.
    /// </summary>
    private async Task<Result<bool, Error>> Run(ICommand<Result<bool, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }
    /// <summary>
    /// The int is the entity's id, as AddCompetencyCategory and UpdateCompetencyCategory show
    /// further down.
    /// </summary>
    private async Task<Result<int, Error>> Run(ICommand<Result<int, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }

    /// <summary>
    /// Single throws unless exactly one property comes back for the name "Site " + code.
    /// </summary>
    private async Task<Id> Site(string code) => Id.Of((await Get(GetProperties.Query.Create(false, "Site " + code))).Single().PropertyId);

    /// <summary>
    /// .Value unwraps Color.Create's Result; tests pass only #RRGGBB literals.
    /// </summary>
    private static Color Hex(string hex) => Color.Create(hex).Value;

    /// <summary>
    /// Adds one level per name, numbered 1, 2, 3… in argument order and coloured #0000 plus the
    /// number in two digits, then returns the ids sorted by number. Example: ("Basic", "Skilled",
    /// "Expert") gives levels 1–3 coloured #000001–#000003, with ids[0] for Basic.
    /// </summary>
    private async Task<List<Id>> Levels(Id site, params string[] names)
    {
        for (var i = 0; i < names.Length; i++)
            Ok(await Run(AddProficiencyLevel.Command.Create(site, i + 1, names[i], Hex($"#0000{i + 1:D2}"), null)));
        // Sorting by LevelNumber keeps each id at the same index as its name.
        return (await Get(GetProficiencyLevelsBasicDetails.Query.Create(site, false))).OrderBy(l => l.LevelNumber).Select(l => l.LevelId).ToList();
    }

    /// <summary>
    /// A level input marked EntityState.Added whose indicators are numbered 1, 2, … in the order
    /// given.
    /// </summary>
    private static ProficiencyLevelInfo Level(Id levelId, params string[] indicators) => ProficiencyLevelInfo.Create(levelId, true, true, EntityState.Added,
        indicators.Select((name, i) => CompetencyIndicatorInfo.Create(i + 1, name, false, null, null)).ToList()).Value;

    /// <summary>
    /// Adds a competency named name with the given levels; the returned int is the competency id,
    /// which tests pass to Id.Of.
    /// </summary>
    private async Task<int> NewCompetency(Id site, string name, params ProficiencyLevelInfo[] levels)
        => Ok(await Run(AddCompetency.Command.Create(site, null, name, levels.ToList(), null, "made by a test", false)));

    [Fact]
    public async Task Proficiency_levels_are_added_read_updated_moved_and_deleted()
    {
        var site = await Site("LV");
        // ids[0] Basic (1), ids[1] Skilled (2), ids[2] Expert (3).
        var ids = await Levels(site, "Basic", "Skilled", "Expert");

        // A second "skilled" (any case) is refused and nothing is added.
        var twin = await Run(AddProficiencyLevel.Command.Create(site, 4, " SKILLED", Hex("#FF0000"), null));
        // The clash ignores the leading space and the case, so " SKILLED" matches "Skilled", and
        // the error's Source names the field.
        Assert.Equal("LevelName", twin.Error.Source);
        // Three levels plus one: the refused level used no number.
        Assert.Equal(4, await Get(GetNextLevelNumber.Query.Create(site)));

        // The lowercase search "exp" finds Expert and nothing else.
        Assert.Equal(["Expert"], (await Get(GetProficiencyLevels.Query.Create(site, false, "exp"))).Select(l => l.LevelName));
        Assert.Equal("Skilled", (await Get(GetProficiencyLevelBasicDetailsByLevelNumber.Query.Create(site, 2, false))).LevelName);

        // ids[1] is Skilled, which gets a new name and colour.
        Assert.True((await Run(UpdateProficiencyLevel.Command.Create(site, ids[1], "Proficient", Hex("#00FF00"), null))).IsSuccess);
        var read = await Get(GetProficiencyLevelById.Query.Create(site, ids[1]));
        Assert.Equal(("Proficient", "#00FF00"), (read.LevelName, read.Color.HexCode));

        // Expert moves to 1, giving Expert, Basic, Proficient.
        Assert.True((await Run(MoveProficiencyLevel.Command.Create(site, ids[2], 1))).IsSuccess);
        Assert.True((await Run(DeleteProficiencyLevel.Command.Create(site, ids[0], false))).IsSuccess);
        // The query's own order is asserted: removing Basic from Expert, Basic, Proficient leaves
        // Expert then Proficient.
        Assert.Equal(["Expert", "Proficient"], (await Get(GetProficiencyLevels.Query.Create(site, false, null))).Select(l => l.LevelName));
    }

    [Fact]
    public async Task Competency_categories_are_added_read_updated_moved_and_deleted()
    {
        var site = await Site("CA");
        // A site with no categories starts at order 1.
        Assert.Equal(1, await Get(GetNextCompetencyCategoryOrder.Query.Create(site)));
        var people = Ok(await Run(AddCompetencyCategory.Command.Create(site, 1, "People", null)));
        var craft = Ok(await Run(AddCompetencyCategory.Command.Create(site, 2, "Craft", null)));
        // The default category takes no name or order; later reads show it is named "Others" and
        // takes order 3.
        var others = Ok(await Run(AddDefoultCategory.Command.Create(site)));
        // The default category read back has the id that the add returned.
        Assert.Equal(others, (int)(await Get(GetDefoultCategory.Query.Create(site))).CategoryId);

        // A second "people" is refused and no category is added.
        Assert.Equal("CategoryName", (await Run(AddCompetencyCategory.Command.Create(site, 4, "people ", null))).Error.Source);
        // Still 4 after the refusal: People, Craft and Others hold orders 1–3, and "people " with
        // its trailing space got none.
        Assert.Equal(4, await Get(GetNextCompetencyCategoryOrder.Query.Create(site)));

        // Update yields the id of the category it changed, here craft's own id.
        Assert.Equal(craft, Ok(await Run(UpdateCompetencyCategory.Command.Create(site, Id.Of(craft), "Crafts", null))));
        var crafts = await Get(GetCompetencyCategoryById.Query.Create(site, Id.Of(craft)));
        // The rename keeps the order 2.
        Assert.Equal(("Crafts", 2), (crafts.CategoryName, crafts.CategoryOrder));
        // Others moves to 1, giving Others, People, Crafts.
        Assert.True((await Run(MoveCompetencyCategory.Command.Create(site, Id.Of(others), 1))).IsSuccess);
        Ok(await Run(DeleteCompetencyCategory.Command.Create(site, Id.Of(people), false)));
        // This list is sorted here; the basic-details list on the next line is asserted in the
        // order the query returns.
        Assert.Equal(["Others", "Crafts"], (await Get(GetCompetencyCategories.Query.Create(site, false))).OrderBy(c => c.CategoryOrder).Select(c => c.CategoryName));
        Assert.Equal(["Others", "Crafts"], (await Get(GetCompetencyCategoryBasicDetails.Query.Create(site, false))).Select(c => c.CategoryName));
    }

    [Fact]
    public async Task Competencies_are_added_read_updated_linked_and_deleted()
    {
        var site = await Site("CO");
        var levels = await Levels(site, "Basic", "Expert");
        // Service has two levels with 2 + 1 = 3 indicators; Safety has one level with one
        // indicator.
        var service = await NewCompetency(site, "Service", Level(levels[0], "Greets", "Listens"), Level(levels[1], "Coaches"));
        var safety = await NewCompetency(site, "Safety", Level(levels[0], "Follows rules"));

        // The same name again is refused and nothing is added.
        var twin = await Run(AddCompetency.Command.Create(site, null, "service", [Level(levels[0], "x")], null, null, false));
        // The name clash ignores case: "service" matches "Service".
        Assert.Equal("CompetencyName", twin.Error.Source);
        // Both earlier competencies count, and the refused one added nothing.
        Assert.Equal(2, await Get(GetCompetenciesWithoutCategoryCount.Query.Create(site)));

        var listed = await Get(GetCompetencies.Query.Create(site, false, null));
        // Tuples are (name, levels, indicators): Safety (1, 1), and Service (2, 3) from 2 + 1
        // indicators.
        Assert.Equal([("Safety", 1, 1), ("Service", 2, 3)], listed.OrderBy(c => c.CompetencyName).Select(c => (c.CompetencyName, c.LevelsCount, c.IndicatorsCount)));
        Assert.Equal(["Safety", "Service"], (await Get(GetCompetenciesBasicDetails.Query.Create(site, true, false))).Select(c => c.CompetencyName).Order());
        Assert.Equal(["Basic", "Expert"], (await Get(GetCompetencyProficiencyLevels.Query.Create(site, Id.Of(service), null, false))).Select(l => l.ProficiencyLevelName));
        // "Serv" finds only Service, whose row carries both of its levels.
        Assert.Equal(2, (await Get(GetTabularCompetencies.Query.Create(site, false, "Serv"))).Single().ProficiencyLevels.Count);
        var read = await Get(GetCompetencyById.Query.Create(site, Id.Of(service), false));
        // Basic's indicators come back in the order Level numbered them.
        Assert.Equal(["Greets", "Listens"], read.ProficiencyLevels.First().Indicators.Select(i => i.IndicatorName));

        Assert.True((await Run(UpdateCompetency.Command.Create(site, Id.Of(safety), null, "Safety first", null, "renamed", null, false))).IsSuccess);
        Assert.Equal("Safety first", (await Get(GetCompetencyById.Query.Create(site, Id.Of(safety), false))).CompetencyName);

        var category = Ok(await Run(AddCompetencyCategory.Command.Create(site, 1, "Core", null)));
        // The count falling from 2 to 0 on the next line shows this single call links every
        // competency of the site that had no category.
        Assert.True((await Run(LinkCompetenciesWithCategory.Command.Create(site, Id.Of(category)))).IsSuccess);
        Assert.Equal(0, await Get(GetCompetenciesWithoutCategoryCount.Query.Create(site)));

        Assert.True((await Run(DeleteCompetency.Command.Create(site, Id.Of(safety), false))).IsSuccess);
        // After the delete only Service is listed.
        Assert.Equal(["Service"], (await Get(GetCompetencies.Query.Create(site, false, null))).Select(c => c.CompetencyName));
    }

    [Fact]
    public async Task Competency_rules_are_added_read_updated_moved_and_deleted()
    {
        var site = await Site("RU");
        var levels = await Levels(site, "Basic", "Expert");
        var service = Id.Of(await NewCompetency(site, "Service", Level(levels[0], "Greets"), Level(levels[1], "Coaches")));
        var safety = Id.Of(await NewCompetency(site, "Safety", Level(levels[0], "Follows rules")));
        // The seed gave the site one unit, HQ, so Single picks it; the id is kept as an int for
        // Rule.
        var hq = (int)(await Get(GetAdminUnitsBasicDetails.Query.Create(site, false, null))).Single().AdminUnitId;
        var receptionist = (int)(await Get(GetPositionsBasicDetails.Query.Create(site, false, null, null))).Single().PositionId;

        // Builds a rule input with the given number, an optional unit (null leaves the rule
        // without one) and one outcome per (competency, level) pair.
        CompetencyRuleInfo Rule(int number, int? unit, params (Id competency, Id level)[] outcomes) => CompetencyRuleInfo.Create(number,
            outcomes.Select(o => CompetencyRuleOutcomeInfo.Create(o.competency, o.level, null, false, false).Value).ToList(), true, unit == null ? null : Id.Of(unit.Value), null, null, null).Value;

        // Rule 1 for HQ with two outcomes: Service at Expert and Safety at Basic.
        Ok(await Run(AddCompetencyRule.Command.Create(site, Rule(1, hq, (service, levels[1]), (safety, levels[0])))));
        // This rule also asks for number 1 and has no unit.
        Ok(await Run(AddCompetencyRule.Command.Create(site, Rule(1, null, (safety, levels[0])))));

        // A unit the site doesn't have is refused and no rule is added.
        var stray = await Run(AddCompetencyRule.Command.Create(site, Rule(3, 999, (safety, levels[0]))));
        // Unit 999 is not one of the site's units, so the refusal names AdminUnit.
        Assert.Equal("AdminUnit", stray.Error.Source);
        // Two rules exist, so the next number is 3; the refused rule used none.
        Assert.Equal(3, await Get(GetNextRuleNumber.Query.Create(site)));

        // The second rule went in at 1 and pushed the first to 2.
        var rules = await Get(GetCompetencyRules.Query.Create(site, false, null));
        // Asserted in the query's order: 1 without a unit name, 2 for HQ.
        Assert.Equal([(1, null), (2, "HQ")], rules.Select(r => (r.RuleNumber, r.AdminUnitName)));
        // The HQ rule's two outcomes come back weighted 50 each, an even split of 100.
        Assert.Equal([50m, 50m], rules[1].Competencies.Select(c => c.Weight));
        // "ExpertService" finds only rule 2, the one rule that has Service at Expert.
        Assert.Equal([2], (await Get(GetCompetencyRules.Query.Create(site, false, "ExpertService"))).Select(r => r.RuleNumber));
        Assert.Equal("HQ", (await Get(GetCompetencyRuleBasicDetailsByNumber.Query.Create(site, 2, false))).AdminUnitName);

        var hqRule = rules[1].RuleId;
        var read = await Get(GetCompetencyRuleById.Query.Create(site, hqRule, false));
        // The Safety outcome's RuleOutcomeId is needed to mark it for deletion.
        var outcome = read.Competencies.Single(c => c.CompetencyName == "Safety");
        // Marks the Safety outcome EntityState.Deleted under its id, keeps HQ, and sets the
        // position through an item key holding receptionist's id.
        var update = CompetencyRuleInfo.Create([CompetencyRuleOutcomeInfo.Create(Id.Of(outcome.RuleOutcomeId), safety, levels[0], null, true, false, EntityState.Deleted).Value],
            true, Id.Of(hq), new CollectionItemKey<int> { Type = KeyType.Item, Key = receptionist }, null, null).Value;
        Assert.True((await Run(UpdateCompetencyRule.Command.Create(site, hqRule, update))).IsSuccess);
        read = await Get(GetCompetencyRuleById.Query.Create(site, hqRule, false));
        // With Safety gone, Service alone carries the weight of 100, and the rule now names
        // Receptionist.
        Assert.Equal(("Receptionist", "Service", 100m), (read.PositionName, read.Competencies.Single().CompetencyName, read.Competencies.Single().Weight));

        // The HQ rule moves to 1, ahead of the rule with no unit.
        Assert.True((await Run(MoveCompetencyRule.Command.Create(site, hqRule, 1))).IsSuccess);
        // rules[0] is the rule with no unit from the earlier read.
        Assert.True((await Run(DeleteCompetencyRule.Command.Create(site, rules[0].RuleId))).IsSuccess);
        Assert.Equal([(1, "HQ")], (await Get(GetCompetencyRules.Query.Create(site, false, null))).Select(r => (r.RuleNumber, r.AdminUnitName)));
    }

    [Fact]
    public async Task A_competency_without_category_is_listed_uncategorised_when_the_site_groups_by_category()
    {
        var site = await Site("UC");
        var levels = await Levels(site, "Basic");
        await NewCompetency(site, "Service", Level(levels[0], "Greets"));
        // Turns on grouping by category for this site only, directly in the database, after the
        // competency has been stored without a category.
        await app.Sql("update PropertyPreferences set UseCompetencyCategory = 1 where PropertyId = @p0", (int)site);
        var row = (await Get(GetTabularCompetencies.Query.Create(site, false, null))).Single();
        // The competency is still listed, with a null category name.
        Assert.Equal(("Service", null), (row.CompetencyName, row.CategoryName));
        Assert.Equal(["Service"], (await Get(GetCompetencies.Query.Create(site, false, null))).Select(c => c.CompetencyName));
    }

    [Fact]
    public async Task A_level_read_by_its_number_is_named_by_its_alternate_name_when_asked()
    {
        var site = await Site("AN");
        // This update has no where clause, so it changes every cluster; it is set back right after
        // the read, before the assertion, so a failing assertion cannot leave it on for other
        // tests.
        await app.Sql("update ClusterPreferences set UseAlternateNames = 1");
        // "High" is the main name and "Haut" the alternate one.
        Ok(await Run(AddProficiencyLevel.Command.Create(site, 1, "High", Hex("#000001"), "Haut")));
        // Dispatched directly so the Result is kept and opened only after the setting is reset;
        // true asks for the alternate name.
        var level = await app.Dispatch(d => d.Dispatch(GetProficiencyLevelBasicDetailsByLevelNumber.Query.Create(site, 1, true)));
        await app.Sql("update ClusterPreferences set UseAlternateNames = 0");
        Assert.Equal("Haut", Ok(level).LevelName);
    }

    [Fact]
    public async Task A_competency_rule_without_outcomes_is_refused()
    {
        // Shares site AN with the alternate-name test but reads none of its data.
        var site = await Site("AN");
        // An empty outcome list is accepted here, since .Value succeeds; the refusal comes from
        // the add command.
        var empty = CompetencyRuleInfo.Create(1, [], true, null, null, null, null).Value;
        Assert.Equal("CompetencyRule", (await Run(AddCompetencyRule.Command.Create(site, empty))).Error.Source);
    }
}
