/*
 * Moves the SQL Server schema to a revised competency model and back. Up removes the link from
 * appraisal rule outcomes to rating scale scores and drops several description columns. It also
 * renames the passing-score columns, inverts the stored meaning of one bit column, widens some
 * text columns and adds a single competency description. Down reverses each of those steps. The
 * DbContext and Migration attributes tie the class to its context and give the identifier EF Core
 * records once it has run, and BuildTargetModel describes the whole model as it stands after Up.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
namespace Sky.WelleRio.Infrastructure.Migrations;

/// <inheritdoc />
[DbContext(typeof(DravelixDomainContext))]
[Migration("20240626063000_CompetencyRevise")]
public class CompetencyRevise : Migration
{
    /// <inheritdoc />
    protected override void Up( MigrationBuilder migrationBuilder )
    {
        // Both this foreign key and the index below cover PassingScoreId and RatingScaleId. SQL
        // Server refuses to drop a column that a constraint or index still uses, so these two
        // drops must come before the DropColumn calls on AppraisalCompetencyRuleOutcomes further
        // down.
        migrationBuilder.DropForeignKey(
            name: "FK_AppraisalCompetencyRuleOutcomes_RatingScaleScore",
            table: "AppraisalCompetencyRuleOutcomes");

        // The index spans PropertyId, RatingScaleId and PassingScoreId. PropertyId itself stays,
        // because it is part of the table's primary key and of the remaining foreign keys in the
        // target model.
        migrationBuilder.DropIndex(
            name: "IX_PassingScore",
            table: "AppraisalCompetencyRuleOutcomes");

        // Position descriptions are removed outright and no statement copies their text elsewhere,
        // so the stored values are lost. Down only re-adds both columns as empty nullable
        // nvarchar(max).
        migrationBuilder.DropColumn(
            name: "Description",
            table: "Positions");

        migrationBuilder.DropColumn(
            name: "DescriptionAlternate",
            table: "Positions");

        // Indicator descriptions are discarded the same way. The target model keeps only
        // IndicatorName and IndicatorNameAlternate on CompetencyIndicators, and Up widens both
        // below.
        migrationBuilder.DropColumn(
            name: "IndicatorDescription",
            table: "CompetencyIndicators");

        migrationBuilder.DropColumn(
            name: "IndicatorDescriptionAlternate",
            table: "CompetencyIndicators");

        // The two competency description columns go away here, and a single nullable Description
        // of 250 characters is added at the end of Up. Nothing moves data between them, so each
        // existing competency ends up with a NULL Description.
        migrationBuilder.DropColumn(
            name: "CompetencyDescription",
            table: "Competencies");

        migrationBuilder.DropColumn(
            name: "CompetencyDescriptionAlternate",
            table: "Competencies");

        // With the foreign key and index already gone, this column can be dropped. In the target
        // model an outcome's remaining foreign keys point only at AppraisalCompetencyRules and
        // CompetencyProficiencyLevels, with no direct link to RatingScaleScores.
        migrationBuilder.DropColumn(
            name: "PassingScoreId",
            table: "AppraisalCompetencyRuleOutcomes");

        // Once neither the index nor the foreign key references these two columns, the order in
        // which they are dropped does not matter.
        migrationBuilder.DropColumn(
            name: "RatingScaleId",
            table: "AppraisalCompetencyRuleOutcomes");

        // A rename keeps the column's data and type, and on SQL Server any constraint or index on
        // it stays attached under its existing name. The target model maps this column as a
        // nullable int that, with PropertyId and RatingScaleId, points at RatingScaleScores.
        migrationBuilder.RenameColumn(
            name: "PassingScoreId",
            table: "CompetencyProficiencyLevels",
            newName: "PassingScore");

        // Together with the next rename, this turns the indicator's (PropertyId, RatingScaleId,
        // PassingScoreId) triple into (PropertyId, PassingScoreScaleId, PassingScore). The target
        // model maps that triple onto RatingScaleScores (PropertyId, RatingScaleId, Score). For
        // example, an indicator with PropertyId 4, PassingScoreScaleId 2 and PassingScore 3 needs
        // the score row (4, 2, 3).
        migrationBuilder.RenameColumn(
            name: "RatingScaleId",
            table: "CompetencyIndicators",
            newName: "PassingScoreScaleId");

        // Unlike the nullable PassingScore on CompetencyProficiencyLevels, this one is a required
        // int in the target model, so every indicator row must reference an existing score.
        migrationBuilder.RenameColumn(
            name: "PassingScoreId",
            table: "CompetencyIndicators",
            newName: "PassingScore");

        // The new name has the opposite meaning, so each stored bit is inverted after the rename.
        migrationBuilder.RenameColumn(
            name: "AnswerIsRequired",
            table: "CompetencyIndicators",
            newName: "AcceptNAAnswer");

        // The UPDATE names AcceptNAAnswer, so it only works after the rename above. SQL Server's ~
        // on a bit turns 1 into 0 and 0 into 1, so a row that held AnswerIsRequired = 1 now reads
        // AcceptNAAnswer = 0, and a NULL would stay NULL.
        migrationBuilder.Sql("UPDATE [CompetencyIndicators] SET [AcceptNAAnswer] = ~[AcceptNAAnswer];");

        // Widens the column that holds the owned Color value's HexCode from six to seven
        // characters, matching HasMaxLength(7) in the target model. Growing a column keeps every
        // stored value, so this step cannot fail on existing data.
        migrationBuilder.AlterColumn<string>(
            name: "Color",
            table: "ProficiencyLevels",
            type: "nvarchar(7)",
            maxLength: 7,
            nullable: false,
            oldClrType: typeof(string),
            oldType: "nvarchar(6)",
            oldMaxLength: 6);

        // Indicator names grow from 150 to 250 characters. The alternate name stays nullable,
        // which is why oldNullable is passed as well as nullable.
        migrationBuilder.AlterColumn<string>(
            name: "IndicatorNameAlternate",
            table: "CompetencyIndicators",
            type: "nvarchar(250)",
            maxLength: 250,
            nullable: true,
            oldClrType: typeof(string),
            oldType: "nvarchar(150)",
            oldMaxLength: 150,
            oldNullable: true);

        // The main name column stays NOT NULL; only its length changes, so no default value is
        // needed for existing rows.
        migrationBuilder.AlterColumn<string>(
            name: "IndicatorName",
            table: "CompetencyIndicators",
            type: "nvarchar(250)",
            maxLength: 250,
            nullable: false,
            oldClrType: typeof(string),
            oldType: "nvarchar(150)",
            oldMaxLength: 150);

        // These four calls leave type and nullability unchanged and only attach positions 0 to 3
        // to the primary key columns, matching HasColumnOrder in the target model. EF Core applies
        // column order only when a table is created, so the columns of this existing table are not
        // physically moved.
        migrationBuilder.AlterColumn<int>(
            name: "IndicatorId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .Annotation("Relational:ColumnOrder", 3);

        migrationBuilder.AlterColumn<int>(
            name: "ProficiencyLevelId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .Annotation("Relational:ColumnOrder", 2);

        migrationBuilder.AlterColumn<int>(
            name: "CompetencyId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .Annotation("Relational:ColumnOrder", 1);

        // PropertyId takes position 0, just as it leads each composite key on a non-owned entity
        // in this model.
        migrationBuilder.AlterColumn<int>(
            name: "PropertyId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .Annotation("Relational:ColumnOrder", 0);

        // The column is nullable and has no default, so the ALTER succeeds on a table that already
        // has rows, and each of those rows gets NULL.
        migrationBuilder.AddColumn<string>(
            name: "Description",
            table: "Competencies",
            type: "nvarchar(250)",
            maxLength: 250,
            nullable: true);

    }

    /// <inheritdoc />
    protected override void Down( MigrationBuilder migrationBuilder )
    {
        // Down starts by dropping the Description column that Up added, which discards any text
        // stored in it since Up ran.
        migrationBuilder.DropColumn(
            name: "Description",
            table: "Competencies");

        // The three renames restore the earlier column names on both tables and leave the data in
        // them untouched.
        migrationBuilder.RenameColumn(
            name: "PassingScore",
            table: "CompetencyProficiencyLevels",
            newName: "PassingScoreId");

        migrationBuilder.RenameColumn(
            name: "PassingScoreScaleId",
            table: "CompetencyIndicators",
            newName: "RatingScaleId");

        migrationBuilder.RenameColumn(
            name: "PassingScore",
            table: "CompetencyIndicators",
            newName: "PassingScoreId");

        // The name is restored, and the bit values are inverted back to the old meaning.
        migrationBuilder.RenameColumn(
            name: "AcceptNAAnswer",
            table: "CompetencyIndicators",
            newName: "AnswerIsRequired");

        // This must follow the rename, because it refers to AnswerIsRequired. Applying ~ a second
        // time returns every 0 and 1 to its value before Up, so a full Up then Down leaves this
        // column's data as it was.
        migrationBuilder.Sql("UPDATE [CompetencyIndicators] SET [AnswerIsRequired] = ~[AnswerIsRequired];");

        // Narrowing back to nvarchar(6) requires every stored Color to fit in six characters. On
        // SQL Server a longer value makes the ALTER fail instead of being cut, and Down cannot
        // complete.
        migrationBuilder.AlterColumn<string>(
            name: "Color",
            table: "ProficiencyLevels",
            type: "nvarchar(6)",
            maxLength: 6,
            nullable: false,
            oldClrType: typeof(string),
            oldType: "nvarchar(7)",
            oldMaxLength: 7);

        // Position descriptions return as empty nullable nvarchar(max) columns; the text that Up
        // dropped is not recovered.
        migrationBuilder.AddColumn<string>(
            name: "Description",
            table: "Positions",
            type: "nvarchar(max)",
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "DescriptionAlternate",
            table: "Positions",
            type: "nvarchar(max)",
            nullable: true);

        // Narrowing indicator names back to 150 characters succeeds only if no name stored under
        // the 250-character limit is longer than 150.
        migrationBuilder.AlterColumn<string>(
            name: "IndicatorNameAlternate",
            table: "CompetencyIndicators",
            type: "nvarchar(150)",
            maxLength: 150,
            nullable: true,
            oldClrType: typeof(string),
            oldType: "nvarchar(250)",
            oldMaxLength: 250,
            oldNullable: true);

        migrationBuilder.AlterColumn<string>(
            name: "IndicatorName",
            table: "CompetencyIndicators",
            type: "nvarchar(150)",
            maxLength: 150,
            nullable: false,
            oldClrType: typeof(string),
            oldType: "nvarchar(250)",
            oldMaxLength: 250);

        // OldAnnotation records that the column order set by Up is removed from the model. As in
        // Up, no column moves in the existing table.
        migrationBuilder.AlterColumn<int>(
            name: "IndicatorId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .OldAnnotation("Relational:ColumnOrder", 3);

        migrationBuilder.AlterColumn<int>(
            name: "ProficiencyLevelId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .OldAnnotation("Relational:ColumnOrder", 2);

        migrationBuilder.AlterColumn<int>(
            name: "CompetencyId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .OldAnnotation("Relational:ColumnOrder", 1);

        migrationBuilder.AlterColumn<int>(
            name: "PropertyId",
            table: "CompetencyIndicators",
            type: "int",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int")
            .OldAnnotation("Relational:ColumnOrder", 0);

        // The indicator and competency description columns come back nullable at their earlier
        // lengths of 300 and 200 characters, and each row starts with NULL.
        migrationBuilder.AddColumn<string>(
            name: "IndicatorDescription",
            table: "CompetencyIndicators",
            type: "nvarchar(300)",
            maxLength: 300,
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "IndicatorDescriptionAlternate",
            table: "CompetencyIndicators",
            type: "nvarchar(300)",
            maxLength: 300,
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "CompetencyDescription",
            table: "Competencies",
            type: "nvarchar(200)",
            maxLength: 200,
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "CompetencyDescriptionAlternate",
            table: "Competencies",
            type: "nvarchar(200)",
            maxLength: 200,
            nullable: true);

        // Both outcome columns come back as nullable ints, which lets the ALTER run on a populated
        // table; every existing outcome row gets NULL in both.
        migrationBuilder.AddColumn<int>(
            name: "PassingScoreId",
            table: "AppraisalCompetencyRuleOutcomes",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "RatingScaleId",
            table: "AppraisalCompetencyRuleOutcomes",
            type: "int",
            nullable: true);

        // The index and foreign key are created only after both columns exist, which is the
        // reverse of the order Up used when removing them.
        migrationBuilder.CreateIndex(
            name: "IX_PassingScore",
            table: "AppraisalCompetencyRuleOutcomes",
            columns: new[] { "PropertyId", "RatingScaleId", "PassingScoreId" });

        // SQL Server does not check a multi-column foreign key for a row where any of its columns
        // is NULL, so rows with the new NULL RatingScaleId and PassingScoreId satisfy this
        // constraint. A row holding (4, 2, 3) would need the RatingScaleScores row with PropertyId
        // 4, RatingScaleId 2 and Score 3.
        migrationBuilder.AddForeignKey(
            name: "FK_AppraisalCompetencyRuleOutcomes_RatingScaleScore",
            table: "AppraisalCompetencyRuleOutcomes",
            columns: new[] { "PropertyId", "RatingScaleId", "PassingScoreId" },
            principalTable: "RatingScaleScores",
            principalColumns: new[] { "PropertyId", "RatingScaleId", "Score" });
    }

    /// <inheritdoc />
    protected override void BuildTargetModel( ModelBuilder modelBuilder )
    {
        // The model is described entity by entity in three passes: first properties, keys, indexes
        // and tables, then relationships and owned values, then navigations on the principals. The
        // 128-character identifier limit matches SQL Server's.
        modelBuilder
            .HasAnnotation("ProductVersion", "8.0.4")
            .HasAnnotation("Relational:MaxIdentifierLength", 128);

        // Sets identity columns as the model-wide default value-generation strategy for SQL
        // Server.
        SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

        // AdminUnit rows are keyed by PropertyId and AdminUnitId together, so the same AdminUnitId
        // can appear once in each property.
        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
        {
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

            // IsActive uses a database default of true together with ValueGeneratedOnAdd. On
            // insert, EF Core treats false, the CLR default, as unset, so the database supplies
            // true in its place.
            b.Property<bool>("IsActive")
                .ValueGeneratedOnAdd()
                .HasColumnType("bit")
                .HasDefaultValue(true);

            // ParentAdminUnitId is nullable, so a unit may have no parent. The (PropertyId,
            // ParentAdminUnitId) index backs the self-referencing foreign key defined further
            // down.
            b.Property<int?>("ParentAdminUnitId")
                .HasColumnType("int");

            b.HasKey("PropertyId", "AdminUnitId");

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

            // The three-part key lets a position sit in a given admin unit only once per property.
            // The extra index backs the foreign key to Positions, whose columns, unlike
            // (PropertyId, AdminUnitId), are not a prefix of the primary key.
            b.HasKey("PropertyId", "AdminUnitId", "PositionId");

            b.HasIndex("PropertyId", "PositionId");

            b.ToTable("AdminUnitPositions", (string)null);
        });

        // Cluster has a single int key with no PropertyId prefix. CompanyId is indexed for the
        // required foreign key to Companies defined below.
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

            b.HasIndex("CompanyId");

            b.ToTable("Clusters", (string)null);
        });

        // ClusterId is both the primary key and the foreign key to Clusters, so each cluster has
        // at most one preferences row. Both language codes are indexed for their foreign keys to
        // SystemLanguages.
        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
        {
            b.Property<int>("ClusterId")
                .HasColumnType("int");

            b.Property<string>("AlternateLanguageCode")
                .HasMaxLength(3)
                .HasColumnType("nvarchar(3)");

            // DefaultLanguageCode is required and takes the database default ENG when EF Core
            // sends no value. Whatever value is stored must match a SystemLanguages key.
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

        // Keyed by a string code of up to three characters, the same length as both
        // ClusterPreferences language columns that reference it.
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

        // The 250-character Description is the column that Up adds. The dropped
        // CompetencyDescription pair no longer appears in the model.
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

        // The four-part key places each indicator under a competency proficiency level of the same
        // property. The HasColumnOrder values 0 to 3 match the annotations that Up attaches.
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

            // Defaults to false in the database. Rows that existed before Up hold the inverse of
            // their former AnswerIsRequired bit.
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

            b.Property<bool>("MustPass")
                .ValueGeneratedOnAdd()
                .HasColumnType("bit")
                .HasDefaultValue(false);

            b.Property<int>("OrderNumber")
                .HasColumnType("int");

            // Together with PassingScoreScaleId and PropertyId, this column forms the composite
            // foreign key to RatingScaleScores, and the index on those three columns in that order
            // backs it.
            b.Property<int>("PassingScore")
                .HasColumnType("int");

            b.Property<int>("PassingScoreScaleId")
                .HasColumnType("int");

            // Weights are stored as decimal(19,4), with four digits after the point. For example,
            // 33.3333 is stored exactly, while SQL Server rounds 33.33333 to four places.
            b.Property<decimal>("Weight")
                .HasColumnType("decimal(19,4)");

            b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

            b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore");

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

            // PassingScore and RatingScaleId are both nullable here, so a proficiency level may
            // have no passing score at all. The optional foreign key to RatingScaleScores is
            // checked only when both hold values.
            b.Property<int?>("PassingScore")
                .HasColumnType("int");

            b.Property<int?>("RatingScaleId")
                .HasColumnType("int");

            b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

            // This index backs the foreign key to ProficiencyLevels, which is not a prefix of the
            // primary key. The second index backs the rating scale score foreign key.
            b.HasIndex("PropertyId", "ProficiencyLevelId");

            b.HasIndex("PropertyId", "RatingScaleId", "PassingScore");

            b.ToTable("CompetencyProficiencyLevels", (string)null);
        });

        // The CLR property ID maps to the WeighingMethodId column and Name to WeighingMethodName.
        // The same ID, Name and NameAlternate pattern recurs for PositionState, EmojiSet and
        // RatingScaleType.
        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.WeighingMethod", b =>
        {
            b.Property<int>("ID")
                .HasColumnOrder(0)
                .HasColumnType("int")
                .HasColumnName("WeighingMethodId");

            b.Property<string>("Name")
                .IsRequired()
                .HasMaxLength(20)
                .HasColumnOrder(1)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("WeighingMethodName");

            b.Property<string>("NameAlternate")
                .HasMaxLength(20)
                .HasColumnOrder(2)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("WeighingMethodNameAlternate");

            b.HasKey("ID");

            b.ToTable("WeighingMethods", (string)null);
        });

        // AdminUnitId, GradeId, PositionId and PositionStateId are all nullable, so a rule may
        // leave any of them unset. Each has its own index backing an optional foreign key defined
        // below.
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

            b.Property<int>("OrderNumber")
                .HasColumnType("int");

            b.Property<int?>("PositionId")
                .HasColumnType("int");

            b.Property<int?>("PositionStateId")
                .HasColumnType("int");

            b.HasKey("PropertyId", "RuleId");

            b.HasIndex("PositionStateId");

            b.HasIndex("PropertyId", "AdminUnitId");

            b.HasIndex("PropertyId", "GradeId");

            b.HasIndex("PropertyId", "PositionId");

            b.ToTable("AppraisalCompetencyRules", (string)null);
        });

        // RuleOutcomeId is unique only within its rule and property. The (PropertyId,
        // CompetencyId, ProficiencyLevelId) index backs the required foreign key to
        // CompetencyProficiencyLevels, which is the one link from an outcome to competency data
        // that remains after Up.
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

            b.Property<int>("ProficiencyLevelId")
                .HasColumnType("int");

            b.Property<decimal>("Weight")
                .HasColumnType("decimal(19,4)");

            b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

            b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId");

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

        // Position no longer has any description column, which matches the two drops at the start
        // of Up.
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

            b.HasIndex("PropertyId", "GradeId");

            b.ToTable("PositionGrades", (string)null);
        });

        // PositionState has a single int key and no PropertyId, so one set of states serves every
        // property.
        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
        {
            b.Property<int>("ID")
                .HasColumnOrder(0)
                .HasColumnType("int")
                .HasColumnName("PositionStateId");

            b.Property<string>("Name")
                .IsRequired()
                .HasMaxLength(20)
                .HasColumnOrder(1)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("PositionStateName");

            b.Property<string>("NameAlternate")
                .HasMaxLength(20)
                .HasColumnOrder(2)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("PositionStateNameAlternate");

            b.HasKey("ID");

            b.ToTable("PositionStates", (string)null);
        });

        // Color is not listed here because it is an owned value, configured with the relationships
        // below and stored in this table's Color column.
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

        // Property has a single-column key. PropertyId leads the composite key of the
        // property-scoped entities above, and several of them also declare a direct required
        // foreign key to this table.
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

            b.HasIndex("ClusterId");

            b.ToTable("Properties", (string)null);
        });

        // Keyed by PropertyId alone, so each property has at most one preferences row.
        // WeighingMethodId takes the database default 1 when EF Core sends no value.
        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
        {
            b.Property<int>("PropertyId")
                .HasColumnType("int");

            b.Property<int>("CompetencyRatingScaleId")
                .HasColumnType("int");

            b.Property<int>("WeighingMethodId")
                .ValueGeneratedOnAdd()
                .HasColumnType("int")
                .HasDefaultValue(1);

            b.HasKey("PropertyId");

            b.HasIndex("WeighingMethodId");

            // This index backs a foreign key to RatingScales that reuses PropertyId, so the chosen
            // competency rating scale must belong to the same property.
            b.HasIndex("PropertyId", "CompetencyRatingScaleId");

            b.ToTable("PropertyPreferences", (string)null);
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
                .HasColumnOrder(1)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("EmojiSetName");

            b.Property<string>("NameAlternate")
                .HasMaxLength(20)
                .HasColumnOrder(2)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("EmojiSetNameAlternate");

            b.HasKey("ID");

            b.ToTable("EmojiSets", (string)null);
        });

        // NumberOfScores, RangeFrom, RangeTo, StepSize, EmojiSetId and both anchor labels are
        // nullable. Beyond the key, only RatingScaleName and RatingScaleTypeId are required.
        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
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

            b.HasKey("PropertyId", "RatingScaleId");

            b.HasIndex("EmojiSetId");

            b.HasIndex("RatingScaleTypeId");

            b.ToTable("RatingScales", (string)null);
        });

        // Score is part of the key, so a scale holds each score value only once. This (PropertyId,
        // RatingScaleId, Score) key is the target of the passing-score foreign keys from
        // CompetencyIndicators and CompetencyProficiencyLevels.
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
                .HasColumnOrder(0)
                .HasColumnType("int")
                .HasColumnName("RatingScaleTypeId");

            b.Property<string>("Name")
                .IsRequired()
                .HasMaxLength(20)
                .HasColumnOrder(1)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("RatingScaleTypeName");

            b.Property<string>("NameAlternate")
                .HasMaxLength(20)
                .HasColumnOrder(2)
                .HasColumnType("nvarchar(20)")
                .HasColumnName("RatingScaleTypeNameAlternate");

            b.HasKey("ID");

            b.ToTable("RatingScaleTypes", (string)null);
        });

        // The second pass over AdminUnit adds its relationships. With NoAction on both foreign
        // keys, SQL Server rejects deleting a property or a parent unit while dependent units
        // still reference it.
        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
        {
            b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                .WithMany()
                .HasForeignKey("PropertyId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_AdminUnits_Properties");

            // The parent foreign key reuses PropertyId, so a unit's parent must belong to the same
            // property. When ParentAdminUnitId is NULL, the constraint is not checked and the unit
            // has no parent.
            b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                .WithMany()
                .HasForeignKey("PropertyId", "ParentAdminUnitId")
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

            // NestedSet is an owned value stored in the AdminUnits table itself. Its key
            // properties take the owner's key, so only LeftExtent, NodeLevel and RightExtent add
            // columns.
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

            // Marking the owned navigation as required means every admin unit row must carry the
            // three NestedSet columns.
            b.Navigation("NestedSet")
                .IsRequired();
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
        {
            // Cascade means that deleting an admin unit also deletes its position links, and the
            // Positions link below does the same from the position side.
            b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                .WithMany("AdminUnitPositions")
                .HasForeignKey("PropertyId", "AdminUnitId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired()
                .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

            b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                .WithMany()
                .HasForeignKey("PropertyId", "PositionId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired()
                .HasConstraintName("FK_AdminUnitPositions_Positions");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
        {
            // The link to Companies is required with NoAction, so a company cannot be deleted
            // while clusters still reference it.
            b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                .WithMany()
                .HasForeignKey("CompanyId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_Clusters_Companies");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
        {
            // The alternate language link is optional because AlternateLanguageCode is nullable,
            // while the default language link further down is required.
            b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                .WithMany()
                .HasForeignKey("AlternateLanguageCode")
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

            // WithOne, with a foreign key that is also the primary key, makes this relationship
            // one-to-one. Deleting a cluster deletes its preferences row.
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
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
        {
            // With NoAction, the database rejects deleting a proficiency level while indicators
            // still reference it.
            b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                .WithMany("Indicators")
                .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");

            // The dependent columns carry the names given by Up's renames, PassingScoreScaleId and
            // PassingScore, and are mapped onto the primary key (PropertyId, RatingScaleId, Score)
            // of RatingScaleScores.
            b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                .WithMany()
                .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_CompetencyIndicators_RatingScaleScores");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
        {
            b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                .WithMany("CompetencyProficiencyLevels")
                .HasForeignKey("PropertyId", "CompetencyId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

            b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                .WithMany()
                .HasForeignKey("PropertyId", "ProficiencyLevelId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

            // There is no IsRequired here, unlike the indicator link above, because RatingScaleId
            // and PassingScore are nullable on this entity.
            b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                .WithMany()
                .HasForeignKey("PropertyId", "RatingScaleId", "PassingScore")
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", b =>
        {
            // PositionStateId alone is the foreign key because position states carry no
            // PropertyId. The other three optional links include PropertyId, so they must point
            // inside the rule's own property.
            b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                .WithMany()
                .HasForeignKey("PositionStateId")
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AppraisalCompetencyRules_PositionStates");

            b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                .WithMany()
                .HasForeignKey("PropertyId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_AppraisalCompetencyRules_Properties");

            b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                .WithMany()
                .HasForeignKey("PropertyId", "AdminUnitId")
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AppraisalCompetencyRules_AdminUnits");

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
            // Deleting a rule cascades to its outcomes. The NoAction link below rejects deleting a
            // proficiency level that outcomes still use, and the rule's collection navigation is
            // named AppraisalCompetencyRuleOutcome.
            b.HasOne("Sky.WelleRio.Domain.CompetencyRules.AppraisalCompetencyRule", null)
                .WithMany("AppraisalCompetencyRuleOutcome")
                .HasForeignKey("PropertyId", "RuleId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired()
                .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_AppraisalCompetencyRules");

            b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                .WithMany()
                .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_AppraisalCompetencyRuleOutcomes_CompetencyProficiencyLevels");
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

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
        {
            b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                .WithMany()
                .HasForeignKey("PropertyId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_Positions_Properties");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
        {
            // A position-grade row is removed when either its grade or its position is deleted,
            // since both links cascade.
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

            // The owned Color value keeps HexCode in the column named Color, the nvarchar(7)
            // column that Up widened, and HasColumnName is what ties the property to that column.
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

            // The navigation is required, so every proficiency level row must have a Color, which
            // matches nullable: false in Up's AlterColumn.
            b.Navigation("Color")
                .IsRequired();
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
        {
            b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                .WithMany()
                .HasForeignKey("ClusterId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_Properties_Clusters");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
        {
            // One-to-one with Property through the shared PropertyId; deleting a property cascades
            // to its preferences row.
            b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                .WithOne("PropertyPreferences")
                .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired()
                .HasConstraintName("FK_PropertyPreferences_Properties");

            b.HasOne("Sky.WelleRio.Domain.Competencies.WeighingMethod", null)
                .WithMany()
                .HasForeignKey("WeighingMethodId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

            // The preferences' own key column PropertyId also serves as the first column of this
            // rating scale reference.
            b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                .WithMany()
                .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_PropertyPreferences_RatingScales");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
        {
            // The emoji set link is optional because EmojiSetId is nullable, and emoji sets, like
            // rating scale types, carry no PropertyId.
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

            b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                .WithMany()
                .HasForeignKey("RatingScaleTypeId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_RatingScales_RatingScaleTypes");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
        {
            b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                .WithMany()
                .HasForeignKey("PropertyId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_RatingScaleScores_Properties");

            // Both score links share PropertyId. With NoAction, a rating scale cannot be deleted
            // while its score rows remain.
            b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                .WithMany("RatingScaleScores")
                .HasForeignKey("PropertyId", "RatingScaleId")
                .OnDelete(DeleteBehavior.NoAction)
                .IsRequired()
                .HasConstraintName("FK_RatingScaleScores_RatingScales");
        });

        // The final blocks register the navigations on each principal, with names that match the
        // WithMany and WithOne calls above.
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
            b.Navigation("AppraisalCompetencyRuleOutcome");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
        {
            b.Navigation("PositionGrades");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
        {
            // PropertyPreferences is the reference navigation that matches WithOne above, not a
            // collection.
            b.Navigation("PropertyPreferences");
        });

        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
        {
            b.Navigation("RatingScaleScores");
        });
    }
}
