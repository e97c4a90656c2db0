/*
 * Integration tests dispatch position, grade, employee, collection and role queries and commands,
 * then check what comes back. Every helper first awaits Seeded, which starts Seed once and keeps
 * its task in a static field. All tests therefore share one seeding and also each other's stored
 * rows. Ids are assigned by the database, so Alpha, Positions and Grades look them up by name
 * before a query is built. Get unwraps a successful result, while Try and Run return the Result so
 * a test can read its error source. Count reads tables directly with SQL.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.Employees.Commands;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Application.Employees.Queries;
using Sky.WelleRio.Application.Grades.Commands;
using Sky.WelleRio.Application.Grades.Queries;
using Sky.WelleRio.Application.Positions.Commands;
using Sky.WelleRio.Application.Positions.Queries;
using Sky.WelleRio.Application.Properties.Queries;
using Sky.WelleRio.Application.Roles.Commands;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Xunit;
using EmployeeState = Sky.WelleRio.Application.Employees.Contracts.EmployeeState;
using State = Sky.WelleRio.Domain.Grades.GradeCollectionInfo.EntityState;

namespace Sky.WelleRio.Tests;

/// <summary>
/// Jobs of positions, grades and employees, dispatched through the program's IDispatcher on
/// MariaDB. Property P1 with units FO, HK, grades G1-G3, positions RCP, MGR, CLN and employees
/// 1001-1003 come in as HR notices; collections and roles are made by the jobs themselves.
/// </summary>
public class PositionGradeEmployeeJobsTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// Static so it outlives the per-test class instances; once set, later calls await the same
    /// task, and a failed seed is not retried but handed to every later test.
    /// </summary>
    private static Task? _seeded;
    /// <summary>
    /// The user id inserted by Seed; role commands pass it as the acting user.
    /// </summary>
    private const int Admin = 1;
    /// <summary>
    /// Start dates for employee roles and the end date derived from them use this value.
    /// </summary>
    private static readonly DateOnly Today = DateOnly.FromDateTime(DateTime.Today);

    private Task Seeded() => _seeded ??= Seed();

    /// <summary>
    /// Order matters: the property comes before its unit level, units and grades, those before the
    /// positions that name their codes, and positions and the employee type before the hires that
    /// refer to them.
    /// </summary>
    private async Task Seed()
    {
        // No job makes the company, cluster, HR interface or first admin: they are rows of their own.
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C1', 'Company')");
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL1', 'Cluster', 1)");
        // The default language is taken from whatever system language row comes first, so the seed
        // names no language code of its own.
        await app.Sql("insert into ClusterPreferences (ClusterId, UseAlternateNames, DefaultLanguageCode) select 1, 0, LanguageCode from SystemLanguages limit 1");
        await app.Sql("insert into Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) values (1, 'HR', 1, 1, 1)");
        // @p0 is bound to Admin.
        await app.Sql("insert into Users (UserId, ClusterId, UserTypeId, LoginId, UserName, UserScopeId, Email) values (@p0, 1, 1, 'admin', 'Admin', 1, 'admin@example.com')", Admin);
        await app.Notice("PropertyAdded", new { PropertyCode = "P1", PropertyName = "Alpha" });
        await app.Notice("AdminUnitLevelAdded", new { PropertyCode = "P1", LevelNumber = 1, LevelName = "Department" });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "P1", AdminUnitCode = "FO", AdminUnitName = "Front Office", UnitLevel = 1, IsActive = true });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "P1", AdminUnitCode = "HK", AdminUnitName = "Housekeeping", UnitLevel = 1, IsActive = true });
        foreach (var (code, name) in new[] { ("G1", "Grade One"), ("G2", "Grade Two"), ("G3", "Grade Three") })
            await app.Notice("GradeAdded", new { PropertyCode = "P1", GradeCode = code, GradeName = name });
        // These links drive later counts: Manager has two units (FO, HK), Grade Two has two
        // positions (Receptionist, Manager), and Receptionist has grades One and Two.
        await app.Notice("PositionAdded", new { PropertyCode = "P1", PositionCode = "RCP", PositionName = "Receptionist", GradeCodes = new[] { "G1", "G2" }, AdminUnitCodes = new[] { "FO" }, IsActive = true });
        await app.Notice("PositionAdded", new { PropertyCode = "P1", PositionCode = "MGR", PositionName = "Manager", GradeCodes = new[] { "G2" }, AdminUnitCodes = new[] { "FO", "HK" }, IsActive = true });
        await app.Notice("PositionAdded", new { PropertyCode = "P1", PositionCode = "CLN", PositionName = "Cleaner", GradeCodes = new[] { "G3" }, AdminUnitCodes = new[] { "HK" }, IsActive = true });
        await app.Notice("EmployeeTypeAdded", new { PropertyCode = "P1", EmployeeTypeCode = "FT", EmployeeTypeName = "Full time" });
        // The nationality is the first country code in the table; if the table is empty the value
        // is null and the hires carry a null NationalityCode.
        var nationality = (string?)await app.Sql("select CountryCode from Countries order by CountryCode limit 1");
        await app.Notice("EmployeeHired", Hire("1001", "Tina", "RCP", "FO", "G1", nationality));
        // Omar is hired into HK, one of the two units Manager is linked to.
        await app.Notice("EmployeeHired", Hire("1002", "Omar", "MGR", "HK", "G2", nationality));
        await app.Notice("EmployeeHired", Hire("1003", "Sara", "CLN", "HK", "G3", nationality));
    }

    /// <summary>
    /// Builds an EmployeeHired payload; every hire shares EmployeeName4 "Test", which a later
    /// picker search relies on to match all three employees.
    /// </summary>
    private static object Hire(string number, string name, string position, string unit, string grade, string? nationality) => new
    {
        PropertyCode = "P1", EmployeeNumber = number, EmployeeName1 = name, EmployeeName4 = "Test", PositionCode = position,
        AdminUnitCode = unit, GradeCode = grade, EmployeeTypeCode = "FT", PositionState = "permanent",
        JoiningDate = new DateTime(2024, 1, 15), Gender = "female", Email = $"{number}@example.com", NationalityCode = nationality
    };

    /// <summary>
    /// Gets a query's value through the app after seeding; a failing result is not handed back
    /// here, so tests that expect an error use Try.
    /// </summary>
    private async Task<T> Get<T>(IQuery<Result<T, Error>> query) { await Seeded(); return await app.Get(query); }

    /// <summary>
    /// Same dispatch as Get but returns the whole Result, so a test can assert on Error.Source.
    /// </summary>
    private async Task<Result<T, Error>> Try<T>(IQuery<Result<T, Error>> query) { await Seeded(); return await app.Dispatch(d => d.Dispatch(query)); }
    /// <summary>
    /// Two overloads because some commands return a flag and others return the new row's id as an
    /// int, which tests wrap with Id.Of.
    /// </summary>
    private async Task<Result<bool, Error>> Run(ICommand<Result<bool, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }
    private async Task<Result<int, Error>> Run(ICommand<Result<int, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }

    /// <summary>
    /// Finds property "Alpha" by name; Single throws if no property or more than one has that name.
    /// </summary>
    private async Task<Id> Alpha() => Id.Of((await Get(GetPropertiesBasicDetails.Query.Create(false))).Single(p => p.PropertyName == "Alpha").PropertyId);
    /// <summary>
    /// Maps position names to ids; ToDictionary throws on a repeated name, and the seed gives each
    /// position a distinct name.
    /// </summary>
    private async Task<Dictionary<string, Id>> Positions() => (await Get(GetPositionsBasicDetails.Query.Create(await Alpha(), false, null, null))).ToDictionary(p => p.PositionName, p => p.PositionId);
    private async Task<Dictionary<string, Id>> Grades() => (await Get(GetGradesBasicDetails.Query.Create(await Alpha(), false, null))).ToDictionary(g => g.GradeName, g => g.GradeId);
    /// <summary>
    /// The table name is put into the SQL text as is; callers pass only fixed names.
    /// </summary>
    private async Task<long> Count(string table) => Convert.ToInt64(await app.Sql($"select count(*) from {table}"));

    [Fact]
    public async Task Positions_are_listed_with_their_grades_units_and_states()
    {
        var alpha = await Alpha();
        var positions = await Get(GetPositions.Query.Create(alpha, false, true, null));
        // Listed by name; Manager has 2 admin units from the seed, the others 1.
        Assert.Equal([("Cleaner", 1), ("Manager", 2), ("Receptionist", 1)], positions.Select(p => (p.PositionName, p.AdminUnitsCount)));
        // Lower-case "recep" finds Receptionist, so the test expects the search to ignore case and
        // match part of a name.
        Assert.Equal(["Receptionist"], (await Get(GetPositions.Query.Create(alpha, false, null, "recep"))).Select(p => p.PositionName));
        Assert.Equal(["Manager"], (await Get(GetPositionsBasicDetails.Query.Create(alpha, false, null, "man"))).Select(p => p.PositionName));

        var receptionist = (await Positions())["Receptionist"];
        var read = await Get(GetPositionById.Query.Create(alpha, receptionist, false));
        Assert.Equal("Receptionist", read.PositionName);
        Assert.Equal(["Grade One", "Grade Two"], read.Grades.Select(g => g.GradeName).Order());
        Assert.Equal(["Grade One", "Grade Two"], (await Get(GetPositionGrades.Query.Create(alpha, receptionist, false))).Select(g => g.GradeName).Order());
        // Units come back with a Linked flag; only Front Office is linked to Receptionist.
        Assert.Equal(["Front Office"], (await Get(GetPositionAdminUnits.Query.Create(alpha, receptionist, false))).Where(u => u.Linked).Select(u => u.AdminUnitName));
        Assert.True((await Get(GetPositionStates.Query.Create(false))).Count > 1);
        // Only items of type Item are counted, so collections added by other tests do not change
        // the 3.
        Assert.Equal(3, (await Get(GetPositionsWithCollectionsBasicDetails.Query.Create(alpha, false, ""))).Count(p => p.PositionKey.Type == KeyType.Item));
        // Id 999 is never seeded; the error's Source names the entity that was not found.
        Assert.Equal("Position", (await Try(GetPositionById.Query.Create(alpha, Id.Of(999), false))).Error.Source);
    }

    [Fact]
    public async Task Position_collections_are_added_read_updated_and_deleted()
    {
        var alpha = await Alpha();
        var ids = await Positions();
        // Builds collection info from position names and per-item states, using the ids looked up
        // above.
        PositionCollectionInfo Info(string name, params (string Position, State State)[] items)
            => PositionCollectionInfo.Create(name, null, items.Select(i => PositionCollectionItemInfo.Create(ids[i.Position], i.State)).ToList());

        // Value is the int id of the new collection.
        var front = (await Run(AddPositionCollection.Command.Create(alpha, Info("Front", ("Receptionist", State.Added), ("Manager", State.Added))))).Value;
        var back = (await Run(AddPositionCollection.Command.Create(alpha, Info("Back", ("Cleaner", State.Added))))).Value;
        Assert.Equal(["Manager", "Receptionist"], (await Get(GetPositionCollectionById.Query.Create(alpha, Id.Of(front), false))).Positions.Select(p => p.PositionName));

        // A second collection named like the first (any case) is refused and not stored.
        Assert.Equal("CollectionName", (await Run(AddPositionCollection.Command.Create(alpha, Info(" front", ("Cleaner", State.Added))))).Error.Source);
        Assert.Equal(["Back", "Front"], (await Get(GetPositionCollectionsBasicDetails.Query.Create(alpha, false))).Select(c => c.CollectionName));
        // 5 = 3 positions + the 2 collections added above.
        Assert.Equal(5, (await Get(GetPositionsWithCollectionsBasicDetails.Query.Create(alpha, false, ""))).Count);

        // Manager goes into Back while it is still in Front, so one position can be in two
        // collections.
        Assert.True((await Run(AddPositionToCollectionCommand.Command.Create(alpha, ids["Manager"], Id.Of(back)))).IsSuccess);
        // Renames Front and removes only the item marked Deleted; Receptionist is not listed and
        // stays.
        Assert.True((await Run(UpdatePositionCollection.Command.Create(alpha, Id.Of(front), Info("Front desk", ("Manager", State.Deleted))))).IsSuccess);
        var updated = await Get(GetPositionCollectionById.Query.Create(alpha, Id.Of(front), false));
        Assert.Equal("Front desk", updated.CollectionName);
        Assert.Equal(["Receptionist"], updated.Positions.Select(p => p.PositionName));
        // Back now holds its own Cleaner plus the Manager added above, listed by name.
        Assert.Equal(["Cleaner", "Manager"], (await Get(GetPositionCollectionById.Query.Create(alpha, Id.Of(back), false))).Positions.Select(p => p.PositionName));

        Assert.True((await Run(DeletePositionCollection.Command.Create(alpha, Id.Of(back)))).IsSuccess);
        // After deletion, reading the collection fails with source PositionCollection.
        Assert.Equal("PositionCollection", (await Try(GetPositionCollectionById.Query.Create(alpha, Id.Of(back), false))).Error.Source);
    }

    [Fact]
    public async Task Grades_are_listed_with_their_positions()
    {
        var alpha = await Alpha();
        var grades = await Get(GetGrades.Query.Create(alpha, true, false, null));
        // By name, "Grade Three" sorts before "Grade Two"; Grade Two has 2 positions (Manager,
        // Receptionist).
        Assert.Equal([("Grade One", 1), ("Grade Three", 1), ("Grade Two", 2)], grades.Select(g => (g.GradeName, g.PositionsCount)));
        Assert.Equal(["Grade Two"], (await Get(GetGrades.Query.Create(alpha, true, false, "two"))).Select(g => g.GradeName));
        var two = (await Grades())["Grade Two"];
        Assert.Equal("Grade Two", (await Get(GetGradeById.Query.Create(alpha, two))).GradeName);
        Assert.Equal("Grade", (await Try(GetGradeById.Query.Create(alpha, Id.Of(999)))).Error.Source);
        // Positions of Grade Two by name; the "Rec" search below narrows them to Receptionist.
        Assert.Equal(["Manager", "Receptionist"], (await Get(GetGradePositions.Query.Create(alpha, two, false, null))).Select(p => p.PositionName));
        Assert.Equal(["Receptionist"], (await Get(GetGradePositions.Query.Create(alpha, two, false, "Rec"))).Select(p => p.PositionName));
    }

    [Fact]
    public async Task Grades_basic_details_tell_that_a_grade_is_active()
        => Assert.Equal([true, true, true], (await Get(GetGradesBasicDetails.Query.Create(await Alpha(), false, null))).Select(g => g.IsActive));

    [Fact]
    public async Task Grade_collections_are_added_read_updated_and_deleted()
    {
        var alpha = await Alpha();
        var ids = await Grades();
        GradeCollectionInfo Info(string name, params (string Grade, State State)[] items)
            => GradeCollectionInfo.Create(name, null, items.Select(i => GradeCollectionItemInfo.Create(ids[i.Grade], i.State)).ToList());

        // Low gets grades One and Two, High gets grade Three; each Value is the new collection id.
        var low = (await Run(AddGradeCollection.Command.Create(alpha, Info("Low", ("Grade One", State.Added), ("Grade Two", State.Added))))).Value;
        var high = (await Run(AddGradeCollection.Command.Create(alpha, Info("High", ("Grade Three", State.Added))))).Value;

        // A grade the property does not have is refused and no collection is stored.
        var stray = await Run(AddGradeCollection.Command.Create(alpha, GradeCollectionInfo.Create("Stray", null, [GradeCollectionItemInfo.Create(Id.Of(999), State.Added)])));
        // Grade id 999 does not belong to the property, so the error source is Grade.
        Assert.Equal("Grade", stray.Error.Source);
        // Still 2 rows: the refused "Stray" collection left nothing behind.
        Assert.Equal(2L, await Count("GradeCollections"));

        Assert.Equal(["Grade One", "Grade Two"], (await Get(GetGradeCollectionById.Query.Create(alpha, Id.Of(low), false))).Grades.Select(g => g.GradeName).Order());
        Assert.Equal(["High", "Low"], (await Get(GetGradeCollectionsBasicDetails.Query.Create(alpha, false))).Select(c => c.CollectionName));
        var keyed = await Get(GetGradesWithCollectionsBasicDetails.Query.Create(alpha, false));
        // Both collections appear as Collection keys next to the grade entries.
        Assert.Equal(2, keyed.Count(k => k.GradeKey.Type == KeyType.Collection));

        Assert.True((await Run(AddGradeToCollectionCommand.Command.Create(alpha, ids["Grade Two"], Id.Of(high)))).IsSuccess);
        // Renames Low to Lower and removes Grade Two; Grade One is not listed and stays.
        Assert.True((await Run(UpdateGradeCollection.Command.Create(alpha, Id.Of(low), Info("Lower", ("Grade Two", State.Deleted))))).IsSuccess);
        var lower = await Get(GetGradeCollectionById.Query.Create(alpha, Id.Of(low), false));
        Assert.Equal("Lower", lower.CollectionName);
        Assert.Equal(["Grade One"], lower.Grades.Select(g => g.GradeName));
        // High now has Grade Three plus the Grade Two added above.
        Assert.Equal(2, (await Get(GetGradeCollectionById.Query.Create(alpha, Id.Of(high), false))).Grades.Count);

        Assert.True((await Run(DeleteGradeCollection.Command.Create(alpha, Id.Of(high)))).IsSuccess);
        Assert.Equal(["Lower"], (await Get(GetGradeCollectionsBasicDetails.Query.Create(alpha, false))).Select(c => c.CollectionName));
    }

    [Fact]
    public async Task Employees_are_listed_counted_and_profiled()
    {
        var alpha = await Alpha();
        // All three seeded employees, in employee number order.
        Assert.Equal(["1001", "1002", "1003"], (await Get(GetEmployees.Query.Create(alpha, null, alpha, null, false, null))).Select(e => e.EmployeeNumber));
        // Searching "omar" finds only Omar, whose position is Manager.
        Assert.Equal("Manager", (await Get(GetEmployees.Query.Create(alpha, null, alpha, null, false, "omar"))).Single().EmployeePosition);
        Assert.Equal(["1003"], (await Get(GetEmployeesBasicDetails.Query.Create(alpha, false, "sara"))).Select(e => e.EmployeeNumber));
        // AllCount counts every employee of the property, here the three seeded hires.
        Assert.Equal(3, (await Get(GetEmployeesCount.Query.Create(alpha, alpha, null))).AllCount);
        Assert.True((await Get(GetEmployeeStates.Query.Create(false))).Count >= 3);

        // Employee 1002 is Omar: Manager in Housekeeping at Grade Two, full time, as hired in the
        // seed.
        var profile = await Get(GetEmployeeProfileDetails.Query.Create(alpha, "1002", false, "token"));
        Assert.Equal(("Omar", "Manager", "Grade Two", "Housekeeping", "Full time"), (profile.MainDetails.EmployeeName1, profile.MainDetails.PositionName, profile.MainDetails.GradeName, profile.MainDetails.AdminUnitName, profile.MainDetails.EmployeeTypeName));
        // No appraisals are seeded, so the list is empty.
        Assert.Empty(profile.LastAppraisals);
        // Employee number 9999 is never seeded, so the error source is Employee.
        Assert.Equal("Employee", (await Try(GetEmployeeProfileDetails.Query.Create(alpha, "9999", false, "token"))).Error.Source);
    }

    [Fact]
    public async Task Employee_profiles_show_position_grade_state_and_photo_and_sort_by_each_field()
    {
        var alpha = await Alpha();
        // The photo key is written straight to the table because no hire notice carries one.
        await app.Sql("update Employees set PhotoKey = 'photo-1003' where EmployeeNumber = '1003'");
        Task<List<GetEmployeesProfiles.Data>> Profiles(SortBy by, SortDirection direction, string search = "") => Get(GetEmployeesProfiles.Query.Create(alpha,
            new GetEmployeesProfiles.GetEmployeeProfilesInfo { EmployeeState = EmployeeState.Current, SortBy = by, SortDirection = direction }, false, search));

        // "cleaner" matches Sara's position name, not her own name.
        var sara = (await Profiles(SortBy.EmployeeName, SortDirection.Ascending, "cleaner")).Single();
        // PositionStateName "Permanent" comes from the hire's "permanent" position state.
        Assert.Equal(("Housekeeping", "Cleaner", "Grade Three", "Permanent", "photo-1003"), (sara.AdminUnitName, sara.PositionName, sara.GradeName, sara.PositionStateName, sara.EmployeePhotoKey));
        // Omar, Sara, Tina by name; Cleaner, Manager, Receptionist by position; One, Three, Two by grade.
        Assert.Equal(["1002", "1003", "1001"], (await Profiles(SortBy.EmployeeName, SortDirection.Ascending)).Select(p => p.EmployeeNumber));
        Assert.Equal(["1001", "1003", "1002"], (await Profiles(SortBy.EmployeeName, SortDirection.Descending)).Select(p => p.EmployeeNumber));
        // Employee numbers in reverse order.
        Assert.Equal(["1003", "1002", "1001"], (await Profiles(SortBy.EmployeeNumber, SortDirection.Descending)).Select(p => p.EmployeeNumber));
        // Ascending by position name: Cleaner (1003), Manager (1002), Receptionist (1001).
        Assert.Equal(["1003", "1002", "1001"], (await Profiles(SortBy.PositionName, SortDirection.Ascending)).Select(p => p.EmployeeNumber));
        // Descending by grade name: Grade Two (1002), Grade Three (1003), Grade One (1001).
        Assert.Equal(["1002", "1003", "1001"], (await Profiles(SortBy.GradeName, SortDirection.Descending)).Select(p => p.EmployeeNumber));
    }

    [Fact]
    public async Task Employee_collections_are_added_read_updated_and_deleted()
    {
        var alpha = await Alpha();
        // Collections are built from employee numbers; Value is the new collection id.
        var team = (await Run(AddEmployeeCollection.Command.Create(alpha, "Team", null, ["1001", "1002"]))).Value;
        var night = (await Run(AddEmployeeCollection.Command.Create(alpha, "Night", null, ["1003"]))).Value;

        // An employee number the property does not have is refused and nothing is stored.
        Assert.Equal("Employee", (await Run(AddEmployeeCollection.Command.Create(alpha, "Ghosts", null, ["9999"]))).Error.Source);
        // "Ghosts" is missing from the list: the refused add stored no collection.
        Assert.Equal(["Night", "Team"], (await Get(GetEmployeeCollectionsBasicDetails.Query.Create(alpha, false))).Select(c => c.CollectionName));
        Assert.Equal(["1001", "1002"], (await Get(GetEmployeeCollectionById.Query.Create(alpha, Id.Of(team), false))).Employees.Select(e => e.EmployeeNumber));

        // 1001 joins Night and then leaves Team, so one employee can move between collections one
        // step at a time.
        Assert.True((await Run(AddEmployeeToCollection.Command.Create(alpha, Id.Of(night), "1001"))).IsSuccess);
        Assert.True((await Run(DeleteEmployeeFromCollection.Command.Create(alpha, Id.Of(team), "1001"))).IsSuccess);
        // The update renames Team to "Day team" and adds 1003 with state Added.
        var rename = EmployeeCollectionInfo.Create("Day team", null, [EmployeeCollectionItemInfo.Create("1003", EmployeeCollectionInfo.EntityState.Added)]);
        Assert.True((await Run(UpdateEmployeeCollection.Command.Create(alpha, Id.Of(team), rename))).IsSuccess);
        var read = await Get(GetEmployeeCollectionById.Query.Create(alpha, Id.Of(team), false));
        Assert.Equal("Day team", read.CollectionName);
        // 1002 stays, 1001 was removed above, and 1003 was just added.
        Assert.Equal(["1002", "1003"], read.Employees.Select(e => e.EmployeeNumber));

        // "team" matches the collection name and no employee, so only one Collection key comes
        // back.
        var picker = await Get(GetEmployeeWithCollectionsBasicDetails.Query.Create(alpha, false, "team"));
        Assert.Equal([("Day team", KeyType.Collection)], picker.Select(p => (p.EmployeeName, p.EmployeeKey.Type)));
        // "test" matches all three employees through the shared EmployeeName4 and no collection
        // name.
        Assert.Equal(3, (await Get(GetEmployeeWithCollectionsBasicDetails.Query.Create(alpha, false, "test"))).Count);

        Assert.True((await Run(DeleteEmployeeCollection.Command.Create(alpha, Id.Of(night)))).IsSuccess);
        // Deleting Night leaves only the renamed Team collection.
        Assert.Equal(["Day team"], (await Get(GetEmployeeCollectionsBasicDetails.Query.Create(alpha, false))).Select(c => c.CollectionName));
    }

    [Fact]
    public async Task Employee_roles_are_added_read_updated_and_deleted()
    {
        var alpha = await Alpha();
        // The role is made for property Alpha with an empty list; on failure the assertion shows
        // the error message.
        var role = await Run(AddRole.Command.Create("Reviewer", null, "made by a test", null, [new(alpha, [])]));
        Assert.True(role.IsSuccess, role.IsFailure ? role.Error.Message : null);
        var roleId = Id.Of(role.Value);

        // Admin is the acting user for each assignment, starting today with no end date.
        foreach (var number in new[] { "1001", "1002" })
            Assert.True((await Run(AddEmployeeRole.Command.Create(alpha, number, Id.Of(Admin), false, new(alpha, roleId, Today, null)))).IsSuccess);
        // The same role twice is refused.
        Assert.False((await Run(AddEmployeeRole.Command.Create(alpha, "1001", Id.Of(Admin), false, new(alpha, roleId, Today, null)))).IsSuccess);

        // Employee 1001 has exactly the one Reviewer role, reported with its property name.
        Assert.Equal([("Reviewer", "Alpha")], (await Get(GetEmployeeRoles.Query.Create(alpha, "1001", null, false))).Select(r => (r.RoleName, r.RolePropertyName)));
        // HasRolesCount filtered by this role counts 1001 and 1002.
        Assert.Equal(2, (await Get(GetEmployeesCount.Query.Create(alpha, alpha, roleId))).HasRolesCount);
        // The HasRole filter lists only the employees given a role.
        Assert.Equal(["1001", "1002"], (await Get(GetEmployees.Query.Create(alpha, EmployeeAuthState.HasRole, alpha, null, false, null))).Select(e => e.EmployeeNumber));

        var end = Today.AddDays(30);
        // Sets the end date of 1001's role to 30 days after Today.
        Assert.True((await Run(UpdateEmployeeRole.Command.Create(alpha, "1001", Id.Of(Admin), false, new(alpha, roleId, end)))).IsSuccess);
        Assert.Equal(end, (await Get(GetEmployeeRoles.Query.Create(alpha, "1001", alpha, false))).Single().EndDate);

        // After 1002's role is deleted, filtering by the role id lists only 1001.
        Assert.True((await Run(DeleteEmployeeRole.Command.Create(alpha, "1002", Id.Of(Admin), false, new(alpha, roleId)))).IsSuccess);
        Assert.Equal(["1001"], (await Get(GetEmployees.Query.Create(alpha, null, alpha, roleId, false, null))).Select(e => e.EmployeeNumber));
    }

    [Fact]
    public async Task A_caller_with_no_user_record_can_neither_add_nor_revoke_an_employee_role()
    {
        var alpha = await Alpha();
        // A fresh role for this test, made with the same property set-up as above.
        var roleId = Id.Of((await Run(AddRole.Command.Create("Night desk", null, null, null, [new(alpha, [])]))).Value);
        // Id 999 has no row in Users.
        var nobody = Id.Of(999);
        // Both adding and deleting a role with that acting user fail with source Role.
        Assert.Equal("Role", (await Run(AddEmployeeRole.Command.Create(alpha, "1003", nobody, false, new(alpha, roleId, Today, null)))).Error.Source);
        Assert.Equal("Role", (await Run(DeleteEmployeeRole.Command.Create(alpha, "1003", nobody, false, new(alpha, roleId)))).Error.Source);
    }
}
