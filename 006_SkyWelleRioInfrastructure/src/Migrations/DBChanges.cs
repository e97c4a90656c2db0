/*
 * Changes the SQL Server schema behind DravelixDomainContext in three ways, then describes the
 * full model the database should match afterwards. Up drops AllowNotes from FormSectionQuestions
 * and renames RatingScaleId in CompetencyProficiencyLevels to PassingScoreScaleId. It also swaps
 * the foreign key from SystemCollectionPositions to Positions for one of identical shape under a
 * new constraint name. Down undoes those steps in reverse order. BuildTargetModel lists each
 * entity's columns and keys first, then its relationships, then the principal-side navigation
 * names. Most tables are keyed by PropertyId plus a local id, and the composite foreign keys carry
 * PropertyId along, so a row can only reference rows of its own property.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240819105447_DBChanges")]
    public class DBChanges : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Drops the constraint under its old name. The same (PropertyId, PositionId) columns
            // get a constraint again at the end of Up, named
            // FK_SystemCollectionPositions_Positions. Together the two calls change only the
            // constraint's name, not the columns it covers or what it checks. Between the two
            // calls the table has no foreign key to Positions.
            migrationBuilder.DropForeignKey(
                name: "FK_SystemCollectionGrades_Positions",
                table: "SystemCollectionPositions");

            // Removes the AllowNotes column and every value stored in it. Nothing in Up copies
            // those values elsewhere, so running Down afterwards cannot bring them back.
            // FormSectionQuestion in the target model below no longer has this property, so the
            // entity and the table agree once Up has run.
            migrationBuilder.DropColumn(
                name: "AllowNotes",
                table: "FormSectionQuestions");

            // A rename keeps the column's data. On SQL Server, any index or foreign key already
            // covering the column stays attached to it under the new name. The target model lists
            // IX_PassingScore and the foreign key to RatingScaleScores on PassingScoreScaleId. Raw
            // SQL or mapping code that still names RatingScaleId will fail once Up has run.
            migrationBuilder.RenameColumn(
                name: "RatingScaleId",
                table: "CompetencyProficiencyLevels",
                newName: "PassingScoreScaleId");

            // Restores the relationship dropped at the start of Up. The composite (PropertyId,
            // PositionId) points at the composite key of Positions, so a row in
            // SystemCollectionPositions can only name a position of its own property. With
            // NoAction, SQL Server refuses to delete a position still listed in any collection; it
            // does not remove the collection rows.
            migrationBuilder.AddForeignKey(
                name: "FK_SystemCollectionPositions_Positions",
                table: "SystemCollectionPositions",
                columns: new[] { "PropertyId", "PositionId" },
                principalTable: "Positions",
                principalColumns: new[] { "PropertyId", "PositionId" },
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up step by step in the opposite order. The renamed constraint goes first,
            // then the column rename is undone, then AllowNotes is re-added, and finally the
            // constraint is re-created under its earlier name. After Up then Down, the tables have
            // their earlier shape, but AllowNotes holds only the default value.
            migrationBuilder.DropForeignKey(
                name: "FK_SystemCollectionPositions_Positions",
                table: "SystemCollectionPositions");

            // Moves the column back to RatingScaleId. The data is kept, and anything attached to
            // the column follows the name change, just as it did in Up.
            migrationBuilder.RenameColumn(
                name: "PassingScoreScaleId",
                table: "CompetencyProficiencyLevels",
                newName: "RatingScaleId");

            // Re-added as a non-nullable bit. Existing rows need a value for a NOT NULL column,
            // and defaultValue true supplies it. So after Down every FormSectionQuestions row
            // reads true, whatever it held before Up ran, until the application changes it.
            migrationBuilder.AddColumn<bool>(
                name: "AllowNotes",
                table: "FormSectionQuestions",
                type: "bit",
                nullable: false,
                defaultValue: true);

            // Recreates the foreign key on the same columns, to the same principal key, with the
            // same NoAction rule as the one Up adds. It differs only in constraint name, so Up and
            // Down differ by name alone here.
            migrationBuilder.AddForeignKey(
                name: "FK_SystemCollectionGrades_Positions",
                table: "SystemCollectionPositions",
                columns: new[] { "PropertyId", "PositionId" },
                principalTable: "Positions",
                principalColumns: new[] { "PropertyId", "PositionId" },
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes identity columns the SQL Server value-generation strategy for the model. No
            // int key property listed below carries ValueGeneratedOnAdd or an identity annotation.
            // So in this model no key is an identity column, and key values arrive with the
            // inserted row.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Admin units are keyed per property by (PropertyId, AdminUnitId). Each row can name a
            // head employee and a parent unit, both optional. Its NestedSet value object, declared
            // in the relationship part further down, adds three more int columns to this same
            // table.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // The six-character limit matches EmployeeNumber in Employees, because this
                    // column and AdminUnitHeadPropertyId together form the foreign key to an
                    // employee's two-part key.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // The head carries its own property id instead of reusing the unit's
                    // PropertyId. So the head's foreign key does not force the employee into the
                    // same property as the unit. Both head columns are nullable, and a unit may
                    // have no head.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // The database default of true applies when an insert leaves the value to the
                    // store, so such a row starts active. The same IsActive pattern with default
                    // true recurs on positions, grades, competencies, pairings and roles.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Nullable, so a unit may be a root with no parent. When it is set, the parent
                    // must be a unit of the same property, because the foreign key below pairs it
                    // with PropertyId.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    // PropertyId leads the key. So the parent link and every admin-unit reference
                    // elsewhere (pairings, rules, role attachments) is a (PropertyId, AdminUnitId)
                    // pair.
                    b.HasKey("PropertyId", "AdminUnitId");

                    // Covers the two head columns in the same order as the foreign key to
                    // Employees. A lookup of the units an employee heads can use this index.
                    b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }, "IX_AdminUnitHead");

                    // Index over the self-referencing parent key. Its leading PropertyId makes it
                    // usable for finding all child units of one parent within a property.
                    b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }, "IX_ParentAdminUnit");

                    b.ToTable("AdminUnits");
                });

            // Links a position to an admin unit within one property. The three-part key allows
            // each unit-position pairing once. Employees reference this row as a whole, so an
            // employee's unit and position must form a pairing recorded here.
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

                    // The key already starts with PropertyId and AdminUnitId. This second index
                    // covers the other direction, finding the units that hold a given position,
                    // and it matches the foreign key to Positions.
                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("AdminUnitPositions");
                });

            // Lookup tables such as this one use the generic property names ID, Name and
            // NameAlternate. These map to table-specific column names and are pinned to column
            // order 0, 1, 2, so the id comes first when the table is created. The id is not
            // combined with PropertyId, so every property shares one set of methods.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("MethodId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("MethodName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("MethodNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("AppraisalMethods");
                });

            // Same lookup shape as appraisal methods, with names up to 30 characters. Forms
            // reference it by its single-column id TypeId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("TypeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnName("TypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnName("TypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("AppraisalTypes");
                });

            // Another shared lookup, with names up to 20 characters. PropertyPreferences
            // references it, and falls back to the database default id 1 when its row is inserted
            // without one.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.WeighingMethod", b =>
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

                    b.ToTable("WeighingMethods");
                });

            // Clusters are keyed by ClusterId alone and sit above properties. Each cluster belongs
            // to a company through the required CompanyId. Properties, roles and users all carry a
            // ClusterId that points here.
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

                    // Logo, photo and signature keys in this model are nullable strings of up to
                    // 512 characters. The tables store only the key text, never image bytes.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    // HasDatabaseName fixes the index name as IX_Company instead of leaving it to
                    // naming conventions. The same pattern names the other single-column indexes
                    // below.
                    b.HasIndex("CompanyId")
                        .HasDatabaseName("IX_Company");

                    b.ToTable("Clusters");
                });

            // One row per cluster. ClusterId is both the key and the foreign key to Clusters, so a
            // cluster has at most one preferences row, and deleting the cluster deletes it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // Both language codes are up to three characters, matching the key of
                    // SystemLanguages. This alternate code is nullable; the default code below is
                    // required.
                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // When a row is inserted without a default language, the database supplies
                    // ENG. That value must exist as a LanguageCode in SystemLanguages, or the
                    // foreign key declared later rejects the insert.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(3)")
                        .HasMaxLength(3)
                        .HasDefaultValue("ENG");

                    // Defaults to false in the database when the insert leaves it unset.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    b.HasIndex("AlternateLanguageCode")
                        .HasDatabaseName("IX_AlternateLanguage");

                    b.HasIndex("DefaultLanguageCode")
                        .HasDatabaseName("IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences");
                });

            // Languages are keyed by their code string itself rather than a numeric id, so
            // ClusterPreferences holds the code directly. UICultureCode is required and limited to
            // two characters.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Defaults to false when no value is given at insert.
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

                    // Required and at most two characters. It is separate from the
                    // up-to-three-character LanguageCode key, so the two codes need not match.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages");
                });

            // Companies sit above clusters and are keyed by CompanyId alone. The three-character
            // code and the 80-character name are required; the alternate name is optional.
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

                    b.ToTable("Companies");
                });

            // Competencies are per property, with a required 80-character name and an optional
            // 250-character description. Their proficiency levels hang off them through
            // (PropertyId, CompetencyId).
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

                    // Optional free text of up to 250 characters. Nothing else in the model refers
                    // to it.
                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // The key pair (PropertyId, CompetencyId) is what CompetencyProficiencyLevels
                    // uses to reach its competency.
                    b.HasKey("PropertyId", "CompetencyId");

                    b.ToTable("Competencies");
                });

            // The four-part key places each indicator under one competency and one proficiency
            // level. HasColumnOrder keeps the four key columns first, and in key order, when the
            // table is created. The first three columns double as the foreign key to
            // CompetencyProficiencyLevels.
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

                    // Defaults to false in the database when the insert does not set it.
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

                    // decimal(19,4) keeps four digits after the point and fifteen before it. A
                    // weight of one third is held as 0.3333, and anything finer than 0.0001 does
                    // not fit the column's scale.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators");
                });

            // Ties a competency to one of its property's proficiency levels and stores the score
            // needed to pass. PassingScoreScaleId and PassingScore together name a row in
            // RatingScaleScores. Example: with PropertyId 5, PassingScoreScaleId 2 and
            // PassingScore 3, the row (5, 2, 3) must exist there. So the passing score is always
            // one of the defined scores of a scale in the same property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // Defaults to true when the insert leaves it to the database.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore is a plain score value rather than an id. It is meaningful only
                    // together with PassingScoreScaleId, as the third column of the score
                    // reference.
                    b.Property<int>("PassingScore")
                        .HasColumnType("int");

                    // This is the column Up renames from RatingScaleId. The target model knows
                    // only the new name, and the index and foreign key below already use it.
                    b.Property<int>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // Covers (PropertyId, ProficiencyLevelId), the same columns as the foreign key
                    // to ProficiencyLevels. Looking up competencies by level can use it.
                    b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }, "IX_ProficiencyLevel");

                    // Matches the three-column foreign key to RatingScaleScores column for column
                    // and in the same order.
                    b.HasIndex(new[] { "PropertyId", "PassingScoreScaleId", "PassingScore" }, "IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels");
                });

            // A rule is numbered within its property and carries six optional references: admin
            // unit, grade collection, grade, position collection, position and position state. All
            // but the position state are composite foreign keys with PropertyId, so any reference
            // that is set must exist in the rule's own property. SQL Server skips a composite
            // foreign key check when any of its columns is null, so a null reference is never
            // checked.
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

                    // Defaults to true when the insert leaves it to the database.
                    b.Property<bool>("HasEqualWeightCompetencies")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int?>("PositionCollectionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionId")
                        .HasColumnType("int");

                    // PositionStates is a shared lookup with a single-column key, so unlike the
                    // other references this one is not paired with PropertyId.
                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");

                    // Required and outside the key. RuleId remains what other tables use to reach
                    // the rule.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // A single-column index, because the position state reference has no
                    // PropertyId part.
                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    // Each composite reference gets its own (PropertyId, column) index. Names such
                    // as IX_Position, IX_Grade and IX_AdminUnit also appear on other tables, which
                    // SQL Server allows because index names are scoped to their table.
                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }, "IX_GradeSystemCollection");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }, "IX_PositionSystemCollection");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("CompetencyRules");
                });

            // Outcomes belong to a rule through (PropertyId, RuleId) and are numbered by
            // RuleOutcomeId within it. Each outcome names a competency at a proficiency level, and
            // that pair must match an existing CompetencyProficiencyLevels row of the same
            // property.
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

                    // Both must-pass flags default to false when an insert leaves them unset.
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

                    // Same decimal(19,4) shape as indicator weights: four places after the point.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // Matches the three-column foreign key to CompetencyProficiencyLevels.
                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }, "IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes");
                });

            // Employees are keyed by property and a six-character employee number. The key is
            // (int, nvarchar(6)), so every reference to an employee (an admin-unit head, a user)
            // carries both parts. The employee's unit, position and grade are plain ints here, and
            // the relationships further down restrict which combinations are allowed.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // No IsRequired call appears, yet the value is required, because it belongs to
                    // the primary key and SQL Server key columns cannot be null.
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Of the four name parts, only the first and the fourth are required, each up
                    // to 20 characters. Every alternate form is optional.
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

                    // Mapped to SQL date, so only the calendar day of the DateTime is stored and
                    // any time of day is lost.
                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

                    // A nullable string of up to 15 characters. The model puts no format rule on
                    // it, so any text within that length is accepted.
                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // The key pair is what Users and AdminUnits carry as their two-column employee
                    // reference.
                    b.HasKey("PropertyId", "EmployeeNumber");

                    // State lookups have single-column keys, so these two indexes cover just the
                    // one id column each.
                    b.HasIndex("EmployeeStateId")
                        .HasDatabaseName("IX_EmployeeState");

                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    // IX_AdminUnitPosition and IX_PositionGrade mirror the two three-column
                    // foreign keys below. PositionId appears in both, so one position value must
                    // fit the unit pairing and the grade pairing at the same time.
                    b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }, "IX_AdminUnitPosition");

                    b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }, "IX_PositionGrade");

                    b.ToTable("Employees");
                });

            // Shared lookup with the ID, Name, NameAlternate shape and names up to 15 characters.
            // Employees reference it through the required EmployeeStateId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("EmployeeStateId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("EmployeeStateName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("EmployeeStateNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("EmployeeStates");
                });

            // Forms are per property and typed by a shared appraisal type. Sections hang off a
            // form through (PropertyId, FormId).
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // AppraisalTypes is a shared lookup, so this reference is a single column and
                    // is indexed on its own.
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

                    b.HasIndex("AppraisalTypeId")
                        .HasDatabaseName("IX_AppraisalType");

                    b.ToTable("Forms");
                });

            // Sections are keyed under their form. Each picks an appraisal method from the shared
            // lookup, and its questions reach it through the three-part key (PropertyId, FormId,
            // SectionId).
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

                    // SectionNumber is a required int outside the key, so a section keeps its
                    // SectionId even if the number changes.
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

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("FormSections");
                });

            // Places one of the property's questions into a form section. The four-part key allows
            // a given question once per section. AllowNotes, which Up drops, does not appear here.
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

                    // Required, and kept outside the key like SectionNumber, so renumbering does
                    // not change the row's identity.
                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                    // Lets lookups by question reach every section that uses it. It also matches
                    // the two-column foreign key to Questions.
                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.ToTable("FormSectionQuestions");
                });

            // Grades are per property, with IsActive defaulting to true. Positions, employees,
            // rules and grade collections all reference them through (PropertyId, GradeId).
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

                    b.ToTable("Grades");
                });

            // Positions are per property, with IsActive defaulting to true. The grades a position
            // allows are listed in PositionGrades, and its unit assignments in AdminUnitPositions.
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

                    b.ToTable("Positions");
                });

            // Lists which grades a position may hold. The three-part key allows each pairing once,
            // and employees must point at one of these rows.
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

                    // The key starts with PropertyId and PositionId, so this index serves the
                    // reverse lookup, positions by grade, and the foreign key to Grades.
                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.ToTable("PositionGrades");
                });

            // Shared lookup referenced by employees (required) and competency rules (optional)
            // through its single-column id.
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

                    b.ToTable("PositionStates");
                });

            // Levels are per property and carry a LevelNumber outside the key. Their Color value
            // object lives in this same table, as set up in the relationship part below.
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

                    // Required, but not part of the key. LevelId is what competency levels
                    // reference.
                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "LevelId");

                    b.ToTable("ProficiencyLevels");
                });

            // Properties belong to a cluster and are keyed by PropertyId alone. That id leads the
            // composite key of most other tables in this model.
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

                    // Required, and at most two characters. PropertyCode allows three, so the two
                    // values are separate fields with their own limits.
                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("PropertyId");

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Properties");
                });

            // One row per property, keyed and linked by PropertyId. CompetencyRatingScaleId pairs
            // with PropertyId to reference RatingScales, so the chosen scale must belong to the
            // same property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // A required int with no database default, so every insert must provide it.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    // Optional, up to 100 characters. The model places no rule on what the text
                    // contains.
                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // The database supplies 1 when the insert leaves this unset. That id must
                    // exist in WeighingMethods for the foreign key below to accept the row.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("WeighingMethodId")
                        .HasDatabaseName("IX_WeighingMethod");

                    // Matches the two-column foreign key to RatingScales.
                    b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }, "IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences");
                });

            // Questions are per property, with required text of up to 150 characters. Each chooses
            // a method from the shared AppraisalMethods lookup.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    // Nullable, so a question may set no maximum answer length.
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

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("Questions");
                });

            // Shared lookup with the ID, Name, NameAlternate shape and names up to 20 characters.
            // Rating scales may reference it.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.EmojiSet", b =>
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

                    b.ToTable("EmojiSets");
                });

            // Rating scales are per property and typed by a shared RatingScaleType. A scale's
            // individual scores live in RatingScaleScores, and its optional numeric settings in
            // the owned NumericScale columns of this same table.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    // Both are nullable: a scale may name no emoji set and store no count of
                    // scores.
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

                    b.HasIndex("EmojiSetId")
                        .HasDatabaseName("IX_EmojiSet");

                    b.HasIndex("RatingScaleTypeId")
                        .HasDatabaseName("IX_RatingScaleType");

                    b.ToTable("RatingScales");
                });

            // One row per score value on a scale, keyed by (PropertyId, RatingScaleId, Score).
            // Example: a scale with scores 1 to 5 has five rows, (p, s, 1) through (p, s, 5). A
            // passing score in CompetencyProficiencyLevels must match one of them.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    // The score value itself is the third key part, so a value can appear only
                    // once on a given scale.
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

                    b.ToTable("RatingScaleScores");
                });

            // Shared lookup with names up to 20 characters. Every rating scale requires one of its
            // ids.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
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

                    b.ToTable("RatingScaleTypes");
                });

            // Roles belong to a cluster and are keyed by RoleId alone. They reach properties
            // through RoleProperties, and admin units through RoleAdminUnits.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // nvarchar(max) with no length limit; it is the only unbounded text column in
                    // this model.
                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // A nullable string of up to 200 characters. Nothing in the model constrains
                    // its content.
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

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Roles");
                });

            // Attaches admin units to a role within one property. (RoleId, PropertyId) must name a
            // RoleProperties row, and (PropertyId, AdminUnitId) an admin unit. So the unit must
            // belong to a property already attached to the role.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // The three-part key allows each role, property and unit combination once.
                    b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.ToTable("RoleAdminUnits");
                });

            // Attaches a property to a role. Its two-part key is the target of both RoleAdminUnits
            // and UserRoles.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("RoleId", "PropertyId");

                    b.HasIndex("PropertyId")
                        .HasDatabaseName("IX_Property");

                    b.ToTable("RoleProperties");
                });

            // Named collections per property, typed by the shared SystemCollectionType lookup.
            // Grade members and position members are listed in the two tables that follow.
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

                    // Indexes the type id, which is a single column because the type lookup is
                    // shared across properties.
                    b.HasIndex("CollectionTypeID")
                        .HasDatabaseName("IX_SystemCollectionType");

                    b.ToTable("SystemCollections");
                });

            // Lists the grades in a collection. The three-part key allows a grade once per
            // collection, and both the collection and the grade come from the same property.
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

                    b.ToTable("SystemCollectionGrades");
                });

            // Lists the positions in a collection. Its foreign key to Positions is the one whose
            // constraint name Up changes.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionPosition", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    // The key starts with PropertyId and CollectionId, and the separate
                    // IX_Position index covers lookups by position.
                    b.HasKey("PropertyId", "CollectionId", "PositionId");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("SystemCollectionPositions");
                });

            // Shared lookup whose id column is named CollectionTypeID. SystemCollections uses that
            // same spelling for its reference column.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("CollectionTypeID")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("CollectionTypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("CollectionTypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("SystemCollectionTypes");
                });

            // Users are keyed by UserId and belong to a cluster. LoginId is required and limited
            // to 20 characters. Scope and type come from shared lookups; the scope is optional and
            // the type is required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // The optional employee link is EmployeeNumber plus EmployeePropertyId. Both
                    // are nullable, so a user need not be an employee.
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

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.HasIndex("UserScopeId")
                        .HasDatabaseName("IX_UserScope");

                    b.HasIndex("UserTypeId")
                        .HasDatabaseName("IX_UserType");

                    // Matches the two-column foreign key to Employees in key order.
                    b.HasIndex(new[] { "EmployeePropertyId", "EmployeeNumber" }, "IX_Employee");

                    b.ToTable("Users");
                });

            // Gives a user a role in a property and is keyed by all three ids. (RoleId,
            // PropertyId) must name an existing RoleProperties row, so a user can only hold a role
            // in a property already attached to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // Both dates are SQL date columns and drop any time of day. StartDate is
                    // required, and EndDate may be null.
                    b.Property<DateTime?>("EndDate")
                        .HasColumnType("date");

                    b.Property<DateTime>("StartDate")
                        .HasColumnType("date");

                    b.HasKey("UserId", "RoleId", "PropertyId");

                    b.HasIndex(new[] { "RoleId", "PropertyId" }, "IX_RoleProperty");

                    b.ToTable("UserRoles");
                });

            // Shared lookup whose id column is ScopeID. Users reference it optionally.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserScope", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("ScopeID")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("ScopeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("ScopeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("UserScopes");
                });

            // Shared lookup whose id column is UserTypeId. Every user must reference one.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("UserTypeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("UserTypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("UserTypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("UserTypes");
                });

            // From here each entity is revisited to declare its relationships. The null argument
            // gives the dependent side no navigation. Both admin-unit relations use NoAction, so
            // SQL Server refuses to delete an employee who heads a unit, or a unit that still has
            // child units.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                    // The parent key reuses the unit's own PropertyId, which keeps a parent and
                    // its children in the same property.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // NestedSet is an owned value stored in the AdminUnits row itself. Its two key
                    // properties are the owner's key under other names, and LeftExtent, NodeLevel
                    // and RightExtent become columns of that same row.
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

                            // The owned key mirrors the owner's key, so each admin unit has
                            // exactly one set of these three values.
                            b1.HasKey("AdminUnitPropertyId", "AdminUnitId");

                            b1.ToTable("AdminUnits");

                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // Marked required, so the three NestedSet columns are non-nullable and every
                    // admin unit row must hold all three.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            // Both links cascade: deleting an admin unit or a position deletes its pairings.
            // Employees reference these pairings with NoAction, so that delete fails while any
            // employee still holds the pairing.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    // Cascades from Positions just as the unit link cascades from AdminUnits. A
                    // pairing therefore lives only as long as both its unit and its position.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            // A required NoAction link, so a company cannot be deleted while any cluster still
            // belongs to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Clusters_Companies");
                });

            // The cluster link is one-to-one and cascades. Both language links use NoAction, so a
            // language in use by any cluster cannot be deleted. The alternate language link has no
            // IsRequired, matching its nullable column.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_Clusters");

                    // Required, because DefaultLanguageCode is non-nullable and defaults to ENG.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                });

            // NoAction here means a property cannot be deleted while it still has competencies.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Competencies_Properties");
                });

            // Indicators depend on a competency's proficiency level through their first three key
            // columns. With NoAction, a level that still has indicators cannot be deleted until
            // they are removed.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

            // Three required NoAction links. The competency link names the Indicators collection's
            // owner side via CompetencyProficiencyLevels, and the other two check the level and
            // the passing score.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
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

                    // Uses the renamed PassingScoreScaleId as its middle column. Deleting a score
                    // that any competency level uses as its passing score is refused.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            // All seven references use NoAction. Only the property link is required; the others
            // sit on nullable columns and carry no IsRequired.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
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

                    // Like the other composite references below, this one reuses the rule's
                    // PropertyId. So a rule can only target units, collections, grades and
                    // positions of its own property.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_AdminUnits");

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

            // Cascades from the rule, so deleting a rule deletes its outcomes. The link to
            // competency levels is NoAction, so a level named by an outcome cannot be deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    // Three columns, the competency plus its level, matching the key of
                    // CompetencyProficiencyLevels.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            // Four required references, all NoAction: employee state, position state, the
            // unit-position pairing and the position-grade pairing. Example: an employee with
            // PropertyId 1, AdminUnitId 4, PositionId 7 and GradeId 2 needs AdminUnitPositions row
            // (1, 4, 7) and PositionGrades row (1, 7, 2).
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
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

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_AdminUnitPositions");

                    // Shares PropertyId and PositionId with the pairing reference above. The grade
                    // must therefore be allowed for the very position the employee holds in the
                    // unit.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionGrades");
                });

            // Both links are required and NoAction. An appraisal type, or a property, that forms
            // still use cannot be deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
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

            // Sections need an appraisal method and a parent form, both through NoAction links.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_AppraisalMethods");

                    // NoAction instead of cascade, so a form cannot be deleted while it has
                    // sections. Its sections, and their questions, must be removed first.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_Forms");
                });

            // Both links are NoAction. A question placed in any section cannot be deleted, and
            // neither can a section that still holds questions.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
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

            // Of the tables that reference Properties directly, only PropertyPreferences cascades.
            // All the others, grades included, use NoAction, so a property cannot be deleted while
            // any of them still has rows for it.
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

            // Cascades from both sides: deleting a grade or a position removes its pairings. That
            // delete still fails while an employee references the pairing.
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

            // A required NoAction link, so a property's levels block its deletion.
            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // Color is an owned value mapped into the ProficiencyLevels row. Its HexCode
                    // property is stored in a column named Color, up to seven characters.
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

                    // Required, so every proficiency level row must hold a Color value.
                    b.Navigation("Color")
                        .IsRequired();
                });

            // Required and NoAction: a cluster with properties cannot be deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Properties_Clusters");
                });

            // The one-to-one link to Property cascades, so deleting a property's row also deletes
            // its preferences. PropertyId is at once the key, the link to Property and the first
            // column of the rating scale reference.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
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

                    // NoAction, so the rating scale a property's preferences point to cannot be
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            // Both links are required and NoAction, like the form section links to the same method
            // lookup.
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

            // The emoji set link is optional and matches the nullable EmojiSetId. The property and
            // type links are required. All three use NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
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

                    // Owned numeric settings stored in the RatingScales row. Column names differ
                    // from property names: LabelAnchorsFrom is stored as AnchorLabelFrom, and
                    // LabelAnchorsTo as AnchorLabelTo.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {
                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            // Anchor labels are optional strings of up to 20 characters.
                            // RangeFrom, RangeTo and StepSize below are nullable ints.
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

                    // Unlike NestedSet and Color, this navigation is not marked required, and
                    // every one of its columns is nullable.
                    b.Navigation("NumericScale");
                });

            // Scores reference both their property and their scale with NoAction. A scale cannot
            // be deleted while it still has scores.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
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

            // Required and NoAction: a cluster with roles cannot be deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Roles_Clusters");
                });

            // Deleting an admin unit removes its role attachments through the cascade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                    // NoAction, so a role-property pair cannot be deleted while admin units are
                    // still attached to it.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                });

            // Both links are NoAction. A role or a property cannot be deleted while a
            // RoleProperties row pairs them.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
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

            // The type link and the property link are both required and NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollection", b =>
                {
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

            // Cascades from the collection, so deleting a collection removes its member rows. The
            // grade link is NoAction, so a grade listed in any collection cannot be deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionGrade", b =>
                {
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

            // Cascades from the collection. The position link below carries the constraint name
            // that Up introduces.
            modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionPosition", b =>
                {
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

            // Four references: cluster and type are required, while scope and employee are
            // optional and sit on nullable columns. All use NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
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

                    // Two-column link to the employee key. With either column null, SQL Server
                    // does not check it.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("EmployeePropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_Employees");
                });

            // Cascades from the user, so deleting a user removes their role assignments.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_Users");

                    // NoAction, so a role-property pair that any user holds cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_RoleProperties");
                });

            // The closing blocks name the principal-side navigations that the relationships above
            // passed to WithMany or WithOne. For example, AdminUnitPositions matches the name
            // given at the AdminUnitPosition link.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Navigation("FormSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Navigation("FormSectionQuestions");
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Navigation("RoleProperties");
                });

            // RoleAdminUnits is the collection on a role-property pair that holds its attached
            // admin units. It matches the WithMany name in the RoleAdminUnit relationship.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Navigation("RoleAdminUnits");
                });
#pragma warning restore 612, 618
        }
    }
}
