#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

public partial class Sync2 : Migration
{
    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        // Identifiers longer than 128 characters are truncated, so long constraint and index names
        // must stay unique within that length.
        modelBuilder
            .HasAnnotation("ProductVersion", "8.0.4")
            .HasAnnotation("Relational:MaxIdentifierLength", 128);

        // Identity columns are the model default, but key properties here are set without identity
        // settings of their own.
        SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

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

                // The database supplies true when the insert omits the value. Because of that, a
                // false set in code on a new entity may be read by EF as unset.
                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.Property<int?>("ParentAdminUnitId")
                    .HasColumnType("int");

                b.Property<int?>("SyncStateId")
                    .HasColumnType("int");

                // A composite key scoped by property. Every foreign key into admin units must
                // carry the PropertyId.
                b.HasKey("PropertyId", "AdminUnitId");

                b.HasIndex("SyncStateId");

                b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                    .HasDatabaseName("IX_AdminUnitHead");

                // Supports lookups of child units by parent within a property.
                b.HasIndex("PropertyId", "ParentAdminUnitId")
                    .HasDatabaseName("IX_ParentAdminUnit");

                b.ToTable("AdminUnits");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("LevelNumber")
                    .HasColumnType("int");

                b.Property<string>("LevelName")
                    .IsRequired()
                    .HasMaxLength(25)
                    .HasColumnType("nvarchar(25)");

                b.Property<string>("LevelNameAlternate")
                    .HasMaxLength(25)
                    .HasColumnType("nvarchar(25)");

