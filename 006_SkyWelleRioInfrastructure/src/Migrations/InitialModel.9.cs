/*
 * Defines part of an EF Core migration's Up step that creates a CompetencyIndicators table linking
 * an indicator to a competency proficiency level and to a passing score on a rating scale. Both
 * composite foreign keys share PropertyId, so both targets must belong to the row's property.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240521130823_InitialModel")]
    public partial class InitialModel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All six columns are non-nullable ints with no database-generated value, so inserts
            // must supply every one.
            migrationBuilder.CreateTable(
                name: "CompetencyIndicators",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CompetencyId = table.Column<int>(type: "int", nullable: false),
                    ProficiencyLevelId = table.Column<int>(type: "int", nullable: false),
                    IndicatorId = table.Column<int>(type: "int", nullable: false),
                    RatingScaleId = table.Column<int>(type: "int", nullable: false),
                    PassingScoreId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // A given indicator can appear once per property, competency and proficiency
                    // level.
                    table.PrimaryKey("PK_CompetencyIndicators", x => new { x.PropertyId, x.CompetencyId, x.ProficiencyLevelId, x.IndicatorId });
                    // With NoAction, deleting a referenced proficiency level is blocked while
                    // indicators still point at it.
                    table.ForeignKey(
                        name: "FK_CompetencyIndicators_CompetencyProficiencyLevels",
                        columns: x => new { x.PropertyId, x.CompetencyId, x.ProficiencyLevelId },
                        principalTable: "CompetencyProficiencyLevels",
                        principalColumns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" },
                        onDelete: ReferentialAction.NoAction);
                    // PassingScoreId maps to the Score column, so a row with RatingScaleId 2 and
                    // PassingScoreId 3 needs a RatingScaleScores row (PropertyId, 2, 3).
                    table.ForeignKey(
                        name: "FK_CompetencyIndicators_RatingScaleScores",
                        columns: x => new { x.PropertyId, x.RatingScaleId, x.PassingScoreId },
                        principalTable: "RatingScaleScores",
                        principalColumns: new[] { "PropertyId", "RatingScaleId", "Score" },
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
