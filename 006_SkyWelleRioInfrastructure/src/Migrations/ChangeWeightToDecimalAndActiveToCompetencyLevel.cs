/*
 * Adds one column and retypes another in the competency tables, and records the model that
 * results. Up adds a non-null IsActive flag, defaulting to true, to CompetencyProficiencyLevels
 * and turns CompetencyIndicators.Weight from a nullable int into a non-null decimal(19,4). Down
 * drops the flag and turns Weight back into a nullable int. EF Core's migration runner calls Up
 * when applying and Down when reverting, and takes BuildTargetModel as the model shape once Up has
 * run. That model is declared in three passes: columns, keys and indexes first, then relationships
 * and owned types, then principal-side navigations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.NetCore.Database;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240530072653_ChangeWeightToDecimalAndActiveToCompetencyLevel")]
    public class ChangeWeightToDecimalAndActiveToCompetencyLevel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The store type comes from a helper given ActiveProvider, the name of the database
            // provider running this migration, so the boolean type is not fixed in this method.
            // The target model below records the column as bit. A non-null column added to a table
            // that already has rows needs a value for each of them. The default true supplies it,
            // so every proficiency level that existed before Up counts as active afterwards.
            migrationBuilder.AddColumn<bool>(
                name: "IsActive",
                table: "CompetencyProficiencyLevels",
                type: Sky.NetCore.Database.MigrationColumnType.BooleanColumnType(ActiveProvider),
                nullable: false,
                defaultValue: true);

            // Weight is retyped in place. decimal(19,4) keeps four digits after the point and up
            // to fifteen before it, so every old int fits: a weight of 3 reads back as 3.0000, and
            // the int maximum 2147483647 as 2147483647.0000. The column also stops accepting null,
            // and the default 0m is the value it takes when a row supplies none, so a row that
            // held null reads 0.0000 afterwards. oldClrType, oldType and oldNullable describe the
            // column as it was before this step.
            migrationBuilder.AlterColumn<decimal>(
                name: "Weight",
                table: "CompetencyIndicators",
                type: "decimal(19,4)",
                nullable: false,
                defaultValue: 0m,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its values. If Up runs again, every row gets true
            // again, so a level that was marked inactive before the rollback comes back active.
            migrationBuilder.DropColumn(
                name: "IsActive",
                table: "CompetencyProficiencyLevels");

            // Down gives no default, so Weight returns to a nullable int without one. The zeros
            // that replaced nulls stay: a row that held null before Up holds 0 after Down.
            // Converting decimal to int drops the fraction, so 2.7500 becomes 2. A stored weight
            // beyond the int range, such as 3000000000, makes this alteration fail.
            migrationBuilder.AlterColumn<int>(
                name: "Weight",
                table: "CompetencyIndicators",
                type: "int",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(19,4)");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // BuildTargetModel describes the whole model as it stands after Up. EF Core compares
            // it with the model of a later change to work out what the next migration must do, so
            // it has to agree with Up, as the decimal(19,4) Weight and the IsActive flag on
            // CompetencyProficiencyLevel below do. The second annotation carries SQL Server's
            // 128-character limit on identifier names, which bounds the names of constraints and
            // indexes in this model.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // This makes identity columns the model's default value-generation strategy on SQL
            // Server. The int key properties below record no identity column and no value
            // generation, so their values are supplied on insert rather than produced by the
            // database.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Admin units are keyed by PropertyId plus AdminUnitId, so the same AdminUnitId can
            // appear under different properties. Every reference to an admin unit below therefore
            // carries both columns.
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

                    // ValueGeneratedOnAdd together with HasDefaultValue marks IsActive as a column
                    // the database fills from its default, true, when an insert leaves it out. The
                    // same pattern recurs on the other bit flags in this model, each with its own
                    // default.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // A unit whose ParentAdminUnitId is null has no parent. The parent is looked
                    // up together with the unit's own PropertyId (see the self-referencing
                    // relationship), so a parent and its child always belong to the same property.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // This index covers the self-referencing foreign key, so finding the children
                    // of a unit within a property does not need a scan.
                    b.HasIndex("PropertyId", "ParentAdminUnitId");

                    // The null second argument is the schema, so the table goes into the
                    // connection's default schema. The same holds for every ToTable call on an
                    // entity here.
                    b.ToTable("AdminUnits", (string)null);
                });

            // AdminUnitPosition links an admin unit to a position inside one property. Because all
            // three columns form the key, the same position cannot be linked twice to the same
            // unit.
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

                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    // The primary key already begins with PropertyId and AdminUnitId, so this
                    // second index serves the position side of the link and its foreign key to
                    // Positions.
                    b.HasIndex("PropertyId", "PositionId");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // Clusters are keyed by ClusterId alone, not by property. CompanyId ties each cluster
            // to one company through a required foreign key.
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

                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    // This index backs the foreign key to Companies.
                    b.HasIndex("CompanyId");

                    b.ToTable("Clusters", (string)null);
                });

            // ClusterId is both the key and the foreign key to Cluster, so each cluster has at
            // most one preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // When an insert omits DefaultLanguageCode, the database default ENG applies.
                    // Because the foreign key to SystemLanguages is required, a SystemLanguages
                    // row with that code must exist for such an insert to succeed.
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

                    b.HasKey("ClusterId");

                    // Each language column gets its own index, matching the two separate foreign
                    // keys to SystemLanguages.
                    b.HasIndex("AlternateLanguageCode");

                    b.HasIndex("DefaultLanguageCode");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // System languages are keyed by their code string of up to three characters, the value
            // ClusterPreferences stores in both of its language columns.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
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

                    // UICultureCode is required and limited to two characters, separate from the
                    // three-character LanguageCode key.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Companies head the chain Company, Cluster, Property, each step joined by a required
            // foreign key with no cascading delete.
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

            // Competencies are scoped by property. The key pairs PropertyId with CompetencyId, so
            // CompetencyId only needs to be unique within one property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<string>("CompetencyDescription")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<string>("CompetencyDescriptionAlternate")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<string>("CompetencyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("CompetencyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "CompetencyId");

                    b.ToTable("Competencies", (string)null);
                });

            // The first three key columns equal the CompetencyProficiencyLevel key. Each indicator
            // therefore belongs to one proficiency level of one competency within one property,
            // and IndicatorId only needs to be unique inside that level.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<int>("IndicatorId")
                        .HasColumnType("int");

                    b.Property<bool>("AnswerIsRequired")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("IndicatorDescription")
                        .HasMaxLength(300)
                        .HasColumnType("nvarchar(300)");

                    b.Property<string>("IndicatorDescriptionAlternate")
                        .HasMaxLength(300)
                        .HasColumnType("nvarchar(300)");

                    b.Property<string>("IndicatorName")
                        .IsRequired()
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    // MustPass and AnswerIsRequired both default to false when an insert leaves
                    // them out.
                    b.Property<bool>("MustPass")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // OrderNumber is a plain required int; nothing in this model makes it unique
                    // within a level.
                    b.Property<int>("OrderNumber")
                        .HasColumnType("int");

                    // PassingScoreId and RatingScaleId are non-null here. Together with PropertyId
                    // they must name an existing RatingScaleScore row, as the required foreign key
                    // below enforces.
                    b.Property<int>("PassingScoreId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    // This decimal(19,4) entry matches the column that Up produces. If the two
                    // disagreed, the next migration would retype the column again.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    // This index covers the composite foreign key to RatingScaleScores.
                    b.HasIndex("PropertyId", "RatingScaleId", "PassingScoreId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // There is one row per proficiency level of a competency, keyed by PropertyId,
            // CompetencyId and ProficiencyLevelId. It is the parent of the indicators above and
            // the target of rule outcomes.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // This is the flag that Up adds. Its default of true here matches the default
                    // Up gives the new column.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Both scale columns are nullable, so a level may name no scale or passing
                    // score. When either of them is null, SQL Server does not check the composite
                    // foreign key to RatingScaleScores for that row.
                    b.Property<int?>("PassingScoreId")
                        .HasColumnType("int");

                    b.Property<int?>("RatingScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // This index covers the foreign key to ProficiencyLevels. The next one covers
                    // the optional foreign key to RatingScaleScores.
                    b.HasIndex("PropertyId", "ProficiencyLevelId");

                    b.HasIndex("PropertyId", "RatingScaleId", "PassingScoreId");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // EmojiSet is a lookup table keyed by a single int. The entity's ID, Name and
            // NameAlternate map to the columns EmojiSetId, EmojiSetName and EmojiSetNameAlternate.
            // HasColumnOrder fixes their positions when the table is created. RatingScaleTypes,
            // WeighingMethods and PositionStates follow the same pattern.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.EmojiSet", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("EmojiSetId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("EmojiSetName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("EmojiSetNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("EmojiSets", (string)null);
                });

            // Rating scales are scoped by property, keyed by PropertyId and RatingScaleId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScale", b =>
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

                    // EmojiSetId is optional, so its foreign key is checked only when a value is
                    // present.
                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    // NumberOfScores, RangeFrom, RangeTo and StepSize are all nullable ints, and
                    // this model places no rule tying them to each other.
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

                    b.HasKey("PropertyId", "RatingScaleId");

                    // EmojiSets and RatingScaleTypes are not scoped by property, so the indexes
                    // for these two foreign keys use a single column each.
                    b.HasIndex("EmojiSetId");

                    b.HasIndex("RatingScaleTypeId");

                    b.ToTable("RatingScales", (string)null);
                });

            // The score value itself is part of the key, so a scale cannot list the same score
            // twice, and other tables name a passing score by its value. For example, if scale 2
            // of property 7 has scores 1 through 5, a PassingScoreId of 3 with RatingScaleId 2
            // refers to row (7, 2, 3).
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScaleScore", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int>("Score")
                        .HasColumnType("int");

                    // Every score must carry a description of up to 50 characters. The alternate
                    // description is optional.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("DescriptionAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            // Rating scale types follow the same lookup pattern as EmojiSet: ID, Name and
            // NameAlternate are renamed to RatingScaleType-prefixed columns in a fixed order.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScaleType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("RatingScaleTypeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("RatingScaleTypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("RatingScaleTypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("RatingScaleTypes", (string)null);
                });

            // Weighing methods use the same lookup pattern. PropertyPreferences refers to them,
            // with a default of 1.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.WeighingMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("WeighingMethodId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("WeighingMethodName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("WeighingMethodNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("WeighingMethods", (string)null);
                });

            // Rules are scoped by property. AdminUnitId, GradeId, PositionId and PositionStateId
            // are all nullable, and each foreign key on them is checked only for the columns that
            // hold a value.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeId")
                        .HasColumnType("int");

                    // HasEqualWeightCompetencies defaults to true when an insert omits it.
                    b.Property<bool>("HasEqualWeightCompetencies")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int>("OrderNumber")
                        .HasColumnType("int");

                    b.Property<int?>("PositionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // PositionStates are not property-scoped, so this index has one column. The
                    // other three rule indexes pair PropertyId with the referenced id to match
                    // their composite foreign keys.
                    b.HasIndex("PositionStateId");

                    b.HasIndex("PropertyId", "AdminUnitId");

                    b.HasIndex("PropertyId", "GradeId");

                    b.HasIndex("PropertyId", "PositionId");

                    b.ToTable("AppraisalCompetencyRules", (string)null);
                });

            // Outcomes hang under a rule through the key PropertyId, RuleId, RuleOutcomeId.
            // CompetencyId and ProficiencyLevelId together must name an existing
            // CompetencyProficiencyLevel in the same property.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRuleOutcome", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int>("RuleOutcomeId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<bool>("MustPass")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // Both pass flags default to false when an insert leaves them out.
                    b.Property<bool>("MustPassPreviousLevel")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<int?>("PassingScoreId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<int?>("RatingScaleId")
                        .HasColumnType("int");

                    // Outcome weights were already decimal(19,4). After Up, indicator weights use
                    // the same type.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // This index covers the required foreign key to CompetencyProficiencyLevels.
                    // The next one covers the optional foreign key to RatingScaleScores.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    b.HasIndex("PropertyId", "RatingScaleId", "PassingScoreId");

                    b.ToTable("AppraisalCompetencyRuleOutcomes", (string)null);
                });

            // Grades are scoped by property, keyed by PropertyId and GradeId.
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

            // The entity PositionsGrade maps to the table PositionGrades. It links a position to a
            // grade within one property, with all three columns as the key.
            modelBuilder.Entity("Sky.WelleRio.Domain.PositionGrades.PositionsGrade", b =>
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

                    // The key already starts with PropertyId and PositionId, so this index serves
                    // the grade side of the link.
                    b.HasIndex("PropertyId", "GradeId");

                    b.ToTable("PositionGrades", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    // Description and DescriptionAlternate have no length limit and map to
                    // nvarchar(max). They are the only unbounded text columns in this model.
                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DescriptionAlternate")
                        .HasColumnType("nvarchar(max)");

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("PositionStateId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("PositionStateName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("PositionStateNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("PositionStates", (string)null);
                });

            // LevelId is the key that other tables store as ProficiencyLevelId. LevelNumber is a
            // separate required int, and nothing in this model makes it unique within a property.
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

                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "LevelId");

                    b.ToTable("ProficiencyLevels", (string)null);
                });

            // Properties are keyed by PropertyId alone. This is the id that prefixes the composite
            // keys of most other entities here.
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

                    // PropertySymbol is required and holds at most two characters, apart from the
                    // three-character PropertyCode.
                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("PropertyId");

                    b.HasIndex("ClusterId");

                    b.ToTable("Properties", (string)null);
                });

            // PropertyId is both the key and the foreign key to Property, so each property has at
            // most one preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // An insert that omits WeighingMethodId gets 1. Because the foreign key to
                    // WeighingMethods is required, a weighing method with ID 1 must exist for such
                    // an insert to succeed.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("WeighingMethodId");

                    // The rating-scale foreign key reuses this row's PropertyId, so the chosen
                    // competency rating scale must belong to the same property.
                    b.HasIndex("PropertyId", "CompetencyRatingScaleId");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // From here, each entity's relationships are declared. Constraint names are given
            // explicitly rather than left to EF naming conventions. NoAction means a delete of a
            // Property that still has admin units fails in the database instead of removing them.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnits_Properties");

                    // Through this self-reference, (PropertyId, ParentAdminUnitId) points to
                    // (PropertyId, AdminUnitId). It is optional, so a null parent is not checked.
                    // Because it is NoAction, a unit that still has children cannot be deleted
                    // until those children are moved or removed.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // NestedSet is an owned value stored in the AdminUnits row itself. Its key
                    // properties are the owner's key under other names. Its three columns are
                    // renamed to LeftExtent, NodeLevel and RightExtent, so they carry no
                    // NestedSet_ prefix.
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

                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // A required owned navigation means every admin unit has its NestedSet, which
                    // is why its three int columns are non-null.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // Links cascade with both ends: deleting an admin unit or a position also
                    // deletes the AdminUnitPositions rows that point at it. WithMany names
                    // AdminUnit's AdminUnitPositions collection.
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
                    // A company that still has clusters cannot be deleted, because this foreign
                    // key is required and NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Clusters_Companies");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    // The alternate language is optional and is checked only when
                    // AlternateLanguageCode has a value.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // This is one-to-one, and HasForeignKey names the dependent type because
                    // either side of such a relationship could hold the key. Deleting a cluster
                    // deletes its preferences row.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_Clusters");

                    // The default language is required, so every preferences row must name an
                    // existing system language.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    // A property that still has competencies cannot be deleted, because this
                    // foreign key is required and NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Competencies_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // This relationship fills the Indicators collection of
                    // CompetencyProficiencyLevel. Because it is NoAction, a level cannot be
                    // deleted while it still has indicators.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");

                    // Both RatingScaleId and PassingScoreId are non-null on indicators, so this
                    // required foreign key holds for every row. Each indicator must name a score
                    // that exists on a scale of its own property.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId", "PassingScoreId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // This relationship fills Competency's CompetencyProficiencyLevels collection.
                    // A competency with levels cannot be deleted until its levels are removed.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    // ProficiencyLevelId together with this row's PropertyId must name a
                    // ProficiencyLevel row, keyed there by LevelId.
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // Unlike the indicator relationship, this one is not marked required, matching
                    // the nullable scale columns on the level.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId", "PassingScoreId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScale", b =>
                {
                    // The emoji set is optional. The property and the rating scale type are
                    // required.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.EmojiSet", null)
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

                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScaleScore", b =>
                {
                    // Scores refer both to their property and to their scale. The scale
                    // relationship reuses the same PropertyId, so a score always lives in the same
                    // property as its scale.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", b =>
                {
                    // All four rule relationships except the property are optional, matching their
                    // nullable columns. PositionStateId points to the shared lookup table, while
                    // the admin unit, grade and position relationships are property-scoped.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalCompetencyRules_Properties");

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRuleOutcome", b =>
                {
                    // Deleting a rule cascades to its outcomes. WithMany names the rule's
                    // AppraisalCompetencyRuleOutcome collection.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", null)
                        .WithMany("AppraisalCompetencyRuleOutcome")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_AppraisalCompetencyRules");

                    // An outcome must name an existing competency proficiency level. Because the
                    // relationship is NoAction, such a level cannot be deleted while outcomes
                    // point at it.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_CompetencyProficiencyLevels");

                    // The passing score of an outcome is optional, like its RatingScaleId and
                    // PassingScoreId columns.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId", "PassingScoreId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_RatingScaleScore");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    // A property that still has grades cannot be deleted, because this foreign key
                    // is required and NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Grades_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.PositionGrades.PositionsGrade", b =>
                {
                    // Both sides cascade: deleting a grade or a position also deletes its
                    // PositionGrades links. The position side fills Position's PositionGrades
                    // collection.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    // A property that still has positions cannot be deleted, because this foreign
                    // key is required and NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Positions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // Color is an owned value stored in the ProficiencyLevels row. Its HexCode
                    // property maps to a column named Color of at most six characters. The
                    // required navigation below means every proficiency level must have one.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");

                            b1.Property<string>("HexCode")
                                .IsRequired()
                                .HasMaxLength(6)
                                .HasColumnType("nvarchar(6)")
                                .HasColumnName("Color");

                            b1.HasKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");

                            b1.ToTable("ProficiencyLevels");

                            b1.WithOwner()
                                .HasForeignKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");
                        });

                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // A cluster that still has properties cannot be deleted, because this foreign
                    // key is required and NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Properties_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // This is a one-to-one relationship like the cluster preferences one. Deleting
                    // a property deletes its preferences row.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    // This relationship makes the default WeighingMethodId of 1 depend on a
                    // matching lookup row.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // The required rating-scale relationship means every preferences row must name
                    // an existing scale of its own property.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            // The last pass registers principal-side navigations after all relationships exist.
            // Each name matches the one given to WithMany or WithOne above, such as
            // AdminUnitPositions.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", b =>
                {
                    // The singular name AppraisalCompetencyRuleOutcome is the collection named in
                    // the WithMany of the outcome relationship, so the two must match exactly.
                    b.Navigation("AppraisalCompetencyRuleOutcome");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Navigation("PropertyPreferences");
                });
#pragma warning restore 612, 618
        }
    }
}
