/*
 * Describes the complete relational model that DravelixDomainContext maps to SQL Server once the
 * AddInterfacesStructure migration has been applied: tables, column types and lengths, keys,
 * indexes, database defaults and foreign keys. BuildTargetModel works in three passes over entity
 * names given as strings. The first pass declares each entity's columns, key and indexes. The
 * second adds relationships and owned value objects. The third declares the collection navigations
 * on principal types. Most tables use a composite key led by PropertyId, and most foreign keys
 * reuse that column, which keeps related rows on the same PropertyId.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sky.WelleRio.Infrastructure.Migrations;

/// <inheritdoc />
[DbContext(typeof(DravelixDomainContext))]
[Migration("20241030125534_AddInterfacesStructure")]
public partial class AddInterfacesStructure : Migration
{
    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        // Stores the EF Core product version as model metadata and sets the identifier limit to
        // 128 characters, which is the SQL Server maximum; EF shortens any key, index or
        // constraint name it builds that would be longer.
        modelBuilder
            .HasAnnotation("ProductVersion", "8.0.4")
            .HasAnnotation("Relational:MaxIdentifierLength", 128);

        // Makes SQL Server IDENTITY the model-wide strategy for generated keys, but it only
        // affects properties marked as generated on add; no key property declared below carries
        // that mark, so every key value comes from the inserting code, not from the database.
        SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

        // Administrative units keyed by PropertyId plus AdminUnitId; the same AdminUnitId may
        // appear under several PropertyId values, so every lookup and every reference to a unit
        // has to supply both numbers.
        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                // With AdminUnitHeadPropertyId this forms the optional reference to an Employee
                // row; nvarchar(6) matches Employees.EmployeeNumber, the column it is compared
                // with.
                b.Property<string>("AdminUnitHeadNumber")
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                // The head's PropertyId is a column of its own, so nothing in this model makes it
                // equal the unit's PropertyId; if it or AdminUnitHeadNumber is NULL, SQL Server
                // skips the head foreign key check for that row.
                b.Property<int?>("AdminUnitHeadPropertyId")
                    .HasColumnType("int");

                // Required and limited to 50 characters; with SQL Server's default settings a
                // longer value makes the insert or update fail rather than being cut short. The
                // Alternate column beside it, here and in the other tables, has the same length
                // but accepts NULL.
                b.Property<string>("AdminUnitName")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                b.Property<string>("AdminUnitNameAlternate")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                // Generated on add with a database default of true: when a new entity's property
                // still holds the CLR default false, EF leaves the column out of the INSERT and
                // the database stores true, so a row cannot be created inactive through a plain
                // insert.
                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                // Nullable parent reference; combined with this row's own PropertyId in the
                // self-referencing foreign key, so a parent is always a unit of the same
                // PropertyId, and NULL means the unit has no parent.
                b.Property<int?>("ParentAdminUnitId")
                    .HasColumnType("int");

                // Composite primary key; SQL Server builds its clustered index in this column
                // order, so lookups by PropertyId alone or by PropertyId and AdminUnitId can seek
                // on it.
                b.HasKey("PropertyId", "AdminUnitId");

                // SQL Server does not index foreign key columns by itself; this index backs the
                // head-employee reference, both for joins and for the check made when an Employee
                // row is deleted.
                b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                    .HasDatabaseName("IX_AdminUnitHead");

                // Backs the parent reference; with PropertyId first it also lets the children of a
                // given unit be found by a single seek.
                b.HasIndex("PropertyId", "ParentAdminUnitId")
                    .HasDatabaseName("IX_ParentAdminUnit");

                // The null second argument is the schema, so the table is created in the
                // database's default schema; the same form is used for most tables below.
                b.ToTable("AdminUnits", (string)null);
            });

        // Records which positions exist under which admin unit; the three-part key allows each
        // unit and position pair once per PropertyId, and Employees point at this key.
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

                // Key order lets the clustered index serve lookups by unit; IX_Position below
                // covers lookups by position, which the key's column order cannot serve.
                b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                // SQL Server only requires index names to be unique within one table, so
                // IX_Position can appear again on CompetencyRules and PositionCollectionItems.
                b.HasIndex("PropertyId", "PositionId")
                    .HasDatabaseName("IX_Position");

                b.ToTable("AdminUnitPositions", (string)null);
            });

        // One appraisal per row, keyed by PropertyId and AppraisalId, holding references to two
        // users, a state, a form, a request and an employee; the relationship section further down
        // decides which of them must exist.
        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AppraisalId")
                    .HasColumnType("int");

                // Points at Users through UserId alone, without PropertyId, so the model does not
                // limit the appraiser to the appraisal's PropertyId; ReviewerUserId below is the
                // nullable counterpart.
                b.Property<int>("AppraiserUserId")
                    .HasColumnType("int");

                // SQL date type: any time of day on the DateTime is dropped, so a value set to
                // 17:45 on a given day reads back as midnight of that day.
                b.Property<DateTime>("DueDate")
                    .HasColumnType("date");

                // Required; with PropertyId it forms the reference to Employees, whose key is
                // (PropertyId, EmployeeNumber), so the employee always belongs to the appraisal's
                // own PropertyId.
                b.Property<string>("EmployeeNumber")
                    .IsRequired()
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                b.Property<int>("FormId")
                    .HasColumnType("int");

                // decimal(19,1) keeps one digit after the point: 87.3 fits exactly, 87.25 cannot
                // be stored with both decimals. The column accepts NULL.
                b.Property<decimal?>("OverallScore")
                    .HasColumnType("decimal(19,1)");

                // Required; with PropertyId it points at AppraisalRequests, so every appraisal
                // belongs to one request of the same PropertyId.
                b.Property<int>("RequestId")
                    .HasColumnType("int");

                b.Property<int?>("ReviewerUserId")
                    .HasColumnType("int");

                // References AppraisalStates by StateId alone; states are not split by PropertyId.
                b.Property<int>("StateId")
                    .HasColumnType("int");

                // Whole-number weight, unlike the decimal weights on indicator answers, indicators
                // and rule outcomes, so no fraction can be stored here.
                b.Property<int>("Weight")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "AppraisalId");

                // Single-column indexes are used for references to tables keyed by one column; the
                // composite ones below list PropertyId first to match the keys they point at.
                b.HasIndex("AppraiserUserId")
                    .HasDatabaseName("IX_AppraiserUser");

                b.HasIndex("ReviewerUserId")
                    .HasDatabaseName("IX_ReviewerUser");

                b.HasIndex("StateId")
                    .HasDatabaseName("IX_AppraisalState");

                // Mirrors the Employees key, so all appraisals of one employee can be found with
                // one seek, and deleting an employee checks for referencing appraisals through it.
                b.HasIndex("PropertyId", "EmployeeNumber")
                    .HasDatabaseName("IX_Employee");

                b.HasIndex("PropertyId", "FormId")
                    .HasDatabaseName("IX_Form");

                b.HasIndex("PropertyId", "RequestId")
                    .HasDatabaseName("IX_AppraisalRequest");

                b.ToTable("Appraisals", (string)null);
            });

        // One answer to one competency indicator within one appraisal section. The six-part key
        // lets a given indicator (CompetencyId, ProficiencyLevelId, IndicatorId) be answered once
        // per section, and the same indicator may still appear in another section of the same
        // appraisal.
        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AppraisalId")
                    .HasColumnType("int");

                // Together with PropertyId and AppraisalId this names the parent AppraisalSection,
                // whose key is exactly those three columns.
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

                // Database default false; because false is also the CLR default, EF omits the
                // column when the property is false and the database stores the same value, so
                // unlike the default-true flags no value is replaced.
                b.Property<bool>("IsNA")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(false);

                b.Property<string>("Notes")
                    .HasColumnType("nvarchar(max)");

                // Score and ScoreScaleId, with PropertyId, name one RatingScaleScores row. If
                // either is NULL the foreign key is not checked; with both set, for example scale
                // 4 and score 3, a row (PropertyId, 4, 3) must exist in RatingScaleScores.
                b.Property<int?>("Score")
                    .HasColumnType("int");

                b.Property<int?>("ScoreScaleId")
                    .HasColumnType("int");

                // decimal(19,4) keeps four digits after the point, so 0.3333 fits exactly while
                // 0.33333 loses its last digit; indicator and rule outcome weights keep only two.
                b.Property<decimal>("Weight")
                    .HasColumnType("decimal(19,4)");

                b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                // Column order matches the RatingScaleScores key, so this index backs that
                // composite reference.
                b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                    .HasDatabaseName("IX_RatingScaleScore");

                // Backs the reference to CompetencyIndicators; the primary key starts with
                // AppraisalId, so without this index finding all answers to one indicator would
                // scan the table.
                b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                    .HasDatabaseName("IX_CompetencyIndicator");

                b.ToTable("AppraisalIndicatorAnswers", (string)null);
            });

        // Lookup table with one int key. The CLR properties ID, Name and NameAlternate are stored
        // as MethodId, MethodName and MethodNameAlternate, so LINQ uses the CLR names and raw SQL
        // uses the column names. HasColumnOrder puts them first, second and third, but only when
        // the table is created; columns added later are appended.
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

                // Single-column key that the inserting code supplies; AppraisalSections,
                // FormSections and Questions reference it without PropertyId, so the methods are
                // shared by every PropertyId.
                b.HasKey("ID");

                b.ToTable("AppraisalMethods", (string)null);
            });

        // One answer to one question within one appraisal section; the key allows a question once
        // per section.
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

                // nvarchar(max) has no length limit, and SQL Server cannot use such a column as an
                // index key column.
                b.Property<string>("EssayAnswer")
                    .HasColumnType("nvarchar(max)");

                // No database default here, unlike IsNA on indicator answers, so EF sends the
                // property's value on every insert.
                b.Property<bool>("IsNA")
                    .HasColumnType("bit");

                // Not part of the key or of any index, so nothing in this model stops two answers
                // in one section from having the same number.
                b.Property<int>("QuestionNumber")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                b.HasIndex("PropertyId", "QuestionId")
                    .HasDatabaseName("IX_Question");

                b.ToTable("AppraisalQuestionAnswers", (string)null);
            });

        // A request under which appraisals are created; Appraisals reference it through
        // (PropertyId, RequestId), and the Appraisals collection on it is declared at the end.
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

                // datetime rounds fractional seconds to steps ending in 0, 3 or 7 milliseconds: a
                // value at .005 seconds is stored as .007, so comparing it for equality with the
                // in-memory DateTime can fail.
                b.Property<DateTime>("RequestedOn")
                    .HasColumnType("datetime");

                b.HasKey("PropertyId", "RequestId");

                b.HasIndex("RequestedByUserId")
                    .HasDatabaseName("IX_RequestedByUser");

                b.ToTable("AppraisalRequests", (string)null);
            });

        // Sections of an appraisal are keyed by SectionNumber rather than a separate id, and
        // answers point at (PropertyId, AppraisalId, SectionNumber); renumbering a section means
        // changing a key value, which EF refuses on a tracked entity and the NoAction references
        // from answers also block.
        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AppraisalId")
                    .HasColumnType("int");

                b.Property<int>("SectionNumber")
                    .HasColumnType("int");

                // References AppraisalMethods by its single-column key, shared across PropertyId
                // values.
                b.Property<int>("AppraisalMethodId")
                    .HasColumnType("int");

                // Nullable; stored as datetime, so the millisecond rounding described for
                // RequestedOn applies here too.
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

                b.HasIndex("AppraisalMethodId")
                    .HasDatabaseName("IX_AppraisalMethod");

                b.ToTable("AppraisalSections", (string)null);
            });

        // States shared by every PropertyId and referenced by Appraisals.StateId; StateId is
        // supplied by the inserting code, so the numbers in the data and any code that checks them
        // have to agree.
        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
            {
                b.Property<int>("StateId")
                    .HasColumnType("int");

                // Required bit with no database default, so EF always writes the property's value.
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

        // Same lookup shape as AppraisalMethods, stored as TypeId, TypeName and TypeNameAlternate
        // with names up to 30 characters; Forms reference it.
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

        // Same lookup shape. PropertyPreferences.WeighingMethodId falls back to 1 in the database,
        // so a row with ID 1 must exist here before a preferences row can rely on that default.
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

        // Clusters group properties: Properties, Roles and Users each carry a ClusterId, and each
        // cluster refers to one Company through CompanyId.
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

                // Single-column key supplied by the inserting code; it is also the whole key of
                // ClusterPreferences.
                b.HasKey("ClusterId");

                b.HasIndex("CompanyId")
                    .HasDatabaseName("IX_Company");

                b.ToTable("Clusters", (string)null);
            });

        // ClusterId is both the entire key and the foreign key to Clusters, so a cluster has at
        // most one preferences row.
        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                b.Property<int>("ClusterId")
                    .HasColumnType("int");

                b.Property<string>("AlternateLanguageCode")
                    .HasMaxLength(3)
                    .HasColumnType("nvarchar(3)");

                // Required, with a database default of ENG: a new row whose property is null is
                // inserted without this column and the database stores ENG. Because the column is
                // also a required reference to SystemLanguages, a SystemLanguages row with code
                // ENG must exist or that insert fails.
                b.Property<string>("DefaultLanguageCode")
                    .IsRequired()
                    .ValueGeneratedOnAdd()
                    .HasColumnType("nvarchar(3)")
                    .HasMaxLength(3)
                    .HasDefaultValue("ENG");

                // Default false matches the CLR default, so the stored value always equals the
                // property's value.
                b.Property<bool>("UseAlternateNames")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(false);

                b.HasKey("ClusterId");

                // Both language codes are indexed because both are foreign keys into
                // SystemLanguages; the alternate one is nullable and unchecked when NULL.
                b.HasIndex("AlternateLanguageCode")
                    .HasDatabaseName("IX_AlternateLanguage");

                b.HasIndex("DefaultLanguageCode")
                    .HasDatabaseName("IX_DefaultLanguage");

                b.ToTable("ClusterPreferences", (string)null);
            });

        // Languages keyed by a code of up to three characters supplied by the inserting code; SQL
        // Server compares string keys under the column's collation, so whether two codes differing
        // only in letter case count as the same key depends on that collation.
        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
            {
                b.Property<string>("LanguageCode")
                    .HasMaxLength(3)
                    .HasColumnType("nvarchar(3)");

                // Default false matches the CLR default, so the inserted value is always the
                // property's value.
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

                b.Property<string>("UICultureCode")
                    .IsRequired()
                    .HasMaxLength(2)
                    .HasColumnType("nvarchar(2)");

                b.HasKey("LanguageCode");

                b.ToTable("SystemLanguages", (string)null);
            });

        // Companies reference no other table; Clusters point at them through CompanyId.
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

        // Competencies per PropertyId, optionally placed in a CompetencyCategory of the same
        // PropertyId; a NULL CategoryId leaves that reference unchecked.
        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CompetencyId")
                    .HasColumnType("int");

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

                // Same default-true rule as AdminUnits.IsActive: an insert with false in the
                // property stores true.
                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.HasKey("PropertyId", "CompetencyId");

                b.HasIndex("PropertyId", "CategoryId")
                    .HasDatabaseName("IX_CompetencyCategory");

                b.ToTable("Competencies", (string)null);
            });

        // Categories per PropertyId; CategoryOrder is a plain int with no index or uniqueness, so
        // two categories can share an order value.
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

                b.Property<int>("CategoryOrder")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "CategoryId");

                b.ToTable("CompetencyCategories", (string)null);
            });

        // Indicators of one competency at one proficiency level: the first three key columns are
        // also the reference to CompetencyProficiencyLevels, and IndicatorId tells the indicators
        // apart. HasColumnOrder fixes these four key columns as the first four when the table is
        // created.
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

                // Default false, so the value written is always the property's value.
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

                // Plain int outside the key, with no uniqueness in this model.
                b.Property<int>("IndicatorNumber")
                    .HasColumnType("int");

                // decimal(19,2) keeps two digits after the point: 33.33 fits exactly, 33.333 loses
                // its last digit.
                b.Property<decimal>("Weight")
                    .HasColumnType("decimal(19,2)");

                b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                b.ToTable("CompetencyIndicators", (string)null);
            });

        // Pairs a competency with a proficiency level of the same PropertyId and holds settings
        // for that pair; indicators and rule outcomes reference it through (PropertyId,
        // CompetencyId, ProficiencyLevelId).
        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CompetencyId")
                    .HasColumnType("int");

                b.Property<int>("ProficiencyLevelId")
                    .HasColumnType("int");

                // Default true under the same rule as IsActive: false in the property on insert is
                // replaced by true in the database.
                b.Property<bool>("HasEqualWeightIndicators")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                // With PassingScoreScaleId and PropertyId this names one RatingScaleScores row; if
                // either of the two nullable columns is NULL the reference is not checked.
                b.Property<int?>("PassingScore")
                    .HasColumnType("int");

                b.Property<int?>("PassingScoreScaleId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                // Backs the reference to ProficiencyLevels, which the primary key's column order
                // cannot serve.
                b.HasIndex("PropertyId", "ProficiencyLevelId")
                    .HasDatabaseName("IX_ProficiencyLevel");

                b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore")
                    .HasDatabaseName("IX_PassingScore");

                b.ToTable("CompetencyProficiencyLevels", (string)null);
            });

        // Rules per PropertyId. AdminUnitId, GradeCollectionId, GradeId, PositionCollectionId,
        // PositionId and PositionStateId are all optional; each one that is set must match an
        // existing row, of the same PropertyId except for PositionStateId, which points at the
        // shared PositionStates table.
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

                // Default true under the same rule as IsActive: an insert with false stores true.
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

                // Required int with no index or uniqueness here, so two rules of one PropertyId
                // may carry the same number.
                b.Property<int>("RuleNumber")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "RuleId");

                // PositionStates is keyed by one column, so this index has no PropertyId; the five
                // indexes after it each start with PropertyId to match their composite references.
                b.HasIndex("PositionStateId")
                    .HasDatabaseName("IX_PositionState");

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

        // Outcomes of a rule, keyed by (PropertyId, RuleId, RuleOutcomeId); each names a
        // competency at a proficiency level that must exist as a CompetencyProficiencyLevels row
        // of the same PropertyId, and nothing here stops two outcomes of one rule from naming the
        // same pair.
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

                // Both pass flags default to false, the CLR default, so what the property holds is
                // what is stored.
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

                b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                // Backs the reference to CompetencyProficiencyLevels, in the same column order as
                // that table's key.
                b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .HasDatabaseName("IX_ProficiencyLevels");

                b.ToTable("CompetencyRuleOutcomes", (string)null);
            });

        // Employees keyed by (PropertyId, EmployeeNumber), a string of up to six characters
        // supplied by the inserting code. Each employee must point at a user, an employee state, a
        // position state, an admin-unit position and a position grade, as declared in the
        // relationship section.
        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                // Key columns are NOT NULL in SQL Server, so this is required even without
                // IsRequired.
                b.Property<string>("EmployeeNumber")
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                b.Property<string>("BusinessEmail")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                // Of the four name parts only EmployeeName1 and EmployeeName4 are required; parts
                // 2 and 3 and every Alternate column accept NULL.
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

                // SQL date type, so the time of day on the DateTime is not stored.
                b.Property<DateTime>("JoiningDate")
                    .HasColumnType("date");

                b.Property<string>("MobileNumber")
                    .HasMaxLength(15)
                    .HasColumnType("nvarchar(15)");

                b.Property<string>("PhotoKey")
                    .HasMaxLength(512)
                    .HasColumnType("nvarchar(512)");

                // PositionId is used by two composite references at once: with AdminUnitId it must
                // name a position placed under the employee's admin unit, and with GradeId it must
                // name a grade allowed for that position.
                b.Property<int>("PositionId")
                    .HasColumnType("int");

                b.Property<int>("PositionStateId")
                    .HasColumnType("int");

                b.Property<string>("SignatureKey")
                    .HasMaxLength(512)
                    .HasColumnType("nvarchar(512)");

                // Required reference to Users by UserId alone; the IX_User index is not unique, so
                // several employee rows may refer to the same user.
                b.Property<int>("UserId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "EmployeeNumber");

                b.HasIndex("EmployeeStateId")
                    .HasDatabaseName("IX_EmployeeState");

                b.HasIndex("PositionStateId")
                    .HasDatabaseName("IX_PositionState");

                b.HasIndex("UserId")
                    .HasDatabaseName("IX_User");

                // These two indexes back the composite references to AdminUnitPositions and
                // PositionGrades, in the same column order as those tables' keys.
                b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                    .HasDatabaseName("IX_AdminUnitPosition");

                b.HasIndex("PropertyId", "PositionId", "GradeId")
                    .HasDatabaseName("IX_PositionGrade");

                b.ToTable("Employees", (string)null);
            });

        // Same lookup shape, stored as EmployeeStateId, EmployeeStateName and
        // EmployeeStateNameAlternate with names up to 15 characters.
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

        // Appraisal forms per PropertyId, each of one AppraisalType; sections point at them
        // through (PropertyId, FormId).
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

                // AppraisalTypes is keyed by one column, so this index has no PropertyId.
                b.HasIndex("AppraisalTypeId")
                    .HasDatabaseName("IX_AppraisalType");

                b.ToTable("Forms", (string)null);
            });

        // Form sections are keyed by SectionId, and questions reference them through it;
        // SectionNumber is a plain int with no uniqueness, so two sections of a form can carry the
        // same number.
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

                // The name IX_AppraisalMethod also appears on AppraisalSections and Questions,
                // which SQL Server allows because index names are scoped to a table.
                b.HasIndex("AppraisalMethodId")
                    .HasDatabaseName("IX_AppraisalMethod");

                b.ToTable("FormSections", (string)null);
            });

        // Places a question in a form section; the key allows each question once per section, and
        // QuestionNumber is not unique.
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

                b.HasIndex("PropertyId", "QuestionId")
                    .HasDatabaseName("IX_Question");

                b.ToTable("FormSectionQuestions", (string)null);
            });

        // Grades per PropertyId; IsActive follows the default-true rule described for AdminUnits.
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

        // Named groups of grades per PropertyId; the member rows are in GradeCollectionItems.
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

        // Each grade appears at most once per collection, and because PropertyId is shared by both
        // references, only grades of the collection's PropertyId can be members.
        modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CollectionId")
                    .HasColumnType("int");

                b.Property<int>("GradeId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "CollectionId", "GradeId");

                b.HasIndex("PropertyId", "GradeId")
                    .HasDatabaseName("IX_Grade");

                b.ToTable("GradeCollectionItems", (string)null);
            });

        // Interfaces keyed by InterfaceId alone, each of one InterfaceType; the PropertyId values
        // an interface serves are listed in InterfaceProperties, and the mapping tables hang off
        // those rows.
        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
            {
                b.Property<int>("InterfaceId")
                    .HasColumnType("int");

                b.Property<string>("AccessToken")
                    .HasMaxLength(200)
                    .HasColumnType("nvarchar(200)");

                b.Property<int>("ClusterId")
                    .HasColumnType("int");

                // nvarchar(max) text with no further structure in this model, read and written as
                // one string.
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

                // Default true, with the same insert rule as AdminUnits.IsActive.
                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.HasKey("InterfaceId");

                // No database name is given, so EF's naming convention calls this
                // IX_Interfaces_InterfaceTypeId; the unnamed indexes on the Interface tables below
                // are named the same way from their table and columns.
                b.HasIndex("InterfaceTypeId");

                b.ToTable("Interfaces", (string)null);
            });

        // Holds the code for one admin unit under one interface and PropertyId. PropertyId is
        // shared by both references, so the unit must belong to a PropertyId enabled for the
        // interface: row (7, 2, 15) needs InterfaceProperties (7, 2) and AdminUnits (2, 15).
        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
            {
                b.Property<int>("InterfaceId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                // Required here, unlike MappingCode on InterfaceProperties; the limit is 20
                // characters for admin units, 50 for grades and 80 for positions.
                b.Property<string>("MappingCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)");

                b.HasKey("InterfaceId", "PropertyId", "AdminUnitId");

                b.HasIndex("PropertyId", "AdminUnitId");

                // Without the schema argument ToTable behaves like the (string)null form used for
                // most other tables.
                b.ToTable("InterfaceAdminUnitMappings");
            });

        // Same shape as the admin unit mappings, with codes of up to 50 characters; PropertyId is
        // shared, so the grade must belong to the PropertyId enabled for the interface.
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

        // The key includes PositionStateId, so one position can carry a different code for each
        // position state under the same interface and PropertyId.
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

                b.HasKey("InterfaceId", "PropertyId", "PositionId", "PositionStateId");

                // PositionStates is shared across PropertyId values, so its reference gets a
                // single-column index of its own.
                b.HasIndex("PositionStateId");

                b.HasIndex("PropertyId", "PositionId");

                b.ToTable("InterfacePositionMappings");
            });

        // Enables one interface for one PropertyId; this pair is the key and is what all three
        // mapping tables reference.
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

                // Optional here, while each mapping table requires its code.
                b.Property<string>("MappingCode")
                    .HasMaxLength(80)
                    .HasColumnType("nvarchar(80)");

                b.HasKey("InterfaceId", "PropertyId");

                b.HasIndex("PropertyId");

                b.ToTable("InterfaceProperties");
            });

        // Same lookup shape, stored as InterfaceTypeId, InterfaceTypeName and
        // InterfaceTypeNameAlternate with names up to 20 characters.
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

        // Positions per PropertyId; the grades allowed for a position are in PositionGrades and
        // its placement under admin units is in AdminUnitPositions.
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

        // Named groups of positions per PropertyId; their members are in PositionCollectionItems.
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

        // Each position appears at most once per collection, and since PropertyId is shared by
        // both references, only positions of the collection's PropertyId can be members.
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

        // Pairs a position with a grade of the same PropertyId; Employees point at this key, so an
        // employee's grade is always one listed for their position.
        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("PositionId")
                    .HasColumnType("int");

                b.Property<int>("GradeId")
                    .HasColumnType("int");

                // The Employees reference checks only that the row exists; its IsActive value
                // plays no part in that check.
                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.HasKey("PropertyId", "PositionId", "GradeId");

                b.HasIndex("PropertyId", "GradeId")
                    .HasDatabaseName("IX_Grade");

                b.ToTable("PositionGrades", (string)null);
            });

        // Same lookup shape, stored as PositionStateId, PositionStateName and
        // PositionStateNameAlternate; Employees, CompetencyRules and InterfacePositionMappings
        // reference it.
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

        // Proficiency levels per PropertyId; LevelNumber is a plain int with no uniqueness, and
        // the owned Color stored in this same table is set up in the relationship section.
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

        // Most tables are scoped by this key; PropertyId is supplied by the inserting code, and
        // each property belongs to one cluster.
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

                b.Property<string>("PropertySymbol")
                    .IsRequired()
                    .HasMaxLength(5)
                    .HasColumnType("nvarchar(5)");

                b.HasKey("PropertyId");

                b.HasIndex("ClusterId")
                    .HasDatabaseName("IX_Cluster");

                b.ToTable("Properties", (string)null);
            });

        // At most one preferences row per property, since PropertyId is both its key and its
        // reference to Properties; several columns fall back to database defaults.
        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int?>("CompetencyRatingScaleId")
                    .HasColumnType("int");

                // No database default: EF always sends the property's value, so a row created
                // without setting it stores 0.
                b.Property<int>("DefaultPageSize")
                    .HasColumnType("int");

                // Database default 1: when the property holds the CLR default 0, EF leaves the
                // column out and the database stores 1, so an OverallRatingModes row with ID 1
                // must exist for that insert to pass the foreign key check.
                b.Property<int>("OverallRatingModeId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(1);

                b.Property<string>("TimeZoneID")
                    .HasMaxLength(100)
                    .HasColumnType("nvarchar(100)");

                b.Property<bool>("UseCompetencyCategory")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(false);

                // Same rule as OverallRatingModeId: 0 in the property becomes 1 in the database,
                // which must match an existing WeighingMethods row.
                b.Property<int>("WeighingMethodId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(1);

                b.HasKey("PropertyId");

                b.HasIndex("OverallRatingModeId")
                    .HasDatabaseName("IX_OverallRatingMode");

                b.HasIndex("WeighingMethodId")
                    .HasDatabaseName("IX_WeighingMethod");

                // With PropertyId first, the referenced rating scale must belong to the same
                // property; a NULL CompetencyRatingScaleId leaves the reference unchecked.
                b.HasIndex("PropertyId", "CompetencyRatingScaleId")
                    .HasDatabaseName("IX_CompetencyRatingScale");

                b.ToTable("PropertyPreferences", (string)null);
            });

        // Questions per PropertyId, each tied to one AppraisalMethod; forms include them through
        // FormSectionQuestions and appraisals answer them through AppraisalQuestionAnswers.
        modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("QuestionId")
                    .HasColumnType("int");

                // Nullable int; the answers themselves are stored in an nvarchar(max) column, so
                // the column type sets no length for them.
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

                b.ToTable("Questions", (string)null);
            });

        // Same lookup shape, stored as EmojiSetId, EmojiSetName and EmojiSetNameAlternate;
        // RatingScales may reference it.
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

        // Rating bands per PropertyId with an integer limit and a required Color kept in this same
        // table.
        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("OverallRatingId")
                    .HasColumnType("int");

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

        // Same lookup shape; PropertyPreferences.OverallRatingModeId references it and defaults to
        // 1.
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

        // Rating scales per PropertyId, each of one RatingScaleType and optionally one EmojiSet;
        // their scores are in RatingScaleScores, and an optional NumericScale value shares this
        // table.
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

                b.HasIndex("EmojiSetId")
                    .HasDatabaseName("IX_EmojiSet");

                b.HasIndex("RatingScaleTypeId")
                    .HasDatabaseName("IX_RatingScaleType");

                b.ToTable("RatingScales", (string)null);
            });

        // Score is part of the key, so each value appears once per scale, and other tables refer
        // to a score by its value: (PropertyId 2, scale 4, score 3) is one row.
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

        // Same lookup shape, stored as RatingScaleTypeId, RatingScaleTypeName and
        // RatingScaleTypeNameAlternate.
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

        // Roles per cluster; RoleProperties lists the PropertyId values a role applies to, and
        // RoleAdminUnits and UserRoles hang off those pairs.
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

                b.HasIndex("ClusterId")
                    .HasDatabaseName("IX_Cluster");

                b.ToTable("Roles", (string)null);
            });

        // PropertyId is shared by both references, so the admin unit must belong to a property the
        // role is granted on: row (3, 2, 15) needs RoleProperties (3, 2) and AdminUnits (2, 15).
        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
            {
                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                b.HasIndex("PropertyId", "AdminUnitId")
                    .HasDatabaseName("IX_AdminUnit");

                b.ToTable("RoleAdminUnits", (string)null);
            });

        // Grants a role on one property; the pair is the key that RoleAdminUnits and UserRoles
        // point at.
        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.HasKey("RoleId", "PropertyId");

                b.HasIndex("PropertyId")
                    .HasDatabaseName("IX_Property");

                b.ToTable("RoleProperties", (string)null);
            });

        // Users per cluster with a required UserType and an optional UserScope; UserId is supplied
        // by the inserting code.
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

                b.HasIndex("ClusterId")
                    .HasDatabaseName("IX_Cluster");

                b.HasIndex("UserScopeId")
                    .HasDatabaseName("IX_UserScope");

                b.HasIndex("UserTypeId")
                    .HasDatabaseName("IX_UserType");

                b.ToTable("Users", (string)null);
            });

        // Grants a role to a user on one property; the reference through (RoleId, PropertyId)
        // needs a matching RoleProperties row first. With one row per user, role and property, the
        // owned date period below gives each such grant a single period.
        modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
            {
                b.Property<int>("UserId")
                    .HasColumnType("int");

                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.HasKey("UserId", "RoleId", "PropertyId");

                // Backs the reference to RoleProperties; the primary key starts with UserId and
                // cannot serve lookups by role.
                b.HasIndex("RoleId", "PropertyId")
                    .HasDatabaseName("IX_RoleProperty");

                b.ToTable("UserRoles", (string)null);
            });

        // Same lookup shape, stored as ScopeID, ScopeName and ScopeNameAlternate.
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

        // Same lookup shape, stored as UserTypeId, UserTypeName and UserTypeNameAlternate.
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

        // From here each entity name is revisited to add relationships. A null second argument to
        // HasOne means the dependent has no reference navigation, and WithMany() without a name
        // means the principal has no collection, so such a link exists only as foreign key columns
        // and a constraint.
        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                // Optional because both key columns are nullable; NoAction means deleting an
                // employee who heads a unit fails in the database until that unit's head columns
                // are cleared.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                    .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber")
                    .OnDelete(DeleteBehavior.NoAction);

                // Self-reference within one PropertyId. With NoAction, a unit that still has
                // children cannot be deleted until they are deleted or moved; SQL Server also
                // rejects ON DELETE CASCADE on a self-referencing foreign key.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ParentAdminUnitId")
                    .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit")
                    .OnDelete(DeleteBehavior.NoAction);

                // NestedSet is an owned value stored in the AdminUnits table itself; its key
                // AdminUnitPropertyId and AdminUnitId maps onto the owner's key columns. Explicit
                // column names keep its three ints as LeftExtent, NodeLevel and RightExtent
                // instead of names prefixed with NestedSet_.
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

                // Required, so every AdminUnits row carries all three values in NOT NULL columns,
                // and EF refuses to save a unit whose NestedSet is null.
                b.Navigation("NestedSet")
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
            {
                // Cascade: deleting an admin unit deletes its AdminUnitPositions rows, but the
                // whole delete still fails if an employee points at one of them, because Employees
                // reference this table with NoAction.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany("AdminUnitPositions")
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .HasConstraintName("FK_AdminUnitPositions_AdminUnits")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Also Cascade, so deleting a position removes its placements under admin units,
                // subject to the same block from Employees.
                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .HasConstraintName("FK_AdminUnitPositions_Positions")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
            {
                // Appraisals reference Users twice, as appraiser and reviewer, both with NoAction,
                // so a user cannot be deleted while appraisals name them; the reviewer link below
                // has no IsRequired, matching its nullable column.
                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("AppraiserUserId")
                    .HasConstraintName("FK_Appraisal_Users_AppraiserUserId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("ReviewerUserId")
                    .HasConstraintName("FK_Appraisal_Users_ReviewerUserId")
                    .OnDelete(DeleteBehavior.NoAction);

                // NoAction: a state cannot be deleted while any appraisal is in it.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                    .WithMany()
                    .HasForeignKey("StateId")
                    .HasConstraintName("FK_Appraisals_AppraisalStates")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // The appraisal and the employee share one PropertyId column, so an appraisal can
                // never point at an employee of another PropertyId.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "EmployeeNumber")
                    .HasConstraintName("FK_Appraisals_Employees")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "FormId")
                    .HasConstraintName("FK_Appraisals_Forms")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // WithMany("Appraisals") names the collection on AppraisalRequest that lists these
                // rows; NoAction means a request cannot be deleted while it still has appraisals.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                    .WithMany("Appraisals")
                    .HasForeignKey("PropertyId", "RequestId")
                    .HasConstraintName("FK_Appraisals_AppraisalRequests")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        // Every link in the chain from answers to sections to appraisals is NoAction, so deletes
        // must go in that order: answers first, then sections, then the appraisal; deleting an
        // appraisal that still has sections fails.
        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                    .WithMany("AppraisalIndicatorAnswers")
                    .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                    .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Optional: with ScoreScaleId or Score NULL the database does not check this
                // reference, so unscored answers are allowed.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                    .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores")
                    .OnDelete(DeleteBehavior.NoAction);

                // NoAction: an indicator cannot be deleted while any appraisal answer refers to
                // it.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                    .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
            {
                // NoAction: a question cannot be deleted while answers use it.
                b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "QuestionId")
                    .HasConstraintName("FK_AppraisalQuestionAnswers_Questions")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // WithMany("AppraisalQuestionAnswers") names the collection on AppraisalSection;
                // together with the indicator answers these are the rows that block deleting a
                // section.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                    .WithMany("AppraisalQuestionAnswers")
                    .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                    .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
            {
                // A request's PropertyId must exist in Properties, and its requesting user in
                // Users; both are NoAction, so neither can be deleted while requests refer to
                // them.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_AppraisalRequests_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("RequestedByUserId")
                    .HasConstraintName("FK_AppraisalRequests_Users")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
            {
                // Methods are shared lookups; NoAction means a method in use by any section cannot
                // be deleted.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                    .WithMany()
                    .HasForeignKey("AppraisalMethodId")
                    .HasConstraintName("FK_AppraisalSections_AppraisalMethods")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // WithMany("AppraisalSections") names the collection on Appraisal; NoAction keeps
                // sections from disappearing with their appraisal.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                    .WithMany("AppraisalSections")
                    .HasForeignKey("PropertyId", "AppraisalId")
                    .HasConstraintName("FK_AppraisalSections_Appraisals")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                // NoAction: a company cannot be deleted while clusters refer to it.
                b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .HasConstraintName("FK_Clusters_Companies")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                // Optional link to the alternate language; NULL leaves it unchecked.
                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                    .WithMany()
                    .HasForeignKey("AlternateLanguageCode")
                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage")
                    .OnDelete(DeleteBehavior.NoAction);

                // WithOne makes this one-to-one, and HasForeignKey names the dependent type
                // explicitly because in a one-to-one link either side could hold the key. Cascade:
                // deleting a cluster removes its preferences row.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithOne("ClusterPreferences")
                    .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                    .HasConstraintName("FK_ClusterPreferences_Clusters")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Required, so every preferences row needs an existing default language, including
                // ENG when the database default fills the column.
                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                    .WithMany()
                    .HasForeignKey("DefaultLanguageCode")
                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
            {
                // Competencies reference Properties directly and, when CategoryId is set, a
                // category with the same PropertyId.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_Competencies_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyCategory", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "CategoryId")
                    .HasConstraintName("FK_Competencies_CompetencyCategories")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_CompetencyCategories_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
            {
                // WithMany("Indicators") names the collection on CompetencyProficiencyLevel;
                // NoAction means its indicators must be deleted before the pair itself.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                    .WithMany("Indicators")
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
            {
                // NoAction in both directions of this pair: a competency or proficiency level
                // cannot be deleted while a CompetencyProficiencyLevels row uses it.
                b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                    .WithMany("CompetencyProficiencyLevels")
                    .HasForeignKey("PropertyId", "CompetencyId")
                    .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ProficiencyLevelId")
                    .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Optional passing score; unchecked when either nullable column is NULL.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                    .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
            {
                // Each optional rule target below is NoAction, so a position state, admin unit,
                // grade, collection or position named by a rule cannot be deleted until the rule
                // stops naming it.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                    .WithMany()
                    .HasForeignKey("PositionStateId")
                    .HasConstraintName("FK_CompetencyRules_PositionStates")
                    .OnDelete(DeleteBehavior.NoAction);

                // Required: every rule belongs to an existing property.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_CompetencyRules_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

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
                // Cascade: deleting a rule deletes its outcomes, which also drop their own
                // reference to CompetencyProficiencyLevels.
                b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                    .WithMany("CompetencyRuleOutcomes")
                    .HasForeignKey("PropertyId", "RuleId")
                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // NoAction: a competency-level pair named by an outcome cannot be deleted while
                // that outcome exists.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
            {
                // Employee states and position states are shared lookups; NoAction keeps any state
                // in use from being deleted.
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

                // NoAction: a user linked to an employee cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("UserId")
                    .HasConstraintName("FK_Employees_Users")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Employee in admin unit 5 holding position 12 with grade 3 needs
                // AdminUnitPositions (PropertyId, 5, 12) here and PositionGrades (PropertyId, 12,
                // 3) in the next reference; both are NoAction, so neither pair can be removed
                // while the employee holds it.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                    .HasConstraintName("FK_Employees_AdminUnitPositions")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Because PositionGrades cascades from Grades and Positions, deleting a grade or
                // position tries to delete these rows and fails while any employee still points at
                // them.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId", "GradeId")
                    .HasConstraintName("FK_Employees_PositionGrades")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
            {
                // Forms need an existing appraisal type and property; both are NoAction.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                    .WithMany()
                    .HasForeignKey("AppraisalTypeId")
                    .HasConstraintName("FK_Forms_AppraisalTypes")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_Forms_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
            {
                // Shared method lookup; NoAction blocks deleting a method used by a form section.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                    .WithMany()
                    .HasForeignKey("AppraisalMethodId")
                    .HasConstraintName("FK_FormSections_AppraisalMethods")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // WithMany("FormSections") names the collection on Form; NoAction means a form's
                // sections must be deleted before the form.
                b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                    .WithMany("FormSections")
                    .HasForeignKey("PropertyId", "FormId")
                    .HasConstraintName("FK_FormSections_Forms")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
            {
                // Each question placed in a section must exist for the same PropertyId; NoAction
                // keeps a placed question from being deleted.
                b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "QuestionId")
                    .HasConstraintName("FK_FormSectionQuestions_Questions")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // WithMany("FormSectionQuestions") names the collection on FormSection; the
                // section's questions must be removed before the section, and the sections before
                // the form.
                b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                    .WithMany("FormSectionQuestions")
                    .HasForeignKey("PropertyId", "FormId", "SectionId")
                    .HasConstraintName("FK_FormSectionQuestions_FormSections")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
            {
                // NoAction: a property cannot be deleted while it has grades.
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
                // Cascade: deleting a grade collection deletes its membership rows.
                b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                    .WithMany("GradeCollectionItems")
                    .HasForeignKey("PropertyId", "CollectionId")
                    .HasConstraintName("FK_GradeCollectionItems_GradeCollections")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // NoAction: a grade that is a member of any collection cannot be deleted until it
                // is removed from it.
                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .HasConstraintName("FK_GradeCollectionItems_Grades")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
            {
                // NoAction: an interface type in use cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceType", null)
                    .WithMany()
                    .HasForeignKey("InterfaceTypeId")
                    .HasConstraintName("FK_Interfaces_InterfaceTypes")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
            {
                // NoAction: mappings must be removed before their InterfaceProperties row; when an
                // interface is deleted, its cascade to InterfaceProperties stops here and the
                // whole delete fails while mappings remain.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                    .WithMany("InterfaceAdminUnits")
                    .HasForeignKey("InterfaceId", "PropertyId")
                    .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Cascade: deleting an admin unit deletes its interface mappings.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
            {
                // WithMany("InterfaceGrades") names the collection on InterfaceProperty; NoAction
                // as for the admin unit mappings.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                    .WithMany("InterfaceGrades")
                    .HasForeignKey("InterfaceId", "PropertyId")
                    .HasConstraintName("FK_InterfaceGradeMappings_InterfaceProperties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Cascade: deleting a grade deletes its interface mappings.
                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .HasConstraintName("FK_InterfaceGradeMappings_Grades")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
            {
                // Cascade from the shared PositionStates table: deleting a state removes its
                // mappings across every interface and PropertyId.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                    .WithMany()
                    .HasForeignKey("PositionStateId")
                    .HasConstraintName("FK_InterfacePositionMappings_PositionStates")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // WithMany("InterfacePositions") names the collection on InterfaceProperty;
                // NoAction, so these mappings block deleting that row.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                    .WithMany("InterfacePositions")
                    .HasForeignKey("InterfaceId", "PropertyId")
                    .HasConstraintName("FK_InterfacePositionMappings_InterfaceProperties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Cascade: deleting a position deletes its interface mappings.
                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .HasConstraintName("FK_InterfacePositionMappings_Positions")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
            {
                // Cascade: deleting an interface deletes its InterfaceProperties rows, which
                // succeeds only if none of them still has mappings.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.Interface", null)
                    .WithMany("InterfaceProperties")
                    .HasForeignKey("InterfaceId")
                    .HasConstraintName("FK_InterfaceProperties_Interfaces")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Cascade from Properties as well, though most tables reference Properties with
                // NoAction, so deleting a property fails while grades, positions or other rows of
                // it exist.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_InterfaceProperties_Properties")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
            {
                // NoAction: a property cannot be deleted while it has positions.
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
                // Cascade: deleting a position collection deletes its membership rows.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                    .WithMany("PositionCollectionItems")
                    .HasForeignKey("PropertyId", "CollectionId")
                    .HasConstraintName("FK_PositionCollectionItems_PositionCollections")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // NoAction: a position that is a member of any collection cannot be deleted until
                // it is removed.
                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .HasConstraintName("FK_PositionCollectionItems_Positions")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
            {
                // Cascade from Grades: deleting grade 3 removes every PositionGrades row with that
                // grade, but the delete fails if an employee holds one of those pairs, and it is
                // blocked earlier by collections or rules naming the grade.
                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .HasConstraintName("FK_PositionGrades_Grades")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Cascade from Positions too; WithMany("PositionGrades") names the collection on
                // Position.
                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany("PositionGrades")
                    .HasForeignKey("PropertyId", "PositionId")
                    .HasConstraintName("FK_PositionGrades_Positions")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
            {
                // NoAction: a property cannot be deleted while it has proficiency levels.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_ProficiencyLevels_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Color is an owned value kept in ProficiencyLevels as one column named Color
                // holding HexCode, at most seven characters; its key is the owner's PropertyId and
                // LevelId.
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

                // Required, so every proficiency level must carry a non-null color value.
                b.Navigation("Color")
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
            {
                // NoAction: a cluster cannot be deleted while properties belong to it.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .HasConstraintName("FK_Properties_Clusters")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                // Required reference to OverallRatingModes; together with the default of 1 it
                // requires that lookup row to exist.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", null)
                    .WithMany()
                    .HasForeignKey("OverallRatingModeId")
                    .HasConstraintName("FK_PropertyPreferences_OverallRatingModes")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // One-to-one with Properties, the dependent named explicitly; Cascade removes the
                // preferences row with its property.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithOne("PropertyPreferences")
                    .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                    .HasConstraintName("FK_PropertyPreferences_Properties")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Required reference to WeighingMethods, also relying on the default of 1 when the
                // property is left at 0.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                    .WithMany()
                    .HasForeignKey("WeighingMethodId")
                    .HasConstraintName("FK_PropertyPreferences_WeighingMethods")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Optional; a set CompetencyRatingScaleId must name a rating scale of this same
                // PropertyId.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                    .HasConstraintName("FK_PropertyPreferences_RatingScales")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
            {
                // Questions need an existing method and property; both are NoAction.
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

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
            {
                // NoAction: a property cannot be deleted while it has overall ratings.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_OverallRatings_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Same owned Color setup as on ProficiencyLevels, stored in OverallRatings as a
                // single Color column keyed by PropertyId and OverallRatingId.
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

                // Required, so every overall rating must carry a color.
                b.Navigation("Color")
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
            {
                // Optional emoji set; NULL leaves it unchecked.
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

                // Required scale type; NoAction blocks deleting a type in use.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                    .WithMany()
                    .HasForeignKey("RatingScaleTypeId")
                    .HasConstraintName("FK_RatingScales_RatingScaleTypes")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Optional owned value stored in RatingScales; its properties LabelAnchorsFrom and
                // LabelAnchorsTo are stored as AnchorLabelFrom and AnchorLabelTo, so raw SQL must
                // use the column names.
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

                // Not required, unlike NestedSet and Color: all five columns are nullable, and
                // when every one is NULL EF reads NumericScale as null, so a NumericScale saved
                // with all values null comes back as no NumericScale.
                b.Navigation("NumericScale");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
            {
                // Scores reference Properties directly as well as through their scale.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_RatingScaleScores_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // WithMany("RatingScaleScores") names the collection on RatingScale; NoAction
                // means a scale's scores must be deleted first, and a score used by answers or
                // passing scores cannot be deleted at all.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                    .WithMany("RatingScaleScores")
                    .HasForeignKey("PropertyId", "RatingScaleId")
                    .HasConstraintName("FK_RatingScaleScores_RatingScales")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
            {
                // NoAction: a cluster cannot be deleted while it has roles.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .HasConstraintName("FK_Roles_Clusters")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
            {
                // Cascade: deleting an admin unit removes the role grants on it.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .HasConstraintName("FK_RoleAdminUnits_AdminUnits")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Cascade from RoleProperties, named RoleAdminUnits on that side.
                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                    .WithMany("RoleAdminUnits")
                    .HasForeignKey("RoleId", "PropertyId")
                    .HasConstraintName("FK_RoleAdminUnits_RoleProperties")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                // NoAction: a property cannot be deleted while roles are granted on it.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .HasConstraintName("FK_RoleProperties_Properties")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Cascade: deleting a role removes its RoleProperties rows, and through them their
                // RoleAdminUnits and UserRoles rows, all in one delete.
                b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                    .WithMany("RoleProperties")
                    .HasForeignKey("RoleId")
                    .HasConstraintName("FK_RoleProperties_Roles")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
            {
                // NoAction: a cluster cannot be deleted while users belong to it.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .HasConstraintName("FK_Users_Clusters")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                // Optional scope; a NULL UserScopeId leaves it unchecked.
                b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                    .WithMany()
                    .HasForeignKey("UserScopeId")
                    .HasConstraintName("FK_Users_UserScopes")
                    .OnDelete(DeleteBehavior.NoAction);

                // Required user type; NoAction blocks deleting a type in use.
                b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                    .WithMany()
                    .HasForeignKey("UserTypeId")
                    .HasConstraintName("FK_Users_UserTypes")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
            {
                // Cascade: deleting a user removes their role grants, though references from
                // appraisals, requests and employees still block that delete.
                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("UserId")
                    .HasConstraintName("FK_UserRoles_Users")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Cascade from RoleProperties, named UserRoles on that side.
                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                    .WithMany("UserRoles")
                    .HasForeignKey("RoleId", "PropertyId")
                    .HasConstraintName("FK_UserRoles_RoleProperties")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Owned period stored in UserRoles: StartDate is a required date and EndDate a
                // nullable date, both without time of day; the period's key is the owner's
                // three-column key.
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

                // Required, so every UserRoles row must carry a start date.
                b.Navigation("DatePeriod")
                    .IsRequired();
            });

        // This last pass declares the navigations on the principal types; each name must match the
        // one given to WithMany or WithOne above, and none adds a column.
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
                b.Navigation("AppraisalIndicatorAnswers");

                b.Navigation("AppraisalQuestionAnswers");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                // A single reference rather than a collection, matching the one-to-one link to
                // ClusterPreferences.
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

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
            {
                // InterfaceProperty exposes all three mapping collections, one for each mapping
                // table.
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

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
            {
                // A single reference, matching the one-to-one link to PropertyPreferences.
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
                // RoleProperty exposes both collections that cascade from it, RoleAdminUnits and
                // UserRoles.
                b.Navigation("RoleAdminUnits");

                b.Navigation("UserRoles");
            });
#pragma warning restore 612, 618
    }
}
