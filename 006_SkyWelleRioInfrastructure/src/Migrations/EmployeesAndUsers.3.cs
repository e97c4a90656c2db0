/*
 * Puts integrity rules on the RoleProperties and Users tables: Up adds their primary keys, an
 * index on RoleProperties.PropertyId and the foreign keys that tie both tables to their lookup and
 * parent tables. Down removes the same named objects by name, so the names here must match the
 * ones Up creates. Up adds each table's primary key before that table's foreign keys. Down drops
 * the RoleProperties foreign keys before that table's index and key.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class EmployeesAndUsers : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The composite key allows each role and property pair only once, and its index is
            // ordered by RoleId first.
            migrationBuilder.AddPrimaryKey(
                name: "PK_RoleProperties",
                table: "RoleProperties",
                columns: new[] { "RoleId", "PropertyId" });

            // The primary key index leads with RoleId, so searches on PropertyId alone need this
            // separate index, for example the checks behind FK_RoleProperties_Properties.
            migrationBuilder.CreateIndex(
                name: "IX_RoleProperties_PropertyId",
                table: "RoleProperties",
                column: "PropertyId");

            // With no onDelete argument the action defaults to NoAction, so deleting a Property
            // that RoleProperties rows still reference fails instead of cascading.
            migrationBuilder.AddForeignKey(
                name: "FK_RoleProperties_Properties",
                table: "RoleProperties",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "PropertyId");

            migrationBuilder.AddForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties",
                column: "RoleId",
                principalTable: "Roles",
                principalColumn: "RoleId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_Users",
                table: "Users",
                column: "UserId");

            migrationBuilder.AddForeignKey(
                name: "FK_Users_Clusters",
                table: "Users",
                column: "ClusterId",
                principalTable: "Clusters",
                principalColumn: "ClusterId");

            // Columns pair up by position: EmployeePropertyId matches PropertyId and
            // EmployeeNumber matches EmployeeNumber, so a user links to one employee within one
            // property.
            migrationBuilder.AddForeignKey(
                name: "FK_Users_Employees",
                table: "Users",
                columns: new[] { "EmployeePropertyId", "EmployeeNumber" },
                principalTable: "Employees",
                principalColumns: new[] { "PropertyId", "EmployeeNumber" });

            // The principal column is spelled ScopeID, and it must match the actual column name in
            // UserScopes.
            migrationBuilder.AddForeignKey(
                name: "FK_Users_UserScopes",
                table: "Users",
                column: "UserScopeId",
                principalTable: "UserScopes",
                principalColumn: "ScopeID");

            migrationBuilder.AddForeignKey(
                name: "FK_Users_UserTypes",
                table: "Users",
                column: "UserTypeId",
                principalTable: "UserTypes",
                principalColumn: "UserTypeId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key on PropertyId goes before its supporting index so no constraint
            // still uses that index when it is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_RoleProperties_Properties",
                table: "RoleProperties");

            migrationBuilder.DropForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties");

            migrationBuilder.DropIndex(
                name: "IX_RoleProperties_PropertyId",
                table: "RoleProperties");

            migrationBuilder.DropPrimaryKey(
                name: "PK_RoleProperties",
                table: "RoleProperties");

            migrationBuilder.DropPrimaryKey(
                name: "PK_Users",
                table: "Users");

            // Every Users foreign key points at another table, so dropping PK_Users first does not
            // conflict with these constraints.
            migrationBuilder.DropForeignKey(
                name: "FK_Users_Clusters",
                table: "Users");

            migrationBuilder.DropForeignKey(
                name: "FK_Users_Employees",
                table: "Users");

            migrationBuilder.DropForeignKey(
                name: "FK_Users_UserScopes",
                table: "Users");

            migrationBuilder.DropForeignKey(
                name: "FK_Users_UserTypes",
                table: "Users");
        }
    }
}
