/*
 * Adds a required boolean UseCompetencyCategory to PropertyPreferences and lets
 * Competencies.CategoryId be null; Down undoes both. The boolean's column type is picked from the
 * active database provider, not fixed as "bit".
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.NetCore.Database;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddUseCompetencyCategory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing preference rows take false, the same default the target model declares.
            migrationBuilder.AddColumn<bool>(
                name: "UseCompetencyCategory",
                table: "PropertyPreferences",
                type: MigrationColumnType.BooleanColumnType(ActiveProvider),
                nullable: false,
                defaultValue: false);

            // Competencies may now have no category; the model's link to CompetencyCategories is
            // optional.
            migrationBuilder.AlterColumn<int>(
                name: "CategoryId",
                table: "Competencies",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "UseCompetencyCategory",
                table: "PropertyPreferences");

            // Turning the column back to non-nullable uses 0 for rows holding null.
            migrationBuilder.AlterColumn<int>(
                name: "CategoryId",
                table: "Competencies",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }
    }
}
