/*
 * Adds two MySQL tables with the utf8mb4 character set. One links positions to collections and the
 * other holds system collections with a type. Every key starts with PropertyId, so rows are scoped
 * to a property. Up only adds foreign keys to the PositionCollections, Positions, Properties and
 * SystemCollectionTypes tables, so those tables must already exist when it runs.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240827131304_ReviseCollections")]
    public partial class ReviseCollections : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "PositionCollectionLinks",
                columns: table => new
                {
                    PropertyId = table.Column<uint>(type: "int unsigned", nullable: false),
                    CollectionId = table.Column<uint>(type: "int unsigned", nullable: false),
                    PositionId = table.Column<uint>(type: "int unsigned", nullable: false)
                },
                constraints: table =>
                {
                    // The three-part key lets a position appear in a given collection of a
                    // property only once, so a duplicate link is rejected.
                    table.PrimaryKey("PK_PositionCollectionLinks", x => new { x.PropertyId, x.CollectionId, x.PositionId });
                    // Cascade means deleting a collection row also deletes its link rows.
                    table.ForeignKey(
                        name: "FK_PositionCollectionLinks_PositionCollections",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "PositionCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Cascade);
                    // Both foreign keys use the same PropertyId column, so a link can only join a
                    // collection and a position of the same property. No delete action is set
                    // here, so deleting a position is not cascaded to its links.
                    table.ForeignKey(
                        name: "FK_PositionCollectionLinks_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" });
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "SystemCollections",
                columns: table => new
                {
                    PropertyId = table.Column<uint>(type: "int unsigned", nullable: false),
                    CollectionId = table.Column<uint>(type: "int unsigned", nullable: false),
                    CollectionTypeID = table.Column<uint>(type: "int unsigned", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by property and collection id, so each collection id is unique only
                    // within one property.
                    table.PrimaryKey("PK_SystemCollections", x => new { x.PropertyId, x.CollectionId });
                    table.ForeignKey(
                        name: "FK_SystemCollections_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                    // CollectionTypeID must match an existing row in SystemCollectionTypes.
                    table.ForeignKey(
                        name: "FK_SystemCollections_SystemCollectionTypes",
                        column: x => x.CollectionTypeID,
                        principalTable: "SystemCollectionTypes",
                        principalColumn: "CollectionTypeID");
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
