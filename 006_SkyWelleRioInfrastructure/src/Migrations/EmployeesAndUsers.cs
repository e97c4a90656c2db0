using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class EmployeesAndUsers : Migration
    {
        /// <inheritdoc />
        protected override void Down (MigrationBuilder migrationBuilder)
        {
            // This key points from AdminUnits into Employees, so it is dropped first; dropping
            // Employees while AdminUnits still references it would fail.
            migrationBuilder.DropForeignKey (
                name: "FK_AdminUnits_Employees_AdminUnitHeadNumber",
                table: "AdminUnits");

            // Tables are dropped in this order so that each one goes before any table it may
            // reference, ending with the lookup tables.
            migrationBuilder.DropTable (
                name: "RoleAdminUnits");

            migrationBuilder.DropTable (
                name: "UserRoles");

            migrationBuilder.DropTable (
                name: "RoleProperties");

            migrationBuilder.DropTable (
                name: "Users");

            migrationBuilder.DropTable (
                name: "Roles");

            migrationBuilder.DropTable (
                name: "Employees");

            migrationBuilder.DropTable (
                name: "UserScopes");

            migrationBuilder.DropTable (
                name: "UserTypes");

            migrationBuilder.DropTable (
                name: "EmployeeStates");

            // The index is dropped before its column, since the column cannot be removed while an
            // index still uses it.
            migrationBuilder.DropIndex (
                name: "IX_AdminUnitHead",
                table: "AdminUnits");

            migrationBuilder.DropColumn (
                name: "AdminUnitHeadNumber",
                table: "AdminUnits");

            migrationBuilder.DropColumn (
                name: "AdminUnitHeadPropertyId",
                table: "AdminUnits");

            migrationBuilder.RenameColumn (
                name: "RuleNumber",
                table: "CompetencyRules",
                newName: "OrderNumber");

            migrationBuilder.RenameColumn (
                name: "IndicatorNumber",
                table: "CompetencyIndicators",
                newName: "OrderNumber");

            // Adding this key fails if any AdminUnits row holds a PropertyId with no matching row
            // in Properties.
            migrationBuilder.AddForeignKey (
                name: "FK_AdminUnits_Properties",
                table: "AdminUnits",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "PropertyId");


        }
    }
}
