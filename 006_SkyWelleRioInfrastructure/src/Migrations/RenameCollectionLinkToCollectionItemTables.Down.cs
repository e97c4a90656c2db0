using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class RenameCollectionLinkToCollectionItemTables : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down rebuilds the link tables with the same columns, keys and references as the item
            // tables, so every copied row fits.
            migrationBuilder.CreateTable(
                name: "GradeCollectionLinks",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    GradeId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_GradeCollectionLinks", x => new { x.PropertyId, x.CollectionId, x.GradeId });
                    table.ForeignKey(
                        name: "FK_GradeCollectionLinks_GradeCollections",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "GradeCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Cascade);
                    // Without an onDelete argument the reference uses NoAction, so a grade with
                    // link rows cannot be deleted.
                    table.ForeignKey(
                        name: "FK_GradeCollectionLinks_Grades",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" });
                });

            migrationBuilder.CreateTable(
                name: "PositionCollectionLinks",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    PositionId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PositionCollectionLinks", x => new { x.PropertyId, x.CollectionId, x.PositionId });
                    table.ForeignKey(
                        name: "FK_PositionCollectionLinks_PositionCollections",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "PositionCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Cascade);
                    // Position deletion likewise stays NoAction here.
                    table.ForeignKey(
                        name: "FK_PositionCollectionLinks_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" });
                });

            // Index names only need to be unique within a table, so IX_Grade can exist on both
            // tables while the rows are copied.
            migrationBuilder.CreateIndex(
                name: "IX_Grade",
                table: "GradeCollectionLinks",
                columns: new[] { "PropertyId", "GradeId" });

            migrationBuilder.CreateIndex(
                name: "IX_Position",
                table: "PositionCollectionLinks",
                columns: new[] { "PropertyId", "PositionId" });

            // Rows are copied before the item tables are dropped. Reversing this order would lose
            // every membership row.
            migrationBuilder.Sql("INSERT INTO GradeCollectionLinks (PropertyId, CollectionId, GradeId) SELECT PropertyId, CollectionId, GradeId FROM GradeCollectionItems");

            migrationBuilder.Sql("INSERT INTO PositionCollectionLinks (PropertyId, CollectionId, PositionId) SELECT PropertyId, CollectionId, PositionId FROM PositionCollectionItems");

            // Dropping a table also drops its keys, references and indexes.
            migrationBuilder.DropTable(
                name: "GradeCollectionItems");

            migrationBuilder.DropTable(
                name: "PositionCollectionItems");
        }
    }
}
