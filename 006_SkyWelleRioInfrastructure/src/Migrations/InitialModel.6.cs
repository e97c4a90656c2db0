/*
 * Adds to the InitialModel migration's Up step a join table pairing admin units with positions.
 * Both foreign keys reuse the row's PropertyId, so a link can only join an admin unit and a
 * position of the same property.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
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
             migrationBuilder.CreateTable(
                 name: "AdminUnitPositions",
                 columns: table => new
                 {
                     PropertyId = table.Column<int>(type: "int", nullable: false),
                     AdminUnitId = table.Column<int>(type: "int", nullable: false),
                     PositionId = table.Column<int>(type: "int", nullable: false)
                 },
                 constraints: table =>
                 {
                     // The three-column composite key lets each admin unit and position pair
                     // appear at most once per property.
                     table.PrimaryKey("PK_AdminUnitPositions", x => new { x.PropertyId, x.AdminUnitId, x.PositionId });
                     // Deleting an admin unit cascades, removing all its position links.
                     table.ForeignKey(
                         name: "FK_AdminUnitPositions_AdminUnits",
                         columns: x => new { x.PropertyId, x.AdminUnitId },
                         principalTable: "AdminUnits",
                         principalColumns: new[] { "PropertyId", "AdminUnitId" },
                         onDelete: ReferentialAction.Cascade);
                     // Deleting a position cascades as well, removing all of its links.
                     table.ForeignKey(
                         name: "FK_AdminUnitPositions_Positions",
                         columns: x => new { x.PropertyId, x.PositionId },
                         principalTable: "Positions",
                         principalColumns: new[] { "PropertyId", "PositionId" },
                         onDelete: ReferentialAction.Cascade);
                 });
         }
    }
}
