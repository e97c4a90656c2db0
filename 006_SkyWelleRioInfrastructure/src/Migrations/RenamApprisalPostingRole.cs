/*
 * Renames the PropertyPreferences column ApprisalPostingRoleId to AppraisalPostingRoleId, and back
 * again, and records the entity model that EF Core expects the database to match once the rename
 * has run. Up and Down are exact inverses, each a single RenameColumn on the same table, so
 * applying and then reverting leaves the schema as it was. BuildTargetModel works in three passes
 * over one model builder. The first pass gives every entity its columns, keys, indexes and table.
 * The second adds every relationship and owned value, and the third names the collection and
 * reference navigations on the principal entities. The renamed column appears in that model as a
 * PropertyPreferences property, an index and a foreign key to RoleProperties.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Sky.WelleRio.Infrastructure.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Sky.WelleRio.Infrastructure;

    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241112060455_RenamApprisalPostingRole")]
    public partial class RenamApprisalPostingRole : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renames the column in place instead of dropping and adding it, so the existing
            // values stay in their rows. On SQL Server this runs through sp_rename. The index
            // IX_RoleProperty and the foreign key FK_PropertyPreferences_RoleProperties, which
            // both use this column, keep pointing at it under its new name. The target model below
            // maps the property AppraisalPostingRoleId without HasColumnName, so the property and
            // the column must share exactly the spelling given in newName.
            migrationBuilder.RenameColumn(
                name: "ApprisalPostingRoleId",
                table: "PropertyPreferences",
                newName: "AppraisalPostingRoleId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The exact reverse of Up, with name and newName swapped. If the two names did not
            // mirror Up, reverting would look for a column that does not exist and fail. Like Up,
            // it keeps every stored value and leaves the index and foreign key attached to the
            // column.
            migrationBuilder.RenameColumn(
                name: "AppraisalPostingRoleId",
                table: "PropertyPreferences",
                newName: "ApprisalPostingRoleId");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Relational:MaxIdentifierLength of 128 is the SQL Server limit on the length of
            // table, column, index and constraint names. Every explicit index and constraint name
            // given below fits well within it. ProductVersion records the EF Core release that
            // built this model.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes SQL Server identity columns the model's default way to generate integer key
            // values. None of the key properties below is marked ValueGeneratedOnAdd, so with this
            // model no key is an identity column and EF expects each key value to be set before
            // insert. Only the properties that pair ValueGeneratedOnAdd with HasDefaultValue take
            // values from the database, and they take them through column defaults.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // The first pass starts here: columns, keys, indexes and tables, with no relationships
            // yet. Admin units are keyed by the pair (PropertyId, AdminUnitId), so the same
            // AdminUnitId can exist under two different PropertyId values. Most entities below
            // follow this pattern, with PropertyId leading a composite key, and the foreign keys
            // between them repeat PropertyId so that a row can refer only to rows under its own
            // property.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // Holds the unit head's employee number. With AdminUnitHeadPropertyId it forms
                    // a foreign key to the Employees key (PropertyId, EmployeeNumber), so its
                    // length of 6 matches Employee.EmployeeNumber. A unit with no head leaves both
                    // parts null, and SQL Server skips a foreign key check whenever any column of
                    // the key is null.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // A nullable property column for the head, separate from the non-null key
                    // column PropertyId. The head reference is not tied to the unit's own
                    // PropertyId, so the schema accepts an employee under a different property as
                    // head. If this column is null, the foreign key is not checked even when
                    // AdminUnitHeadNumber holds a value.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    // IsRequired makes the column NOT NULL, and HasMaxLength(50) with nvarchar(50)
                    // caps it at 50 characters. The same pairing recurs across the model: the main
                    // name is required, and the Alternate name is optional with the same length.
                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd with HasDefaultValue(true) gives the column a database
                    // default of 1. On insert, EF leaves the column out when the property still
                    // holds the CLR default for bool, which is false, so the database default
                    // applies. An AdminUnit added with IsActive = false is therefore stored with
                    // IsActive = 1, while true is sent as set. Updates send whatever value the
                    // property holds.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Nullable parent reference; a unit without a parent leaves it null. With
                    // PropertyId it forms the self-referencing foreign key
                    // FK_AdminUnits_AdminUnits_ParentAdminUnit. A parent must therefore be a unit
                    // under the same property, and a null here skips the check.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // Its column order matches the order of the foreign key columns to Employees,
                    // so checks on the head reference and lookups by head can seek on this index.
                    b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }, "IX_AdminUnitHead");

                    // The column order (PropertyId, ParentAdminUnitId) matches the
                    // self-referencing foreign key. Finding the children of a unit, and checking
                    // for them when a unit is deleted, can therefore seek on this index.
                    b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }, "IX_ParentAdminUnit");

                    // A null schema means the table is created in the database's default schema.
                    // Every ToTable call in this model passes either null or no schema, so all
                    // tables share one schema.
                    b.ToTable("AdminUnits", (string)null);
                });

            // A link table between admin units and positions. The key (PropertyId, AdminUnitId,
            // PositionId) allows each position at most once per unit. Employees refer to this key,
            // so an employee can hold a position only if that position has been linked to the
            // employee's admin unit.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    // The same default rule as AdminUnit.IsActive applies: an insert with false
                    // omits the column, and the row is stored with 1.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    // Supports the foreign key to Positions, whose columns (PropertyId,
                    // PositionId) are not a prefix of this table's key. The name IX_Position is
                    // used on other tables as well; SQL Server scopes index names to their table,
                    // so these names do not collide.
                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // An appraisal is keyed (PropertyId, AppraisalId). It ties together an employee, a
            // form, a request and a state under the same property. It also names an appraiser and
            // an optional reviewer from Users, which is keyed by UserId alone, so neither user is
            // bound to the appraisal's property by the schema.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    // Mapped to date, so any time part of the DateTime is dropped on save. A due
                    // date set to 10:30 on some day reads back as midnight of that day.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    // Required, up to 6 characters like the Employees key it refers to. Together
                    // with PropertyId it must name an existing employee of the same property.
                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // decimal(19,1) keeps one digit after the decimal point, so a computed score
                    // such as 3.75 cannot be stored exactly. The column is nullable, so an
                    // appraisal row can be saved before any score is set.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // The only optional user reference on an appraisal. A null reviewer skips the
                    // foreign key check to Users.
                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    // Required and not property-scoped: AppraisalStates is keyed by StateId alone.
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    b.Property<int>("Weight")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AppraisalId");

                    // One index for each foreign key column set, so that joins from users, states,
                    // employees, forms and requests, and the foreign key checks when those rows
                    // are deleted, need not scan Appraisals.
                    b.HasIndex(new[] { "AppraiserUserId" }, "IX_AppraiserUser");

                    b.HasIndex(new[] { "ReviewerUserId" }, "IX_ReviewerUser");

                    b.HasIndex(new[] { "StateId" }, "IX_AppraisalState");

                    b.HasIndex(new[] { "PropertyId", "EmployeeNumber" }, "IX_Employee");

                    b.HasIndex(new[] { "PropertyId", "FormId" }, "IX_Form");

                    b.HasIndex(new[] { "PropertyId", "RequestId" }, "IX_AppraisalRequest");

                    b.ToTable("Appraisals", (string)null);
                });

            // One answer per indicator per section of an appraisal. The six-column key includes
            // SectionNumber and the indicator's (CompetencyId, ProficiencyLevelId, IndicatorId).
            // The same indicator can therefore be answered once in each section of one appraisal,
            // and a second answer for the same section is a duplicate key.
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

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // Defaults to 0 in the database. That default equals the CLR default for bool,
                    // so leaving the column out of an insert and sending false store the same
                    // value.
                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // Free text of unbounded length; nullable, so an answer can be saved without
                    // notes.
                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Score and ScoreScaleId are both nullable, and with PropertyId they form a
                    // foreign key to RatingScaleScores (PropertyId, RatingScaleId, Score). A score
                    // is accepted only if that exact value is defined for that scale: Score 4 with
                    // ScoreScaleId 2 on property 1 needs a RatingScaleScores row (1, 2, 4).
                    // Leaving either column null skips the check.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // Four decimal places, finer than the decimal(19,2) weights on
                    // CompetencyIndicator and CompetencyRuleOutcome, so any value of those types
                    // fits here without loss.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    // Matches the score foreign key column for column, so the check against
                    // RatingScaleScores can seek on it.
                    b.HasIndex(new[] { "PropertyId", "ScoreScaleId", "Score" }, "IX_RatingScaleScore");

                    // Matches the foreign key to CompetencyIndicators, whose columns are not a
                    // prefix of this table's key.
                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" }, "IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
                });

            // A lookup entity whose CLR property names (ID, Name, NameAlternate) differ from its
            // column names. HasColumnName maps them to MethodId, MethodName and
            // MethodNameAlternate, so SQL written against the table uses those names.
            // HasColumnOrder fixes the column order only when EF creates the table and does not
            // reorder an existing one. The other lookup entities below (types, states, scopes,
            // modes, emoji sets) use the same shape.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("MethodId");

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

                    // A single-column key that is not property-scoped. Sections and questions
                    // therefore refer to an appraisal method by AppraisalMethodId alone.
                    b.HasKey("ID");

                    b.ToTable("AppraisalMethods", (string)null);
                });

            // Keyed like the indicator answers, but with QuestionId in place of the indicator
            // columns, so each question is answered once per appraisal section.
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

                    // Unbounded and nullable, so a question marked not applicable can leave it
                    // empty.
                    b.Property<string>("EssayAnswer")
                        .HasColumnType("nvarchar(max)");

                    // Unlike AppraisalIndicatorAnswer.IsNA, this flag has no database default and
                    // no ValueGeneratedOnAdd, so the value set in code is sent on every insert.
                    b.Property<bool>("IsNA")
                        .HasColumnType("bit");

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    // QuestionNumber is not part of the key, so renumbering questions leaves the
                    // key unchanged.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.ToTable("AppraisalQuestionAnswers", (string)null);
                });

            // A request groups appraisals. Each appraisal points at it through (PropertyId,
            // RequestId), and the collection navigation Appraisals on this entity is completed in
            // the last pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    b.Property<string>("RequestReason")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("RequestedByUserId")
                        .HasColumnType("int");

                    // Unlike the date columns, datetime keeps the time of day, at SQL Server's
                    // datetime resolution of about 3.33 milliseconds, so fractions of a second can
                    // come back slightly changed.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    // RequestedByUserId is not in the key, so one user can raise any number of
                    // requests.
                    b.HasKey("PropertyId", "RequestId");

                    b.HasIndex(new[] { "RequestedByUserId" }, "IX_RequestedByUser");

                    b.ToTable("AppraisalRequests", (string)null);
                });

            // Sections of one appraisal, numbered by SectionNumber within (PropertyId,
            // AppraisalId). Both answer tables point at this three-column key, so an answer can be
            // stored only for a section that already exists.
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

                    // Nullable, so a section that has never been changed can leave it empty;
                    // datetime keeps the time of day.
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

                    // Supports the foreign key to AppraisalMethods; the column is not a prefix of
                    // the key.
                    b.HasIndex(new[] { "AppraisalMethodId" }, "IX_AppraisalMethod");

                    b.ToTable("AppraisalSections", (string)null);
                });

            // Keyed by StateId alone and referenced by Appraisals.StateId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
                {
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // A plain bit with no default and no ValueGeneratedOnAdd, so it is stored
                    // exactly as set.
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

            // Referenced by PropertyPreferences.WeighingMethodId, whose database default is 1. A
            // row with WeighingMethodId 1 must exist here before a preferences row can rely on
            // that default; otherwise the insert fails the foreign key check.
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

            // A cluster belongs to one company through CompanyId. Properties, roles and users
            // refer to it by ClusterId through foreign keys declared in the second pass.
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

                    // An optional key of up to 512 characters; PhotoKey and SignatureKey elsewhere
                    // use the same size.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    b.HasIndex(new[] { "CompanyId" }, "IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // Shares its key with Cluster: ClusterId is both the primary key and the foreign key
            // of a one-to-one relationship. Each cluster therefore has at most one preferences
            // row, and deleting the cluster deletes that row through the cascade on
            // FK_ClusterPreferences_Clusters.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // Optional, and limited to 3 characters to match the SystemLanguages key it
                    // refers to; null skips that foreign key check.
                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required, with a database default of ENG that is applied when the property
                    // is null at insert, null being the CLR default for string. The column is also
                    // a foreign key to SystemLanguages, so ENG must exist there as a LanguageCode,
                    // or an insert that relies on the default is rejected.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(3)")
                        .HasMaxLength(3)
                        .HasDefaultValue("ENG");

                    // Defaults to 0, the same as the CLR default, so omitting it and sending false
                    // store the same value.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    // One index for each language foreign key, so checks on deleting a
                    // SystemLanguages row can seek instead of scanning.
                    b.HasIndex(new[] { "AlternateLanguageCode" }, "IX_AlternateLanguage");

                    b.HasIndex(new[] { "DefaultLanguageCode" }, "IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // Keyed by a string code of up to 3 characters. As a key it is NOT NULL even without
            // IsRequired, and both language columns in ClusterPreferences use the same length to
            // refer to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Defaults to 0; as with other defaults equal to the CLR default, omitting it
                    // and sending false give the same stored value.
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

                    // Required and limited to 2 characters, one fewer than LanguageCode.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Company has no foreign keys of its own. Clusters refer to it by CompanyId with
            // NoAction, so a company that still has clusters cannot be deleted.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    // Optional; with PropertyId it references CompetencyCategories. A category
                    // must therefore belong to the competency's own property, and a competency
                    // without a category leaves this column null.
                    b.Property<int?>("CategoryId")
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

                    // Default 1 with ValueGeneratedOnAdd: a new competency inserted with IsActive
                    // = false is stored as active, since false is the CLR default and is left out
                    // of the insert.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "CompetencyId");

                    // Matches the category foreign key and lets the database find the competencies
                    // of a category without a scan.
                    b.HasIndex(new[] { "PropertyId", "CategoryId" }, "IX_CompetencyCategory");

                    b.ToTable("Competencies", (string)null);
                });

            // Keyed per property like the competencies that use it.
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

                    // A required int with no default, so a category inserted without setting it
                    // gets 0.
                    b.Property<int>("CategoryOrder")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CategoryId");

                    b.ToTable("CompetencyCategories", (string)null);
                });

            // Keyed four ways: (PropertyId, CompetencyId, ProficiencyLevelId, IndicatorId).
            // HasColumnOrder places these key columns first when the table is created. The first
            // three columns are the key of CompetencyProficiencyLevels, so an indicator can exist
            // only under a proficiency level already attached to that competency.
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

                    // Defaults to 0; the same value is stored whether the column is omitted or
                    // false is sent.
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

                    // Two decimal places, so 12.5 is kept as 12.50 and a value such as 12.345
                    // cannot be stored exactly.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // Links a competency to a proficiency level under one property. The key (PropertyId,
            // CompetencyId, ProficiencyLevelId) allows each level once per competency.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // Default 1 with ValueGeneratedOnAdd: false at insert is the CLR default and
                    // is omitted, so a new row is stored with 1 whatever the code sets, and a 0
                    // can be stored only by a later update. The same holds for the IsActive column
                    // that follows.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore and PassingScoreScaleId, together with PropertyId, reference
                    // RatingScaleScores. A passing score must therefore be a defined score of the
                    // given scale, and leaving either column null leaves the level with no checked
                    // passing score.
                    b.Property<int?>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int?>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // Matches the foreign key to ProficiencyLevels, whose columns (PropertyId,
                    // ProficiencyLevelId) are not a prefix of this table's key.
                    b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }, "IX_ProficiencyLevel");

                    b.HasIndex(new[] { "PropertyId", "PassingScoreScaleId", "PassingScore" }, "IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // Each of the six nullable id columns (AdminUnitId, GradeCollectionId, GradeId,
            // PositionCollectionId, PositionId, PositionStateId) is a foreign key. A non-null
            // value must match an existing row: the property-scoped ones are checked together with
            // PropertyId, and PositionStateId on its own. A rule with all six null passes every
            // check.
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

                    // Default 1 with ValueGeneratedOnAdd, so a rule inserted with false is stored
                    // with 1.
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

                    // RuleNumber is not part of the key, so the schema allows two rules with the
                    // same number under one property.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }, "IX_GradeCollection");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }, "IX_PositionCollection");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("CompetencyRules", (string)null);
                });

            // Outcomes belong to a rule. The key (PropertyId, RuleId, RuleOutcomeId) begins with
            // the rule's key, and deleting a rule cascades to its outcomes. Each outcome names a
            // competency and a proficiency level that must already be linked in
            // CompetencyProficiencyLevels.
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

                    // Both flags default to 0, which equals the CLR default, so omitting them and
                    // sending false store the same value.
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

                    // Two decimal places, like CompetencyIndicator.Weight.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    // Has no index on RuleId alone because the key already starts with
                    // (PropertyId, RuleId), which serves the cascade from CompetencyRules.
                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // Matches the foreign key to CompetencyProficiencyLevels column for column.
                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }, "IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // Keyed by (PropertyId, EmployeeNumber). The employee's placement is checked two ways:
            // (PropertyId, AdminUnitId, PositionId) must exist in AdminUnitPositions, and
            // (PropertyId, PositionId, GradeId) must exist in PositionGrades. For example,
            // position 7 with grade 3 is accepted only if position 7 is linked to the employee's
            // unit and grade 3 is listed for position 7.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // A string key of up to 6 characters; as a key column it is NOT NULL even
                    // without IsRequired.
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Of the four name parts only the first and the fourth are required; each part
                    // has an optional alternate of the same 20-character length.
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

                    // GradeId is required and only reachable through the PositionGrades foreign
                    // key, so no employee can be saved with a grade that is not listed for their
                    // position.
                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // A date column, so any time part is dropped on save.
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

                    // Required, so every employee row references exactly one Users row; nothing in
                    // this model stops two employees from sharing a UserId.
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex(new[] { "EmployeeStateId" }, "IX_EmployeeState");

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "UserId" }, "IX_User");

                    // Column order matches the foreign key to AdminUnitPositions; the index after
                    // it matches the foreign key to PositionGrades.
                    b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }, "IX_AdminUnitPosition");

                    b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }, "IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            // Lookup with column names EmployeeStateId, EmployeeStateName and
            // EmployeeStateNameAlternate behind the CLR names ID, Name and NameAlternate.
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

            // A form belongs to a property and an appraisal type. Its sections, and their
            // questions, hang off (PropertyId, FormId).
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

            // Keyed by SectionId within the form, with SectionNumber a separate non-key column.
            // SectionNumber can therefore change without touching the FormSectionQuestions rows,
            // which refer to a section by SectionId. AppraisalSection, by contrast, uses
            // SectionNumber in its key.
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

                    // Required and not part of the key, so changing it leaves the section's key
                    // unchanged.
                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<string>("SectionTitle")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("SectionTitleAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // AppraisalMethodId is the only column outside the key that is a foreign key,
                    // and the index that follows serves it.
                    b.HasKey("PropertyId", "FormId", "SectionId");

                    b.HasIndex(new[] { "AppraisalMethodId" }, "IX_AppraisalMethod");

                    b.ToTable("FormSections", (string)null);
                });

            // The key (PropertyId, FormId, SectionId, QuestionId) allows each question once per
            // section, while QuestionNumber is a separate column.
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

                    // The first three key columns form the foreign key to FormSections, so a
                    // question can be placed only in an existing section of the same form.
                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

                    b.ToTable("FormSectionQuestions", (string)null);
                });

            // Keyed per property. IsActive defaults to 1 through the same ValueGeneratedOnAdd
            // rule, so a grade inserted with false is stored as active.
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

            // A named set of grades under one property; its members live in GradeCollectionItems.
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

            // Membership of grades in a collection: the key allows each grade once per collection.
            // Deleting a collection cascades to its items. A grade still listed in any collection
            // cannot be deleted, because that link is NoAction.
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

            // Keyed by InterfaceId alone, not per property. AccessToken and InterfaceConfiguration
            // are nullable text, the latter unbounded. The model declares a foreign key only for
            // InterfaceTypeId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<string>("AccessToken")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("InterfaceConfiguration")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("InterfaceName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("InterfaceNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("InterfaceTypeId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("InterfaceId");

                    // No name is given, so EF uses its conventional index name built from the
                    // table and column, IX_Interfaces_InterfaceTypeId.
                    b.HasIndex("InterfaceTypeId");

                    b.ToTable("Interfaces", (string)null);
                });

            // Maps an admin unit to a MappingCode of up to 20 characters for one interface and
            // property. The key begins with (InterfaceId, PropertyId), the key of
            // InterfaceProperties, so a mapping can exist only for a property already linked to
            // that interface. ToTable passes no schema here, which has the same effect as the null
            // schema used elsewhere.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    // One mapping per interface, property and admin unit; a second code for the
                    // same unit is a duplicate key.
                    b.HasKey("InterfaceId", "PropertyId", "AdminUnitId");

                    b.HasIndex("PropertyId", "AdminUnitId");

                    b.ToTable("InterfaceAdminUnitMappings");
                });

            // The same shape as the admin unit mappings, with GradeId in place of AdminUnitId and
            // a MappingCode of up to 50 characters.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("InterfaceId", "PropertyId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId");

                    b.ToTable("InterfaceGradeMappings");
                });

            // The key includes PositionStateId, so one position can carry a different MappingCode
            // for each position state on the same interface and property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    // A four-column key, (InterfaceId, PropertyId, PositionId, PositionStateId);
                    // the two unnamed indexes that follow cover the foreign keys to PositionStates
                    // and Positions.
                    b.HasKey("InterfaceId", "PropertyId", "PositionId", "PositionStateId");

                    b.HasIndex("PositionStateId");

                    b.HasIndex("PropertyId", "PositionId");

                    b.ToTable("InterfacePositionMappings");
                });

            // Links an interface to a property. Its key (InterfaceId, PropertyId) is what the
            // three mapping tables refer to. IsActive defaults to 1, so false at insert is stored
            // as 1.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Optional here, up to 80 characters, unlike the required MappingCode in the
                    // three mapping tables.
                    b.Property<string>("MappingCode")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("InterfaceId", "PropertyId");

                    b.HasIndex("PropertyId");

                    b.ToTable("InterfaceProperties");
                });

            // Lookup with columns InterfaceTypeId, InterfaceTypeName and
            // InterfaceTypeNameAlternate; Interfaces refer to it by InterfaceTypeId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("InterfaceTypeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("InterfaceTypeName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("InterfaceTypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("InterfaceTypes", (string)null);
                });

            // Keyed per property. IsActive follows the default-1 rule, so a position inserted with
            // false is stored as active.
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

            // A named set of positions under one property; its members live in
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

            // Membership of positions in a collection; each position appears once per collection.
            // Deleting the collection cascades to its items, but a position still listed here
            // cannot be deleted.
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

            // Lists the grades allowed for a position. Employees reference this key, so an
            // employee's grade must be listed here for their position. Deleting a grade or a
            // position cascades to these rows, and that cascade is refused while an employee still
            // uses the pair.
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

            // Lookup keyed by PositionStateId. It is referenced by Employees, by CompetencyRules
            // and, with cascade, by InterfacePositionMappings.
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

            // Keyed (PropertyId, LevelId), with LevelNumber a separate non-key column; the owned
            // Color value added in the second pass stores its colour in the same row.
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

                    // Not part of the key, so the schema does not stop two levels of one property
                    // from sharing a number.
                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "LevelId");

                    b.ToTable("ProficiencyLevels", (string)null);
                });

            // The hub of the per-property data. PropertyId leads the key of most entities above,
            // and many of them reference Properties with NoAction, so a property cannot be deleted
            // while any such row exists.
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

                    // Required, up to 5 characters, next to the 3-character PropertyCode.
                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "ClusterId" }, "IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            // One row per property, sharing PropertyId as both key and foreign key, in the same
            // one-to-one form as ClusterPreferences.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // The column renamed by Up. It is nullable, and with PropertyId it forms a
                    // foreign key to RoleProperties (RoleId, PropertyId), so a non-null value must
                    // name a role assigned to this same property. For example, value 12 on
                    // property 4 needs a RoleProperties row (12, 4); null skips the check.
                    b.Property<int?>("AppraisalPostingRoleId")
                        .HasColumnType("int");

                    // Optional; with PropertyId it refers to RatingScales, so the scale must
                    // belong to the same property.
                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // No default and no ValueGeneratedOnAdd, so the value set in code is stored,
                    // and 0 if it was never set.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    // When the property is 0, the CLR default for int, EF omits it and the column
                    // default 1 is stored, so an id of 0 cannot be inserted this way. The stored
                    // value must exist in OverallRatingModes.
                    b.Property<int>("OverallRatingModeId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    // Optional text of up to 100 characters.
                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<bool>("UseCompetencyCategory")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // The same rule as OverallRatingModeId: 0 at insert becomes 1, and the value
                    // must exist in WeighingMethods.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "OverallRatingModeId" }, "IX_OverallRatingMode");

                    b.HasIndex(new[] { "WeighingMethodId" }, "IX_WeighingMethod");

                    // Its column order (AppraisalPostingRoleId, PropertyId) follows the foreign
                    // key to the RoleProperties key (RoleId, PropertyId). The rename in Up carries
                    // this index over to the new column name without dropping it.
                    b.HasIndex(new[] { "AppraisalPostingRoleId", "PropertyId" }, "IX_RoleProperty");

                    b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }, "IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // Keyed per property, with a required text of up to 150 characters and an appraisal
            // method.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    // Nullable; the schema sets no check on it and does not tie it to EssayAnswer
                    // in AppraisalQuestionAnswers, which is nvarchar(max).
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

            // Lookup with columns EmojiSetId, EmojiSetName and EmojiSetNameAlternate; RatingScales
            // refer to it through an optional EmojiSetId.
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

            // Keyed per property; the owned Color value added in the second pass stores its colour
            // in the same row.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("OverallRatingId")
                        .HasColumnType("int");

                    // A required int with no default, so an unset value is stored as 0.
                    b.Property<int>("OverallRatingLimit")
                        .HasColumnType("int");

                    b.Property<string>("OverallRatingName")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("OverallRatingNameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("PropertyId", "OverallRatingId");

                    b.ToTable("OverallRatings", (string)null);
                });

            // Lookup keyed by OverallRatingModeId and referenced by PropertyPreferences, whose
            // default of 1 relies on a row with that id.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("OverallRatingModeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(1)
                        .HasColumnName("OverallRatingModeName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnOrder(2)
                        .HasColumnName("OverallRatingModeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("OverallRatingModes", (string)null);
                });

            // A scale is keyed (PropertyId, RatingScaleId), has a required type and an optional
            // emoji set, and may carry the owned NumericScale columns configured in the second
            // pass. Its defined scores live in RatingScaleScores.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    // Nullable, and not checked against the number of RatingScaleScores rows for
                    // the scale.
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

            // One row per allowed score of a scale. The key (PropertyId, RatingScaleId, Score)
            // means a scale with scores 1 to 5 holds five rows, one per value. The score foreign
            // keys in AppraisalIndicatorAnswers and CompetencyProficiencyLevels point at this key.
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

                    // Score is part of the key, so each score value appears once per scale.
                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            // Lookup with columns RatingScaleTypeId, RatingScaleTypeName and
            // RatingScaleTypeNameAlternate; every rating scale must name one.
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

            // Roles belong to a cluster and are assigned to properties through RoleProperties.
            // Deleting a role cascades to its RoleProperties, and from there to RoleAdminUnits and
            // UserRoles. IsActive defaults to 1 under the same insert rule as elsewhere.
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

            // Links a role's assignment on one property to admin units. The key starts with
            // (RoleId, PropertyId), the RoleProperties key, and (PropertyId, AdminUnitId) must be
            // a unit of that same property.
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

            // The assignment of a role to a property. Its key (RoleId, PropertyId) is what
            // RoleAdminUnits, UserRoles and PropertyPreferences.AppraisalPostingRoleId refer to.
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

            // Keyed by UserId alone, not by property. The three indexes that follow match its
            // three foreign keys: Clusters, the optional UserScopes and the required UserTypes.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("LoginId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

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

            // Grants a role on a property to a user. The key (UserId, RoleId, PropertyId) allows
            // one row per user and role-property pair, so a second date period for the same grant
            // cannot be added as another row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("UserId", "RoleId", "PropertyId");

                    b.HasIndex(new[] { "RoleId", "PropertyId" }, "IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
                });

            // Lookup whose key column is named ScopeID and which Users refer to through the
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

            // Lookup keyed by UserTypeId; every user must name one.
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

            // The second pass starts here: relationships and owned values. The null second
            // argument to HasOne means there is no navigation on this side, yet the foreign key,
            // its delete behaviour and its constraint name are still created in the database. Both
            // unit references here are optional and NoAction, so the database refuses to delete an
            // employee who heads a unit, or a unit that still has children.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // NestedSet is an owned value stored in the AdminUnits row itself, not in a
                    // table of its own. Its key properties AdminUnitPropertyId and AdminUnitId map
                    // onto the owner's key, so each unit row carries exactly one set of these
                    // three values.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NestedSet", "NestedSet", b1 =>
                        {
                            b1.Property<int>("AdminUnitPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("AdminUnitId")
                                .HasColumnType("int");

                            // HasColumnName replaces the NestedSet_ prefix that EF would otherwise
                            // put on owned columns, so the three columns are named LeftExtent,
                            // NodeLevel and RightExtent.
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

                            // The owned key doubles as the foreign key back to the owning
                            // AdminUnit.
                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // Marks NestedSet required, so its columns are NOT NULL and every AdminUnit
                    // must carry a NestedSet value when saved. RatingScale.NumericScale, by
                    // contrast, is optional.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            // Both relationships cascade: deleting an admin unit or a position removes its
            // AdminUnitPositions rows. Employees point at AdminUnitPositions with NoAction, so
            // such a delete fails while any employee holds that unit and position.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            // Six relationships, all NoAction, so none of the referenced users, state, employee,
            // form or request can be deleted while an appraisal refers to it. Only the reviewer is
            // optional; the other five are IsRequired, in line with their non-nullable columns.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_Users_AppraiserUserId");

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_Users_ReviewerUserId");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_AppraisalStates");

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

                    // WithMany("Appraisals") names the collection on AppraisalRequest that holds
                    // these appraisals; the Navigation call in the last pass refers to the same
                    // name.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany("Appraisals")
                        .HasForeignKey("PropertyId", "RequestId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_AppraisalRequests");
                });

            // Three relationships: the owning section, an optional defined score and the answered
            // indicator. All are NoAction, so an appraisal section with answers cannot be deleted
            // until its answers are gone.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");

                    // Optional because ScoreScaleId and Score are nullable. PropertyId is its
                    // first column, so the scale must belong to the answer's own property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators");
                });

            // Both relationships are required and NoAction: a question that has answers cannot be
            // deleted, and neither can a section that holds answers.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalQuestionAnswers_Questions");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalQuestionAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections");
                });

            // A request must belong to an existing property and name an existing user; neither can
            // be deleted while the request exists.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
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

            // AppraisalMethodId is the only foreign key here that is not property-scoped, since
            // AppraisalMethod is keyed by its id alone. The link to Appraisals is NoAction, so an
            // appraisal's sections must be removed before the appraisal itself.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalSections_Appraisals");
                });

            // Required and NoAction: a cluster must name a company, and that company cannot be
            // deleted while the cluster exists.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Clusters_Companies");
                });

            // Two relationships to SystemLanguage, one for each language column, each with its own
            // constraint name. Only the default-language one is required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // WithOne, with HasForeignKey naming the dependent type, makes
                    // ClusterPreferences the dependent side. Because ClusterId is also its key, a
                    // second preferences row for the same cluster is a duplicate key.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_ClusterPreferences_Clusters");

                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                });

            // A competency must belong to an existing property; the category link after it is
            // optional.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Competencies_Properties");

                    // Without IsRequired, because CategoryId is nullable; a null category skips
                    // the check.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyCategory", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CategoryId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Competencies_CompetencyCategories");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyCategories_Properties");
                });

            // WithMany("Indicators") names the collection on CompetencyProficiencyLevel. The
            // relationship is NoAction, so a competency level with indicators cannot be deleted
            // first.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

            // Three relationships: the competency, the property-wide proficiency level, and an
            // optional passing score.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // Optional, for the same reason as the answer score: either nullable column
                    // skips the check.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            // Only the Property link is required; each of the others is checked only when its id
            // column is not null. All are NoAction, so a referenced admin unit, grade, collection,
            // position or position state cannot be deleted while a rule uses it.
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
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Properties");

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

            // Cascade from the rule: deleting a CompetencyRule deletes its outcomes.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    // NoAction, so a competency-level pair used by any outcome cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            // Five required relationships, all NoAction; an employee must always have a state, a
            // position state, a user, a unit placement and a position grade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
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

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_Users");

                    // These two composite keys share PropertyId and PositionId, so the unit
                    // placement and the grade are checked against the same position.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_AdminUnitPositions");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_PositionGrades");
                });

            // A form must name an appraisal type and a property; neither can be deleted while the
            // form exists.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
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

            // Both relationships are NoAction, so a form's sections, and before them the sections'
            // questions, must be removed before the form.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSections_AppraisalMethods");

                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSections_Forms");
                });

            // Ties each placed question to an existing question of the same property and to an
            // existing section of the form.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSectionQuestions_Questions");

                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSectionQuestions_FormSections");
                });

            // The same required, NoAction link to Properties is declared for grades, grade
            // collections, positions, position collections, proficiency levels, rating scales and
            // questions.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Grades_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_GradeCollections_Properties");
                });

            // Deleting a collection removes its items, while the grade side is NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany("GradeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_GradeCollectionItems_GradeCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_GradeCollectionItems_Grades");
                });

            // An interface must name an existing type, and a type in use cannot be deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceType", null)
                        .WithMany()
                        .HasForeignKey("InterfaceTypeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Interfaces_InterfaceTypes");
                });

            // Deleting an admin unit cascades to its mappings here, but the link to
            // InterfaceProperties is NoAction. Deleting an Interface cascades to its
            // InterfaceProperties, and the database refuses that while any admin unit, grade or
            // position mapping still refers to them, so the mappings have to be deleted first.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceAdminUnits")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties");

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits");
                });

            // The same pattern as the admin unit mappings: cascade from the grade, NoAction from
            // the interface property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceGrades")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_InterfaceGradeMappings_InterfaceProperties");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_InterfaceGradeMappings_Grades");
                });

            // Three relationships, two of them cascading: deleting a position state or a position
            // removes the matching mappings, while the interface property link is NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_InterfacePositionMappings_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfacePositions")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_InterfacePositionMappings_InterfaceProperties");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_InterfacePositionMappings_Positions");
                });

            // Both relationships cascade: deleting an interface or a property removes the link
            // rows, subject to the NoAction mappings above.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.Interface", null)
                        .WithMany("InterfaceProperties")
                        .HasForeignKey("InterfaceId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_InterfaceProperties_Interfaces");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_InterfaceProperties_Properties");
                });

            // A position cannot be deleted while its property link or any NoAction reference to it
            // remains.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Positions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PositionCollections_Properties");
                });

            // Collection side cascades and position side is NoAction, mirroring
            // GradeCollectionItem.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany("PositionCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PositionCollectionItems_PositionCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PositionCollectionItems_Positions");
                });

            // Both sides cascade, so deleting a grade or a position clears its PositionGrades
            // rows, unless an employee still uses one of them.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PositionGrades_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany("PositionGrades")
                        .HasForeignKey("PropertyId", "PositionId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PositionGrades_Positions");
                });

            // A proficiency level must belong to an existing property, and it carries a required
            // Color value.
            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // The Color value is stored in the ProficiencyLevels row as a single required
                    // column named Color, with room for seven characters, for example #1A2B3C.
                    // HexCode is the property name inside the owned type; the owned key columns
                    // map onto the level's own key.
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

                    // Required, so every proficiency level must carry a Color when saved, and the
                    // Color column is NOT NULL.
                    b.Navigation("Color")
                        .IsRequired();
                });

            // A property must belong to an existing cluster, which cannot be deleted while it has
            // properties.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Properties_Clusters");
                });

            // Five relationships; only the one to Properties cascades. Deleting a property
            // therefore removes its preferences row, while the lookups, the posting role and the
            // rating scale are NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", null)
                        .WithMany()
                        .HasForeignKey("OverallRatingModeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_OverallRatingModes");

                    // The one-to-one counterpart of the ClusterPreferences link, with PropertyId
                    // as both key and foreign key.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // The foreign key on the renamed column. Its constraint name does not contain
                    // the column name, so the rename leaves it unchanged, and its column order
                    // lines up with the RoleProperties key (RoleId, PropertyId). Because it is
                    // NoAction, deleting a role whose assignment to a property is that property's
                    // posting role is refused, even though Roles cascades to RoleProperties.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("AppraisalPostingRoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RoleProperties");

                    // Optional, because CompetencyRatingScaleId is nullable; PropertyId keeps the
                    // scale within the same property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            // A question must name an existing appraisal method and property, both NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Questions_AppraisalMethods");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Questions_Properties");
                });

            // Same structure as ProficiencyLevel: a required property link and a required owned
            // Color in the same row.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_OverallRatings_Properties");

                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("OverallRatingPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("OverallRatingId")
                                .HasColumnType("int");

                            b1.Property<string>("HexCode")
                                .IsRequired()
                                .HasMaxLength(7)
                                .HasColumnType("nvarchar(7)")
                                .HasColumnName("Color");

                            b1.HasKey("OverallRatingPropertyId", "OverallRatingId");

                            b1.ToTable("OverallRatings");

                            b1.WithOwner()
                                .HasForeignKey("OverallRatingPropertyId", "OverallRatingId");
                        });

                    b.Navigation("Color")
                        .IsRequired();
                });

            // The emoji set is optional; the property and the scale type are required. All three
            // are NoAction.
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
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_Properties");

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");

                    // An optional owned value in the RatingScales row. All its columns are
                    // nullable and the navigation is not marked required, so a scale whose
                    // NumericScale columns are all null reads back with NumericScale null.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {
                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            // The properties LabelAnchorsFrom and LabelAnchorsTo map to columns
                            // with the words in a different order, AnchorLabelFrom and
                            // AnchorLabelTo, so SQL must use the column names.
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

                    b.Navigation("NumericScale");
                });

            // Two NoAction relationships: a scale that has scores cannot be deleted until the
            // scores are removed, and neither can their property.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            // Roles follow the same cluster link as users and properties.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Roles_Clusters");
                });

            // Both sides cascade: deleting an admin unit, or the role assignment, removes these
            // rows.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                });

            // Deleting a role cascades to its RoleProperties, while deleting a property is refused
            // while any role is assigned to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RoleProperties_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_RoleProperties_Roles");
                });

            // The scope is optional; the cluster and the user type are required. All are NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_Clusters");

                    b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                        .WithMany()
                        .HasForeignKey("UserScopeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_UserScopes");

                    b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                        .WithMany()
                        .HasForeignKey("UserTypeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_UserTypes");
                });

            // Both relationships cascade, so deleting a user, or a role's assignment to a
            // property, removes the matching grants. The NoAction references from Employees and
            // Appraisals still block deleting a user who is in use there.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_UserRoles_Users");

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_UserRoles_RoleProperties");

                    // The period of a grant is an owned value stored in the UserRoles row.
                    // StartDate is a required date and EndDate is nullable, so an open-ended grant
                    // leaves EndDate null. Both are date columns, so any time of day is dropped.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NullableDatePeriod", "DatePeriod", b1 =>
                        {
                            b1.Property<int>("UserRoleUserId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRoleRoleId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRolePropertyId")
                                .HasColumnType("int");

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

                    // Required, so each grant must carry a DatePeriod with at least its StartDate.
                    b.Navigation("DatePeriod")
                        .IsRequired();
                });

            // The last pass declares the navigations on principal entities. Each name here must
            // match the name given to WithMany or WithOne in the second pass; for example,
            // AdminUnitPositions matches WithMany("AdminUnitPositions") in the AdminUnitPosition
            // relationship.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Navigation("AdminUnitPositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Navigation("AppraisalSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Navigation("Appraisals");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // Two collections on one section, one for each answer table; both point at the
                    // same three-column section key.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.Navigation("InterfaceProperties");
                });

            // Three collections, one for each mapping table, matching InterfaceAdminUnits,
            // InterfaceGrades and InterfacePositions in the mapping relationships.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    b.Navigation("InterfaceAdminUnits");

                    b.Navigation("InterfaceGrades");

                    b.Navigation("InterfacePositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.Navigation("PositionCollectionItems");
                });

            // A reference navigation, not a collection: it is the principal side of the one-to-one
            // link declared with WithOne("PropertyPreferences").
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

            // RoleProperty holds two collections, RoleAdminUnits and UserRoles; both reach it
            // through the (RoleId, PropertyId) key with cascade delete.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Navigation("RoleAdminUnits");

                    b.Navigation("UserRoles");
                });
#pragma warning restore 612, 618
        }
    }
}
