using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241203095650_RenameAppriaserRules")]
    public partial class RenameAppriaserRules : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is dropped and re-added around the rename because renaming a table leaves
            // its primary key constraint under the old name.
            migrationBuilder.DropPrimaryKey(
                name: "PK_AppraiserRules",
                table: "AppraiserRules");

            migrationBuilder.RenameTable(
                name: "AppraiserRules",
                newName: "AppraisalRules");

            // The key columns stay PropertyId and RuleId, so existing rows cannot violate it.
            migrationBuilder.AddPrimaryKey(
                name: "PK_AppraisalRules",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "RuleId" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses Up step by step, restoring the old table and key names.
            migrationBuilder.DropPrimaryKey(
                name: "PK_AppraisalRules",
                table: "AppraisalRules");

            migrationBuilder.RenameTable(
                name: "AppraisalRules",
                newName: "AppraiserRules");

            migrationBuilder.AddPrimaryKey(
                name: "PK_AppraiserRules",
                table: "AppraiserRules",
                columns: new[] { "PropertyId", "RuleId" });
        }
    }
}
