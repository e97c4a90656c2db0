/*
 * Moves the schema to the model recorded in the designer snapshot. Up reshapes some appraisal
 * indexes, narrows the appraisal state name columns from 80 to 30 characters, and links each
 * appraisal section to an appraisal method. Down undoes every step. Up adds the new column before
 * the index and foreign key that use it. Down drops the key and the index before dropping the
 * column, because SQL Server won't drop a column that a constraint or index still uses.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{

    /// <inheritdoc />
    public partial class ReviseapprisalSections : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The primary key of this table begins with PropertyId, AppraisalId and SectionNumber,
            // so its own index already covers the lookups this index served.
            migrationBuilder.DropIndex(
                name: "IX_AppraisalSection",
                table: "AppraisalQuestionAnswers");

            migrationBuilder.DropIndex(
                name: "IX_AppraisalSection",
                table: "AppraisalIndicatorAnswers");

            // These renames only bring the stored index names in line with the names the model
            // declares, such as IX_ReviewerUser; the indexed columns stay the same.
            migrationBuilder.RenameIndex(
                name: "IX_Reviewer",
                newName: "IX_ReviewerUser",
                table: "Appraisals");

            migrationBuilder.RenameIndex(
                name: "IX_Appraiser",
                newName: "IX_AppraiserUser",
                table: "Appraisals");

            migrationBuilder.RenameIndex(
                name: "IX_User",
                newName: "IX_RequestByUser",
                table: "AppraisalRequests");

            // Narrowing from 80 to 30 characters fails on SQL Server if any stored value is longer
            // than 30 characters.
            migrationBuilder.AlterColumn<string>(
                name: "StateNameAlternate",
                table: "AppraisalStates",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "StateName",
                table: "AppraisalStates",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // Existing section rows receive 0 here. The foreign key added below then expects every
            // such row to match a MethodId in AppraisalMethods.
            migrationBuilder.AddColumn<int>(
                name: "AppraisalMethodId",
                table: "AppraisalSections",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<DateTime>(
                name: "ModifiedOn",
                table: "AppraisalSections",
                type: "datetime",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_AppraisalMethod",
                table: "AppraisalSections",
                column: "AppraisalMethodId");

            // Because the key uses NoAction, deleting an appraisal method that sections still
            // reference is rejected rather than cascaded.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalSections_AppraisalMethods",
                table: "AppraisalSections",
                column: "AppraisalMethodId",
                principalTable: "AppraisalMethods",
                principalColumn: "MethodId",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint and the index must go before the column, because SQL Server won't
            // drop a column they still depend on.
            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalSections_AppraisalMethods",
                table: "AppraisalSections");

            migrationBuilder.DropIndex(
                name: "IX_AppraisalMethod",
                table: "AppraisalSections");

            migrationBuilder.DropColumn(
                name: "AppraisalMethodId",
                table: "AppraisalSections");

            migrationBuilder.DropColumn(
                name: "ModifiedOn",
                table: "AppraisalSections");

            migrationBuilder.RenameIndex(
                name: "IX_ReviewerUser",
                newName: "IX_Reviewer",
                table: "Appraisals");

            migrationBuilder.RenameIndex(
                name: "IX_AppraiserUser",
                newName: "IX_Appraiser",
                table: "Appraisals");

            migrationBuilder.RenameIndex(
                name: "IX_RequestByUser",
                newName: "IX_User",
                table: "AppraisalRequests");

            // Widening back to 80 characters keeps all current values, so this step can't lose
            // data.
            migrationBuilder.AlterColumn<string>(
                name: "StateNameAlternate",
                table: "AppraisalStates",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "StateName",
                table: "AppraisalStates",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30);

            // Both tables get an index with the same name, which works because SQL Server only
            // requires index names to be unique within each table.
            migrationBuilder.CreateIndex(
                name: "IX_AppraisalSection",
                table: "AppraisalQuestionAnswers",
                columns: new[] { "PropertyId", "AppraisalId", "SectionNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_AppraisalSection",
                table: "AppraisalIndicatorAnswers",
                columns: new[] { "PropertyId", "AppraisalId", "SectionNumber" });
        }
    }
}
