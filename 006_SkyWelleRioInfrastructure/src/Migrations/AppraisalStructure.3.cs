/*
 * Reshapes the Appraisals table and adds a Forms table that appraisals now point to, applied by Up
 * and undone by Down. Up renames OrganizationNumber to EmployeeNumber and makes the request,
 * reviewer and appraiser columns nullable. It then creates Forms, adds indexes and adds six
 * foreign keys from Appraisals to Users, AppraisalRequests, AppraisalStates, Employees and Forms.
 * Down runs the same steps in reverse order, so each constraint is gone before the column or table
 * it depends on is changed or dropped.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AppraisalStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // RenameColumn keeps the stored values. The composite key to Employees further down
            // refers to EmployeeNumber, so this rename has to run before that AddForeignKey.
            migrationBuilder.RenameColumn(
                name: "OrganizationNumber",
                table: "Appraisals",
                newName: "EmployeeNumber");

            // Renaming the index keeps its name in step with the renamed column. Down renames it
            // back after it restores the old column name.
            migrationBuilder.RenameIndex(
                name: "IX_Appraisals_OrganizationNumber",
                table: "Appraisals",
                newName: "IX_Appraisals_EmployeeNumber");

            // Making RequestId nullable lets an appraisal exist without a request. In SQL Server a
            // composite foreign key is not checked when any of its columns is null, so a row with
            // a null RequestId passes FK_Appraisals_AppraisalRequests.
            migrationBuilder.AlterColumn<int>(
                name: "RequestId",
                table: "Appraisals",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            migrationBuilder.AlterColumn<int>(
                name: "ReviewerUserId",
                table: "Appraisals",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            migrationBuilder.AlterColumn<int>(
                name: "AppraiserUserId",
                table: "Appraisals",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Forms uses the same (PropertyId, FormId) key shape as the composite keys elsewhere
            // in this migration. The table must exist before FK_Appraisals_Forms is added at the
            // end of Up. Title is required and limited to 200 characters, Description is required
            // and limited to 500, and ModifiedAt may be null.
            migrationBuilder.CreateTable(
                name: "Forms",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    FormId = table.Column<int>(type: "int", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "datetime", nullable: false),
                    ModifiedAt = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Forms", x => new { x.PropertyId, x.FormId });
                });

            migrationBuilder.CreateIndex(
                name: "IX_Appraisals_AppraiserUserId",
                table: "Appraisals",
                column: "AppraiserUserId");

            // The leading columns PropertyId and FormId match the key to Forms, so this one index
            // also serves lookups on that foreign key.
            migrationBuilder.CreateIndex(
                name: "IX_Appraisals_PropertyId_FormId_AppraisalId",
                table: "Appraisals",
                columns: new[] { "PropertyId", "FormId", "AppraisalId" });

            migrationBuilder.CreateIndex(
                name: "IX_Appraisals_ReviewerUserId",
                table: "Appraisals",
                column: "ReviewerUserId");

            // No onDelete is given, so these keys use EF Core's default of no action. Deleting a
            // user still referenced as appraiser or reviewer fails instead of cascading.
            migrationBuilder.AddForeignKey(
                name: "FK_Appraisal_AppraiserUsers",
                table: "Appraisals",
                column: "AppraiserUserId",
                principalTable: "Users",
                principalColumn: "UserId");

            migrationBuilder.AddForeignKey(
                name: "FK_Appraisal_ReviewerUsers",
                table: "Appraisals",
                column: "ReviewerUserId",
                principalTable: "Users",
                principalColumn: "UserId");

            migrationBuilder.AddForeignKey(
                name: "FK_Appraisals_AppraisalRequests",
                table: "Appraisals",
                columns: new[] { "PropertyId", "RequestId" },
                principalTable: "AppraisalRequests",
                principalColumns: new[] { "PropertyId", "RequestId" });

            // StateId is not changed by this migration, so this key relies on the column already
            // existing.
            migrationBuilder.AddForeignKey(
                name: "FK_Appraisals_AppraisalStates",
                table: "Appraisals",
                column: "StateId",
                principalTable: "AppraisalStates",
                principalColumn: "StateId");

            migrationBuilder.AddForeignKey(
                name: "FK_Appraisals_Employees",
                table: "Appraisals",
                columns: new[] { "PropertyId", "EmployeeNumber" },
                principalTable: "Employees",
                principalColumns: new[] { "PropertyId", "EmployeeNumber" });

            migrationBuilder.AddForeignKey(
                name: "FK_Appraisals_Forms",
                table: "Appraisals",
                columns: new[] { "PropertyId", "FormId" },
                principalTable: "Forms",
                principalColumns: new[] { "PropertyId", "FormId" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys are dropped first because Forms cannot be dropped while
            // FK_Appraisals_Forms still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_Appraisal_AppraiserUsers",
                table: "Appraisals");

            migrationBuilder.DropForeignKey(
                name: "FK_Appraisal_ReviewerUsers",
                table: "Appraisals");

            migrationBuilder.DropForeignKey(
                name: "FK_Appraisals_AppraisalRequests",
                table: "Appraisals");

            migrationBuilder.DropForeignKey(
                name: "FK_Appraisals_AppraisalStates",
                table: "Appraisals");

            migrationBuilder.DropForeignKey(
                name: "FK_Appraisals_Employees",
                table: "Appraisals");

            migrationBuilder.DropForeignKey(
                name: "FK_Appraisals_Forms",
                table: "Appraisals");

            migrationBuilder.DropTable(
                name: "Forms");

            migrationBuilder.DropIndex(
                name: "IX_Appraisals_AppraiserUserId",
                table: "Appraisals");

            migrationBuilder.DropIndex(
                name: "IX_Appraisals_PropertyId_FormId_AppraisalId",
                table: "Appraisals");

            migrationBuilder.DropIndex(
                name: "IX_Appraisals_ReviewerUserId",
                table: "Appraisals");

            // The column is renamed back only after FK_Appraisals_Employees, which names
            // EmployeeNumber, has been removed.
            migrationBuilder.RenameColumn(
                name: "EmployeeNumber",
                table: "Appraisals",
                newName: "OrganizationNumber");

            migrationBuilder.RenameIndex(
                name: "IX_Appraisals_EmployeeNumber",
                table: "Appraisals",
                newName: "IX_Appraisals_OrganizationNumber");

            // Going back to non-nullable needs a default. The SQL Server provider writes 0 into
            // rows that hold null before it tightens the column, so a row with a null RequestId
            // ends with 0. This does not break the foreign keys, since they were dropped earlier
            // in Down.
            migrationBuilder.AlterColumn<int>(
                name: "RequestId",
                table: "Appraisals",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "ReviewerUserId",
                table: "Appraisals",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // As with ReviewerUserId, appraisals without an appraiser get 0, and the original null
            // cannot be recovered by applying Up again.
            migrationBuilder.AlterColumn<int>(
                name: "AppraiserUserId",
                table: "Appraisals",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }
    }
}
