/*
 * Makes the Competencies.CategoryId column non-nullable, and makes it nullable again on rollback,
 * as an Entity Framework Core migration for SQL Server. Up and Down each issue one AlterColumn on
 * that table and nothing else. BuildTargetModel rebuilds the whole relational model as it stands
 * once Up has run. It names entities by string rather than by CLR type. It works in three passes:
 * first every entity's columns, keys and indexes, then foreign keys and owned value objects, then
 * the navigations that finish the relationships. Many tables have a PropertyId in their keys, and
 * the composite foreign keys between them reuse it, so related rows must share that PropertyId.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.WelleRio.Infrastructure;
using Sky.WelleRio.Infrastructure.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <summary>
    /// DbContext binds the migration to the context type it names, so the migration tools apply it
    /// only for that context. The Migration attribute's identifier sets where it falls among the
    /// context's other migrations. That identifier is also the row EF Core writes to the migrations
    /// history table once Up succeeds.
    /// </summary>
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241009091106_AddCategoryToCompetencyNotNull")]
    public class AddCategoryToCompetencyNotNull : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Turns CategoryId from nullable int into non-nullable int. The SQL Server migration
            // generator uses the supplied default when nullability is tightened. It first sets
            // every CategoryId that is NULL to 0, then alters the column to NOT NULL, then adds 0
            // as the column default. For example, a row with PropertyId 4, CompetencyId 12 and
            // CategoryId NULL leaves Up with CategoryId 0. oldNullable true describes the column's
            // state before the change.
            migrationBuilder.AlterColumn<int>(
                name: "CategoryId",
                table: "Competencies",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by making CategoryId nullable again. No defaultValue is passed and
            // oldNullable is left at false, which matches the state Up leaves behind. Values
            // already present are kept as they are. A row that Up moved from NULL to 0 still holds
            // 0 after Down, so rolling back does not bring its NULL back.
            migrationBuilder.AlterColumn<int>(
                name: "CategoryId",
                table: "Competencies",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Target model for this migration; EF Core reads it as the migration's TargetModel.
            // The identifier-length annotation of 128 matches SQL Server's limit for object names,
            // which bounds the key, index and constraint names declared below.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Sets IDENTITY as the model-wide SQL Server value-generation strategy. No integer key
            // below is marked ValueGeneratedOnAdd or given an identity column. So in this model
            // those key values are stored as inserted, not produced by the database.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // First pass begins: each Entity block here lists only scalar properties, the primary
            // key, indexes and the table. Foreign keys for the same entities are added in a later
            // block that names the same entity string, and EF Core merges the two.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // AdminUnitHeadNumber is nvarchar(6), the same type as
                    // Employee.EmployeeNumber. Together with AdminUnitHeadPropertyId it can form
                    // the two-column foreign key to Employees that is declared further down.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // Nullable, like AdminUnitHeadNumber, so an admin unit can exist without a
                    // head. Both columns must be set for the head reference to be checked.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd with HasDefaultValue(true) makes EF Core leave IsActive
                    // out of an INSERT while the property still holds its CLR default. The
                    // database default of true is then stored.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Nullable parent reference. A row with ParentAdminUnitId NULL has no parent
                    // in the self-referencing relationship set up in the second pass.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    // Composite key: AdminUnitId values only need to be unique within one
                    // PropertyId. So (1, 10) and (2, 10) are two distinct admin units.
                    b.HasKey("PropertyId", "AdminUnitId");

                    // Index on the same two columns as the head foreign key. It serves lookups
                    // from an employee to the admin units that employee heads.
                    b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }, "IX_AdminUnitHead");

                    // Pairs PropertyId with ParentAdminUnitId, matching the self-referencing
                    // foreign key, so finding a unit's children uses this index.
                    b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }, "IX_ParentAdminUnit");

                    // A null schema leaves the table in the connection's default schema instead of
                    // a named one.
                    b.ToTable("AdminUnits", (string)null);
                });

            // Join table between admin units and positions. One row means a position exists in a
            // given admin unit of a given property.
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

                    // Three-column key: a position can appear in an admin unit only once.
                    // Employees later reference exactly this triple.
                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    // Supports the foreign key to Positions on (PropertyId, PositionId). The
                    // primary key leads with AdminUnitId after PropertyId, so it cannot serve that
                    // lookup.
                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // Appraisal rows are keyed per property. They point at an employee, a form, a request,
            // a state and up to two users, all wired in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    // The date column type stores no time of day, so any time part in the DateTime
                    // is not kept.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // decimal(19,1) keeps one digit after the point; a computed overall score of
                    // 3.46 is stored as 3.5. Null means no overall score is stored.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // Nullable, unlike AppraiserUserId. An appraisal may have no reviewer, and the
                    // reviewer foreign key is optional.
                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // Composite key (PropertyId, AppraisalId). Sections and answers extend this
                    // key with further columns.
                    b.HasKey("PropertyId", "AppraisalId");

                    // The user ids have no PropertyId prefix because Users is keyed by UserId
                    // alone, so these indexes are single-column.
                    b.HasIndex(new[] { "AppraiserUserId" }, "IX_AppraiserUser");

                    b.HasIndex(new[] { "ReviewerUserId" }, "IX_ReviewerUser");

                    b.HasIndex(new[] { "StateId" }, "IX_AppraisalState");

                    // Matches the (PropertyId, EmployeeNumber) foreign key to Employees, whose key
                    // is a string employee number within a property.
                    b.HasIndex(new[] { "PropertyId", "EmployeeNumber" }, "IX_Employee");

                    b.HasIndex(new[] { "PropertyId", "FormId" }, "IX_Form");

                    b.HasIndex(new[] { "PropertyId", "RequestId" }, "IX_AppraisalRequest");

                    b.ToTable("Appraisals", (string)null);
                });

            // One row per answered behavioural indicator within an appraisal section. The key
            // carries the section and the full indicator path, and the rating is held in Score.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<int>("IndicatorId")
                        .HasColumnType("int");

                    // IndicatorNumber is a plain column, not part of the key. It can differ from
                    // IndicatorId and is free to change without touching the row's identity.
                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // Default false with ValueGeneratedOnAdd: EF Core omits IsNA on insert while
                    // it is false, and the database stores false.
                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Score and ScoreScaleId are both nullable. The rating-scale foreign key that
                    // uses them is only enforced once both are non-null.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // Four decimal places here against two on CompetencyIndicators.Weight. A
                    // weight of 0.3333 is kept in full here, but the indicator table can hold only
                    // 0.33.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    // Six-column key: per property, appraisal and section, each (competency,
                    // proficiency level, indicator) combination can be answered once.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    // Covers (PropertyId, ScoreScaleId, Score), the same column order as the
                    // foreign key to RatingScaleScores.
                    b.HasIndex(new[] { "PropertyId", "ScoreScaleId", "Score" }, "IX_RatingScaleScore");

                    // Covers the four columns of the CompetencyIndicators key, in that key's
                    // order, for the foreign key declared later.
                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" }, "IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
                });

            // Entity with a single int key and no PropertyId, so its rows are not scoped to a
            // property. Its CLR properties ID, Name and NameAlternate are renamed to
            // table-specific column names.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    // The CLR property ID is stored in a column named MethodId; queries and
                    // foreign keys in SQL see MethodId.
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("MethodId");

                    // HasColumnOrder(1) and (2) only affect column placement when the table is
                    // created; they do not reorder an existing table.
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

            // Essay-style answers: one row per question in an appraisal section. The free text is
            // held in nvarchar(max), so it has no length limit at this level.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    b.Property<string>("EssayAnswer")
                        .HasColumnType("nvarchar(max)");

                    // Unlike AppraisalIndicatorAnswers.IsNA, this flag has no database default or
                    // ValueGeneratedOnAdd, so EF Core always writes the value the entity holds.
                    b.Property<bool>("IsNA")
                        .HasColumnType("bit");

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    // A question can be answered once per section of an appraisal. The same
                    // QuestionId may still appear in other sections.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.ToTable("AppraisalQuestionAnswers", (string)null);
                });

            // An appraisal request records who asked, when and why. Appraisals refer back to it
            // through (PropertyId, RequestId).
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // Required and at most 50 characters: a longer reason is rejected by the
                    // column, not truncated by this mapping.
                    b.Property<string>("RequestReason")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("RequestedByUserId")
                        .HasColumnType("int");

                    // The datetime type keeps date and time, unlike the date columns used for
                    // DueDate and JoiningDate.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    b.HasKey("PropertyId", "RequestId");

                    b.HasIndex(new[] { "RequestedByUserId" }, "IX_RequestedByUser");

                    b.ToTable("AppraisalRequests", (string)null);
                });

            // Section of an appraisal, keyed by SectionNumber within the appraisal. Indicator and
            // question answers both hang off this three-column key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    // Nullable, so a section that was never modified can leave it empty.
                    b.Property<DateTime?>("LastModifiedOn")
                        .HasColumnType("datetime");

                    b.Property<string>("SectionTitle")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("SectionTitleAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                    // AppraisalMethodId is indexed alone because AppraisalMethods has no
                    // PropertyId in its key.
                    b.HasIndex(new[] { "AppraisalMethodId" }, "IX_AppraisalMethod");

                    b.ToTable("AppraisalSections", (string)null);
                });

            // Appraisal states keyed by StateId only, with no property scope. IsFinalState is a
            // plain flag column with no database default.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
                {
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    b.Property<bool>("IsFinalState")
                        .HasColumnType("bit");

                    b.Property<string>("StateName")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<string>("StateNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.HasKey("StateId");

                    b.ToTable("AppraisalStates", (string)null);
                });

            // Same ID/Name/NameAlternate shape as AppraisalMethod, here mapped to TypeId, TypeName
            // and TypeNameAlternate with 30-character names.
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

            // Same renamed three-column shape; Property preferences refer to it through
            // WeighingMethodId.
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

            // Clusters sit above properties and below companies. CompanyId is a required foreign
            // key declared in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // ClusterCode is capped at five characters; no uniqueness index is declared on
                    // it in this model.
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

                    // The 512-character key columns on Clusters, Employees and Properties all
                    // share this size; the model stores only the key text.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    b.HasIndex(new[] { "CompanyId" }, "IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // One-to-one preferences row for a cluster. Its key ClusterId is also its foreign key
            // to Clusters.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // Optional language reference, checked against SystemLanguages only when not
                    // null.
                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required, with a database default of "ENG" applied when EF Core sends no
                    // value on insert. Because of the foreign key to SystemLanguages, that default
                    // only works if SystemLanguages has a matching row.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)")
                        .HasDefaultValue("ENG");

                    // Defaults to false through the database when the property still holds false
                    // on insert.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    b.HasIndex(new[] { "AlternateLanguageCode" }, "IX_AlternateLanguage");

                    b.HasIndex(new[] { "DefaultLanguageCode" }, "IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // Keyed by a string code of up to three characters. ClusterPreferences uses this key
            // for both its default and alternate language codes.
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

                    // Required and limited to two characters, separate from the three-character
                    // LanguageCode key.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Companies are the top level, keyed by CompanyId alone; Clusters refer to them.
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

            // Competency rows are keyed per property. CategoryId has to name a category in the
            // same property through the composite foreign key declared later.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    // Non-nullable int here, matching the column state Up produces; before this
                    // migration the column accepted NULL.
                    b.Property<int>("CategoryId")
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

                    // Competency key (PropertyId, CompetencyId), which proficiency levels, rule
                    // outcomes and indicator answers all extend.
                    b.HasKey("PropertyId", "CompetencyId");

                    // Index on the same columns as the category foreign key, serving lookups of
                    // competencies by category.
                    b.HasIndex(new[] { "PropertyId", "CategoryId" }, "IX_CompetencyCategory");

                    b.ToTable("Competencies", (string)null);
                });

            // Categories are keyed per property. Competencies reference them through (PropertyId,
            // CategoryId).
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CategoryId")
                        .HasColumnType("int");

                    b.Property<string>("CategoryName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("CategoryNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Required int with no default. Any sort order has to come from the value
                    // written, as the column has no uniqueness rule.
                    b.Property<int>("CategoryOrder")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CategoryId");

                    b.ToTable("CompetencyCategories", (string)null);
                });

            // Indicator rows sit under a competency's proficiency level. HasColumnOrder 0 to 3
            // fixes the four key columns first when the table is created.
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

                    // When the entity holds false on insert, EF Core omits the column and the
                    // database stores false.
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

                    // Two decimal places; a weight of 12.345 is stored as 12.35 or rejected
                    // depending on how the value reaches SQL Server, so values should be rounded
                    // before saving.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    // Four-column key that AppraisalIndicatorAnswers references in full.
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // Links a competency to a proficiency level within a property and sets the passing
            // score for that pairing.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // The database default of true applies when EF Core omits the column, which it
                    // does while the property still holds false.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore and PassingScoreScaleId are both required and together must
                    // name an existing RatingScaleScores row, per the foreign key declared later.
                    b.Property<int>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }, "IX_ProficiencyLevel");

                    // Index in the same column order as the passing-score foreign key (PropertyId,
                    // PassingScoreScaleId, PassingScore).
                    b.HasIndex(new[] { "PropertyId", "PassingScoreScaleId", "PassingScore" }, "IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // Rules are keyed per property. Every targeting column other than PropertyId is
            // nullable, so a rule may set any mix of admin unit, grade, grade collection,
            // position, position collection and position state.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    // Each nullable id here is paired with PropertyId in its foreign key. When the
                    // id is NULL, SQL Server skips the check on that composite key.
                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeCollectionId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeId")
                        .HasColumnType("int");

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

                    // RuleNumber is an ordinary int column, separate from the RuleId key, with no
                    // uniqueness index here.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // PositionStates has no PropertyId, so this index is single-column, unlike the
                    // other rule indexes that lead with PropertyId.
                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }, "IX_GradeCollection");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }, "IX_PositionCollection");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("CompetencyRules", (string)null);
                });

            // Outcome rows belong to one rule through (PropertyId, RuleId) and are numbered by
            // RuleOutcomeId within it.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int>("RuleOutcomeId")
                        .HasColumnType("int");

                    // CompetencyId and ProficiencyLevelId are not part of the key. Together with
                    // PropertyId they must match a CompetencyProficiencyLevels row.
                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    // Both pass flags default to false in the database when EF Core omits them on
                    // insert.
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
                        .HasColumnType("decimal(19,2)");

                    // Three-column key; deleting the parent rule removes these rows through the
                    // cascade declared later.
                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }, "IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // Employees are keyed by a string employee number within a property. The row also
            // carries admin unit, position, grade, user and two state references.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // No IsRequired call is needed because key columns are always non-nullable.
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Of the four name parts, only EmployeeName1 and EmployeeName4 are required;
                    // parts 2 and 3 and all alternate forms may be NULL.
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

                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // PositionId is used by two composite foreign keys, one with AdminUnitId and
                    // one with GradeId, so it must satisfy both.
                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    // The string key (PropertyId, EmployeeNumber) is what Appraisals and
                    // AdminUnits reference.
                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex(new[] { "EmployeeStateId" }, "IX_EmployeeState");

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "UserId" }, "IX_User");

                    // The two composite indexes mirror the foreign keys to AdminUnitPositions and
                    // PositionGrades.
                    b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }, "IX_AdminUnitPosition");

                    b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }, "IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            // Renamed ID/Name/NameAlternate shape with 15-character names;
            // Employees.EmployeeStateId references its ID column.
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

            // Forms are keyed per property and tied to an appraisal type. FormSections and
            // FormSectionQuestions extend this key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // AppraisalTypes has no PropertyId, so this reference and its index use
                    // AppraisalTypeId alone.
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

            // Form sections are keyed by SectionId. SectionNumber is a separate column, unlike
            // AppraisalSections, where SectionNumber is part of the key.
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

            // Puts a question into a form section. The key allows each question once per section,
            // and QuestionNumber is a free column.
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

                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.ToTable("FormSectionQuestions", (string)null);
                });

            // Grades are keyed per property; IsActive defaults to true through the database when
            // omitted on insert.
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

            // Named group of grades per property. Its membership lives in GradeCollectionItems.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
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

                    b.HasKey("PropertyId", "CollectionId");

                    b.ToTable("GradeCollections", (string)null);
                });

            // Membership row: a grade belongs to a collection at most once, and both must share
            // the row's PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId", "GradeId");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.ToTable("GradeCollectionItems", (string)null);
                });

            // Positions are keyed per property. They join to admin units through
            // AdminUnitPositions and to grades through PositionGrades.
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

            // Named group of positions per property, parallel to GradeCollections.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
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

                    b.HasKey("PropertyId", "CollectionId");

                    b.ToTable("PositionCollections", (string)null);
                });

            // Membership row with the same shape as GradeCollectionItems, using PositionId instead
            // of GradeId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId", "PositionId");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("PositionCollectionItems", (string)null);
                });

            // Allowed grades for a position within a property. Employees reference this triple, so
            // an employee's grade must be listed for the employee's position.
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

            // Renamed three-column shape. It is referenced by Employees.PositionStateId and the
            // nullable CompetencyRules.PositionStateId.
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

            // Proficiency levels are keyed per property by LevelId; their colour is an owned value
            // mapped later into this same table.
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

                    // LevelNumber is separate from LevelId and carries no index or uniqueness rule
                    // here.
                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "LevelId");

                    b.ToTable("ProficiencyLevels", (string)null);
                });

            // Properties belong to a cluster. PropertyId is the single-column key that most
            // per-property tables pair with their own ids.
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

                    // PropertySymbol is required and capped at five characters, alongside the
                    // three-character PropertyCode.
                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "ClusterId" }, "IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            // One-to-one preferences row for a property, keyed and linked by PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // DefaultPageSize has no database default, so EF Core writes whatever int the
                    // entity holds, including 0.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // When the entity holds 0, EF Core omits the column and the database stores 1.
                    // That value must exist in WeighingMethods because of
                    // FK_PropertyPreferences_WeighingMethods.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "WeighingMethodId" }, "IX_WeighingMethod");

                    // Mirrors the optional foreign key to RatingScales, which keeps the rating
                    // scale within the same property.
                    b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }, "IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // Questions are keyed per property and tied to an appraisal method that has no
            // property scope.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    // Nullable, so a question can leave its answer length unbounded at this level;
                    // answers themselves are nvarchar(max).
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

            // Renamed three-column shape; RatingScales.EmojiSetId optionally references it.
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

            // Rating scales are keyed per property. The optional numeric settings are an owned
            // value stored in this table, and the allowed scores live in RatingScaleScores.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    // Nullable count with no check tying it to the number of RatingScaleScores
                    // rows.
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

            // The score value itself is the last key column, so each scale lists each score once.
            // Answers and passing scores refer to (PropertyId, RatingScaleId, Score).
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

            // Renamed three-column shape; RatingScales.RatingScaleTypeId is a required reference
            // to it.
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

            // Roles are keyed by RoleId and belong to a cluster, not a property. They reach
            // properties through RoleProperties.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // MenuRights is an optional string of up to 200 characters; the model gives it
                    // no further structure.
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

            // Limits a role's assignment in a property to specific admin units. The shared
            // PropertyId ties the admin unit to the same property as the role assignment.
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

            // Assigns a role to a property. UserRoles and RoleAdminUnits both hang off this
            // (RoleId, PropertyId) pair.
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

            // Users are keyed by UserId and belong to a cluster. UserScopeId is optional while
            // UserTypeId is required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // LoginId is required and capped at 20 characters; no unique index on it is
                    // declared here.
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

                    b.ToTable("Users", (string)null);
                });

            // Grants a user a role in a property. The key permits one row per user, role and
            // property, and each row carries a required date period.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("UserId", "RoleId", "PropertyId");

                    // Covers (RoleId, PropertyId), the foreign key columns pointing at
                    // RoleProperties.
                    b.HasIndex(new[] { "RoleId", "PropertyId" }, "IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
                });

            // Renamed three-column shape whose key column is ScopeID, spelled with a capital D
            // unlike the other renamed id columns.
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

            // Renamed three-column shape; Users.UserTypeId is a required reference to it.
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

            // Second pass begins: these blocks add foreign keys and owned types to entities
            // already declared. HasOne(..., null) means the dependent has no navigation back to
            // the principal.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // Optional head reference: the dependent columns are nullable and no
                    // IsRequired is set. If either column is NULL, SQL Server does not check the
                    // constraint, so (3, NULL) passes.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                    // Self-reference on (PropertyId, ParentAdminUnitId), so a parent must be in
                    // the same property as its child. NoAction makes SQL Server refuse to delete a
                    // unit that still has children.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // NestedSet is an owned value object stored in the AdminUnits table itself
                    // instead of in a table of its own.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NestedSet", "NestedSet", b1 =>
                        {

                            // These shadow key properties are the owned type's key and point back
                            // at the owner. Because the table is shared, they map onto the owner's
                            // key columns.
                            b1.Property<int>("AdminUnitPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("AdminUnitId")
                                .HasColumnType("int");

                            // The explicit column name keeps the plain name LeftExtent instead of
                            // the default owned-column form NestedSet_LeftExtent; NodeLevel and
                            // RightExtent work the same way.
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

                            // The owned type's foreign key is its own key, which makes the
                            // relationship one-to-one with the AdminUnit row.
                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // Required navigation: every AdminUnit must carry a NestedSet. Its int columns
                    // stay non-nullable instead of being widened to NULL as an optional owned
                    // type's would be.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // Deleting an admin unit cascades to its AdminUnitPositions rows. The whole
                    // delete still fails if an Employees row references one of them, since that
                    // foreign key is NoAction.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    // Position deletes cascade the same way. AdminUnitPositions can therefore lose
                    // rows from either parent, and the Employees reference blocks both in the same
                    // way.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    // Required appraiser. NoAction means a user who is still someone's appraiser
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisal_Users_AppraiserUserId");

                    // Optional reviewer with no IsRequired, matching the nullable ReviewerUserId
                    // column.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_Users_ReviewerUserId");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_AppraisalStates");

                    // The employee reference reuses the appraisal's PropertyId, so an appraisal
                    // can only name an employee of its own property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_Employees");

                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_Forms");

                    // Also reuses PropertyId: the request and the appraisal must belong to the
                    // same property.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RequestId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_AppraisalRequests");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    // Ties each indicator answer to an AppraisalSections row by the three shared
                    // columns. The WithMany name is the collection the section exposes.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");

                    // Optional reference: the score is checked against the scale's listed scores
                    // only when both ScoreScaleId and Score are non-null.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores");

                    // The answered indicator must exist under the same property, competency and
                    // proficiency level named in the answer's own key.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    // Question answers must reference a question of the same property.
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalQuestionAnswers_Questions");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalQuestionAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections");
                });

            // Requests hang directly off Properties and Users, with no cascades; deleting either
            // fails while requests refer to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalRequests_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("RequestedByUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalRequests_Users");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // Single-column reference, since AppraisalMethods carries no PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods");

                    // NoAction: deleting an appraisal that still has sections is refused, and so
                    // is deleting a section that still has answers, as those foreign keys are
                    // NoAction too.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalSections_Appraisals");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // Required company link; with NoAction a company that still has clusters
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Clusters_Companies");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    // Optional: with AlternateLanguageCode NULL there is nothing to check.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // WithOne makes this one-to-one, and the dependent key ClusterId is also the
                    // foreign key. Deleting a cluster cascades to its preferences row, but other
                    // NoAction references to the cluster still block the delete.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_Clusters");

                    // Required reference using DefaultLanguageCode, whose database default also
                    // has to resolve here.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    // Each competency belongs to an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Competencies_Properties");

                    // Required foreign key on (PropertyId, CategoryId), which now matches the
                    // non-nullable CategoryId produced by Up. A competency's category must belong
                    // to the same property as the competency.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyCategory", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CategoryId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Competencies_CompetencyCategories");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    // Categories belong to an existing property; NoAction blocks deleting a
                    // property that still has categories.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyCategories_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // Indicators belong to a competency's proficiency level through the first
                    // three of their four key columns; the parent exposes them as Indicators.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // Parent competency link, exposed on Competency as
                    // CompetencyProficiencyLevels.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    // The proficiency level must be defined for the same property.
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // Required, unlike the answer score link: every proficiency level row must
                    // name a listed score of a rating scale in its own property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // Optional position-state filter, checked only when PositionStateId is
                    // non-null.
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

                    // Each optional filter shares the rule's PropertyId, so a rule can only target
                    // admin units, grades, positions and collections of its own property. Any
                    // filter left NULL is not checked.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_GradeCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_PositionCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    // Deleting a rule cascades to its outcomes, exposed on the rule as
                    // CompetencyRuleOutcomes.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    // NoAction: a competency proficiency level that any rule outcome still uses
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    // Both state references are required and single-column, since the state tables
                    // carry no PropertyId.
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

                    // Required user link: each employee row points at one Users row, and that user
                    // cannot be deleted while it does.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_Users");

                    // The employee's admin unit and position must form an existing
                    // AdminUnitPositions row in the same property. With unit 7 and position 3, row
                    // (PropertyId, 7, 3) must exist.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_AdminUnitPositions");

                    // The same PositionId must also pair with the employee's GradeId in
                    // PositionGrades, so the grade must be allowed for that position.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // Required appraisal type, single-column because AppraisalTypes is not scoped
                    // by property.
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

                    // Sections belong to a form of the same property and are exposed on Form as
                    // FormSections; NoAction blocks deleting a form that has sections.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_Forms");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSectionQuestions_Questions");

                    // The section link uses the full three-column FormSections key, and the
                    // question link shares PropertyId, keeping both within one property.
                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSectionQuestions_FormSections");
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_GradeCollections_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    // Deleting a grade collection cascades to its membership rows. Deleting a
                    // grade still in some collection is refused by the NoAction link below.
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany("GradeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_GradeCollectionItems_GradeCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_GradeCollectionItems_Grades");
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PositionCollections_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany("PositionCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PositionCollectionItems_PositionCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PositionCollectionItems_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    // PositionGrades cascades from both Grade and Position, so deleting either
                    // removes the pairings. Employees referencing a removed pairing block the
                    // delete.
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
                    // Levels belong to an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // Color is an owned value stored in the ProficiencyLevels table, keyed by
                    // shadow properties that point back at the owner's two key columns.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {

                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");

                            // HexCode is required, limited to seven characters, and stored in a
                            // column named Color instead of Color_HexCode.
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

                    // Required navigation: every proficiency level must carry a Color, so the
                    // Color column stays non-nullable.
                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // Properties belong to an existing cluster; NoAction blocks deleting a cluster
                    // that still has properties.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Properties_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // One-to-one with Property through the shared PropertyId, and deleting a
                    // property cascades to its preferences row.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    // Required reference whose column has a database default of 1, as set in the
                    // first pass.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // Optional scale reference. When CompetencyRatingScaleId is NULL it is not
                    // checked; when set, the scale must belong to the same property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    // Questions need an appraisal method and a property; both links are NoAction.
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
                    // Optional emoji set link, checked only when EmojiSetId is non-null.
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

                    // NumericScale is an optional owned value in the RatingScales table. All its
                    // columns are nullable, and when every one of them is NULL, EF Core loads
                    // NumericScale as null.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {

                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            // The property LabelAnchorsFrom is stored as AnchorLabelFrom, with the
                            // words swapped, and LabelAnchorsTo likewise as AnchorLabelTo.
                            b1.Property<string>("LabelAnchorsFrom")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelFrom");

                            b1.Property<string>("LabelAnchorsTo")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelTo");

                            // RangeFrom, RangeTo and StepSize are nullable ints with no check
                            // constraint relating them to each other.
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

                    // No IsRequired here, unlike NestedSet, Color and DatePeriod, which is why the
                    // owned columns may all be NULL.
                    b.Navigation("NumericScale");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    // Scores are tied both to the property and to a scale of that property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    // The scale exposes its scores as RatingScaleScores. NoAction blocks deleting
                    // a scale that still lists scores.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    // Roles belong to an existing cluster.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Roles_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    // Deleting an admin unit cascades to the role restrictions that name it.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                    // Deleting a role assignment cascades here too. Because the PropertyId column
                    // is shared with the admin-unit link, the restricted unit must be in the
                    // property the role is assigned to.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // NoAction: a property still assigned to some role cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Properties");

                    // Deleting a role cascades to its RoleProperties rows and, through them, to
                    // their RoleAdminUnits and UserRoles rows.
                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Roles");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    // Each user must belong to an existing cluster and have a user type.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Users_Clusters");

                    // Optional scope, checked only when UserScopeId is non-null.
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
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    // Deleting a user cascades to that user's role grants.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_Users");

                    // A grant must name an existing RoleProperties pair, so a user can only
                    // receive a role in a property the role is assigned to.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_RoleProperties");

                    // DatePeriod is an owned value in the UserRoles table, keyed by shadow
                    // properties that mirror the three-column UserRoles key.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NullableDatePeriod", "DatePeriod", b1 =>
                        {

                            b1.Property<int>("UserRoleUserId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRoleRoleId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRolePropertyId")
                                .HasColumnType("int");

                            // EndDate is nullable, so a grant can be open-ended. StartDate is
                            // required; both are stored as date without a time part.
                            b1.Property<DateTime?>("EndDate")
                                .HasColumnType("date")
                                .HasColumnName("EndDate");

                            b1.Property<DateTime>("StartDate")
                                .HasColumnType("date")
                                .HasColumnName("StartDate");

                            b1.HasKey("UserRoleUserId", "UserRoleRoleId", "UserRolePropertyId");

                            b1.ToTable("UserRoles");

                            b1.WithOwner()
                                .HasForeignKey("UserRoleUserId", "UserRoleRoleId", "UserRolePropertyId");
                        });

                    // Required navigation: every user role grant must carry a DatePeriod, so
                    // StartDate stays NOT NULL.
                    b.Navigation("DatePeriod")
                        .IsRequired();
                });

            // Third pass: these blocks only register the principal-side navigations already named
            // in the WithMany and WithOne calls above; they add no columns or constraints.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Navigation("AdminUnitPositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Navigation("AppraisalSections");
                });

            // A section exposes both answer collections, one per answer table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Navigation("AppraisalIndicatorAnswers");

                    b.Navigation("AppraisalQuestionAnswers");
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.Navigation("GradeCollectionItems");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.Navigation("PositionCollectionItems");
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

            // RoleProperty is principal for both RoleAdminUnits and UserRoles, so it exposes both
            // navigations.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Navigation("RoleAdminUnits");

                    b.Navigation("UserRoles");
                });
#pragma warning restore 612, 618
        }
    }
}
