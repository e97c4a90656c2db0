/*
 * An Entity Framework Core migration that removes three unique composite indexes so those tables
 * can hold duplicate level or order numbers per property. Down recreates each index with its
 * original name, columns and uniqueness.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class RemoveUniqueIndex : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_LevelNumber",
                table: "ProficiencyLevels");

            migrationBuilder.DropIndex(
                name: "IX_OrderNumber",
                table: "CompetencyRules");

            // The index name matches the one dropped on CompetencyRules, so the table argument
            // decides which index is removed.
            migrationBuilder.DropIndex(
                name: "IX_OrderNumber",
                table: "CompetencyIndicators");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Recreating a unique index fails if duplicate key combinations were stored while the
            // indexes were absent.
            migrationBuilder.CreateIndex(
                name: "IX_LevelNumber",
                table: "ProficiencyLevels",
                columns: new[] { "PropertyId", "LevelNumber" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_OrderNumber",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "OrderNumber" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_OrderNumber",
                table: "CompetencyIndicators",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "OrderNumber" },
                unique: true);
        }
    }
}
