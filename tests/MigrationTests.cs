/*
 * Builds a SQL Server context without a server and checks the migration chain against it. The ids
 * must be in ordinal order and their names must match Chain. Full Up and Down scripts are
 * generated, each id must appear in both, and a few statements must be present, absent or in
 * order. Finally the last migration's target model is rebuilt and compared with the model the
 * program runs with.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.Configuration;
using Sky.NetCore.Database;
using Sky.WelleRio.Infrastructure;
using Xunit;

namespace Sky.WelleRio.Tests;

public class MigrationTests
{
    /// <summary>
    /// The expected migration names in order, separated by spaces. Each one is the part of an id
    /// after its first underscore.
    /// </summary>
    private const string Chain = "InitialModel ChangeWeightToDecimalAndActiveToCompetencyLevel CompetencyRevise ReviseIndicatorStructure " +
        "RemoveUniqueIndex ReviseIndexes Forms ReviseForm ReviseFormsFK ReviseApprisalTypeMethodLength PropertyTimeZone EmployeesAndUsers " +
        "ReviseRoles AddSystemCollections DBChanges DBChanges2 ChangeDecimalPoints ReviseCollections RenameCollectionLinkToCollectionItemTables " +
        "AppraisalStructure AppraisalStructureRevise RenameApprisalScore ReviseEmployeeUserRelation ReviseApprisalStructure " +
        "UpdateApprisalFormAnswers ReviseapprisalSections ReviseApprisalIndexs RevisePropertySymbole CompetencyCategory AddCategoryToCompetency " +
        "AddCategoryToCompetencyNotNull AddUseCompetencyCategory AddOverAllRating AddExternalUserDetails AddInterfacesStructure " +
        "AddApprisalPostingRole RenamApprisalPostingRole FixInterfacesStructureBugs FixInterfacesStructureBugs2 ReviseEmployeeStructure " +
        "SetEmployeeTypeNotNull FillCountriesTable AppraiserRules EmployeeCollection AddFirstSyncMissingFields ReviseEmployeesStructure " +
        "AddAutoAcceptApprisal RenameAppriaserRules RenameAppriaserRulesRelations Sync2 ReviseNullableColumns";

    // The chain is SQL Server's: its whole Up and Down scripts are generated without a server, and
    // its last migration's target model is the model the program runs with.
    [Fact]
    public void The_migration_chain_is_complete_in_id_order_scripts_both_ways_for_SQL_Server_and_ends_at_the_runtime_model()
    {
        // The connection string is never opened. Generating scripts and diffing models need no
        // connection.
        using var context = new ApplicationDbContextFactory(null, new ConfigurationBuilder().Build())
            .CreateDbContext("Server=none;Database=none", DatabaseEngine.MSSQL_SERVER);
        var ids = context.Database.GetMigrations().ToList();

        // The ids must already be in ordinal order.
        Assert.Equal(ids.Order(StringComparer.Ordinal), ids);
        // For example, an id "0001_Forms" is cut to "Forms" before it is compared with the name in
        // Chain.
        Assert.Equal(Chain.Split(' '), ids.Select(id => id[(id.IndexOf('_') + 1)..]));

        var migrator = context.GetService<IMigrator>();
        var up = migrator.GenerateScript(Migration.InitialDatabase, ids[^1]);
        var down = migrator.GenerateScript(ids[^1], Migration.InitialDatabase);
        // Each script writes every id as an N'' literal, so an id missing from either direction
        // fails here.
        Assert.All(ids, id => { Assert.Contains($"N'{id}'", up); Assert.Contains($"N'{id}'", down); });
        Assert.Contains("REFERENCES [Grades] ([PropertyId], [GradeId])", up);
        Assert.DoesNotContain("DROP COLUMN [DefaultCardPageSize]", up);
        Assert.DoesNotContain("DROP COLUMN [RoleMenuRights]", up);
        // IndexOf gives -1 when the copy is missing, which fails the range check. The copy must
        // also appear before the fallback that sets 0.
        Assert.InRange(up.IndexOf("SET [RatingScaleId] = [p].[CompetencyRatingScaleId]"), 0, up.IndexOf("SET [RatingScaleId] = 0"));
        Assert.InRange(up.IndexOf("SET [PassingScore] = (SELECT MIN([s].[Score])"), 0, up.IndexOf("SET [PassingScore] = 0"));
        Assert.InRange(down.IndexOf("UPDATE CompetencyIndicators SET PassingScoreScaleId = (SELECT l.RatingScaleId FROM CompetencyProficiencyLevels l"), 0,
            down.IndexOf("ADD CONSTRAINT [FK_CompetencyIndicators_RatingScaleScores]"));

        var migrations = context.GetService<IMigrationsAssembly>();
        // The last migration's target model is initialized at design time so it can be diffed as a
        // relational model.
        var last = context.GetService<IModelRuntimeInitializer>().Initialize(
            migrations.CreateMigration(migrations.Migrations[ids[^1]], context.Database.ProviderName).TargetModel, designTime: true, validationLogger: null);
        // No differences means the chain leaves the database matching the runtime model.
        Assert.Empty(context.GetService<IMigrationsModelDiffer>().GetDifferences(
            last.GetRelationalModel(), context.GetService<IDesignTimeModel>().Model.GetRelationalModel()));
    }
}
