/*
 * Entity Framework Core migration that changes the Interface-related tables. Up drops five foreign
 * keys, resizes two MappingCode columns, indexes Interfaces.ClusterId, and re-creates the five
 * keys with NoAction delete behaviour. It then adds a new key from Interfaces to Clusters and
 * shortens six index names. Down drops all six keys and the ClusterId index, restores the old
 * index names and column sizes, and re-creates the original five keys with Cascade delete. In both
 * directions the keys are dropped before the columns change and added back afterwards.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241113064138_FixInterfacesStructureBugs")]
    public partial class FixInterfacesStructureBugs : Migration
    {
        /// <summary>
        /// Applies the schema change; the steps run in the order written, so each key must be
        /// dropped before it is re-added under the same name.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A key's delete action cannot be changed in place, so each of these five keys is
            // dropped here and re-created below with NoAction.
            migrationBuilder.DropForeignKey(
                name: "FK_InterfaceAdminUnitMappings_AdminUnits",
                table: "InterfaceAdminUnitMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfaceGradeMappings_Grades",
                table: "InterfaceGradeMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfacePositionMappings_PositionStates",
                table: "InterfacePositionMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfacePositionMappings_Positions",
                table: "InterfacePositionMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfaceProperties_Interfaces",
                table: "InterfaceProperties");

            // Narrows InterfaceProperties.MappingCode from 80 to 10 characters and keeps it
            // nullable; on SQL Server the alter fails if any existing value is longer than 10
            // characters.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceProperties",
                type: "nvarchar(10)",
                maxLength: 10,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // Widens InterfaceAdminUnitMappings.MappingCode from 20 to 80 characters. Existing
            // values fit unchanged. No nullable argument is passed, so the column stays
            // non-nullable.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceAdminUnitMappings",
                type: "nvarchar(80)",
                maxLength: 80,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // Index on the column that the new FK_Interfaces_Clusters key uses, so joins and
            // checks on ClusterId do not need a table scan.
            migrationBuilder.CreateIndex(
                name: "IX_ClusterId",
                table: "Interfaces",
                column: "ClusterId");

            // With NoAction, deleting an AdminUnits row that still has mappings is rejected
            // instead of removing those mappings; the pair (PropertyId, AdminUnitId) must match
            // the principal key in the same order.
            migrationBuilder.AddForeignKey(
                name: "FK_InterfaceAdminUnitMappings_AdminUnits",
                table: "InterfaceAdminUnitMappings",
                columns: new[] { "PropertyId", "AdminUnitId" },
                principalTable: "AdminUnits",
                principalColumns: new[] { "PropertyId", "AdminUnitId" },
                onDelete: ReferentialAction.NoAction);

            // Same composite pattern keyed on (PropertyId, GradeId); a grade that is still mapped
            // can no longer be deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_InterfaceGradeMappings_Grades",
                table: "InterfaceGradeMappings",
                columns: new[] { "PropertyId", "GradeId" },
                principalTable: "Grades",
                principalColumns: new[] { "PropertyId", "GradeId" },
                onDelete: ReferentialAction.NoAction);

            // Single-column key, so a PositionStates row referenced by any position mapping blocks
            // its own deletion.
            migrationBuilder.AddForeignKey(
                name: "FK_InterfacePositionMappings_PositionStates",
                table: "InterfacePositionMappings",
                column: "PositionStateId",
                principalTable: "PositionStates",
                principalColumn: "PositionStateId",
                onDelete: ReferentialAction.NoAction);

            // Composite (PropertyId, PositionId) key into Positions, also switched from Cascade to
            // NoAction.
            migrationBuilder.AddForeignKey(
                name: "FK_InterfacePositionMappings_Positions",
                table: "InterfacePositionMappings",
                columns: new[] { "PropertyId", "PositionId" },
                principalTable: "Positions",
                principalColumns: new[] { "PropertyId", "PositionId" },
                onDelete: ReferentialAction.NoAction);

            // Deleting an Interfaces row now fails while InterfaceProperties rows still point at
            // it, so callers must delete the properties first.
            migrationBuilder.AddForeignKey(
                name: "FK_InterfaceProperties_Interfaces",
                table: "InterfaceProperties",
                column: "InterfaceId",
                principalTable: "Interfaces",
                principalColumn: "InterfaceId",
                onDelete: ReferentialAction.NoAction);

            // The only key that Up adds without first dropping it; Down drops it and does not
            // re-create it.
            migrationBuilder.AddForeignKey(
                name: "FK_Interfaces_Clusters",
                table: "Interfaces",
                column: "ClusterId",
                principalTable: "Clusters",
                principalColumn: "ClusterId",
                onDelete: ReferentialAction.NoAction);

            // Only the name changes, from the table-prefixed form to a shorter one; the indexed
            // columns stay the same.
            migrationBuilder.RenameIndex(
                name: "IX_Interfaces_InterfaceTypeId",
                newName: "IX_InterfaceTypeId",
                table: "Interfaces");

            migrationBuilder.RenameIndex(
                name: "IX_InterfaceProperties_PropertyId",
                newName: "IX_PropertyId",
                table: "InterfaceProperties");

            migrationBuilder.RenameIndex(
                name: "IX_InterfacePositionMappings_PositionStateId",
                newName: "IX_PositionStateId",
                table: "InterfacePositionMappings");

            // The composite (PropertyId, PositionId) index becomes simply IX_Position, so the new
            // name no longer lists its columns.
            migrationBuilder.RenameIndex(
                name: "IX_InterfacePositionMappings_PropertyId_PositionId",
                newName: "IX_Position",
                table: "InterfacePositionMappings");

            // The (PropertyId, GradeId) index is renamed IX_GradeId, even though it also covers
            // PropertyId.
            migrationBuilder.RenameIndex(
                name: "IX_InterfaceGradeMappings_PropertyId_GradeId",
                newName: "IX_GradeId",
                table: "InterfaceGradeMappings");

            // Last rename, again dropping the table and PropertyId parts of the name.
            migrationBuilder.RenameIndex(
                name: "IX_InterfaceAdminUnitMappings_PropertyId_AdminUnitId",
                newName: "IX_AdminUnitId",
                table: "InterfaceAdminUnitMappings");
        }

        /// <summary>
        /// Reverts Up: the dropped keys, removed index, restored names and sizes, and re-created
        /// keys mirror Up's steps with the old values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the NoAction versions first, so that the Cascade versions can be added under
            // the same names at the end.
            migrationBuilder.DropForeignKey(
                name: "FK_InterfaceAdminUnitMappings_AdminUnits",
                table: "InterfaceAdminUnitMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfaceGradeMappings_Grades",
                table: "InterfaceGradeMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfacePositionMappings_PositionStates",
                table: "InterfacePositionMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfacePositionMappings_Positions",
                table: "InterfacePositionMappings");

            migrationBuilder.DropForeignKey(
                name: "FK_InterfaceProperties_Interfaces",
                table: "InterfaceProperties");

            // Removed for good, and before its supporting index is dropped just below.
            migrationBuilder.DropForeignKey(
                name: "FK_Interfaces_Clusters",
                table: "Interfaces");

            migrationBuilder.DropIndex(
                name: "IX_ClusterId",
                table: "Interfaces");

            // Each rename swaps the name and newName used in Up, so applying both directions
            // leaves the names unchanged.
            migrationBuilder.RenameIndex(
                name: "IX_InterfaceTypeId",
                newName: "IX_Interfaces_InterfaceTypeId",
                table: "Interfaces");

            migrationBuilder.RenameIndex(
                name: "IX_PropertyId",
                newName: "IX_InterfaceProperties_PropertyId",
                table: "InterfaceProperties");

            migrationBuilder.RenameIndex(
                name: "IX_PositionStateId",
                newName: "IX_InterfacePositionMappings_PositionStateId",
                table: "InterfacePositionMappings");

            migrationBuilder.RenameIndex(
                name: "IX_Position",
                newName: "IX_InterfacePositionMappings_PropertyId_PositionId",
                table: "InterfacePositionMappings");

            migrationBuilder.RenameIndex(
                name: "IX_GradeId",
                newName: "IX_InterfaceGradeMappings_PropertyId_GradeId",
                table: "InterfaceGradeMappings");

            migrationBuilder.RenameIndex(
                name: "IX_AdminUnitId",
                newName: "IX_InterfaceAdminUnitMappings_PropertyId_AdminUnitId",
                table: "InterfaceAdminUnitMappings");

            // Widens InterfaceProperties.MappingCode back to 80 characters; values shortened while
            // Up was in effect are not restored.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceProperties",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(10)",
                oldMaxLength: 10,
                oldNullable: true);

            // Narrows InterfaceAdminUnitMappings.MappingCode from 80 back to 20 characters; the
            // alter fails if any stored value is longer than 20.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceAdminUnitMappings",
                type: "nvarchar(20)",
                maxLength: 20,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // Cascade returns: deleting an AdminUnits row also deletes its mapping rows.
            migrationBuilder.AddForeignKey(
                name: "FK_InterfaceAdminUnitMappings_AdminUnits",
                table: "InterfaceAdminUnitMappings",
                columns: new[] { "PropertyId", "AdminUnitId" },
                principalTable: "AdminUnits",
                principalColumns: new[] { "PropertyId", "AdminUnitId" },
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_InterfaceGradeMappings_Grades",
                table: "InterfaceGradeMappings",
                columns: new[] { "PropertyId", "GradeId" },
                principalTable: "Grades",
                principalColumns: new[] { "PropertyId", "GradeId" },
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_InterfacePositionMappings_PositionStates",
                table: "InterfacePositionMappings",
                column: "PositionStateId",
                principalTable: "PositionStates",
                principalColumn: "PositionStateId",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_InterfacePositionMappings_Positions",
                table: "InterfacePositionMappings",
                columns: new[] { "PropertyId", "PositionId" },
                principalTable: "Positions",
                principalColumns: new[] { "PropertyId", "PositionId" },
                onDelete: ReferentialAction.Cascade);

            // Deleting an interface again removes its InterfaceProperties rows automatically.
            migrationBuilder.AddForeignKey(
                name: "FK_InterfaceProperties_Interfaces",
                table: "InterfaceProperties",
                column: "InterfaceId",
                principalTable: "Interfaces",
                principalColumn: "InterfaceId",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
