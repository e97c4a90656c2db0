/*
 * Creates the AppraiserRules table in a MySQL database as one Entity Framework Core migration
 * step. Each rule belongs to a property and names an appraiser employee. It can narrow whom that
 * appraiser covers through optional links to admin units, levels, an appraisee, a designation, a
 * position state, grades, positions and their collections. Every referenced table must already
 * exist when Up runs, because the foreign keys point at it as the table is created.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241121103903_AppraiserRules")]
    public partial class AppraiserRules : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // RuleId gets its value from the database on insert through the MySQL identity
            // strategy. The other integer columns must be supplied by the caller.
            migrationBuilder.CreateTable(
                name: "AppraiserRules",
                columns: table => new
                {
                    RuleId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraiserPropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraiserEmployeeNumber = table.Column<string>(type: "longtext", nullable: false),
                    DesignationId = table.Column<int>(type: "int", nullable: true),
                    AppraisalType = table.Column<int>(type: "int", nullable: false),
                    AdminUnitLevelNumber = table.Column<int>(type: "int", nullable: true),
                    AdminUnitId = table.Column<string>(type: "longtext", nullable: true),
                    AppraiseeEmployeeNumber = table.Column<string>(type: "longtext", nullable: true),
                    PositionStateId = table.Column<int>(type: "int", nullable: true),
                    GradeCollectionId = table.Column<int>(type: "int", nullable: true),
                    GradeId = table.Column<int>(type: "int", nullable: true),
                    PositionCollectionId = table.Column<int>(type: "int", nullable: true),
                    PositionId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key is PropertyId first, then RuleId. Rules are therefore grouped by
                    // property, and a RuleId only has to be unique together with its PropertyId.
                    table.PrimaryKey("PK_AppraiserRules", x => new { x.PropertyId, x.RuleId });
                    // Most foreign keys pair PropertyId with the target's own id, so a rule can
                    // only point at rows of its own property. When the nullable second column is
                    // NULL, MySQL skips the check, so the link is simply absent.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_AdminUnitLevels",
                        columns: x => new { x.PropertyId, x.AdminUnitLevelNumber },
                        principalTable: "AdminUnitLevels",
                        principalColumns: new[] { "PropertyId", "LevelNumber" });
                    table.ForeignKey(
                        name: "FK_AppraiserRules_AdminUnits",
                        columns: x => new { x.PropertyId, x.AdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" });
                    // The appraiser is matched through AppraiserPropertyId, not PropertyId. The
                    // appraiser may therefore come from a different property than the rule, while
                    // the appraisee below must share the rule's property.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_AppraiserEmployees",
                        columns: x => new { x.AppraiserPropertyId, x.AppraiserEmployeeNumber },
                        principalTable: "Employees",
                        principalColumns: new[] { "PropertyId", "EmployeeNumber" });
                    // Designations is referenced by DesignationId alone, without PropertyId. One
                    // designation row can therefore serve rules of any property.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Designations",
                        column: x => x.DesignationId,
                        principalTable: "Designations",
                        principalColumn: "DesignationId");
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Employees",
                        columns: x => new { x.PropertyId, x.AppraiseeEmployeeNumber },
                        principalTable: "Employees",
                        principalColumns: new[] { "PropertyId", "EmployeeNumber" });
                    // Grade and position collections both use a principal column named
                    // CollectionId. They are separate tables, so equal ids in the two columns
                    // refer to different rows.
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
                    // PositionStates, like Designations, is linked by a single column and is
                    // shared across properties.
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
                    // This key ties every rule to an existing property. No delete action is passed
                    // here or on the other keys.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });
        }
    }
}
