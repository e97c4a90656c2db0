/*
 * Creates the RatingScales table, which ties each rating scale to a property, a scale type and an
 * emoji set. Each scale carries a required label of at most 50 characters for each of six emoji
 * positions, from none to five, plus two further field labels.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240521130823_InitialModel")]
    public partial class InitialModel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Guid keys are stored as TEXT. PropertyId has no explicit store type, so the
            // provider's default integer mapping applies.
            migrationBuilder.CreateTable(
                name: "RatingScales",
                columns: table => new
                {
                    RatingScaleId = table.Column<Guid>(type: "TEXT", nullable: false),
                    PropertyId = table.Column<int>(nullable: false, comment: "pointer to Properties.propertyId"),
                    RatingScaleTypeId = table.Column<Guid>(type: "TEXT", nullable: false),
                    EmojiSetId = table.Column<Guid>(type: "TEXT", nullable: false),
                    NoEmojiLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    OneEmojiLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    TwoEmojiLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    ThreeEmojiLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    FourEmojiLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    FiveEmojiLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    RightOutFieldLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    LeftOutFieldLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false)
                },
                constraints: table =>
                {
                    // The composite key puts PropertyId first, so the same RatingScaleId may
                    // repeat under different properties, and the key's ordering groups rows by
                    // property.
                    table.PrimaryKey("PK_RatingScales", x => new { x.PropertyId, x.RatingScaleId });
                    // With NoAction, the database refuses to delete an emoji set while any rating
                    // scale still points at it, instead of cascading the delete.
                    table.ForeignKey(
                        name: "FK_RatingScales_EmojiSets",
                        x => x.EmojiSetId,
                        "EmojiSets",
                        "EmojiSetId",
                        onDelete: ReferentialAction.NoAction);
                    // The foreign key's table and column are given only as strings, so they must
                    // match the Properties table exactly.
                    table.ForeignKey(
                        name: "FK_RatingScales_Properties",
                        x => x.PropertyId,
                        "Properties",
                        "PropertyId",
                        onDelete: ReferentialAction.NoAction);
                    // The same NoAction rule applies to scale types: a scale type in use cannot be
                    // deleted.
                    table.ForeignKey(
                        name: "FK_RatingScales_RatingScaleTypes",
                        x => x.RatingScaleTypeId,
                        "RatingScaleTypes",
                        "RatingScaleTypeId",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
