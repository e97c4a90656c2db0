/*
 * Removes the foreign-key constraints that tie form sections and form section questions to the
 * Properties table by PropertyId, and puts both back on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class ReviseFormsFK : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Up drops only the constraints, so the PropertyId columns and their data remain,
            // which lets Down re-add the keys on the same columns.
            migrationBuilder.DropForeignKey(
                name: "FK_FormSectionQuestions_Properties",
                table: "FormSectionQuestions");

            migrationBuilder.DropForeignKey(
                name: "FK_FormSections_Properties",
                table: "FormSections");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // No onDelete is passed, so each restored key takes EF Core's default referential
            // action, NoAction.
            migrationBuilder.AddForeignKey(
                name: "FK_FormSectionQuestions_Properties",
                table: "FormSectionQuestions",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "PropertyId");

            migrationBuilder.AddForeignKey(
                name: "FK_FormSections_Properties",
                table: "FormSections",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "PropertyId");
        }
    }
}
