/*
 * Changes the role tables in the database schema: Up drops the IX_User index on UserRoles, then
 * renames and narrows the Roles menu-rights column; Down drops the renamed column, re-adds the old
 * one empty, and restores the index.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

/// <inheritdoc />
public partial class ReviseRoles : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropIndex(
            name: "IX_User",
            table: "UserRoles");

        // Existing RoleMenuRights values are kept: the column is renamed to MenuRights and altered,
        // though Down still drops MenuRights and cannot bring the old data back.
        migrationBuilder.RenameColumn(
            name: "RoleMenuRights",
            table: "Roles",
            newName: "MenuRights");

        // Shrinks the column from 999 to 200 characters and makes it nullable; on SQL Server, any
        // stored value longer than 200 characters makes this alteration fail.
        migrationBuilder.AlterColumn<string>(
            name: "MenuRights",
            table: "Roles",
            type: "nvarchar(200)",
            maxLength: 200,
            nullable: true,
            oldClrType: typeof(string),
            oldType: "nvarchar(999)",
            oldMaxLength: 999);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropColumn(
            name: "MenuRights",
            table: "Roles");

        // The empty-string default is what lets a non-nullable column be added to a table that
        // already has rows.
        migrationBuilder.AddColumn<string>(
            name: "RoleMenuRights",
            table: "Roles",
            type: "nvarchar(999)",
            maxLength: 999,
            nullable: false,
            defaultValue: "");

        // Restores the index that Up dropped, with the same name, over UserId.
        migrationBuilder.CreateIndex(
            name: "IX_User",
            table: "UserRoles",
            column: "UserId");
    }
}
