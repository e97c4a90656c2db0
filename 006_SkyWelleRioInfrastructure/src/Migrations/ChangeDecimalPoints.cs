/*
 * Narrows the Weight columns of CompetencyRuleOutcomes and CompetencyIndicators from four decimal
 * places to two, and records the relational model that results. EF Core calls Up when it applies
 * the migration and Down when it reverts it. Each AlterColumn call gives the table, column, new
 * type and old type so SQL Server ALTER COLUMN statements can be built in either direction.
 * BuildTargetModel runs no SQL: it rebuilds from strings every entity, key, index, owned type and
 * foreign key as they stand after Up, and EF Core keeps that as this migration's target model. The
 * attributes on the class bind the migration to the domain context and give the identifier EF Core
 * orders migrations by and records in its history table.
 */
#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Sky.WelleRio.Infrastructure;

    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240825093711_ChangeDecimalPoints")]
    public class ChangeDecimalPoints : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Scale drops from 4 to 2 while precision stays 19, so the digits allowed before the
            // point grow from 15 to 17 and no stored weight can overflow. SQL Server rounds the
            // fractional part during the conversion: a stored 0.1250 becomes 0.13 and 2.3349
            // becomes 2.33. Passing nullable: false keeps the NOT NULL constraint on the altered
            // column.
            migrationBuilder.AlterColumn<decimal>(
                name: "Weight",
                table: "CompetencyRuleOutcomes",
                type: "decimal(19,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(19,4)");

            // Applies the same change to the indicator table. The two operations touch different
            // tables and don't depend on each other, so either may run first. BuildTargetModel
            // below gives decimal(19,2) for both Weight properties, the same type these two
            // operations set.
            migrationBuilder.AlterColumn<decimal>(
                name: "Weight",
                table: "CompetencyIndicators",
                type: "decimal(19,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(19,4)");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Restores four decimal places, but the digits Up rounded away don't come back: 0.1250
            // rounded to 0.13 returns as 0.1300. The digits allowed before the point shrink from
            // 17 to 15. A weight with 16 or 17 integer digits can't fit the old type, and the
            // ALTER then stops with an arithmetic overflow error, which halts the rollback.
            migrationBuilder.AlterColumn<decimal>(
                name: "Weight",
                table: "CompetencyRuleOutcomes",
                type: "decimal(19,4)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(19,2)");

            // Reverts the indicator column in the same way. Down keeps the table order Up used,
            // which works because the two columns are independent of each other.
            migrationBuilder.AlterColumn<decimal>(
                name: "Weight",
                table: "CompetencyIndicators",
                type: "decimal(19,4)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(19,2)");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes IDENTITY the model-wide default that SQL Server uses for generated values. No
            // key property in this snapshot is marked ValueGeneratedOnAdd, so no table here gets
            // an IDENTITY key. The application must supply every key value, such as ClusterId,
            // RuleId or UserId, before it inserts a row.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Admin units are keyed by PropertyId plus AdminUnitId, so one AdminUnitId may repeat
            // under different PropertyId values. Each reference to an admin unit in this model
            // carries both columns, including those from AdminUnitPositions, CompetencyRules,
            // RoleAdminUnits and the unit's own parent link.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // The length matches Employees.EmployeeNumber. The pair
                    // AdminUnitHeadPropertyId and AdminUnitHeadNumber forms a foreign key onto the
                    // Employees key, and the column types must agree for SQL Server to accept that
                    // constraint.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // The head has its own nullable PropertyId column instead of reusing the
                    // unit's PropertyId, so the head employee's PropertyId may differ from the
                    // unit's. When either head column is null, SQL Server skips the foreign key
                    // check, so a unit may have no head.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    // The name is NOT NULL and capped at 50 characters, while the Alternate column
                    // beside it has the same cap but allows null. Most named entities below repeat
                    // this pairing of a required name and an optional alternate.
                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // A property with ValueGeneratedOnAdd and a database default is left out of
                    // the INSERT when it holds the CLR default, which is false here, so SQL Server
                    // writes its default of true. A new admin unit saved with IsActive false is
                    // therefore stored as active. Later updates send whatever value the property
                    // holds.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // A null value means the unit has no parent. Together with PropertyId this
                    // column forms the self-referencing foreign key set up further down, so a
                    // parent must have the same PropertyId as its child.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // There is no IsUnique call, so one employee may head several units. The
                    // columns follow the order of the head foreign key, which lets a search for
                    // the units an employee heads use this index.
                    b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }, "IX_AdminUnitHead");

                    // Serves searches for a unit's children by PropertyId and ParentAdminUnitId,
                    // in the same column order as the self-referencing foreign key.
                    b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }, "IX_ParentAdminUnit");

                    // The null schema puts the table in the connection's default schema. Each
                    // table in this model uses the same form.
                    b.ToTable("AdminUnits", (string)null);
                });

            // Each row pairs an admin unit with a position. The three-part key allows a position
            // at most once per unit within a property. IsActive belongs to the pairing itself and
            // defaults to true on insert, with the same omission rule as AdminUnit.IsActive.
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

                    // The key begins with PropertyId and AdminUnitId, so it can't serve a search
                    // by position alone. This index covers the Position side of the pairing and
                    // its foreign key.
                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // Lookup entities like this one map a CLR property named ID to a column named after
            // the table, here MethodId, and rename Name and NameAlternate in the same way. They
            // have no PropertyId, so every property shares their rows. HasColumnOrder sets column
            // positions only when the table is created, and EF Core doesn't reorder the columns of
            // an existing table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("MethodId");

                    // The CLR property Name is stored in the MethodName column, which is required
                    // and limited to 50 characters.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnOrder(1)
                        .HasColumnName("MethodName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnOrder(2)
                        .HasColumnName("MethodNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("AppraisalMethods", (string)null);
                });

            // Uses the same lookup shape with 30-character names. Forms reference it through
            // AppraisalTypeId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("TypeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnOrder(1)
                        .HasColumnName("TypeName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnOrder(2)
                        .HasColumnName("TypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("AppraisalTypes", (string)null);
                });

            // PropertyPreferences.WeighingMethodId references this lookup, and its database
            // default of 1 requires a row with ID 1 to exist here whenever that default is used.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.WeighingMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("WeighingMethodId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("WeighingMethodName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("WeighingMethodNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("WeighingMethods", (string)null);
                });

            // Clusters sit between Companies and Properties: each cluster holds a required
            // CompanyId, and each property holds a required ClusterId. The single int key has no
            // value generation, so the application chooses ClusterId.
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

                    // This column holds a string of up to 512 characters, not image bytes.
                    // PhotoKey and SignatureKey on Employees and LogoKey on Properties use the
                    // same size.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    // A named, non-unique index on the foreign key to Companies, which serves
                    // searches for the clusters of a company.
                    b.HasIndex(new[] { "CompanyId" }, "IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // ClusterId is both the key and the foreign key to Clusters, so each cluster has at
            // most one preferences row, and deleting the cluster deletes that row by cascade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // This column is required and has a database default. When the property is
                    // null on insert, EF Core leaves the column out and SQL Server writes ENG. The
                    // column is also a required foreign key to SystemLanguages, so an insert that
                    // relies on the default only succeeds if a language with code ENG exists.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)")
                        .HasDefaultValue("ENG");

                    // The default false equals the CLR default, so the stored value always matches
                    // the property, whether EF Core sends it or omits it.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    // Each language column gets its own index, matching the two separate foreign
                    // keys to SystemLanguages set up further down.
                    b.HasIndex(new[] { "AlternateLanguageCode" }, "IX_AlternateLanguage");

                    b.HasIndex(new[] { "DefaultLanguageCode" }, "IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // Keyed by a string code of up to 3 characters. Both language columns of
            // ClusterPreferences reference this key, which is why they also use nvarchar(3).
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

                    // This column is required and limited to 2 characters, separate from the
                    // 3-character LanguageCode that forms the key.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Companies reference no other table. Clusters point at them through a required,
            // non-cascading foreign key, so a company can't be deleted while any cluster holds its
            // CompanyId.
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

            // Competencies are keyed under a PropertyId. CompetencyProficiencyLevels hang from
            // this key, and indicators hang from those levels in turn.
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

            // The first three columns of this four-part key also form the foreign key to
            // CompetencyProficiencyLevels. An indicator therefore belongs to exactly one
            // competency at one level, and IndicatorId only has to be unique within that pair. The
            // column orders keep the key columns first when the table is created.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int")
                        .HasColumnOrder(0);

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int")
                        .HasColumnOrder(1);

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int")
                        .HasColumnOrder(2);

                    b.Property<int>("IndicatorId")
                        .HasColumnType("int")
                        .HasColumnOrder(3);

                    // The default false equals the CLR default, so the omission rule for defaulted
                    // columns can't change what gets stored.
                    b.Property<bool>("AcceptNAAnswer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("IndicatorName")
                        .IsRequired()
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // decimal(19,2) allows 17 digits before the point and two after, the same type
                    // Up sets. At this scale a third of 100 is held as 33.33, so three such
                    // weights add up to 99.99, not 100.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // Each row links a competency to a proficiency level within one property, and its
            // key's first two columns also form the foreign key to Competencies. Indicators attach
            // to this row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // The database default is true, so a new row whose property is left at false
                    // is stored as true, by the same omission rule as IsActive.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore holds a score value, not an id. Together with PropertyId and
                    // PassingScoreScaleId it forms the foreign key to RatingScaleScores, whose key
                    // is PropertyId, RatingScaleId and Score. If scale 2 defines scores 1 to 5,
                    // the constraint accepts a passing score of 3 and rejects 7.
                    b.Property<int>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // This index serves the foreign key to ProficiencyLevels, which the primary
                    // key can't serve because CompetencyId sits between PropertyId and
                    // ProficiencyLevelId there.
                    b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }, "IX_ProficiencyLevel");

                    // The columns follow the same order as the foreign key to RatingScaleScores.
                    b.HasIndex(new[] { "PropertyId", "PassingScoreScaleId", "PassingScore" }, "IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // A rule's six target columns are all nullable: AdminUnitId, GradeCollectionId,
            // GradeId, PositionCollectionId, PositionId and PositionStateId. Each composite target
            // pairs with the rule's own PropertyId, so a non-null value must point at a row with
            // the same PropertyId. A null value leaves that foreign key unchecked.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeCollectionId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeId")
                        .HasColumnType("int");

                    // The database default is true, so a false value on a new rule is omitted from
                    // the INSERT and stored as true.
                    b.Property<bool>("HasEqualWeightCompetencies")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int?>("PositionCollectionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // PositionStates is a shared lookup without PropertyId, so this index covers
                    // the state id on its own. The other indexes on this table pair PropertyId
                    // with one target column each.
                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    // The grade collection and the position collection both point at
                    // SystemCollections, each through its own column, index and constraint name.
                    b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }, "IX_GradeSystemCollection");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }, "IX_PositionSystemCollection");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("CompetencyRules", (string)null);
                });

            // Outcomes are keyed under their rule. The outcome's CompetencyId and
            // ProficiencyLevelId, together with the rule's PropertyId, must name an existing
            // CompetencyProficiencyLevels row.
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

                    // MustPass and MustPassPreviousLevel both default to false, which equals the
                    // CLR default, so what gets stored always matches the property.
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

                    // Uses the same decimal(19,2) type that Up gives the
                    // CompetencyRuleOutcomes.Weight column.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // This index follows the column order of the foreign key to
                    // CompetencyProficiencyLevels.
                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }, "IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // Employees are keyed by PropertyId and a string EmployeeNumber of up to 6 characters.
            // Because it is part of the key, the number can't be null even though it has no
            // IsRequired call.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // The first and fourth name parts are required, and the second and third may
                    // be null. Each part has an optional alternate of the same 20-character size.
                    b.Property<string>("EmployeeName1")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName1Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName2")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName2Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName3")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName3Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName4")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName4Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<int>("EmployeeStateId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // The date column type stores no time of day, so a value of 17:45 on some day
                    // is saved as midnight of that day.
                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // PositionId appears in two composite foreign keys: with AdminUnitId to
                    // AdminUnitPositions, and with GradeId to PositionGrades. The employee's
                    // position must therefore be paired with the employee's admin unit and also
                    // with the employee's grade.
                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // The string EmployeeNumber makes this key, and every foreign key onto it, a
                    // mixed int and nvarchar(6) pair.
                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex(new[] { "EmployeeStateId" }, "IX_EmployeeState");

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    // This index and IX_PositionGrade follow the column order of the two composite
                    // foreign keys, which share PropertyId and PositionId.
                    b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }, "IX_AdminUnitPosition");

                    b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }, "IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            // This lookup has the same shape as the other lookups, with 15-character names.
            // Employees require one of its rows through EmployeeStateId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("EmployeeStateId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnOrder(1)
                        .HasColumnName("EmployeeStateName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnOrder(2)
                        .HasColumnName("EmployeeStateNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("EmployeeStates", (string)null);
                });

            // Forms are keyed under a PropertyId, but AppraisalTypeId points at the shared
            // AppraisalTypes lookup, so its index holds that column alone.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalTypeId")
                        .HasColumnType("int");

                    b.Property<string>("FormName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("FormNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "FormId");

                    b.HasIndex(new[] { "AppraisalTypeId" }, "IX_AppraisalType");

                    b.ToTable("Forms", (string)null);
                });

            // Sections are keyed under their form. SectionNumber is a separate int from SectionId,
            // and no index or constraint covers it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("SectionId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<string>("SectionTitle")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("SectionTitleAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "FormId", "SectionId");

                    b.HasIndex(new[] { "AppraisalMethodId" }, "IX_AppraisalMethod");

                    b.ToTable("FormSections", (string)null);
                });

            // Each row places a question in a section. The key allows a given question once per
            // section, while the same question may appear in other sections or forms.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("SectionId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                    // The primary key begins with the form and section columns, so this index
                    // serves the foreign key to Questions.
                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.ToTable("FormSectionQuestions", (string)null);
                });

            // Grades are keyed under a PropertyId. PositionGrades, SystemCollectionGrades,
            // CompetencyRules and Employees reference them.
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

            // Positions are keyed under a PropertyId, and IsActive defaults to true by the same
            // omission rule as on AdminUnits.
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

            // Each row pairs a position with a grade within a property. Employees must match one
            // of these pairs through PositionId and GradeId.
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

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.ToTable("PositionGrades", (string)null);
                });

            // This is the shared lookup behind PositionStateId. The column is required on
            // Employees and optional on CompetencyRules.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("PositionStateId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("PositionStateName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("PositionStateNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("PositionStates", (string)null);
                });

            // Levels are keyed under a PropertyId, with LevelNumber stored beside LevelId. The
            // Color value object set up further down adds one more column to this table.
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

            // Competencies, CompetencyRules, Forms, Grades, Positions, ProficiencyLevels,
            // Questions, RatingScales, RatingScaleScores, RoleProperties and SystemCollections
            // each hold a required, non-cascading foreign key on PropertyId to this table. A
            // property can't be deleted while any of them still has rows for it.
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

                    // This column is required and limited to 2 characters, alongside a required
                    // 3-character PropertyCode.
                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "ClusterId" }, "IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            // PropertyId is both the key and the foreign key to Properties, so each property has
            // at most one preferences row. DefaultPageSize has no default, so a value never set is
            // stored as 0.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // When this value is set, the foreign key pairs it with PropertyId, so the
                    // rating scale must belong to the same property. When it is null, the foreign
                    // key is not checked.
                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // An int left at 0 on insert is omitted, and SQL Server writes 1. That value
                    // must exist as a WeighingMethods ID, because the foreign key to that table is
                    // required.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "WeighingMethodId" }, "IX_WeighingMethod");

                    b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }, "IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // Questions are keyed under a PropertyId and point at the shared AppraisalMethods
            // lookup. A null AnswerMaximumCharactersCount sets no limit in the schema.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    b.Property<int?>("AnswerMaximumCharactersCount")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    b.Property<string>("QuestionText")
                        .IsRequired()
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    b.Property<string>("QuestionTextAlternate")
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    b.HasKey("PropertyId", "QuestionId");

                    b.HasIndex(new[] { "AppraisalMethodId" }, "IX_AppraisalMethod");

                    b.ToTable("Questions", (string)null);
                });

            // This lookup has the same shape as the others, with 20-character names. RatingScales
            // may reference it through a nullable EmojiSetId.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.EmojiSet", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("EmojiSetId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("EmojiSetName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("EmojiSetNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("EmojiSets", (string)null);
                });

            // Rating scales are keyed under a PropertyId. They reference a required type and an
            // optional emoji set, and they carry the optional NumericScale columns set up further
            // down.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    b.Property<int?>("NumberOfScores")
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

                    b.HasKey("PropertyId", "RatingScaleId");

                    b.HasIndex(new[] { "EmojiSetId" }, "IX_EmojiSet");

                    b.HasIndex(new[] { "RatingScaleTypeId" }, "IX_RatingScaleType");

                    b.ToTable("RatingScales", (string)null);
                });

            // The score value itself is the last key column, so each score appears once per scale.
            // Other tables refer to a score by its value, for example the passing score of a
            // proficiency level.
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

                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("RatingScaleTypeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("RatingScaleTypeName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("RatingScaleTypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("RatingScaleTypes", (string)null);
                });

            // Roles are keyed by RoleId alone and belong to a cluster, not to a property. They
            // reach properties through RoleProperties. Description is nvarchar(max) with no length
            // limit.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<string>("MenuRights")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<string>("RoleName")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<string>("RoleNameAlternate")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.HasKey("RoleId");

                    b.HasIndex(new[] { "ClusterId" }, "IX_Cluster");

                    b.ToTable("Roles", (string)null);
                });

            // The key joins a role-property link to an admin unit. PropertyId is shared by the
            // foreign key to RoleProperties and the one to AdminUnits, so the admin unit must
            // belong to a property the role is linked to.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.ToTable("RoleAdminUnits", (string)null);
                });

            // Each row links a role to a property. RoleAdminUnits and UserRoles both reference
            // this pair rather than the role alone.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("RoleId", "PropertyId");

                    b.HasIndex(new[] { "PropertyId" }, "IX_Property");

                    b.ToTable("RoleProperties", (string)null);
                });

            // Collections are keyed under a PropertyId and typed through CollectionTypeID.
            // CompetencyRules may use them through either the grade collection column or the
            // position collection column.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<string>("CollectionName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("CollectionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("CollectionTypeID")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId");

                    b.HasIndex(new[] { "CollectionTypeID" }, "IX_SystemCollectionType");

                    b.ToTable("SystemCollections", (string)null);
                });

            // Members of a collection that are grades, keyed so that each grade appears once per
            // collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionGrade", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId", "GradeId");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.ToTable("SystemCollectionGrades", (string)null);
                });

            // Members of a collection that are positions, with the same key shape as the grade
            // members.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionPosition", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId", "PositionId");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("SystemCollectionPositions", (string)null);
                });

            // This lookup's ID is stored in the CollectionTypeID column, the same name
            // SystemCollections uses for its foreign key.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("CollectionTypeID");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("CollectionTypeName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("CollectionTypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("SystemCollectionTypes", (string)null);
                });

            // Users are keyed by UserId alone and require a cluster and a user type. The link to
            // an employee is optional and uses its own EmployeePropertyId, so it isn't tied to any
            // other PropertyId on the user.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int?>("EmployeePropertyId")
                        .HasColumnType("int");

                    b.Property<string>("LoginId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("UserName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int?>("UserScopeId")
                        .HasColumnType("int");

                    b.Property<int>("UserTypeId")
                        .HasColumnType("int");

                    b.HasKey("UserId");

                    b.HasIndex(new[] { "ClusterId" }, "IX_Cluster");

                    b.HasIndex(new[] { "UserScopeId" }, "IX_UserScope");

                    b.HasIndex(new[] { "UserTypeId" }, "IX_UserType");

                    // This index follows the column order of the Employees key, (PropertyId,
                    // EmployeeNumber), that the foreign key targets.
                    b.HasIndex(new[] { "EmployeePropertyId", "EmployeeNumber" }, "IX_Employee");

                    b.ToTable("Users", (string)null);
                });

            // The key lets a user hold a role at most once per property. StartDate is required and
            // EndDate may be null, and both are date columns with no time of day.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<DateTime?>("EndDate")
                        .HasColumnType("date");

                    b.Property<DateTime>("StartDate")
                        .HasColumnType("date");

                    b.HasKey("UserId", "RoleId", "PropertyId");

                    b.HasIndex(new[] { "RoleId", "PropertyId" }, "IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
                });

            // This lookup maps ID to a column named ScopeID. Users may reference it through a
            // nullable UserScopeId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserScope", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("ScopeID");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("ScopeName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("ScopeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("UserScopes", (string)null);
                });

            // This lookup maps ID to UserTypeId. Each user requires one of its rows.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("UserTypeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("UserTypeName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("UserTypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("UserTypes", (string)null);
                });

            // Calling Entity again with the same name returns the same entity type, so this block
            // only adds relationships and the owned value object to the AdminUnit described above.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // HasOne with a null navigation and an empty WithMany means neither class has
                    // a navigation for this link. With NoAction, deleting an employee who heads a
                    // unit fails until both head columns are cleared.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                    // SQL Server doesn't allow a cascading delete that loops back onto the same
                    // table. With NoAction, deleting a unit that still has children fails until
                    // those children are moved to another parent or removed.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // The owned value object lives in the AdminUnits row itself. ToTable names the
                    // owner's table, and the owned key uses the owner's key columns, so the three
                    // ints become extra columns rather than a separate table. HasColumnName keeps
                    // the plain names LeftExtent, NodeLevel and RightExtent instead of names
                    // prefixed with the navigation.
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

                            // The ownership foreign key has the same column order as the
                            // AdminUnits key, PropertyId then AdminUnitId.
                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // Marking the navigation required means an AdminUnit can't be saved without a
                    // NestedSet. Since the three columns are NOT NULL ints, every row holds values
                    // for them.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            // Deleting an AdminUnit deletes its pairings by cascade. Employees point at pairings
            // with NoAction, so if any employee still uses one, the cascade meets that constraint
            // and the entire DELETE of the unit fails.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    // Deleting a Position also cascades to its pairings, with the same limit: an
                    // employee still placed in one of them makes the delete fail.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            // Company to Cluster is required and doesn't cascade, so a company must have no
            // clusters before it can be deleted.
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
                    // Has no IsRequired call, matching the nullable AlternateLanguageCode column:
                    // a null code leaves the constraint unchecked.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // WithOne plus a foreign key on ClusterPreferences.ClusterId, which is also
                    // its key, makes the link one-to-one. The cascade removes the preferences row
                    // together with the cluster.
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

            // Deleting a CompetencyProficiencyLevels row fails while indicators still reference
            // it, so indicators must be removed first.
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
                    // All three links here are NoAction. To delete a competency, its indicators
                    // are deleted first, then its proficiency levels, then the competency itself.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // A score used as a passing score can't be deleted. A RatingScale can't be
                    // deleted either, since its scores would have to go first.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // This link is optional. A rule with no PositionStateId skips the check.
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

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_AdminUnits");

                    // The two links to SystemCollections use different column pairs and need
                    // different constraint names, because SQL Server requires constraint names to
                    // be unique.
                    b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_GradeSystemCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Grades");

                    b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_PositionSystemCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    // Deleting a rule deletes its outcomes by cascade. The outcome's NoAction link
                    // to CompetencyProficiencyLevels only guards deletes of the level, so it
                    // doesn't block this cascade.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    // Both state links are required, so each employee row must name an existing
                    // EmployeeStates row and an existing PositionStates row.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                        .WithMany()
                        .HasForeignKey("EmployeeStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_EmployeeStates");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionStates");

                    // Suppose an employee has PropertyId 1, AdminUnitId 4, PositionId 9 and
                    // GradeId 2. Then an AdminUnitPositions row (1, 4, 9) must exist, and so must
                    // a PositionGrades row (1, 9, 2). Without both rows the insert or update is
                    // rejected.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_AdminUnitPositions");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // A form requires a type from the shared AppraisalTypes lookup and a property.
                    // Neither link cascades.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                        .WithMany()
                        .HasForeignKey("AppraisalTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Forms_AppraisalTypes");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Forms_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_AppraisalMethods");

                    // With NoAction here and on the section-question link, deleting a form
                    // requires its section questions to be deleted first, then its sections.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_Forms");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    // A question still placed in a section can't be deleted, because this link
                    // doesn't cascade.
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSectionQuestions_Questions");

                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSectionQuestions_FormSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    // Deleting a property fails while it still has grades.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Grades_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    // Deleting a property also fails while it still has positions.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Positions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    // Deleting a grade or a position removes its PositionGrades rows by cascade.
                    // Employees, SystemCollectionGrades and CompetencyRules reference grades or
                    // pairings with NoAction, so any of them still in use makes the whole delete
                    // fail.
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

                    // The HexCode value is stored in a column named Color on the ProficiencyLevels
                    // row. It is required and limited to 7 characters.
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

                            // The ownership key uses the owner's key columns, so no separate table
                            // or extra key columns are added for Color.
                            b1.WithOwner()
                                .HasForeignKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");
                        });

                    // A proficiency level must have a Color, and the NOT NULL Color column holds
                    // its value.
                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // Deleting a cluster fails while any property still references it.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Properties_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // PropertyId is both the key and the foreign key here, so the link is
                    // one-to-one, and the preferences row is deleted with its property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // This link is optional, and the PropertyId column is shared, so a non-null
                    // CompetencyRatingScaleId has to name a scale of the same property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Questions_AppraisalMethods");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Questions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    // The emoji set is optional: a null EmojiSetId skips the check.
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

                    // Maps the optional NumericScale value object into columns of the RatingScales
                    // row. LabelAnchorsFrom and LabelAnchorsTo are stored under the names
                    // AnchorLabelFrom and AnchorLabelTo. All five columns are nullable.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {
                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            b1.Property<string>("LabelAnchorsFrom")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelFrom");

                            b1.Property<string>("LabelAnchorsTo")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelTo");

                            b1.Property<int?>("RangeFrom")
                                .HasColumnType("int")
                                .HasColumnName("RangeFrom");

                            b1.Property<int?>("RangeTo")
                                .HasColumnType("int")
                                .HasColumnName("RangeTo");

                            b1.Property<int?>("StepSize")
                                .HasColumnType("int")
                                .HasColumnName("StepSize");

                            b1.HasKey("RatingScalePropertyId", "RatingScaleId");

                            b1.ToTable("RatingScales");

                            b1.WithOwner()
                                .HasForeignKey("RatingScalePropertyId", "RatingScaleId");
                        });

                    // The navigation isn't marked required, so EF Core gives a null NumericScale
                    // when all five of its columns are null on a row.
                    b.Navigation("NumericScale");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    // Scores carry two non-cascading links: one to Properties and one to their own
                    // scale. A scale can only be deleted after its scores, and those scores only
                    // after any proficiency levels that use them as passing scores.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    // Roles belong to clusters, so deleting a cluster fails while it still has
                    // roles.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Roles_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    // Deleting an admin unit deletes its RoleAdminUnits rows. The NoAction link to
                    // RoleProperties means those rows must be removed before their role-property
                    // link is deleted.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // A role-property link requires an existing property and an existing role.
                    // Neither link cascades, so RoleProperties rows must be deleted before the
                    // role or the property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Roles");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollection", b =>
                {
                    // Collections require a type from the shared SystemCollectionTypes lookup.
                    b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollectionType", null)
                        .WithMany()
                        .HasForeignKey("CollectionTypeID")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_SystemCollections_SystemCollectionTypes");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_SystemCollections_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionGrade", b =>
                {
                    // Deleting a collection removes its grade members. Deleting a grade that is
                    // still in any collection fails because of the NoAction link below.
                    b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CollectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_SystemCollectionGrades_SystemCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_SystemCollectionGrades_Grades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionPosition", b =>
                {
                    // Deleting a collection removes its position members, but a position that is
                    // still listed in a collection can't be deleted.
                    b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CollectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_SystemCollectionPositions_SystemCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_SystemCollectionPositions_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    // Users require an existing cluster and user type. The scope and the employee
                    // are optional.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Users_Clusters");

                    b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                        .WithMany()
                        .HasForeignKey("UserScopeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_UserScopes");

                    b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                        .WithMany()
                        .HasForeignKey("UserTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Users_UserTypes");

                    // The employee link is optional: while either EmployeePropertyId or
                    // EmployeeNumber is null, SQL Server skips the check.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("EmployeePropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_Employees");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    // Deleting a user deletes its role grants. Removing a role from a property
                    // fails while any user still holds that role there.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_Users");

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_RoleProperties");
                });

            // These final blocks add collection and reference navigations on the principal side,
            // matching the names passed to WithMany and WithOne above. Because the HasOne calls
            // passed null for the dependent side, these links can be followed only from the
            // principal.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Navigation("AdminUnitPositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // This is the reference navigation for the one-to-one ClusterPreferences link,
                    // and it is not marked required, so a cluster may have no preferences row.
                    b.Navigation("ClusterPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    // Each Competency's collection of proficiency levels is filled from the
                    // composite foreign key (PropertyId, CompetencyId).
                    b.Navigation("CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // Indicators are reached from their proficiency level. The indicators have no
                    // navigation back.
                    b.Navigation("Indicators");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // A rule's outcomes are loaded through this collection, and the cascade above
                    // deletes them with the rule.
                    b.Navigation("CompetencyRuleOutcomes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // Sections are reached from their form, and each section reaches its questions
                    // through the next block.
                    b.Navigation("FormSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Navigation("FormSectionQuestions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    // A position's grade pairings are loaded through this collection, and they
                    // cascade on delete of either the position or the grade.
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // This is the reference navigation for the one-to-one PropertyPreferences
                    // link.
                    b.Navigation("PropertyPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    // A scale's scores are loaded through this collection, keyed by (PropertyId,
                    // RatingScaleId).
                    b.Navigation("RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    // Roles reach their property links through this collection, and each link
                    // reaches its admin units through the next block.
                    b.Navigation("RoleProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // The admin units granted to a role on a property are loaded through this
                    // collection, using the shared columns RoleId and PropertyId.
                    b.Navigation("RoleAdminUnits");
                });
#pragma warning restore 612, 618
        }
    }
}
