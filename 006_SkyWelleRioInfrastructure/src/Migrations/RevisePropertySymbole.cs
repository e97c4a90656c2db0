/*
 * Widens the required PropertySymbol column of the Properties table from 2 to 5 characters, and
 * Down narrows it back; the column stays non-null both ways.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class RevisePropertySymbole : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Widening keeps every stored symbol as it is.
            migrationBuilder.AlterColumn<string>(
                name: "PropertySymbol",
                table: "Properties",
                type: "nvarchar(5)",
                maxLength: 5,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(2)",
                oldMaxLength: 2);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Narrowing to 2 characters can fail on SQL Server if any stored symbol is longer than
            // two characters.
            migrationBuilder.AlterColumn<string>(
                name: "PropertySymbol",
                table: "Properties",
                type: "nvarchar(2)",
                maxLength: 2,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(5)",
                oldMaxLength: 5);
        }
    }
}
