/*
 * Changes the database schema as an EF Core migration for DravelixDomainContext. Its Up step
 * removes three columns from three tables, then gives AppraisalCompetencyRules four optional
 * integer links, each with its own index and foreign key. The builder runs the steps in the order
 * written, so each column is added before the index and key that refer to it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240701101538_ReviseIndicatorStructure")]
    public partial class ReviseIndicatorStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards the values stored in it, and nothing in this method puts
            // them back.
            migrationBuilder.DropColumn(
                name: "PositionCode",
                table: "PositionStates");

            migrationBuilder.DropColumn(
                name: "TotalWeight",
                table: "PositionJobTargets");

            // RuleTypeId is removed from the same table that gains the four link columns below.
            migrationBuilder.DropColumn(
                name: "RuleTypeId",
                table: "AppraisalCompetencyRules");

            // Because the column is nullable, existing rows take NULL and no default is needed.
            // That also lets the foreign keys added later succeed on old rows, since NULL values
            // are not checked against the principal table.
            migrationBuilder.AddColumn<int>(
                name: "AdminUnitId",
                table: "AppraisalCompetencyRules",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "GradeId",
                table: "AppraisalCompetencyRules",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "PositionId",
                table: "AppraisalCompetencyRules",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "PositionStateId",
                table: "AppraisalCompetencyRules",
                type: "int",
                nullable: true);

            // Each index is non-unique, so several rules may share the same admin unit, grade,
            // position or position state.
            migrationBuilder.CreateIndex(
                name: "IDX_AppraisalCompetencyRules_AdminUnitId",
                table: "AppraisalCompetencyRules",
                column: "AdminUnitId");

            migrationBuilder.CreateIndex(
                name: "IDX_AppraisalCompetencyRules_GradeId",
                table: "AppraisalCompetencyRules",
                column: "GradeId");

            migrationBuilder.CreateIndex(
                name: "IDX_AppraisalCompetencyRules_PositionId",
                table: "AppraisalCompetencyRules",
                column: "PositionId");

            migrationBuilder.CreateIndex(
                name: "IDX_AppraisalCompetencyRules_PositionStateId",
                table: "AppraisalCompetencyRules",
                column: "PositionStateId");

            // Restrict makes the database refuse to delete an admin unit while any rule row still
            // points at it, and the three keys below do the same for their tables.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalCompetencyRules_AdminUnits",
                table: "AppraisalCompetencyRules",
                column: "AdminUnitId",
                principalTable: "AdminUnits",
                principalColumn: "AdminUnitId",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalCompetencyRules_Grades",
                table: "AppraisalCompetencyRules",
                column: "GradeId",
                principalTable: "Grades",
                principalColumn: "GradeId",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalCompetencyRules_PositionStates",
                table: "AppraisalCompetencyRules",
                column: "PositionStateId",
                principalTable: "PositionStates",
                principalColumn: "PositionStateId",
                onDelete: ReferentialAction.Restrict);

            // Each key points at the principal table's own id column of the same name, so here
            // PositionId refers to Positions.PositionId.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalCompetencyRules_Positions",
                table: "AppraisalCompetencyRules",
                column: "PositionId",
                principalTable: "Positions",
                principalColumn: "PositionId",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
