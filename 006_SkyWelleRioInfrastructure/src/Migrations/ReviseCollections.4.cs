/*
 * Adds a MySQL join table that links system collections to positions within the same property,
 * using composite keys that share PropertyId so a row can only pair a collection and a position of
 * one property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    public partial class ReviseCollections : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "SystemCollectionPositions",
                columns: table => new
                {
                    PropertyId = table.Column<uint>(type: "int unsigned", nullable: false),
                    CollectionId = table.Column<uint>(type: "int unsigned", nullable: false),
                    PositionId = table.Column<uint>(type: "int unsigned", nullable: false)
                },
                constraints: table =>
                {
                    // Keying on all three columns lets a position appear at most once in a given
                    // collection of a property, while the same PositionId may still sit in several
                    // collections.
                    table.PrimaryKey("PK_SystemCollectionPositions", x => new
                    {
                        x.PropertyId,
                        x.CollectionId,
                        x.PositionId
                    });
                    // Deleting a position cascades, removing its membership rows here
                    // automatically.
                    table.ForeignKey(
                        name: "FK_SystemCollectionPositions_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" },
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so it defaults to NoAction; a collection that still
                    // has rows here cannot be deleted until they are removed.
                    table.ForeignKey(
                        name: "FK_SystemCollectionPositions_SystemCollections",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "SystemCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" });
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
