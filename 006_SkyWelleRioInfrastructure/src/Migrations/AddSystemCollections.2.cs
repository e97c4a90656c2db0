/*
 * Adds a MySQL join table, using the utf8mb4 character set, that links grades to system
 * collections within one property. Each row must match an existing grade and an existing
 * collection. Deleting a grade removes its links, while a collection cannot be deleted while links
 * to it remain.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Pomelo.EntityFrameworkCore.MySql.Metadata;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240818092737_AddSystemCollections")]
    public partial class AddSystemCollections : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "SystemCollectionGrades",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    GradeId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key spans all three columns, so a grade appears at most once per
                    // collection per property; inserting (1, 5, 9) twice fails.
                    table.PrimaryKey("PK_SystemCollectionGrades", x => new { x.PropertyId, x.CollectionId, x.GradeId });
                    // PropertyId is shared by both foreign keys, so a linked grade and collection
                    // must belong to the same property.
                    table.ForeignKey(
                        name: "FK_SystemCollectionGrades_Grades",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" },
                        onDelete: ReferentialAction.Cascade);
                    // Restrict makes the database refuse to delete a collection while rows here
                    // still reference it, so remove these rows first.
                    table.ForeignKey(
                        name: "FK_SystemCollectionGrades_SystemCollections",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "SystemCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
