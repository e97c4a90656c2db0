/*
 * Creates the RoleAdminUnits table, which records which admin units a role may use within one
 * property, with foreign keys into AdminUnits and RoleProperties.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class EmployeesAndUsers : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "RoleAdminUnits",
                columns: table => new
                {
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The three-column key lets a role list an admin unit at most once per
                    // property, so a duplicate row is rejected.
                    table.PrimaryKey("PK_RoleAdminUnits", x => new { x.RoleId, x.PropertyId, x.AdminUnitId });
                    // PropertyId is shared by both foreign keys, so the admin unit must belong to
                    // the same property as the role's property row. Deleting an admin unit deletes
                    // its rows here.
                    table.ForeignKey(
                        name: "FK_RoleAdminUnits_AdminUnits",
                        columns: x => new { x.PropertyId, x.AdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" },
                        onDelete: ReferentialAction.Cascade);
                    // No delete action is given, so deleting a role property does not cascade to
                    // these rows.
                    table.ForeignKey(
                        name: "FK_RoleAdminUnits_RoleProperties",
                        columns: x => new { x.RoleId, x.PropertyId },
                        principalTable: "RoleProperties",
                        principalColumns: new[] { "RoleId", "PropertyId" });
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
