/*
 * Links each EmployeeTypes row, optionally, to a SyncStates row. Up adds a nullable SyncStateId
 * column, indexes it, then adds the foreign key. Down removes these in the reverse order. The
 * column must exist before the index and key can refer to it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;


namespace Sky.WelleRio.Infrastructure.Migrations
{
#nullable disable
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241204095806_Sync2")]
    public partial class Sync2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable so existing rows simply get null and need no backfill when the column is
            // added.
            migrationBuilder.AddColumn<int>(
                name: "SyncStateId",
                table: "EmployeeTypes",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_SyncState",
                table: "EmployeeTypes",
                column: "SyncStateId");

            migrationBuilder.AddForeignKey(
                name: "FK_EmployeeTypes_SyncStates",
                table: "EmployeeTypes",
                column: "SyncStateId",
                principalTable: "SyncStates",
                principalColumn: "SyncStateId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped first, since the column cannot be removed while a key
            // still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_EmployeeTypes_SyncStates",
                table: "EmployeeTypes");

            migrationBuilder.DropIndex(
                name: "IX_SyncState",
                table: "EmployeeTypes");

            // Dropping the column discards every stored SyncStateId link.
            migrationBuilder.DropColumn(
                name: "SyncStateId",
                table: "EmployeeTypes");
        }
    }
}
