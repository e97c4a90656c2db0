/*
 * Extends the Employees table with employee type, gender, nationality and termination date, and
 * adds the lookup tables those values point to. It also adds a join table linking interface
 * properties to employee types. Steps run in dependency order: columns first, then the principal
 * tables, then indexes, then the foreign keys from Employees. Each foreign key is added only after
 * the table it references exists. The InterfaceProperties table, keyed on (InterfaceId,
 * PropertyId), must already exist before this runs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class ReviseEmployeeStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The four new columns are nullable, so rows already in Employees get NULL and pass
            // the foreign keys added at the end without any backfill.
            migrationBuilder.AddColumn<int>(
                name: "EmployeeTypeId",
                table: "Employees",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "GenderId",
                table: "Employees",
                type: "int",
                nullable: true);

            // Width and type match Countries.CountryCode (nvarchar(3)), which the
            // FK_Employees_Nationalities key requires.
            migrationBuilder.AddColumn<string>(
                name: "NationalityCode",
                table: "Employees",
                type: "nvarchar(3)",
                maxLength: 3,
                nullable: true);

            // The SQL date type keeps only the calendar day, so any time part of a DateTime
            // written here is dropped.
            migrationBuilder.AddColumn<DateTime>(
                name: "TerminationDate",
                table: "Employees",
                type: "date",
                nullable: true);

            // Created before the foreign keys below, because a foreign key cannot reference a
            // table that does not exist yet.
            migrationBuilder.CreateTable(
                name: "Countries",
                columns: table => new
                {
                    CountryCode = table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: false),
                    Alpha2Code = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: false),
                    CountryName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    CountryNameAlternate = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    NationalityName = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false),
                    NationalityNameAlternate = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: true)
                },
                constraints: table =>
                {
                    // The three-character code is the key, so Alpha2Code is not unique at the
                    // database level.
                    table.PrimaryKey("PK_Countries", x => x.CountryCode);
                });

            // Employee types are scoped per property: EmployeeTypeName and
            // EmployeeTypeNameAlternate are both required here, unlike the optional alternate
            // names in the other lookup tables.
            migrationBuilder.CreateTable(
                name: "EmployeeTypes",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    EmployeeTypeId = table.Column<int>(type: "int", nullable: false),
                    EmployeeTypeName = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    EmployeeTypeNameAlternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    // With the composite key, type 1 under property 2 and type 1 under property 3
                    // are separate rows, so any reference must supply both values.
                    table.PrimaryKey("PK_EmployeeTypes", x => new { x.PropertyId, x.EmployeeTypeId });
                });

            migrationBuilder.CreateTable(
                name: "Genders",
                columns: table => new
                {
                    GenderId = table.Column<int>(type: "int", nullable: false),
                    GenderName = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: false),
                    GenderNameAlternate = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Genders", x => x.GenderId);
                });

            {
                    // Creates the join table that maps each interface property to its employee
                    // types.
                    migrationBuilder.CreateTable(
                        name: "InterfaceEmployeeTypeMappings",
                        columns: table => new
                        {
                            InterfaceId = table.Column<int>(type: "int", nullable: false),
                            PropertyId = table.Column<int>(type: "int", nullable: false),
                            EmployeeTypeId = table.Column<int>(type: "int", nullable: false),
                            MappingCode = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false)
                        },
                        constraints: table =>
                        {
                            // Allows one MappingCode per interface, property and type combination,
                            // so interface 5, property 2, type 1 can hold only one code.
                            table.PrimaryKey("PK_InterfaceEmployeeTypeMappings", x => new { x.InterfaceId, x.PropertyId, x.EmployeeTypeId });
                            // NoAction means an employee type that still has mappings cannot be
                            // deleted until its mappings are removed.
                            table.ForeignKey(
                                name: "FK_InterfaceEmployeeTypes_EmployeeTypes",
                                columns: x => new { x.PropertyId, x.EmployeeTypeId },
                                principalTable: "EmployeeTypes",
                                principalColumns: new[] { "PropertyId", "EmployeeTypeId" },
                                onDelete: ReferentialAction.NoAction);
                            // The referenced pair (InterfaceId, PropertyId) is the leading part of
                            // this table's primary key, so lookups on this key can use the key
                            // index.
                            table.ForeignKey(
                                name: "FK_InterfaceEmployeeTypes_InterfaceProperties",
                                columns: x => new { x.InterfaceId, x.PropertyId },
                                principalTable: "InterfaceProperties",
                                principalColumns: new[] { "InterfaceId", "PropertyId" },
                                onDelete: ReferentialAction.NoAction);
                        });
                }

            // Indexes the foreign key columns so that joins and the checks run when a referenced
            // lookup row is deleted do not scan Employees.
            migrationBuilder.CreateIndex(
                name: "IX_EmployeeType",
                table: "Employees",
                columns: new[] { "PropertyId", "EmployeeTypeId" });

            migrationBuilder.CreateIndex(
                name: "IX_Gender",
                table: "Employees",
                column: "GenderId");

            migrationBuilder.CreateIndex(
                name: "IX_Nationality",
                table: "Employees",
                column: "NationalityCode");

            // The primary key starts with InterfaceId, so it cannot serve lookups by property and
            // employee type alone; this index covers them.
            migrationBuilder.CreateIndex(
                name: "IX_EmployeeTypes",
                table: "InterfaceEmployeeTypeMappings",
                columns: new[] { "PropertyId", "EmployeeTypeId" });

            // Uses Employees.PropertyId, which this migration does not add, so that column must
            // already exist. A row whose EmployeeTypeId is NULL is not checked against
            // EmployeeTypes.
            migrationBuilder.AddForeignKey(
                name: "FK_Employees_EmployeeTypes",
                table: "Employees",
                columns: new[] { "PropertyId", "EmployeeTypeId" },
                principalTable: "EmployeeTypes",
                principalColumns: new[] { "PropertyId", "EmployeeTypeId" });

            // A NULL GenderId is allowed and skips the check, while any non-null value must exist
            // in Genders.
            migrationBuilder.AddForeignKey(
                name: "FK_Employees_Genders",
                table: "Employees",
                column: "GenderId",
                principalTable: "Genders",
                principalColumn: "GenderId");

            // Links nationality to Countries, so a nationality can only be a code that is present
            // in Countries.
            migrationBuilder.AddForeignKey(
                name: "FK_Employees_Nationalities",
                table: "Employees",
                column: "NationalityCode",
                principalTable: "Countries",
                principalColumn: "CountryCode");
        }
    }
}
