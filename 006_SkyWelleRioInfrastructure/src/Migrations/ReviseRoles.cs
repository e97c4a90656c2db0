using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

/// <inheritdoc />
public partial class ReviseRoles : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // UserRoles keeps its composite key, which starts with UserId, for lookups by user.
        migrationBuilder.DropIndex(
            name: "IX_User",
            table: "UserRoles");

        // Existing RoleMenuRights values are lost here: the column is dropped rather than renamed,
        // so MenuRights starts as NULL on every row and Down cannot bring the old data back.
        migrationBuilder.DropColumn(
            name: "RoleMenuRights",
            table: "Roles");

        migrationBuilder.AddColumn<string>(
            name: "MenuRights",
            table: "Roles",
            type: "nvarchar(200)",
            maxLength: 200,
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropColumn(
            name: "MenuRights",
            table: "Roles");

        // NOT NULL with an empty-string default lets this column be added to a Roles table that
        // already has rows.
        migrationBuilder.AddColumn<string>(
            name: "RoleMenuRights",
            table: "Roles",
            type: "nvarchar(999)",
            maxLength: 999,
            nullable: false,
            defaultValue: "");

        migrationBuilder.CreateIndex(
            name: "IX_User",
            table: "UserRoles",
            column: "UserId");
    }
}
