/*
 * Adds the CompetencyCategories table to a SQL Server database through EF Core migrations, and
 * describes the full entity model the database matches once this step is applied. Up creates the
 * table with a two-column key of PropertyId and CategoryId and a foreign key to Properties. Down
 * drops the table again, so rolling back removes the table and any rows in it. BuildTargetModel
 * names entities by strings and works in three passes: columns, keys and indexes, then
 * relationships and owned types, then collection navigations. Most tables are keyed by PropertyId
 * plus a local id, and most foreign keys carry PropertyId, so a referenced row must belong to the
 * same property as the row that points at it.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to DravelixDomainContext, so the migration tools
    /// list and apply it only for that context. The Migration attribute supplies the identifier
    /// that EF sorts migrations by. EF writes that identifier to its history table once Up has run,
    /// and removes it again after Down.
    /// </summary>
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241008120107_CompetencyCategory")]
    public class CompetencyCategory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates the table with its key and foreign key in one statement, so the table never
            // exists without them. CategoryName is required and capped at 25 characters.
            // CategoryNameAlternate may be null, following the name and alternate-name pairing
            // used throughout the model below.
            migrationBuilder.CreateTable(
                name: "CompetencyCategories",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CategoryId = table.Column<int>(type: "int", nullable: false),
                    CategoryNumber = table.Column<int>(type: "int", nullable: false),
                    CategoryName = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: false),
                    CategoryNameAlternate = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: true)
                },
                constraints: table =>
                {
                    // The key spans PropertyId and CategoryId, so category ids only have to be
                    // unique within one property. Rows (1, 5) and (2, 5) can both exist, but a
                    // second (1, 5) is rejected. CategoryNumber is not part of the key, and
                    // nothing here makes it unique.
                    table.PrimaryKey("PK_CompetencyCategories", x => new { x.PropertyId, x.CategoryId });
                    // Every category must point at an existing Properties row. Because of
                    // NoAction, SQL Server refuses to delete a property while any of its
                    // categories remain, so the categories have to be deleted first; nothing
                    // cascades.
                    table.ForeignKey(
                        name: "FK_CompetencyCategories_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId",
                        onDelete: ReferentialAction.NoAction);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up. Dropping the table also drops its own foreign key to Properties, so no
            // separate constraint drop is needed. No other table in the model references
            // CompetencyCategories, so the drop is not blocked. Any category rows are lost.
            migrationBuilder.DropTable(
                name: "CompetencyCategories");
        }

        /// <summary>
        /// Describes the whole entity model as it stands after this migration, which EF Core takes
        /// as this migration's target state. Entities are named by strings rather than CLR types,
        /// so this method keeps compiling even if domain classes change. The second and third
        /// passes reopen an entity by the same name string to add relationships and navigations to
        /// the configuration that the first pass started.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // ProductVersion records which EF Core release built this model. A MaxIdentifierLength
            // of 128 matches SQL Server's limit on identifier names, and EF shortens any derived
            // constraint or index name that would be longer.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Sets IDENTITY as the model-wide SQL Server strategy for generated values. No key
            // property below is marked as generated on add, so key values are supplied when rows
            // are inserted.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Admin units are keyed per property. An admin unit can point at a parent unit and at
            // a head employee; the relationships for both are declared in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // Six characters, the same as Employee.EmployeeNumber. Together with
                    // AdminUnitHeadPropertyId, this column forms the foreign key to an employee,
                    // and SQL Server requires a referencing column to have the same type and
                    // length as the column it references.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // The head employee's property is stored in its own nullable column instead of
                    // reusing PropertyId, so nothing ties the head to the unit's own property.
                    // When this column or AdminUnitHeadNumber is null, SQL Server skips the
                    // foreign-key check.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd combined with a store default of true lets EF leave the
                    // column out of an INSERT, so the database fills it in. The same pattern
                    // recurs on every IsActive flag and most other defaulted flags below.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Null for a unit with no parent. In the self-referencing foreign key, this
                    // column is paired with PropertyId, so a parent must be another unit of the
                    // same property.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // Covers the head-employee foreign-key columns in key order. Finding the units
                    // an employee heads, and checking for them when an employee is deleted, can
                    // then use this index.
                    b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasDatabaseName("IX_AdminUnitHead");

                    // Serves the parent link in the same way: finding a unit's children within a
                    // property, and checking for children when a unit is deleted.
                    b.HasIndex("PropertyId", "ParentAdminUnitId")
                        .HasDatabaseName("IX_ParentAdminUnit");

                    // The null schema argument keeps the table in the database's default schema.
                    // Every entity below does the same.
                    b.ToTable("AdminUnits", (string)null);
                });

            // Join entity that records which positions exist in which admin unit of a property.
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

                    // Allows one row per unit and position pair. Employee references this whole
                    // key later, so a position must be listed here for a unit before any employee
                    // can hold that position in that unit.
                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    // The primary key has AdminUnitId right after PropertyId, so it cannot serve
                    // lookups that start from a position. This index covers those lookups,
                    // including the foreign-key checks from Positions.
                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // An appraisal belongs to one employee, form, request and state within a property, and
            // has an appraiser and an optional reviewer drawn from Users.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    // Users are keyed by UserId alone, so the appraiser and reviewer are
                    // single-column references that carry no PropertyId.
                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    // The date column type stores only the calendar day, so any time of day in the
                    // DateTime is lost.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // decimal(19,1) keeps one digit after the point, so a score such as 3.25
                    // cannot be stored exactly. The column is nullable, so an appraisal can exist
                    // without an overall score.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // Nullable because the reviewer relationship below is optional. The appraiser
                    // relationship is required.
                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // Appraisal ids are unique only within a property. AppraisalSections use this
                    // two-column key to reference their appraisal.
                    b.HasKey("PropertyId", "AppraisalId");

                    // The indexes on AppraiserUserId, ReviewerUserId and StateId each back a
                    // single-column foreign key to a table that is shared across properties.
                    b.HasIndex("AppraiserUserId")
                        .HasDatabaseName("IX_AppraiserUser");

                    b.HasIndex("ReviewerUserId")
                        .HasDatabaseName("IX_ReviewerUser");

                    b.HasIndex("StateId")
                        .HasDatabaseName("IX_AppraisalState");

                    // This index and the two after it each start with PropertyId and match a
                    // composite foreign key: to Employees, to Forms and to AppraisalRequests.
                    b.HasIndex("PropertyId", "EmployeeNumber")
                        .HasDatabaseName("IX_Employee");

                    b.HasIndex("PropertyId", "FormId")
                        .HasDatabaseName("IX_Form");

                    b.HasIndex("PropertyId", "RequestId")
                        .HasDatabaseName("IX_AppraisalRequest");

                    b.ToTable("Appraisals", (string)null);
                });

            // Stores one answer for each competency indicator within an appraisal section,
            // together with its score, weight and notes.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    // Together with PropertyId and AppraisalId, SectionNumber identifies the
                    // AppraisalSection that the answer belongs to.
                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<int>("IndicatorId")
                        .HasColumnType("int");

                    // IndicatorNumber sits outside the key and outside every foreign key, so only
                    // IndicatorId links the answer to its indicator.
                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // Defaults to false when EF leaves the column out of an INSERT.
                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Score and ScoreScaleId are both nullable. With PropertyId, they form the
                    // foreign key to RatingScaleScores. SQL Server checks that key only when both
                    // columns are non-null, so an answer without a score is accepted.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // Four decimal places, finer than the two kept by CompetencyIndicator.Weight
                    // and CompetencyRuleOutcome.Weight. A weight of 0.3333 fits here but cannot be
                    // held at two places in those tables.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    // The six-column key combines the section (PropertyId, AppraisalId,
                    // SectionNumber) with the indicator (CompetencyId, ProficiencyLevelId,
                    // IndicatorId). An indicator can therefore be answered once per section, but
                    // it may appear in several sections of the same appraisal.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    // Matches the optional foreign key to RatingScaleScores in column order.
                    b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                        .HasDatabaseName("IX_RatingScaleScore");

                    // Laid out like the CompetencyIndicators key. The primary key cannot serve
                    // this order because AppraisalId is its second column.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasDatabaseName("IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
                });

            // A lookup table shared by all properties, keyed by ID alone. The ID property maps to
            // the MethodId column, and HasColumnOrder places the columns 0, 1 and 2 when the table
            // is created. AppraisalType, WeighingMethod, EmployeeState, PositionState, EmojiSet,
            // RatingScaleType, UserScope and UserType repeat this same ID, Name and NameAlternate
            // shape, each with its own column names.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnOrder(0)
                        .HasColumnName("MethodId");

                    // Queries written in raw SQL must use the column name MethodName, not the
                    // property name Name.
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

            // Stores one answer for each question within an appraisal section.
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

                    // nvarchar(max) puts no length cap on the answer in the database.
                    // Question.AnswerMaximumCharactersCount is only a nullable int column and does
                    // not constrain this one.
                    b.Property<string>("EssayAnswer")
                        .HasColumnType("nvarchar(max)");

                    // Unlike IsNA on indicator answers, this column has no store default, so EF
                    // always writes the value it holds.
                    b.Property<bool>("IsNA")
                        .HasColumnType("bit");

                    // QuestionNumber is stored with the answer but is not part of the key.
                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    // A question can be answered only once per appraisal section.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    // Backs the foreign key to Questions, which starts with PropertyId and then
                    // QuestionId.
                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");

                    b.ToTable("AppraisalQuestionAnswers", (string)null);
                });

            // An appraisal request is made by a user for a property, with a reason. Appraisals
            // point back at the request that produced them.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // The reason is required and limited to 50 characters.
                    b.Property<string>("RequestReason")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("RequestedByUserId")
                        .HasColumnType("int");

                    // Stored as datetime, so the time of day is kept, unlike the date-only DueDate
                    // on appraisals.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    // Request ids are unique only within a property, and Appraisals reference them
                    // as a PropertyId and RequestId pair.
                    b.HasKey("PropertyId", "RequestId");

                    b.HasIndex("RequestedByUserId")
                        .HasDatabaseName("IX_RequestedByUser");

                    b.ToTable("AppraisalRequests", (string)null);
                });

            // A section of one appraisal. It carries its own title and method, and no foreign key
            // in this model ties it to FormSections.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    // The key uses SectionNumber directly, so a number can appear only once within
                    // an appraisal. Both kinds of answer reference the section through this
                    // number.
                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    // Points at the shared AppraisalMethods table, so it is a single-column
                    // reference without PropertyId.
                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    // Nullable: a section can exist with no modification time recorded.
                    b.Property<DateTime?>("LastModifiedOn")
                        .HasColumnType("datetime");

                    b.Property<string>("SectionTitle")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("SectionTitleAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // The answer tables reference this three-column key with NoAction, which
                    // blocks deleting a section while it still has answers.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                    // Indexed on its own, because AppraisalMethods is not scoped by property.
                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("AppraisalSections", (string)null);
                });

            // A lookup table of appraisal states shared by every property and keyed by StateId
            // alone.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
                {
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // A plain bit with no store default, so a value must be supplied on every
                    // insert.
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

            // A lookup table shared by all properties. Forms point at it to pick their appraisal
            // type.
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

            // A lookup table shared by all properties. PropertyPreferences.WeighingMethodId refers
            // to it, and a store default fills that column when no value is sent.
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

            // Clusters group properties under a company. Properties, Roles and Users each point at
            // a cluster.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // A required short code of up to five characters. No index here makes it
                    // unique.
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

                    // Nullable, and capped at 512 characters like the other *Key columns in this
                    // model.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    b.HasIndex("CompanyId")
                        .HasDatabaseName("IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // Holds the language settings of a cluster. The key is ClusterId, which is also the
            // foreign key to Cluster, so a cluster has at most one preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // Nullable, because a cluster need not have an alternate language. When set,
                    // the value must match a SystemLanguages code.
                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required, and falls back to "ENG" when EF leaves it out. This column is also
                    // a foreign key to SystemLanguages, so a language row with that code must
                    // exist before such an insert, or the insert fails.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(3)")
                        .HasMaxLength(3)
                        .HasDefaultValue("ENG");

                    // Defaults to false when EF leaves it out.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    // Each language column gets its own index, matching its own foreign key.
                    b.HasIndex("AlternateLanguageCode")
                        .HasDatabaseName("IX_AlternateLanguage");

                    b.HasIndex("DefaultLanguageCode")
                        .HasDatabaseName("IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // Languages are keyed by a code of up to three characters. This key has the same type
            // and length as the two language columns in ClusterPreferences that reference it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Defaults to false when EF leaves it out.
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

                    // Required and exactly as wide as two characters allow. No check constraint
                    // limits its contents.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Companies are the top level of the cluster and property hierarchy and reference no
            // other table.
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

            // Competencies are defined per property. Proficiency levels are attached to them
            // through CompetencyProficiencyLevels.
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

                    // An optional description of up to 250 characters.
                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Competency ids are unique only within a property.
                    b.HasKey("PropertyId", "CompetencyId");

                    b.ToTable("Competencies", (string)null);
                });

            // Matches the table that Up creates: the same columns, lengths and two-column key. No
            // other entity in this model references categories, and Competency has no category
            // column.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CategoryId")
                        .HasColumnType("int");

                    b.Property<string>("CategoryName")
                        .IsRequired()
                        .HasMaxLength(25)
                        .HasColumnType("nvarchar(25)");

                    b.Property<string>("CategoryNameAlternate")
                        .HasMaxLength(25)
                        .HasColumnType("nvarchar(25)");

                    // Stored beside the key but not part of it. Neither the key nor any index here
                    // makes it unique.
                    b.Property<int>("CategoryNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CategoryId");

                    b.ToTable("CompetencyCategories", (string)null);
                });

            // Indicators are grouped under a competency at a given proficiency level. Appraisal
            // indicator answers point at them.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // HasColumnOrder 0 to 3 places the four key columns first in the created
                    // table, in the same order as the key.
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

                    // Defaults to false when EF leaves it out.
                    b.Property<bool>("AcceptNAAnswer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // A required name of up to 250 characters, longer than most names in this
                    // model.
                    b.Property<string>("IndicatorName")
                        .IsRequired()
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // decimal(19,2) keeps two decimal places.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    // The first three key columns also form the foreign key to
                    // CompetencyProficiencyLevels, so an indicator can exist only under a level
                    // that is already attached to its competency.
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // Attaches a property's ProficiencyLevel to a Competency, with a passing score and a
            // flag for equal indicator weights.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // Defaults to true when EF leaves it out.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore and PassingScoreScaleId are both required. With PropertyId,
                    // they must match an existing RatingScaleScores row, so the passing score must
                    // be a defined score on a rating scale of the same property.
                    b.Property<int>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int>("PassingScoreScaleId")
                        .HasColumnType("int");

                    // A competency can have each proficiency level only once.
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // The primary key has CompetencyId second, so it cannot serve lookups that
                    // start from a level. This index covers those lookups, including the
                    // foreign-key checks from ProficiencyLevels.
                    b.HasIndex("PropertyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevel");

                    // Matches the three-column foreign key to RatingScaleScores in column order.
                    b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasDatabaseName("IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // A rule that applies within a property, and each rule has a list of outcomes. Every
            // targeting column is nullable: AdminUnitId, GradeCollectionId, GradeId,
            // PositionCollectionId, PositionId and PositionStateId. Each non-null one must match a
            // row in its table, and a null one is not checked. Nothing here requires any of them
            // to be set, or limits how they combine.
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

                    // Defaults to true when EF leaves it out.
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

                    // Stored beside the key. Neither the key nor any index here makes it unique.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    // Rule ids are unique within a property. Outcomes use this pair to find their
                    // rule.
                    b.HasKey("PropertyId", "RuleId");

                    // PositionStates is shared across properties, so this index omits PropertyId.
                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    // This index and the four after it each match one composite foreign key that
                    // starts with PropertyId.
                    b.HasIndex("PropertyId", "AdminUnitId")
                        .HasDatabaseName("IX_AdminUnit");

                    b.HasIndex("PropertyId", "GradeCollectionId")
                        .HasDatabaseName("IX_GradeCollection");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.HasIndex("PropertyId", "PositionCollectionId")
                        .HasDatabaseName("IX_PositionCollection");

                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("CompetencyRules", (string)null);
                });

            // One outcome of a competency rule, naming a competency at a proficiency level along
            // with its weight and pass requirements.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    // Completes the key under the rule, so outcome ids only need to be unique
                    // within their rule.
                    b.Property<int>("RuleOutcomeId")
                        .HasColumnType("int");

                    // With PropertyId and ProficiencyLevelId, this column forms the foreign key to
                    // CompetencyProficiencyLevels, so an outcome can only name a level that the
                    // competency actually has.
                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    // MustPass and MustPassPreviousLevel both default to false when EF leaves them
                    // out.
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

                    // Two decimal places, the same as CompetencyIndicator.Weight.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // Matches the foreign key to CompetencyProficiencyLevels in column order.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // An employee of a property. The employee's unit, position, grade and position state
            // are tied together by composite foreign keys in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // A string key part of up to six characters. Because PropertyId is also in the
                    // key, the same employee number can be reused in another property.
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // EmployeeName1 and EmployeeName4 are required, while EmployeeName2 and
                    // EmployeeName3 may be null. Every name part and its alternate is limited to
                    // 20 characters.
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

                    // A required reference to the shared EmployeeStates table.
                    b.Property<int>("EmployeeStateId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // Stored as date, so only the calendar day is kept.
                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    // PhotoKey and SignatureKey are optional and capped at 512 characters, like
                    // LogoKey.
                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // PositionId takes part in two composite foreign keys, one to
                    // AdminUnitPositions and one to PositionGrades, so a single value has to
                    // satisfy both.
                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // Required, so every employee row must reference a user. The index on this
                    // column is not unique, so nothing here stops two employees from sharing one
                    // user.
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    // Appraisals and AdminUnits refer to employees by this PropertyId and
                    // EmployeeNumber pair.
                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex("EmployeeStateId")
                        .HasDatabaseName("IX_EmployeeState");

                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    b.HasIndex("UserId")
                        .HasDatabaseName("IX_User");

                    // Matches the foreign key to AdminUnitPositions in column order.
                    b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                        .HasDatabaseName("IX_AdminUnitPosition");

                    // Matches the foreign key to PositionGrades in column order.
                    b.HasIndex("PropertyId", "PositionId", "GradeId")
                        .HasDatabaseName("IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            // A shared lookup table. Its ID property is stored in the EmployeeStateId column.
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

            // Forms are defined per property, and each form has an appraisal type drawn from the
            // shared AppraisalTypes table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // A single-column reference, because AppraisalTypes carries no PropertyId.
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

                    b.ToTable("Forms", (string)null);
                });

            // A section of a form, keyed by SectionId. Questions are attached to sections through
            // FormSectionQuestions.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // SectionId identifies the section in the key and in foreign keys.
                    // SectionNumber, stored a few columns later, is in neither and is not unique.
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

                    // Indexes the link to the shared AppraisalMethods table on its own.
                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("FormSections", (string)null);
                });

            // Places a question inside a form section, along with its number.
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

                    // Stored beside the key but not part of it.
                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    // A question can appear only once in a given section of a form.
                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                    // Backs the foreign key to Questions.
                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");

                    b.ToTable("FormSectionQuestions", (string)null);
                });

            // Grades are defined per property.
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

                    // Defaults to true when EF leaves it out.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "GradeId");

                    b.ToTable("Grades", (string)null);
                });

            // A named group of grades within a property. Its members live in GradeCollectionItems.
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

            // One grade's membership in a collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // A grade can appear only once in a collection.
                    b.HasKey("PropertyId", "CollectionId", "GradeId");

                    // The key has CollectionId second, so this index covers lookups and
                    // foreign-key checks that start from a grade.
                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.ToTable("GradeCollectionItems", (string)null);
                });

            // Positions are defined per property.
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

            // A named group of positions within a property. Its members live in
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

            // One position's membership in a collection. A position can appear only once in each
            // collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId", "PositionId");

                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("PositionCollectionItems", (string)null);
                });

            // Lists the grades allowed for a position. Employee references this key, so an
            // employee's grade must be listed here for their position.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // Defaults to true when EF leaves it out.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // A grade can be linked to a position only once.
                    b.HasKey("PropertyId", "PositionId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.ToTable("PositionGrades", (string)null);
                });

            // A shared lookup table. Its ID property is stored in the PositionStateId column.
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

            // Proficiency levels are defined per property. An owned Color value, declared in the
            // second pass, adds a Color column to this same table.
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

                    // Stored beside the key but not part of it. Neither the key nor any index here
                    // makes it unique.
                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "LevelId");

                    b.ToTable("ProficiencyLevels", (string)null);
                });

            // A property belongs to one cluster. Almost every per-property table in this model
            // references it, mostly with NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // PropertyCode is limited to three characters and PropertySymbol to five. Both
                    // are required, and no index makes either one unique.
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

                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");

                    b.HasKey("PropertyId");

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            // Settings for one property. The key PropertyId is also the foreign key to Property,
            // so a property has at most one preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // Nullable. When set, it is combined with PropertyId to reference a rating
                    // scale of the same property.
                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // Required, with no store default, so EF always writes a value.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    // Nullable, and capped at 100 characters.
                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // Falls back to 1 when EF leaves it out. This column is also a foreign key, so
                    // a WeighingMethods row with id 1 must exist before an insert that relies on
                    // the default.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("WeighingMethodId")
                        .HasDatabaseName("IX_WeighingMethod");

                    b.HasIndex("PropertyId", "CompetencyRatingScaleId")
                        .HasDatabaseName("IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // Questions are defined per property, and each question names an appraisal method from
            // the shared AppraisalMethods table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    // Nullable, so a question need not specify a maximum answer length.
                    b.Property<int?>("AnswerMaximumCharactersCount")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    // Question text is required and limited to 150 characters.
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

                    b.ToTable("Questions", (string)null);
                });

            // A shared lookup table. Its ID property is stored in the EmojiSetId column.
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

            // Rating scales are defined per property. Each scale has a type, an optional emoji
            // set, and an optional NumericScale whose columns are declared in the second pass.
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

                    // Required, and it references the shared RatingScaleTypes table.
                    b.Property<int>("RatingScaleTypeId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RatingScaleId");

                    b.HasIndex("EmojiSetId")
                        .HasDatabaseName("IX_EmojiSet");

                    b.HasIndex("RatingScaleTypeId")
                        .HasDatabaseName("IX_RatingScaleType");

                    b.ToTable("RatingScales", (string)null);
                });

            // One score value on a rating scale, with its description.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    // Score is part of the key, so each score value appears only once on a scale.
                    // Answers and passing scores reference a score through this PropertyId,
                    // RatingScaleId and Score triple.
                    b.Property<int>("Score")
                        .HasColumnType("int");

                    // The description is required and limited to 50 characters.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("DescriptionAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // The key starts with PropertyId and RatingScaleId, so the foreign key to
                    // RatingScales can use it and no separate index is declared.
                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            // A shared lookup table. Its ID property is stored in the RatingScaleTypeId column.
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

            // A role is keyed by RoleId alone and belongs to a cluster. RoleProperties then attach
            // the role to individual properties.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    // Defaults to true when EF leaves it out.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Nullable text of up to 200 characters. The database does not enforce any
                    // format on it.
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

                    b.ToTable("Roles", (string)null);
                });

            // Limits a role, within one property, to particular admin units.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // The key order is RoleId, PropertyId, AdminUnitId. Its first two columns also
                    // form the foreign key to RoleProperties.
                    b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                    // The key does not start with PropertyId, so this index covers the foreign key
                    // to AdminUnits.
                    b.HasIndex("PropertyId", "AdminUnitId")
                        .HasDatabaseName("IX_AdminUnit");

                    b.ToTable("RoleAdminUnits", (string)null);
                });

            // Attaches a role to a property. Admin-unit limits and user assignments both hang off
            // this pair.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // A role can be attached to a property only once.
                    b.HasKey("RoleId", "PropertyId");

                    // The key leads with RoleId, so this index covers lookups and foreign-key
                    // checks that start from a property.
                    b.HasIndex("PropertyId")
                        .HasDatabaseName("IX_Property");

                    b.ToTable("RoleProperties", (string)null);
                });

            // Users are keyed by UserId alone and belong to a cluster. Their scope and type come
            // from shared lookup tables.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // The login id is required and limited to 20 characters.
                    b.Property<string>("LoginId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("UserName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Nullable, so a user can exist without a scope.
                    b.Property<int?>("UserScopeId")
                        .HasColumnType("int");

                    b.Property<int>("UserTypeId")
                        .HasColumnType("int");

                    b.HasKey("UserId");

                    // Each of these three indexes matches one single-column foreign key.
                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.HasIndex("UserScopeId")
                        .HasDatabaseName("IX_UserScope");

                    b.HasIndex("UserTypeId")
                        .HasDatabaseName("IX_UserType");

                    b.ToTable("Users", (string)null);
                });

            // Assigns a user a role in one property. An owned DatePeriod, declared in the second
            // pass, adds StartDate and EndDate columns to this table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // A user can hold a given role in a given property only once.
                    b.HasKey("UserId", "RoleId", "PropertyId");

                    // Matches the foreign key to RoleProperties, whose key columns come after
                    // UserId in this table's key.
                    b.HasIndex("RoleId", "PropertyId")
                        .HasDatabaseName("IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
                });

            // A shared lookup table. Its ID property is stored in the ScopeID column.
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

            // A shared lookup table. Its ID property is stored in the UserTypeId column.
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

            // Starts the second pass: each entity is reopened by name to declare its relationships
            // and owned types.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // A null navigation name means neither side has a property for this link; only
                    // the two foreign-key columns connect the unit to its head employee. Because
                    // of NoAction, an employee cannot be deleted while any unit names them as
                    // head.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction);

                    // A unit that has child units cannot be deleted until those children are
                    // removed or repointed. SQL Server does not accept ON DELETE CASCADE on a
                    // self-referencing key in any case.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit")
                        .OnDelete(DeleteBehavior.NoAction);

                    // NestedSet is an owned value stored in the AdminUnits table itself, so it
                    // adds columns to that table rather than creating a new one.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NestedSet", "NestedSet", b1 =>
                        {
                            // AdminUnitPropertyId and AdminUnitId make up the owned value's key
                            // and its link back to the owner. Because the value shares the owner's
                            // table, these properties use the owner's key columns and add no new
                            // ones.
                            b1.Property<int>("AdminUnitPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("AdminUnitId")
                                .HasColumnType("int");

                            // An explicit column name replaces EF's default owned-type naming,
                            // which would prefix the column with the navigation name. The same
                            // applies to NodeLevel and RightExtent.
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

                    // Marking the navigation as required means every AdminUnit row must have a
                    // NestedSet. Its three int columns are non-nullable, so they always hold
                    // values.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // Deleting an admin unit cascades to its position rows. However, Employees
                    // reference AdminUnitPositions with NoAction, so the whole delete fails while
                    // any employee holds a position in that unit.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a position cascades here too, and it fails under the same
                    // condition: an employee holding that position in any unit.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_AdminUnitPositions_Positions")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    // Two separate relationships point to Users, one for the appraiser and one for
                    // the reviewer, told apart by their foreign-key column and constraint name.
                    // Because of NoAction, a user cannot be deleted while any appraisal names them
                    // as appraiser.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .HasConstraintName("FK_Appraisal_Users_AppraiserUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional: when ReviewerUserId is null, no check runs.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .HasConstraintName("FK_Appraisal_Users_ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction);

                    // The appraisal state is required, and a state in use cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .HasConstraintName("FK_Appraisals_AppraisalStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // PropertyId is shared with the appraisal's own key, so the employee must
                    // belong to the appraisal's property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .HasConstraintName("FK_Appraisals_Employees")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The form must likewise belong to the same property as the appraisal.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "FormId")
                        .HasConstraintName("FK_Appraisals_Forms")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The request must likewise belong to the same property as the appraisal.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RequestId")
                        .HasConstraintName("FK_Appraisals_AppraisalRequests")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    // WithMany names the AppraisalIndicatorAnswers collection on AppraisalSection.
                    // Because of NoAction, answers must be deleted before their section; sections
                    // before their appraisal.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional. The check runs only when both ScoreScaleId and Score are non-null.
                    // Because PropertyId is shared, the rating scale must be one of the answer's
                    // own property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores")
                        .OnDelete(DeleteBehavior.NoAction);

                    // The indicator named by the last three key columns must exist under its
                    // competency and level in the same property.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    // The question must belong to the answer's property.
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .HasConstraintName("FK_AppraisalQuestionAnswers_Questions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Fills the AppraisalQuestionAnswers collection on AppraisalSection. As with
                    // indicator answers, these rows must be deleted before the section.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalQuestionAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    // A single-column foreign key on PropertyId, so a property with requests
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_AppraisalRequests_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The requesting user is required and cannot be deleted while any request
                    // names them.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("RequestedByUserId")
                        .HasConstraintName("FK_AppraisalRequests_Users")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // A single-column reference to the shared methods table.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Fills Appraisal.AppraisalSections. Because of NoAction, deleting an
                    // appraisal has to run in order: answers, then sections, then the appraisal.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .HasConstraintName("FK_AppraisalSections_Appraisals")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // A company cannot be deleted while any cluster references it.
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .HasConstraintName("FK_Clusters_Companies")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    // Optional. When AlternateLanguageCode is null, no check runs.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage")
                        .OnDelete(DeleteBehavior.NoAction);

                    // A one-to-one link. The dependent type is named explicitly so that ClusterId
                    // on ClusterPreferences holds the foreign key. Deleting a cluster deletes its
                    // preferences row, but Properties, Roles and Users reference clusters with
                    // NoAction, so the delete fails while any of those exist.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .HasConstraintName("FK_ClusterPreferences_Clusters")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required. A language in use as a cluster's default cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    // Ties each competency to a property. As with most per-property tables, the
                    // property cannot be deleted while any competency references it.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Competencies_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    // Declares in the model the same NoAction foreign key that Up creates in the
                    // database.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_CompetencyCategories_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // Fills the Indicators collection on CompetencyProficiencyLevel. Indicators
                    // have to be deleted before the level they belong to.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // Fills Competency.CompetencyProficiencyLevels. Levels have to be deleted
                    // before their competency.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The proficiency level must be one of the same property's levels.
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Required. A rating scale score used as a passing score cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // Optional. When PositionStateId is null, no check runs.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .HasConstraintName("FK_CompetencyRules_PositionStates")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_CompetencyRules_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // This foreign key and the four after it are optional composites. PropertyId
                    // is never null, so each one is checked exactly when its own id column holds a
                    // value.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_CompetencyRules_AdminUnits")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .HasConstraintName("FK_CompetencyRules_GradeCollections")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_CompetencyRules_Grades")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .HasConstraintName("FK_CompetencyRules_PositionCollections")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_CompetencyRules_Positions")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    // Cascade: deleting a rule deletes all of its outcomes as well.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // A proficiency level that is still named by any rule outcome cannot be
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    // Both states are required and come from shared tables that carry no
                    // PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                        .WithMany()
                        .HasForeignKey("EmployeeStateId")
                        .HasConstraintName("FK_Employees_EmployeeStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .HasConstraintName("FK_Employees_PositionStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The user is required, and a user linked to an employee cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_Employees_Users")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The employee's AdminUnitId and PositionId must appear as a pair in
                    // AdminUnitPositions for the same property. For example, if unit 4 lists
                    // positions 10 and 11, an employee with unit 4 and position 12 is rejected.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .HasConstraintName("FK_Employees_AdminUnitPositions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Likewise, PositionId and GradeId must appear as a pair in PositionGrades.
                    // Since PositionId is shared with the previous key, a single position value
                    // must satisfy both rules.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .HasConstraintName("FK_Employees_PositionGrades")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // Every form must name an existing appraisal type.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                        .WithMany()
                        .HasForeignKey("AppraisalTypeId")
                        .HasConstraintName("FK_Forms_AppraisalTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // A property cannot be deleted while any form references it.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Forms_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_FormSections_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Fills Form.FormSections. Because of NoAction, sections have to be deleted
                    // before their form.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .HasConstraintName("FK_FormSections_Forms")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .HasConstraintName("FK_FormSectionQuestions_Questions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Links by SectionId, not SectionNumber, and fills
                    // FormSection.FormSectionQuestions. These rows have to be deleted before their
                    // section.
                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .HasConstraintName("FK_FormSectionQuestions_FormSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    // Grades, grade collections, positions and position collections below each tie
                    // to Property with NoAction, just like competencies.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Grades_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_GradeCollections_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    // Cascade: deleting a collection deletes its member rows.
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany("GradeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .HasConstraintName("FK_GradeCollectionItems_GradeCollections")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // NoAction: a grade that belongs to any collection cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_GradeCollectionItems_Grades")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Positions_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_PositionCollections_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    // Cascade: deleting a position collection deletes its member rows.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany("PositionCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .HasConstraintName("FK_PositionCollectionItems_PositionCollections")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // NoAction: a position that belongs to any collection cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_PositionCollectionItems_Positions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    // Deleting a grade cascades to its position links. The delete still fails if
                    // an employee holds that position and grade pair, because Employees reference
                    // PositionGrades with NoAction, or if the grade sits in a grade collection.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_PositionGrades_Grades")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Fills Position.PositionGrades. Deleting a position cascades here, subject to
                    // the same employee check.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany("PositionGrades")
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_PositionGrades_Positions")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    // The property cannot be deleted while any of its proficiency levels exist.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_ProficiencyLevels_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Color is an owned value stored in the ProficiencyLevels table. Its HexCode
                    // property maps to a required column named Color, limited to seven characters.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            // The owned key properties link the value to its level and share the
                            // owner's key columns in the same table.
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

                    // Required: every proficiency level must have a Color value, and its column is
                    // non-nullable.
                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // A cluster cannot be deleted while any property references it.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Properties_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // A one-to-one link from preferences to their property, keyed by PropertyId.
                    // Deleting a property would cascade to its preferences row, but most other
                    // per-property tables block that delete first.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .HasConstraintName("FK_PropertyPreferences_Properties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // A weighing method that is in use cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional. The check runs only when CompetencyRatingScaleId is set, and the
                    // scale must belong to the same property. While selected, it cannot be
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .HasConstraintName("FK_PropertyPreferences_RatingScales")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_Questions_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Questions_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    // Optional. When EmojiSetId is null, no check runs.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.EmojiSet", null)
                        .WithMany()
                        .HasForeignKey("EmojiSetId")
                        .HasConstraintName("FK_RatingScales_EmojiSets")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_RatingScales_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The rating scale type is required and comes from the shared RatingScaleTypes
                    // table.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // NumericScale is an owned value whose five columns all live in the
                    // RatingScales table and are all nullable. Its navigation is not marked
                    // required, so when all five are null EF can load NumericScale as null.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {
                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            // The column names are set explicitly and differ from the property
                            // names: LabelAnchorsFrom maps to AnchorLabelFrom and LabelAnchorsTo
                            // to AnchorLabelTo. Raw SQL must use the column names.
                            b1.Property<string>("LabelAnchorsFrom")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelFrom");

                            b1.Property<string>("LabelAnchorsTo")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelTo");

                            // RangeFrom, RangeTo and StepSize are nullable integers, and no check
                            // constraint ties them to each other or to NumberOfScores.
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
                    // Scores are tied to their property twice: directly here through PropertyId,
                    // and through the composite key to RatingScales below. Both links share the
                    // same PropertyId value.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_RatingScaleScores_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Fills RatingScale.RatingScaleScores. Because of NoAction, a scale can be
                    // deleted only after its scores, and a score only once no answers or passing
                    // scores use it.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .HasConstraintName("FK_RatingScaleScores_RatingScales")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    // A cluster cannot be deleted while any role references it.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Roles_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    // Deleting an admin unit removes the role limits that name it.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The RoleId and PropertyId pair must exist in RoleProperties, and PropertyId
                    // also appears in the AdminUnit key. So a role can be limited only to units of
                    // a property it is already attached to. Removing that attachment deletes these
                    // rows.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // A property cannot be deleted while any role is attached to it.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_RoleProperties_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Deleting a role deletes its RoleProperties rows, and that deletion cascades
                    // in turn to RoleAdminUnits and UserRoles.
                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .HasConstraintName("FK_RoleProperties_Roles")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    // A cluster cannot be deleted while any user references it.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Users_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional. When UserScopeId is null, no check runs.
                    b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                        .WithMany()
                        .HasForeignKey("UserScopeId")
                        .HasConstraintName("FK_Users_UserScopes")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                        .WithMany()
                        .HasForeignKey("UserTypeId")
                        .HasConstraintName("FK_Users_UserTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    // Deleting a user deletes the user's role assignments. The delete still fails
                    // if employees, appraisals or requests reference the user.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_UserRoles_Users")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // A user can be given a role in a property only if that role is already
                    // attached to that property. Detaching the role from the property deletes
                    // these assignments.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .HasConstraintName("FK_UserRoles_RoleProperties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // DatePeriod is an owned value stored in the UserRoles table. It adds a
                    // required StartDate and a nullable EndDate, both stored as date.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NullableDatePeriod", "DatePeriod", b1 =>
                        {
                            // The three owned key properties match the UserRoles key and share its
                            // columns in the same table.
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

                    // Required: every assignment must have a period, so StartDate is always
                    // stored.
                    b.Navigation("DatePeriod")
                        .IsRequired();
                });

            // Starts the third pass, which declares the collection and reference navigations. Each
            // name here matches one passed to WithMany or WithOne in the second pass, pairing the
            // navigation with that relationship.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Navigation("AdminUnitPositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Navigation("AppraisalSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // A section exposes both kinds of answers as separate collections.
                    b.Navigation("AppraisalIndicatorAnswers");

                    b.Navigation("AppraisalQuestionAnswers");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // A single reference, not a collection, because the link was declared with
                    // WithOne.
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
                    // Also a single reference, matching the one-to-one link declared earlier.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // Both collections hold rows that are deleted along with their RoleProperty.
                    b.Navigation("RoleAdminUnits");

                    b.Navigation("UserRoles");
                });
        }
    }
}
