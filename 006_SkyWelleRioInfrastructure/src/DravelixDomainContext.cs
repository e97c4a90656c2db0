/*
 * Defines the EF Core context for the appraisal domain. Its constructors work out which engine and
 * connection string to use. Those two values then drive provider registration when no options were
 * supplied, and the engine also drives the MySQL-only model collation. The lookup tries, in order,
 * a cloud provider chosen by configuration, then a Config.xml under the web root, then the
 * DBConnection connection string with the DatabaseProvider key. Model building applies each entity
 * configuration in this assembly, and conventions store the domain value types through converters.
 */
using Microsoft.EntityFrameworkCore;
using System.Reflection;
using Sky.WelleRio.Domain.Companies;
using Sky.WelleRio.Infrastructure.DatabaseConvention;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Domain.RatingScales;
using Microsoft.Extensions.Configuration;
using System.IO;
using System;
using Sky.NetCore;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Infrastructure.Providers;
using Sky.NetCore.Model;
using Sky.NetCore.Database;
using CSharpFunctionalExtensions;

namespace Sky.WelleRio.Infrastructure;
/// <summary>
/// Maps the appraisal domain to MySQL or SQL Server; the engine and connection string are resolved
/// once, when a constructor runs.
/// </summary>
public class DravelixDomainContext : DbContext
{
    /// <summary>
    /// Read by SetCurrentDatabaseConfiguration for the ConnectionProvidor and DatabaseProvider keys
    /// and the DBConnection connection string.
    /// </summary>
    public readonly IConfiguration Configuration;
    /// <summary>
    /// Consulted only when ConnectionProvidor selects CLOUD; its DatabaseEngine and
    /// ConnectionString are copied as they are.
    /// </summary>
    private readonly IConnectionStringProvider ConnectionStringProvider;
    public string ConnectionString { get; private set; }
    /// <summary>
    /// Stays null if the lookup returns early. OnConfiguring then registers no provider, and
    /// OnModelCreating skips the MySQL collation.
    /// </summary>
    public DatabaseEngine DatabaseEngine { get; private set; } = null;

    /// <summary>
    /// This constructor resolves the engine and connection string from configuration, so
    /// OnConfiguring can register the provider.
    /// </summary>
    public DravelixDomainContext(IConnectionStringProvider connectionStringProvider, IConfiguration configuration)
    {
        Configuration = configuration;
        ConnectionStringProvider = connectionStringProvider;
        SetCurrentDatabaseConfiguration();
    }
    /// <summary>
    /// ApplicationDbContextFactory calls this with prebuilt options. The engine is still worked out
    /// here from configuration, apart from the engine the factory was given, and OnModelCreating
    /// consults this resolved engine.
    /// </summary>
    public DravelixDomainContext(IConnectionStringProvider connectionStringProvider, DbContextOptions<DravelixDomainContext> options, IConfiguration configuration)
        : base(options)
    {
        Configuration = configuration;
        ConnectionStringProvider = connectionStringProvider;
        SetCurrentDatabaseConfiguration();
    }



    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // True when the second constructor received options with a provider already set. That path
        // returns before sensitive data logging is turned on.
        if (optionsBuilder.IsConfigured)
            return;

        // ServerVersion.AutoDetect connects to the server to read its version, so the database
        // must be reachable at this point. An engine that matches neither value registers no
        // provider.
        if (DatabaseEngine == DatabaseEngine.MYSQL)
            optionsBuilder.UseMySql(ConnectionString, ServerVersion.AutoDetect(ConnectionString));
        else if (DatabaseEngine == DatabaseEngine.MSSQL_SERVER)
            optionsBuilder.UseSqlServer(ConnectionString);

        // Includes parameter values in log messages and exceptions, for contexts configured in
        // this method only.
        optionsBuilder.EnableSensitiveDataLogging(true);
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // utf8_bin is a binary collation, so string comparisons on MySQL become case- and
        // accent-sensitive. SQL Server keeps its database default.
        if (DatabaseEngine == DatabaseEngine.MYSQL)
            modelBuilder.UseCollation("utf8_bin");

