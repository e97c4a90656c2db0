/*
 * Replaces the AppraiserRules table with a new AppraisalRules table. Up creates the new table,
 * copies every row into it with a generated PriorityNumber, drops the old table and then adds the
 * lookup indexes. The copy reads from AppraiserRules, so it has to run after the create and before
 * the drop. The attributes tie the class to DravelixDomainContext, and the migration id sets its
 * place in the migration sequence.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241203095650_RenameAppriaserRules")]
    public partial class RenameAppriaserRules : Migration {
        /// <inheritdoc />
        protected override void Up (MigrationBuilder migrationBuilder) {
            // Only Id, PropertyId and PriorityNumber are required. The constraints lambda is
            // empty, so no primary key or foreign key is declared. Id carries no identity setting,
            // which lets the copy below store the old Id values unchanged.
            migrationBuilder.CreateTable(
                name: "AppraisalRules",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    PriorityNumber = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: true),
                    AdminUnitLevelNumber = table.Column<int>(type: "int", nullable: true),
                    DesignationId = table.Column<int>(type: "int", nullable: true),
                    EmployeeCollectionId = table.Column<int>(type: "int", nullable: true),
                    GradeId = table.Column<int>(type: "int", nullable: true),
                    GradeCollectionId = table.Column<int>(type: "int", nullable: true),
                    PositionId = table.Column<int>(type: "int", nullable: true),
                    AppraiseeEmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: true),
                    AppraiserPropertyId = table.Column<int>(type: "int", nullable: true),
                    AppraiserEmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: true),
                    PositionCollectionId = table.Column<int>(type: "int", nullable: true),
                    PositionStateId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table => { });

            // The rows move over before AppraiserRules is dropped. Each property's rules are
            // numbered from 1 in the order of their Id.
            migrationBuilder.Sql("INSERT INTO AppraisalRules (Id, PropertyId, PriorityNumber, AdminUnitId, AdminUnitLevelNumber, DesignationId, EmployeeCollectionId, GradeId, GradeCollectionId, PositionId, AppraiseeEmployeeNumber, AppraiserPropertyId, AppraiserEmployeeNumber, PositionCollectionId, PositionStateId) " +
                "SELECT Id, PropertyId, ROW_NUMBER() OVER (PARTITION BY PropertyId ORDER BY Id), AdminUnitId, AdminUnitLevelNumber, DesignationId, EmployeeCollectionId, GradeId, GradeCollectionId, PositionId, AppraiseeEmployeeNumber, AppraiserPropertyId, AppraiserEmployeeNumber, PositionCollectionId, PositionStateId FROM AppraiserRules");

            // The INSERT has no WHERE clause, so by the time of the drop every old row exists in
            // AppraisalRules. For example, rules with Ids 12, 30 and 45 under PropertyId 7 arrive
            // with PriorityNumber 1, 2 and 3.
            migrationBuilder.DropTable(
                name: "AppraiserRules");

            // The indexes are created after the bulk copy, so each one is built once over the
            // loaded rows. None of them is marked unique, so duplicate key values are allowed.
            // Eight of the eleven indexes lead with PropertyId, matching lookups that are scoped
            // to one property.
            migrationBuilder.CreateIndex(
                name: "IX_AdminUnit",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "AdminUnitId" });

            migrationBuilder.CreateIndex(
                name: "IX_AdminUnitLevel",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "AdminUnitLevelNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_AppraiseeEmployee",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "AppraiseeEmployeeNumber" });

            // This index is keyed on the appraiser side, AppraiserPropertyId with
            // AppraiserEmployeeNumber, rather than on PropertyId. It serves lookups of the rules
            // that name a given appraiser.
            migrationBuilder.CreateIndex(
                name: "IX_AppraiserEmployee",
                table: "AppraisalRules",
                columns: new[] { "AppraiserPropertyId", "AppraiserEmployeeNumber" });

            // This index covers DesignationId alone, so it is not scoped by property.
            migrationBuilder.CreateIndex(
                name: "IX_Designation",
                table: "AppraisalRules",
                column: "DesignationId");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeCollection",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "EmployeeCollectionId" });

            migrationBuilder.CreateIndex(
                name: "IX_Grade",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "GradeId" });

            migrationBuilder.CreateIndex(
                name: "IX_GradeCollection",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "GradeCollectionId" });

            migrationBuilder.CreateIndex(
                name: "IX_Position",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "PositionId" });

            migrationBuilder.CreateIndex(
                name: "IX_PositionCollection",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "PositionCollectionId" });

            // Like IX_Designation, this index covers a single column, PositionStateId, without
            // PropertyId in front.
            migrationBuilder.CreateIndex(
                name: "IX_PositionState",
                table: "AppraisalRules",
                column: "PositionStateId");
        }
    }
}
