using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using Sky.NetCore;
using Sky.WelleRio.Domain;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

public partial class ReviseEmployeeStructure : Migration
{
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder
            .DropForeignKey(name: "FK_Employees_EmployeeTypes", table: "Employees");

        migrationBuilder
            .DropForeignKey(name: "FK_Employees_Genders", table: "Employees");

        migrationBuilder
            .DropForeignKey(name: "FK_Employees_Nationalities", table: "Employees");

        migrationBuilder
            .DropTable("Countries");

        migrationBuilder
            .DropTable("Genders");

        migrationBuilder
            .DropTable("InterfaceEmployeeTypeMappings");

        migrationBuilder
            .DropTable("EmployeeTypes");

        migrationBuilder
            .DropIndex(name: "IX_EmployeeType", table: "Employees");

        migrationBuilder
            .DropIndex(name: "IX_Gender", table: "Employees");

        migrationBuilder
            .DropIndex(name: "IX_Nationality", table: "Employees");

        migrationBuilder
            .DropColumn(name: "EmployeeTypeId", table: "Employees");

        migrationBuilder
            .DropColumn(name: "GenderId", table: "Employees");

        migrationBuilder
            .DropColumn(name: "NationalityCode", table: "Employees");

        migrationBuilder
            .DropColumn(name: "TerminationDate", table: "Employees");
    }
}
