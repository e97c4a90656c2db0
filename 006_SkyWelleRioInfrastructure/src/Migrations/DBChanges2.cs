/*
 * Makes the CompetencyRatingScaleId column of PropertyPreferences nullable when applied, and
 * restores it to a required int when reverted.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    public partial class DBChanges2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Allowing null matches the target model, where CompetencyRatingScaleId is int? and
            // its composite foreign key to RatingScales is optional.
            migrationBuilder.AlterColumn<int>(
                name: "CompetencyRatingScaleId",
                table: "PropertyPreferences",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Turning the column back to NOT NULL needs a fallback value, so defaultValue 0 is
            // supplied for the column.
            migrationBuilder.AlterColumn<int>(
                name: "CompetencyRatingScaleId",
                table: "PropertyPreferences",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }
    }
}
