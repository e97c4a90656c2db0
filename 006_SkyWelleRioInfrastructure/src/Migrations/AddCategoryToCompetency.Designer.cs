using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.WelleRio.Infrastructure;
using Sky.NetCore.Model.ValueObjects;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241009090852_AddCategoryToCompetency")]
    partial class AddCategoryToCompetency
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This describes the whole model as it stands after this migration. EF compares the
            // next model against it to work out the next migration, so it must match the real
            // schema. The 128 limit is SQL Server's identifier length, and EF shortens generated
            // names that would exceed it.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // This sets identity as the default value strategy. No key below is marked as
            // generated, so key values come from the application.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // AdminUnits are keyed per property. Every unit reference elsewhere carries
            // PropertyId, so a unit cannot be linked across properties.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // This must stay at six characters, the same length as
                    // Employees.EmployeeNumber. The pair (AdminUnitHeadPropertyId,
                    // AdminUnitHeadNumber) is a foreign key to the Employees key.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // The head's property column is separate and nullable. A NULL in either head
                    // column leaves the unit headless and skips the foreign key check.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd with a database default means EF leaves out a CLR false
                    // on insert and the database stores true. Setting false therefore takes an
                    // update after insert.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // A NULL parent marks a top-level unit. A non-null parent must be a unit in
                    // the same property because the foreign key reuses PropertyId.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // SQL Server needs index names to be unique only per table, so names like
                    // IX_Position repeat across tables here without conflict.
                    b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasDatabaseName("IX_AdminUnitHead");

                    b.HasIndex("PropertyId", "ParentAdminUnitId")
                        .HasDatabaseName("IX_ParentAdminUnit");

                    b.ToTable("AdminUnits");
                });

            // This links a unit to the positions it may hold. The three-part key stops a position
            // being listed twice under one unit. Employees point at this row by (PropertyId,
            // AdminUnitId, PositionId).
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

                    b.ToTable("AdminUnitPositions");
                });

            // Appraisals are keyed per property. Employee, form and request references all reuse
            // PropertyId, so an appraisal's parts come from one property.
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

                    // With scale 1, a score of 3.25 is stored as 3.3, because SQL Server rounds to
                    // the declared scale.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // The reviewer is optional. NULL means no reviewer and skips the foreign key
                    // check.
                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    b.Property<int>("StateId")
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

            // The six-part key allows one answer per indicator per section of an appraisal. The
            // same indicator can be answered again in another section.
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

                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // nvarchar(max) puts no length limit on notes.
                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Score and ScoreScaleId together with PropertyId form the foreign key to
                    // RatingScaleScores. If either is NULL the answer is unscored and the check is
                    // skipped.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // Weight keeps four decimals here, while CompetencyIndicators keeps two. A
                    // weight of 0.3333 fits here, but the same value stored on an indicator
                    // becomes 0.33.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                        .HasDatabaseName("IX_RatingScaleScore");

                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasDatabaseName("IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers");
                });

            // This lookup table's CLR property ID maps to the MethodId column. HasColumnOrder only
            // fixes column position when the table is created.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("MethodId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("MethodName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("MethodNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("AppraisalMethods");
                });

            // The key allows one answer per question per appraisal section.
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

                    // Unlike IsNA on indicator answers, this flag has no database default, so EF
                    // always writes the CLR value.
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

                    // datetime keeps the time of day, while due and joining dates use date and
                    // drop it.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    b.HasKey("PropertyId", "RequestId");

                    b.HasIndex("RequestedByUserId")
                        .HasDatabaseName("IX_RequestedByUser");

                    b.ToTable("AppraisalRequests");
                });

            // Each appraisal section row belongs to one appraisal through (PropertyId,
            // AppraisalId). The SectionNumber in the key lets answers refer to it.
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

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("AppraisalSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
                {
                    // The state key has no property part, so the states are shared by every
                    // property.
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

                    b.ToTable("AppraisalStates");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("TypeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnName("TypeName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnName("TypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("AppraisalTypes");
                });

            // WeighingMethods is shared across properties. PropertyPreferences uses its ID, with a
            // database default of 1.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.WeighingMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("WeighingMethodId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("WeighingMethodName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("WeighingMethodNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("WeighingMethods");
                });

            // Clusters sit above properties. Each property has one ClusterId, and roles and users
            // hang from clusters.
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

                    b.ToTable("Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // When no code is supplied, EF leaves the column out and the database fills in
                    // ENG. The value must exist in SystemLanguages because of the foreign key.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)")
                        .HasDefaultValue("ENG");

                    // A CLR false here is also the database default, so either way the stored
                    // value is false.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    // The language code is the key itself and is up to three characters.
                    // ClusterPreferences refers to it by that text.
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

                    // The UI culture code is limited to two characters, separate from the
                    // three-character language code.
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

            // Competencies are keyed per property, and proficiency levels, indicators and rule
            // outcomes all extend this key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");
                    
                    // CategoryId is nullable so a competency can exist without a category. Up
                    // fills existing rows with 1, but new rows may still leave it NULL.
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
                    
                    // This matches IX_CompetencyCategory created in Up. A change to the name or
                    // columns here without a migration makes the snapshot and database disagree.
                    b.HasIndex("PropertyId", "CategoryId")
                        .HasDatabaseName("IX_CompetencyCategory");

                    b.ToTable("Competencies");
                });

            // Categories are keyed per property, and Up creates category 1 for each property.
            // Competencies reference a category through (PropertyId, CategoryId).
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
            {
                b.Property<int>("PropertyId")
                    .HasColumnType("int");

                b.Property<int>("CategoryId")
                    .HasColumnType("int");

                // The 50-character length is what Up widens to. A longer value fails at the
                // database.
                b.Property<string>("CategoryName")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                b.Property<string>("CategoryNameAlternate")
                    .HasMaxLength(50)
                    .HasColumnType("nvarchar(50)");

                // CategoryOrder is the renamed CategoryNumber. Nothing here makes it unique, so
                // two categories may share an order.
                b.Property<int>("CategoryOrder")
                    .HasColumnType("int");

                b.HasKey("PropertyId", "CategoryId");

                b.ToTable("CompetencyCategories");
            });

            // Column orders 0 to 3 put the four key parts first when the table is created. The key
            // ties each indicator to one competency proficiency level.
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

                    // Indicators reject an NA answer by default. Because of the database default,
                    // EF sends only true on insert.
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

                    // With two decimals, a weight of 12.345 is stored as 12.35 after rounding.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators");
                });

            // Each row is one proficiency level of one competency. Its passing score must be a
            // real score on a rating scale, through the foreign key to RatingScaleScores.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // Two defaults of true apply here. A new row sent with false for either one
                    // stores true unless it is updated later.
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

                    b.ToTable("CompetencyProficiencyLevels");
                });

            // Each rule scope column is nullable. A NULL scope is not checked by its foreign key,
            // and all set scopes must belong to the rule's property.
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

                    // RuleNumber is separate from RuleId, and nothing here forces it to be unique.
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

            // An outcome names a competency at a level. That pair must exist in
            // CompetencyProficiencyLevels for the same property.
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

                    b.ToTable("CompetencyRuleOutcomes");
                });

            // Employees are keyed by property and a six-character number, so the same number may
            // recur in different properties.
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

                    // Name parts 1 and 4 are required and parts 2 and 3 are optional. Each part
                    // holds at most 20 characters.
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

                    // AdminUnitId, PositionId and GradeId are each checked twice through composite
                    // foreign keys. The unit must offer the position, and the position must offer
                    // the grade, within the same property.
                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    // The key columns allow 512 characters, the same length as the logo keys.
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

                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex("EmployeeStateId")
                        .HasDatabaseName("IX_EmployeeState");

                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    b.HasIndex("UserId")
                        .HasDatabaseName("IX_User");

                    b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                        .HasDatabaseName("IX_AdminUnitPosition");

                    b.HasIndex("PropertyId", "PositionId", "GradeId")
                        .HasDatabaseName("IX_PositionGrade");

                    b.ToTable("Employees");
                });

            // A shared lookup table. The CLR name ID is stored as EmployeeStateId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("EmployeeStateId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("EmployeeStateName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("EmployeeStateNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("EmployeeStates");
                });

            // Forms are keyed per property. The appraisal type is a shared lookup, so it carries
            // no property part.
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

            // SectionId is the key, and SectionNumber is a separate column that nothing here makes
            // unique.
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

                    b.ToTable("FormSections");
                });

            // The key allows a question only once per form section. QuestionNumber sets its place
            // and is not unique.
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

                    b.ToTable("FormSectionQuestions");
                });

            // The IsActive default of true applies on insert when EF sends false.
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

            // A collection groups grades for rule scoping. Its items are removed by cascade when
            // the collection is deleted.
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

                    b.HasKey("PropertyId", "CollectionId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.ToTable("GradeCollectionItems");
                });

            // Positions are keyed per property. Their grade list and unit links cascade from here.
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

                    b.ToTable("PositionCollectionItems");
                });

            // This says which grades a position allows. Deleting either the grade or the position
            // cascades to these rows.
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

                    b.ToTable("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("PositionStateId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("PositionStateName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("PositionStateNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("PositionStates");
                });

            // Levels are keyed per property. LevelNumber is separate from LevelId and not unique
            // here. The owned Color lives in this same table.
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

                    b.ToTable("ProficiencyLevels");
                });

            // Property is the tenant root. Almost every composite key starts with PropertyId, and
            // most foreign keys reuse it.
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

                    b.ToTable("Properties");
                });

            // Preferences share the property's key, one to one, and are deleted with the property
            // by cascade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // CompetencyRatingScaleId is nullable, and when set it must name a scale of
                    // the same property.
                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // WeighingMethodId defaults to 1 in the database when EF sends 0. That row
                    // must exist in WeighingMethods or the insert fails on the foreign key.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("WeighingMethodId")
                        .HasDatabaseName("IX_WeighingMethod");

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

                    // NULL here means no character limit is stored.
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
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("EmojiSetId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("EmojiSetName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("EmojiSetNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("EmojiSets");
                });

            // Scales are keyed per property. Their scores, and the owned numeric settings in the
            // same row, hang from here.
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

                    b.ToTable("RatingScales");
                });

            // A score is keyed by its integer value within a scale, so each value appears only
            // once per scale.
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

                    b.ToTable("RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("RatingScaleTypeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("RatingScaleTypeName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("RatingScaleTypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("RatingScaleTypes");
                });

            // Roles belong to a cluster rather than a property. RoleProperties grants them per
            // property.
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

                    // MenuRights is text of up to 200 characters, and its format is not set here.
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

            // Deleting either the unit or the role-property pair cascades to these rows.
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

            // Users belong to a cluster. UserScopeId is optional and UserTypeId is required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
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

                    b.ToTable("Users");
                });

            // The key allows a user to hold a role once per property. The period of each grant is
            // stored in this same row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("UserId", "RoleId", "PropertyId");

                    b.HasIndex("RoleId", "PropertyId")
                        .HasDatabaseName("IX_RoleProperty");

                    b.ToTable("UserRoles");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserScope", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("ScopeID");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("ScopeName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("ScopeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("UserScopes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnType("int")
                        .HasColumnName("UserTypeId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnOrder(1)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("UserTypeName");

                    b.Property<string>("NameAlternate")
                        .HasColumnOrder(2)
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("UserTypeNameAlternate");

                    b.HasKey("ID");

                    b.ToTable("UserTypes");
                });

            // Both links use NoAction, so deleting an employee or a parent unit that is still
            // referenced fails instead of cascading.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit")
                        .OnDelete(DeleteBehavior.NoAction);

                    // The NestedSet columns are stored in the AdminUnits row itself. Its shadow
                    // key columns map onto the owner's key, not onto new columns.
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

                    // A required owned value means the three extent columns are NOT NULL and must
                    // be supplied on every insert.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            // Deleting a unit or a position removes its position links by cascade. If an employee
            // still points at a link, the delete fails, because Employees uses NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_AdminUnitPositions_Positions")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    // Appraisal references all use NoAction. Users, states, employees, forms and
                    // requests cannot be deleted while an appraisal refers to them.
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

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .HasConstraintName("FK_Appraisals_AppraisalStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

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

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RequestId")
                        .HasConstraintName("FK_Appraisals_AppraisalRequests")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // This foreign key is optional. An unscored answer with a NULL ScoreScaleId or
                    // Score passes.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores")
                        .OnDelete(DeleteBehavior.NoAction);

                    // An answer pins the exact competency, level and indicator. Removing an
                    // indicator is blocked while answers exist.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .HasConstraintName("FK_AppraisalQuestionAnswers_Questions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalQuestionAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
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
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .HasConstraintName("FK_AppraisalSections_Appraisals")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .HasConstraintName("FK_Clusters_Companies")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage")
                        .OnDelete(DeleteBehavior.NoAction);

                    // This is one to one. Each cluster has at most one preferences row, and it is
                    // deleted with the cluster.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .HasConstraintName("FK_ClusterPreferences_Clusters")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Competencies_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                    
                    // The relationship is optional, so DeleteBehavior.NoAction blocks deleting a
                    // category that competencies still use. The constraint name must match the one
                    // added in Up.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyCategory", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CategoryId")
                        .HasConstraintName("FK_Competencies_CompetencyCategories")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            // Deleting a property is blocked while categories refer to it.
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
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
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

                    // The passing score must be a real (scale, score) pair, so a scale score
                    // cannot be deleted while a level uses it.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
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
                    // Deleting a rule removes its outcomes by cascade.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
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

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_Employees_Users")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Together with the grade link below, this makes an employee's unit, position
                    // and grade a combination the property has defined.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .HasConstraintName("FK_Employees_AdminUnitPositions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .HasConstraintName("FK_Employees_PositionGrades")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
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
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_FormSections_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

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

                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .HasConstraintName("FK_FormSectionQuestions_FormSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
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
                    // Deleting a collection removes its items, but a grade in use by an item
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany("GradeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .HasConstraintName("FK_GradeCollectionItems_GradeCollections")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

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
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany("PositionCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .HasConstraintName("FK_PositionCollectionItems_PositionCollections")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_PositionCollectionItems_Positions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    // Both paths cascade, so deleting a grade or a position removes the
                    // PositionGrades rows. Employees that still use the grade then block the
                    // delete through NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_PositionGrades_Grades")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany("PositionGrades")
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_PositionGrades_Positions")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_ProficiencyLevels_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Color is stored in the ProficiencyLevels row as the Color column. HexCode is
                    // required and limited to seven characters.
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
                        .HasConstraintName("FK_Properties_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // This is one to one on PropertyId, and the row goes with its property by
                    // cascade.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .HasConstraintName("FK_PropertyPreferences_Properties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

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

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The numeric scale settings sit in the RatingScales row. Every column is
                    // nullable and the navigation is not required, so a scale may have no numeric
                    // settings.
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
                        .HasConstraintName("FK_RatingScaleScores_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // NoAction means a scale cannot be deleted while it still has scores.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .HasConstraintName("FK_RatingScaleScores_RatingScales")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Roles_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    // Removing a unit, or removing a role's grant on a property, cascades to these
                    // unit grants.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_RoleProperties_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Deleting a role removes its property grants. Those in turn remove unit
                    // grants and user roles by cascade.
                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .HasConstraintName("FK_RoleProperties_Roles")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Users_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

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
                    // Deleting a user or a role-property grant removes the matching user roles.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_UserRoles_Users")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .HasConstraintName("FK_UserRoles_RoleProperties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The period columns live in the UserRoles row. StartDate is required and
                    // EndDate may be NULL.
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

                    // Because the owned period is required, StartDate must be supplied on every
                    // insert.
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

                    b.Navigation("UserRoles");
                });
#pragma warning restore 612, 618
        }
    }
}
