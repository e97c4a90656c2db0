using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.WelleRio.Infrastructure;

#nullable disable

#pragma warning disable 219, 612, 618

namespace Sky.WelleRio.Infrastructure.Migrations
{
    public partial class AddInterfacesStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "InterfaceTypes",
                columns: table => new
                {
                    InterfaceTypeId = table.Column<int>(type: "int", nullable: false),
                    InterfaceTypeName = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    InterfaceTypeNameAlternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_InterfaceTypes", x => x.InterfaceTypeId);
                });

            migrationBuilder.CreateTable(
                name: "Interfaces",
                columns: table => new
                {
                    InterfaceId = table.Column<int>(type: "int", nullable: false),
                    AccessToken = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    ClusterId = table.Column<int>(type: "int", nullable: false),
                    InterfaceConfiguration = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InterfaceName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    InterfaceNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    InterfaceTypeId = table.Column<int>(type: "int", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false, defaultValue: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Interfaces", x => x.InterfaceId);
                    table.ForeignKey(
                        name: "FK_Interfaces_InterfaceTypes",
                        column: x => x.InterfaceTypeId,
                        principalTable: "InterfaceTypes",
                        principalColumn: "InterfaceTypeId");
                });

            migrationBuilder.CreateTable(
                name: "InterfaceProperties",
                columns: table => new
                {
                    InterfaceId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    MappingCode = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_InterfaceProperties", x => new { x.InterfaceId, x.PropertyId });
                    table.ForeignKey(
                        name: "FK_InterfaceProperties_Interfaces",
                        column: x => x.InterfaceId,
                        principalTable: "Interfaces",
                        principalColumn: "InterfaceId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InterfaceProperties_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InterfaceAdminUnitMappings",
                columns: table => new
                {
                    InterfaceId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: false),
                    MappingCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_InterfaceAdminUnitMappings", x => new { x.InterfaceId, x.PropertyId, x.AdminUnitId });
                    table.ForeignKey(
                        name: "FK_InterfaceAdminUnitMappings_AdminUnits",
                        columns: x => new { x.PropertyId, x.AdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" },
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InterfaceAdminUnitMappings_InterfaceProperties",
                        columns: x => new { x.InterfaceId, x.PropertyId },
                        principalTable: "InterfaceProperties",
                        principalColumns: new[] { "InterfaceId", "PropertyId" });
                });

            migrationBuilder.CreateTable(
                name: "InterfaceGradeMappings",
                columns: table => new
                {
                    InterfaceId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    GradeId = table.Column<int>(type: "int", nullable: false),
                    MappingCode = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_InterfaceGradeMappings", x => new { x.InterfaceId, x.PropertyId, x.GradeId });
                    table.ForeignKey(
                        name: "FK_InterfaceGradeMappings_Grades",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" },
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InterfaceGradeMappings_InterfaceProperties",
                        columns: x => new { x.InterfaceId, x.PropertyId },
                        principalTable: "InterfaceProperties",
                        principalColumns: new[] { "InterfaceId", "PropertyId" });
                });

            migrationBuilder.CreateTable(
                name: "InterfacePositionMappings",
                columns: table => new
                {
                    InterfaceId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    PositionId = table.Column<int>(type: "int", nullable: false),
                    PositionStateId = table.Column<int>(type: "int", nullable: false),
                    MappingCode = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_InterfacePositionMappings", x => new { x.InterfaceId, x.PropertyId, x.PositionId, x.PositionStateId });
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
                    table.ForeignKey(
                        name: "FK_InterfacePositionMappings_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" },
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_InterfaceAdminUnitMappings_PropertyId_AdminUnitId",
                table: "InterfaceAdminUnitMappings",
                columns: new[] { "PropertyId", "AdminUnitId" });

            migrationBuilder.CreateIndex(
                name: "IX_InterfaceGradeMappings_PropertyId_GradeId",
                table: "InterfaceGradeMappings",
                columns: new[] { "PropertyId", "GradeId" });

            migrationBuilder.CreateIndex(
                name: "IX_InterfacePositionMappings_PositionStateId",
                table: "InterfacePositionMappings",
                column: "PositionStateId");

            migrationBuilder.CreateIndex(
                name: "IX_InterfacePositionMappings_PropertyId_PositionId",
                table: "InterfacePositionMappings",
                columns: new[] { "PropertyId", "PositionId" });

            migrationBuilder.CreateIndex(
                name: "IX_InterfaceProperties_PropertyId",
                table: "InterfaceProperties",
                column: "PropertyId");

            migrationBuilder.CreateIndex(
                name: "IX_Interfaces_InterfaceTypeId",
                table: "Interfaces",
                column: "InterfaceTypeId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "InterfaceAdminUnitMappings");

            migrationBuilder.DropTable(
                name: "InterfaceGradeMappings");

            migrationBuilder.DropTable(
                name: "InterfacePositionMappings");

            migrationBuilder.DropTable(
                name: "InterfaceProperties");

            migrationBuilder.DropTable(
                name: "Interfaces");

            migrationBuilder.DropTable(
                name: "InterfaceTypes");
        }
    }
}
