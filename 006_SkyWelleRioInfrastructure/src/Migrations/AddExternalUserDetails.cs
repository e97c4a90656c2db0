/*
 * Adds three optional text columns (email, mobile number, photo key) to the Users table, and on
 * rollback drops the same three. Up and Down mirror each other, and the lengths of 50, 15 and 512
 * match the Users model built with this migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

/// <inheritdoc />
public partial class AddExternalUserDetails : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Being nullable lets existing user rows stay valid without needing a default value.
        migrationBuilder.AddColumn<string>(
            name: "Email",
            table: "Users",
            type: "nvarchar(50)",
            maxLength: 50,
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "MobileNumber",
            table: "Users",
            type: "nvarchar(15)",
            maxLength: 15,
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "PhotoKey",
            table: "Users",
            type: "nvarchar(512)",
            maxLength: 512,
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards any values already stored in these columns.
        migrationBuilder.DropColumn(
            name: "Email",
            table: "Users");

        migrationBuilder.DropColumn(
            name: "MobileNumber",
            table: "Users");

        migrationBuilder.DropColumn(
            name: "PhotoKey",
            table: "Users");
    }
}
