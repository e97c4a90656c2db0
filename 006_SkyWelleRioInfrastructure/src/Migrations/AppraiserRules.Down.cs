using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    public partial class AppraiserRules : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AppraiserRules");

            migrationBuilder.DropTable(
                name: "AdminUnitLevels");

            migrationBuilder.DropTable(
                name: "Designations");
        }
    }
}
