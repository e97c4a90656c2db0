/*
 * Makes a competency proficiency level's rating scale and passing score mandatory, rebuilds the
 * CompetencyIndicators table, and records the full resulting EF Core model. Up first runs raw SQL
 * to fill NULL scale ids and passing scores. It then tightens both columns to NOT NULL, and last
 * drops and recreates CompetencyIndicators under a proficiency level. Down only loosens the two
 * columns again. BuildTargetModel declares every entity's columns, keys and indexes first, then
 * every relationship, then the principal-side collection navigations, with most tables keyed first
 * by PropertyId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Companies;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Database;
using Sky.NetCore.Model.ValueObjects;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to DravelixDomainContext. EF Core records the
    /// id string in the Migration attribute in its history table and sorts by it to decide when
    /// this migration applies relative to the others.
    /// </summary>
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240708100016_ReviseIndexes")]
    public class ReviseIndexes : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A level without a scale takes its property's competency rating scale, and one
            // without a passing score takes that scale's lowest score, so the foreign key into
            // RatingScaleScores still holds once the columns turn NOT NULL below.
            migrationBuilder.Sql("UPDATE [l] SET [RatingScaleId] = [p].[CompetencyRatingScaleId] FROM [CompetencyProficiencyLevels] [l] INNER JOIN [PropertyPreferences] [p] ON [p].[PropertyId] = [l].[PropertyId] WHERE [l].[RatingScaleId] IS NULL;");

            // This must run after the RatingScaleId update: for a row whose scale was NULL, the
            // subquery's equality on RatingScaleId would match nothing. MIN looks only at scores
            // of the same property and scale, so for a scale with scores 1 to 5 the passing score
            // becomes 1. If the scale has no scores at all, MIN yields NULL, the row stays NULL
            // here, and the AlterColumn default below turns it into 0. A level whose property has
            // no PropertyPreferences row was skipped by the join above and ends up the same way.
            migrationBuilder.Sql("UPDATE [l] SET [PassingScore] = (SELECT MIN([s].[Score]) FROM [RatingScaleScores] [s] WHERE [s].[PropertyId] = [l].[PropertyId] AND [s].[RatingScaleId] = [l].[RatingScaleId]) FROM [CompetencyProficiencyLevels] [l] WHERE [l].[PassingScore] IS NULL;");

            // Going from nullable to NOT NULL with a default makes the SQL Server provider first
            // set remaining NULLs to 0 and then tighten the column. Without the default, the ALTER
            // would fail on any row that still holds NULL.
            migrationBuilder.AlterColumn<int>(
                name: "RatingScaleId",
                table: "CompetencyProficiencyLevels",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Same rule as RatingScaleId: remaining NULL scores become 0 before the column turns
            // NOT NULL. IX_PassingScore covers this column, and the provider drops and recreates
            // indexes that include a column whose nullability changes.
            migrationBuilder.AlterColumn<int>(
                name: "PassingScore",
                table: "CompetencyProficiencyLevels",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Dropping the table discards every indicator row it held. The CreateTable below
            // starts the table empty, so existing indicators are not carried over by this
            // migration.
            migrationBuilder.DropTable(
                name: "CompetencyIndicators");

            // The column list follows the HasColumnOrder values in the target model: the four key
            // columns come first, then the data columns. Weight as decimal(19,4) keeps four
            // decimal places, so a third is stored as 0.3333. A helper is given the active
            // provider name and chooses AcceptNAAnswer's column type, and the column defaults to
            // false.
            migrationBuilder.CreateTable(
                name: "CompetencyIndicators",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CompetencyId = table.Column<int>(type: "int", nullable: false),
                    ProficiencyLevelId = table.Column<int>(type: "int", nullable: false),
                    IndicatorId = table.Column<int>(type: "int", nullable: false),
                    OrderNumber = table.Column<int>(type: "int", nullable: false),
                    IndicatorName = table.Column<string>(type: "nvarchar(250)", maxLength: 150, nullable: false),
                    IndicatorNameAlternate = table.Column<string>(type: "nvarchar(250)", maxLength: 150, nullable: true),
                    Weight = table.Column<decimal>(type: "decimal(19,4)", nullable: false),
                    AcceptNAAnswer = table.Column<bool>(type: MigrationColumnType.BooleanColumnType(ActiveProvider), nullable: false, defaultValue: false)
                },
                constraints: table =>
                {
                    // The key nests an indicator under one proficiency level of one competency in
                    // one property. IndicatorId therefore only has to be unique within that
                    // (PropertyId, CompetencyId, ProficiencyLevelId) group, for example indicators
                    // 1, 2, 3 can repeat under every level.
                    table.PrimaryKey("PK_CompetencyIndicators", x => new
                    {
                        x.PropertyId,
                        x.CompetencyId,
                        x.ProficiencyLevelId,
                        x.IndicatorId
                    });
                    // With no onDelete argument the constraint gets no referential action,
                    // matching DeleteBehavior.NoAction in the target model. Deleting a
                    // CompetencyProficiencyLevels row fails while any indicator still points at
                    // it, so indicators have to be removed first.
                    table.ForeignKey(
                        name: "FK_CompetencyIndicators_CompetencyProficiencyLevels",
                        columns: x => new
                        {
                            x.PropertyId,
                            x.CompetencyId,
                            x.ProficiencyLevelId
                        },
                        principalTable: "CompetencyProficiencyLevels",
                        principalColumns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" });
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting only loosens the two columns back to nullable. The values written by Up
            // stay in place and are not turned back into NULL.
            migrationBuilder.AlterColumn<int>(
                name: "RatingScaleId",
                table: "CompetencyProficiencyLevels",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Once the column is nullable again, a row can hold NULL here. SQL Server does not
            // check a composite foreign key when any of its columns is NULL, so such a row escapes
            // the key into RatingScaleScores.
            migrationBuilder.AlterColumn<int>(
                name: "PassingScore",
                table: "CompetencyProficiencyLevels",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // BuildTargetModel describes the model as it stands after Up, and EF Core reads it as
            // this migration's target model. The 128 limit is SQL Server's identifier length, and
            // EF Core shortens generated constraint and index names that would exceed it.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Sets SQL Server IDENTITY as the model-wide default strategy. None of the key
            // properties below carries a value-generation setting, so their values are not
            // produced by the database.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Admin units are scoped by property: the key pairs PropertyId with AdminUnitId, so
            // the same AdminUnitId may exist once in each property.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd with a database default means EF Core leaves the column
                    // out of an INSERT when the property holds the CLR default. For a bool that
                    // default is false, so a new row inserted with IsActive false gets true from
                    // the database default. The same rule applies to every bool flag below that
                    // defaults to true.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Nullable, so a unit with no parent is a root of its property's hierarchy.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // Covers the self-referencing foreign key on (PropertyId, ParentAdminUnitId),
                    // so finding a unit's children is an index seek.
                    b.HasIndex("PropertyId", "ParentAdminUnitId")
                        .HasDatabaseName("IX_ParentAdminUnit");

                    // Passing null as the schema puts the table in the connection's default schema
                    // rather than a named one.
                    b.ToTable("AdminUnits", (string)null);
                });

            // Join row linking an admin unit to a position within one property. The three-column
            // key makes each unit–position pair appear at most once.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // The key leads with PropertyId, AdminUnitId, so lookups from the unit side
                    // use it directly. IX_Position serves lookups and the foreign key from the
                    // position side.
                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // Clusters are not scoped by property: ClusterId alone is the key, and each cluster
            // hangs off one company.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("ClusterCode")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");

                    b.Property<string>("ClusterName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("ClusterNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<int>("CompanyId")
                        .HasColumnType("int");

                    // Optional and up to 512 characters. Property uses the same column shape.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    b.HasIndex("CompanyId")
                        .HasDatabaseName("IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // Shares its key with Cluster and is joined to it one-to-one further down, so a
            // cluster has at most one preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required and defaulting to "ENG" on insert. Because of the foreign key to
                    // SystemLanguages, that code must exist there before a preferences row can
                    // rely on the default.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)")
                        .HasDefaultValue("ENG");

                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // ClusterId is both key and foreign key, which is what makes the relationship
                    // to Cluster one-to-one.
                    b.HasKey("ClusterId");

                    // Each of the two language columns gets its own index, backing its own foreign
                    // key into SystemLanguages.
                    b.HasIndex("AlternateLanguageCode")
                        .HasDatabaseName("IX_AlternateLanguage");

                    b.HasIndex("DefaultLanguageCode")
                        .HasDatabaseName("IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    // A language is keyed by its code of up to three characters. The same code
                    // appears as DefaultLanguageCode or AlternateLanguageCode in
                    // ClusterPreferences.
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<bool>("IsRightToLeft")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("LanguageName")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<string>("LanguageNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    // Required and at most two characters, stored apart from the three-character
                    // LanguageCode key.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Top of the ownership chain: a company has clusters, a cluster has properties, and
            // most other tables key their rows by property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Companies.Company", b =>
                {
                    b.Property<int>("CompanyId")
                        .HasColumnType("int");

                    b.Property<string>("CompanyCode")
                        .IsRequired()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<string>("CompanyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("CompanyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("CompanyId");

                    b.ToTable("Companies", (string)null);
                });

            // Competencies are scoped by property, with CompetencyId unique only within one
            // PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<string>("CompetencyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("CompetencyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "CompetencyId");

                    b.ToTable("Competencies", (string)null);
                });

            // Matches the table just recreated in Up. HasColumnOrder 0 to 3 fixes the key columns
            // at the start of the table when EF Core creates it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnOrder(0)
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnOrder(1)
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnOrder(2)
                        .HasColumnType("int");

                    b.Property<int>("IndicatorId")
                        .HasColumnOrder(3)
                        .HasColumnType("int");

                    b.Property<bool>("AcceptNAAnswer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // The model allows up to 250 characters, matching the nvarchar(250) column
                    // type.
                    b.Property<string>("IndicatorName")
                        .IsRequired()
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<int>("OrderNumber")
                        .HasColumnType("int");

                    // decimal(19,4) gives fifteen digits before the point and four after.
                    // CompetencyRuleOutcome stores its Weight the same way.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // A competency at one proficiency level within a property. It is the parent of
            // indicators and the target of rule outcomes.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // Defaults to true on insert, and the bool rule above applies: a new row sent
                    // with false still gets true.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Non-nullable here, reflecting the AlterColumn calls in Up. Together with
                    // PropertyId and RatingScaleId it has to name an existing RatingScaleScores
                    // row.
                    b.Property<int>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // Backs the foreign key into ProficiencyLevels. The table's key leads with
                    // CompetencyId after PropertyId, so it cannot serve lookups by level.
                    b.HasIndex("PropertyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevel");

                    // Covers exactly the three columns of the foreign key into RatingScaleScores.
                    // These are the index that Up's PassingScore AlterColumn drops and recreates.
                    b.HasIndex("PropertyId", "RatingScaleId", "PassingScore")
                        .HasDatabaseName("IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // Global lookup table, not scoped by property. The CLR members ID, Name and
            // NameAlternate map to prefixed column names. PositionState, EmojiSet and
            // RatingScaleType follow the same pattern.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.WeighingMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("WeighingMethodId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("WeighingMethodName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("WeighingMethodNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("WeighingMethods", (string)null);
                });

            // A rule within a property. Its four nullable columns are optional criteria, each
            // pointing at an admin unit, grade, position or position state.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    // When a nullable part of a composite foreign key such as AdminUnitId is NULL,
                    // SQL Server does not check that key at all. A rule without an admin unit
                    // therefore needs no AdminUnits row.
                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeId")
                        .HasColumnType("int");

                    b.Property<bool>("HasEqualWeightCompetencies")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Stored as a plain int with no uniqueness enforced in this model.
                    b.Property<int>("OrderNumber")
                        .HasColumnType("int");

                    b.Property<int?>("PositionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // Indexed alone because PositionStates is a global lookup with a single-column
                    // key.
                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionStates");

                    // Each of the three composite indexes below starts with PropertyId and backs
                    // one of the rule's composite foreign keys.
                    b.HasIndex("PropertyId", "AdminUnitId")
                        .HasDatabaseName("IX_AdminUnits");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grades");

                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Positions");

                    b.ToTable("CompetencyRules", (string)null);
                });

            // An outcome of a rule, keyed under it by RuleOutcomeId. Each outcome names a
            // competency and a proficiency level.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int>("RuleOutcomeId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    // Defaults to false, which equals the CLR default, so an explicit false and an
                    // omitted value give the same result. MustPassPreviousLevel behaves the same
                    // way.
                    b.Property<bool>("MustPass")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<bool>("MustPassPreviousLevel")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // Backs the outcome's foreign key into CompetencyProficiencyLevels on the same
                    // three columns.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // Grades are scoped by property like positions, with GradeId unique only per
            // PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.Property<string>("GradeName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("GradeNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "GradeId");

                    b.ToTable("Grades", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<string>("PositionName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("PositionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "PositionId");

                    b.ToTable("Positions", (string)null);
                });

            // Join row linking a position to a grade within one property. IX_Grade serves the
            // grade side, while the key already covers the position side.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "PositionId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.ToTable("PositionGrades", (string)null);
                });

            // Global lookup, referenced optionally by CompetencyRule through PositionStateId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("PositionStateName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("PositionStateNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("PositionStates", (string)null);
                });

            // The principal key is (PropertyId, LevelId). CompetencyProficiencyLevel points at it
            // through its own ProficiencyLevelId column, so the column names differ across the
            // relationship.
            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("LevelId")
                        .HasColumnType("int");

                    b.Property<string>("LevelName")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("LevelNameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    // A separate int from the LevelId key, so a level's number can change without
                    // touching any foreign key.
                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "LevelId");

                    b.ToTable("ProficiencyLevels", (string)null);
                });

            // The tenant row that nearly every scoped table references through PropertyId, itself
            // belonging to one cluster.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.Property<string>("PropertyCode")
                        .IsRequired()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<string>("PropertyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("PropertyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    // Required and at most two characters. PropertyCode beside it allows three.
                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("PropertyId");

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            // Shares its key with Property and is joined to it one-to-one. Up's first UPDATE reads
            // CompetencyRatingScaleId from this table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // Defaults to 1 on insert. Because int's CLR default is 0, a new row sent with
                    // 0 is stored as 1, and the foreign key into WeighingMethods then requires a
                    // row with id 1.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("WeighingMethodId")
                        .HasDatabaseName("IX_WeighingMethod");

                    // The foreign key into RatingScales pairs PropertyId with
                    // CompetencyRatingScaleId. A property's default scale must therefore be one of
                    // its own scales, never another property's.
                    b.HasIndex("PropertyId", "CompetencyRatingScaleId")
                        .HasDatabaseName("IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.EmojiSet", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("EmojiSetId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("EmojiSetName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("EmojiSetNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("EmojiSets", (string)null);
                });

            // Scales are scoped by property. RatingScaleTypeId is required, while EmojiSetId and
            // the numeric settings below may all be NULL.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<string>("AnchorLabelFrom")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("AnchorLabelTo")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    b.Property<int?>("NumberOfScores")
                        .HasColumnType("int");

                    b.Property<int?>("RangeFrom")
                        .HasColumnType("int");

                    b.Property<int?>("RangeTo")
                        .HasColumnType("int");

                    b.Property<string>("RatingScaleName")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<string>("RatingScaleNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<int>("RatingScaleTypeId")
                        .HasColumnType("int");

                    b.Property<int?>("StepSize")
                        .HasColumnType("int");

                    // The key (PropertyId, RatingScaleId) is what RatingScaleScores and
                    // PropertyPreferences reference.
                    b.HasKey("PropertyId", "RatingScaleId");

                    // Both indexes are single-column because EmojiSets and RatingScaleTypes are
                    // global lookups.
                    b.HasIndex("EmojiSetId")
                        .HasDatabaseName("IX_EmojiSet");

                    b.HasIndex("RatingScaleTypeId")
                        .HasDatabaseName("IX_RatingScaleType");

                    b.ToTable("RatingScales", (string)null);
                });

            // One row per score value of a scale. Up's MIN subquery reads from this table, and
            // CompetencyProficiencyLevel's passing score must match one of these rows.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int>("Score")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("DescriptionAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // The three-part key means a value like 3 appears at most once per scale. This
                    // is the target of the passing-score foreign key.
                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("RatingScaleTypeId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("RatingScaleTypeName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("RatingScaleTypeNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("RatingScaleTypes", (string)null);
                });

            // The second run of Entity calls adds relationships once every entity above is
            // declared, so the string type names can be resolved.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // NoAction means a property cannot be deleted while admin units still
                    // reference it. Every NoAction relationship below blocks deletion of its
                    // principal in the same way.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnits_Properties");

                    // Optional because ParentAdminUnitId is nullable. With NoAction a unit that
                    // still has children cannot be deleted, so a hierarchy has to be removed from
                    // the leaves upward.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // The owned value has no table of its own. Its three int columns live in the
                    // AdminUnits row, keyed through shadow properties that mirror the owner's
                    // (PropertyId, AdminUnitId) key.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NestedSet", "NestedSet", b1 =>
                        {
                            b1.Property<int>("AdminUnitPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("AdminUnitId")
                                .HasColumnType("int");

                            b1.Property<int>("LeftExtent")
                                .HasColumnType("int")
                                .HasColumnName("LeftExtent");

                            b1.Property<int>("NodeLevel")
                                .HasColumnType("int")
                                .HasColumnName("NodeLevel");

                            b1.Property<int>("RightExtent")
                                .HasColumnType("int")
                                .HasColumnName("RightExtent");

                            b1.HasKey("AdminUnitPropertyId", "AdminUnitId");

                            b1.ToTable("AdminUnits");

                            // The shadow key doubles as the link back to the owner, which is how
                            // the owned columns are tied to their AdminUnits row.
                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // Marked required, so every AdminUnit must carry a NestedSet value when saved.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // Cascade: deleting an admin unit deletes its position links, and deleting a
                    // position does the same through the relationship below.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Clusters_Companies");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    // Optional, since AlternateLanguageCode is nullable. A cluster with no
                    // alternate language leaves this key unchecked.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // One-to-one with cascade: deleting a cluster deletes its preferences row.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_Clusters");

                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Competencies_Properties");
                });

            // Mirrors the foreign key created in Up. The principal side exposes the indicators as
            // the Indicators collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    // The dependent columns (PropertyId, ProficiencyLevelId) map onto
                    // ProficiencyLevel's key (PropertyId, LevelId).
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // PassingScore acts as the third key column, so the score must exist in the
                    // level's own scale. For example, a level in property 7 using scale 2 with
                    // passing score 3 needs the row (7, 2, 3) in RatingScaleScores. Up's backfill
                    // picks such a row, unless the scale has no scores.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId", "PassingScore")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // Optional link to the global PositionStates table, joined on PositionStateId
                    // alone.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRules_Properties");

                    // The three composite links below are all optional and NoAction. Each is
                    // checked only when its nullable column holds a value.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    // Cascade: deleting a rule deletes its outcomes.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    // NoAction, so a proficiency level cannot be deleted while a rule outcome
                    // names it, in addition to any indicators under it.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Grades_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Positions_Properties");
                });

            // Both sides cascade: deleting either the grade or the position removes the link row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PositionGrades_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany("PositionGrades")
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PositionGrades_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // The owned Color value is stored in the ProficiencyLevels row, with its
                    // HexCode property mapped to a required nvarchar(7) column named Color.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");

                            b1.Property<string>("HexCode")
                                .IsRequired()
                                .HasMaxLength(7)
                                .HasColumnType("nvarchar(7)")
                                .HasColumnName("Color");

                            b1.HasKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");

                            b1.ToTable("ProficiencyLevels");

                            b1.WithOwner()
                                .HasForeignKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");
                        });

                    // Marked required, so every ProficiencyLevel must carry a Color when saved.
                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Properties_Clusters");
                });

            // One-to-one with cascade: deleting a property deletes its preferences row. Its other
            // scoped rows are blocked by NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // NoAction, so a scale cannot be deleted while it is some property's
                    // competency scale.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    // Optional, since a scale may have no emoji set.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.EmojiSet", null)
                        .WithMany()
                        .HasForeignKey("EmojiSetId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_EmojiSets");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScales_Properties");

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");
                });

            // The link to Property is a separate relationship from the one to RatingScale, even
            // though both use PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    // NoAction: a scale cannot be deleted while it still has scores. A score
                    // cannot be deleted while a proficiency level's passing score points at it.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            // These last blocks register the principal-side collection navigations. Their names
            // must match the strings passed to WithMany or WithOne in the relationships above.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Navigation("AdminUnitPositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Navigation("ClusterPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Navigation("CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Navigation("Indicators");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.Navigation("CompetencyRuleOutcomes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Navigation("PropertyPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Navigation("RatingScaleScores");
                });
#pragma warning restore 612, 618
        }
    }
}
