/*
 * Defines the Up step of a MySQL migration (Pomelo provider) that creates the AdminUnits table, a
 * per-property tree of administrative units keyed by property and unit id, with each unit
 * optionally pointing at a parent unit and tied to a row in Properties.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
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
            migrationBuilder.CreateTable(
                name: "AdminUnits",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", Pomelo.EntityFrameworkCore.MySql.Metadata.MySqlValueGenerationStrategy.IdentityColumn),
                    AdminUnitId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", Pomelo.EntityFrameworkCore.MySql.Metadata.MySqlValueGenerationStrategy.IdentityColumn),
                    ParentAdminUnitId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key makes unit ids unique only within a property, so rows (1,
                    // 5) and (2, 5) can coexist.
                    table.PrimaryKey("PK_AdminUnits", x => new { x.PropertyId, x.AdminUnitId });
                    // Matching on PropertyId as well keeps a parent in the same property: row (3,
                    // 7) with parent 2 needs row (3, 2); a null ParentAdminUnitId marks a root.
                    table.ForeignKey(
                        name: "FK_AdminUnits_AdminUnits_ParentAdminUnit",
                        columns: x => new { x.PropertyId, x.ParentAdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" });
                    // Each unit's PropertyId must match an existing PropertyId in Properties.
                    table.ForeignKey(
                        name: "FK_AdminUnits_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });
        }
    }
}
