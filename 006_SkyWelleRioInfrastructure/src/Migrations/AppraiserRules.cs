/*
 * Adds to the migration the schema for per-property appraiser rules. It defines AdminUnitLevels
 * and Designations first, then AppraiserRules, whose foreign keys point at both of them.
 * AppraiserRules also points at Properties, AdminUnits, Employees, Grades, GradeCollections,
 * Positions, PositionCollections and PositionStates, which must therefore already be in the
 * database. Each foreign key in AppraiserRules then gets a matching non-unique index. Up only
 * records these operations on migrationBuilder; Entity Framework Core turns them into SQL after Up
 * returns, and the last line sets a static flag while that recording happens.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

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
            // LevelNumber is supplied by the caller rather than generated, since no identity
            // annotation is given. LevelName is required, and both names are capped at 25
            // characters.
            migrationBuilder.CreateTable(
                name: "AdminUnitLevels",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    LevelNumber = table.Column<int>(type: "int", nullable: false),
                    LevelName = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: false),
                    LevelNameAlternate = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: true)
                },
                constraints: table =>
                {
                    // The key is the pair, so one property can hold several levels, e.g. (7, 1)
                    // and (7, 2), but never the same level number twice.
                    table.PrimaryKey("PK_AdminUnitLevels", x => new { x.PropertyId, x.LevelNumber });
                    // No onDelete is given, so the default NoAction applies: a property cannot be
                    // deleted while it still has levels here.
                    table.ForeignKey(
                        name: "FK_AdminUnitLevels_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

            // Unlike the other lookups here, designations are not scoped by property, so one
            // DesignationId is shared across all properties. The key has no identity annotation,
            // so ids must be inserted explicitly.
            migrationBuilder.CreateTable(
                name: "Designations",
                columns: table => new
                {
                    DesignationId = table.Column<int>(type: "int", nullable: false),
                    DesignationName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    DesignationNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Designations", x => x.DesignationId);
                });

            // Every selector column is nullable, so a rule may match by any mix of employee,
            // unit, position, grade, state or designation.
            migrationBuilder.CreateTable(
                name: "AppraiserRules",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraiserPropertyId = table.Column<int>(type: "int", nullable: true),
                    AppraiserEmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: true),
                    AppraiseeEmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: true),
                    AdminUnitId = table.Column<int>(type: "int", nullable: true),
                    AdminUnitLevelNumber = table.Column<int>(type: "int", nullable: true),
                    PositionId = table.Column<int>(type: "int", nullable: true),
                    PositionCollectionId = table.Column<int>(type: "int", nullable: true),
                    GradeId = table.Column<int>(type: "int", nullable: true),
                    GradeCollectionId = table.Column<int>(type: "int", nullable: true),
                    PositionStateId = table.Column<int>(type: "int", nullable: true),
                    DesignationId = table.Column<int>(type: "int", nullable: true),
                    RuleId = table.Column<int>(type: "int", nullable: false),
                    RuleNumber = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // RuleId is unique only within a property, so (7, 1) and (9, 1) can both
                    // exist. RuleNumber is outside the key and has no unique index, so nothing
                    // here stops two rules of one property from sharing a number.
                    table.PrimaryKey("PK_AppraiserRules", x => new { x.PropertyId, x.RuleId });
                    // SQL Server does not check a composite foreign key while any of its columns
                    // is null. A rule stored as (7, NULL) skips this check, and only a rule such
                    // as (7, 3) must find level 3 of property 7.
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
                    // The appraiser is matched through AppraiserPropertyId, not PropertyId, so a
                    // rule on property 7 may name an appraiser (9, A12345) from another property.
                    // While either part is null, the key is not checked.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_AppraiserEmployees",
                        columns: x => new { x.AppraiserPropertyId, x.AppraiserEmployeeNumber },
                        principalTable: "Employees",
                        principalColumns: new[] { "PropertyId", "EmployeeNumber" });
                    // DesignationId and PositionStateId are single-column keys into tables without
                    // a PropertyId, so these two selectors are not tied to the rule's property.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Designations",
                        column: x => x.DesignationId,
                        principalTable: "Designations",
                        principalColumn: "DesignationId");
                    // Unlike the appraiser, the appraisee must belong to the rule's own property.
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
                    // Every key in this table uses the default NoAction, so a referenced row, such
                    // as a grade or an employee, cannot be deleted while a rule still points to
                    // it.
                    table.ForeignKey(
                        name: "FK_AppraiserRules_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

            // SQL Server does not index foreign key columns by itself, so each index below repeats
            // the columns of one foreign key. This speeds up lookups and the checks made when
            // referenced rows are deleted. None of the indexes is unique, so many rules may share
            // a selector.
            migrationBuilder.CreateIndex(
                name: "IX_AdminUnit",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "AdminUnitId" });

            migrationBuilder.CreateIndex(
                name: "IX_AdminUnitLevel",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "AdminUnitLevelNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_AppraiseeEmployee",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "AppraiseeEmployeeNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_AppraiserEmployee",
                table: "AppraiserRules",
                columns: new[] { "AppraiserPropertyId", "AppraiserEmployeeNumber" });

            // Indexed on DesignationId alone, matching its single-column key.
            migrationBuilder.CreateIndex(
                name: "IX_Designation",
                table: "AppraiserRules",
                column: "DesignationId");

            migrationBuilder.CreateIndex(
                name: "IX_Grade",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "GradeId" });

            migrationBuilder.CreateIndex(
                name: "IX_GradeCollection",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "GradeCollectionId" });

            migrationBuilder.CreateIndex(
                name: "IX_Position",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "PositionId" });

            migrationBuilder.CreateIndex(
                name: "IX_PositionCollection",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "PositionCollectionId" });

            migrationBuilder.CreateIndex(
                name: "IX_PositionState",
                table: "AppraiserRules",
                column: "PositionStateId");

            // This assignment runs while the operations above are being recorded, before any of
            // their SQL is applied to the database.
            Migrator.RebuildAllSystemTables = true;
        }
    }
}
