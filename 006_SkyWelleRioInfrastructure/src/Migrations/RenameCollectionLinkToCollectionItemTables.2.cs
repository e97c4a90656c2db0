using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Sky.WelleRio.Infrastructure.Data.DravelixDomainContext))]
[Migration("20240829111655_RenameCollectionLinkToCollectionItemTables")]
public partial class RenameCollectionLinkToCollectionItemTables : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Only Up is shown, so this migration defines no step that removes this table.
        migrationBuilder.CreateTable(
            name: "GradeCollectionItems",
            columns: table => new
            {
                PropertyId = table.Column<int>(type: "int", nullable: false),
                CollectionId = table.Column<int>(type: "int", nullable: false),
                GradeId = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                // The composite key allows each grade to appear only once per collection within a
                // property. Inserting a duplicate fails.
                table.PrimaryKey("PK_GradeCollectionItems", x => new { x.PropertyId, x.CollectionId, x.GradeId });
                // Deleting a collection deletes all of its item rows.
                table.ForeignKey(
                    name: "FK_GradeCollectionItems_GradeCollections",
                    columns: x => new { x.PropertyId, x.CollectionId },
                    principalTable: "GradeCollections",
                    principalColumns: new[] { "PropertyId", "CollectionId" },
                    onDelete: ReferentialAction.Cascade);
                // Grade deletion uses NoAction, so deleting a grade that still has item rows fails
                // instead of removing them. Remove its rows first. Using Cascade here as well
                // could give SQL Server multiple cascade paths, since both keys share PropertyId.
                table.ForeignKey(
                    name: "FK_GradeCollectionItems_Grades",
                    columns: x => new { x.PropertyId, x.GradeId },
                    principalTable: "Grades",
                    principalColumns: new[] { "PropertyId", "GradeId" },
                    onDelete: ReferentialAction.NoAction);
            });
    }
}
