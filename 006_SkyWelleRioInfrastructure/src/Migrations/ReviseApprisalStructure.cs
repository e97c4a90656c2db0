/*
 * Describes one EF Core migration for SQL Server. Up drops the two foreign keys that tie
 * Appraisals.AppraiserUserId and Appraisals.ReviewerUserId to Users and adds them back, on the
 * same columns, under the names FK_Appraisal_Users_AppraiserUserId and
 * FK_Appraisal_Users_ReviewerUserId. Between those steps it makes Employees.UserId NOT NULL with a
 * default of 0. Down runs the same steps in reverse order and restores the earlier names and the
 * nullable column. BuildTargetModel records the whole model as it stands after Up, which EF Core
 * exposes as this migration's TargetModel. That model declares columns, keys and indexes first,
 * then relationships and owned values, then collection navigations, because each stage refers to
 * names that the stage before it set up.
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
    [Migration("20240911064141_ReviseApprisalStructure")]
    public partial class ReviseApprisalStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A foreign key cannot be renamed in place here, so it is dropped and added again
            // under the new name. Until the AddForeignKey below runs, Appraisals.AppraiserUserId
            // is not checked against Users.
            migrationBuilder.DropForeignKey(
                name: "FK_Appraisal_AppraiserUsers",
                table: "Appraisals");

            // Both old constraints are removed before either new one is created. Down mirrors this
            // drop-then-add pairing step for step.
            migrationBuilder.DropForeignKey(
                name: "FK_Appraisal_ReviewerUsers",
                table: "Appraisals");

            // Changes Employees.UserId from nullable to NOT NULL and gives the column a database
            // default of 0 for inserts that leave it out. The CLR type stays int on both sides;
            // only nullability and the default change. This brings the column in line with the
            // required FK_Employees_Users declared in the target model below.
            migrationBuilder.AlterColumn<int>(
                name: "UserId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Re-creates the appraiser link under the name the target model uses. No onDelete is
            // passed, so the constraint takes ReferentialAction.NoAction, matching
            // DeleteBehavior.NoAction in the model. The database therefore refuses to delete a
            // user who is still the appraiser on any appraisal.
            migrationBuilder.AddForeignKey(
                name: "FK_Appraisal_Users_AppraiserUserId",
                table: "Appraisals",
                column: "AppraiserUserId",
                principalTable: "Users",
                principalColumn: "UserId");

            // Re-creates the reviewer link in the same way. ReviewerUserId is nullable, so an
            // appraisal with no reviewer passes the constraint. Only a non-NULL value has to exist
            // as a Users.UserId.
            migrationBuilder.AddForeignKey(
                name: "FK_Appraisal_Users_ReviewerUserId",
                table: "Appraisals",
                column: "ReviewerUserId",
                principalTable: "Users",
                principalColumn: "UserId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes Up from the end backwards. The constraints Up created go first, so the
            // older names can be added back at the end on the same columns.
            migrationBuilder.DropForeignKey(
                name: "FK_Appraisal_Users_AppraiserUserId",
                table: "Appraisals");

            // Removes the reviewer constraint that Up created, leaving ReviewerUserId briefly
            // unchecked until the older constraint is restored below.
            migrationBuilder.DropForeignKey(
                name: "FK_Appraisal_Users_ReviewerUserId",
                table: "Appraisals");

            // Lets Employees.UserId hold NULL again. No defaultValue is given, so the column is
            // left without the default of 0 that Up attached. Values already stored, including any
            // 0 written through that default, stay as they are.
            migrationBuilder.AlterColumn<int>(
                name: "UserId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Restores the appraiser constraint under its earlier name, again with no delete
            // action passed and so with NoAction.
            migrationBuilder.AddForeignKey(
                name: "FK_Appraisal_AppraiserUsers",
                table: "Appraisals",
                column: "AppraiserUserId",
                principalTable: "Users",
                principalColumn: "UserId");

            // Restores the reviewer constraint under its earlier name. After this step the
            // Appraisals and Employees parts of the schema are as they were before Up ran.
            migrationBuilder.AddForeignKey(
                name: "FK_Appraisal_ReviewerUsers",
                table: "Appraisals",
                column: "ReviewerUserId",
                principalTable: "Users",
                principalColumn: "UserId");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // ProductVersion records the EF Core version this model was written against.
            // MaxIdentifierLength 128 matches SQL Server's identifier limit, so EF Core shortens
            // any key, index or constraint name it derives that would be longer.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Sets identity columns as the model-wide value generation strategy. It only takes
            // effect for properties marked as generated on add without another default. None of
            // the key properties below carries ValueGeneratedOnAdd, so their key values come from
            // whoever inserts the row.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Admin units are keyed by PropertyId plus AdminUnitId, so the same AdminUnitId may
            // appear once under each PropertyId. Every entity here is named by its full type name
            // as a string. This first block covers only columns, keys and indexes; the unit's
            // relationships and its owned NestedSet are configured further down.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // Has the same size as Employees.EmployeeNumber, nvarchar(6), because together
                    // with AdminUnitHeadPropertyId it forms the foreign key to Employees declared
                    // below.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // Nullable, like AdminUnitHeadNumber, so a unit need not name a head. SQL
                    // Server checks a composite foreign key only when none of its columns is NULL.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    // IsRequired makes AdminUnitName NOT NULL. The Alternate column next to it has
                    // the same length but may be NULL. This required name plus optional alternate
                    // pairing recurs on most named tables below.
                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd together with HasDefaultValue(true) gives the column a
                    // database default. An insert that leaves IsActive out stores true, and EF
                    // Core reads the stored value back after the insert.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Paired with the row's own PropertyId, this column points at another
                    // AdminUnits row, so a parent unit must sit under the same PropertyId. A NULL
                    // value leaves the reference unchecked.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    // Any foreign key that points at admin units must list its columns in this
                    // order, PropertyId then AdminUnitId. AdminUnitPositions, CompetencyRules and
                    // RoleAdminUnits do so below.
                    b.HasKey("PropertyId", "AdminUnitId");

                    // Indexes the two head columns in the same order as the head foreign key. SQL
                    // Server only needs index names to be unique within one table, which is why
                    // names such as IX_Position and IX_User recur on other tables.
                    b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }, "IX_AdminUnitHead");

                    // Supports lookups of a unit's children by (PropertyId, ParentAdminUnitId),
                    // the same columns as the self-referencing foreign key.
                    b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }, "IX_ParentAdminUnit");

                    // Passing null as the schema keeps the table in the connection's default
                    // schema; every ToTable call in this model does the same.
                    b.ToTable("AdminUnits", (string)null);
                });

            // Links positions to admin units. The key (PropertyId, AdminUnitId, PositionId) lets
            // each position appear once per unit. Employees later reference this same triple, so
            // an employee's unit and position must form a pair listed here.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    // Defaults to true in the database when an insert leaves the column out, as
                    // with the other IsActive columns in this model.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    // The primary key cannot serve lookups by position alone, because PositionId
                    // is its last column. IX_Position covers (PropertyId, PositionId) for the
                    // foreign key to Positions.
                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // Each appraisal belongs to one PropertyId. It reaches its employee, form and request
            // through composite keys that reuse that PropertyId, so all three must sit under the
            // same PropertyId as the appraisal.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    // AppraiserUserId is a non-nullable int while ReviewerUserId below is int?.
                    // The two foreign keys that Up re-creates follow this: the appraiser is
                    // required and the reviewer is optional.
                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    // The SQL Server date type stores no time of day, so any time part a DueDate
                    // carries is not kept.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    // Required and six characters long so it matches Employees.EmployeeNumber in
                    // the (PropertyId, EmployeeNumber) foreign key.
                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // decimal(19,1) keeps one digit after the point and up to 18 before it, for
                    // example 87.5. The column allows NULL, so an appraisal row needs no overall
                    // score.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    // AppraisalStates is not keyed by PropertyId, so the foreign key from StateId
                    // uses this single column.
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // Appraisal ids are unique only within a PropertyId. Sections, and through
                    // them answers, carry both parts of this key.
                    b.HasKey("PropertyId", "AppraisalId");

                    // IX_Appraiser and IX_Reviewer index the two user columns whose constraints Up
                    // renames. The index names themselves are not touched by this migration.
                    b.HasIndex(new[] { "AppraiserUserId" }, "IX_Appraiser");

                    b.HasIndex(new[] { "ReviewerUserId" }, "IX_Reviewer");

                    // Indexes StateId alone, matching the single-column foreign key to
                    // AppraisalStates.
                    b.HasIndex(new[] { "StateId" }, "IX_AppraisalState");

                    // These three composite indexes match, column for column, the composite
                    // foreign keys to Employees, Forms and AppraisalRequests declared below.
                    b.HasIndex(new[] { "PropertyId", "EmployeeNumber" }, "IX_Employee");

                    b.HasIndex(new[] { "PropertyId", "FormId" }, "IX_Form");

                    b.HasIndex(new[] { "PropertyId", "RequestId" }, "IX_AppraisalRequest");

                    b.ToTable("Appraisals", (string)null);
                });

            // One row per indicator answered in an appraisal section. The six-part key lets an
            // indicator, identified by competency, proficiency level and indicator id, be answered
            // once in each section of an appraisal. The same indicator may still appear again in
            // another section.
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

                    // AcceptNAAnswer, IndicatorNumber and Weight share their names with columns of
                    // CompetencyIndicators. The schema does not tie their values to that table.
                    b.Property<bool>("AcceptNAAnswer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Score and ScoreScaleId are both nullable. Together with PropertyId they form
                    // the foreign key to RatingScaleScores, so while either is NULL no score is
                    // checked.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // decimal(19,4) keeps four digits after the point and up to 15 before it, for
                    // example 0.3333. CompetencyIndicators.Weight is decimal(19,2), so this column
                    // allows two more decimal places than that one.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    // Key order is PropertyId, AppraisalId, SectionNumber, then the three parts
                    // that identify the indicator. Its first three columns are the section key and
                    // its last four, with PropertyId, are the indicator key.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    // IX_AppraisalSection matches the three-column foreign key to
                    // AppraisalSections. It covers the same leading columns as the primary key.
                    b.HasIndex(new[] { "PropertyId", "AppraisalId", "SectionNumber" }, "IX_AppraisalSection");

                    // IX_RatingScaleScore lists PropertyId, ScoreScaleId, Score in the same order
                    // as the RatingScaleScores key, so the index lines up with the foreign key to
                    // that table.
                    b.HasIndex(new[] { "PropertyId", "ScoreScaleId", "Score" }, "IX_RatingScaleScore");

                    // Matches the four-column foreign key to CompetencyIndicators. The primary key
                    // cannot serve that lookup because AppraisalId and SectionNumber come between
                    // PropertyId and CompetencyId.
                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" }, "IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
                });

            // A lookup table keyed by a single MethodId and not scoped by PropertyId. Its CLR
            // properties are named ID, Name and NameAlternate, the same names the other lookups
            // below use. HasColumnName gives each table its own column names.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    // HasColumnOrder sets where the column is placed when the table is created. EF
                    // Core does not reorder columns of an existing table.
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("MethodId");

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

                    // MethodId is the key but is not marked as generated, so each id is supplied
                    // by whatever inserts the row. FormSections and Questions refer to it.
                    b.HasKey("ID");

                    b.ToTable("AppraisalMethods", (string)null);
                });

            // Holds one essay answer per question per appraisal section. A second answer to the
            // same question in the same section is a duplicate-key error.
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

                    // nvarchar(max) puts no length limit on EssayAnswer in the database.
                    // Questions.AnswerMaximumCharactersCount is a separate column, and the schema
                    // does not link the two.
                    b.Property<string>("EssayAnswer")
                        .HasColumnType("nvarchar(max)");

                    // QuestionNumber is an ordinary column, not part of the key, so the key alone
                    // does not stop two answers in one section from sharing a number.
                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    // Matches the (PropertyId, QuestionId) foreign key to Questions.
                    // IX_AppraisalSection below matches the one to AppraisalSections.
                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.HasIndex(new[] { "PropertyId", "AppraisalId", "SectionNumber" }, "IX_AppraisalSection");

                    b.ToTable("AppraisalQuestionAnswers", (string)null);
                });

            // Requests are keyed per PropertyId. Appraisals refer to them through (PropertyId,
            // RequestId), so a request serves only appraisals under its own PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // RequestReason is required and capped at 50 characters.
                    b.Property<string>("RequestReason")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Refers to Users.UserId, a single-column key, so this key does not tie the
                    // requesting user to the request's PropertyId.
                    b.Property<int>("RequestedByUserId")
                        .HasColumnType("int");

                    // datetime keeps the time of day, unlike the date columns elsewhere. SQL
                    // Server rounds its fractional seconds to steps of about 3 milliseconds.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    b.HasKey("PropertyId", "RequestId");

                    // IX_User indexes RequestedByUserId for the foreign key to Users.
                    b.HasIndex(new[] { "RequestedByUserId" }, "IX_User");

                    b.ToTable("AppraisalRequests", (string)null);
                });

            // Sections hang under an appraisal through the first two key parts, and SectionNumber
            // tells them apart. For example, sections 1 and 2 of appraisal 10 under PropertyId 3
            // have keys (3, 10, 1) and (3, 10, 2).
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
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

                    // Both answer tables point at this three-part key, so their foreign keys carry
                    // SectionNumber rather than a separate section id.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                    b.ToTable("AppraisalSections", (string)null);
                });

            // A lookup of appraisal states keyed by StateId alone and shared by all PropertyIds.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
                {
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // IsFinalState has no database default, unlike the IsActive flags, so every
                    // insert carries the value the entity holds.
                    b.Property<bool>("IsFinalState")
                        .HasColumnType("bit");

                    b.Property<string>("StateName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("StateNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("StateId");

                    b.ToTable("AppraisalStates", (string)null);
                });

            // Built the same way as AppraisalMethod: properties ID, Name and NameAlternate map to
            // TypeId, TypeName and TypeNameAlternate, with names capped at 30 characters. Forms
            // refer to it.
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
                        .HasColumnName("TypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnName("TypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("AppraisalTypes", (string)null);
                });

            // Lookup of weighing methods, mapped like the other ID/Name/NameAlternate lookups.
            // PropertyPreferences.WeighingMethodId refers to it with a database default of 1.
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

            // Clusters sit under companies through CompanyId and are referenced in turn by
            // Properties, Roles and Users. Their key is the single ClusterId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // ClusterCode is required and limited to five characters.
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

                    // LogoKey holds up to 512 characters, the same size used for
                    // Properties.LogoKey and for the PhotoKey and SignatureKey columns of
                    // Employees.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    // IX_Company backs the foreign key from CompanyId to Companies.
                    b.HasIndex(new[] { "CompanyId" }, "IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // ClusterId is both the key and the foreign key, which makes this a one-to-one
            // extension of Cluster. That relationship is declared below with cascade delete.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // AlternateLanguageCode is optional. When set, it must match a
                    // SystemLanguages.LanguageCode through the optional foreign key below.
                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required, with a database default of "ENG" when an insert leaves it out. The
                    // foreign key to SystemLanguages is required, so that code must exist in
                    // SystemLanguages or an insert relying on the default fails.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)")
                        .HasDefaultValue("ENG");

                    // Defaults to false in the database when an insert leaves the column out.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    // One index per language column, matching the two separate foreign keys to
                    // SystemLanguages.
                    b.HasIndex(new[] { "AlternateLanguageCode" }, "IX_AlternateLanguage");

                    b.HasIndex(new[] { "DefaultLanguageCode" }, "IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // Keyed by its three-character LanguageCode string rather than by a number, so
            // ClusterPreferences refers to languages by code.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // IsRightToLeft defaults to false in the database when an insert leaves it
                    // out.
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

                    // UICultureCode is required and limited to two characters.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Companies head the chain Company, Cluster, Property. Each link is a NoAction foreign
            // key, so a parent cannot be deleted while children reference it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Companies.Company", b =>
                {
                    b.Property<int>("CompanyId")
                        .HasColumnType("int");

                    // CompanyCode is required and limited to three characters.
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

            // Competencies belong to a PropertyId. CompetencyProficiencyLevels hang under them and
            // CompetencyIndicators under those, each level adding one key part.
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

                    // Description is optional and capped at 250 characters.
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

            // One indicator under a competency's proficiency level. HasColumnOrder 0 to 3 places
            // the four key columns first, in key order, when the table is created.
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

                    // AcceptNAAnswer defaults to false in the database when an insert leaves it
                    // out.
                    b.Property<bool>("AcceptNAAnswer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // IndicatorName is required and may be up to 250 characters, longer than most
                    // names in this model.
                    b.Property<string>("IndicatorName")
                        .IsRequired()
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // decimal(19,2) keeps two digits after the point and up to 17 before it, for
                    // example 0.25.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    // The first three key parts are the key of CompetencyProficiencyLevels, which
                    // is what the foreign key to that table uses.
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // Attaches a proficiency level to a competency. It is the middle step of the
            // Competency, level, indicator hierarchy and is also the target of rule outcomes.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // HasEqualWeightIndicators defaults to true in the database. The schema keeps
                    // no link between it and the indicator Weight values.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore and PassingScoreScaleId are both required. With PropertyId they
                    // must name an existing RatingScaleScores row; for example, scale 2 with score
                    // 3 under PropertyId 1 needs the row (1, 2, 3).
                    b.Property<int>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // IX_ProficiencyLevel and IX_PassingScore match the foreign keys to
                    // ProficiencyLevels and RatingScaleScores.
                    b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }, "IX_ProficiencyLevel");

                    b.HasIndex(new[] { "PropertyId", "PassingScoreScaleId", "PassingScore" }, "IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // A rule names optional targets in nullable columns: admin unit, grade, grade
            // collection, position, position collection and position state. Only the non-NULL ones
            // are checked against their tables.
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

                    // HasEqualWeightCompetencies defaults to true in the database. Outcome weights
                    // are stored separately in CompetencyRuleOutcomes.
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

                    // RuleNumber is a plain required int, separate from the RuleId key.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // IX_PositionState indexes PositionStateId alone because PositionStates is not
                    // scoped by PropertyId. The indexes below pair each other target column with
                    // PropertyId to match their composite foreign keys.
                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }, "IX_GradeCollection");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }, "IX_PositionCollection");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("CompetencyRules", (string)null);
                });

            // Outcomes are numbered by RuleOutcomeId within (PropertyId, RuleId) and are removed
            // with their rule by the cascade declared below.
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

                    // MustPass and MustPassPreviousLevel both default to false in the database
                    // when an insert leaves them out.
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

                    // decimal(19,2), the same precision as CompetencyIndicators.Weight.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // Matches the three-column foreign key to CompetencyProficiencyLevels, so an
                    // outcome can only name a level that is attached to that competency.
                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }, "IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // Employees are keyed by PropertyId and a six-character EmployeeNumber. Two of their
            // later foreign keys overlap on PositionId: (PropertyId, AdminUnitId, PositionId) and
            // (PropertyId, PositionId, GradeId). One PositionId must therefore fit both the admin
            // unit and the grade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // EmployeeNumber is part of the key and so NOT NULL, even without IsRequired,
                    // because key columns cannot be nullable.
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // EmployeeName1 and EmployeeName4 are required. Names 2 and 3 and every
                    // Alternate name are optional, and all are capped at 20 characters.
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

                    // EmployeeStateId and PositionStateId point at lookup tables that are not
                    // scoped by PropertyId, so their foreign keys use single columns.
                    b.Property<int>("EmployeeStateId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // Stored as date, so no time of day is kept.
                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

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

                    // Declared as a non-nullable int, the column state Up's AlterColumn produces.
                    // The required FK_Employees_Users below depends on it.
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    // Any table that references employees, such as Appraisals or AdminUnits
                    // through its head columns, must supply both parts of this key.
                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex(new[] { "EmployeeStateId" }, "IX_EmployeeState");

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    // IX_User is not unique, so the schema allows more than one employee row for
                    // the same user.
                    b.HasIndex(new[] { "UserId" }, "IX_User");

                    // IX_AdminUnitPosition and IX_PositionGrade match, column for column, the
                    // composite foreign keys to AdminUnitPositions and PositionGrades.
                    b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }, "IX_AdminUnitPosition");

                    b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }, "IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            // Employee state lookup, mapped like the other ID/Name/NameAlternate lookups, with
            // names capped at 15 characters.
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
                        .HasColumnName("EmployeeStateName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("EmployeeStateNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("EmployeeStates", (string)null);
                });

            // Forms belong to a PropertyId and an appraisal type. AppraisalTypes is not scoped by
            // PropertyId, so IX_AppraisalType indexes AppraisalTypeId alone.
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

            // Sections are keyed by SectionId within a form, while SectionNumber is an ordinary
            // column. This key alone does not stop two sections of one form from sharing a
            // SectionNumber.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("SectionId")
                        .HasColumnType("int");

                    // Each section names an AppraisalMethod through a single-column foreign key.
                    // Questions also carry an AppraisalMethodId, but the schema does not require
                    // the two to match.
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

            // Places a question in a form section. The key stops a question from appearing twice
            // in the same section, and QuestionNumber is a plain column beside it.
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

                    // The key already starts with the section's columns. IX_Question serves the
                    // foreign key to Questions, which the key cannot because QuestionId is its
                    // last part.
                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.ToTable("FormSectionQuestions", (string)null);
                });

            // Grades belong to a PropertyId and are referenced by PositionGrades,
            // GradeCollectionItems and CompetencyRules.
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

            // A named set of grades under a PropertyId. Its members are listed in
            // GradeCollectionItems.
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

            // Join rows between a grade collection and its grades. The key stops one grade from
            // being listed twice in a collection, and IX_Grade supports the lookup from the grade
            // side.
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

            // Positions belong to a PropertyId. Like the other IsActive flags, the database
            // default marks them active on insert.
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

            // A named set of positions under a PropertyId. Its members are listed in
            // PositionCollectionItems.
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

            // Join rows between a position collection and its positions, built like
            // GradeCollectionItems.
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

            // Lists which grades a position may carry. Employees reference (PropertyId,
            // PositionId, GradeId) here, so an employee's grade must be listed for their position.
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

            // Position state lookup, mapped like the other lookups. Employees require a state and
            // CompetencyRules may name one.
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

            // LevelId is the key part and LevelNumber a separate required int. The level's Color
            // value is added below as an owned type stored in this same table.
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

            // Properties sit under clusters. Most tables in this model lead their key with a
            // PropertyId that refers to this table.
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

                    // PropertySymbol is required and limited to two characters.
                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "ClusterId" }, "IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            // Keyed by PropertyId alone, which is also its foreign key to Properties, so each
            // property has at most one preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // DefaultPageSize has no database default, so every insert writes the value
                    // the entity holds.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // Defaults to 1 in the database. The foreign key to WeighingMethods is
                    // required, so a WeighingMethods row with id 1 must exist before an insert
                    // relies on that default.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "WeighingMethodId" }, "IX_WeighingMethod");

                    // Pairs the row's PropertyId with CompetencyRatingScaleId, matching the
                    // foreign key to RatingScales. The rating scale chosen must belong to the same
                    // PropertyId.
                    b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }, "IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // Questions belong to a PropertyId and name an AppraisalMethod. Form sections and
            // appraisal answers reference them through (PropertyId, QuestionId).
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    // AnswerMaximumCharactersCount is a nullable int.
                    b.Property<int?>("AnswerMaximumCharactersCount")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    // QuestionText is required and capped at 150 characters; the alternate text
                    // may be NULL.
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

            // Emoji set lookup, mapped like the other lookups. RatingScales may refer to one.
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

            // A property's rating scales carry a type, an optional emoji set and an optional
            // NumberOfScores. Their numeric settings live in the owned NumericScale value added
            // below, stored in this same table.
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

            // Because Score is part of the key, each score value appears once per scale. Answer
            // scores and passing scores elsewhere point at this triple.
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

            // Rating scale type lookup. Every rating scale must name one through a required
            // foreign key.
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

            // Roles belong to a cluster, not to a property. RoleProperties link a role to
            // properties, and admin units and user roles hang off that link.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(max)");

                    // Defaults to true in the database when an insert leaves it out.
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

            // The key (RoleId, PropertyId, AdminUnitId) begins with the RoleProperties key, so the
            // foreign key to RoleProperties uses its leading columns. IX_AdminUnit serves the
            // foreign key to AdminUnits.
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

            // Links a role to a property. UserRoles and RoleAdminUnits both reference this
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

            // Users are keyed by UserId alone and scoped to a cluster. Appraisals, appraisal
            // requests, employees and user roles all refer to this single-column key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // LoginId is required and capped at 20 characters, while UserName is optional.
                    b.Property<string>("LoginId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("UserName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // UserScopeId is nullable, so a user need not have a scope. UserTypeId below
                    // is required.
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

            // Grants a role to a user for one property. The key lets the same role be granted at
            // several properties, but only once per property. The start and end dates live in the
            // owned DatePeriod added below.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("UserId", "RoleId", "PropertyId");

                    // Matches the (RoleId, PropertyId) foreign key to RoleProperties. The primary
                    // key, which starts with UserId, cannot serve that lookup.
                    b.HasIndex(new[] { "RoleId", "PropertyId" }, "IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
                });

            // User scope lookup. Its key column is named ScopeID rather than following the other
            // lookups' "...Id" spelling.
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
                        .HasColumnName("ScopeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("ScopeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("UserScopes", (string)null);
                });

            // User type lookup. Every user must name one through a required foreign key.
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
                        .HasColumnName("UserTypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("UserTypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("UserTypes", (string)null);
                });

            // Relationships start here, once every entity's properties exist, so each
            // HasForeignKey names a property already typed above. Passing null as the navigation
            // means the dependent has no reference property to the principal.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // Uses AdminUnitHeadPropertyId rather than the unit's PropertyId, so this key
                    // alone does not require the head to sit under the unit's PropertyId. With
                    // NoAction, the database refuses to delete an employee who is still named as a
                    // unit's head.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                    // Self-reference through (PropertyId, ParentAdminUnitId). With NoAction,
                    // deleting a unit that still has child units is refused, so children must be
                    // removed or re-parented first.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // The NestedSet value is stored in the AdminUnits row itself. ToTable maps it
                    // to the owner's table, its key reuses the owner's key through the shadow
                    // properties below, and HasColumnName keeps plain column names instead of
                    // names prefixed with the navigation.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NestedSet", "NestedSet", b1 =>
                        {
                            b1.Property<int>("AdminUnitPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("AdminUnitId")
                                .HasColumnType("int");

                            // LeftExtent, NodeLevel and RightExtent are plain int columns of
                            // AdminUnits. The schema places no constraint on how their values
                            // relate.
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

                            // WithOwner binds the two shadow key properties to the owning unit's
                            // key, so there is exactly one NestedSet per admin unit.
                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // IsRequired makes the owned value mandatory, so its three int columns are NOT
                    // NULL and a loaded unit always has a NestedSet.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            // Both links cascade, so deleting an admin unit or a position removes its
            // AdminUnitPositions rows. The database still refuses the delete while an Employees
            // row references one of those rows, because that foreign key is NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // WithMany("AdminUnitPositions") names the collection on AdminUnit that the
                    // navigation block at the end configures.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    // The Positions side has no collection navigation here (WithMany is empty),
                    // but it cascades in the same way.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    // These two constraint names are the ones Up adds. IsRequired on a
                    // non-nullable AppraiserUserId means every appraisal names an existing user as
                    // appraiser.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_Users_AppraiserUserId");

                    // No IsRequired is set, because ReviewerUserId may be NULL; a NULL value is
                    // simply not checked.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_Users_ReviewerUserId");

                    // NoAction on the state link means a state still used by any appraisal cannot
                    // be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_AppraisalStates");

                    // The composite keys to Employees, Forms and AppraisalRequests all start with
                    // the appraisal's PropertyId. An appraisal under PropertyId 4 therefore cannot
                    // name an employee, form or request stored under PropertyId 7.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_Employees");

                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "FormId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_Forms");

                    // Appraisals keep their request alive: with NoAction, a request still
                    // referenced by an appraisal cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RequestId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_AppraisalRequests");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    // NoAction means a section cannot be deleted while answers remain. Removing an
                    // appraisal therefore has to go answers first, then sections, then the
                    // appraisal itself.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");

                    // Optional link. With ScoreScaleId 3 and Score 4 under PropertyId 1, the row
                    // (1, 3, 4) must exist in RatingScaleScores; if either column is NULL, nothing
                    // is checked.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores");

                    // Required four-part link to the answered indicator. With NoAction, deleting
                    // an indicator that has answers is refused.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    // An answered question cannot be deleted while answers to it remain.
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalQuestionAnswers_Questions");

                    // WithMany("AppraisalQuestionAnswers") gives AppraisalSection its second
                    // answer collection, alongside AppraisalIndicatorAnswers.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalQuestionAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    // The foreign key to Properties uses PropertyId alone, while the one to Users
                    // uses the single-column user key.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRequests_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("RequestedByUserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRequests_Users");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // Each section must belong to an existing appraisal under the same PropertyId.
                    // WithMany names the AppraisalSections collection.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalSections_Appraisals");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // A cluster needs an existing company, and a company with clusters cannot be
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Clusters_Companies");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    // Optional: no IsRequired is set, so a NULL AlternateLanguageCode passes.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // WithOne, with HasForeignKey naming ClusterPreferences, makes it the
                    // dependent side of a one-to-one with Cluster. ClusterId is also its key, so
                    // each cluster has at most one preferences row, which is deleted along with
                    // the cluster.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_ClusterPreferences_Clusters");

                    // Required, so every preferences row names an existing default language. A
                    // language still in use this way cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    // A competency needs an existing property, and a property with competencies
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Competencies_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // WithMany("Indicators") names the collection on CompetencyProficiencyLevel.
                    // With NoAction, a level with indicators cannot be deleted until they are.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // Levels hang under their competency through (PropertyId, CompetencyId). With
                    // NoAction, a competency with levels cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    // The level must be defined in ProficiencyLevels under the same PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // Required, so a passing score must always name an existing scale score under
                    // the same PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // The only target key here without PropertyId, because PositionStates is not
                    // scoped by property.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_PositionStates");

                    // Because the optional composite keys below share PropertyId with this
                    // required key to Properties, any non-NULL target is looked up under the
                    // rule's own PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Properties");

                    // Optional; a NULL AdminUnitId leaves this key unchecked. The grade,
                    // collection and position keys below behave the same way.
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
                    // Cascade means deleting a rule removes its outcomes. WithMany names the
                    // CompetencyRuleOutcomes collection.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    // Required three-part link. A proficiency level still used by an outcome
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    // Every employee must name an existing employee state.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                        .WithMany()
                        .HasForeignKey("EmployeeStateId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_EmployeeStates");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_PositionStates");

                    // Required key to Users. It relies on Employees.UserId being NOT NULL, the
                    // state Up's AlterColumn produces.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_Users");

                    // The admin unit and position pair must be listed in AdminUnitPositions. For
                    // example, an employee with AdminUnitId 5 and PositionId 9 under PropertyId 2
                    // needs the row (2, 5, 9).
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_AdminUnitPositions");

                    // The position and grade pair must be listed in PositionGrades. PositionId is
                    // shared with the key above, so the same position must satisfy both.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // AppraisalTypes is a shared lookup, so this key uses AppraisalTypeId alone.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                        .WithMany()
                        .HasForeignKey("AppraisalTypeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Forms_AppraisalTypes");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Forms_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    // Each form section must name an existing appraisal method.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSections_AppraisalMethods");

                    // WithMany("FormSections") names the collection on Form. With NoAction, a form
                    // with sections cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSections_Forms");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    // A question placed in a section cannot be deleted while it is placed there.
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSectionQuestions_Questions");

                    // Three-part link to the owning section. WithMany names the
                    // FormSectionQuestions collection.
                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSectionQuestions_FormSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    // A grade needs an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Grades_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    // A grade collection needs an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_GradeCollections_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    // Cascade: deleting a collection removes its item rows.
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany("GradeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_GradeCollectionItems_GradeCollections");

                    // NoAction: a grade still listed in some collection cannot be deleted until
                    // the item row is removed.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_GradeCollectionItems_Grades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    // A position needs an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Positions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    // A position collection needs an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PositionCollections_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    // Cascade: deleting a collection removes its item rows.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany("PositionCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PositionCollectionItems_PositionCollections");

                    // NoAction: a position still listed in some collection cannot be deleted until
                    // the item row is removed.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PositionCollectionItems_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    // Both links cascade, so deleting a grade or a position clears its
                    // PositionGrades rows. If an employee still uses the pair, the NoAction key
                    // from Employees stops the delete.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PositionGrades_Grades");

                    // WithMany("PositionGrades") names the collection on Position.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany("PositionGrades")
                        .HasForeignKey("PropertyId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PositionGrades_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    // A proficiency level needs an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // The owned Color value is stored in ProficiencyLevels as a single column
                    // named Color. Its shadow key properties reuse the level's two-part key.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");

                            // HexCode is required and capped at seven characters.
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

                    // Required, so the Color column is NOT NULL and every loaded level has a
                    // Color.
                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // A property needs an existing cluster, and a cluster with properties cannot
                    // be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Properties_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // One-to-one with Property on the shared PropertyId. Cascade means a
                    // property's preferences row is deleted along with the property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    // Required, so the WeighingMethodId default of 1 must match an existing
                    // WeighingMethods row.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // Optional composite key. A NULL CompetencyRatingScaleId is unchecked;
                    // otherwise the scale must exist under the same PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    // Questions need an existing appraisal method, and a method used by questions
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Questions_AppraisalMethods");

                    // A question needs an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Questions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    // Optional: a NULL EmojiSetId leaves this unchecked.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.EmojiSet", null)
                        .WithMany()
                        .HasForeignKey("EmojiSetId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_EmojiSets");

                    // A rating scale needs an existing property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_Properties");

                    // Every scale must name an existing rating scale type.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");

                    // Unlike NestedSet and Color, this owned value is not marked required and all
                    // its columns are nullable, so a scale may have no NumericScale. EF Core
                    // treats the value as absent when all its columns are NULL.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {
                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            // The CLR property LabelAnchorsFrom maps to the column AnchorLabelFrom
                            // (and LabelAnchorsTo to AnchorLabelTo). Raw SQL against the table
                            // must use the column names.
                            b1.Property<string>("LabelAnchorsFrom")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelFrom");

                            b1.Property<string>("LabelAnchorsTo")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelTo");

                            // RangeFrom, RangeTo and StepSize are nullable int columns with plain
                            // names. The schema places no check on how they relate.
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

                    b.Navigation("NumericScale");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    // A score also refers to Properties directly through PropertyId, next to the
                    // composite key to its scale below.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    // NoAction: a scale cannot be deleted until its scores are. A score still used
                    // by answers or passing scores cannot be deleted either.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    // A role needs an existing cluster, and a cluster with roles cannot be
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Roles_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    // Cascade: deleting an admin unit removes the role attachments that name it.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                    // Keyed on (RoleId, PropertyId), so an admin unit can only be attached to a
                    // role at a property the role is already linked to through RoleProperties.
                    // Deleting that link cascades to these rows.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // NoAction: a property still linked to a role cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RoleProperties_Properties");

                    // Cascade chain: deleting role 5 removes its RoleProperties rows, and those
                    // deletes then remove the RoleAdminUnits and UserRoles rows with RoleId 5.
                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_RoleProperties_Roles");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    // A user needs an existing cluster.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_Clusters");

                    // Optional: no IsRequired is set, matching the nullable UserScopeId.
                    b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                        .WithMany()
                        .HasForeignKey("UserScopeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_UserScopes");

                    // Required: every user must name an existing user type.
                    b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                        .WithMany()
                        .HasForeignKey("UserTypeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_UserTypes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    // Cascade: deleting a user removes that user's role grants.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_UserRoles_Users");

                    // The grant must match a RoleProperties row, so a role can only be given to a
                    // user at a property the role is linked to.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_UserRoles_RoleProperties");

                    // The DatePeriod value is stored in UserRoles. Its three shadow key properties
                    // reuse the UserRoles key.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NullableDatePeriod", "DatePeriod", b1 =>
                        {
                            b1.Property<int>("UserRoleUserId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRoleRoleId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRolePropertyId")
                                .HasColumnType("int");

                            // EndDate is nullable while StartDate below is required, and both are
                            // date columns without a time part.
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

                    // Required, so StartDate is NOT NULL and every loaded grant has a DatePeriod.
                    b.Navigation("DatePeriod")
                        .IsRequired();
                });

            // b.Navigation can only configure a navigation that a relationship has already named,
            // so these blocks come after every WithMany and WithOne above. They add no columns or
            // constraints.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // Exposes the collection named in the AdminUnitPositions relationship above.
                    b.Navigation("AdminUnitPositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    // Exposes the collection named in the AppraisalSections relationship above.
                    b.Navigation("AppraisalSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // AppraisalSection carries two collections, one for each answer table that
                    // references its three-part key.
                    b.Navigation("AppraisalIndicatorAnswers");

                    b.Navigation("AppraisalQuestionAnswers");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // The reference side of the one-to-one named in WithOne("ClusterPreferences")
                    // above.
                    b.Navigation("ClusterPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    // Exposes the collection named in the CompetencyProficiencyLevels relationship
                    // above.
                    b.Navigation("CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // Exposes the Indicators collection named in the CompetencyIndicators
                    // relationship above.
                    b.Navigation("Indicators");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // Exposes the outcomes collection, whose rows cascade with the rule.
                    b.Navigation("CompetencyRuleOutcomes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // Exposes the collection named in the FormSections relationship above.
                    b.Navigation("FormSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    // Exposes the collection named in the FormSectionQuestions relationship above.
                    b.Navigation("FormSectionQuestions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    // Exposes the collection named in the GradeCollectionItems relationship above.
                    b.Navigation("GradeCollectionItems");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    // Exposes the collection named in the PositionGrades relationship above.
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    // Exposes the collection named in the PositionCollectionItems relationship
                    // above.
                    b.Navigation("PositionCollectionItems");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // The reference side of the one-to-one named in WithOne("PropertyPreferences")
                    // above.
                    b.Navigation("PropertyPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    // Exposes the collection named in the RatingScaleScores relationship above.
                    b.Navigation("RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    // Exposes the collection named in the RoleProperties relationship above.
                    b.Navigation("RoleProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // RoleProperty carries two collections, for the admin unit attachments and the
                    // user grants that both cascade from it.
                    b.Navigation("RoleAdminUnits");

                    b.Navigation("UserRoles");
                });
#pragma warning restore 612, 618
        }
    }
}
