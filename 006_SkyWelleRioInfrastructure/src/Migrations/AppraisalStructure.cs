using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AppraisalStructure : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both role foreign keys are dropped first and re-added at the end. They come back
            // with no onDelete argument, so EF Core's default referential action applies.
            migrationBuilder.DropForeignKey(
                name: "FK_RoleAdminUnits_RoleProperties",
                table: "RoleAdminUnits");

            migrationBuilder.DropForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties");

            // Tables go child before parent: answers, sections, appraisals, requests, then states.
            // Dropping a parent first would fail while a child's foreign key still references it.
            migrationBuilder.DropTable(
                name: "AppraisalIndicatorAnswers");

            migrationBuilder.DropTable(
                name: "AppraisalQuestionAnswers");

            migrationBuilder.DropTable(
                name: "AppraisalSections");

            migrationBuilder.DropTable(
                name: "Appraisals");

            migrationBuilder.DropTable(
                name: "AppraisalRequests");

            migrationBuilder.DropTable(
                name: "AppraisalStates");

            // This composite key needs rows in RoleAdminUnits to match an existing (RoleId,
            // PropertyId) pair in RoleProperties, or creating the constraint fails.
            migrationBuilder.AddForeignKey(
                name: "FK_RoleAdminUnits_RoleProperties",
                table: "RoleAdminUnits",
                columns: new[] { "RoleId", "PropertyId" },
                principalTable: "RoleProperties",
                principalColumns: new[] { "RoleId", "PropertyId" });

            migrationBuilder.AddForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties",
                column: "RoleId",
                principalTable: "Roles",
                principalColumn: "RoleId");
        }
    }
}
