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
