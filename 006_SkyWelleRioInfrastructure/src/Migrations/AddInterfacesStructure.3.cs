/*
 * Creates the InterfaceAdminUnitMappings table, which links an interface's property to an admin
 * unit. PropertyId appears in both foreign keys, so each row can only join an interface property
 * and an admin unit that share the same PropertyId.
 */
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
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "InterfaceAdminUnitMappings",
                columns: table => new
                {
                    InterfaceId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key spans all three ids, so the same interface, property and admin unit
                    // combination cannot be stored twice.
                    table.PrimaryKey("PK_InterfaceAdminUnitMappings", x => new { x.InterfaceId, x.PropertyId, x.AdminUnitId });
                    // Deleting an admin unit also deletes its mapping rows.
                    table.ForeignKey(
                        name: "FK_InterfaceAdminUnitMappings_AdminUnits",
                        columns: x => new { x.PropertyId, x.AdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" },
                        onDelete: ReferentialAction.Cascade);
                    // With NoAction, the database refuses to delete an InterfaceProperties row
                    // while mappings still reference it, so those mappings must be removed first.
                    table.ForeignKey(
                        name: "FK_InterfaceAdminUnitMappings_InterfaceProperties",
                        columns: x => new { x.InterfaceId, x.PropertyId },
                        principalTable: "InterfaceProperties",
                        principalColumns: new[] { "InterfaceId", "PropertyId" },
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
