/*
 * Restructures the competency indicator schema as an Entity Framework Core migration: Up removes
 * the pass rules kept on CompetencyIndicators and the two AppraisalCompetencyRule tables, then
 * builds CompetencyRules and their child CompetencyRuleOutcomes in their place. The steps run in
 * order: constraints and indexes are dropped before the columns and tables they touch, and the
 * parent rules table is created before the outcomes table whose foreign key points at it. Most
 * keys lead with PropertyId, so rows and their references are scoped per property.
 */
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
            // The foreign key goes first so that removing the passing-score columns below is not
            // blocked by a constraint that still uses them.
            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyIndicators_RatingScaleScores",
                table: "CompetencyIndicators");

            // Outcomes are dropped before the rules table, the child before its parent.
            migrationBuilder.DropTable(
                name: "AppraisalCompetencyRuleOutcomes");

            migrationBuilder.DropTable(
                name: "AppraisalCompetencyRules");

            // The index is removed before the three columns so that none of the column drops is
            // refused for being indexed.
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

            // RuleId is unique only together with PropertyId, as the primary key shows. The
            // optional AdminUnitId, GradeId, PositionId and PositionStateId each add a narrower
            // match condition when set. HasEqualWeightCompetencies defaults to true, with a
            // boolean column type chosen for the active database provider.
            migrationBuilder.CreateTable(
                name: "CompetencyRules",
                columns: table => new
                {
                    RuleId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    PositionStateId = table.Column<int>(type: "int", nullable: true),
                    AdminUnitId = table.Column<int>(type: "int", nullable: true),
                    GradeId = table.Column<int>(type: "int", nullable: true),
                    PositionId = table.Column<int>(type: "int", nullable: true),
                    OrderNumber = table.Column<int>(type: "int", nullable: false),
                    HasEqualWeightCompetencies = table.Column<bool>(type: MigrationColumnType.BooleanColumnType(ActiveProvider), nullable: false, defaultValue: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyRules", x => new { x.PropertyId, x.RuleId });
                    // Admin unit, grade and position references are composite with PropertyId, so
                    // a rule can only point at rows of its own property; when the nullable part is
                    // null, the constraint is not checked. No onDelete is given, so deleting a
                    // referenced row while a rule still uses it is refused.
                    table.ForeignKey(
                        name: "FK_CompetencyRules_AdminUnits",
                        columns: x => new { x.PropertyId, x.AdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" });
                    table.ForeignKey(
                        name: "FK_CompetencyRules_Grades",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" });
                    // Unlike the other references, position states are keyed by PositionStateId
                    // alone and are not scoped to a property.
                    table.ForeignKey(
                        name: "FK_CompetencyRules_PositionStates",
                        column: x => x.PositionStateId,
                        principalTable: "PositionStates",
                        principalColumn: "PositionStateId");
                    table.ForeignKey(
                        name: "FK_CompetencyRules_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" });
                    table.ForeignKey(
                        name: "FK_CompetencyRules_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

            // Each outcome ties a rule to one competency at one proficiency level. Weight is
            // stored as decimal(19,4), so a weight such as 0.25 keeps four decimal places, as
            // 0.2500. MustPass and MustPassPreviousLevel both default to false.
            migrationBuilder.CreateTable(
                name: "CompetencyRuleOutcomes",
                columns: table => new
                {
                    RuleId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CompetencyId = table.Column<int>(type: "int", nullable: false),
                    ProficiencyLevelId = table.Column<int>(type: "int", nullable: false),
                    RuleOutcomeId = table.Column<int>(type: "int", nullable: false),
                    Weight = table.Column<decimal>(type: "decimal(19,4)", nullable: false),
                    MustPass = table.Column<bool>(type: MigrationColumnType.BooleanColumnType(ActiveProvider), nullable: false, defaultValue: false),
                    MustPassPreviousLevel = table.Column<bool>(type: MigrationColumnType.BooleanColumnType(ActiveProvider), nullable: false, defaultValue: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompetencyRuleOutcomes", x => new { x.PropertyId, x.RuleId, x.RuleOutcomeId });
                    table.ForeignKey(
                        name: "FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels",
                        columns: x => new { x.PropertyId, x.CompetencyId, x.ProficiencyLevelId },
                        principalTable: "CompetencyProficiencyLevels",
                        principalColumns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" });
                    // With the cascade, deleting a rule also deletes its outcomes, so removing a
                    // rule needs no separate clean-up of this table.
                    table.ForeignKey(
                        name: "FK_CompetencyRuleOutcomes_CompetencyRules",
                        columns: x => new { x.PropertyId, x.RuleId },
                        principalTable: "CompetencyRules",
                        principalColumns: new[] { "PropertyId", "RuleId" },
                        onDelete: ReferentialAction.Cascade);
                });

            // From here on, each property may use a level number only once; creation fails if
            // existing rows already repeat one.
            migrationBuilder.CreateIndex(
                name: "IX_LevelNumber",
                table: "ProficiencyLevels",
                columns: new[] { "PropertyId", "LevelNumber" },
                unique: true);

            // Indicators must now have distinct OrderNumber values within the same property,
            // competency and proficiency level.
            migrationBuilder.CreateIndex(
                name: "IX_OrderNumber",
                table: "CompetencyIndicators",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "OrderNumber" },
                unique: true);

            // The non-unique indexes on this table and on CompetencyRules cover the foreign key
            // columns, so lookups and referential checks on them avoid full scans.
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

            // Rule order is unique per property: two rules in property 5 with OrderNumber 1 would
            // be rejected.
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
