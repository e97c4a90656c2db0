/*
 * An Entity Framework Core migration that adds two linking tables, CompetencyProficiencyLevels and
 * TalentAreaCompetencyProficiencyLevels, both keyed by composite IDs that begin with PropertyId.
 * Up creates the tables, their foreign keys and then indexes that match the foreign key columns.
 * The second table references the first, so Up creates them in that order and Down drops them in
 * the reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240521130823_InitialModel")]
    public partial class InitialModel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row pairs a competency with one proficiency level within a property and records
            // the rating scale and passing score for that pairing.
            migrationBuilder.CreateTable(
                name: "CompetencyProficiencyLevels",
                columns: table => new
                {
                    PropertyId = table.Column<long>(type: "INT", nullable: false),
                    CompetencyId = table.Column<long>(type: "INT", nullable: false),
                    ProficiencyLevelId = table.Column<long>(type: "INT", nullable: false),
                    RatingScaleId = table.Column<long>(type: "INT", nullable: false),
                    PassingScoreId = table.Column<long>(type: "INT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key stops a competency from listing the same level twice
                    // within one property.
                    table.PrimaryKey("PK_CompetencyProficiencyLevels", x => new { x.PropertyId, x.CompetencyId, x.ProficiencyLevelId });
                    // NoAction means deleting a competency that still has rows here fails instead
                    // of cascading, and the same holds for the other foreign keys in this
                    // migration.
                    table.ForeignKey(
                        name: "FK_CompetencyProficiencyLevels_Competencies",
                        columns: x => new { x.PropertyId, x.CompetencyId },
                        principalTable: "Competencies",
                        principalColumns: new[] { "PropertyId", "CompetencyId" },
                        onDelete: ReferentialAction.NoAction);
                    // The local ProficiencyLevelId column maps onto the principal column LevelId,
                    // so the two column names differ.
                    table.ForeignKey(
                        name: "FK_CompetencyProficiencyLevels_ProficiencyLevels",
                        columns: x => new { x.PropertyId, x.ProficiencyLevelId },
                        principalTable: "ProficiencyLevels",
                        principalColumns: new[] { "PropertyId", "LevelId" },
                        onDelete: ReferentialAction.NoAction);
                    // The passing score must be an existing Score of the chosen rating scale. For
                    // example, RatingScaleId 2 with PassingScoreId 3 requires a RatingScaleScores
                    // row of (PropertyId, 2, 3).
                    table.ForeignKey(
                        name: "FK_CompetencyProficiencyLevels_RatingScaleScores",
                        columns: x => new { x.PropertyId, x.RatingScaleId, x.PassingScoreId },
                        principalTable: "RatingScaleScores",
                        principalColumns: new[] { "PropertyId", "RatingScaleId", "Score" },
                        onDelete: ReferentialAction.NoAction);
                });

            // Each row narrows a competency already assigned to a talent area down to a specific
            // proficiency level.
            migrationBuilder.CreateTable(
                name: "TalentAreaCompetencyProficiencyLevels",
                columns: table => new
                {
                    PropertyId = table.Column<long>(type: "INT", nullable: false),
                    TalentAreaId = table.Column<long>(type: "INT", nullable: false),
                    CompetencyId = table.Column<long>(type: "INT", nullable: false),
                    ProficiencyLevelId = table.Column<long>(type: "INT", nullable: false)
                },
                constraints: table =>
                {
                    // Every column is part of the key, so the table stores only the existence of
                    // each combination.
                    table.PrimaryKey("PK_TalentAreaCompetencyProficiencyLevels", x => new { x.PropertyId, x.TalentAreaId, x.CompetencyId, x.ProficiencyLevelId });
                    // This key points at the first table's primary key, so a level can be used
                    // here only if it is already defined for that competency. That is why the
                    // first table must be created before this one.
                    table.ForeignKey(
                        name: "FK_TalentAreaCompetencyProficiencyLevels_CompetencyProficiencyLevels",
                        columns: x => new { x.PropertyId, x.CompetencyId, x.ProficiencyLevelId },
                        principalTable: "CompetencyProficiencyLevels",
                        principalColumns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" },
                        onDelete: ReferentialAction.NoAction);
                    // The competency must already be assigned to the talent area in
                    // TalentAreaCompetencies.
                    table.ForeignKey(
                        name: "FK_TalentAreaCompetencyProficiencyLevels_TalentAreaCompetencies",
                        columns: x => new { x.PropertyId, x.TalentAreaId, x.CompetencyId },
                        principalTable: "TalentAreaCompetencies",
                        principalColumns: new[] { "PropertyId", "TalentAreaId", "CompetencyId" },
                        onDelete: ReferentialAction.NoAction);
                });

            // These indexes match the foreign key column sets, so lookups and constraint checks by
            // competency or level can use them.
            migrationBuilder.CreateIndex(
                name: "IDX_COMPETENCY_PROFICIENCY_LEVEL_COMPETENCY",
                table: "CompetencyProficiencyLevels",
                columns: new[] { "PropertyId", "CompetencyId" });

            migrationBuilder.CreateIndex(
                name: "IDX_COMPETENCY_PROFICIENCY_LEVEL_LEVEL",
                table: "CompetencyProficiencyLevels",
                columns: new[] { "PropertyId", "ProficiencyLevelId" });

            // Matches the foreign key into CompetencyProficiencyLevels.
            migrationBuilder.CreateIndex(
                name: "IDX_TALENT_AREA_COMPETENCY_PROFICIENCY_LEVEL_COMPETENCY_PROFICIENT_LEVEL",
                table: "TalentAreaCompetencyProficiencyLevels",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" });

            migrationBuilder.CreateIndex(
                name: "IDX_TALENT_AREA_COMPETENCY_PROFICIENCY_LEVEL_COMPETENCY",
                table: "TalentAreaCompetencyProficiencyLevels",
                columns: new[] { "PropertyId", "TalentAreaId", "CompetencyId" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The child table is dropped first because its foreign key references
            // CompetencyProficiencyLevels, and dropping the parent first would fail.
            migrationBuilder.DropTable(
                name: "TalentAreaCompetencyProficiencyLevels");

            migrationBuilder.DropTable(
                name: "CompetencyProficiencyLevels");
        }
    }
}
