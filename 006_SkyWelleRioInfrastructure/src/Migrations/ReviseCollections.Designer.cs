using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240827131304_ReviseCollections")]
    public partial class ReviseCollections : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            // These annotations let EF compare this model with the next one. The 128 limit matches
            // SQL Server identifier length.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Identity columns are the model-wide default for generated integer keys. None of the
            // keys in this snapshot record value generation, so they are not identity columns.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                // PropertyId leads the key of every property-owned table. Each foreign key between
                // those tables includes it, so rows cannot reference rows of another property.
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                // No value generation is recorded for this key, so the application supplies
                // AdminUnitId itself. It only needs to be unique within its property.
                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                b.Property<string>("AdminUnitHeadNumber")
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                b.Property<int?>("AdminUnitHeadPropertyId")
                    .HasColumnType("int");

                b.Property<string>("AdminUnitName")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                b.Property<string>("AdminUnitNameAlternate")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                // EF Core leaves out a bool still equal to the CLR default false on insert, so the
                // database default applies and the row is stored as true. The same rule holds for
                // every IsActive column with a default of true.
                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.Property<int?>("ParentAdminUnitId")
                    .HasColumnType("int");

                // The composite key makes AdminUnitId unique per property, not globally. Two
                // properties can both have unit 1.
                b.HasKey("PropertyId", "AdminUnitId");

                // This index matches the optional head-employee foreign key.
                b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }).HasDatabaseName("IX_AdminUnitHead");

                // This index matches the parent-unit foreign key and supports lookups of a unit's
                // children.
                b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }).HasDatabaseName("IX_ParentAdminUnit");

                b.ToTable("AdminUnits");
            });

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

                // Each row states that a position is offered in an admin unit. There is at most
                // one row per unit and position pair.
                b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                // This index supports lookups by position and the foreign key from Positions.
                b.HasIndex(new[] { "PropertyId", "PositionId" }).HasDatabaseName("IX_Position");

                b.ToTable("AdminUnitPositions");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
            {
                // Lookup tables map a shared ID, Name and NameAlternate shape onto table-specific
                // column names. Code uses the property names, while SQL uses the column names.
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

                // No value generation is recorded, so lookup ids are fixed values supplied when
                // rows are inserted. Other tables refer to them by number.
                b.HasKey("ID");

                b.ToTable("AppraisalMethods");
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

                b.ToTable("AppraisalTypes");
            });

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

                b.ToTable("WeighingMethods");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                // No value generation is recorded here, although identity columns are enabled for
                // the model, so ids are assigned by the application.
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

                b.HasIndex(new[] { "CompanyId" }).HasDatabaseName("IX_Company");

                b.ToTable("Clusters");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                b.Property<int>("ClusterId")
                    .HasColumnType("int");

                b.Property<string>("AlternateLanguageCode")
                    .HasMaxLength(3)
                    .HasColumnType("nvarchar(3)");

                // EF Core leaves a property out of the insert when it still holds its CLR default,
                // which is null for a string, so the database default "ENG" is used instead. Any
                // explicit code must exist in SystemLanguages.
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

                // This index supports the foreign key to SystemLanguages for the alternate
                // language.
                b.HasIndex(new[] { "AlternateLanguageCode" }).HasDatabaseName("IX_AlternateLanguage");

                b.HasIndex(new[] { "DefaultLanguageCode" }).HasDatabaseName("IX_DefaultLanguage");

                b.ToTable("ClusterPreferences");
            });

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

                // Two characters hold the UI culture code, separately from the three-character
                // LanguageCode key.
                b.Property<string>("UICultureCode")
                    .IsRequired()
                    .HasMaxLength(2)
                    .HasColumnType("nvarchar(2)");

                // The language code string itself is the key. ClusterPreferences refers to it
                // directly, so changing a code means updating those references.
                b.HasKey("LanguageCode");

                b.ToTable("SystemLanguages");
            });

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

                b.ToTable("Competencies");
            });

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

                // With no value sent on insert, the database stores false.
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

                // IndicatorNumber is a separate column from the IndicatorId key. No uniqueness is
                // declared for it.
                b.Property<int>("IndicatorNumber")
                    .HasColumnType("int");

                // Two decimal places are kept. A third of 100 is stored as 33.33, so three equal
                // weights add up to 99.99, not 100.
                b.Property<decimal>("Weight")
                    .HasColumnType("decimal(19,2)");

                // Indicators are keyed within a competency-level pair, so the same IndicatorId can
                // recur under other pairs.
                b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                b.ToTable("CompetencyIndicators");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CompetencyId")
                    .HasColumnType("int");

                b.Property<int>("ProficiencyLevelId")
                    .HasColumnType("int");

                // The same insert rule applies here: a false left at its CLR default is not sent,
                // so the stored value is true.
                b.Property<bool>("HasEqualWeightIndicators")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                // PassingScore and PassingScoreScaleId together form the reference to a
                // rating-scale score.
                b.Property<int>("PassingScore")
                    .HasColumnType("int");

                b.Property<int>("PassingScoreScaleId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                // This index supports the reference to ProficiencyLevels, which is keyed on
                // PropertyId and LevelId.
                b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }).HasDatabaseName("IX_ProficiencyLevel");

                // This index has the same column order as the reference to RatingScaleScores.
                b.HasIndex(new[] { "PropertyId", "PassingScoreScaleId", "PassingScore" }).HasDatabaseName("IX_PassingScore");

                b.ToTable("CompetencyProficiencyLevels");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("RuleId")
                    .HasColumnType("int");

                // Nullable scope columns let a rule match on any subset of unit, grade, grade
                // collection, position, position collection and position state.
                b.Property<int?>("AdminUnitId")
                    .HasColumnType("int");

                b.Property<int?>("GradeCollectionId")
                    .HasColumnType("int");

                b.Property<int?>("GradeId")
                    .HasColumnType("int");

                // The same insert rule applies here: a false left at its CLR default is not sent,
                // so the stored value is true.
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

                // RuleNumber is not part of the key. No uniqueness is declared for it.
                b.Property<int>("RuleNumber")
                    .HasColumnType("int");

                // Rules are keyed per property.
                b.HasKey("PropertyId", "RuleId");

                b.HasIndex(new[] { "PositionStateId" }).HasDatabaseName("IX_PositionState");

                b.HasIndex(new[] { "PropertyId", "AdminUnitId" }).HasDatabaseName("IX_AdminUnit");

                b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }).HasDatabaseName("IX_GradeCollection");

                b.HasIndex(new[] { "PropertyId", "GradeId" }).HasDatabaseName("IX_Grade");

                b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }).HasDatabaseName("IX_PositionCollection");

                b.HasIndex(new[] { "PropertyId", "PositionId" }).HasDatabaseName("IX_Position");

                b.ToTable("CompetencyRules");
            });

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

                // Weights are kept to two decimals. Code that checks whether weights sum to a
                // total must allow for rounding at the second decimal.
                b.Property<decimal>("Weight")
                    .HasColumnType("decimal(19,2)");

                // Outcomes are numbered within their rule. The competency and level of an outcome
                // are not part of the key, so duplicates are not prevented by the schema.
                b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                // This index follows the three-column reference to CompetencyProficiencyLevels.
                b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }).HasDatabaseName("IX_ProficiencyLevels");

                b.ToTable("CompetencyRuleOutcomes");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                // The employee number is text of at most six characters and is unique per
                // property. Together with PropertyId it is the key other tables use to reference
                // an employee.
                b.Property<string>("EmployeeNumber")
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                b.Property<string>("BusinessEmail")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                // Of the four name parts, only the first and fourth are required.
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

                // The date type stores no time of day.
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

                // This key is the target of the head-of-unit and user-employee references, which
                // include their own property column.
                b.HasKey("PropertyId", "EmployeeNumber");

                b.HasIndex(new[] { "EmployeeStateId" }).HasDatabaseName("IX_EmployeeState");

                b.HasIndex(new[] { "PositionStateId" }).HasDatabaseName("IX_PositionState");

                // This index matches the employee's reference to the admin-unit position.
                b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }).HasDatabaseName("IX_AdminUnitPosition");

                // This index matches the employee's reference to the position grade.
                b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }).HasDatabaseName("IX_PositionGrade");

                b.ToTable("Employees");
            });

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

                b.ToTable("EmployeeStates");
            });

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

                // Forms are keyed per property. The appraisal type is a global lookup.
                b.HasKey("PropertyId", "FormId");

                b.HasIndex(new[] { "AppraisalTypeId" }).HasDatabaseName("IX_AppraisalType");

                b.ToTable("Forms");
            });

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

                // Sections are keyed within a form. SectionNumber is a separate ordering column
                // with no uniqueness declared.
                b.HasKey("PropertyId", "FormId", "SectionId");

                b.HasIndex(new[] { "AppraisalMethodId" }).HasDatabaseName("IX_AppraisalMethod");

                b.ToTable("FormSections");
            });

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

                // A question can appear in a given section only once, but it can appear in many
                // sections and forms.
                b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                // This index supports the reference to Questions and finds where a question is
                // used.
                b.HasIndex(new[] { "PropertyId", "QuestionId" }).HasDatabaseName("IX_Question");

                b.ToTable("FormSectionQuestions");
            });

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

                b.ToTable("GradeCollections");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionLink", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CollectionId")
                    .HasColumnType("int");

                b.Property<int>("GradeId")
                    .HasColumnType("int");

                // These link rows are pure membership: a grade may belong to many collections, and
                // a collection to many grades.
                b.HasKey("PropertyId", "CollectionId", "GradeId");

                b.HasIndex(new[] { "PropertyId", "GradeId" }).HasDatabaseName("IX_Grade");

                b.ToTable("GradeCollectionLinks");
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

                b.ToTable("Positions");
            });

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

                b.ToTable("PositionCollections");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionLink", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CollectionId")
                    .HasColumnType("int");

                b.Property<int>("PositionId")
                    .HasColumnType("int");

                // These link rows are pure membership: a position may belong to many collections,
                // and a collection to many positions.
                b.HasKey("PropertyId", "CollectionId", "PositionId");

                b.HasIndex(new[] { "PropertyId", "PositionId" }).HasDatabaseName("IX_Position");

                b.ToTable("PositionCollectionLinks");
            });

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

                // Each row allows one grade for one position. Employees must match one of these
                // rows.
                b.HasKey("PropertyId", "PositionId", "GradeId");

                b.HasIndex(new[] { "PropertyId", "GradeId" }).HasDatabaseName("IX_Grade");

                b.ToTable("PositionGrades");
            });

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

                b.ToTable("PositionStates");
            });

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

                // LevelNumber is stored apart from the LevelId key. No uniqueness is declared for
                // it.
                b.Property<int>("LevelNumber")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "LevelId");

                b.ToTable("ProficiencyLevels");
            });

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
                    .HasMaxLength(2)
                    .HasColumnType("nvarchar(2)");

                b.HasKey("PropertyId");

                b.HasIndex(new[] { "ClusterId" }).HasDatabaseName("IX_Cluster");

                b.ToTable("Properties");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int?>("CompetencyRatingScaleId")
                    .HasColumnType("int");

                // DefaultPageSize has no database default, so code must always set it.
                b.Property<int>("DefaultPageSize")
                    .HasColumnType("int");

                b.Property<string>("TimeZoneID")
                    .HasMaxLength(100)
                    .HasColumnType("nvarchar(100)");

                // The default of 1 must match an existing WeighingMethods row, because the
                // reference is required. EF Core leaves out a value still equal to the CLR default
                // 0 on insert, so a 0 set in code becomes 1 in the database.
                b.Property<int>("WeighingMethodId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(1);

                b.HasKey("PropertyId");

                b.HasIndex(new[] { "WeighingMethodId" }).HasDatabaseName("IX_WeighingMethod");

                b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }).HasDatabaseName("IX_CompetencyRatingScale");

                b.ToTable("PropertyPreferences");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("QuestionId")
                    .HasColumnType("int");

                // A null value means no character limit is recorded.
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

                b.HasIndex(new[] { "AppraisalMethodId" }).HasDatabaseName("IX_AppraisalMethod");

                b.ToTable("Questions");
            });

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

                b.ToTable("EmojiSets");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("RatingScaleId")
                    .HasColumnType("int");

                b.Property<int?>("EmojiSetId")
                    .HasColumnType("int");

                // The count is nullable and is not checked against the rows in RatingScaleScores.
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

                // Scales are keyed per property, so each property keeps its own set of scales.
                b.HasKey("PropertyId", "RatingScaleId");

                b.HasIndex(new[] { "EmojiSetId" }).HasDatabaseName("IX_EmojiSet");

                b.HasIndex(new[] { "RatingScaleTypeId" }).HasDatabaseName("IX_RatingScaleType");

                b.ToTable("RatingScales");
            });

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

                // The score value itself is part of the key, so a scale cannot define the same
                // score twice.
                b.HasKey("PropertyId", "RatingScaleId", "Score");

                b.ToTable("RatingScaleScores");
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

                b.ToTable("RatingScaleTypes");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
            {
                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("ClusterId")
                    .HasColumnType("int");

                // This is the only unbounded text column in the model.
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

                b.HasIndex(new[] { "ClusterId" }).HasDatabaseName("IX_Cluster");

                b.ToTable("Roles");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
            {
                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                // This key means a role can be granted an admin unit only once per property.
                b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                b.HasIndex(new[] { "PropertyId", "AdminUnitId" }).HasDatabaseName("IX_AdminUnit");

                b.ToTable("RoleAdminUnits");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                // One row per role and property. User assignments and unit access both reference
                // this pair.
                b.HasKey("RoleId", "PropertyId");

                b.HasIndex(new[] { "PropertyId" }).HasDatabaseName("IX_Property");

                b.ToTable("RoleProperties");
            });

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

                // LoginId is required, but no unique index is declared for it.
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

                b.HasIndex(new[] { "ClusterId" }).HasDatabaseName("IX_Cluster");

                b.HasIndex(new[] { "UserScopeId" }).HasDatabaseName("IX_UserScope");

                b.HasIndex(new[] { "UserTypeId" }).HasDatabaseName("IX_UserType");

                b.HasIndex(new[] { "EmployeePropertyId", "EmployeeNumber" }).HasDatabaseName("IX_Employee");

                b.ToTable("Users");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
            {
                b.Property<int>("UserId")
                    .HasColumnType("int");

                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                // EndDate is nullable, while StartDate is required.
                b.Property<DateTime?>("EndDate")
                    .HasColumnType("date");

                b.Property<DateTime>("StartDate")
                    .HasColumnType("date");

                // A user holds a given role at a given property only once. Repeated periods cannot
                // be stored as separate rows.
                b.HasKey("UserId", "RoleId", "PropertyId");

                // This index matches the reference to RoleProperties.
                b.HasIndex(new[] { "RoleId", "PropertyId" }).HasDatabaseName("IX_RoleProperty");

                b.ToTable("UserRoles");
            });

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

                b.ToTable("UserScopes");
            });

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

                b.ToTable("UserTypes");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                // The head employee is located by its own property column, not by the unit's
                // PropertyId, so the head may belong to a different property. The head is
                // optional: a null in either column skips the check.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                // The parent reference reuses PropertyId, so a parent unit must belong to the same
                // property. ParentAdminUnitId is nullable, and SQL Server does not check a
                // composite foreign key while any of its columns is null, so a null parent marks a
                // top-level unit. Child units block deletion of their parent.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ParentAdminUnitId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                // The nested-set value is stored in the AdminUnits table itself rather than in a
                // table of its own. Its key repeats the owner's key, so every admin unit has
                // exactly one LeftExtent, RightExtent and NodeLevel. In the nested-set model, a
                // unit's descendants are the units whose LeftExtent lies between its own extents.
                // The descendant count is (RightExtent - LeftExtent - 1) / 2, so a unit spanning
                // 1..6 has (6 - 1 - 1) / 2 = 2 descendants.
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

                // The nested set is a required dependent, so an admin unit cannot be saved without
                // its extents and level. Because it shares the AdminUnits row, those three columns
                // are not nullable.
                b.Navigation("NestedSet")
                    .IsRequired();
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
            {
                // Deleting an admin unit removes its position links. Employees reference those
                // links with no action, so the delete fails while any employee sits in one of the
                // unit's positions.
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

            // Cluster, property, role and user all point upward with no action, so a parent cannot
            // be deleted while children remain.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Clusters_Companies");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                // The alternate language is optional. A null skips the check, and a code that is
                // set must exist in SystemLanguages.
                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                    .WithMany()
                    .HasForeignKey("AlternateLanguageCode")
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                // Preferences share the cluster's key, so a cluster has at most one preferences
                // row, and that row is deleted with the cluster.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithOne("ClusterPreferences")
                    .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_ClusterPreferences_Clusters");

                // The default language must exist in SystemLanguages. The "ENG" column default
                // only works if a language with that code is present before preferences are
                // inserted.
                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                    .WithMany()
                    .HasForeignKey("DefaultLanguageCode")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Competencies_Properties");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
            {
                // Indicators hang off a competency-level pair. With no action on delete, the pair
                // cannot be removed until its indicators are deleted.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                    .WithMany("Indicators")
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
            {
                // Levels of a competency are not cascaded, so a competency with defined levels
                // cannot be deleted directly.
                b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                    .WithMany("CompetencyProficiencyLevels")
                    .HasForeignKey("PropertyId", "CompetencyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                // The proficiency level must be defined for the same property as the competency.
                b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ProficiencyLevelId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                // The passing score is a composite reference to one row of RatingScaleScores.
                // PassingScore must be a score that is actually defined for the scale in
                // PassingScoreScaleId, at the same property. A score of 3 on a scale that only
                // defines 1, 2, 4 and 5 is rejected by the database.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
            {
                // The position state is a global lookup and is not scoped by property.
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

                // Every scope column on a rule is optional, and each one is checked against the
                // same property as the rule. A null column adds no constraint.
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
                // Deleting a rule also deletes all of its outcomes, so outcomes never outlive
                // their rule.
                b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                    .WithMany("CompetencyRuleOutcomes")
                    .HasForeignKey("PropertyId", "RuleId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                // A rule outcome can only name a competency and level pair that already exists in
                // CompetencyProficiencyLevels for the same property. A level that is not defined
                // for that competency cannot be targeted.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
            });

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

                // An employee's unit and position must together name an existing
                // AdminUnitPositions row. An employee can therefore only hold a position that is
                // offered in their admin unit within the same property.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Employees_AdminUnitPositions");

                // PositionId is shared with the admin-unit-position key above, so the same
                // position must also have a PositionGrades row for the employee's grade. Example:
                // position 4 in unit 10 with grade 2 needs both (P, 10, 4) in AdminUnitPositions
                // and (P, 4, 2) in PositionGrades.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId", "GradeId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Employees_PositionGrades");
            });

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
            {
                // The section's appraisal method and each question's appraisal method are separate
                // references. The schema does not require them to match.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                    .WithMany()
                    .HasForeignKey("AppraisalMethodId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_FormSections_AppraisalMethods");

                // Sections are not cascaded from forms, so a form's sections, and then their
                // question links, must be deleted before the form.
                b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                    .WithMany("FormSections")
                    .HasForeignKey("PropertyId", "FormId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_FormSections_Forms");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
            {
                // A question used on any form section cannot be deleted. The question must belong
                // to the same property as the form.
                b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "QuestionId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_FormSectionQuestions_Questions");

                // Question links must be removed before their section can be deleted.
                b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                    .WithMany("FormSectionQuestions")
                    .HasForeignKey("PropertyId", "FormId", "SectionId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_FormSectionQuestions_FormSections");
            });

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionLink", b =>
            {
                // Deleting a grade collection removes its membership rows. Rules that reference
                // the collection still block the delete.
                b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                    .WithMany("GradeCollectionLinks")
                    .HasForeignKey("PropertyId", "CollectionId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_GradeCollectionLinks_GradeCollections");

                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_GradeCollectionLinks_Grades");
            });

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionLink", b =>
            {
                // Deleting a position collection removes its membership rows. Rules that reference
                // the collection still block the delete.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                    .WithMany("PositionCollectionLinks")
                    .HasForeignKey("PropertyId", "CollectionId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_PositionCollectionLinks_PositionCollections");

                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_PositionCollectionLinks_Positions");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
            {
                // Deleting a grade removes its position-grade rows. Employees reference those rows
                // with no action, so the delete fails while any employee holds that position and
                // grade.
                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_PositionGrades_Grades");

                // Deleting a position removes its grade rows. It is blocked by the no-action
                // references from employees, rules, collections and admin-unit links.
                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany("PositionGrades")
                    .HasForeignKey("PropertyId", "PositionId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_PositionGrades_Positions");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_ProficiencyLevels_Properties");

                // The colour is stored as a single Color column on the ProficiencyLevels row and
                // is required, so every level must have one.
                b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                {
                    b1.Property<int>("ProficiencyLevelPropertyId")
                        .HasColumnType("int");

                    b1.Property<int>("ProficiencyLevelLevelId")
                        .HasColumnType("int");

                    // Seven characters is enough for a '#' followed by six hex digits, for example
                    // "#1A2B3C". A longer value is rejected by the database.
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

                b.Navigation("Color")
                    .IsRequired();
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Properties_Clusters");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                // Preferences share the property's key, so a property has at most one preferences
                // row, and that row is deleted with the property. Deleting a property is still
                // blocked by the many no-action references from its grades, positions, forms and
                // other child tables.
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

                // The preferred rating scale must be one of this property's own scales, because
                // PropertyId is part of the reference. When CompetencyRatingScaleId is null, the
                // constraint is not checked.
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

                // Numeric-scale settings are stored in the RatingScales row, and the navigation is
                // optional. Every column is nullable, so a scale whose range, step and anchor
                // labels are all null loads with no numeric scale.
                b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                {
                    b1.Property<int>("RatingScalePropertyId")
                        .HasColumnType("int");

                    b1.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    // The property is named LabelAnchorsFrom but is stored in the AnchorLabelFrom
                    // column. Queries written in SQL must use the column name.
                    b1.Property<string>("LabelAnchorsFrom")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("AnchorLabelFrom");

                    // The property is named LabelAnchorsTo but is stored in the AnchorLabelTo
                    // column.
                    b1.Property<string>("LabelAnchorsTo")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("AnchorLabelTo");

                    // RangeFrom, RangeTo and StepSize are independent nullable ints, and the
                    // schema places no check on how they relate. For example, 1 to 5 with a step
                    // of 1 gives five points.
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

                // Unlike the nested set and colour, this navigation is not required, so scales of
                // other kinds can leave it empty.
                b.Navigation("NumericScale");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
            {
                // A second reference, on PropertyId alone, ties every score directly to a
                // property, in addition to the link through its scale.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_RatingScaleScores_Properties");

                // Scores belong to one scale of the same property. Deleting the scale is blocked
                // while it still has scores, or while any passing score or preference uses it.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                    .WithMany("RatingScaleScores")
                    .HasForeignKey("PropertyId", "RatingScaleId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_RatingScaleScores_RatingScales");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Roles_Clusters");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
            {
                // Deleting an admin unit removes its role access rows automatically. The delete
                // still fails if anything with a no-action reference, such as employees, rules or
                // child units, points at the unit.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                // Admin-unit access for a role hangs off the role-and-property link, so a role
                // must be linked to a property before any of that property's units can be
                // attached.
                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                    .WithMany("RoleAdminUnits")
                    .HasForeignKey("RoleId", "PropertyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_RoleProperties_Properties");

                // Links of a role to properties are not cascaded, so a role can only be deleted
                // once its property links are gone.
                b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                    .WithMany("RoleProperties")
                    .HasForeignKey("RoleId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_RoleProperties_Roles");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Users_Clusters");

                // UserScopeId is nullable, so a user may have no scope. Any value that is set must
                // exist in UserScopes.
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

                // The employee link is optional and located by its own property column, so a user
                // may be tied to an employee at any property. A null in either column skips the
                // check.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("EmployeePropertyId", "EmployeeNumber")
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_Users_Employees");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
            {
                // Deleting a user deletes their role assignments with it.
                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("UserId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade)
                    .HasConstraintName("FK_UserRoles_Users");

                // A user can be given a role only at a property that the role is linked to through
                // RoleProperties. Removing that RoleProperties row is blocked while any UserRoles
                // row still uses it.
                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                    .WithMany()
                    .HasForeignKey("RoleId", "PropertyId")
                    .IsRequired()
                    .OnDelete(DeleteBehavior.NoAction)
                    .HasConstraintName("FK_UserRoles_RoleProperties");
            });

            // These blocks only register collection navigations that were configured earlier.
            // Removing one would drop that navigation from the next generated migration's model.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.Navigation("GradeCollectionLinks");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.Navigation("PositionCollectionLinks");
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Navigation("RoleAdminUnits");
                });
        }
    }
}
