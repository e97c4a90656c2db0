#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20241201081020_ReviseEmployeesStructure")]
    public partial class ReviseEmployeesStructure : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameIndex(
                name: "IX_EmployeeTypes",
                table: "InterfaceEmployeeTypeMappings",
                newName: "IX_EmployeeType");

            migrationBuilder.AlterColumn<string>(
                name: "EmployeeTypeNameAlternate",
                table: "EmployeeTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            migrationBuilder.AlterColumn<int>(
                name: "GenderId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameIndex(
                name: "IX_EmployeeType",
                table: "InterfaceEmployeeTypeMappings",
                newName: "IX_EmployeeTypes");

            migrationBuilder.AlterColumn<string>(
                name: "EmployeeTypeNameAlternate",
                table: "EmployeeTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "GenderId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }
    }
}
