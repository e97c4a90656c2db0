using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.NetCore.Model.ValueObjects;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240901064524_AppraisalStructure")]
    public partial class AppraisalStructure : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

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

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasDatabaseName("IX_AdminUnitHead");

                    b.HasIndex("PropertyId", "ParentAdminUnitId")
                        .HasDatabaseName("IX_ParentAdminUnit");

                    b.ToTable("AdminUnits", (string)null);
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

                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisal.AppraisalState", b =>
                {
                    b.Property<int>("StateId")
                        .HasColumnType("int");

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    b.Property<decimal?>("Score")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AppraisalId");

                    b.HasIndex("AppraiserUserId")
                        .HasDatabaseName("IX_Appraiser");

                    b.HasIndex("ReviewerUserId")
                        .HasDatabaseName("IX_Reviewer");

                    b.HasIndex("StateId")
                        .HasDatabaseName("IX_AppraisalState");

                    b.HasIndex("PropertyId", "EmployeeNumber")
                        .HasDatabaseName("IX_Employee");

                    b.HasIndex("PropertyId", "FormId")
                        .HasDatabaseName("IX_Form");

                    b.HasIndex("PropertyId", "RequestId")
                        .HasDatabaseName("IX_AppraisalRequest");

                    b.ToTable("Appraisals", (string)null);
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

                    b.Property<bool>("AcceptNAAnswer")
                        .HasColumnType("bit");

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.HasIndex("PropertyId", "AppraisalId", "SectionNumber")
                        .HasDatabaseName("IX_AppraisalSection");

                    b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                        .HasDatabaseName("IX_RatingScaleScore");

                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasDatabaseName("IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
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

                    b.ToTable("AppraisalMethods", (string)null);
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

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");

                    b.HasIndex("PropertyId", "AppraisalId", "SectionNumber")
                        .HasDatabaseName("IX_AppraisalSection");

                    b.ToTable("AppraisalQuestionAnswers", (string)null);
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

                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    b.HasKey("PropertyId", "RequestId");

                    b.HasIndex("RequestedByUserId")
                        .HasDatabaseName("IX_User");

                    b.ToTable("AppraisalRequests", (string)null);
                });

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

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                    b.ToTable("AppraisalSections", (string)null);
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

                    b.ToTable("AppraisalTypes", (string)null);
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

                    b.ToTable("WeighingMethods", (string)null);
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

                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    b.HasIndex("CompanyId")
                        .HasDatabaseName("IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(3)")
                        .HasMaxLength(3)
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

                    b.ToTable("ClusterPreferences", (string)null);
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

                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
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

                    b.ToTable("Companies", (string)null);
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

                    b.ToTable("Competencies", (string)null);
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

                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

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

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    b.HasIndex("PropertyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevel");

                    b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasDatabaseName("IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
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

                    b.ToTable("CompetencyRules", (string)null);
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

                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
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

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex("EmployeeStateId")
                        .HasDatabaseName("IX_EmployeeState");

                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                        .HasDatabaseName("IX_AdminUnitPosition");

                    b.HasIndex("PropertyId", "PositionId", "GradeId")
                        .HasDatabaseName("IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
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

                    b.ToTable("EmployeeStates", (string)null);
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

                    b.ToTable("Forms", (string)null);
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

                    b.HasKey("PropertyId", "FormId", "SectionId");

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("FormSections", (string)null);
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

                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");

                    b.ToTable("FormSectionQuestions", (string)null);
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

                    b.ToTable("Grades", (string)null);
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

                    b.ToTable("GradeCollections", (string)null);
                });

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

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.ToTable("PositionGrades", (string)null);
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

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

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

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("Questions", (string)null);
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

                    b.ToTable("EmojiSets", (string)null);
                });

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

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Roles", (string)null);
                });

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

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.HasIndex("UserScopeId")
                        .HasDatabaseName("IX_UserScope");

                    b.HasIndex("UserTypeId")
                        .HasDatabaseName("IX_UserType");

                    b.HasIndex("EmployeePropertyId", "EmployeeNumber")
                        .HasDatabaseName("IX_Employee");

                    b.ToTable("Users", (string)null);
                });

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

                    b.HasIndex("RoleId", "PropertyId")
                        .HasDatabaseName("IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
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

                    b.ToTable("UserScopes", (string)null);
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

                    b.ToTable("UserTypes", (string)null);
                });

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

                    b.Navigation("NestedSet")
                        .IsRequired();
                });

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_AppraiserUsers");

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_ReviewerUsers");

                    b.HasOne("Sky.WelleRio.Domain.Appraisal.AppraisalState", null)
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

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany("Appraisals")
                        .HasForeignKey("PropertyId", "RequestId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_AppraisalRequests");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");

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
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_AppraisalRequests_Users");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalSections_Appraisals");
                });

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
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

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
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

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

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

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

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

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

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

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

                    b.Navigation("NumericScale");
                });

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

                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("EmployeePropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_Employees");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_UserRoles_Users");

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("RoleId", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_UserRoles_RoleProperties");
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
                });
#pragma warning restore 612, 618
        }
    }
}
