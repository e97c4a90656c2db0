/*
 * Entity Framework Core migration that renames one column on AppraisalSections and one index on
 * AppraisalRequests, with Down reversing both renames.
 */
using Microsoft.EntityFrameworkCore.Migrations;


namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class ReviseApprisalIndexs : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
          	// Renaming rather than dropping and re-adding the column keeps its existing values.
          	migrationBuilder.RenameColumn(
                name: "ModifiedOn",
                table: "AppraisalSections",
                newName: "LastModifiedOn");

            // Only the index name changes; the columns it covers stay as they were.
            migrationBuilder.RenameIndex(
                name: "IX_RequestByUser",
                newName: "IX_RequestedByUser",
                table: "AppraisalRequests");
        
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
          	// Mirrors Up with the names swapped, so a rollback restores the earlier column and
          	// index names.
          	migrationBuilder.RenameColumn(
                name: "LastModifiedOn",
                table: "AppraisalSections",
                newName: "ModifiedOn");

            migrationBuilder.RenameIndex(
                name: "IX_RequestedByUser",
                newName: "IX_RequestByUser",
                table: "AppraisalRequests");
        }
    }
}
