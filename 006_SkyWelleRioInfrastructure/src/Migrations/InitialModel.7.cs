/*
 * Updates a MySQL schema in three ways. It adds lookup tables for competencies, area types and
 * educational levels, a PositionGrades join table and a PropertyPreferences table keyed by
 * property. It adds new reference columns to Grades, CompetencyGroups and Competencies. It also
 * rebuilds seventeen existing foreign keys: sixteen now cascade on delete, where Down restores
 * Restrict. Up works in a fixed order: drop the keys being rebuilt, add columns, create tables,
 * build indexes, then add twenty-nine keys, so every key finds its columns, index and principal
 * table already in place. Down reverses this and ends by restoring the seventeen keys with
 * Restrict.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class InitialModel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every key dropped here is added back further down under the same name with a
            // different delete rule. MySQL cannot change the ON DELETE rule of an existing
            // constraint, so dropping and re-adding the key is the only way to switch it.
            migrationBuilder.DropForeignKey(
                name: "FK_ApprisalStatus_RatingScaleDetails_RatingScaleDetailId",
                table: "ApprisalStatus");

            // Evaluations.EffectivenessLevelId and ApprisalStatus.RatingScaleDetailId both point
            // at RatingScaleDetails. Once re-added with Cascade, deleting a rating-scale detail
            // removes the rows that reference it instead of being refused.
            migrationBuilder.DropForeignKey(
                name: "FK_Evaluations_RatingScaleDetails_EffectivenessLevelId",
                table: "Evaluations");

            // Both Forms keys come back as Cascade. Example: deleting a property that owns three
            // Forms rows also deletes those three rows, where the Restrict rule set by Down would
            // reject the delete.
            migrationBuilder.DropForeignKey(
                name: "FK_Forms_FormTypes_FormTypeId",
                table: "Forms");

            migrationBuilder.DropForeignKey(
                name: "FK_Forms_Properties_PropertyId",
                table: "Forms");

            // The name ends in ~ where it was shortened. The drop here and the add further down
            // must use this exact string, or MySQL will not find the constraint.
            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_EvaluationActivities_EvaluationActivity~",
                table: "MandatoryEvaluations");

            // This key is retargeted as well as rebuilt. Down points it at Grades; Up points it at
            // PositionGrades, which does not exist yet. So the old key has to be dropped here, and
            // the new one can only be added after PositionGrades is created below.
            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PositionGrades_PositionGradeId",
                table: "MandatoryEvaluations");

            // The department, job, location and position-grade keys on MandatoryEvaluations each
            // pair the row's own PropertyId with the referenced id. So the referenced department,
            // job, location or grade must belong to the same property as the evaluation.
            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PropertyDepartments_PropertyDepartmentId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PropertyJobs_PropertyJobId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PropertyLocations_PropertyLocationId",
                table: "MandatoryEvaluations");

            // MandatoryEvaluations is reachable from Properties both directly and through
            // Questionnaries. Once both keys cascade, deleting a property removes its mandatory
            // evaluations along either path.
            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_Properties_PropertyId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_Questionnaries_QuestionnaryId",
                table: "MandatoryEvaluations");

            // PortalPages.ParentId is the one rebuilt key that Up does not give Cascade. It is
            // re-added with no delete rule, so the builder's default of no action applies.
            migrationBuilder.DropForeignKey(
                name: "FK_PortalPages_PortalPageFamilies_ParentId",
                table: "PortalPages");

            // Questionnaries loses its property, type and two rating-scale keys here. All four
            // come back as Cascade, and the two scale keys reuse the questionnaire's own
            // PropertyId.
            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_Properties_PropertyId",
                table: "Questionnaries");

            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_QuestionnaryTypes_QuestionnaryTypeId",
                table: "Questionnaries");

            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_RatingScales_CompetencyRatingScaleId",
                table: "Questionnaries");

            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_RatingScales_TaskRatingScaleId",
                table: "Questionnaries");

            // ScheduleTasks.PropertyId gets the same Restrict-to-Cascade change as the other
            // per-property tables. All seventeen drops finish before any column or table is added.
            migrationBuilder.DropForeignKey(
                name: "FK_ScheduleTasks_Properties_PropertyId",
                table: "ScheduleTasks");

            // Every reference column added to an existing table is nullable. Existing rows simply
            // hold NULL, need no default or backfill, and pass the foreign keys added later, since
            // MySQL skips NULL references. char(36) fits a GUID's text form: 32 hex digits plus 4
            // hyphens.
            migrationBuilder.AddColumn<Guid>(
                name: "AreaTypeCategoryId",
                table: "Grades",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "CompetencyMeasuringId",
                table: "CompetencyGroups",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "CompetencySourceId",
                table: "CompetencyGroups",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "CompetencyTypeId",
                table: "CompetencyGroups",
                type: "char(36)",
                nullable: true);

            // IsCore is the only non-nullable column added to an existing table. It therefore
            // needs defaultValue false so current CompetencyGroups rows get a value. MySQL stores
            // the bool as tinyint(1), with 0 for false.
            migrationBuilder.AddColumn<bool>(
                name: "IsCore",
                table: "CompetencyGroups",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<Guid>(
                name: "WeightMeasuringId",
                table: "CompetencyGroups",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "WeightSourceId",
                table: "CompetencyGroups",
                type: "char(36)",
                nullable: true);

            // The six new Competencies columns each get an index and a foreign key later in Up.
            // CompetencySourceId and WeightSourceId both point at CompetencyPropertySources, and
            // WeightMeasuringId points at CompetencyMeasurings.
            migrationBuilder.AddColumn<Guid>(
                name: "CompetencyOriginId",
                table: "Competencies",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "CompetencySourceId",
                table: "Competencies",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "CompetencyTypeId",
                table: "Competencies",
                type: "char(36)",
                nullable: true);

            // RatingScaleId is keyed to RatingScales.Id alone. The Questionnaries and
            // PropertyPreferences keys instead pair a scale id with PropertyId.
            migrationBuilder.AddColumn<Guid>(
                name: "RatingScaleId",
                table: "Competencies",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "WeightMeasuringId",
                table: "Competencies",
                type: "char(36)",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "WeightSourceId",
                table: "Competencies",
                type: "char(36)",
                nullable: true);

            // AreaTypeCategories must exist before AreaTypes, whose key points at it, and before
            // the Grades key added near the end of Up. Each new lookup table carries the same
            // three non-nullable audit columns, LastAction, LastActionDate and LastActionUser, so
            // every insert must supply all three. A varchar length counts characters: under
            // utf8mb4, the 100-character Name may take up to 400 bytes.
            migrationBuilder.CreateTable(
                name: "AreaTypeCategories",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    Desc = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastAction = table.Column<string>(type: "varchar(20) CHARACTER SET utf8mb4", maxLength: 20, nullable: false),
                    LastActionDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    LastActionUser = table.Column<string>(type: "varchar(50) CHARACTER SET utf8mb4", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    // The GUID Id is the only key. Nothing here makes Name unique, so the database
                    // accepts two categories with the same name.
                    table.PrimaryKey("PK_AreaTypeCategories", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // AreaTypeCategoryId is non-nullable, so every area type must name an existing
            // category when it is inserted. Code is optional and holds at most 10 characters.
            migrationBuilder.CreateTable(
                name: "AreaTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    IsCore = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    AreaTypeCategoryId = table.Column<Guid>(type: "char(36)", nullable: false),
                    Code = table.Column<string>(type: "varchar(10) CHARACTER SET utf8mb4", maxLength: 10, nullable: true),
                    IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastAction = table.Column<string>(type: "varchar(20) CHARACTER SET utf8mb4", maxLength: 20, nullable: false),
                    LastActionDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    LastActionUser = table.Column<string>(type: "varchar(50) CHARACTER SET utf8mb4", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AreaTypes", x => x.Id);
                    // With Cascade, deleting a category deletes all of its area types. Down relies
                    // on the same dependency and drops AreaTypes before AreaTypeCategories.
                    table.ForeignKey(
                        name: "FK_AreaTypes_AreaTypeCategories_AreaTypeCategoryId",
                        column: x => x.AreaTypeCategoryId,
                        principalTable: "AreaTypeCategories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // CompetencyMeasurings, CompetencyOrigins, CompetencyPropertySources and
            // CompetencyTypes have no outgoing keys. They only become referenced once the
            // Competencies and CompetencyGroups keys are added at the end of Up. Desc is optional
            // here and holds up to 250 characters.
            migrationBuilder.CreateTable(
                name: "CompetencyMeasurings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    Desc = table.Column<string>(type: "varchar(250) CHARACTER SET utf8mb4", maxLength: 250, nullable: true),
                    IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastAction = table.Column<string>(type: "varchar(20) CHARACTER SET utf8mb4", maxLength: 20, nullable: false),
                    LastActionDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    LastActionUser = table.Column<string>(type: "varchar(50) CHARACTER SET utf8mb4", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyMeasurings", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Same shape as CompetencyMeasurings plus a non-nullable IsCore flag. That flag has no
            // database default, so every insert has to set it.
            migrationBuilder.CreateTable(
                name: "CompetencyOrigins",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    Desc = table.Column<string>(type: "varchar(250) CHARACTER SET utf8mb4", maxLength: 250, nullable: true),
                    IsCore = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastAction = table.Column<string>(type: "varchar(20) CHARACTER SET utf8mb4", maxLength: 20, nullable: false),
                    LastActionDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    LastActionUser = table.Column<string>(type: "varchar(50) CHARACTER SET utf8mb4", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyOrigins", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // CompetencyPropertySources is the principal for two columns on each of Competencies
            // and CompetencyGroups: the competency source and the weight source. One row may be
            // referenced in both roles at once.
            migrationBuilder.CreateTable(
                name: "CompetencyPropertySources",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    Desc = table.Column<string>(type: "varchar(250) CHARACTER SET utf8mb4", maxLength: 250, nullable: true),
                    IsCore = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastAction = table.Column<string>(type: "varchar(20) CHARACTER SET utf8mb4", maxLength: 20, nullable: false),
                    LastActionDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    LastActionUser = table.Column<string>(type: "varchar(50) CHARACTER SET utf8mb4", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyPropertySources", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // CompetencyTypes is referenced by CompetencyTypeId on both Competencies and
            // CompetencyGroups. Neither key sets a delete rule, so the default no action refuses
            // to delete a type that is still in use.
            migrationBuilder.CreateTable(
                name: "CompetencyTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    Desc = table.Column<string>(type: "varchar(250) CHARACTER SET utf8mb4", maxLength: 250, nullable: true),
                    IsCore = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastAction = table.Column<string>(type: "varchar(20) CHARACTER SET utf8mb4", maxLength: 20, nullable: false),
                    LastActionDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    LastActionUser = table.Column<string>(type: "varchar(50) CHARACTER SET utf8mb4", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyTypes", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Nothing in this migration references EducationalLevels. Order is a non-nullable int
            // with no index or uniqueness rule, so two levels may share the same Order value.
            migrationBuilder.CreateTable(
                name: "EducationalLevels",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "varchar(100) CHARACTER SET utf8mb4", maxLength: 100, nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    IsCore = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastAction = table.Column<string>(type: "varchar(20) CHARACTER SET utf8mb4", maxLength: 20, nullable: false),
                    LastActionDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    LastActionUser = table.Column<string>(type: "varchar(50) CHARACTER SET utf8mb4", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EducationalLevels", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Links a position to a grade within one property. Both references reuse the single
            // PropertyId column, so a row can only join a position and a grade of the same
            // property. The table is created here, after Grades and Positions already exist and
            // before MandatoryEvaluations is keyed to it near the end of Up.
            migrationBuilder.CreateTable(
                name: "PositionGrades",
                columns: table => new
                {
                    PropertyId = table.Column<Guid>(type: "char(36)", nullable: false),
                    PositionId = table.Column<Guid>(type: "char(36)", nullable: false),
                    GradeId = table.Column<Guid>(type: "char(36)", nullable: false)
                },
                constraints: table =>
                {
                    // The three-column key lets a position have many grades and a grade many
                    // positions, but stores each triple at most once. Example: (P1, Pos1, G1) and
                    // (P1, Pos1, G2) are both accepted, while a second (P1, Pos1, G1) is rejected.
                    table.PrimaryKey("PK_PositionGrades", x => new { x.PropertyId, x.PositionId, x.GradeId });
                    // With Cascade from Grades, deleting a property's grade removes every
                    // PositionGrades row holding that (PropertyId, GradeId) pair.
                    table.ForeignKey(
                        name: "FK_PositionGrades_Grades",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" },
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a position removes every PositionGrades row holding its
                    // (PropertyId, PositionId) pair, whatever grades those rows name.
                    table.ForeignKey(
                        name: "FK_PositionGrades_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" },
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // The primary key is PropertyId alone, so each property has at most one preferences
            // row. CompetencyRatingScaleId and WeighingMethodId are both non-nullable, so a row
            // cannot be stored without naming both.
            migrationBuilder.CreateTable(
                name: "PropertyPreferences",
                columns: table => new
                {
                    PropertyId = table.Column<Guid>(type: "char(36)", nullable: false),
                    CompetencyRatingScaleId = table.Column<Guid>(type: "char(36)", nullable: false),
                    WeighingMethodId = table.Column<Guid>(type: "char(36)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PropertyPreferences", x => x.PropertyId);
                    // With Cascade, deleting a property also deletes its preferences row.
                    table.ForeignKey(
                        name: "FK_PropertyPreferences_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This composite key reuses PropertyId, so the chosen competency rating scale
                    // must be one of the same property's scales. No delete rule is given, so the
                    // default no action blocks deleting a scale that a preferences row still
                    // names.
                    table.ForeignKey(
                        name: "FK_PropertyPreferences_RatingScales",
                        columns: x => new { x.PropertyId, x.CompetencyRatingScaleId },
                        principalTable: "RatingScales",
                        principalColumns: new[] { "PropertyId", "RatingScaleId" });
                    // The key matches WeighingMethods on its WeighingMethodId column. It also has
                    // no delete rule, so a weighing method in use cannot be removed.
                    table.ForeignKey(
                        name: "FK_PropertyPreferences_WeighingMethods",
                        column: x => x.WeighingMethodId,
                        principalTable: "WeighingMethods",
                        principalColumn: "WeighingMethodId");
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // The indexes are built after their columns exist and before the foreign keys at the
            // end of Up. MySQL needs an index on a foreign key's columns and would otherwise
            // create one itself under a generated name. Building them first keeps the names that
            // Down drops.
            migrationBuilder.CreateIndex(
                name: "IX_Grades_AreaTypeCategoryId",
                table: "Grades",
                column: "AreaTypeCategoryId");

            // Five single-column indexes follow, one for each new Guid column on CompetencyGroups.
            // Rows whose column is NULL are indexed too.
            migrationBuilder.CreateIndex(
                name: "IX_CompetencyGroups_CompetencyMeasuringId",
                table: "CompetencyGroups",
                column: "CompetencyMeasuringId");

            migrationBuilder.CreateIndex(
                name: "IX_CompetencyGroups_CompetencySourceId",
                table: "CompetencyGroups",
                column: "CompetencySourceId");

            migrationBuilder.CreateIndex(
                name: "IX_CompetencyGroups_CompetencyTypeId",
                table: "CompetencyGroups",
                column: "CompetencyTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_CompetencyGroups_WeightMeasuringId",
                table: "CompetencyGroups",
                column: "WeightMeasuringId");

            migrationBuilder.CreateIndex(
                name: "IX_CompetencyGroups_WeightSourceId",
                table: "CompetencyGroups",
                column: "WeightSourceId");

            // These six Competencies indexes mirror the six reference columns added above, one
            // index each.
            migrationBuilder.CreateIndex(
                name: "IX_Competencies_CompetencyOriginId",
                table: "Competencies",
                column: "CompetencyOriginId");

            migrationBuilder.CreateIndex(
                name: "IX_Competencies_CompetencySourceId",
                table: "Competencies",
                column: "CompetencySourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Competencies_CompetencyTypeId",
                table: "Competencies",
                column: "CompetencyTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Competencies_RatingScaleId",
                table: "Competencies",
                column: "RatingScaleId");

            migrationBuilder.CreateIndex(
                name: "IX_Competencies_WeightMeasuringId",
                table: "Competencies",
                column: "WeightMeasuringId");

            migrationBuilder.CreateIndex(
                name: "IX_Competencies_WeightSourceId",
                table: "Competencies",
                column: "WeightSourceId");

            // Indexes the category column behind the AreaTypes key declared inside CreateTable
            // above.
            migrationBuilder.CreateIndex(
                name: "IX_AreaTypes_AreaTypeCategoryId",
                table: "AreaTypes",
                column: "AreaTypeCategoryId");

            // These two indexes cover the pairs used by PositionGrades' two keys. The (PropertyId,
            // GradeId) index also serves as the referenced index for the MandatoryEvaluations key
            // added below. That key targets this pair rather than the table's three-column primary
            // key, and MySQL requires the referenced columns to lead some index.
            migrationBuilder.CreateIndex(
                name: "IX_PositionGrades_PropertyId_GradeId",
                table: "PositionGrades",
                columns: new[] { "PropertyId", "GradeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PositionGrades_PropertyId_PositionId",
                table: "PositionGrades",
                columns: new[] { "PropertyId", "PositionId" });

            // Despite its name, this index covers both PropertyId and CompetencyRatingScaleId, the
            // same pair as the composite rating-scale key.
            migrationBuilder.CreateIndex(
                name: "IX_PropertyPreferences_CompetencyRatingScaleId",
                table: "PropertyPreferences",
                columns: new[] { "PropertyId", "CompetencyRatingScaleId" });

            migrationBuilder.CreateIndex(
                name: "IX_PropertyPreferences_WeighingMethodId",
                table: "PropertyPreferences",
                column: "WeighingMethodId");

            // From here on, the seventeen keys dropped at the top are re-added in table-name
            // order, interleaved with twelve new keys on Competencies, CompetencyGroups and
            // Grades. Cascade on this first key means deleting a RatingScaleDetails row also
            // deletes the ApprisalStatus rows that point at it.
            migrationBuilder.AddForeignKey(
                name: "FK_ApprisalStatus_RatingScaleDetails_RatingScaleDetailId",
                table: "ApprisalStatus",
                column: "RatingScaleDetailId",
                principalTable: "RatingScaleDetails",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The new Competencies keys carry no delete rule, so the default no action applies. A
            // lookup or rating-scale row still referenced by a competency cannot be deleted.
            // Competencies whose column is NULL are not checked.
            migrationBuilder.AddForeignKey(
                name: "FK_Competencies_CompetencyMeasurings_WeightMeasuringId",
                table: "Competencies",
                column: "WeightMeasuringId",
                principalTable: "CompetencyMeasurings",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_Competencies_CompetencyOrigins_CompetencyOriginId",
                table: "Competencies",
                column: "CompetencyOriginId",
                principalTable: "CompetencyOrigins",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_Competencies_CompetencyPropertySources_CompetencySourceId",
                table: "Competencies",
                column: "CompetencySourceId",
                principalTable: "CompetencyPropertySources",
                principalColumn: "Id");

            // WeightSourceId and CompetencySourceId reference the same table under two separate
            // keys. Each column is checked on its own, so they may hold the same id or different
            // ones.
            migrationBuilder.AddForeignKey(
                name: "FK_Competencies_CompetencyPropertySources_WeightSourceId",
                table: "Competencies",
                column: "WeightSourceId",
                principalTable: "CompetencyPropertySources",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_Competencies_CompetencyTypes_CompetencyTypeId",
                table: "Competencies",
                column: "CompetencyTypeId",
                principalTable: "CompetencyTypes",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_Competencies_RatingScales_RatingScaleId",
                table: "Competencies",
                column: "RatingScaleId",
                principalTable: "RatingScales",
                principalColumn: "Id");

            // CompetencyGroups gets the same no-action keys to the lookup tables as Competencies,
            // except that its measuring reference goes through CompetencyMeasuringId.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyGroups_CompetencyMeasurings_CompetencyMeasuringId",
                table: "CompetencyGroups",
                column: "CompetencyMeasuringId",
                principalTable: "CompetencyMeasurings",
                principalColumn: "Id");

            // This name is also shortened with a trailing ~. Down's drop uses the identical
            // string.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyGroups_CompetencyPropertySources_CompetencySource~",
                table: "CompetencyGroups",
                column: "CompetencySourceId",
                principalTable: "CompetencyPropertySources",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyGroups_CompetencyPropertySources_WeightSourceId",
                table: "CompetencyGroups",
                column: "WeightSourceId",
                principalTable: "CompetencyPropertySources",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyGroups_CompetencyTypes_CompetencyTypeId",
                table: "CompetencyGroups",
                column: "CompetencyTypeId",
                principalTable: "CompetencyTypes",
                principalColumn: "Id");

            // CompetencyGroups.PropertyId gets a cascading key to Properties, so deleting a
            // property removes its competency groups. Down drops this key together with the other
            // keys Up adds.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyGroups_Properties_PropertyId",
                table: "CompetencyGroups",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Evaluations now cascade from RatingScaleDetails, like ApprisalStatus above.
            migrationBuilder.AddForeignKey(
                name: "FK_Evaluations_RatingScaleDetails_EffectivenessLevelId",
                table: "Evaluations",
                column: "EffectivenessLevelId",
                principalTable: "RatingScaleDetails",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Forms_FormTypes_FormTypeId",
                table: "Forms",
                column: "FormTypeId",
                principalTable: "FormTypes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Forms_Properties_PropertyId",
                table: "Forms",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Grades.AreaTypeCategoryId is nullable and keyed with no delete rule. Existing grades
            // stay valid with NULL, and a category still named by a grade cannot be deleted.
            // Deleting a category no grade names still cascades to its AreaTypes rows.
            migrationBuilder.AddForeignKey(
                name: "FK_Grades_AreaTypeCategories_AreaTypeCategoryId",
                table: "Grades",
                column: "AreaTypeCategoryId",
                principalTable: "AreaTypeCategories",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_EvaluationActivities_EvaluationActivity~",
                table: "MandatoryEvaluations",
                column: "EvaluationActivityId",
                principalTable: "EvaluationActivities",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The key now points at PositionGrades' (PropertyId, GradeId) and uses the
            // IX_PositionGrades_PropertyId_GradeId index created above. Several PositionGrades
            // rows can share that pair, one per position, so the referenced values need not be
            // unique.
            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PositionGrades_PositionGradeId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PositionGradeId" },
                principalTable: "PositionGrades",
                principalColumns: new[] { "PropertyId", "GradeId" },
                onDelete: ReferentialAction.Cascade);

            // The department, job and location keys become Cascade. Deleting a property's
            // department, job or location now deletes the mandatory evaluations that name it.
            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PropertyDepartments_PropertyDepartmentId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PropertyDepartmentId" },
                principalTable: "PropertyDepartments",
                principalColumns: new[] { "PropertyId", "DepartmentId" },
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PropertyJobs_PropertyJobId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PropertyJobId" },
                principalTable: "PropertyJobs",
                principalColumns: new[] { "PropertyId", "JobId" },
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PropertyLocations_PropertyLocationId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PropertyLocationId" },
                principalTable: "PropertyLocations",
                principalColumns: new[] { "PropertyId", "LocationId" },
                onDelete: ReferentialAction.Cascade);

            // Together with the Questionnaries key below, a property delete reaches mandatory
            // evaluations both directly and through questionnaires. Example: a property with two
            // questionnaires, each named by one mandatory evaluation, loses both questionnaires
            // and both evaluations in a single delete.
            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_Properties_PropertyId",
                table: "MandatoryEvaluations",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_Questionnaries_QuestionnaryId",
                table: "MandatoryEvaluations",
                column: "QuestionnaryId",
                principalTable: "Questionnaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Added with no onDelete, so the default no action applies, where Down uses Restrict.
            // In MySQL both refuse to delete a PortalPageFamilies row that a page still names as
            // its parent.
            migrationBuilder.AddForeignKey(
                name: "FK_PortalPages_PortalPageFamilies_ParentId",
                table: "PortalPages",
                column: "ParentId",
                principalTable: "PortalPageFamilies",
                principalColumn: "Id");

            // Deleting a property now deletes its questionnaires, and through the
            // MandatoryEvaluations key above, the evaluations tied to them.
            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_Properties_PropertyId",
                table: "Questionnaries",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_QuestionnaryTypes_QuestionnaryTypeId",
                table: "Questionnaries",
                column: "QuestionnaryTypeId",
                principalTable: "QuestionnaryTypes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Both scale keys pair the questionnaire's PropertyId with the scale id. With Cascade,
            // deleting a property's rating scale deletes every questionnaire that uses it as
            // competency or task scale, and their mandatory evaluations after them.
            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_RatingScales_CompetencyRatingScaleId",
                table: "Questionnaries",
                columns: new[] { "PropertyId", "CompetencyRatingScaleId" },
                principalTable: "RatingScales",
                principalColumns: new[] { "PropertyId", "RatingScaleId" },
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_RatingScales_TaskRatingScaleId",
                table: "Questionnaries",
                columns: new[] { "PropertyId", "TaskRatingScaleId" },
                principalTable: "RatingScales",
                principalColumns: new[] { "PropertyId", "RatingScaleId" },
                onDelete: ReferentialAction.Cascade);

            // This is the last rebuilt key. With Cascade, deleting a property now also clears its
            // ScheduleTasks rows.
            migrationBuilder.AddForeignKey(
                name: "FK_ScheduleTasks_Properties_PropertyId",
                table: "ScheduleTasks",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down first removes all twenty-nine keys Up added, rebuilt and new alike, before any
            // table, index or column goes away. MySQL refuses to drop a table that a foreign key
            // still references, or an index a key still depends on.
            migrationBuilder.DropForeignKey(
                name: "FK_ApprisalStatus_RatingScaleDetails_RatingScaleDetailId",
                table: "ApprisalStatus");

            // The Competencies and CompetencyGroups keys must go before the lookup tables they
            // reference are dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_Competencies_CompetencyMeasurings_WeightMeasuringId",
                table: "Competencies");

            migrationBuilder.DropForeignKey(
                name: "FK_Competencies_CompetencyOrigins_CompetencyOriginId",
                table: "Competencies");

            migrationBuilder.DropForeignKey(
                name: "FK_Competencies_CompetencyPropertySources_CompetencySourceId",
                table: "Competencies");

            migrationBuilder.DropForeignKey(
                name: "FK_Competencies_CompetencyPropertySources_WeightSourceId",
                table: "Competencies");

            migrationBuilder.DropForeignKey(
                name: "FK_Competencies_CompetencyTypes_CompetencyTypeId",
                table: "Competencies");

            migrationBuilder.DropForeignKey(
                name: "FK_Competencies_RatingScales_RatingScaleId",
                table: "Competencies");

            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyGroups_CompetencyMeasurings_CompetencyMeasuringId",
                table: "CompetencyGroups");

            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyGroups_CompetencyPropertySources_CompetencySource~",
                table: "CompetencyGroups");

            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyGroups_CompetencyPropertySources_WeightSourceId",
                table: "CompetencyGroups");

            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyGroups_CompetencyTypes_CompetencyTypeId",
                table: "CompetencyGroups");

            // The cascading key from CompetencyGroups to Properties is removed here, with the
            // other keys added in Up.
            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyGroups_Properties_PropertyId",
                table: "CompetencyGroups");

            migrationBuilder.DropForeignKey(
                name: "FK_Evaluations_RatingScaleDetails_EffectivenessLevelId",
                table: "Evaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_Forms_FormTypes_FormTypeId",
                table: "Forms");

            migrationBuilder.DropForeignKey(
                name: "FK_Forms_Properties_PropertyId",
                table: "Forms");

            // The Grades key must go before AreaTypeCategories is dropped and before
            // IX_Grades_AreaTypeCategoryId and its column are removed.
            migrationBuilder.DropForeignKey(
                name: "FK_Grades_AreaTypeCategories_AreaTypeCategoryId",
                table: "Grades");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_EvaluationActivities_EvaluationActivity~",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PositionGrades_PositionGradeId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PropertyDepartments_PropertyDepartmentId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PropertyJobs_PropertyJobId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_PropertyLocations_PropertyLocationId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_Properties_PropertyId",
                table: "MandatoryEvaluations");

            migrationBuilder.DropForeignKey(
                name: "FK_MandatoryEvaluations_Questionnaries_QuestionnaryId",
                table: "MandatoryEvaluations");

            // PortalPages' key is dropped even though Down restores it below. Its delete rule can
            // only change by dropping and re-adding it.
            migrationBuilder.DropForeignKey(
                name: "FK_PortalPages_PortalPageFamilies_ParentId",
                table: "PortalPages");

            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_Properties_PropertyId",
                table: "Questionnaries");

            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_QuestionnaryTypes_QuestionnaryTypeId",
                table: "Questionnaries");

            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_RatingScales_CompetencyRatingScaleId",
                table: "Questionnaries");

            migrationBuilder.DropForeignKey(
                name: "FK_Questionnaries_RatingScales_TaskRatingScaleId",
                table: "Questionnaries");

            migrationBuilder.DropForeignKey(
                name: "FK_ScheduleTasks_Properties_PropertyId",
                table: "ScheduleTasks");

            // AreaTypes goes before AreaTypeCategories, which it references. Dropping a table also
            // drops its own keys and indexes, so the keys and indexes created with the new tables
            // need no separate drop.
            migrationBuilder.DropTable(
                name: "AreaTypes");

            // The four competency lookup tables can go now that the Competencies and
            // CompetencyGroups keys pointing at them have been removed.
            migrationBuilder.DropTable(
                name: "CompetencyMeasurings");

            migrationBuilder.DropTable(
                name: "CompetencyOrigins");

            migrationBuilder.DropTable(
                name: "CompetencyPropertySources");

            migrationBuilder.DropTable(
                name: "CompetencyTypes");

            // Nothing references EducationalLevels, so its place in this drop order does not
            // matter.
            migrationBuilder.DropTable(
                name: "EducationalLevels");

            // PositionGrades can only be dropped after the MandatoryEvaluations key that
            // references it has been removed above. That key is added back below with Restrict on
            // Grades, whose (PropertyId, GradeId) every PositionGrades row points at.
            migrationBuilder.DropTable(
                name: "PositionGrades");

            // PropertyPreferences references Properties, RatingScales and WeighingMethods but
            // nothing references it, so dropping the table takes its three keys with it.
            migrationBuilder.DropTable(
                name: "PropertyPreferences");

            // AreaTypeCategories is dropped last among the tables, once AreaTypes is gone and the
            // Grades key to it has been removed.
            migrationBuilder.DropTable(
                name: "AreaTypeCategories");

            // Index drops come after the key drops, because MySQL will not drop an index that a
            // foreign key still needs. They remove the indexes by the names Up gave them, before
            // the columns themselves go.
            migrationBuilder.DropIndex(
                name: "IX_Grades_AreaTypeCategoryId",
                table: "Grades");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyGroups_CompetencyMeasuringId",
                table: "CompetencyGroups");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyGroups_CompetencySourceId",
                table: "CompetencyGroups");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyGroups_CompetencyTypeId",
                table: "CompetencyGroups");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyGroups_WeightMeasuringId",
                table: "CompetencyGroups");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyGroups_WeightSourceId",
                table: "CompetencyGroups");

            migrationBuilder.DropIndex(
                name: "IX_Competencies_CompetencyOriginId",
                table: "Competencies");

            migrationBuilder.DropIndex(
                name: "IX_Competencies_CompetencySourceId",
                table: "Competencies");

            migrationBuilder.DropIndex(
                name: "IX_Competencies_CompetencyTypeId",
                table: "Competencies");

            migrationBuilder.DropIndex(
                name: "IX_Competencies_RatingScaleId",
                table: "Competencies");

            migrationBuilder.DropIndex(
                name: "IX_Competencies_WeightMeasuringId",
                table: "Competencies");

            migrationBuilder.DropIndex(
                name: "IX_Competencies_WeightSourceId",
                table: "Competencies");

            // With keys and indexes gone, the new columns can be removed. Any values stored in
            // them, IsCore flags included, are lost: running Up again brings the columns back only
            // as NULL or false.
            migrationBuilder.DropColumn(
                name: "AreaTypeCategoryId",
                table: "Grades");

            migrationBuilder.DropColumn(
                name: "CompetencyMeasuringId",
                table: "CompetencyGroups");

            migrationBuilder.DropColumn(
                name: "CompetencySourceId",
                table: "CompetencyGroups");

            migrationBuilder.DropColumn(
                name: "CompetencyTypeId",
                table: "CompetencyGroups");

            migrationBuilder.DropColumn(
                name: "IsCore",
                table: "CompetencyGroups");

            migrationBuilder.DropColumn(
                name: "WeightMeasuringId",
                table: "CompetencyGroups");

            migrationBuilder.DropColumn(
                name: "WeightSourceId",
                table: "CompetencyGroups");

            migrationBuilder.DropColumn(
                name: "CompetencyOriginId",
                table: "Competencies");

            migrationBuilder.DropColumn(
                name: "CompetencySourceId",
                table: "Competencies");

            migrationBuilder.DropColumn(
                name: "CompetencyTypeId",
                table: "Competencies");

            migrationBuilder.DropColumn(
                name: "RatingScaleId",
                table: "Competencies");

            migrationBuilder.DropColumn(
                name: "WeightMeasuringId",
                table: "Competencies");

            migrationBuilder.DropColumn(
                name: "WeightSourceId",
                table: "Competencies");

            // The seventeen keys dropped at the start of Up are restored with Restrict, so
            // deleting a referenced row fails while any referencing row exists. Example: deleting
            // a RatingScaleDetails row named by one ApprisalStatus row is rejected, whereas under
            // Up that status row would be deleted too.
            migrationBuilder.AddForeignKey(
                name: "FK_ApprisalStatus_RatingScaleDetails_RatingScaleDetailId",
                table: "ApprisalStatus",
                column: "RatingScaleDetailId",
                principalTable: "RatingScaleDetails",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_Evaluations_RatingScaleDetails_EffectivenessLevelId",
                table: "Evaluations",
                column: "EffectivenessLevelId",
                principalTable: "RatingScaleDetails",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // Forms returns to Restrict on both keys, so a form type or property that still has
            // forms cannot be deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_Forms_FormTypes_FormTypeId",
                table: "Forms",
                column: "FormTypeId",
                principalTable: "FormTypes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_Forms_Properties_PropertyId",
                table: "Forms",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_EvaluationActivities_EvaluationActivity~",
                table: "MandatoryEvaluations",
                column: "EvaluationActivityId",
                principalTable: "EvaluationActivities",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // PositionGrades is already gone at this point, so this key can only point back at
            // Grades' (PropertyId, GradeId) pair.
            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PositionGrades_PositionGradeId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PositionGradeId" },
                principalTable: "Grades",
                principalColumns: new[] { "PropertyId", "GradeId" },
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PropertyDepartments_PropertyDepartmentId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PropertyDepartmentId" },
                principalTable: "PropertyDepartments",
                principalColumns: new[] { "PropertyId", "DepartmentId" },
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PropertyJobs_PropertyJobId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PropertyJobId" },
                principalTable: "PropertyJobs",
                principalColumns: new[] { "PropertyId", "JobId" },
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_PropertyLocations_PropertyLocationId",
                table: "MandatoryEvaluations",
                columns: new[] { "PropertyId", "PropertyLocationId" },
                principalTable: "PropertyLocations",
                principalColumns: new[] { "PropertyId", "LocationId" },
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_Properties_PropertyId",
                table: "MandatoryEvaluations",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_MandatoryEvaluations_Questionnaries_QuestionnaryId",
                table: "MandatoryEvaluations",
                column: "QuestionnaryId",
                principalTable: "Questionnaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // PortalPages gets Restrict back, replacing the default rule Up left it with.
            migrationBuilder.AddForeignKey(
                name: "FK_PortalPages_PortalPageFamilies_ParentId",
                table: "PortalPages",
                column: "ParentId",
                principalTable: "PortalPageFamilies",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // The four Questionnaries keys return to Restrict, so deleting a property,
            // questionnaire type or rating scale still in use fails instead of cascading.
            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_Properties_PropertyId",
                table: "Questionnaries",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_QuestionnaryTypes_QuestionnaryTypeId",
                table: "Questionnaries",
                column: "QuestionnaryTypeId",
                principalTable: "QuestionnaryTypes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_RatingScales_CompetencyRatingScaleId",
                table: "Questionnaries",
                columns: new[] { "PropertyId", "CompetencyRatingScaleId" },
                principalTable: "RatingScales",
                principalColumns: new[] { "PropertyId", "RatingScaleId" },
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_Questionnaries_RatingScales_TaskRatingScaleId",
                table: "Questionnaries",
                columns: new[] { "PropertyId", "TaskRatingScaleId" },
                principalTable: "RatingScales",
                principalColumns: new[] { "PropertyId", "RatingScaleId" },
                onDelete: ReferentialAction.Restrict);

            // This is the last restored key. After Down, none of the tables, columns, indexes or
            // keys introduced in Up remain.
            migrationBuilder.AddForeignKey(
                name: "FK_ScheduleTasks_Properties_PropertyId",
                table: "ScheduleTasks",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
