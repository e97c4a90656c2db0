/*
 * Runs the organisation jobs (properties, grade and position collections, appraisal and competency
 * setup, cluster preferences, menus, admin units, roles, external users and their role grants,
 * user lookups) through the dispatcher against one shared database, then reads the results back
 * with queries. Every helper first awaits a one-time seeding that inserts the fixed rows and sends
 * the HR notices, so whichever test runs first does the seeding and the rest reuse it. Rows made
 * by one test stay for the others, so each test uses its own role names and logins. Failures are
 * checked by the Error.Source field the refusing job names.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.AdminUnits.Queries;
using Sky.WelleRio.Application.Clusters.Commands;
using Sky.WelleRio.Application.Clusters.Queries;
using Sky.WelleRio.Application.ExternalUsers.Commands;
using Sky.WelleRio.Application.ExternalUsers.Queries;
using Sky.WelleRio.Application.Grades.Commands;
using Sky.WelleRio.Application.Grades.Queries;
using Sky.WelleRio.Application.Positions.Commands;
using Sky.WelleRio.Application.Positions.Queries;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.WelleRio.Application.Properties.Commands;
using Sky.WelleRio.Application.Properties.Queries;
using Sky.WelleRio.Application.Roles.Commands;
using Sky.WelleRio.Application.Roles.Queries;
using Sky.WelleRio.Application.Users.Queries;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Stubs.ExternalApis;
using Xunit;
using Band = Sky.WelleRio.Application.Properties.Contracts.OverallRating;

namespace Sky.WelleRio.Tests;

/// <summary>
/// Jobs of properties, clusters, admin units, users, external users and roles, dispatched through
/// the program's IDispatcher on MariaDB. Two properties (P1 "Alpha" with units HQ > Sales, Ops, and
/// P2 "Beta") come in as HR notices; roles and external users are made by the jobs themselves.
/// Storage and the sign-in service are the stand-in of stubs/ExternalApis.
/// </summary>
public class OrganisationJobsTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// Static so one server and one seeding task are shared by every instance of the class, not
    /// made again for each test.
    /// </summary>
    private static ExternalApiServer? _apis;
    /// <summary>
    /// Holds the seeding task itself rather than a flag, so later callers await the same run; if
    /// seeding throws, the faulted task stays cached and every later await rethrows it.
    /// </summary>
    private static Task? _seeded;
    /// <summary>
    /// User id of the seeded admin, passed as the acting user in most commands and as the expected
    /// id in lookups.
    /// </summary>
    private const int Admin = 1;
    /// <summary>
    /// Read once when the class is first used, so every date given to and compared with role grants
    /// in a run is the same day.
    /// </summary>
    private static readonly DateOnly Today = DateOnly.FromDateTime(DateTime.Today);

    /// <summary>
    /// The first caller starts Seed and stores its task, and each later call returns that same
    /// task.
    /// </summary>
    private Task Seeded() => _seeded ??= Seed();

    private async Task Seed()
    {
        // Starts the local server that answers storage and sign-in calls, and keeps its address
        // for later use.
        _apis = await ExternalApiServer.StartAsync();
        // The double underscore maps to the configuration key Storage:BaseAddress, so storage
        // calls go to this server; it is set before any job runs.
        Environment.SetEnvironmentVariable("Storage__BaseAddress", _apis.BaseAddress);
        // No job makes the company, cluster, HR interface or first admin: they are rows of their own.
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C1', 'Company')");
        // Every row below uses id 1 for the company and cluster, so these inserts have to come
        // first.
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL1', 'Cluster', 1)");
        // Uses whichever language row the query returns first as the cluster's default language.
        await app.Sql("insert into ClusterPreferences (ClusterId, UseAlternateNames, DefaultLanguageCode) select 1, 0, LanguageCode from SystemLanguages limit 1");
        await app.Sql("insert into Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) values (1, 'HR', 1, 1, 1)");
        // The admin's id is passed as a parameter, so the seeded row and the Admin constant always
        // agree.
        await app.Sql("insert into Users (UserId, ClusterId, UserTypeId, LoginId, UserName, UserScopeId, Email) values (@p0, 1, 1, 'admin', 'Admin', 1, 'admin@example.com')", Admin);
        // Properties arrive as HR notices and not as inserts, so they go through the program's own
        // handling.
        await app.Notice("PropertyAdded", new { PropertyCode = "P1", PropertyName = "Alpha" });
        await app.Notice("PropertyAdded", new { PropertyCode = "P2", PropertyName = "Beta" });
        // Alpha's two levels are sent before any unit that uses UnitLevel 1 or 2.
        await app.Notice("AdminUnitLevelAdded", new { PropertyCode = "P1", LevelNumber = 1, LevelName = "Division" });
        await app.Notice("AdminUnitLevelAdded", new { PropertyCode = "P1", LevelNumber = 2, LevelName = "Department" });
        // HQ is sent first because Sales and Ops name it as their parent.
        await app.Notice("AdminUnitAdded", new { PropertyCode = "P1", AdminUnitCode = "HQ", AdminUnitName = "HQ", UnitLevel = 1, IsActive = true });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "P1", AdminUnitCode = "S", AdminUnitName = "Sales", ParentAdminUnitCode = "HQ", UnitLevel = 2, IsActive = true });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "P1", AdminUnitCode = "O", AdminUnitName = "Ops", ParentAdminUnitCode = "HQ", UnitLevel = 2, IsActive = true });
    }

    /// <summary>
    /// Seeds first, then returns only the query's value, so a failing query cannot be inspected
    /// here.
    /// </summary>
    private async Task<T> Get<T>(IQuery<Result<T, Error>> query) { await Seeded(); return await app.Get(query); }

    /// <summary>
    /// Two overloads, for commands that return a bool and those that return an int such as a new
    /// id; both seed before dispatching.
    /// </summary>
    private async Task<Result<bool, Error>> Run(ICommand<Result<bool, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }
    private async Task<Result<int, Error>> Run(ICommand<Result<int, Error>> command) { await Seeded(); return await app.Dispatch(d => d.Dispatch(command)); }

    /// <summary>
    /// Single throws if no property, or more than one, has the name, so a missing property fails
    /// loudly.
    /// </summary>
    private async Task<Id> PropertyId(string name) => Id.Of((await Get(GetPropertiesBasicDetails.Query.Create(false))).Single(p => p.PropertyName == name).PropertyId);

    /// <summary>
    /// Maps Alpha's unit names to ids; ToDictionary throws if two units share a name.
    /// </summary>
    private async Task<Dictionary<string, Id>> Units() => (await Get(GetAdminUnitsBasicDetails.Query.Create(await PropertyId("Alpha"), false, null))).ToDictionary(u => u.AdminUnitName, u => u.AdminUnitId);

    /// <summary>
    /// Creates a role linked to Alpha and the named units, and returns its id.
    /// </summary>
    private async Task<int> NewRole(string name, params string[] units)
    {
        var unitIds = await Units();
        var result = await Run(AddRole.Command.Create(name, null, "made by a test", null,
            [new(await PropertyId("Alpha"), units.Select(u => unitIds[u]).ToList())]));
        // The error text is read only on failure, since CSharpFunctionalExtensions throws when
        // Error is read from a successful result.
        Assert.True(result.IsSuccess, result.IsFailure ? result.Error.Message : null);
        return result.Value;
    }

    /// <summary>
    /// Creates an external user with the login as the email's local part and Admin as the creator,
    /// and returns the new id.
    /// </summary>
    private async Task<int> NewUser(string login, string name, byte[]? photo = null)
    {
        var info = UserInfo.Create(name, Email.Create($"{login}@example.com").Value, null).Value;
        var result = await Run(AddExternalUser.Command.Create(Id.Of(Admin), info, login, Id.Of(2),
            Photo.Create(photo, photo == null ? null : "image/png", "token").Value));
        Assert.True(result.IsSuccess, result.IsFailure ? result.Error.Message : null);
        return result.Value;
    }

    /// <summary>
    /// Properties are listed by name, searched, updated with a logo, and protected from a duplicate
    /// symbol.
    /// </summary>
    [Fact]
    public async Task Properties_are_listed_read_and_updated_with_a_logo()
    {
        Assert.Equal(["Alpha", "Beta"], (await Get(GetPropertiesBasicDetails.Query.Create(false))).Select(p => p.PropertyName));
        // The search text "et" is found in "Beta" but not in "Alpha", so exactly one property
        // comes back.
        Assert.Equal("Beta", (await Get(GetProperties.Query.Create(false, "et"))).Single().PropertyName);
        var beta = await PropertyId("Beta");
        // Any existing time zone works; the first listed is used so the value is known to be
        // valid.
        var zone = (await Get(GetTimeZones.Query.Create())).First().TimeZoneId;

        var logo = Convert.ToBase64String([1, 2, 3]);
        Assert.True((await Run(UpdateProperty.Command.Create(beta, "BT", logo, "image/png", null, 15, zone, false, "token"))).IsSuccess);
        var read = await Get(GetPropertyById.Query.Create(beta, false, "token"));
        // The logo is expected back as a data URL built from the stored content type and the same
        // base64 text that was sent.
        Assert.Equal(("BT", 15, zone, $"data:image/png;base64,{logo}"), (read.PropertySymbol, read.PropertyPreferences.DefaultPageSize, read.PropertyPreferences.TimeZoneId, read.Logo));

        // Alpha may not take Beta's symbol: the error comes back and Alpha keeps its own.
        var alpha = await PropertyId("Alpha");
        var before = (await Get(GetPropertyById.Query.Create(alpha, false, "token"))).PropertySymbol;
        // "bt " differs from "BT" only in case and a trailing space, and the refusal shows both
        // are ignored when symbols are compared.
        var clash = await Run(UpdateProperty.Command.Create(alpha, "bt ", null, null, null, 20, null, false, "token"));
        Assert.Equal("PropertySymbol", clash.Error.Source);
        // The page size 20 sent with the refused update is not checked; only the symbol is
        // compared with its earlier value.
        Assert.Equal(before, (await Get(GetPropertyById.Query.Create(alpha, false, "token"))).PropertySymbol);
    }

    [Fact]
    public async Task A_grade_or_position_collection_is_not_renamed_to_a_blank_name()
    {
        var beta = await PropertyId("Beta");
        // The grade and position come in as HR notices on Beta, the property with no other grades,
        // so the Single calls below find exactly them.
        await app.Notice("GradeAdded", new { PropertyCode = "P2", GradeCode = "G1", GradeName = "Grade One" });
        await app.Notice("PositionAdded", new { PropertyCode = "P2", PositionCode = "CLK", PositionName = "Clerk", GradeCodes = new[] { "G1" }, AdminUnitCodes = Array.Empty<string>(), IsActive = true });
        var grade = (await Get(GetGradesBasicDetails.Query.Create(beta, false, null))).Single().GradeId;
        var position = (await Get(GetPositionsBasicDetails.Query.Create(beta, false, null, null))).Single().PositionId;
        // Value throws if the add fails, so a failed collection add stops the test here rather
        // than later.
        var grades = Id.Of((await Run(AddGradeCollection.Command.Create(beta, GradeCollectionInfo.Create("Grades", null, [GradeCollectionItemInfo.Create(grade, GradeCollectionInfo.EntityState.Added)])))).Value);
        var positions = Id.Of((await Run(AddPositionCollection.Command.Create(beta, PositionCollectionInfo.Create("Positions", null, [PositionCollectionItemInfo.Create(position, GradeCollectionInfo.EntityState.Added)])))).Value);

        // A name of one space counts as blank and is refused with CollectionName as the source.
        Assert.Equal("CollectionName", (await Run(UpdateGradeCollection.Command.Create(beta, grades, GradeCollectionInfo.Create(" ", null, [])))).Error.Source);
        Assert.Equal("CollectionName", (await Run(UpdatePositionCollection.Command.Create(beta, positions, PositionCollectionInfo.Create(" ", null, [])))).Error.Source);
        // Reading back shows the refused renames left both names as they were.
        Assert.Equal("Grades", (await Get(GetGradeCollectionById.Query.Create(beta, grades, false))).CollectionName);
        Assert.Equal("Positions", (await Get(GetPositionCollectionById.Query.Create(beta, positions, false))).CollectionName);
    }

    [Fact]
    public async Task Appraisal_setup_is_stored_and_read_back()
    {
        var alpha = await PropertyId("Alpha");
        // The posting role is a fresh role linked to Sales, so its id and name can be checked
        // exactly.
        var role = await NewRole("Posting", "Sales");
        // The limits rise from 40 to 100, the last band reaching 100.
        List<Band> bands = [new() { OverallRatingName = "Low", OverallRatingLimit = 40, Color = "#FF0000" }, new() { OverallRatingName = "High", OverallRatingLimit = 100, Color = "#00FF00" }];
        Assert.True((await Run(UpdateAppraisalSetup.Command.Create(alpha, Id.Of(role), OverallRatingModes.ScoreAndLabel, true, bands))).IsSuccess);

        var setup = await Get(GetAppraisalSetup.Query.Create(alpha, false));
        // ScoreAndLabel is expected to be stored as mode id 2, and the auto-accept flag as sent.
        Assert.Equal((role, "Posting", 2, true), (setup.PostingRoleId, setup.PostingRoleName, setup.OverallRatingModeId, setup.AutoAcceptApprisal));
        Assert.Equal(["Low", "High"], setup.OverallRating.Select(b => b.OverallRatingName));

        // Without a band at 100 the setup is refused and the stored bands stay.
        bands[1].OverallRatingLimit = 90;
        Assert.False((await Run(UpdateAppraisalSetup.Command.Create(alpha, Id.Of(role), OverallRatingModes.ScoreAndLabel, false, bands))).IsSuccess);
        // The stored limits are still 40 and 100, so the refused update wrote nothing.
        Assert.Equal([40, 100], (await Get(GetAppraisalSetup.Query.Create(alpha, false))).OverallRating.Select(b => b.OverallRatingLimit));
    }

    [Fact]
    public async Task Competency_setup_is_read_and_an_unknown_rating_scale_is_refused()
    {
        var alpha = await PropertyId("Alpha");
        var before = await Get(GetCompetencySetup.Query.Create(alpha, false));
        // The id 999 names no rating scale, and the refusal points at CompetencyRatingScaleId.
        var refused = await Run(UpdateCompetencySetup.Command.Create(alpha, true, Id.Of(1), Id.Of(999), false));
        Assert.Equal("CompetencyRatingScaleId", refused.Error.Source);
        var after = await Get(GetCompetencySetup.Query.Create(alpha, false));
        // Only the category flag and rating scale are compared before and after, which shows the
        // refused update changed neither.
        Assert.Equal((before.UseCompetencyCategory, before.CompetencyRatingScaleId), (after.UseCompetencyCategory, after.CompetencyRatingScaleId));
    }

    [Fact]
    public async Task Cluster_and_its_preferences_and_languages_are_read_and_updated()
    {
        Assert.Equal("CL1", (await Get(GetCluster.Query.Create())).ClusterCode);
        var languages = await Get(GetSystemLanguage.Query.Create(false));
        // At least two languages must exist, because the second one is chosen below.
        Assert.True(languages.Count > 1);
        var code = languages[1].LanguageCode;
        // The chosen language is then expected back as the cluster's default.
        Assert.True((await Run(UpdateClusterPreferences.Command.Create(false, code, null))).IsSuccess);
        Assert.Equal(code, (await Get(GetClusterPreferences.Query.Create(false))).DefaultLanguageCode);
    }

    [Fact]
    public async Task The_menu_lists_every_screen_and_a_user_gets_only_the_items_his_role_grants()
    {
        // Items are the entries numbered below 200, the length of the rights string.
        var items = (await Get(GetMenus.Query.Create("en"))).Where(m => m.Id < 200).OrderBy(m => m.Id).ToList();
        // The items must be exactly ids 0 to 17 with no gap, since the rights string is indexed by
        // position.
        Assert.Equal(Enumerable.Range(0, 18), items.Select(m => m.Id));

        var alpha = await PropertyId("Alpha");
        // The role grants positions 0 and 6 of MenuRights (Dashboard and Roles) and no other.
        var role = await Run(AddRole.Command.Create("Menu", null, null, "1000001".PadRight(200, '0'), [new(alpha, [])]));
        var user = await NewUser("dee", "Dee");
        Assert.True((await Run(AddExternalUserRole.Command.Create(Id.Of(user), Id.Of(Admin), false, new(alpha, Id.Of(role.Value), Today, null)))).IsSuccess);
        // The user has one property and one menu, so both Single calls must succeed.
        var menu = (await Get(GetUserAuth.Query.Create(Id.Of(user), "en"))).UserProperties.Single().Menus.Single();
        // Items are gathered both straight from each group and from the group's categories, and
        // only the two granted items may appear, in id order.
        Assert.Equal([(items[0].Name, "/dashboard"), (items[6].Name, "/roles")], menu.ItemGroups.SelectMany(g => g.Items.Concat(g.ItemCategories.SelectMany(c => c.Items))).Select(i => (i.Label, i.Link)));
    }

    [Fact]
    public async Task Admin_units_and_levels_of_a_property_are_listed_with_their_counts()
    {
        var alpha = await PropertyId("Alpha");
        // Levels come back sorted by name, so "Department" (level 2) is listed before "Division"
        // (level 1).
        Assert.Equal(["Department", "Division"], (await Get(GetAdminUnitLevelBasicDeatils.Query.Create(alpha, false))).Select(l => l.LevelName));
        var units = await Get(GetAdminUnits.Query.Create(alpha, false, true));
        Assert.Equal(["HQ", "Ops", "Sales"], units.Select(u => u.AdminUnitName));
        // HQ counts its two child units, Sales and Ops.
        Assert.Equal(2, units.Single(u => u.AdminUnitName == "HQ").UnitsCount);
        var counted = await Get(GetAdminUnitsWithEmployeeCount.Query.Create(alpha, null, false));
        Assert.Equal(3, counted.Count);
        Assert.All(counted, u => Assert.Equal(0, u.EmployeesCount));
        // Beta has no units, since the seeding sent units for Alpha only.
        Assert.Empty(await Get(GetAdminUnitsBasicDetails.Query.Create(await PropertyId("Beta"), false, null)));
    }

    [Fact]
    public async Task Roles_are_added_read_updated_and_deleted()
    {
        var alpha = await PropertyId("Alpha");
        var sales = await NewRole("Sales lead", "Sales");
        var ops = await NewRole("Ops lead", "Ops");

        // A second role of the same name (any case) is refused and not added.
        var twin = await Run(AddRole.Command.Create(" sales LEAD", null, null, null, [new(alpha, [])]));
        Assert.Equal("RoleName", twin.Error.Source);
        // The name search finds one role, so the refused add left no second row.
        Assert.Single(await Get(GetRoles.Query.Create(false, true, "Sales lead")));

        Assert.Contains(ops, (await Get(GetRolesBasicDetails.Query.Create(alpha, false))).Select(r => (int)r.RoleId));
        var read = await Get(GetRoleById.Query.Create(Id.Of(sales), false));
        Assert.Equal(("Sales lead", "Alpha"), (read.RoleName, read.RoleProperties.Single().PropertyName));
        var units = await Get(GetRolePropertyAdminUnits.Query.Create(alpha, Id.Of(sales), false));
        // The query lists each of Alpha's units with a Linked flag, and only Sales is linked to
        // this role.
        Assert.Equal(["Sales"], units.Where(u => u.Linked).Select(u => u.AdminUnitName));

        var unitIds = await Units();
        var update = UpdateRole.Command.Create(Id.Of(sales), "Sales head", null, null, null,
            [new(alpha, [new(unitIds["Sales"], EntityState.Deleted), new(unitIds["Ops"], EntityState.Added)], EntityState.Updated)]);
        // A successful update returns the role's own id.
        Assert.Equal(sales, (await Run(update)).Value);
        Assert.Equal("Sales head", (await Get(GetRoleById.Query.Create(Id.Of(sales), false))).RoleName);
        Assert.Equal(["Ops"], (await Get(GetRolePropertyAdminUnits.Query.Create(alpha, Id.Of(sales), false))).Where(u => u.Linked).Select(u => u.AdminUnitName));

        Assert.True((await Run(DeleteRole.Command.Create(Id.Of(ops)))).IsSuccess);
        // The deleted role no longer appears among all roles.
        Assert.DoesNotContain(ops, (await Get(GetRoles.Query.Create(false, true, null))).Select(r => (int)r.RoleId));
    }

    [Fact]
    public async Task A_role_is_renamed_without_a_property_list()
    {
        var role = await NewRole("Clerk", "Sales");
        // A null property list changes only the name and returns the role's id.
        Assert.Equal(role, (await Run(UpdateRole.Command.Create(Id.Of(role), "Head clerk", null, null, null, null))).Value);
        Assert.Equal("Head clerk", (await Get(GetRoleById.Query.Create(Id.Of(role), false))).RoleName);
    }

    [Fact]
    public async Task A_role_refuses_a_blank_name_and_drops_a_property_sent_without_units()
    {
        var role = await NewRole("Porter", "Sales");
        // A name of one space is refused with RoleName as the source.
        Assert.Equal("RoleName", (await Run(UpdateRole.Command.Create(Id.Of(role), " ", null, null, null, null))).Error.Source);
        // A property sent as Deleted with a null unit list is removed from the role as a whole.
        var drop = await Run(UpdateRole.Command.Create(Id.Of(role), "Porter", null, null, null, [new(await PropertyId("Alpha"), null, EntityState.Deleted)]));
        Assert.Equal(role, drop.Value);
        Assert.Empty((await Get(GetRoleById.Query.Create(Id.Of(role), false))).RoleProperties);
    }

    [Fact]
    public async Task External_users_are_added_with_photos_read_and_updated()
    {
        // Ann has photo bytes and Bob has none, which decides the content type NewUser sends.
        var ann = await NewUser("ann", "Ann", [9, 8, 7]);
        await NewUser("bob", "Bob");

        // The same login again is refused and nobody is added.
        var again = await Run(AddExternalUser.Command.Create(Id.Of(Admin), UserInfo.Create("Ann 2", Email.Create("ann2@example.com").Value, null).Value, "ann", Id.Of(2), null));
        Assert.Equal("LoginId", again.Error.Source);
        var users = await Get(GetExternalUsers.Query.Create());
        // Only Ann and Bob are listed, so the refused add made no user.
        Assert.Equal(["Ann", "Bob"], users.Select(u => u.UserName));

        var read = await Get(GetExternalUserById.Query.Create(Id.Of(ann), "token"));
        // The photo comes back as a data URL holding the same bytes that were sent.
        Assert.Equal($"data:image/png;base64,{Convert.ToBase64String([9, 8, 7])}", read.UserPhotoKey);

        // The trailing slash is trimmed from the server address before it is used for the sign-in
        // service.
        var settings = new UpdateExternalUser.Command.AppSettings(_apis!.BaseAddress.TrimEnd('/'), "key", "client", "secret");
        var info = UserInfo.Create("Anna", Email.Create("anna@example.com").Value, "+123456789012").Value;

        // With the storage out of reach its failure (named "Logo") comes back as the error.
        Environment.SetEnvironmentVariable("Storage__BaseAddress", "http://127.0.0.1:1");
        // The finally block puts the working address back even if an assertion fails, so later
        // tests can reach storage again.
        try
        {
            Assert.Equal("Logo", (await Run(AddExternalUser.Command.Create(Id.Of(Admin), info, "eve", Id.Of(2), Photo.Create([1], "image/png", "token").Value))).Error.Source);
            // An update with a new photo fails the same way and returns Logo as the source.
            Assert.Equal("Logo", (await Run(UpdateExternalUser.Command.Create(Id.Of(ann), Id.Of(Admin), "id-token", settings, info, Photo.Create([1], "image/png", "token").Value))).Error.Source);
        }
        finally { Environment.SetEnvironmentVariable("Storage__BaseAddress", _apis.BaseAddress); }

        // Sending a photo with no bytes and no content type removes Ann's photo, as the null photo
        // key below shows.
        Assert.True((await Run(UpdateExternalUser.Command.Create(Id.Of(ann), Id.Of(Admin), "id-token", settings, info, Photo.Create(null, null, "token").Value))).IsSuccess);
        // The sign-in service must have received a body with the new email and the unchanged login
        // "ann".
        Assert.Contains(_apis.AuthUpdates, body => body.Contains("anna@example.com") && body.Contains("\"username\":\"ann\""));
        // The scope is changed by a separate command and checked below as 1.
        Assert.True((await Run(UpdateExternalUserScope.Command.Create(Id.Of(ann), Id.Of(Admin), Id.Of(1)))).IsSuccess);
        read = await Get(GetExternalUserById.Query.Create(Id.Of(ann), "token"));
        Assert.Equal(("Anna", "+123456789012", 1, null), (read.UserName, read.MobileNumber, read.UserScopeId, read.UserPhotoKey));
    }

    [Fact]
    public async Task External_user_roles_are_granted_read_changed_and_revoked()
    {
        var alpha = await PropertyId("Alpha");
        var user = await NewUser("cid", "Cid");
        var role = await NewRole("Auditor", "Sales", "Ops");
        var other = await NewRole("Viewer", "Ops");
        // The first grant has no end date and the second ends nine days from today.
        Assert.True((await Run(AddExternalUserRole.Command.Create(Id.Of(user), Id.Of(Admin), false, new(alpha, Id.Of(role), Today, null)))).IsSuccess);
        Assert.True((await Run(AddExternalUserRole.Command.Create(Id.Of(user), Id.Of(Admin), false, new(alpha, Id.Of(other), Today, Today.AddDays(9))))).IsSuccess);

        // A start date in the past is refused and grants nothing more.
        var past = await Run(AddExternalUserRole.Command.Create(Id.Of(user), Id.Of(Admin), false, new(alpha, Id.Of(role), Today.AddDays(-1), null)));
        Assert.True(past.IsFailure);

        var roles = (await Get(GetExternalUserRoles.Query.Create(Id.Of(user), false))).Single();
        // Both roles are listed under Alpha in the order Auditor, Viewer.
        Assert.Equal(("Alpha", "Auditor, Viewer"), (roles.RolePropertyName, string.Join(", ", roles.ExternalUserRoles.Select(r => r.RoleName))));
        var listed = (await Get(GetExternalUsers.Query.Create())).Single(u => u.UserName == "Cid");
        // Two roles on one property give a property count of 1 and a role count of 2.
        Assert.Equal((1, 2), (listed.PropertiesCount, listed.RolesCount));
        // HQ is expected among the user's units even though neither role links it directly.
        Assert.Equal(["HQ", "Ops", "Sales"], (await Get(GetAdminUnitsByUser.Query.Create(alpha, Id.Of(user), false))).Select(u => u.AdminUnitName));

        // A caller who is no user may not change the end date.
        Assert.Equal("Role", (await Run(UpdateExternalUserRole.Command.Create(Id.Of(user), Id.Of(999), false, new(alpha, Id.Of(other), Today.AddDays(5))))).Error.Source);
        // The end date moves from nine to three days ahead.
        Assert.True((await Run(UpdateExternalUserRole.Command.Create(Id.Of(user), Id.Of(Admin), false, new(alpha, Id.Of(other), Today.AddDays(3))))).IsSuccess);
        Assert.True((await Run(DeleteExternalUserRole.Command.Create(Id.Of(user), Id.Of(Admin), false, new(alpha, Id.Of(role))))).IsSuccess);
        var left = (await Get(GetExternalUserRoles.Query.Create(Id.Of(user), false))).Single().ExternalUserRoles.Single();
        // Only Viewer is left, with the end date set in the update above.
        Assert.Equal(("Viewer", Today.AddDays(3)), (left.RoleName, left.EndDate));
    }

    [Fact]
    public async Task Users_are_found_by_login_with_scopes_and_their_sign_in_profile()
    {
        // The padded, upper-case login still finds the admin, so the lookup trims spaces and
        // ignores case.
        Assert.Equal(Admin, (await Get(GetUserByLoginId.Query.Create(" ADMIN "))).UserId);
        Assert.Equal([1, 2], (await Get(GetUserScopes.Query.Create(false))).Select(s => s.ScopeId));
        var profile = await Get(GetUserAuth.Query.Create(Id.Of(Admin), "en"));
        // The count is 2 because the cluster holds the two seeded properties, Alpha and Beta.
        Assert.Equal(("admin", 2), (profile.LoginId, profile.ClusterPropertiesCount));
        Assert.Equal(["Alpha", "Beta"], profile.UserProperties.Select(p => p.PropertyName));
        // Dispatch is called directly because Get returns only the value, and this lookup must
        // keep the failed Result to read its error.
        var missing = await app.Dispatch(d => d.Dispatch(GetUserByLoginId.Query.Create("nobody")));
        Assert.Equal("LoginId", missing.Error.Source);
    }
}
