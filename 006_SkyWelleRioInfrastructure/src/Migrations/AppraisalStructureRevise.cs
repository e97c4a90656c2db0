/*
 * Changes the delete rule on two foreign keys and gives one column a database default, so the
 * schema matches the model in the designer snapshot. Up drops both constraints, alters the column,
 * then recreates the constraints under the same names with new delete rules. Down runs the same
 * sequence to restore the earlier rules and remove the default. Each key is dropped before it is
 * added again because a constraint name can exist only once.
 */
using Microsoft.EntityFrameworkCore.Migrations;

using Sky.WelleRio.Infrastructure;
using Sky.WelleRio.Infrastructure.Migrations;
using Sky.NetCore.Database;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AppraisalStructureRevise : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the delete rule changes, but the key is dropped here and recreated below
            // because the referential action of an existing constraint is not altered in place.
            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRequests_Users",
                table: "AppraisalRequests");

            migrationBuilder.DropForeignKey(
                name: "FK_UserRoles_RoleProperties",
                table: "UserRoles");

            // Adds a default of false, so inserts that omit this column store false. The column
            // type comes from the active provider and is the same before and after.
            migrationBuilder.AlterColumn<bool>(
                name: "AcceptNAAnswer",
                table: "AppraisalIndicatorAnswers",
                type: MigrationColumnType.BooleanColumnType(ActiveProvider),
                nullable: false,
                defaultValue: false,
                oldClrType: typeof(bool),
                oldType: MigrationColumnType.BooleanColumnType(ActiveProvider));

            // With no onDelete argument, EF uses NoAction, so deleting a user who still has
            // requests fails instead of removing those requests.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRequests_Users",
                table: "AppraisalRequests",
                column: "RequestedByUserId",
                principalTable: "Users",
                principalColumn: "UserId");

            // Deleting a role-property row now also deletes every user-role row that references
            // it.
            migrationBuilder.AddForeignKey(
                name: "FK_UserRoles_RoleProperties",
                table: "UserRoles",
                columns: new[] { "RoleId", "PropertyId" },
                principalTable: "RoleProperties",
                principalColumns: new[] { "RoleId", "PropertyId" },
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRequests_Users",
                table: "AppraisalRequests");

            migrationBuilder.DropForeignKey(
                name: "FK_UserRoles_RoleProperties",
                table: "UserRoles");

            // Removes the default by naming false as the old default and giving no new one.
            migrationBuilder.AlterColumn<bool>(
                name: "AcceptNAAnswer",
                table: "AppraisalIndicatorAnswers",
                type: MigrationColumnType.BooleanColumnType(ActiveProvider),
                nullable: false,
                oldClrType: typeof(bool),
                oldType: MigrationColumnType.BooleanColumnType(ActiveProvider),
                oldDefaultValue: false);

            // Restores cascading deletes from users to their appraisal requests.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRequests_Users",
                table: "AppraisalRequests",
                column: "RequestedByUserId",
                principalTable: "Users",
                principalColumn: "UserId",
                onDelete: ReferentialAction.Cascade);

            // With no onDelete argument, user roles go back to NoAction.
            migrationBuilder.AddForeignKey(
                name: "FK_UserRoles_RoleProperties",
                table: "UserRoles",
                columns: new[] { "RoleId", "PropertyId" },
                principalTable: "RoleProperties",
                principalColumns: new[] { "RoleId", "PropertyId" });
        }
    }
}