        // Picks up every IEntityTypeConfiguration in the assembly holding this context, so table,
        // key and relationship mappings live in those classes.
        modelBuilder.ApplyConfigurationsFromAssembly(Assembly.GetExecutingAssembly());
    }
    protected override void ConfigureConventions(ModelConfigurationBuilder builder)
    {
        // The base call runs first. The conventions below then apply to every property of each
        // listed CLR type across all entities, so entity configurations need no converter per
        // property.
        base.ConfigureConventions(builder);
        builder.Properties<DateOnly>()
            .HaveConversion<DateOnlyConverter>()
            .HaveColumnType("date");

        // Applies to both engines; a configuration for a single property can still override the
        // column type.
        builder.Properties<DateTime>()
        .HaveColumnType("datetime");
        // Each value object is stored through its converter. A new value object type used on an
        // entity needs its own line here unless its configuration supplies a conversion.
        builder.Properties<Id>().HaveConversion<IdConverter>();
        builder.Properties<Money>().HaveConversion<MoneyConverter>();
        builder.Properties<TreeItemLevel>().HaveConversion<TreeItemLevelConverter>();
        builder.Properties<Year>().HaveConversion<YearConverter>();
        builder.Properties<Email>().HaveConversion<EmailConverter>();
        builder.Properties<FileName>().HaveConversion<FileNameConverter>();
        builder.Properties<FilePath>().HaveConversion<FilePathConverter>();
        builder.Properties<LoginName>().HaveConversion<LoginNameConverter>();
        builder.Properties<Password>().HaveConversion<PasswordConverter>();
        // Fully qualified to select the Score type from RatingScales.
        builder.Properties<Sky.WelleRio.Domain.RatingScales.Score>().HaveConversion<ScoreConverter>();
    }

    private void SetCurrentDatabaseConfiguration()
    {
        // A missing ConnectionProvidor key reads as null and takes the else branch.
        if (Configuration["ConnectionProvidor"] == Sky.WelleRio.Infrastructure.Providers.ConnectionProvidor.CLOUD)
        {
            DatabaseEngine = ConnectionStringProvider.DatabaseEngine;
            ConnectionString = ConnectionStringProvider.ConnectionString;
        }
        else
        {
            var currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // An empty BaseDirectory skips the Config.xml lookup and uses configuration keys only.
            if (string.IsNullOrWhiteSpace(currentDirectory))
            {
                // Any DatabaseProvider value other than exactly MySql, a missing key included,
                // selects SQL Server.
                DatabaseEngine = (Configuration["DatabaseProvider"] == "MySql") ? Sky.NetCore.Database.DatabaseEngine.MYSQL : Sky.NetCore.Database.DatabaseEngine.MSSQL_SERVER;
                ConnectionString = Configuration.GetConnectionString("DBConnection");
            }
            else
            {
                var rootWebAppPath = currentDirectory;
                string configFilePath = "wwwroot\\App_Data\\Config.xml";

                // Example: BaseDirectory C:\Apps\Web\bin\Debug\net8.0\ cuts to C:\Apps\Web. That
                // has no trailing backslash, so the file path becomes
                // C:\Apps\Web\wwwroot\App_Data\Config.xml. Without \bin, the whole BaseDirectory,
                // usually ending in a separator, is used as the root.
                if (currentDirectory.IndexOf("\\bin") >= 0)
                {
                    rootWebAppPath = currentDirectory.Substring(0, currentDirectory.IndexOf("\\bin"));
                    if (rootWebAppPath.EndsWith("\\") == false)
                        configFilePath = "\\" + configFilePath;
                }
                // Reached when the path starts with \bin and leaves an empty prefix.
                // ConnectionString and DatabaseEngine then keep their unset values.
                if (string.IsNullOrWhiteSpace(rootWebAppPath)) return;
                // When rootWebAppPath is absolute, Path.Combine returns the second argument
                // unchanged, so the ../../ prefix has no effect.
                string filePath = Path.Combine(("../../"), rootWebAppPath + configFilePath);
                if (File.Exists(filePath))
                {
                    string xmlContent = File.ReadAllText(filePath);
                    // A failed deserialize falls back to the same configuration keys as a missing
                    // file.
                    Result<Config, Sky.NetCore.Exception.Error> resultConfig = Config.Deserialize(xmlContent);
                    if (resultConfig.IsSuccess)
                    {
                        ConnectionString = resultConfig.Value.ConnectionString;
                        // Any engine string other than the name of MSSQL_SERVER, empty included,
                        // selects MySQL. This is the opposite default to the DatabaseProvider
                        // fallback.
                        DatabaseEngine = resultConfig.Value.DatabaseEngine == DatabaseEngine.MSSQL_SERVER.ToString() ? DatabaseEngine.MSSQL_SERVER : DatabaseEngine.MYSQL;
                    }
                    else
                    {
                        ConnectionString = Configuration.GetConnectionString("DBConnection");
                        DatabaseEngine = (Configuration["DatabaseProvider"] == "MySql") ? Sky.NetCore.Database.DatabaseEngine.MYSQL : Sky.NetCore.Database.DatabaseEngine.MSSQL_SERVER;
                    }
                }
                else
                {
                    ConnectionString = Configuration.GetConnectionString("DBConnection");
                    DatabaseEngine = (Configuration["DatabaseProvider"] == "MySql") ? Sky.NetCore.Database.DatabaseEngine.MYSQL : Sky.NetCore.Database.DatabaseEngine.MSSQL_SERVER;
                }
            }
        }
    }
    /// <summary>
    /// Virtual, so a subclass or mocking library can override the sets. By EF Core convention each
    /// table is named after its DbSet property unless a configuration sets a name.
    /// </summary>
    public virtual DbSet<Company> Companies { get; set; }

    public virtual DbSet<Cluster> Clusters { get; set; }

    public virtual DbSet<Property> Properties { get; set; }

    public virtual DbSet<AdminUnit> AdminUnits { get; set; }


    public virtual DbSet<AdminUnitLevel> AdminUnitLevels { get; set; }

    public virtual DbSet<Designation> Designations { get; set; }

    public virtual DbSet<AdminUnitPosition> AdminUnitPositions { get; set; }

    public virtual DbSet<Grade> Grades { get; set; }

    public virtual DbSet<Position> Positions { get; set; }

    public virtual DbSet<PositionGrade> PositionGrades { get; set; }

    public virtual DbSet<PositionState> PositionStates { get; set; }

    public virtual DbSet<ProficiencyLevel> ProficiencyLevels { get; set; }

    public virtual DbSet<SystemLanguage> SystemLanguages { get; set; }

    public virtual DbSet<PropertyPreferences> PropertyPreferences { get; set; }


    public virtual DbSet<PositionCollection> PositionCollections { get; set; }


    public virtual DbSet<GradeCollection> GradeCollections { get; set; }


    public virtual DbSet<PositionCollectionItem> PositionCollectiontems { get; set; }

    public virtual DbSet<GradeCollectionItem> GradeCollectionItems { get; set; }

    public virtual DbSet<CompetencyCategory> CompetencyCategories { get; set; }

    public virtual DbSet<Competency> Competencies { get; set; }

    public virtual DbSet<CompetencyProficiencyLevel> CompetencyProficiencyLevels { get; set; }

    /// <summary>
    /// The property name differs from the entity type CompetencyIndicator, and queries go through
    /// the property name.
    /// </summary>
    public virtual DbSet<CompetencyIndicator> CompetencyLevelIndicators { get; set; }

    public virtual DbSet<RatingScaleType> RatingScaleTypes { get; set; }

    public virtual DbSet<RatingScale> RatingScales { get; set; }

    public virtual DbSet<RatingScaleScore> RatingScaleScores { get; set; }

    public virtual DbSet<OverallRatingMode> OverallRatingModes { get; set; }

    public virtual DbSet<OverallRating> OverallRatings { get; set; }

    public virtual DbSet<EmojiSet> EmojiSets { get; set; }

    public virtual DbSet<WeighingMethod> WeighingMethods { get; set; }

    /// <summary>
    /// CompetencyRule and CompetencyRuleOutcome are exposed under Appraisal-prefixed property
    /// names.
    /// </summary>
    public virtual DbSet<CompetencyRule> AppraisalCompetencyRules { get; set; }

    public virtual DbSet<CompetencyRuleOutcome> AppraisalCompetencyRuleOutcomes { get; set; }

    public virtual DbSet<User> Users { get; set; }

    public virtual DbSet<Role> Roles { get; set; }

    public virtual DbSet<RoleProperty> RolePropeties { get; set; }

    public virtual DbSet<RoleAdminUnit> RoleAdminUnits { get; set; }

    /// <summary>
    /// The UserRole entity is reached through UserPropertyRoles, not a set named after the type.
    /// </summary>
    public virtual DbSet<UserRole> UserPropertyRoles { get; set; }

    public virtual DbSet<UserType> UserTypes { get; set; }

    public virtual DbSet<Sky.WelleRio.Domain.Users.UserScope> UserScopes { get; set; }

    public virtual DbSet<Gender> Genders { get; set; }



    public virtual DbSet<EmployeeType> EmployeeTypes { get; set; }

    public virtual DbSet<Country> Countries { get; set; }

    public virtual DbSet<Employee> Employees { get; set; }

    public virtual DbSet<EmployeeState> EmployeeStates { get; set; }

    public virtual DbSet<EmployeeCollection> EmployeeCollections { get; set; }

    public virtual DbSet<EmployeeCollectionItem> EmployeeCollectionItems { get; set; }

    public virtual DbSet<Form> Forms { get; set; }

    public virtual DbSet<FormSection> FormSections { get; set; }

    public virtual DbSet<FormSectionQuestion> FormSectionQuestions { get; set; }

    public virtual DbSet<Question> Questions { get; set; }
    public virtual DbSet<AppraisalType> AppraisalTypes { get; set; }

    public virtual DbSet<AppraisalMethod> AppraisalMethods { get; set; }

    public virtual DbSet<Appraisal> Appraisals { get; set; }

    public virtual DbSet<AppraisalRequest> AppraisalRequests { get; set; }

    public virtual DbSet<AppraisalSection> AppraisalSections { get; set; }

    public virtual DbSet<AppraisalIndicatorAnswer> AppraisalIndicatorAnswers { get; set; }

    public virtual DbSet<AppraisalQuestionAnswer> AppraisalQuestionAnswers { get; set; }

    public virtual DbSet<AppraisalState> AppraisalStates { get; set; }

    public virtual DbSet<AppraisalRule> AppraisalRules { get; set; }

    /// <summary>
    /// Each mapping type below has its own set and is queried apart from Interfaces.
    /// </summary>
    public virtual DbSet<Interface> Interfaces { get; set; }
    public virtual DbSet<InterfaceAdminUnitMappings> InterfaceAdminUnitMappings { get; set; }
    public virtual DbSet<InterfaceGradeMappings> InterfaceGradeMappings { get; set; }
    public virtual DbSet<InterfacePositionMappings> InterfacePositionMappings { get; set; }
    public virtual DbSet<InterfaceEmployeeTypeMappings> InterfaceEmployeeTypeMappings { get; set; }
    public virtual DbSet<InterfaceProperty> InterfaceProperties { get; set; }
    public virtual DbSet<InterfaceType> InterfaceTypes { get; set; }
    public virtual DbSet<SyncState> SyncStates { get; set; }

}
