/*
 * Adds a CompetencyRules table whose rows tie a rule to a position, administrative unit, grade and
 * position state, all scoped to one property. Each reference except the position state pairs
 * PropertyId with the target's own id, so every linked row must belong to the same property as the
 * rule.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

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
            // No column has an identity annotation, so RuleId values must be supplied by the
            // caller rather than generated by the database.
            migrationBuilder.CreateTable(
                name: "CompetencyRules",
                columns: table => new
                {
                    RuleId = table.Column<int>(type: "int", nullable: false),
                    PositionId = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: false),
                    GradeId = table.Column<int>(type: "int", nullable: false),
                    PositionStateId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with PropertyId, so a RuleId only has to be unique within its
                    // property; for example, rule 1 may exist for both property 5 and property 7.
                    table.PrimaryKey("PK_CompetencyRules", x => new { x.PropertyId, x.RuleId });
                    // These foreign keys pass no onDelete argument, so they keep EF Core's
                    // NoAction default, and deleting a referenced row fails while rules still
                    // point to it.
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
                    // This is the only reference without PropertyId, so position states are shared
                    // across all properties.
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
                    // This ties PropertyId itself to an existing property.
                    table.ForeignKey(
                        name: "FK_CompetencyRules_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });
        }
    }
}
