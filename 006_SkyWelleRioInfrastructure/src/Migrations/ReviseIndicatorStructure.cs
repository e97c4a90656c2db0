using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.NetCore.Database;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240701101538_ReviseIndicatorStructure")]
    public partial class ReviseIndicatorStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key comes off before the passing-score columns it references are dropped
            // below, so the column drops are not blocked by the constraint.
            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyIndicators_RatingScaleScores",
                table: "CompetencyIndicators");

            // Outcomes are dropped before the rules table they belong to; reversing these two
            // would leave outcome rows depending on a table that no longer exists.
            migrationBuilder.DropTable(
                name: "AppraisalCompetencyRuleOutcomes");

            migrationBuilder.DropTable(
                name: "AppraisalCompetencyRules");

            // The index is dropped before the PassingScore column so the column drop does not run
            // against an indexed column.
            migrationBuilder.DropIndex(
                name: "IX_PassingScore",
                table: "CompetencyIndicators");

            migrationBuilder.DropColumn(
                name: "MustPass",
                table: "CompetencyIndicators");

            migrationBuilder.DropColumn(
                name: "PassingScore",
                table: "CompetencyIndicators");

            migrationBuilder.DropColumn(
                name: "PassingScoreScaleId",
                table: "CompetencyIndicators");

            migrationBuilder.CreateTable(
                name: "CompetencyRules",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    PositionStateId = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: true),
                    GradeId = table.Column<int>(type: "int", nullable: true),
                    PositionId = table.Column<int>(type: "int", nullable: true),
                    OrderNumber = table.Column<int>(type: "int", nullable: true),
                    Removed = table.Column<bool>(type: MigrationColumnType.BooleanColumnType(ActiveProvider), nullable: false, defaultValue: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyRules", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "CompetencyRuleOutcomes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CompetencyId = table.Column<int>(type: "int", nullable: false),
                    ProficiencyLevelId = table.Column<int>(type: "int", nullable: false),
                    OrderNumber = table.Column<int>(type: "int", nullable: false),
                    MinimumMastery = table.Column<decimal>(type: "decimal(19,4)", nullable: false),
                    MinimumRecommendation = table.Column<bool>(type: MigrationColumnType.BooleanColumnType(ActiveProvider), nullable: false, defaultValue: false),
                    Removed = table.Column<bool>(type: MigrationColumnType.BooleanColumnType(ActiveProvider), nullable: false, defaultValue: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyRuleOutcomes", x => x.Id);
                });

            // Unique, so existing proficiency levels with the same level number under one property
            // make this step fail.
            migrationBuilder.CreateIndex(
                name: "IX_LevelNumber",
                table: "ProficiencyLevels",
                columns: new[] { "PropertyId", "LevelNumber" },
                unique: true);

            // Unique per property, competency, proficiency level and order number, so existing
            // indicator rows that share one of these combinations make this step fail until the
            // duplicates are resolved.
            migrationBuilder.CreateIndex(
                name: "IX_OrderNumber",
                table: "CompetencyIndicators",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "OrderNumber" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ProficiencyLevels",
                table: "CompetencyRuleOutcomes",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" });

            migrationBuilder.CreateIndex(
                name: "IX_PositionStates",
                table: "CompetencyRules",
                column: "PositionStateId");

            migrationBuilder.CreateIndex(
                name: "IX_AdminUnits",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "AdminUnitId" });

            migrationBuilder.CreateIndex(
                name: "IX_Grades",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "GradeId" });

            // OrderNumber is nullable here; whether several rules with a null order can coexist
            // under this unique index depends on how the active provider treats nulls in unique
            // indexes.
            migrationBuilder.CreateIndex(
                name: "IX_OrderNumber",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "OrderNumber" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Positions",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "PositionId" });
        }
    }
}
