/*
 * Lets each competency point to a category within its own property, and widens the category name
 * columns. Up adds a nullable CategoryId with an index and a composite foreign key. It then seeds
 * a category with id 1 for every property that lacks one, and assigns that category to each
 * competency still without one. Down undoes the schema changes, removing the dependent constraint
 * first.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddCategoryToCompetency : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename keeps the existing values, so the category order survives without copying
            // data.
            migrationBuilder.RenameColumn(
                name: "CategoryNumber",
                table: "CompetencyCategories",
                newName: "CategoryOrder");

            // Widening from 25 to 50 characters cannot truncate existing values.
            migrationBuilder.AlterColumn<string>(
                name: "CategoryNameAlternate",
                table: "CompetencyCategories",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(25)",
                oldMaxLength: 25,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "CategoryName",
                table: "CompetencyCategories",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(25)",
                oldMaxLength: 25);

            // The column is added as nullable so that existing competency rows can be given NULL
            // until the update at the end of Up fills them in.
            migrationBuilder.AddColumn<int>(
                name: "CategoryId",
                table: "Competencies",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_CompetencyCategory",
                table: "Competencies",
                columns: new[] { "PropertyId", "CategoryId" });

            // The key is composite on PropertyId and CategoryId, so a competency can only
            // reference a category of the same property. Rows whose CategoryId is NULL are not
            // checked against it.
            migrationBuilder.AddForeignKey(
                name: "FK_Competencies_CompetencyCategories",
                table: "Competencies",
                columns: new[] { "PropertyId", "CategoryId" },
                principalTable: "CompetencyCategories",
                principalColumns: new[] { "PropertyId", "CategoryId" });
            
            // The insert must run before the update below; otherwise setting CategoryId to 1 would
            // violate the new foreign key for properties that have no category 1. NOT EXISTS skips
            // properties that already have category 1, which avoids a duplicate primary key.
            migrationBuilder.Sql(@"
                INSERT INTO CompetencyCategories (PropertyId, CategoryId, CategoryName, CategoryNameAlternate, CategoryOrder)
                SELECT DISTINCT PropertyId, 1, 'Default', 'Default', 1
                FROM Properties
                WHERE NOT EXISTS (
                    SELECT 1
                    FROM CompetencyCategories
                    WHERE PropertyId = Properties.PropertyId
                    AND CategoryId = 1
                )
            ");
            
            // Every competency that was NULL after the column was added ends up in category 1 of
            // its own property.
            migrationBuilder.Sql("UPDATE Competencies SET CategoryId = 1 WHERE CategoryId Is NULL");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key and the index both reference CategoryId, so they are dropped before
            // the column.
            migrationBuilder.DropForeignKey(
                name: "FK_Competencies_CompetencyCategories",
                table: "Competencies");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyCategory",
                table: "Competencies");

            migrationBuilder.DropColumn(
                name: "CategoryId",
                table: "Competencies");

            migrationBuilder.RenameColumn(
                name: "CategoryOrder",
                table: "CompetencyCategories",
                newName: "CategoryNumber");

            // Narrowing back to 25 characters requires that no stored name is longer than 25
            // characters.
            migrationBuilder.AlterColumn<string>(
                name: "CategoryNameAlternate",
                table: "CompetencyCategories",
                type: "nvarchar(25)",
                maxLength: 25,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "CategoryName",
                table: "CompetencyCategories",
                type: "nvarchar(25)",
                maxLength: 25,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);
        }
    }
}
