using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241120081205_ReviseEmployeeStructure")]
    public partial class ReviseEmployeeStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            {
                    // Creates the join table that maps each interface property to its employee
                    // types. There is no Down override here, so rolling back relies on the base
                    // Migration.Down.
                    migrationBuilder.CreateTable(
                        name: "InterfaceEmployeeTypeMappings",
                        columns: table => new
                        {
                            InterfaceId = table.Column<int>(type: "int", nullable: false),
                            PropertyId = table.Column<int>(type: "int", nullable: false),
                            EmployeeTypeId = table.Column<int>(type: "int", nullable: false)
                        },
                        constraints: table =>
                        {
                            // The composite key over all three ids means the same interface,
                            // property and employee type combination can be stored only once.
                            table.PrimaryKey("PK_InterfaceEmployeeTypeMappings", x => new { x.InterfaceId, x.PropertyId, x.EmployeeTypeId });
                            // The row's PropertyId and EmployeeTypeId pair must already exist as a
                            // composite key in EmployeeTypes. NoAction blocks deleting that row
                            // while mappings still reference it.
                            table.ForeignKey(
                                name: "FK_InterfaceEmployeeTypes_EmployeeTypes",
                                columns: x => new { x.PropertyId, x.EmployeeTypeId },
                                principalTable: "EmployeeTypes",
                                principalColumns: new[] { "PropertyId", "EmployeeTypeId" },
                                onDelete: ReferentialAction.NoAction);
                            // The row's InterfaceId and PropertyId pair must exist in
                            // InterfaceProperties. PropertyId appears in both foreign keys, so
                            // both parents must agree on the same property.
                            table.ForeignKey(
                                name: "FK_InterfaceEmployeeTypes_InterfaceProperties",
                                columns: x => new { x.InterfaceId, x.PropertyId },
                                principalTable: "InterfaceProperties",
                                principalColumns: new[] { "InterfaceId", "PropertyId" },
                                onDelete: ReferentialAction.NoAction);
                        });
                }
        }
    }
}
