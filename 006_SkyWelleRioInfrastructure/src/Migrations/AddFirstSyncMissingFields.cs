/*
 * Adds sync tracking to the schema: six tables (Properties, Positions, Grades, Employees,
 * AdminUnits and AdminUnitLevels) each get a nullable SyncStateId column that points at a new
 * SyncStates lookup table, and Interfaces gets nullable start and end timestamps. Up builds this
 * in dependency order: columns first, then the lookup table, then an index on each new column,
 * then the foreign keys. It finishes by setting a static Migrator flag. Down undoes the schema
 * steps in the order that SQL Server constraints require.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.WelleRio.Infrastructure;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <summary>
    /// Ties this migration to DravelixDomainContext; it runs only for that context's migration
    /// history.
    /// </summary>
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241125103051_AddFirstSyncMissingFields")]
    public partial class AddFirstSyncMissingFields : Migration
    {
        /// <summary>
        /// EF Core calls Up to record schema operations on migrationBuilder, and the SQL is
        /// generated and run afterwards. The SyncStates table must exist before any AddForeignKey
        /// call that references it. Each SyncStateId column must exist before its index and its
        /// foreign key.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every added column is nullable, so existing rows receive null and no default value
            // is needed. For example, an Employees table with 500 rows ends up with 500 null
            // SyncStateId values.
            migrationBuilder.AddColumn<int>(
                name: "SyncStateId",
                table: "Properties",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SyncStateId",
                table: "Positions",
                type: "int",
                nullable: true);

            // Interfaces gets only these two timestamp columns. It gets no SyncStateId, index or
            // foreign key, which is why it appears only among the column steps in Down.
            migrationBuilder.AddColumn<DateTime>(
                name: "SyncEndedOn",
                table: "Interfaces",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "SyncStartedOn",
                table: "Interfaces",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SyncStateId",
                table: "Grades",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SyncStateId",
                table: "Employees",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SyncStateId",
                table: "AdminUnits",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SyncStateId",
                table: "AdminUnitLevels",
                type: "int",
                nullable: true);

            // SyncStateId is the key but has no identity option, so every row must be inserted
            // with an explicit id. SyncStateName is required and SyncStateNameAlternate may be
            // null, both up to 20 characters.
            migrationBuilder.CreateTable(
                name: "SyncStates",
                columns: table => new
                {
                    SyncStateId = table.Column<int>(type: "int", nullable: false),
                    SyncStateName = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    SyncStateNameAlternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    // SQL Server only lets a foreign key reference a primary key or unique column,
                    // so this key is what the six AddForeignKey calls below rely on.
                    table.PrimaryKey("PK_SyncStates", x => x.SyncStateId);
                });

            // All six indexes share the name IX_SyncState. SQL Server scopes index names to their
            // table, so each index is identified by the pair of name and table, both here and in
            // DropIndex.
            migrationBuilder.CreateIndex(
                name: "IX_SyncState",
                table: "Properties",
                column: "SyncStateId");

            migrationBuilder.CreateIndex(
                name: "IX_SyncState",
                table: "Positions",
                column: "SyncStateId");

            migrationBuilder.CreateIndex(
                name: "IX_SyncState",
                table: "Grades",
                column: "SyncStateId");

            migrationBuilder.CreateIndex(
                name: "IX_SyncState",
                table: "Employees",
                column: "SyncStateId");

            migrationBuilder.CreateIndex(
                name: "IX_SyncState",
                table: "AdminUnits",
                column: "SyncStateId");

            migrationBuilder.CreateIndex(
                name: "IX_SyncState",
                table: "AdminUnitLevels",
                column: "SyncStateId");

            // The new table is still empty when the foreign keys are added, but SQL Server does
            // not check a foreign key whose column is null. Because every existing row holds null,
            // each constraint can be created. With NoAction, deleting a SyncStates row that any of
            // the six tables still references is rejected.
            migrationBuilder.AddForeignKey(
                name: "FK_AdminUnitLevels_SyncStates",
                table: "AdminUnitLevels",
                column: "SyncStateId",
                principalTable: "SyncStates",
                principalColumn: "SyncStateId",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_AdminUnits_SyncStates",
                table: "AdminUnits",
                column: "SyncStateId",
                principalTable: "SyncStates",
                principalColumn: "SyncStateId",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Employees_SyncStates",
                table: "Employees",
                column: "SyncStateId",
                principalTable: "SyncStates",
                principalColumn: "SyncStateId",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Grades_SyncStates",
                table: "Grades",
                column: "SyncStateId",
                principalTable: "SyncStates",
                principalColumn: "SyncStateId",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Positions_SyncStates",
                table: "Positions",
                column: "SyncStateId",
                principalTable: "SyncStates",
                principalColumn: "SyncStateId",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_Properties_SyncStates",
                table: "Properties",
                column: "SyncStateId",
                principalTable: "SyncStates",
                principalColumn: "SyncStateId",
                onDelete: ReferentialAction.NoAction);

            // The flag is set while Up records its operations, which is before the recorded SQL
            // runs, and the assignment is a static one shared across the process. Down leaves the
            // flag unchanged.
            Migrator.RebuildAllSystemTables = true;
        }

        /// <summary>
        /// Down reverses Up in this order: foreign keys, then the lookup table, then indexes, then
        /// columns. Each step removes something that would otherwise block a later step.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_AdminUnitLevels_SyncStates",
                table: "AdminUnitLevels");

            migrationBuilder.DropForeignKey(
                name: "FK_AdminUnits_SyncStates",
                table: "AdminUnits");

            migrationBuilder.DropForeignKey(
                name: "FK_Employees_SyncStates",
                table: "Employees");

            migrationBuilder.DropForeignKey(
                name: "FK_Grades_SyncStates",
                table: "Grades");

            migrationBuilder.DropForeignKey(
                name: "FK_Positions_SyncStates",
                table: "Positions");

            migrationBuilder.DropForeignKey(
                name: "FK_Properties_SyncStates",
                table: "Properties");

            // SyncStates can be dropped only after all six foreign keys that reference it have
            // been removed above.
            migrationBuilder.DropTable(
                name: "SyncStates");

            // Each index is dropped before its column, because SQL Server refuses to drop a column
            // that an index still covers.
            migrationBuilder.DropIndex(
                name: "IX_SyncState",
                table: "Properties");

            migrationBuilder.DropIndex(
                name: "IX_SyncState",
                table: "Positions");

            migrationBuilder.DropIndex(
                name: "IX_SyncState",
                table: "Grades");

            migrationBuilder.DropIndex(
                name: "IX_SyncState",
                table: "Employees");

            migrationBuilder.DropIndex(
                name: "IX_SyncState",
                table: "AdminUnits");

            migrationBuilder.DropIndex(
                name: "IX_SyncState",
                table: "AdminUnitLevels");

            // By this point no constraint or index covers SyncStateId, so dropping the column
            // succeeds. Any values stored in it are lost.
            migrationBuilder.DropColumn(
                name: "SyncStateId",
                table: "Properties");

            migrationBuilder.DropColumn(
                name: "SyncStateId",
                table: "Positions");

            // The Interfaces timestamps have no dependent objects, so they are dropped directly.
            // Any recorded start and end times are discarded.
            migrationBuilder.DropColumn(
                name: "SyncEndedOn",
                table: "Interfaces");

            migrationBuilder.DropColumn(
                name: "SyncStartedOn",
                table: "Interfaces");

            migrationBuilder.DropColumn(
                name: "SyncStateId",
                table: "Grades");

            migrationBuilder.DropColumn(
                name: "SyncStateId",
                table: "Employees");

            migrationBuilder.DropColumn(
                name: "SyncStateId",
                table: "AdminUnits");

            // Dropping this last column returns the six tables and Interfaces to the shape they
            // had before Up ran.
            migrationBuilder.DropColumn(
                name: "SyncStateId",
                table: "AdminUnitLevels");
        }
    }
}
