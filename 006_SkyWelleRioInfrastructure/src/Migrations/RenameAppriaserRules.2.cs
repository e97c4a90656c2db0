/*
 * Reverses a rename of the appraisal rules table, as the Down step that Entity Framework Core runs
 * when this migration is rolled back. It drops AppraisalRules, then recreates AppraiserRules with
 * its columns, primary key and eleven non-unique indexes. The rows of the dropped table are not
 * copied over, so the recreated table starts empty.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class RenameAppriaserRules : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also discards every row it holds and any indexes defined on it.
            migrationBuilder.DropTable(
                name: "AppraisalRules");

            // Only Id, PropertyId and AppraisalTypeId are required. Every other rule criterion is
            // nullable, so a rule can leave any of them unset. Both employee number columns are
            // nvarchar capped at 6 characters.
            migrationBuilder.CreateTable(
                name: "AppraiserRules",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: true),
                    AdminUnitLevelNumber = table.Column<int>(type: "int", nullable: true),
                    AppraiseeEmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: true),
                    AppraiserEmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: true),
                    AppraiserPropertyId = table.Column<int>(type: "int", nullable: true),
                    DesignationId = table.Column<int>(type: "int", nullable: true),
                    EmployeeCollectionId = table.Column<int>(type: "int", nullable: true),
                    GradeId = table.Column<int>(type: "int", nullable: true),
                    GradeCollectionId = table.Column<int>(type: "int", nullable: true),
                    PositionId = table.Column<int>(type: "int", nullable: true),
                    PositionCollectionId = table.Column<int>(type: "int", nullable: true),
                    PositionStateId = table.Column<int>(type: "int", nullable: true),
                    AppraisalTypeId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is named explicitly so it matches the constraint name the table
                    // carried before the rename.
                    table.PrimaryKey("PK_AppraiserRules", x => x.Id);
                });

            // None of these indexes is marked unique, so several rules may share the same key
            // values. Most of them pair PropertyId with one criterion column, so lookups scoped to
            // a property can seek on both columns.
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

            // This index leads with AppraiserPropertyId rather than PropertyId, so it serves
            // lookups by the appraiser's property and employee number.
            migrationBuilder.CreateIndex(
                name: "IX_AppraiserEmployee",
                table: "AppraiserRules",
                columns: new[] { "AppraiserPropertyId", "AppraiserEmployeeNumber" });

            // This index covers DesignationId alone, with no PropertyId prefix, unlike most of the
            // others.
            migrationBuilder.CreateIndex(
                name: "IX_Designation",
                table: "AppraiserRules",
                column: "DesignationId");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeCollection",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "EmployeeCollectionId" });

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

            // Like IX_Designation, this is a single-column index with no PropertyId in front.
            migrationBuilder.CreateIndex(
                name: "IX_PositionState",
                table: "AppraiserRules",
                column: "PositionStateId");
        }
    }
}
