/*
 * Adds named, typed collections of grades and positions, each scoped to one property, and lets
 * competency rules point at one grade collection and one position collection. Up renames four
 * existing CompetencyRules indexes and adds the two nullable link columns. It then creates the
 * type lookup, the collections and the two membership tables in dependency order, and last adds
 * indexes and the rule foreign keys. Down undoes these steps in roughly reverse order, so each
 * constraint is dropped before the object it depends on.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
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
            // These four renames change only index names, not their columns. Down restores the
            // plural names.
            migrationBuilder.RenameIndex(
                name: "IX_PositionStates",
                newName: "IX_PositionState",
                table: "CompetencyRules");

            migrationBuilder.RenameIndex(
                name: "IX_Positions",
                newName: "IX_Position",
                table: "CompetencyRules");

            migrationBuilder.RenameIndex(
                name: "IX_Grades",
                newName: "IX_Grade",
                table: "CompetencyRules");

            migrationBuilder.RenameIndex(
                name: "IX_AdminUnits",
                newName: "IX_AdminUnit",
                table: "CompetencyRules");

            // Both link columns are nullable, so existing rules get NULL and need no backfill. A
            // NULL in either composite key below leaves that foreign key unchecked for the row.
            migrationBuilder.AddColumn<int>(
                name: "GradeCollectionId",
                table: "CompetencyRules",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "PositionCollectionId",
                table: "CompetencyRules",
                type: "int",
                nullable: true);

            // No identity annotation is declared on CollectionTypeID, so each type's id must be
            // supplied on insert.
            migrationBuilder.CreateTable(
                name: "SystemCollectionTypes",
                columns: table => new
                {
                    CollectionTypeID = table.Column<int>(type: "int", nullable: false),
                    CollectionTypeName = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    CollectionTypeNameAlternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SystemCollectionTypes", x => x.CollectionTypeID);
                });

            // The key is (PropertyId, CollectionId), so collection ids are unique only within a
            // property: collection 1 may exist for property 7 and for property 8. CollectionId has
            // no identity annotation either.
            migrationBuilder.CreateTable(
                name: "SystemCollections",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    CollectionName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    CollectionNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    CollectionTypeID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SystemCollections", x => new { x.PropertyId, x.CollectionId });
                    // Deleting a type cascades to its collections and from there to their
                    // membership rows. It still fails if any competency rule references one of
                    // those collections, because the rule foreign keys below use the default no
                    // action.
                    table.ForeignKey(
                        name: "FK_SystemCollections_SystemCollectionType",
                        column: x => x.CollectionTypeID,
                        principalTable: "SystemCollectionTypes",
                        principalColumn: "CollectionTypeID",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so a property cannot be deleted while it still owns
                    // collections.
                    table.ForeignKey(
                        name: "FK_SystemCollections_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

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
                    // With the three-part key, a grade can appear at most once in a given
                    // collection.
                    table.PrimaryKey("PK_SystemCollectionGrades", x => new { x.PropertyId, x.CollectionId, x.GradeId });
                    // Removing a collection removes its grade membership rows with it.
                    table.ForeignKey(
                        name: "FK_SystemCollectionGrades_CollectionId",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "SystemCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Cascade);
                    // PropertyId is shared by both foreign keys. A grade can therefore join only
                    // collections of its own property. For example, (7, 3, 12) requires both
                    // collection (7, 3) and grade (7, 12). Restrict blocks deleting a grade while
                    // any collection lists it.
                    table.ForeignKey(
                        name: "FK_SystemCollectionGrades_Grade",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" },
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "SystemCollectionPositions",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    PositionId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Positions follow the same rules as grades: each position appears at most
                    // once per collection, and it must belong to the collection's property.
                    table.PrimaryKey("PK_SystemCollectionPositions", x => new { x.PropertyId, x.CollectionId, x.PositionId });
                    table.ForeignKey(
                        name: "FK_SystemCollectionPositions_SystemCollections",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "SystemCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Cascade);
                    // Restrict blocks deleting a position while any collection lists it.
                    table.ForeignKey(
                        name: "FK_SystemCollectionGrades_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" },
                        onDelete: ReferentialAction.Restrict);
                });

            // Both indexes lead with PropertyId, matching the column pairs of the rule foreign
            // keys added at the end of Up.
            migrationBuilder.CreateIndex(
                name: "IX_GradeSystemCollection",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "GradeCollectionId" });

            migrationBuilder.CreateIndex(
                name: "IX_PositionSystemCollection",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "PositionCollectionId" });

            // The primary key puts CollectionId second, so it cannot serve a lookup by grade
            // alone. This index supports the restrict check when a grade is deleted. The name
            // matches a CompetencyRules index, which is allowed because index names need only be
            // unique per table.
            migrationBuilder.CreateIndex(
                name: "IX_Grade",
                table: "SystemCollectionGrades",
                columns: new[] { "PropertyId", "GradeId" });

            // This index serves the same restrict check for position deletes.
            migrationBuilder.CreateIndex(
                name: "IX_Position",
                table: "SystemCollectionPositions",
                columns: new[] { "PropertyId", "PositionId" });

            // Lets the cascade from SystemCollectionTypes find dependent collections without a
            // scan.
            migrationBuilder.CreateIndex(
                name: "IX_SystemCollectionType",
                table: "SystemCollections",
                column: "CollectionTypeID");

            // These keys are added only after SystemCollections exists, since they reference it.
            // Through the shared PropertyId, a rule can link only to collections of its own
            // property.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyRules_GradeSystemCollections",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "GradeCollectionId" },
                principalTable: "SystemCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });

            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyRules_PositionSystemCollections",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "PositionCollectionId" },
                principalTable: "SystemCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The rule foreign keys must be dropped first; otherwise dropping SystemCollections
            // would fail while CompetencyRules still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyRules_GradeSystemCollections",
                table: "CompetencyRules");

            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyRules_PositionSystemCollections",
                table: "CompetencyRules");

            // Membership tables go before SystemCollections, and SystemCollections goes before the
            // types it references. Their own indexes and foreign keys are dropped with them.
            migrationBuilder.DropTable(
                name: "SystemCollectionGrades");

            migrationBuilder.DropTable(
                name: "SystemCollectionPositions");

            migrationBuilder.DropTable(
                name: "SystemCollections");

            migrationBuilder.DropTable(
                name: "SystemCollectionTypes");

            // The indexes are dropped before the columns they cover are removed.
            migrationBuilder.DropIndex(
                name: "IX_GradeSystemCollection",
                table: "CompetencyRules");

            migrationBuilder.DropIndex(
                name: "IX_PositionSystemCollection",
                table: "CompetencyRules");

            // Dropping the link columns discards any collection assignments stored on rules.
            migrationBuilder.DropColumn(
                name: "GradeCollectionId",
                table: "CompetencyRules");

            migrationBuilder.DropColumn(
                name: "PositionCollectionId",
                table: "CompetencyRules");

            // This restores the names that Up changed at its start, leaving the four original
            // indexes as they were.
            migrationBuilder.RenameIndex(
                name: "IX_PositionState",
                newName: "IX_PositionStates",
                table: "CompetencyRules");

            migrationBuilder.RenameIndex(
                name: "IX_Position",
                newName: "IX_Positions",
                table: "CompetencyRules");

            migrationBuilder.RenameIndex(
                name: "IX_Grade",
                newName: "IX_Grades",
                table: "CompetencyRules");

            migrationBuilder.RenameIndex(
                name: "IX_AdminUnit",
                newName: "IX_AdminUnits",
                table: "CompetencyRules");
        }
    }
}
