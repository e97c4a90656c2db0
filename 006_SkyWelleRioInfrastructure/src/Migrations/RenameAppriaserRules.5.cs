/*
 * Creates the MySQL table AppraiserRules with a utf8mb4 character set. Each rule gets an
 * auto-incremented number within a property and links to administrative levels and units,
 * employees, grades, positions, designations and their collections. Most links reuse the row's
 * PropertyId as their leading key column, so the referenced row must sit under the same property
 * as the rule. The appraiser employee link uses its own property column, and the designation and
 * position-state links use a single column. Apart from the key, insert date, property and level
 * number, every column is nullable, so a rule may leave any of them unset.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241203095650_RenameAppriaserRules")]
    public partial class RenameAppriaserRules : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Column types are provider-specific: datetime(6) keeps microsecond precision, and the
            // MySql:ValueGeneratedOnAdd annotation makes RuleId an AUTO_INCREMENT column.
            migrationBuilder.CreateTable(
                name: "AppraiserRules",
                columns: table => new
                {
                    RuleId = table.Column<int>(type: "int", nullable: false, comment: "معرف القاعدة")
                        .Annotation("MySql:ValueGeneratedOnAdd", true),
                    InsertDate = table.Column<DateTime>(type: "datetime(6)", nullable: false, comment: "تاريخ إنشاء السجل"),
                    PropertyId = table.Column<int>(type: "int", nullable: false, comment: "معرف الممتلكات"),
                    AdminUnitLevelNumber = table.Column<int>(type: "int", nullable: false, comment: "رقم مستوى الوحدة الإدارية"),
                    AdminUnitId = table.Column<int>(type: "int", nullable: true, comment: "معرف الوحدة الإدارية"),
                    AppraiserPropertyId = table.Column<int>(type: "int", nullable: true, comment: "معرف ممتلكات المُقيم"),
                    AppraiserEmployeeNumber = table.Column<int>(type: "int", nullable: true, comment: "رقم موظف المُقيم"),
                    AppraiseeEmployeeNumber = table.Column<int>(type: "int", nullable: true, comment: "رقم موظف المُقيّم"),
                    GradeId = table.Column<int>(type: "int", nullable: true, comment: "معرف الدرجة"),
                    GradeCollectionId = table.Column<int>(type: "int", nullable: true, comment: "معرف مجموعة الدرجات"),
                    PositionId = table.Column<int>(type: "int", nullable: true, comment: "معرف الوظيفة"),
                    PositionCollectionId = table.Column<int>(type: "int", nullable: true, comment: "معرف مجموعة الوظائف"),
                    PositionStateId = table.Column<int>(type: "int", nullable: true, comment: "معرف حالة الوظيفة"),
                    DesignationId = table.Column<int>(type: "int", nullable: true, comment: "معرف التسمية"),
                    EmployeeCollectionId = table.Column<int>(type: "int", nullable: true, comment: "معرف مجموعة الموظفين")
                },
                constraints: table =>
                {
                    // Putting PropertyId first groups a property's rules together in the clustered
                    // primary key and matches the leading column of the composite foreign keys
                    // below.
                    table.PrimaryKey("PK_AppraiserRules", x => new { x.PropertyId, x.RuleId });
                    // AdminUnitLevelNumber is not nullable, so every rule must name a level
                    // defined for its own property; for example, PropertyId 3 with level 2 needs
                    // an AdminUnitLevels row (3, 2).
                    table.ForeignKey(
                        name: "FK_AppraiserRules_AdminUnitLevels",
                        columns: x => new { x.PropertyId, x.AdminUnitLevelNumber },
                        principalTable: "AdminUnitLevels",
                        principalColumns: new[] { "PropertyId", "LevelNumber" });
                    // When AdminUnitId is null, MySQL does not check this composite key, so a rule
                    // need not name a unit; when it is set, the unit must belong to the rule's
                    // property.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_AdminUnits",
                        columns: x => new { x.PropertyId, x.AdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" });
                    // The appraiser is found through AppraiserPropertyId rather than the rule's
                    // PropertyId, so it may be an employee of another property; the reference is
                    // checked only when both columns hold values.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_AppraiserEmployees",
                        columns: x => new { x.AppraiserPropertyId, x.AppraiserEmployeeNumber },
                        principalTable: "Employees",
                        principalColumns: new[] { "PropertyId", "EmployeeNumber" });
                    // This is a single-column reference not scoped by property, so any
                    // DesignationId present in Designations is accepted.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Designations",
                        column: x => x.DesignationId,
                        principalTable: "Designations",
                        principalColumn: "DesignationId");
                    // Collections are matched on PropertyId plus CollectionId, the same shape used
                    // for the grade and position collections below.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_EmployeeCollections",
                        columns: x => new { x.PropertyId, x.EmployeeCollectionId },
                        principalTable: "EmployeeCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" });
                    // Unlike the appraiser, the appraisee must be an employee of the rule's own
                    // property, although both keys point at Employees.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Employees",
                        columns: x => new { x.PropertyId, x.AppraiseeEmployeeNumber },
                        principalTable: "Employees",
                        principalColumns: new[] { "PropertyId", "EmployeeNumber" });
                    table.ForeignKey(
                        name: "FK_AppraiserRules_GradeCollections",
                        columns: x => new { x.PropertyId, x.GradeCollectionId },
                        principalTable: "GradeCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" });
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Grades",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" });
                    table.ForeignKey(
                        name: "FK_AppraiserRules_PositionCollections",
                        columns: x => new { x.PropertyId, x.PositionCollectionId },
                        principalTable: "PositionCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" });
                    // Like designations, position states are referenced by their id alone, with no
                    // property scope.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_PositionStates",
                        column: x => x.PositionStateId,
                        principalTable: "PositionStates",
                        principalColumn: "PositionStateId");
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" });
                    // PropertyId must exist in Properties; because it also leads each
                    // property-scoped key above, every one of those references is tied to this one
                    // property row.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
