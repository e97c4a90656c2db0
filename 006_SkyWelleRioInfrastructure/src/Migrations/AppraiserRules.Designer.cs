using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AppraiserRules : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This method records the full model as of this migration. Migration tooling compares
            // it with the next model to work out the next step, so hand edits here change what
            // later migrations generate, not the live database.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // This sets identity columns as the SQL Server default strategy for integer keys. The
            // key properties below declare no strategy of their own, so the default decides which
            // keys the database fills in.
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

                    // New units are active by default.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // Index order matches the head foreign key columns, so head lookups can seek
                    // on it.
                    b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }, "IX_AdminUnitHead");

                    b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }, "IX_ParentAdminUnit");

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

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.AdminUnitLevel", b =>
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

                    // The level number is part of the key. Rules store the number itself, so it
                    // cannot change without updating them.
                    b.HasKey("PropertyId", "LevelNumber");

                    b.ToTable("AdminUnitLevels", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    // The appraiser is a user, not an employee record. Rules name appraisers by
                    // employee number, so a translation between the two happens elsewhere.
                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    // A date column, so any time-of-day part is dropped on save.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // One decimal place is stored, so a score such as 3.45 cannot be kept exactly.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    b.Property<int>("Weight")
                        .HasColumnType("int");

                    // Appraisal ids are unique only within a property. Every child row carries
                    // PropertyId as part of its reference back.
                    b.HasKey("PropertyId", "AppraisalId");

                    b.HasIndex(new[] { "AppraiserUserId" }, "IX_AppraiserUser");

                    b.HasIndex(new[] { "ReviewerUserId" }, "IX_ReviewerUser");

                    b.HasIndex(new[] { "StateId" }, "IX_AppraisalState");

                    b.HasIndex(new[] { "PropertyId", "EmployeeNumber" }, "IX_Employee");

                    b.HasIndex(new[] { "PropertyId", "FormId" }, "IX_Form");

                    b.HasIndex(new[] { "PropertyId", "RequestId" }, "IX_AppraisalRequest");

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

                    // New answers are not N/A unless stated. The default comes from the database.
                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Nullable, so an answer can exist without a score. That pairs with IsNA and
                    // with the unchecked score reference when it is null.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // Four decimal places here against two on CompetencyIndicators.Weight. A
                    // weight derived for an answer can keep more precision than the defined
                    // weight. For example, 33.3333 here against 33.33 there.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    // One answer row per indicator per section of an appraisal. The same indicator
                    // can be answered again in a different section.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.HasIndex(new[] { "PropertyId", "ScoreScaleId", "Score" }, "IX_RatingScaleScore");

                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" }, "IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

                    // Unlike IsNA on indicator answers, this has no database default, so the value
                    // sent on insert is what gets stored.
                    b.Property<bool>("IsNA")
                        .HasColumnType("bit");

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    // One answer per question per section of an appraisal.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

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

                    // A datetime column, so the time of the request is kept, unlike date-only
                    // columns.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    b.HasKey("PropertyId", "RequestId");

                    b.HasIndex(new[] { "RequestedByUserId" }, "IX_RequestedByUser");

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

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    // Nullable, so null means the section has no recorded modification time.
                    b.Property<DateTime?>("LastModifiedOn")
                        .HasColumnType("datetime");

                    b.Property<string>("SectionTitle")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("SectionTitleAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Sections are keyed by number within an appraisal. Answer rows point at this
                    // number, so it must stay stable once answers exist.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                    b.HasIndex(new[] { "AppraisalMethodId" }, "IX_AppraisalMethod");

                    b.ToTable("AppraisalSections", (string)null);
                });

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.WeighingMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

            // Every matching column on a rule is nullable, and so is every reference except the
            // property. A null column leaves that reference unchecked. Which nulls count as "any"
            // is decided outside this model.
            modelBuilder.Entity("Sky.WelleRio.Domain.AppraiserRules.AppraiserRule", b =>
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

                    // Paired with AppraiserEmployeeNumber. Both are needed for the appraiser
                    // reference to be checked.
                    b.Property<int?>("AppraiserPropertyId")
                        .HasColumnType("int");

                    b.Property<int?>("DesignationId")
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

                    // RuleNumber is separate from the key RuleId. No index here makes it unique
                    // within a property.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    b.HasIndex(new[] { "DesignationId" }, "IX_Designation");

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "AppraiserPropertyId", "AppraiserEmployeeNumber" }, "IX_AppraiserEmployee");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitLevelNumber" }, "IX_AdminUnitLevel");

                    b.HasIndex(new[] { "PropertyId", "AppraiseeEmployeeNumber" }, "IX_AppraiseeEmployee");

                    b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }, "IX_GradeCollection");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }, "IX_PositionCollection");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

                    b.ToTable("AppraiserRules", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AppraiserRules.Designation", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("DesignationId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnOrder(1)
                        .HasColumnName("DesignationName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnOrder(2)
                        .HasColumnName("DesignationNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("Designations", (string)null);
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

                    b.HasIndex(new[] { "CompanyId" }, "IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // The database default "ENG" must match a SystemLanguages code because of the
                    // required foreign key. Without that row, inserts that rely on the default
                    // fail.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(3)")
                        .HasMaxLength(3)
                        .HasDefaultValue("ENG");

                    // Alternate names are off by default.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    b.HasIndex(new[] { "AlternateLanguageCode" }, "IX_AlternateLanguage");

                    b.HasIndex(new[] { "DefaultLanguageCode" }, "IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Country", b =>
                {
                    b.Property<string>("CountryCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Two characters, held apart from the three-character key.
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

                    b.ToTable("Countries", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Languages are left-to-right unless set otherwise.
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

                    // Only two characters are allowed.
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

                    b.HasIndex(new[] { "PropertyId", "CategoryId" }, "IX_CompetencyCategory");

                    b.ToTable("Competencies", (string)null);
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

                    b.ToTable("CompetencyCategories", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnOrder(0)
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnOrder(1)
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnOrder(2)
                        .HasColumnType("int");

                    b.Property<int>("IndicatorId")
                        .HasColumnOrder(3)
                        .HasColumnType("int");

                    // Defaults to false when not given, so N/A answers are off unless turned on.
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

                    // Two decimal places. Weights finer than 0.01 are rounded on save.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    // Explicit column order keeps the key columns first and in this order. Answer
                    // rows reference them in the same order.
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

                    // This defaults to true when no value is given on insert. The default comes
                    // from the database, so the entity sees the stored value only after saving.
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

                    b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }, "IX_ProficiencyLevel");

                    b.HasIndex(new[] { "PropertyId", "PassingScoreScaleId", "PassingScore" }, "IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // As with appraiser rules, all matching columns except the property are nullable, and
            // a null column is not checked.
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

                    // This defaults to true, like HasEqualWeightIndicators.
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

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId" }, "IX_AdminUnit");

                    b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }, "IX_GradeCollection");

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }, "IX_PositionCollection");

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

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

                    // Both pass flags default to false on insert.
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

                    // Two decimal places, matching indicator weights.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    // Outcome ids are unique only within a rule.
                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }, "IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // The key is a string of up to six characters, compared as text. "000123" and
                    // "123" are different employees.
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

                    b.Property<int>("EmployeeTypeId")
                        .HasColumnType("int");

                    b.Property<int?>("GenderId")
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

                    // Required, so every employee has a position state, and it must exist in
                    // PositionStates.
                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // Nullable date, so no time part is kept. Null means no termination date is
                    // recorded.
                    b.Property<DateTime?>("TerminationDate")
                        .HasColumnType("date");

                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex(new[] { "EmployeeStateId" }, "IX_EmployeeState");

                    b.HasIndex(new[] { "GenderId" }, "IX_Gender");

                    b.HasIndex(new[] { "NationalityCode" }, "IX_Nationality");

                    b.HasIndex(new[] { "PositionStateId" }, "IX_PositionState");

                    b.HasIndex(new[] { "UserId" }, "IX_User");

                    b.HasIndex(new[] { "PropertyId", "EmployeeTypeId" }, "IX_EmployeeType");

                    b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }, "IX_AdminUnitPosition");

                    b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }, "IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

                    // This alternate name is required, while most alternate names in the model are
                    // optional.
                    b.Property<string>("EmployeeTypeNameAlternate")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("PropertyId", "EmployeeTypeId");

                    b.ToTable("EmployeeTypes", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Gender", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("GenderId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnOrder(1)
                        .HasColumnName("GenderName");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnOrder(2)
                        .HasColumnName("GenderNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("Genders", (string)null);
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

                    b.HasIndex(new[] { "AppraisalTypeId" }, "IX_AppraisalType");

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

                    // Form sections are keyed by SectionId, while SectionNumber is a plain column.
                    // Appraisal sections use the number as their key, so the number is what
                    // carries over from a form section to an appraisal section.
                    b.HasKey("PropertyId", "FormId", "SectionId");

                    b.HasIndex(new[] { "AppraisalMethodId" }, "IX_AppraisalMethod");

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

                    // A question can appear once per form section. QuestionNumber sets its
                    // position and is not unique here.
                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                    b.HasIndex(new[] { "PropertyId", "QuestionId" }, "IX_Question");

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

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.ToTable("GradeCollectionItems", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    // This is nullable and capped at 200 characters.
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

                    // New interfaces are active by default.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("InterfaceId");

                    // No name is given, so the conventional index name is used, unlike the
                    // explicitly named indexes elsewhere.
                    b.HasIndex("ClusterId");

                    b.HasIndex("InterfaceTypeId");

                    b.ToTable("Interfaces", (string)null);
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

                    // No schema argument here, unlike most tables. Both forms use the default
                    // schema.
                    b.ToTable("InterfaceAdminUnitMappings");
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

                    // A named index on the employee-type columns. The foreign key below uses the
                    // same columns.
                    b.HasIndex(new[] { "PropertyId", "EmployeeTypeId" }, "IX_EmployeeTypes");

                    b.ToTable("InterfaceEmployeeTypeMappings");
                });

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

                    // PositionStateId is in the key, so one position can map to different external
                    // codes per position state.
                    b.HasKey("InterfaceId", "PropertyId", "PositionId", "PositionStateId");

                    b.HasIndex("PositionStateId");

                    b.HasIndex("PropertyId", "PositionId");

                    b.ToTable("InterfacePositionMappings");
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

                    // Holds up to 10 characters and may be null.
                    b.Property<string>("MappingCode")
                        .HasMaxLength(10)
                        .HasColumnType("nvarchar(10)");

                    // One row per interface per property.
                    b.HasKey("InterfaceId", "PropertyId");

                    // Unnamed, so the conventional name is used. It serves the property foreign
                    // key.
                    b.HasIndex("PropertyId");

                    b.ToTable("InterfaceProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

                    b.HasIndex(new[] { "PropertyId", "PositionId" }, "IX_Position");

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

                    b.HasIndex(new[] { "PropertyId", "GradeId" }, "IX_Grade");

                    b.ToTable("PositionGrades", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "ClusterId" }, "IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int?>("AppraisalPostingRoleId")
                        .HasColumnType("int");

                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // This has no database default, so the value is always supplied by the
                    // application.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    // The database default is 1, and the foreign key below requires an
                    // OverallRatingModes row with that id. Inserts that rely on the default fail
                    // until that row exists.
                    b.Property<int>("OverallRatingModeId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    // This is an optional string of up to 100 characters.
                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // Category use is off by default.
                    b.Property<bool>("UseCompetencyCategory")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // The default of 1 must likewise exist in WeighingMethods, or default-value
                    // inserts are rejected.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex(new[] { "OverallRatingModeId" }, "IX_OverallRatingMode");

                    b.HasIndex(new[] { "WeighingMethodId" }, "IX_WeighingMethod");

                    // Column order follows the foreign key above, with the role first and the
                    // property second.
                    b.HasIndex(new[] { "AppraisalPostingRoleId", "PropertyId" }, "IX_RoleProperty");

                    b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }, "IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    // Nullable; no length limit is enforced by the database here.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.EmojiSet", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

                    // Overall ratings are keyed per property. OverallRatingLimit is a plain int
                    // with no uniqueness enforced here.
                    b.HasKey("PropertyId", "OverallRatingId");

                    b.ToTable("OverallRatings", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    // Nullable. Its meaning alongside the owned numeric settings is decided
                    // elsewhere.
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

                    // The score value is part of the key. Each value appears once per scale, and
                    // answer rows and passing scores point at it by value.
                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    // New roles are active by default.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Stored as free text of up to 200 characters. Its format is decided outside
                    // this model.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // Including PropertyId in the key lets the same user hold the same role in
                    // several properties, one row each.
                    b.HasKey("UserId", "RoleId", "PropertyId");

                    b.HasIndex(new[] { "RoleId", "PropertyId" }, "IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserScope", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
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

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // The head has its own property column instead of reusing PropertyId. This
                    // lets the head be an employee of a different property. If either column is
                    // null, the reference is not checked.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                    // The parent is looked up with the child's own PropertyId, so a unit and its
                    // parent always belong to the same property. A null ParentAdminUnitId leaves
                    // the composite key incomplete, and SQL Server does not check it. NoAction
                    // means a parent cannot be deleted while children point at it.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // The nested-set columns live in the AdminUnits row itself. The owner's key
                    // doubles as this part's key, so each unit has exactly one set of extents. In
                    // the usual nested-set layout, a unit's descendants are the rows whose extents
                    // fall strictly inside its own. For example, a root at 1..6 with children at
                    // 2..3 and 4..5. Moving or inserting a unit means renumbering the extents of
                    // other rows too.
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

                    // The nested set is required, so an AdminUnit cannot be saved without its
                    // extents and level.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // Deleting an admin unit cascades to its position links. Employees reference
                    // those links with NoAction, so the delete fails while any employee still sits
                    // in one of the unit's positions.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    // Deleting a position cascades to its unit links in the same way. It is
                    // blocked by the same employee reference.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.AdminUnitLevel", b =>
                {
                    // Levels belong to a property. NoAction blocks deleting a property while
                    // levels remain.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitLevels_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisal_Users_AppraiserUserId");

                    // The reviewer is optional. A null ReviewerUserId is not checked against
                    // Users.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_Users_ReviewerUserId");

                    // StateId must exist in AppraisalStates. Lookup rows must be seeded before any
                    // appraisal can be written.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_AppraisalStates");

                    // The appraised employee must belong to the appraisal's property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_Employees");

                    // The form must belong to the appraisal's property.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_Forms");

                    // The request is matched with the appraisal's PropertyId, so an appraisal and
                    // its request always share a property.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany("Appraisals")
                        .HasForeignKey("PropertyId", "RequestId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_AppraisalRequests");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    // Answers hang off a section by SectionNumber, not by the form's SectionId.
                    // NoAction means a section cannot be deleted while it has answers.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");

                    // This reference covers PropertyId, ScoreScaleId and Score. SQL Server skips a
                    // composite foreign key check when any of its columns is null. An answer with
                    // no score or no scale is therefore accepted without a matching
                    // RatingScaleScores row.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores");

                    // The answer must name an existing indicator under the same competency and
                    // proficiency level in the same property.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    // The request belongs to the same property as its appraisals.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalRequests_Properties");

                    // The requester is a user and is required.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("RequestedByUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalRequests_Users");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // Appraisal sections use the same global method lookup as form sections.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods");

                    // NoAction means an appraisal with sections cannot be deleted until its
                    // sections and their answers are removed first.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalSections_Appraisals");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AppraiserRules.AppraiserRule", b =>
                {
                    // Designation is optional on a rule.
                    b.HasOne("Sky.WelleRio.Domain.AppraiserRules.Designation", null)
                        .WithMany()
                        .HasForeignKey("DesignationId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_Designations");

                    // Position state is optional on a rule. When it is null, the value is not
                    // checked against PositionStates.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraiserRules_Properties");

                    // The appraiser is matched through AppraiserPropertyId rather than the rule's
                    // PropertyId. A rule may name an appraiser from another property. Leaving
                    // either column null disables the check.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AppraiserPropertyId", "AppraiserEmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_AppraiserEmployees");

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_AdminUnits");

                    // Levels are referenced by PropertyId plus LevelNumber, which is the level's
                    // whole key. Renumbering a level breaks every rule that points at it.
                    b.HasOne("Sky.WelleRio.Domain.AppraisalRules.AdminUnitLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitLevelNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_AdminUnitLevels");

                    // The appraisee is matched with the rule's own PropertyId, so a named
                    // appraisee must belong to the property that owns the rule.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AppraiseeEmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_Employees");

                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_GradeCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_PositionCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraiserRules_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // A cluster must belong to an existing company.
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Clusters_Companies");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    // The alternate language is optional. Null skips the check.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // This is a one-to-one link that shares the cluster's key. Deleting a cluster
                    // deletes its preferences row.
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

                    // The category is optional. A null CategoryId leaves the reference unchecked.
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
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyCategories_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // Indicators belong to one competency-and-level pair in the same property.
                    // NoAction means that pair cannot be deleted while indicators exist.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    // The proficiency level must be defined for the same property as the
                    // competency.
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // The passing score must be a real score on the given scale, but only when
                    // both the scale and the score are set. If either is null, the check is
                    // skipped.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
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
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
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
                    // Outcomes are owned by their rule. Deleting a rule deletes its outcomes.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    // Each outcome must name a competency-and-level pair that exists in the same
                    // property. That pair cannot be deleted while outcomes reference it.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    // Employee state is required and comes from a global lookup.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                        .WithMany()
                        .HasForeignKey("EmployeeStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_EmployeeStates");

                    // Gender is optional.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Gender", null)
                        .WithMany()
                        .HasForeignKey("GenderId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_Genders");

                    // Nationality is optional. When set, it must match a Countries code of up to
                    // three characters.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Country", null)
                        .WithMany()
                        .HasForeignKey("NationalityCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_Nationalities");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionStates");

                    // UserId is required, so every employee row must point at an existing user.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_Users");

                    // The employee type must be defined for the employee's own property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_EmployeeTypes");

                    // An employee's unit and position must together match a row in
                    // AdminUnitPositions. A position can only be held in a unit it has been
                    // attached to.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_AdminUnitPositions");

                    // Position and grade must together match a PositionGrades row. This shares
                    // PositionId with the unit-position key above, so a single position value has
                    // to satisfy both links at once.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // Every form has an appraisal type from the shared lookup.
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
                    // Section method is a global lookup with no property column.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_AppraisalMethods");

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

                    // Questions attach to a form section through the full three-column section
                    // key.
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
                    // Deleting a grade collection removes its items. Deleting a grade that is
                    // still listed is blocked.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Interfaces_Clusters");

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceType", null)
                        .WithMany()
                        .HasForeignKey("InterfaceTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Interfaces_InterfaceTypes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
                {
                    // Each mapping sits under an interface-property link. NoAction means that link
                    // cannot be removed while mappings remain.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceAdminUnits")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties");

                    // The mapped unit must belong to the same property as the interface link.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceEmployeeTypeMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceEmployeeTypes")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceEmployeeTypes_InterfaceProperties");

                    // The employee type must belong to the same property as the interface link.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceEmployeeTypes_EmployeeTypes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceGrades")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceGradeMappings_InterfaceProperties");

                    // The grade must belong to the same property as the interface link.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceGradeMappings_Grades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
                {
                    // The position state must exist in PositionStates.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfacePositionMappings_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfacePositions")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfacePositionMappings_InterfaceProperties");

                    // The position must belong to the same property as the interface link.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfacePositionMappings_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    // Deleting an interface is blocked while it still has property links.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.Interface", null)
                        .WithMany("InterfaceProperties")
                        .HasForeignKey("InterfaceId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceProperties_Interfaces");

                    // The linked property must exist, and it cannot be deleted while linked.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceProperties_Properties");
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
                    // Deleting a position collection removes its items. Deleting a listed position
                    // is blocked.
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

            // Deleting either the grade or the position removes the link. Employee references to
            // the link use NoAction and block that while the pair is in use.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // Color is stored in the ProficiencyLevels row itself, under the column name
                    // Color, and it is required.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");

                            // Seven characters is enough for a leading "#" and six hex digits, for
                            // example "#1A2B3C".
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
                    // Each property belongs to one cluster. A cluster with properties cannot be
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Properties_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", null)
                        .WithMany()
                        .HasForeignKey("OverallRatingModeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_OverallRatingModes");

                    // This is a one-to-one link that shares the property's key. Deleting a
                    // property deletes its preferences.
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

                    // The posting role is matched as a role-property pair using this row's
                    // PropertyId. Only a role granted to this same property can be chosen. A null
                    // role id leaves it unchecked.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("AppraisalPostingRoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RoleProperties");

                    // The competency rating scale must belong to the same property. Null means
                    // none is set.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    // Questions use the same global method lookup.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_OverallRatings_Properties");

                    // Color is stored in the OverallRatings row under the column name Color and is
                    // required, as it is for proficiency levels.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    // The emoji set is optional. Null is not checked.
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

                    // The scale type is required and comes from a global lookup.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");

                    // The numeric settings are stored in the RatingScales row. No IsRequired is
                    // set here, so the navigation is optional. When all its columns are null, this
                    // part is loaded as null.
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

                    // Left optional on purpose, in contrast with Color and NestedSet, which are
                    // marked required.
                    b.Navigation("NumericScale");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    // A second link to the property is in addition to the scale link. Both use the
                    // same PropertyId value.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    // Scores belong to a scale in the same property. NoAction means a scale with
                    // scores cannot be deleted until they are removed.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Roles_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    // Deleting an admin unit also removes the role grants for it.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                    // Admin-unit grants sit under a role-property pair. The unit must belong to
                    // that same property, since the shared PropertyId is used for both references.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Properties");

                    // Deleting a role cascades to its property grants, and from there to their
                    // user roles and admin-unit grants.
                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Roles");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    // Users belong to a cluster, not a property. Access to properties goes through
                    // UserRoles.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Users_Clusters");

                    // Scope is optional. Null is not checked.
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
                    // Deleting a user deletes their role assignments.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_Users");

                    // A user can only hold a role in a property that role has been granted to.
                    // Removing that grant deletes the matching user roles.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_RoleProperties");

                    // The date period is stored in the UserRoles row. StartDate is non-nullable,
                    // while EndDate may be null.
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

                    b.Navigation("DatePeriod")
                        .IsRequired();
                });

            // These blocks only register collection navigations whose foreign keys were declared
            // above. They add no columns or constraints.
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
}
