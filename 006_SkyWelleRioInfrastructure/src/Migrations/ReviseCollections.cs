/*
 * Moves competency rules from one shared collections table, where a type id marked each row as a
 * grade or position collection, to separate grade and position collection tables, each with its
 * own membership table. Up drops the old CompetencyRules foreign keys and the old tables, renames
 * two CompetencyRules indexes, and builds the new tables. It then points the CompetencyRules keys
 * at the new tables. Down does the same in reverse and rebuilds the old schema. No statement
 * copies rows between the old and new tables, so each direction starts its new tables empty.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class ReviseCollections : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The CompetencyRules keys that reference SystemCollections are dropped first, because
            // SQL Server refuses to drop a table that another table's foreign key still
            // references.
            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyRules_GradeSystemCollections",
                table: "CompetencyRules");

            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyRules_PositionSystemCollections",
                table: "CompetencyRules");

            // The two membership tables go before SystemCollections, since their keys reference
            // it, and SystemCollections goes before SystemCollectionTypes for the same reason.
            migrationBuilder.DropTable(
                name: "SystemCollectionGrades");

            migrationBuilder.DropTable(
                name: "SystemCollectionPositions");

            migrationBuilder.DropTable(
                name: "SystemCollections");

            migrationBuilder.DropTable(
                name: "SystemCollectionTypes");

            // Only the index name changes; its columns on CompetencyRules stay as they were, so
            // only the name follows the new table naming.
            migrationBuilder.RenameIndex(
                name: "IX_PositionSystemCollection",
                table: "CompetencyRules",
                newName: "IX_PositionCollection");

            migrationBuilder.RenameIndex(
                name: "IX_GradeSystemCollection",
                table: "CompetencyRules",
                newName: "IX_GradeCollection");

            // Each collection belongs to one property, and its CollectionId is unique only within
            // that property.
            migrationBuilder.CreateTable(
                name: "GradeCollections",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    CollectionName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    CollectionNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key leads with PropertyId, so property 3 and property 4 may
                    // both have a collection 7 without a clash.
                    table.PrimaryKey("PK_GradeCollections", x => new { x.PropertyId, x.CollectionId });
                    // No onDelete is given, so the migration default of no action applies, and a
                    // property that still owns grade collections cannot be deleted.
                    table.ForeignKey(
                        name: "FK_GradeCollections_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

            // Built with the same columns, lengths and keys as GradeCollections, but kept in its
            // own table so a position rule can only reference a position collection.
            migrationBuilder.CreateTable(
                name: "PositionCollections",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    CollectionName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    CollectionNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PositionCollections", x => new { x.PropertyId, x.CollectionId });
                    table.ForeignKey(
                        name: "FK_PositionCollections_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

            // Each row puts one grade into one collection of the same property.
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
                    // With all three columns in the key, the same grade cannot be added twice to
                    // one collection.
                    table.PrimaryKey("PK_GradeCollectionLinks", x => new { x.PropertyId, x.CollectionId, x.GradeId });
                    // Deleting a collection removes its membership rows through this cascade, so
                    // no links are left pointing at it.
                    table.ForeignKey(
                        name: "FK_GradeCollectionLinks_GradeCollections",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "GradeCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Cascade);
                    // PropertyId is shared with the collection key, so a link can only join a
                    // grade and a collection of the same property. No cascade is set here, so a
                    // grade that is still linked blocks its own deletion.
                    table.ForeignKey(
                        name: "FK_GradeCollectionLinks_Grades",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" });
                });

            // Mirrors GradeCollectionLinks for positions: the key blocks duplicates, deleting a
            // collection cascades to its links, and a linked position cannot be deleted.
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
                    table.ForeignKey(
                        name: "FK_PositionCollectionLinks_Positions",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" });
                });

            // The primary key puts CollectionId second, so it cannot serve lookups by grade; this
            // index serves lookups from a grade to its collections and also backs the Grades
            // foreign key.
            migrationBuilder.CreateIndex(
                name: "IX_Grade",
                table: "GradeCollectionLinks",
                columns: new[] { "PropertyId", "GradeId" });

            migrationBuilder.CreateIndex(
                name: "IX_Position",
                table: "PositionCollectionLinks",
                columns: new[] { "PropertyId", "PositionId" });

            // Created after GradeCollections exists. For example, a rule with PropertyId 3 and
            // GradeCollectionId 7 needs a GradeCollections row (3, 7). Because the new table
            // starts empty, any non-null pair already in CompetencyRules makes this statement
            // fail.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyRules_GradeCollections",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "GradeCollectionId" },
                principalTable: "GradeCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });

            // Same rule as the grade key, but the pair is checked against PositionCollections
            // instead.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyRules_PositionCollections",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "PositionCollectionId" },
                principalTable: "PositionCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down starts by releasing CompetencyRules from the new tables, so those tables can
            // then be dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyRules_GradeCollections",
                table: "CompetencyRules");

            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyRules_PositionCollections",
                table: "CompetencyRules");

            // Link tables are dropped before their parent collection tables, because their keys
            // reference those parents.
            migrationBuilder.DropTable(
                name: "GradeCollectionLinks");

            migrationBuilder.DropTable(
                name: "PositionCollectionLinks");

            // Dropping the collection tables discards their rows; Down restores the old structure
            // but none of that data.
            migrationBuilder.DropTable(
                name: "GradeCollections");

            migrationBuilder.DropTable(
                name: "PositionCollections");

            // Gives the CompetencyRules indexes their earlier names again; their columns are
            // unchanged.
            migrationBuilder.RenameIndex(
                name: "IX_PositionCollection",
                table: "CompetencyRules",
                newName: "IX_PositionSystemCollection");

            migrationBuilder.RenameIndex(
                name: "IX_GradeCollection",
                table: "CompetencyRules",
                newName: "IX_GradeSystemCollection");

            // Created first because SystemCollections references it; the table comes back empty,
            // with none of the type rows it held before.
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

            // One table holds both grade and position collections, told apart only by
            // CollectionTypeID.
            migrationBuilder.CreateTable(
                name: "SystemCollections",
                columns: table => new
                {
                    CollectionId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    CollectionName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    CollectionNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    CollectionTypeID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // CollectionId is declared before PropertyId, but the key still puts
                    // PropertyId first, which is what the later composite foreign keys depend on.
                    table.PrimaryKey("PK_SystemCollections", x => new { x.PropertyId, x.CollectionId });
                    table.ForeignKey(
                        name: "FK_SystemCollections_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                    // Restrict stops a type from being deleted while any collection still uses it.
                    table.ForeignKey(
                        name: "FK_SystemCollections_SystemCollectionTypes_CollectionTypeID",
                        column: x => x.CollectionTypeID,
                        principalTable: "SystemCollectionTypes",
                        principalColumn: "CollectionTypeID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Membership table for the old grade collections, keyed like GradeCollectionLinks.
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
                    table.PrimaryKey("PK_SystemCollectionGrades", x => new { x.PropertyId, x.CollectionId, x.GradeId });
                    // Here both keys use Restrict, so deleting a collection with members fails
                    // instead of cascading as it does in the Up schema.
                    table.ForeignKey(
                        name: "FK_SystemCollectionGrades_GradeSystems_GradeId",
                        columns: x => new { x.PropertyId, x.GradeId },
                        principalTable: "Grades",
                        principalColumns: new[] { "PropertyId", "GradeId" },
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_SystemCollectionGrades_SystemCollections_CollectionId",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "SystemCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Restrict);
                });

            // Membership table for the old position collections, built the same way as
            // SystemCollectionGrades.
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
                    table.PrimaryKey("PK_SystemCollectionPositions", x => new { x.PropertyId, x.CollectionId, x.PositionId });
                    // The principal column name must match the Positions column exactly as
                    // written, or the key cannot be created.
                    table.ForeignKey(
                        name: "FK_SystemCollectionPositions_PositionSystems_PositionId",
                        columns: x => new { x.PropertyId, x.PositionId },
                        principalTable: "Positions",
                        principalColumns: new[] { "PropertyId", "PositionId" },
                        onDelete: ReferentialAction.Restrict);
                    // PropertyId is shared with the position key, so a membership row stays within
                    // a single property.
                    table.ForeignKey(
                        name: "FK_SystemCollectionPositions_SystemCollections_CollectionId",
                        columns: x => new { x.PropertyId, x.CollectionId },
                        principalTable: "SystemCollections",
                        principalColumns: new[] { "PropertyId", "CollectionId" },
                        onDelete: ReferentialAction.Restrict);
                });

            // This index leads with PropertyId, as the primary key does, and adds GradeId after
            // it.
            migrationBuilder.CreateIndex(
                name: "IX_Grade",
                table: "SystemCollectionGrades",
                columns: new[] { "PropertyId", "GradeId" });

            // Serves lookups from a position to the collections that contain it, which the key
            // cannot do because it puts CollectionId second.
            migrationBuilder.CreateIndex(
                name: "IX_Position",
                table: "SystemCollectionPositions",
                columns: new[] { "PropertyId", "PositionId" });

            // Supports the CollectionTypeID foreign key and lookups of collections by type.
            migrationBuilder.CreateIndex(
                name: "IX_SystemCollectionType",
                table: "SystemCollections",
                column: "CollectionTypeID");

            // Both CompetencyRules keys reference the same SystemCollections key. Because
            // CollectionTypeID is not part of that key, these keys check only that the collection
            // exists, not whether it is a grade or position collection.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyRules_GradeSystemCollections",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "GradeCollectionId" },
                principalTable: "SystemCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });

            // Added last, after SystemCollections exists. Because that table was just recreated
            // empty, any non-null pair already in CompetencyRules makes this statement fail.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyRules_PositionSystemCollections",
                table: "CompetencyRules",
                columns: new[] { "PropertyId", "PositionCollectionId" },
                principalTable: "SystemCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });
        }
    }
}
