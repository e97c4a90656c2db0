/*
 * Creates the InterfacePositionMappings table, which links an interface property to a position and
 * a position state. Each row is keyed by all four integer columns, and three foreign keys tie it
 * to existing property, position and position-state rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241030125534_AddInterfacesStructure")]
    public partial class AddInterfacesStructure : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "InterfacePositionMappings",
                columns: table => new
                {
                    InterfaceId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    PositionId = table.Column<int>(type: "int", nullable: false),
                    PositionStateId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // All four columns form the key, so one interface property can map to the same
                    // position under several states, but each exact combination can appear only
                    // once.
                    table.PrimaryKey("PK_InterfacePositionMappings", x => new { x.InterfaceId, x.PropertyId, x.PositionId, x.PositionStateId });
                    // No onDelete is given, so the builder's default of no action applies: an
                    // interface property that still has mappings cannot be deleted.
                    table.ForeignKey(
                        name: "FK_InterfacePositionMappings_InterfaceProperties",
                        columns: x => new { x.InterfaceId, x.PropertyId },
                        principalTable: "InterfaceProperties",
                        principalColumns: new[] { "InterfaceId", "PropertyId" });
                    table.ForeignKey(
                        name: "FK_InterfacePositionMappings_PositionStates",
                        column: x => x.PositionStateId,
                        principalTable: "PositionStates",
                        principalColumn: "PositionStateId",
                        onDelete: ReferentialAction.Cascade);
                    // PropertyId is also part of the interface-property key, so a mapping can only
                    // join a position under the same property; deleting that position or state
                    // removes its mappings.
                    table.ForeignKey(
                        name: "FK_InterfacePositionMappings_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" },
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
