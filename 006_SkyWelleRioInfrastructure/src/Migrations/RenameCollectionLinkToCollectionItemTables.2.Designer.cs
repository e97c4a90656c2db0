using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240829111655_RenameCollectionLinkToCollectionItemTables")]
    public partial class RenameCollectionLinkToCollectionItemTables : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "PositionCollectionLinks",
                columns: table => new
                {
                    PropertyId = table.Column<long>(type: "bigint", nullable: false),
                    CollectionId = table.Column<long>(type: "bigint", nullable: false),
                    PositionId = table.Column<long>(type: "bigint", nullable: false)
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
                        principalColumns: new[] { "PropertyId", "PositionId" },
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
