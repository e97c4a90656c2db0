using Sky.NetCore.Resources;
using Sky.WelleRio.Domain.Positions;
using Xunit;
using Microsoft.Extensions.DependencyInjection;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.CompetencyRules;

namespace Sky.WelleRio.Tests;

public class DomainTests
{
    /// <summary>
    /// Enumeration.Localize finds the embedded resource of the enumeration and reads each name
    /// under the key "I" + id in two digits. The entries are built without an alternate name, so
    /// one can only come from the resource: the Arabic culture has no resource of its own and
    /// falls back to the neutral (English) names.
    /// </summary>
    [Fact]
    public void Enumeration_names_are_read_from_their_resource()
    {
        var states = new EnumerationResourceReader<PositionState>("en", "ar").GetAll();

        Assert.Equal(["Probation", "In-Charge", "Permanent"], states.Select(s => s.NameAlternate));
    }

    /// <summary>
    /// With alternate names in use, a blank alternate name is refused and the main name stays.
    /// </summary>
    [Fact]
    public void A_refused_rename_leaves_the_names_as_they_were()
    {
        var level = AdminUnitLevel.Factory.Create(Id.Of(1), 1, "Region", "Region A", true).Value;
        var category = CompetencyCategory.Factory.Create(Id.Of(1), Id.Of(1), 1, "Core", true, "Core A").Value;

        Assert.True(level.UpdateMainInfo("Area", " ", true).IsFailure);
        Assert.True(category.UpdateCategory("Basic", true, " ").IsFailure);
        Assert.Equal(("Region", "Core"), (level.LevelName, category.CategoryName));
    }

    /// <summary>
    /// Level and rule inputs with the same weighting flag but naming other things are not equal.
    /// </summary>
    [Fact]
    public void Level_and_rule_inputs_differ_by_what_they_name()
    {
        ProficiencyLevelInfo Level(int id) => ProficiencyLevelInfo.Create(Id.Of(id), true, true, EntityState.Added, []).Value;
        CompetencyRuleInfo Rule(int? unit, int competency) => CompetencyRuleInfo.Create(1,
            [CompetencyRuleOutcomeInfo.Create(Id.Of(competency), Id.Of(1), null, false, false).Value], true, unit == null ? null : Id.Of(unit.Value), null, null, null).Value;

        Assert.Equal(Level(1), Level(1));
        Assert.NotEqual(Level(1), Level(2));
        Assert.Single(new HashSet<CompetencyRuleInfo> { Rule(1, 1), Rule(1, 1) });
        Assert.NotEqual(Rule(1, 1), Rule(2, 1));
        Assert.NotEqual(Rule(1, 1), Rule(null, 1));
        Assert.NotEqual(Rule(1, 1), Rule(1, 2));
    }
}

public class SpecificationTests(AppFactory app) : IClassFixture<AppFactory>
{
    /// <summary>
    /// A specification's includes load the children from MariaDB through the program's repository:
    /// the grades of a position come with PositionWithGradesSpecification and not with the plain
    /// primary-key specification.
    /// </summary>
    [Fact]
    public async Task Position_with_grades_specification_loads_the_grades()
    {
        await app.Sql("insert into Companies (CompanyId, CompanyCode, CompanyName) values (1, 'C1', 'Company')");
        await app.Sql("insert into Clusters (ClusterId, ClusterCode, ClusterName, CompanyId) values (1, 'CL1', 'Cluster', 1)");
        var p = Id.Of(1);
        await app.InScope(sp =>
        {
            var unitOfWork = sp.GetRequiredService<IUnitOfWork>();
            var preferences = PropertyPreferencesInfo.Create(p, OverallRatingMode.ScoreOnly.ID).Value;
            unitOfWork.Repository<Property>().Add(Property.Factory.Create(Id.Of(1), p, "P1", "Alpha", null, "A", null, preferences, false).Value);
            unitOfWork.Repository<Grade>().Add(Grade.Factory.Create(p, Id.Of(1), "G1", null, false).Value);
            unitOfWork.Repository<Position>().Add(Position.Factory.Create(p, Id.Of(1), "Clerk", null, [Id.Of(1)], true, false).Value);
            return unitOfWork.SaveChangesAsync(default);
        });

        // Each read in a scope of its own, so no tracked position lends its grades to the other.
        Task<int> GradesOf(ISpecification<Position> specification) => app.InScope(sp =>
            Task.FromResult(sp.GetRequiredService<IReadOnlyRepository<Position>>().Find(specification).Single().PositionGrades.Count));
        var withGrades = await GradesOf(new PositionWithGradesSpecification(p, Id.Of(1)));
        var plain = await GradesOf(new PositionPKSpecification(p, Id.Of(1)));
        Assert.Equal((1, 0), (withGrades, plain));
    }
}
