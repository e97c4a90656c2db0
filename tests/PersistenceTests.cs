/*
 * Integration tests check two things against the database. First, a dispatched command's changes
 * are written only when it succeeds. Second, an HR "PropertyAdded" notice stores a property and
 * its mapping code, while a repeated code stores nothing. The constructor seeds the rows each test
 * needs. Every assertion reads the outcome back with raw SQL, not through the program's own
 * queries.
 */
using Microsoft.Extensions.DependencyInjection;
using Sky.NetCore.Dispatcher.Interfaces;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Clusters.Commands;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Clusters.Specifications;
using Xunit;

namespace Sky.WelleRio.Tests;

public class PersistenceTests : IClassFixture<AppFactory>
{
    /// <summary>
    /// One AppFactory is shared by every test in this class through the xUnit class fixture, so
    /// database rows written by one test are seen by the next.
    /// </summary>
    private readonly AppFactory _app;

    /// <summary>
    /// xUnit builds a new instance for each test, so this seeding runs before every test; INSERT
    /// IGNORE lets the second and later runs skip rows already present instead of failing on
    /// duplicate keys.
    /// </summary>
    public PersistenceTests(AppFactory app)
    {
        _app = app;
        // One cluster (with preferences) and one active Daltedex interface; the languages and the
        // interface type come from the program's own set-up.
        _app.Sql(@"INSERT IGNORE INTO Companies VALUES (1, 'C01', 'Company', NULL);
            INSERT IGNORE INTO Clusters VALUES (1, 'CL1', 'Cluster', NULL, NULL, 1);
            INSERT IGNORE INTO ClusterPreferences VALUES (1, 0, 'ENG', NULL);
            INSERT IGNORE INTO Interfaces (InterfaceId, InterfaceName, IsActive, InterfaceTypeId, ClusterId) VALUES (1, 'HR', 1, 1, 1);").Wait();
    }

    /// <summary>
    /// Reads the one seeded preference row; a SQL NULL comes back as DBNull.Value, which is what
    /// the seed leaves there.
    /// </summary>
    private Task<object?> AlternateLanguage() => _app.Sql("SELECT AlternateLanguageCode FROM ClusterPreferences WHERE ClusterId = 1");

    [Fact]
    public async Task A_command_is_saved_after_success_and_not_after_failure()
    {
        // A change already made in the scope is not saved either when the command fails.
        var failed = await _app.InScope(async sp =>
        {
            // The cluster is loaded and changed in the same scope as the failing dispatch, so any
            // save of the scope's tracked changes would put "ARA" into the table.
            var cluster = sp.GetRequiredService<IRepository<Cluster>>().Find(new ClusterWithPreferencesSpecification()).First();
            cluster.UpdateCluster(true, "ENG", "ARA");
            // The test expects this command to fail; its result is what the scope returns.
            return await sp.GetRequiredService<IDispatcher>().Dispatch(UpdateClusterPreferences.Command.Create(false, "XXX", null));
        });
        Assert.True(failed.IsFailure);
        // Still DBNull: neither the direct entity change nor the failed command reached the table.
        Assert.Equal(DBNull.Value, await AlternateLanguage());

        // A fresh dispatch in its own scope with values the test expects to succeed.
        var saved = await _app.Dispatch(d => d.Dispatch(UpdateClusterPreferences.Command.Create(true, "ENG", "ARA")));
        Assert.True(saved.IsSuccess);
        Assert.Equal("ARA", await AlternateLanguage());
    }

    [Fact]
    public async Task An_HR_notice_is_stored_and_a_refused_one_stores_nothing()
    {
        var notice = new { PropertyCode = "P01", PropertyName = "Main site", PropertyNameAlternate = "Main site (alt)" };
        Assert.True((await _app.PostNotice("PropertyAdded", notice)).IsSuccessStatusCode);
        // The join from the interface mapping to the property by name shows the notice's
        // PropertyCode was stored as the mapping code.
        Assert.Equal("P01", await _app.Sql("SELECT MappingCode FROM InterfaceProperties p JOIN Properties q ON q.PropertyId = p.PropertyId WHERE q.PropertyName = 'Main site'"));

        // The same code again is refused (the middleware's 500 envelope) and adds no second property.
        Assert.Equal(500, (int)(await _app.PostNotice("PropertyAdded", notice with { PropertyName = "Other site", PropertyNameAlternate = "Other (alt)" })).StatusCode);
        // COUNT(*) comes back as a 64-bit integer, hence 1L; the count assumes no other test has
        // added properties.
        Assert.Equal(1L, await _app.Sql("SELECT COUNT(*) FROM Properties"));
    }
}
