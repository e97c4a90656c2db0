/*
 * Posts HR notices through the AppFactory fixture and checks the result both with application
 * queries and with raw SQL. Each test awaits Seed first; the static _seeded task inserts the
 * company, cluster, preferences and interface rows only once, however many tests run. app.Notice
 * posts notices that set up data, and PostNotice hands back the HTTP response, so a refusal can be
 * checked by its status and body. Tests use property codes of their own (H9, H7, H6), plus ZZ,
 * which no test ever adds.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.AdminUnits.Queries;
using Sky.WelleRio.Application.Clusters.Queries;
using Sky.WelleRio.Application.Employees.Queries;
using Sky.WelleRio.Application.Grades.Queries;
using Sky.WelleRio.Application.Positions.Queries;
using Sky.WelleRio.Application.Properties.Queries;
using Xunit;
using EmployeeState = Sky.WelleRio.Application.Employees.Contracts.EmployeeState;

namespace Sky.WelleRio.Tests;

/// <summary>
/// HR notices posted to the program's HR notice entry build a property's organisation, hire and
/// terminate; what they store is read back through the application's queries. The company,
/// cluster and active Daltedex interface are rows of their own that no notice makes.
/// </summary>
public class HrSyncTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// Code of the main test's property; Hire puts it into every hire.
    /// </summary>
    private const string Property = "H9";
    /// <summary>
    /// Static, so the seed rows are inserted once for all tests of this class.
    /// </summary>
    private static Task? _seeded;

    /// <summary>
    /// Returns the stored task on every call after the first; a failed seed is rethrown to every
    /// later caller.
    /// </summary>
    private Task Seed() => _seeded ??= SeedRows();

    private async Task SeedRows()
    {
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C9', 'Company')");
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL9', 'Cluster', 1)");
        await app.Sql("insert into ClusterPreferences (ClusterId, UseAlternateNames, DefaultLanguageCode) select 1, 0, LanguageCode from SystemLanguages limit 1");
        await app.Sql("insert into Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) values (1, 'Daltedex', 1, 1, 1)");
    }

    private static object Hire(string number, string name, string? nationality, string domain = "com") => new
    {
        PropertyCode = Property, EmployeeNumber = number, EmployeeName1 = name, EmployeeName4 = "Nine",
        PositionCode = "RCP", AdminUnitCode = "FO", GradeCode = "G1", EmployeeTypeCode = "FT", PositionState = "probation",
        JoiningDate = new DateTime(2024, 1, 15), Gender = "female", Email = $"{number}@nine.{domain}", NationalityCode = nationality
    };

    [Fact]
    public async Task Notices_build_the_organisation_hire_and_terminate()
    {
        await Seed();
        // Reads back the language the seed picked, so ClusterUpdated can send it unchanged.
        var language = (string?)await app.Sql("select DefaultLanguageCode from ClusterPreferences");
        // Any existing country code will do for nationality; the last one by code is taken.
        var nationality = (string?)await app.Sql("select CountryCode from Countries order by CountryCode desc limit 1");
        // Notices follow dependencies: property, level, unit, grade, position and employee type
        // before the hires that name them.
        await app.Notice("PropertyAdded", new { PropertyCode = Property, PropertyName = "Hotel Nine" });
        await app.Notice("ClusterUpdated", new { ClusterCode = "CL9", ClusterName = "Group Nine", DefaultLanguageCode = language, UseAlternateNames = false });
        await app.Notice("AdminUnitLevelAdded", new { PropertyCode = Property, LevelNumber = 1, LevelName = "Department" });
        await app.Notice("AdminUnitAdded", new { PropertyCode = Property, AdminUnitCode = "FO", AdminUnitName = "Front Office", UnitLevel = 1, IsActive = true });
        await app.Notice("GradeAdded", new { PropertyCode = Property, GradeCode = "G1", GradeName = "Grade One" });
        await app.Notice("PositionAdded", new { PropertyCode = Property, PositionCode = "RCP", PositionName = "Receptionist", GradeCodes = new[] { "G1" }, AdminUnitCodes = new[] { "FO" }, IsActive = true });
        await app.Notice("EmployeeTypeAdded", new { PropertyCode = Property, EmployeeTypeCode = "FT", EmployeeTypeName = "Full time" });
        await app.Notice("EmployeeHired", Hire("1001", "Lina", nationality));
        await app.Notice("EmployeeHired", Hire("1002", "Omar", nationality, "de"));
        // This job update sends no PositionState; the state id stored for 1001 is checked straight
        // after it.
        await app.Notice("EmployeeJobDetailsUpdated", new { PropertyCode = Property, EmployeeNumber = "1001", JoiningDate = new DateTime(2024, 1, 15), PositionCode = "RCP", AdminUnitCode = "FO", GradeCode = "G1", EmployeeTypeCode = "FT" });
        Assert.Equal(3, Convert.ToInt32(await app.Sql("select PositionStateId from Employees where EmployeeNumber = '1001'")));

        // Picks the property by name because properties from other tests may be listed too.
        var propertyId = Id.Of((await app.Get(GetProperties.Query.Create(false, null))).Single(p => p.PropertyName == "Hotel Nine").PropertyId);
        // ClusterUpdated renamed CL9 to Group Nine.
        Assert.Equal("Group Nine", (await app.Get(GetCluster.Query.Create())).ClusterName);
        Assert.Equal(["Front Office"], (await app.Get(GetAdminUnits.Query.Create(propertyId, false, null))).Select(u => u.AdminUnitName));
        Assert.Equal(["Grade One"], (await app.Get(GetGradesBasicDetails.Query.Create(propertyId, false, null))).Select(g => g.GradeName));
        Assert.Equal(["Receptionist"], (await app.Get(GetPositions.Query.Create(propertyId, false, null, null))).Select(p => p.PositionName));
        // Order() because the query's own order is not asserted.
        Assert.Equal(["1001", "1002"], (await app.Get(GetEmployees.Query.Create(propertyId, null, null, null, false, null))).Select(e => e.EmployeeNumber).Order());
        var hired = (await app.Get(GetEmployeeProfileDetails.Query.Create(propertyId, "1002", false, null))).MainDetails!;
        // A new hire is Current and carries the type name given by EmployeeTypeAdded.
        Assert.Equal(("Full time", EmployeeState.Current), (hired.EmployeeTypeName, hired.EmployeeState));

        // Sent as a DateTime and read back as a DateOnly of the same day.
        await app.Notice("EmployeeTerminated", new { PropertyCode = Property, EmployeeNumber = "1002", TerminationDate = new DateTime(2024, 6, 30) });
        var terminated = (await app.Get(GetEmployeeProfileDetails.Query.Create(propertyId, "1002", false, null))).MainDetails!;
        Assert.Equal((EmployeeState.Terminated, new DateOnly(2024, 6, 30)), (terminated.EmployeeState, terminated.TerminationDate));
    }

    [Fact]
    public async Task A_notice_for_an_unknown_property_is_refused_and_stores_nothing()
    {
        await Seed();
        // ZZ is never added, so no interface property exists for it.
        var response = await app.PostNotice("GradeAdded", new { PropertyCode = "ZZ", GradeCode = "G7", GradeName = "Stray grade" });
        Assert.False(response.IsSuccessStatusCode);
        Assert.Contains("InterfaceProperty: record not found. Id: ZZ", await response.Content.ReadAsStringAsync());
        // No grade by that name was stored; count(*) comes back as a long.
        Assert.Equal(0L, Convert.ToInt64(await app.Sql("select count(*) from Grades where GradeName = @p0", "Stray grade")));
    }

    [Fact]
    public async Task A_cluster_update_for_a_cluster_without_preferences_is_refused()
    {
        await Seed();
        // A second cluster with no ClusterPreferences row.
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (2, 'CL8', 'Bare', 1)");
        var response = await app.PostNotice("ClusterUpdated", new { ClusterCode = "CL8", ClusterName = "Group Eight", UseAlternateNames = false });
        // Removed before the assertions, so later tests don't meet it even when this one fails.
        await app.Sql("delete from Clusters where ClusterId = 2");
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("ClusterPreferences: record not found", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task A_grade_update_that_fails_is_refused()
    {
        await Seed();
        await app.Notice("PropertyAdded", new { PropertyCode = "H7", PropertyName = "Hotel Seven" });
        await app.Notice("GradeAdded", new { PropertyCode = "H7", GradeCode = "G1", GradeName = "Seven A" });
        await app.Notice("GradeAdded", new { PropertyCode = "H7", GradeCode = "G2", GradeName = "Seven B" });
        // G2 is renamed to "Seven A", the name G1 already holds; the notice is answered with a
        // 500.
        var response = await app.PostNotice("GradeUpdated", new { PropertyCode = "H7", GradeCode = "G2", GradeName = "Seven A" });
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, response.StatusCode);
    }

    [Fact]
    public async Task An_admin_unit_moves_under_another_unit_but_not_under_its_own_descendant()
    {
        await Seed();
        await app.Notice("PropertyAdded", new { PropertyCode = "H6", PropertyName = "Hotel Six" });
        // Chain A → B → C, each unit the parent of the next; no AdminUnitLevelAdded is posted for
        // H6.
        await app.Notice("AdminUnitAdded", new { PropertyCode = "H6", AdminUnitCode = "A", AdminUnitName = "Six A", UnitLevel = 1, IsActive = true });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "H6", AdminUnitCode = "B", AdminUnitName = "Six B", ParentAdminUnitCode = "A", UnitLevel = 2, IsActive = true });
        await app.Notice("AdminUnitAdded", new { PropertyCode = "H6", AdminUnitCode = "C", AdminUnitName = "Six C", ParentAdminUnitCode = "B", UnitLevel = 3, IsActive = true });

        // Putting A under C would close a loop, since C descends from A through B.
        var response = await app.PostNotice("AdminUnitUpdated", new { PropertyCode = "H6", AdminUnitCode = "A", AdminUnitName = "Six A", ParentAdminUnitCode = "C", UnitLevel = 1 });
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, response.StatusCode);
        // Moving C straight under A, skipping B, is accepted.
        await app.Notice("AdminUnitUpdated", new { PropertyCode = "H6", AdminUnitCode = "C", AdminUnitName = "Six C", ParentAdminUnitCode = "A", UnitLevel = 2 });
        // The join finds C's parent within the same property, which is now Six A.
        Assert.Equal("Six A", await app.Sql("select p.AdminUnitName from AdminUnits c join AdminUnits p on p.PropertyId = c.PropertyId and p.AdminUnitId = c.ParentAdminUnitId where c.AdminUnitName = 'Six C'"));
        // A stays at the top after the refused move; as int? yields null for DBNull.
        Assert.Null(await app.Sql("select ParentAdminUnitId from AdminUnits where AdminUnitName = 'Six A'") as int?);
    }

    [Fact]
    public async Task A_sync_notice_for_an_unknown_property_is_refused_as_not_found()
    {
        await Seed();
        // The sync detail notices are posted between SyncStarted and SyncEnded.
        await app.Notice("SyncStarted", new { });
        foreach (var detailType in new[] { "AdminUnitSync", "AdminUnitHeadSync", "AdminUnitLevelSync", "EmployeeTypeSync", "GradeSync", "PositionSync" })
        {
            var response = await app.PostNotice(detailType, new { PropertyCode = "ZZ" });
            // Only the body is checked for each type, not the status code.
            Assert.Contains("record not found. Id: ZZ", await response.Content.ReadAsStringAsync());
        }
        await app.Notice("SyncEnded", new { });
    }
}