                b.Property<int?>("SyncStateId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "LevelNumber");

                b.HasIndex("SyncStateId");

                b.ToTable("AdminUnitLevels");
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

                // A unit may list a position only once, and employees reference this exact triple.
                b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                b.HasIndex("PropertyId", "PositionId")
                    .HasDatabaseName("IX_Position");

                b.ToTable("AdminUnitPositions");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.AppraisalRule", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("RuleId")
                    .HasColumnType("int");

                b.Property<int?>("AdminUnitId")
                    .HasColumnType("int");

                b.Property<int?>("AdminUnitLevelNumber")
                    .HasColumnType("int");

                b.Property<string>("AppraiseeEmployeeNumber")
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                b.Property<string>("AppraiserEmployeeNumber")
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                b.Property<int?>("AppraiserPropertyId")
                    .HasColumnType("int");

                b.Property<int?>("DesignationId")
                    .HasColumnType("int");

                b.Property<int?>("EmployeeCollectionId")
                    .HasColumnType("int");

                b.Property<int?>("GradeCollectionId")
                    .HasColumnType("int");

                b.Property<int?>("GradeId")
                    .HasColumnType("int");

                b.Property<int?>("PositionCollectionId")
                    .HasColumnType("int");

                b.Property<int?>("PositionId")
                    .HasColumnType("int");

                b.Property<int?>("PositionStateId")
                    .HasColumnType("int");

                b.Property<int>("RuleNumber")
                    .HasColumnType("int");

                // RuleId is unique only within a property.
                b.HasKey("PropertyId", "RuleId");

                b.HasIndex("DesignationId")
                    .HasDatabaseName("IX_Designation");

                b.HasIndex("PositionStateId")
                    .HasDatabaseName("IX_PositionState");

                // The index name differs from the appraisee index so both can exist on this table.
                b.HasIndex("AppraiserPropertyId", "AppraiserEmployeeNumber")
                    .HasDatabaseName("IX_AppraiserEmployee");

                b.HasIndex("PropertyId", "AdminUnitId")
                    .HasDatabaseName("IX_AdminUnit");

                b.HasIndex("PropertyId", "AdminUnitLevelNumber")
                    .HasDatabaseName("IX_AdminUnitLevel");

                b.HasIndex("PropertyId", "AppraiseeEmployeeNumber")
                    .HasDatabaseName("IX_AppraiseeEmployee");

                b.HasIndex("PropertyId", "EmployeeCollectionId")
                    .HasDatabaseName("IX_EmployeeCollection");

                b.HasIndex("PropertyId", "GradeCollectionId")
                    .HasDatabaseName("IX_GradeCollection");

                b.HasIndex("PropertyId", "GradeId")
                    .HasDatabaseName("IX_Grade");

                b.HasIndex("PropertyId", "PositionCollectionId")
                    .HasDatabaseName("IX_PositionCollection");

                // Index names such as IX_Position recur on other tables. SQL Server only requires
                // index names to be unique per table.
                b.HasIndex("PropertyId", "PositionId")
                    .HasDatabaseName("IX_Position");

                b.ToTable("AppraisalRules");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.Designation", b =>
            {
                // The CLR property ID maps to DesignationId, and the column order fixes the key as
                // the first column.
                b.Property<int>("ID")
                    .HasColumnType("int")
                    .HasColumnName("DesignationId")
                    .HasColumnOrder(0);

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("DesignationName")
                    .HasColumnOrder(1);

                b.Property<string>("NameAlternate")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("DesignationNameAlternate")
                    .HasColumnOrder(2);

                b.HasKey("ID");

                b.ToTable("Designations");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AppraisalId")
                    .HasColumnType("int");

                // Required. Every appraisal must have an appraiser user.
                b.Property<int>("AppraiserUserId")
                    .HasColumnType("int");

                // A date column, so any time of day is dropped when stored.
                b.Property<DateTime>("DueDate")
                    .HasColumnType("date");

                b.Property<string>("EmployeeNumber")
                    .IsRequired()
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                b.Property<int>("FormId")
                    .HasColumnType("int");

                // This keeps one decimal place, so a computed score of 3.456 is stored as about
                // 3.5. The value stays null until a score is set.
                b.Property<decimal?>("OverallScore")
                    .HasColumnType("decimal(19,1)");

                b.Property<int>("RequestId")
                    .HasColumnType("int");

                // Null while no reviewer is assigned.
                b.Property<int?>("ReviewerUserId")
                    .HasColumnType("int");

                b.Property<int>("StateId")
                    .HasColumnType("int");

                // This appraisal weight is a whole number, unlike the decimal weights on
                // indicators and outcomes.
                b.Property<int>("Weight")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "AppraisalId");

                b.HasIndex("AppraiserUserId")
                    .HasDatabaseName("IX_AppraiserUser");

                b.HasIndex("ReviewerUserId")
                    .HasDatabaseName("IX_ReviewerUser");

                b.HasIndex("StateId")
                    .HasDatabaseName("IX_AppraisalState");

                b.HasIndex("PropertyId", "EmployeeNumber")
                    .HasDatabaseName("IX_Employee");

                b.HasIndex("PropertyId", "FormId")
                    .HasDatabaseName("IX_Form");

                b.HasIndex("PropertyId", "RequestId")
                    .HasDatabaseName("IX_AppraisalRequest");

                b.ToTable("Appraisals");
            });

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

                // The database fills in false if the insert leaves this out. On
                // AppraisalQuestionAnswer the same flag has no default and must always be
                // supplied.
                b.Property<bool>("IsNA")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(false);

                b.Property<string>("Notes")
                    .HasColumnType("nvarchar(max)");

                b.Property<int?>("Score")
                    .HasColumnType("int");

                b.Property<int?>("ScoreScaleId")
                    .HasColumnType("int");

                // Four decimal places are kept here, while the indicator and outcome weights allow
                // two. An indicator weight of 33.33 can therefore be stored at greater precision
                // per answer.
                b.Property<decimal>("Weight")
                    .HasColumnType("decimal(19,4)");

                // There is one answer per indicator per section. The indicator is fully qualified
                // by competency and proficiency level, so the same indicator under another level
                // is a separate row.
                b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                // The score is stored as a value of a specific scale, so changing a scale's score
                // list can orphan existing answers. The NoAction delete blocks removal of scores
                // still in use.
                b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                    .HasDatabaseName("IX_RatingScaleScore");

                b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                    .HasDatabaseName("IX_CompetencyIndicator");

                b.ToTable("AppraisalIndicatorAnswers");
            });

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

                // Unlike IsNA on indicator answers, this has no database default.
                b.Property<bool>("IsNA")
                    .HasColumnType("bit");

                b.Property<int>("QuestionNumber")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                b.HasIndex("PropertyId", "QuestionId")
                    .HasDatabaseName("IX_Question");

                b.ToTable("AppraisalQuestionAnswers");
            });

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

                // A datetime column, which on SQL Server rounds to about a third of a millisecond.
                b.Property<DateTime>("RequestedOn")
                    .HasColumnType("datetime");

                b.HasKey("PropertyId", "RequestId");

                b.HasIndex("RequestedByUserId")
                    .HasDatabaseName("IX_RequestedByUser");

                b.ToTable("AppraisalRequests");
            });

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

                b.Property<DateTime?>("LastModifiedOn")
                    .HasColumnType("datetime");

                b.Property<string>("SectionTitle")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                b.Property<string>("SectionTitleAlternate")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                // The section is keyed by its number within the appraisal, while form sections use
                // a separate SectionId. The two are not linked by a foreign key.
                b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                b.HasIndex("AppraisalMethodId")
                    .HasDatabaseName("IX_AppraisalMethod");

                b.ToTable("AppraisalSections");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
            {
                b.Property<int>("StateId")
                    .HasColumnType("int");

                // Marks states treated as final. No constraint limits how many states are final.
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

                b.ToTable("AppraisalStates");
            });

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

                // The key is kept as a string of up to 512 characters.
                b.Property<string>("LogoKey")
                    .HasMaxLength(512)
                    .HasColumnType("nvarchar(512)");

                b.HasKey("ClusterId");

                b.HasIndex("CompanyId")
                    .HasDatabaseName("IX_Company");

                b.ToTable("Clusters");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                b.Property<int>("ClusterId")
                    .HasColumnType("int");

                b.Property<string>("AlternateLanguageCode")
                    .HasMaxLength(3)
                    .HasColumnType("nvarchar(3)");

                // The default "ENG" only works if a SystemLanguages row with that code exists,
                // since the required foreign key checks it on insert.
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

                b.HasIndex("AlternateLanguageCode")
                    .HasDatabaseName("IX_AlternateLanguage");

                b.HasIndex("DefaultLanguageCode")
                    .HasDatabaseName("IX_DefaultLanguage");

                b.ToTable("ClusterPreferences");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Country", b =>
            {
                // A three-character code is the primary key, and employees reference it as
                // NationalityCode.
                b.Property<string>("CountryCode")
                    .HasMaxLength(3)
                    .HasColumnType("nvarchar(3)");

                b.Property<string>("Alpha2Code")
                    .IsRequired()
                    .HasMaxLength(2)
                    .HasColumnType("nvarchar(2)");

                b.Property<string>("CountryName")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("nvarchar(100)");

                b.Property<string>("CountryNameAlternate")
                    .HasMaxLength(100)
                    .HasColumnType("nvarchar(100)");

                b.Property<string>("NationalityName")
                    .IsRequired()
                    .HasMaxLength(80)
                    .HasColumnType("nvarchar(80)");

                b.Property<string>("NationalityNameAlternate")
                    .HasMaxLength(80)
                    .HasColumnType("nvarchar(80)");

                b.HasKey("CountryCode");

                b.ToTable("Countries");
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

                // Only two characters are allowed here, separate from the three-character language
                // code.
                b.Property<string>("UICultureCode")
                    .IsRequired()
                    .HasMaxLength(2)
                    .HasColumnType("nvarchar(2)");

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

                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.HasKey("PropertyId", "CompetencyId");

                b.HasIndex("PropertyId", "CategoryId")
                    .HasDatabaseName("IX_CompetencyCategory");

                b.ToTable("Competencies");
            });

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

                b.ToTable("CompetencyCategories");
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

                // Two decimal places, for example 33.33.
                b.Property<decimal>("Weight")
                    .HasColumnType("decimal(19,2)");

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

                // When the database default of true applies, indicator weights are meant to be
                // taken as equal. The stored Weight column on each indicator stays required either
                // way.
                b.Property<bool>("HasEqualWeightIndicators")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.Property<bool>("IsActive")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(true);

                b.Property<int?>("PassingScore")
                    .HasColumnType("int");

                b.Property<int?>("PassingScoreScaleId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                b.HasIndex("PropertyId", "ProficiencyLevelId")
                    .HasDatabaseName("IX_ProficiencyLevel");

                b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore")
                    .HasDatabaseName("IX_PassingScore");

                b.ToTable("CompetencyProficiencyLevels");
            });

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

                // Defaults to true when omitted on insert.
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

                // Two decimal places, as with indicator weights.
                b.Property<decimal>("Weight")
                    .HasColumnType("decimal(19,2)");

                // RuleOutcomeId is unique only within a rule. CompetencyId and ProficiencyLevelId
                // are plain columns, so one rule may name the same competency level in more than
                // one outcome.
                b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .HasDatabaseName("IX_ProficiencyLevels");

                b.ToTable("CompetencyRuleOutcomes");
            });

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

                // The first and fourth name parts are required and the middle two are optional.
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

                // Global state, not scoped by property.
                b.Property<int>("EmployeeStateId")
                    .HasColumnType("int");

                b.Property<int>("EmployeeTypeId")
                    .HasColumnType("int");

                b.Property<int>("GenderId")
                    .HasColumnType("int");

                b.Property<int>("GradeId")
                    .HasColumnType("int");

                b.Property<DateTime>("JoiningDate")
                    .HasColumnType("date");

                b.Property<string>("MobileNumber")
                    .HasMaxLength(15)
                    .HasColumnType("nvarchar(15)");

                b.Property<string>("NationalityCode")
                    .HasMaxLength(3)
                    .HasColumnType("nvarchar(3)");

                b.Property<string>("PhotoKey")
                    .HasMaxLength(512)
                    .HasColumnType("nvarchar(512)");

                b.Property<int>("PositionId")
                    .HasColumnType("int");

                // A required global position state. Mappings and rules also reference it.
                b.Property<int>("PositionStateId")
                    .HasColumnType("int");

                b.Property<string>("SignatureKey")
                    .HasMaxLength(512)
                    .HasColumnType("nvarchar(512)");

                b.Property<int?>("SyncStateId")
                    .HasColumnType("int");

                // Null while the employee has not been terminated.
                b.Property<DateTime?>("TerminationDate")
                    .HasColumnType("date");

                // Every employee needs a user row, and that user cannot be deleted while linked.
                b.Property<int>("UserId")
                    .HasColumnType("int");

                // The primary key is the property plus a six-character employee number. The same
                // number may repeat across properties, and every reference to an employee needs
                // both parts.
                b.HasKey("PropertyId", "EmployeeNumber");

                b.HasIndex("EmployeeStateId")
                    .HasDatabaseName("IX_EmployeeState");

                b.HasIndex("GenderId")
                    .HasDatabaseName("IX_Gender");

                b.HasIndex("NationalityCode")
                    .HasDatabaseName("IX_Nationality");

                b.HasIndex("PositionStateId")
                    .HasDatabaseName("IX_PositionState");

                b.HasIndex("SyncStateId");

                b.HasIndex("UserId")
                    .HasDatabaseName("IX_User");

                b.HasIndex("PropertyId", "EmployeeTypeId")
                    .HasDatabaseName("IX_EmployeeType");

                b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                    .HasDatabaseName("IX_AdminUnitPosition");

                b.HasIndex("PropertyId", "PositionId", "GradeId")
                    .HasDatabaseName("IX_PositionGrade");

                b.ToTable("Employees");
            });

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

        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeType", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("EmployeeTypeId")
                    .HasColumnType("int");

                b.Property<string>("EmployeeTypeName")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)");

                b.Property<string>("EmployeeTypeNameAlternate")
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)");

                b.Property<int?>("SyncStateId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "EmployeeTypeId");

                b.HasIndex("SyncStateId");

                b.ToTable("EmployeeTypes");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Gender", b =>
            {
                b.Property<int>("ID")
                    .HasColumnType("int")
                    .HasColumnName("GenderId")
                    .HasColumnOrder(0);

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(15)
                    .HasColumnType("nvarchar(15)")
                    .HasColumnName("GenderName")
                    .HasColumnOrder(1);

                b.Property<string>("NameAlternate")
                    .HasMaxLength(15)
                    .HasColumnType("nvarchar(15)")
                    .HasColumnName("GenderNameAlternate")
                    .HasColumnOrder(2);

                b.HasKey("ID");

                b.ToTable("Genders");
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

                b.HasKey("PropertyId", "FormId");

                b.HasIndex("AppraisalTypeId")
                    .HasDatabaseName("IX_AppraisalType");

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

                // SectionId is the key, and SectionNumber is a plain column with no unique index.
                // Two sections of one form can therefore share a number.
                b.HasKey("PropertyId", "FormId", "SectionId");

                b.HasIndex("AppraisalMethodId")
                    .HasDatabaseName("IX_AppraisalMethod");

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

                // QuestionNumber is not part of the key, so ordering numbers are not checked for
                // uniqueness.
                b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                b.HasIndex("PropertyId", "QuestionId")
                    .HasDatabaseName("IX_Question");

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

                b.Property<int?>("SyncStateId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "GradeId");

                b.HasIndex("SyncStateId");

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

        modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CollectionId")
                    .HasColumnType("int");

                b.Property<int>("GradeId")
                    .HasColumnType("int");

                // A grade appears once per collection.
                b.HasKey("PropertyId", "CollectionId", "GradeId");

                b.HasIndex("PropertyId", "GradeId")
                    .HasDatabaseName("IX_Grade");

                b.ToTable("GradeCollectionItems");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
            {
                b.Property<int>("InterfaceId")
                    .HasColumnType("int");

                // The token is stored as plain nvarchar in this row, up to 200 characters.
                b.Property<string>("AccessToken")
                    .HasMaxLength(200)
                    .HasColumnType("nvarchar(200)");

                // Interfaces are scoped by cluster, and their properties are attached through
                // InterfaceProperties.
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

                // Both timestamps are nullable and are not constrained against each other.
                b.Property<DateTime?>("SyncEndedOn")
                    .HasColumnType("datetime");

                b.Property<DateTime?>("SyncStartedOn")
                    .HasColumnType("datetime");

                b.HasKey("InterfaceId");

                b.HasIndex("ClusterId");

                b.HasIndex("InterfaceTypeId");

                b.ToTable("Interfaces");
            });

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
                    .HasMaxLength(80)
                    .HasColumnType("nvarchar(80)");

                b.HasKey("InterfaceId", "PropertyId", "AdminUnitId");

                b.HasIndex("PropertyId", "AdminUnitId");

                // Passing a null schema keeps the table in the connection's default schema.
                b.ToTable("InterfaceAdminUnitMappings", (string)null);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceEmployeeTypeMappings", b =>
            {
                b.Property<int>("InterfaceId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("EmployeeTypeId")
                    .HasColumnType("int");

                b.Property<string>("MappingCode")
                    .IsRequired()
                    .HasMaxLength(80)
                    .HasColumnType("nvarchar(80)");

                b.HasKey("InterfaceId", "PropertyId", "EmployeeTypeId");

                b.HasIndex("PropertyId", "EmployeeTypeId")
                    .HasDatabaseName("IX_EmployeeType");

                b.ToTable("InterfaceEmployeeTypeMappings", (string)null);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
            {
                b.Property<int>("InterfaceId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("GradeId")
                    .HasColumnType("int");

                // This mapping code allows 50 characters, while the other mapping tables allow 80.
                b.Property<string>("MappingCode")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                b.HasKey("InterfaceId", "PropertyId", "GradeId");

                b.HasIndex("PropertyId", "GradeId");

                b.ToTable("InterfaceGradeMappings", (string)null);
            });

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

                // PositionStateId is part of the key, so one position can carry a separate mapping
                // code for each position state under the same interface.
                b.HasKey("InterfaceId", "PropertyId", "PositionId", "PositionStateId");

                b.HasIndex("PositionStateId");

                b.HasIndex("PropertyId", "PositionId");

                b.ToTable("InterfacePositionMappings", (string)null);
            });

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

                // Nullable, unlike the mapping codes on the per-entity mapping rows.
                b.Property<string>("MappingCode")
                    .HasMaxLength(10)
                    .HasColumnType("nvarchar(10)");

                b.HasKey("InterfaceId", "PropertyId");

                b.HasIndex("PropertyId");

                b.ToTable("InterfaceProperties", (string)null);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceType", b =>
            {
                b.Property<int>("ID")
                    .HasColumnType("int")
                    .HasColumnName("InterfaceTypeId")
                    .HasColumnOrder(0);

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)")
                    .HasColumnName("InterfaceTypeName")
                    .HasColumnOrder(1);

                b.Property<string>("NameAlternate")
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)")
                    .HasColumnName("InterfaceTypeNameAlternate")
                    .HasColumnOrder(2);

                b.HasKey("ID");

                b.ToTable("InterfaceTypes");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.SyncState", b =>
            {
                b.Property<int>("ID")
                    .HasColumnType("int")
                    .HasColumnName("SyncStateId")
                    .HasColumnOrder(0);

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)")
                    .HasColumnName("SyncStateName")
                    .HasColumnOrder(1);

                b.Property<string>("NameAlternate")
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)")
                    .HasColumnName("SyncStateNameAlternate")
                    .HasColumnOrder(2);

                b.HasKey("ID");

                b.ToTable("SyncStates");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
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

                b.ToTable("EmployeeCollections");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollectionItem", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CollectionId")
                    .HasColumnType("int");

                b.Property<string>("EmployeeNumber")
                    .HasMaxLength(6)
                    .HasColumnType("nvarchar(6)");

                // An employee appears once per collection.
                b.HasKey("PropertyId", "CollectionId", "EmployeeNumber");

                b.HasIndex("PropertyId", "EmployeeNumber")
                    .HasDatabaseName("IX_Employee");

                b.ToTable("EmployeeCollectionItems");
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

                b.Property<int?>("SyncStateId")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "PositionId");

                b.HasIndex("SyncStateId");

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

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CollectionId")
                    .HasColumnType("int");

                b.Property<int>("PositionId")
                    .HasColumnType("int");

                // A position appears once per collection.
                b.HasKey("PropertyId", "CollectionId", "PositionId");

                b.HasIndex("PropertyId", "PositionId")
                    .HasDatabaseName("IX_Position");

                b.ToTable("PositionCollectionItems");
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

                // Each grade is allowed once per position. Employees reference this triple.
                b.HasKey("PropertyId", "PositionId", "GradeId");

                b.HasIndex("PropertyId", "GradeId")
                    .HasDatabaseName("IX_Grade");

                b.ToTable("PositionGrades");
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

                // Not part of the key and not indexed as unique.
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
                    .HasMaxLength(5)
                    .HasColumnType("nvarchar(5)");

                b.Property<int?>("SyncStateId")
                    .HasColumnType("int");

                b.HasKey("PropertyId");

                b.HasIndex("ClusterId")
                    .HasDatabaseName("IX_Cluster");

                b.HasIndex("SyncStateId");

                b.ToTable("Properties");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int?>("AppraisalPostingRoleId")
                    .HasColumnType("int");

                // There is no database default here, so an insert must always supply this flag.
                b.Property<bool>("AutoAcceptApprisal")
                    .HasColumnType("bit");

                b.Property<int?>("CompetencyRatingScaleId")
                    .HasColumnType("int");

                b.Property<int>("DefaultPageSize")
                    .HasColumnType("int");

                // The database default of 1 applies only when the insert omits the value. A row
                // with id 1 must exist in OverallRatingModes, because the required foreign key
                // checks it.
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

                // Same rule as the rating mode: the default 1 must match an existing
                // WeighingMethods row.
                b.Property<int>("WeighingMethodId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(1);

                b.HasKey("PropertyId");

                b.HasIndex("OverallRatingModeId")
                    .HasDatabaseName("IX_OverallRatingMode");

                b.HasIndex("WeighingMethodId")
                    .HasDatabaseName("IX_WeighingMethod");

                // The column order follows the RoleProperties key (RoleId, PropertyId), so this
                // index matches the foreign key above.
                b.HasIndex("AppraisalPostingRoleId", "PropertyId")
                    .HasDatabaseName("IX_RoleProperty");

                b.HasIndex("PropertyId", "CompetencyRatingScaleId")
                    .HasDatabaseName("IX_CompetencyRatingScale");

                b.ToTable("PropertyPreferences");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("QuestionId")
                    .HasColumnType("int");

                // Null leaves the answer length unbounded at the column level, since answers are
                // nvarchar(max).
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

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("OverallRatingId")
                    .HasColumnType("int");

                // A plain integer limit. No constraint orders the limits or keeps them from
                // overlapping.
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

                b.ToTable("OverallRatings");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", b =>
            {
                b.Property<int>("ID")
                    .HasColumnType("int")
                    .HasColumnName("OverallRatingModeId")
                    .HasColumnOrder(0);

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)")
                    .HasColumnName("OverallRatingModeName")
                    .HasColumnOrder(1);

                b.Property<string>("NameAlternate")
                    .HasMaxLength(20)
                    .HasColumnType("nvarchar(20)")
                    .HasColumnName("OverallRatingModeNameAlternate")
                    .HasColumnOrder(2);

                b.HasKey("ID");

                b.ToTable("OverallRatingModes");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("RatingScaleId")
                    .HasColumnType("int");

                b.Property<int?>("EmojiSetId")
                    .HasColumnType("int");

                // Nullable. The score rows below are not tied to this count by any constraint.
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

                // The score value itself is the key part, so each value appears once per scale and
                // other tables reference it by value.
                b.HasKey("PropertyId", "RatingScaleId", "Score");

                b.ToTable("RatingScaleScores");
            });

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

                // Stored as a string of at most 200 characters.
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

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
            {
                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("AdminUnitId")
                    .HasColumnType("int");

                // Scopes a role's grant on a property to specific admin units of that property.
                b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                b.HasIndex("PropertyId", "AdminUnitId")
                    .HasDatabaseName("IX_AdminUnit");

                b.ToTable("RoleAdminUnits");
            });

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

        modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
            {
                b.Property<int>("UserId")
                    .HasColumnType("int");

                b.Property<int>("ClusterId")
                    .HasColumnType("int");

                b.Property<string>("Email")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                // Required. No unique index is declared on it here.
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

                // Optional. Users without a scope keep null.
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

                // A user can hold the same role in several properties, with one period per role
                // and property.
                b.HasKey("UserId", "RoleId", "PropertyId");

                // Matches the RoleProperties key order used by the foreign key.
                b.HasIndex("RoleId", "PropertyId")
                    .HasDatabaseName("IX_RoleProperty");

                b.ToTable("UserRoles");
            });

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

        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                // The sync state is optional. Rows with no state keep SyncStateId null, and states
                // still in use cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                    .WithMany()
                    .HasForeignKey("SyncStateId")
                    .HasConstraintName("FK_AdminUnits_SyncStates")
                    .OnDelete(DeleteBehavior.NoAction);

                // The nested-set extents are stored as LeftExtent, RightExtent and NodeLevel
                // columns on the AdminUnits row itself. Any change to the parent link must also
                // renumber these extents, or subtree queries will go stale. For example, a leaf
                // under a root spanning 1..4 could hold 2..3 at NodeLevel 1.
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

                // The head reference uses its own AdminUnitHeadPropertyId, not the unit's
                // PropertyId, so a unit head can be an employee of another property. Both columns
                // must be null together or set together for the composite key to resolve.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                    .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber")
                    .OnDelete(DeleteBehavior.NoAction);

                // The parent link reuses this row's own PropertyId, so a unit's parent is always
                // in the same property. NoAction means deleting a unit that still has children
                // fails in the database rather than cascading down the tree.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ParentAdminUnitId")
                    .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit")
                    .OnDelete(DeleteBehavior.NoAction);

                // The nested set is a required owned value, so every admin unit row must carry all
                // three extent columns.
                b.Navigation("NestedSet")
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_AdminUnitLevels_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                    .WithMany()
                    .HasForeignKey("SyncStateId")
                    .HasConstraintName("FK_AdminUnitLevels_SyncStates")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
            {
                // Deleting an admin unit removes its position links. This will fail if any
                // employee still points at one of those links, because that foreign key is
                // NoAction.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany("AdminUnitPositions")
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .IsRequired()
                    .HasConstraintName("FK_AdminUnitPositions_AdminUnits")
                    .OnDelete(DeleteBehavior.Cascade);

                // Deleting a position also cascades its unit links, under the same employee
                // restriction.
                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .IsRequired()
                    .HasConstraintName("FK_AdminUnitPositions_Positions")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.AppraisalRule", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.AppraisalRules.Designation", null)
                    .WithMany()
                    .HasForeignKey("DesignationId")
                    .HasConstraintName("FK_AppraisalRules_Designations")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                    .WithMany()
                    .HasForeignKey("PositionStateId")
                    .HasConstraintName("FK_AppraisalRules_PositionStates")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalRules_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                // The appraiser is keyed by AppraiserPropertyId, unlike the appraisee below. This
                // lets a rule name an appraiser from a different property than the rule itself.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("AppraiserPropertyId", "AppraiserEmployeeNumber")
                    .HasConstraintName("FK_AppraisalRules_AppraiserEmployees")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .HasConstraintName("FK_AppraisalRules_AdminUnits")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitLevelNumber")
                    .HasConstraintName("FK_AppraisalRules_AdminUnitLevels")
                    .OnDelete(DeleteBehavior.NoAction);

                // The appraisee shares the rule's PropertyId, so an appraisee is always in the
                // rule's own property.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AppraiseeEmployeeNumber")
                    .HasConstraintName("FK_AppraisalRules_Employees")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Positions.EmployeeCollection", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "EmployeeCollectionId")
                    .HasConstraintName("FK_AppraisalRules_EmployeeCollections")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeCollectionId")
                    .HasConstraintName("FK_AppraisalRules_GradeCollections")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .HasConstraintName("FK_AppraisalRules_Grades")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionCollectionId")
                    .HasConstraintName("FK_AppraisalRules_PositionCollections")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .HasConstraintName("FK_AppraisalRules_Positions")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
            {
                // The appraiser and reviewer are users, not employees, and are keyed by UserId
                // alone with no property part.
                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("AppraiserUserId")
                    .IsRequired()
                    .HasConstraintName("FK_Appraisal_Users_AppraiserUserId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("ReviewerUserId")
                    .HasConstraintName("FK_Appraisal_Users_ReviewerUserId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                    .WithMany()
                    .HasForeignKey("StateId")
                    .IsRequired()
                    .HasConstraintName("FK_Appraisals_AppraisalStates")
                    .OnDelete(DeleteBehavior.NoAction);

                // The appraised employee shares the appraisal's property.
                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "EmployeeNumber")
                    .IsRequired()
                    .HasConstraintName("FK_Appraisals_Employees")
                    .OnDelete(DeleteBehavior.NoAction);

                // The form must be in the appraisal's property.
                b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "FormId")
                    .IsRequired()
                    .HasConstraintName("FK_Appraisals_Forms")
                    .OnDelete(DeleteBehavior.NoAction);

                // Appraisals are listed under their request, and the request shares the
                // appraisal's PropertyId. Requests with appraisals cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                    .WithMany("Appraisals")
                    .HasForeignKey("PropertyId", "RequestId")
                    .IsRequired()
                    .HasConstraintName("FK_Appraisals_AppraisalRequests")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
            {
                // Answers belong to a section, which is identified by property, appraisal and
                // section number. Deleting a section with answers fails because the key is
                // NoAction.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                    .WithMany("AppraisalIndicatorAnswers")
                    .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections")
                    .OnDelete(DeleteBehavior.NoAction);

                // The score is checked against the rating scale's own score list via property,
                // scale and score value together. A null ScoreScaleId or Score leaves the answer
                // unscored without breaking the key.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                    .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores")
                    .OnDelete(DeleteBehavior.NoAction);

                // The answer must point at an existing indicator under the same property. Removing
                // an indicator that has been answered fails rather than deleting answers.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "QuestionId")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalQuestionAnswers_Questions")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                    .WithMany("AppraisalQuestionAnswers")
                    .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalRequests_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("RequestedByUserId")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalRequests_Users")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                    .WithMany()
                    .HasForeignKey("AppraisalMethodId")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalSections_AppraisalMethods")
                    .OnDelete(DeleteBehavior.NoAction);

                // Sections are removed only explicitly. Deleting an appraisal that still has
                // sections fails.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                    .WithMany("AppraisalSections")
                    .HasForeignKey("PropertyId", "AppraisalId")
                    .IsRequired()
                    .HasConstraintName("FK_AppraisalSections_Appraisals")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                // Clusters belong to a company, which cannot be deleted while clusters remain.
                b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .IsRequired()
                    .HasConstraintName("FK_Clusters_Companies")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                    .WithMany()
                    .HasForeignKey("AlternateLanguageCode")
                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage")
                    .OnDelete(DeleteBehavior.NoAction);

                // The preferences row shares the cluster's key, so there is at most one per
                // cluster, and it is deleted with the cluster.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithOne("ClusterPreferences")
                    .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                    .IsRequired()
                    .HasConstraintName("FK_ClusterPreferences_Clusters")
                    .OnDelete(DeleteBehavior.Cascade);

                // The default language is required, while the alternate one below may be null.
                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                    .WithMany()
                    .HasForeignKey("DefaultLanguageCode")
                    .IsRequired()
                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_Competencies_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                // The category is optional. When set, it must be in the competency's own property.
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
                    .IsRequired()
                    .HasConstraintName("FK_CompetencyCategories_Properties")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
            {
                // Indicators belong to a competency-level pair. The pair cannot be removed while
                // indicators exist.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                    .WithMany("Indicators")
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .IsRequired()
                    .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
            {
                // The levels listed for a competency are removed only explicitly, so a competency
                // with levels cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                    .WithMany("CompetencyProficiencyLevels")
                    .HasForeignKey("PropertyId", "CompetencyId")
                    .IsRequired()
                    .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "ProficiencyLevelId")
                    .IsRequired()
                    .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels")
                    .OnDelete(DeleteBehavior.NoAction);

                // A passing score is a specific score on a specific scale of the same property.
                // Both nullable parts must be null together or set together.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                    .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                    .WithMany()
                    .HasForeignKey("PositionStateId")
                    .HasConstraintName("FK_CompetencyRules_PositionStates")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_CompetencyRules_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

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
                // Outcomes belong to their rule and are removed with it.
                b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                    .WithMany("CompetencyRuleOutcomes")
                    .HasForeignKey("PropertyId", "RuleId")
                    .IsRequired()
                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules")
                    .OnDelete(DeleteBehavior.Cascade);

                // The outcome points at the competency-level pair, so that pair must exist for the
                // competency before it can be used in a rule outcome.
                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                    .IsRequired()
                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                    .WithMany()
                    .HasForeignKey("EmployeeStateId")
                    .IsRequired()
                    .HasConstraintName("FK_Employees_EmployeeStates")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Employees.Gender", null)
                    .WithMany()
                    .HasForeignKey("GenderId")
                    .IsRequired()
                    .HasConstraintName("FK_Employees_Genders")
                    .OnDelete(DeleteBehavior.NoAction);

                // Optional nationality, which must match a country code when set.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Country", null)
                    .WithMany()
                    .HasForeignKey("NationalityCode")
                    .HasConstraintName("FK_Employees_Nationalities")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                    .WithMany()
                    .HasForeignKey("PositionStateId")
                    .IsRequired()
                    .HasConstraintName("FK_Employees_PositionStates")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                    .WithMany()
                    .HasForeignKey("SyncStateId")
                    .HasConstraintName("FK_Employees_SyncStates")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("UserId")
                    .IsRequired()
                    .HasConstraintName("FK_Employees_Users")
                    .OnDelete(DeleteBehavior.NoAction);

                // Employee types are per property, so the type must exist under the employee's own
                // PropertyId.
                b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "EmployeeTypeId")
                    .IsRequired()
                    .HasConstraintName("FK_Employees_EmployeeTypes")
                    .OnDelete(DeleteBehavior.NoAction);

                // Employees point at an AdminUnitPosition row rather than at the unit and the
                // position separately. The position therefore has to be attached to that unit
                // before any employee can hold it.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                    .IsRequired()
                    .HasConstraintName("FK_Employees_AdminUnitPositions")
                    .OnDelete(DeleteBehavior.NoAction);

                // A second composite key on PositionGrades means the employee's grade must be one
                // allowed for the position. PositionId is shared by both this key and the one
                // above.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId", "GradeId")
                    .IsRequired()
                    .HasConstraintName("FK_Employees_PositionGrades")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeType", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                    .WithMany()
                    .HasForeignKey("SyncStateId")
                    .HasConstraintName("FK_EmployeeTypes_SyncStates")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
            {
                // The appraisal type is global, while forms are per property.
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                    .WithMany()
                    .HasForeignKey("AppraisalTypeId")
                    .IsRequired()
                    .HasConstraintName("FK_Forms_AppraisalTypes")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_Forms_Properties")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                    .WithMany()
                    .HasForeignKey("AppraisalMethodId")
                    .IsRequired()
                    .HasConstraintName("FK_FormSections_AppraisalMethods")
                    .OnDelete(DeleteBehavior.NoAction);

                // Sections are listed under the form. A form cannot be deleted while it has
                // sections.
                b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                    .WithMany("FormSections")
                    .HasForeignKey("PropertyId", "FormId")
                    .IsRequired()
                    .HasConstraintName("FK_FormSections_Forms")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "QuestionId")
                    .IsRequired()
                    .HasConstraintName("FK_FormSectionQuestions_Questions")
                    .OnDelete(DeleteBehavior.NoAction);

                // Questions are listed under their form section. Deleting a section that still has
                // questions fails.
                b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                    .WithMany("FormSectionQuestions")
                    .HasForeignKey("PropertyId", "FormId", "SectionId")
                    .IsRequired()
                    .HasConstraintName("FK_FormSectionQuestions_FormSections")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_Grades_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                    .WithMany()
                    .HasForeignKey("SyncStateId")
                    .HasConstraintName("FK_Grades_SyncStates")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_GradeCollections_Properties")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
            {
                // Clearing a collection removes its items, but a grade still listed in any
                // collection cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                    .WithMany("GradeCollectionItems")
                    .HasForeignKey("PropertyId", "CollectionId")
                    .IsRequired()
                    .HasConstraintName("FK_GradeCollectionItems_GradeCollections")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .IsRequired()
                    .HasConstraintName("FK_GradeCollectionItems_Grades")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .IsRequired()
                    .HasConstraintName("FK_Interfaces_Clusters")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceType", null)
                    .WithMany()
                    .HasForeignKey("InterfaceTypeId")
                    .IsRequired()
                    .HasConstraintName("FK_Interfaces_InterfaceTypes")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
            {
                // Mappings hang off the interface-property pair, so a property must be attached to
                // the interface before its admin units can be mapped.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                    .WithMany("InterfaceAdminUnits")
                    .HasForeignKey("InterfaceId", "PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties")
                    .OnDelete(DeleteBehavior.NoAction);

                // The admin unit must be in the same property as the mapping, because PropertyId
                // is shared by both keys.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceEmployeeTypeMappings", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                    .WithMany("InterfaceEmployeeTypes")
                    .HasForeignKey("InterfaceId", "PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceEmployeeTypes_InterfaceProperties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "EmployeeTypeId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceEmployeeTypes_EmployeeTypes")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                    .WithMany("InterfaceGrades")
                    .HasForeignKey("InterfaceId", "PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceGradeMappings_InterfaceProperties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceGradeMappings_Grades")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                    .WithMany()
                    .HasForeignKey("PositionStateId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfacePositionMappings_PositionStates")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                    .WithMany("InterfacePositions")
                    .HasForeignKey("InterfaceId", "PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfacePositionMappings_InterfaceProperties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfacePositionMappings_Positions")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
            {
                // A property must be attached to the interface before any mapping under it.
                // Detaching fails while mappings remain.
                b.HasOne("Sky.WelleRio.Domain.Interfaces.Interface", null)
                    .WithMany("InterfaceProperties")
                    .HasForeignKey("InterfaceId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceProperties_Interfaces")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_InterfaceProperties_Properties")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_EmployeeCollections_Properties")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollectionItem", b =>
            {
                // Same cascade rule as grade collections: items go with their collection, and
                // employees in a collection cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Positions.EmployeeCollection", null)
                    .WithMany("EmployeeCollectionItems")
                    .HasForeignKey("PropertyId", "CollectionId")
                    .IsRequired()
                    .HasConstraintName("FK_EmployeeCollectionItems_EmployeeCollections")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "EmployeeNumber")
                    .IsRequired()
                    .HasConstraintName("FK_EmployeeCollectionItems_Employees")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_Positions_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                    .WithMany()
                    .HasForeignKey("SyncStateId")
                    .HasConstraintName("FK_Positions_SyncStates")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_PositionCollections_Properties")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
            {
                // Items go with their collection, and listed positions cannot be deleted.
                b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                    .WithMany("PositionCollectionItems")
                    .HasForeignKey("PropertyId", "CollectionId")
                    .IsRequired()
                    .HasConstraintName("FK_PositionCollectionItems_PositionCollections")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "PositionId")
                    .IsRequired()
                    .HasConstraintName("FK_PositionCollectionItems_Positions")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
            {
                // Both sides cascade, so deleting either a grade or a position removes the
                // pairing. Employees using the pairing block this through their NoAction key.
                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "GradeId")
                    .IsRequired()
                    .HasConstraintName("FK_PositionGrades_Grades")
                    .OnDelete(DeleteBehavior.Cascade);

                // Removing a position removes its allowed grades.
                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                    .WithMany("PositionGrades")
                    .HasForeignKey("PropertyId", "PositionId")
                    .IsRequired()
                    .HasConstraintName("FK_PositionGrades_Positions")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_ProficiencyLevels_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                // The colour is stored in a required Color column on this table, sized for seven
                // characters.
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

                // Required, so every proficiency level row needs a colour.
                b.Navigation("Color")
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
            {
                // Properties belong to a cluster. Most property-scoped tables block deleting a
                // property through NoAction keys.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .IsRequired()
                    .HasConstraintName("FK_Properties_Clusters")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                    .WithMany()
                    .HasForeignKey("SyncStateId")
                    .HasConstraintName("FK_Properties_SyncStates")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", null)
                    .WithMany()
                    .HasForeignKey("OverallRatingModeId")
                    .IsRequired()
                    .HasConstraintName("FK_PropertyPreferences_OverallRatingModes")
                    .OnDelete(DeleteBehavior.NoAction);

                // The preferences row shares the property's key, so there is at most one per
                // property, and it is deleted with the property.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithOne("PropertyPreferences")
                    .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_PropertyPreferences_Properties")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                    .WithMany()
                    .HasForeignKey("WeighingMethodId")
                    .IsRequired()
                    .HasConstraintName("FK_PropertyPreferences_WeighingMethods")
                    .OnDelete(DeleteBehavior.NoAction);

                // The posting role is keyed by role and this preference row's PropertyId. It must
                // therefore be a role already granted to this property in RoleProperties, not just
                // any role.
                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                    .WithMany()
                    .HasForeignKey("AppraisalPostingRoleId", "PropertyId")
                    .HasConstraintName("FK_PropertyPreferences_RoleProperties")
                    .OnDelete(DeleteBehavior.NoAction);

                // The competency rating scale must belong to the same property as these
                // preferences.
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
                    .IsRequired()
                    .HasConstraintName("FK_Questions_AppraisalMethods")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_Questions_Properties")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_OverallRatings_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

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

                // Required, so every overall rating row needs a colour.
                b.Navigation("Color")
                    .IsRequired();
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.RatingScales.EmojiSet", null)
                    .WithMany()
                    .HasForeignKey("EmojiSetId")
                    .HasConstraintName("FK_RatingScales_EmojiSets")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_RatingScales_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                    .WithMany()
                    .HasForeignKey("RatingScaleTypeId")
                    .IsRequired()
                    .HasConstraintName("FK_RatingScales_RatingScaleTypes")
                    .OnDelete(DeleteBehavior.NoAction);

                // The numeric scale settings share the RatingScales row and every one of their
                // columns is nullable. Unlike NestedSet and Color, this navigation is not marked
                // required, so a scale may have no numeric settings.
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

                // Optional, so every column of the numeric settings may be null.
                b.Navigation("NumericScale");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
            {
                // The separate property key is redundant with the scale key but still blocks
                // deleting a property that has scores.
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_RatingScaleScores_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                // Scores belong to a scale of the same property. A scale cannot be deleted while
                // it has scores.
                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                    .WithMany("RatingScaleScores")
                    .HasForeignKey("PropertyId", "RatingScaleId")
                    .IsRequired()
                    .HasConstraintName("FK_RatingScaleScores_RatingScales")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .IsRequired()
                    .HasConstraintName("FK_Roles_Clusters")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
            {
                // Deleting an admin unit drops its role scoping rows, but the NoAction links
                // elsewhere to AdminUnits still have to be cleared first.
                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                    .WithMany()
                    .HasForeignKey("PropertyId", "AdminUnitId")
                    .IsRequired()
                    .HasConstraintName("FK_RoleAdminUnits_AdminUnits")
                    .OnDelete(DeleteBehavior.Cascade);

                // Revoking a role's grant on a property cascades to the admin units listed under
                // that grant.
                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                    .WithMany("RoleAdminUnits")
                    .HasForeignKey("RoleId", "PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_RoleAdminUnits_RoleProperties")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                    .WithMany()
                    .HasForeignKey("PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_RoleProperties_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

                // Deleting a role cascades to its property grants, and from there on to role admin
                // units and user roles.
                b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                    .WithMany("RoleProperties")
                    .HasForeignKey("RoleId")
                    .IsRequired()
                    .HasConstraintName("FK_RoleProperties_Roles")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
            {
                // Users are per cluster, not per property. Property access comes through user
                // roles.
                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                    .WithMany()
                    .HasForeignKey("ClusterId")
                    .IsRequired()
                    .HasConstraintName("FK_Users_Clusters")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                    .WithMany()
                    .HasForeignKey("UserScopeId")
                    .HasConstraintName("FK_Users_UserScopes")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                    .WithMany()
                    .HasForeignKey("UserTypeId")
                    .IsRequired()
                    .HasConstraintName("FK_Users_UserTypes")
                    .OnDelete(DeleteBehavior.NoAction);
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
            {
                // Deleting a user removes their role assignments. Other references to users, such
                // as employees and appraisals, use NoAction and will block the delete instead.
                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                    .WithMany()
                    .HasForeignKey("UserId")
                    .IsRequired()
                    .HasConstraintName("FK_UserRoles_Users")
                    .OnDelete(DeleteBehavior.Cascade);

                // User roles hang off RoleProperties, so a user can only get a role in a property
                // that the role is granted to. Removing that grant cascades away these user-role
                // rows.
                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                    .WithMany("UserRoles")
                    .HasForeignKey("RoleId", "PropertyId")
                    .IsRequired()
                    .HasConstraintName("FK_UserRoles_RoleProperties")
                    .OnDelete(DeleteBehavior.Cascade);

                // The validity period lives in StartDate and EndDate columns on UserRoles.
                // StartDate is required, and a null EndDate leaves the assignment open-ended.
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

                // Required, so every user role must have a start date.
                b.Navigation("DatePeriod")
                    .IsRequired();
            });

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
                b.Navigation("InterfaceAdminUnits");

                b.Navigation("InterfaceEmployeeTypes");

                b.Navigation("InterfaceGrades");

                b.Navigation("InterfacePositions");
            });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
            {
                b.Navigation("EmployeeCollectionItems");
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

        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                b.Navigation("RoleAdminUnits");

                b.Navigation("UserRoles");
            });
#pragma warning restore 612, 618
    }
}
