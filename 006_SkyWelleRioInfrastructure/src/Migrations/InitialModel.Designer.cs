namespace Sky.WelleRio.Infrastructure.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore;

    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240521130823_InitialModel")]
    public partial class InitialModel : Migration
    {
        /// <summary>
        /// Builds the target model snapshot that the migrations compare against. Each entity is
        /// declared first with its columns and keys, then its relationships in a second pass, then
        /// its navigations in a third. That way every principal type already exists when a foreign
        /// key names it.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "8.0.4");

            modelBuilder.HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Identity columns are the default strategy. Whether a given key column is actually an
            // identity depends on what is set up for it.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // Most property-scoped tables put PropertyId first in a composite key. Ids are
                    // local to a property, and foreign keys must carry PropertyId too.
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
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

                    // The composite key starts with PropertyId, which confines units, and their
                    // parent links, to one property.
                    b.HasKey("PropertyId", "AdminUnitId");

                    // Supports looking up a unit's children by parent within a property. It
                    // matches the self-referencing foreign key.
                    b.HasIndex("PropertyId", "ParentAdminUnitId");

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

                    // A position can be assigned to a given unit only once, since the pair is the
                    // key. The same position can still be assigned to many units.
                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    b.HasIndex("PropertyId", "PositionId");

                    b.ToTable("AdminUnitPositions", (string)null);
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

                    // Clusters are keyed globally and tied to a company. The company cannot be
                    // deleted while clusters refer to it.
                    b.HasKey("ClusterId");

                    b.HasIndex("CompanyId");

                    b.ToTable("Clusters", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // The database fills in 'ENG' when no value is given. A SystemLanguages row
                    // with that code must exist, because the default language is a required
                    // foreign key.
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

                    b.HasIndex("AlternateLanguageCode");

                    b.HasIndex("DefaultLanguageCode");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    // The language code is the primary key, limited to three characters. It is
                    // what the preference language columns point to.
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

                    // Other tables refer to languages by this code.
                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Companies.Company", b =>
                {
                    b.Property<int>("CompanyId")
                        .HasColumnType("int");

                    // Company codes are at most three characters. No unique index is declared on
                    // them here.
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

                    b.Property<string>("CompetencyDescription")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<string>("CompetencyDescriptionAlternate")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<string>("CompetencyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("CompetencyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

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
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<int>("IndicatorId")
                        .HasColumnType("int");

                    b.Property<bool>("AnswerIsRequired")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("IndicatorDescription")
                        .HasMaxLength(300)
                        .HasColumnType("nvarchar(300)");

                    b.Property<string>("IndicatorDescriptionAlternate")
                        .HasMaxLength(300)
                        .HasColumnType("nvarchar(300)");

                    b.Property<string>("IndicatorName")
                        .IsRequired()
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    b.Property<bool>("MustPass")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // OrderNumber is not part of any key or index, so nothing here stops two
                    // indicators from sharing one.
                    b.Property<int>("OrderNumber")
                        .HasColumnType("int");

                    b.Property<int>("PassingScoreId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    // The indicator weight is a nullable int, while rule outcome weights are
                    // decimal(19,4). Values moved between the two need rounding.
                    b.Property<int?>("Weight")
                        .HasColumnType("int");

                    // Indicators are numbered within a single competency level. IndicatorId alone
                    // does not identify a row, only together with the property, competency and
                    // level.
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.HasIndex("PropertyId", "RatingScaleId", "PassingScoreId");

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

                    // True by default. When set, indicator weights at this level are expected to
                    // be equal; the Weight column on indicators is nullable for this case.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int?>("PassingScoreId")
                        .HasColumnType("int");

                    b.Property<int?>("RatingScaleId")
                        .HasColumnType("int");

                    // There is one row per competency per proficiency level in a property. Adding
                    // the same level to a competency twice breaks this key.
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    b.HasIndex("PropertyId", "ProficiencyLevelId");

                    b.HasIndex("PropertyId", "RatingScaleId", "PassingScoreId");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.EmojiSet", b =>
                {
                    // The CLR property is ID, but the column is EmojiSetId. Raw SQL and foreign
                    // keys must use the column name.
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("EmojiSetId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("EmojiSetName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("EmojiSetNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("EmojiSets", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<string>("AnchorLabelFrom")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("AnchorLabelTo")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    // NumberOfScores, RangeFrom, RangeTo and StepSize are all optional. No
                    // constraint here ties them to each other or to the rows in RatingScaleScores.
                    b.Property<int?>("NumberOfScores")
                        .HasColumnType("int");

                    b.Property<int?>("RangeFrom")
                        .HasColumnType("int");

                    b.Property<int?>("RangeTo")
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

                    b.Property<int?>("StepSize")
                        .HasColumnType("int");

                    // Rating scales are numbered per property, so RatingScaleId is only unique
                    // together with PropertyId.
                    b.HasKey("PropertyId", "RatingScaleId");

                    b.HasIndex("EmojiSetId");

                    b.HasIndex("RatingScaleTypeId");

                    b.ToTable("RatingScales", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScaleScore", b =>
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

                    // A score is identified by its value within a scale. The same number cannot
                    // appear twice on one scale, but it can appear on different scales.
                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScaleType", b =>
                {
                    // The CLR property is ID, stored as RatingScaleTypeId. Column order 0 to 2
                    // fixes where the three columns appear in the created table.
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("RatingScaleTypeId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("RatingScaleTypeName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("RatingScaleTypeNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("RatingScaleTypes", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.WeighingMethod", b =>
                {
                    // The CLR property is ID, stored as WeighingMethodId. The row with 1 is the
                    // one property preferences fall back to by default.
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("WeighingMethodId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("WeighingMethodName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("WeighingMethodNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("WeighingMethods", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeId")
                        .HasColumnType("int");

                    b.Property<bool>("HasEqualWeightCompetencies")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // OrderNumber has no unique index, so ties between rules in a property are not
                    // prevented here.
                    b.Property<int>("OrderNumber")
                        .HasColumnType("int");

                    b.Property<int?>("PositionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");

                    // Rules are numbered per property. The admin unit, grade, position and
                    // position state are all nullable, so a rule may leave any of them unset.
                    b.HasKey("PropertyId", "RuleId");

                    b.HasIndex("PositionStateId");

                    b.HasIndex("PropertyId", "AdminUnitId");

                    b.HasIndex("PropertyId", "GradeId");

                    b.HasIndex("PropertyId", "PositionId");

                    b.ToTable("AppraisalCompetencyRules", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRuleOutcome", b =>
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

                    b.Property<int?>("PassingScoreId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<int?>("RatingScaleId")
                        .HasColumnType("int");

                    // decimal(19,4) keeps four decimal places. For example, a weight of 33.3333 is
                    // stored exactly, and 1/3 is cut to that length.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    b.HasIndex("PropertyId", "RatingScaleId", "PassingScoreId");

                    b.ToTable("AppraisalCompetencyRuleOutcomes", (string)null);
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

            modelBuilder.Entity("Sky.WelleRio.Domain.PositionGrades.PositionsGrade", b =>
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

                    // A position can be linked to a grade only once per property.
                    b.HasKey("PropertyId", "PositionId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId");

                    b.ToTable("PositionGrades", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    // Position descriptions are nvarchar(max) with no length limit, unlike the
                    // other text columns.
                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DescriptionAlternate")
                        .HasColumnType("nvarchar(max)");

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

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                {
                    // The CLR property is ID, stored as PositionStateId. Rules refer to it through
                    // the global foreign key, not per property.
                    b.Property<int>("ID")
                        .HasColumnOrder(0)
                        .HasColumnName("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(1)
                        .HasColumnName("PositionStateName")
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnOrder(2)
                        .HasColumnName("PositionStateNameAlternate")
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("ID");

                    b.ToTable("PositionStates", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // LevelId is the key within a property. LevelNumber is a separate value with
                    // no unique index, so two levels could share a number.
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

                    // PropertyCode allows three characters and PropertySymbol allows two. Neither
                    // has a unique index in this model.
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

                    b.HasIndex("ClusterId");

                    b.ToTable("Properties", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // The database fills in 1 when no value is sent. A WeighingMethods row with ID
                    // 1 must exist, or the insert fails the foreign key.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("WeighingMethodId");

                    b.HasIndex("PropertyId", "CompetencyRatingScaleId");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Properties");

                    // The parent link reuses PropertyId in its foreign key, so a parent unit must
                    // belong to the same property as its child. A null ParentAdminUnitId marks a
                    // root unit. NoAction means a parent with children cannot be deleted until the
                    // children are moved or removed.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // NestedSet is an owned value mapped onto the AdminUnits table itself, so
                    // LeftExtent, RightExtent and NodeLevel are columns of each unit row and not a
                    // separate table. The shadow key AdminUnitPropertyId and AdminUnitId is the
                    // unit's own composite key.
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

                    // The nested set is required, so every unit row must carry LeftExtent,
                    // RightExtent and NodeLevel values. A unit cannot be saved without them.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // Deleting an admin unit removes its position assignments. Deleting a position
                    // does the same through the next link.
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
                    // The alternate language is optional. A null code skips the check, and a
                    // non-null code must exist in SystemLanguages.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // A one-to-one link keyed on ClusterId, so each cluster has at most one
                    // preferences row. It is removed when the cluster is deleted.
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
                    // Competencies belong to one property. NoAction means a property cannot be
                    // deleted while it still has competencies.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Competencies_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // Indicators block deletion of their level, since this link uses NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");

                    // The passing score is keyed by property, rating scale and score together. It
                    // must therefore be an existing score row of that same rating scale in the
                    // same property, and it is required here. On the level and on rule outcomes
                    // the same link is optional.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId", "PassingScoreId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyIndicators_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // A competency with levels cannot be deleted until its levels, and their
                    // indicators, are removed first, because none of these links cascade.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    // The level must be defined in the same property as the competency.
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    // Both RatingScaleId and PassingScoreId are nullable here. Under SQL Server's
                    // usual composite foreign key rule, the constraint is checked only when both
                    // are set; if either is null, no check is made.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId", "PassingScoreId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScale", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.EmojiSet", null)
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

                    // Type, emoji set, position state and weighing method are global lookups keyed
                    // by a plain ID, not by property. They are shared across all properties.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.RatingScaleScore", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    // Scores belong to a scale of the same property. Because of NoAction, a scale
                    // that still has scores cannot be deleted until they are removed first.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_Properties");

                    // This optional link includes PropertyId, so a referenced unit must be in the
                    // rule's own property. With AdminUnitId null, no check is made.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_AdminUnits");

                    // Same pattern for grades: a grade must be in the rule's property when it is
                    // set. NoAction blocks deleting a grade that a rule still uses.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRules_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRuleOutcome", b =>
                {
                    // Deleting a rule deletes its outcomes. This is one of the few cascades; most
                    // links here use NoAction and block the delete instead.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", null)
                        .WithMany("AppraisalCompetencyRuleOutcome")
                        .HasForeignKey("PropertyId", "RuleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_AppraisalCompetencyRules");

                    // An outcome points to a competency at a given proficiency level. That pair
                    // must already exist in CompetencyProficiencyLevels for the same property, not
                    // just as a competency and a level separately.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_CompetencyProficiencyLevels");

                    // Both RatingScaleId and PassingScoreId are optional, so an outcome can leave
                    // the passing score unset. When both are set, they must name an existing score
                    // of a scale in the outcome's property.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "RatingScaleId", "PassingScoreId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_RatingScaleScore");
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

            // A link table between positions and grades in one property. Removing either the grade
            // or the position cascades to the link rows.
            modelBuilder.Entity("Sky.WelleRio.Domain.PositionGrades.PositionsGrade", b =>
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Positions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // Color is an owned value stored in a Color column of the ProficiencyLevels
                    // table, holding up to six characters. It is required, so every level must
                    // have one.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");

                            b1.Property<string>("HexCode")
                                .IsRequired()
                                .HasMaxLength(6)
                                .HasColumnType("nvarchar(6)")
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
                    // A property depends on its cluster, and NoAction blocks deleting a cluster
                    // that still has properties.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Properties_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // A one-to-one link keyed on PropertyId, so each property has at most one
                    // preferences row. Deleting the property removes that row.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.Cascade)
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // The property's default competency scale must be a scale of the same
                    // property, because PropertyId is shared in the key. The preferences row
                    // depends on that scale existing, and the scale cannot be deleted while it is
                    // referenced.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .IsRequired()
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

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

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", b =>
                {
                    // This navigation name is singular, but it is the collection of outcomes
                    // attached to a rule.
                    b.Navigation("AppraisalCompetencyRuleOutcome");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Navigation("PropertyPreferences");
                });
#pragma warning restore 612, 618
        }
    }
}
