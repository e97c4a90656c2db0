/*
 * Replaces the GradeCollectionLinks and PositionCollectionLinks tables with GradeCollectionItems
 * and PositionCollectionItems, which have the same three int columns. Up creates both new tables
 * with their keys and indexes, copies every row across with INSERT…SELECT, then drops the old
 * tables. The copies must run before the drops, or the rows are lost.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

public partial class RenameCollectionLinkToCollectionItemTables : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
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
                // The composite key makes each grade appear at most once per collection within a
                // property, so duplicate rows in the old table would make the later INSERT fail.
                table.PrimaryKey("PK_GradeCollectionItems", x => new { x.PropertyId, x.CollectionId, x.GradeId });
                // Deleting a grade collection deletes its items along with it.
                table.ForeignKey(
                    name: "FK_GradeCollectionItems_GradeCollections",
                    columns: x => new { x.PropertyId, x.CollectionId },
                    principalTable: "GradeCollections",
                    principalColumns: new[] { "PropertyId", "CollectionId" },
                    onDelete: ReferentialAction.Cascade);
                // With NoAction, a grade that any item still references cannot be deleted; its
                // items are not removed with it.
                table.ForeignKey(
                    name: "FK_GradeCollectionItems_Grades",
                    columns: x => new { x.PropertyId, x.GradeId },
                    principalTable: "Grades",
                    principalColumns: new[] { "PropertyId", "GradeId" },
                    onDelete: ReferentialAction.NoAction);
            });

        // Has the same shape as the grade table, with positions in place of grades.
        migrationBuilder.CreateTable(
            name: "PositionCollectionItems",
            columns: table => new
            {
                PropertyId = table.Column<int>(type: "int", nullable: false),
                CollectionId = table.Column<int>(type: "int", nullable: false),
                PositionId = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                // Duplicate old rows would fail the insert here, just as for grades.
                table.PrimaryKey("PK_PositionCollectionItems", x => new { x.PropertyId, x.CollectionId, x.PositionId });
                table.ForeignKey(
                    name: "FK_PositionCollectionItems_PositionCollections",
                    columns: x => new { x.PropertyId, x.CollectionId },
                    principalTable: "PositionCollections",
                    principalColumns: new[] { "PropertyId", "CollectionId" },
                    onDelete: ReferentialAction.Cascade);
                // No onDelete is given, so the method's default of NoAction applies rather than
                // cascade.
                table.ForeignKey(
                    name: "FK_PositionCollectionItems_Positions",
                    columns: x => new { x.PropertyId, x.PositionId },
                    principalTable: "Positions",
                    principalColumns: new[] { "PropertyId", "PositionId" });
            });

        // The primary key leads with CollectionId after PropertyId, so it cannot serve lookups by
        // grade; this index covers the grade foreign key.
        migrationBuilder.CreateIndex(
            name: "IX_Grade",
            table: "GradeCollectionItems",
            columns: new[] { "PropertyId", "GradeId" });

        migrationBuilder.CreateIndex(
            name: "IX_Position",
            table: "PositionCollectionItems",
            columns: new[] { "PropertyId", "PositionId" });

        // The rows move over before the link tables are dropped.
        migrationBuilder.Sql("INSERT INTO GradeCollectionItems (PropertyId, CollectionId, GradeId) SELECT PropertyId, CollectionId, GradeId FROM GradeCollectionLinks");

        // Any copied row without a matching collection or position breaks a foreign key and fails
        // the migration.
        migrationBuilder.Sql("INSERT INTO PositionCollectionItems (PropertyId, CollectionId, PositionId) SELECT PropertyId, CollectionId, PositionId FROM PositionCollectionLinks");

        // The drops come last, after both copies have succeeded.
        migrationBuilder.DropTable(
            name: "GradeCollectionLinks");

        migrationBuilder.DropTable(
            name: "PositionCollectionLinks");
    }
}
