/*
 * Reshapes the competency schema: weight moves from competency proficiency levels onto individual
 * indicators, levels gain an optional rating scale and passing score, and indicators gain an N/A
 * flag and an order number within their level. Up works in a fixed order: it drops old keys,
 * indexes and columns, adds new columns with defaults, renumbers existing indicator rows with raw
 * SQL, and only then creates the new key, unique index and foreign key. Down reverses these steps,
 * dropping the foreign key before the columns it uses; values in dropped columns are not restored.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class ReviseIndicatorStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is dropped under its old name so the same four columns can be keyed again as
            // PK_CompetencyIndicators further down.
            migrationBuilder.DropPrimaryKey(
                name: "PK_CompetencyProficiencyLevelIndicators",
                table: "CompetencyProficiencyLevelIndicators");

            // These three single-column indexes on RatingScales are removed here, and Down
            // recreates them as non-unique indexes.
            migrationBuilder.DropIndex(
                name: "IX_RatingScales_NumberOfScores",
                table: "RatingScales");

            migrationBuilder.DropIndex(
                name: "IX_RatingScales_RangeFrom",
                table: "RatingScales");

            migrationBuilder.DropIndex(
                name: "IX_RatingScales_RangeTo",
                table: "RatingScales");

            migrationBuilder.DropColumn(
                name: "AllowScoringForEachIndicator",
                table: "ProficiencyLevels");

            // Dropping the level weight discards its values; indicators get their own Weight
            // below, starting at 0.
            migrationBuilder.DropColumn(
                name: "Weight",
                table: "CompetencyProficiencyLevels");

            // Both new level columns are nullable, so existing levels need no value and carry no
            // rating scale link until one is set.
            migrationBuilder.AddColumn<int>(
                name: "PassingScore",
                table: "CompetencyProficiencyLevels",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RatingScaleId",
                table: "CompetencyProficiencyLevels",
                type: "int",
                nullable: true);

            // Existing indicators get false, so they do not accept an N/A answer until changed.
            migrationBuilder.AddColumn<bool>(
                name: "AcceptNAAnswer",
                table: "CompetencyIndicators",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Every existing row gets 0 here, then is renumbered within its competency level
            // so the unique index further down succeeds.
            migrationBuilder.AddColumn<int>(
                name: "OrderNumber",
                table: "CompetencyIndicators",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Updating through the CTE writes the row numbers back to the base table, counting
            // from 1 within each property, competency and level in IndicatorId order. For example,
            // indicators 7, 3 and 9 in one level get order numbers 2, 1 and 3.
            migrationBuilder.Sql(
                "WITH Numbered AS (SELECT OrderNumber, ROW_NUMBER() OVER (PARTITION BY PropertyId, CompetencyId, ProficiencyLevelId ORDER BY IndicatorId) AS NewOrder FROM CompetencyIndicators) " +
                "UPDATE Numbered SET OrderNumber = NewOrder;");

            // Existing indicators get a weight of 0, since the level-level weight was dropped
            // above without being copied.
            migrationBuilder.AddColumn<decimal>(
                name: "Weight",
                table: "CompetencyIndicators",
                type: "decimal(19,4)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddPrimaryKey(
                name: "PK_CompetencyIndicators",
                table: "CompetencyIndicators",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" });

            // This index covers the three columns that the foreign key below uses.
            migrationBuilder.CreateIndex(
                name: "IX_CompetencyProficiencyLevels_PropertyId_RatingScaleId_PassingScore",
                table: "CompetencyProficiencyLevels",
                columns: new[] { "PropertyId", "RatingScaleId", "PassingScore" });

            migrationBuilder.CreateIndex(
                name: "IX_CompetencyIndicators_PropertyId_CompetencyId_ProficiencyLevelId_OrderNumber",
                table: "CompetencyIndicators",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "OrderNumber" },
                unique: true);

            // PassingScore must match a Score of the same property's chosen rating scale in
            // RatingScaleScores. The foreign key is created last, after both referencing columns
            // exist.
            migrationBuilder.AddForeignKey(
                name: "FK_CompetencyProficiencyLevels_RatingScaleScores",
                table: "CompetencyProficiencyLevels",
                columns: new[] { "PropertyId", "RatingScaleId", "PassingScore" },
                principalTable: "RatingScaleScores",
                principalColumns: new[] { "PropertyId", "RatingScaleId", "Score" },
                onDelete: ReferentialAction.SetNull);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first because it depends on PassingScore and RatingScaleId,
            // which are dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_CompetencyProficiencyLevels_RatingScaleScores",
                table: "CompetencyProficiencyLevels");

            migrationBuilder.DropPrimaryKey(
                name: "PK_CompetencyIndicators",
                table: "CompetencyIndicators");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyProficiencyLevels_PropertyId_RatingScaleId_PassingScore",
                table: "CompetencyProficiencyLevels");

            migrationBuilder.DropIndex(
                name: "IX_CompetencyIndicators_PropertyId_CompetencyId_ProficiencyLevelId_OrderNumber",
                table: "CompetencyIndicators");

            migrationBuilder.DropColumn(
                name: "PassingScore",
                table: "CompetencyProficiencyLevels");

            migrationBuilder.DropColumn(
                name: "RatingScaleId",
                table: "CompetencyProficiencyLevels");

            migrationBuilder.DropColumn(
                name: "AcceptNAAnswer",
                table: "CompetencyIndicators");

            migrationBuilder.DropColumn(
                name: "OrderNumber",
                table: "CompetencyIndicators");

            migrationBuilder.DropColumn(
                name: "Weight",
                table: "CompetencyIndicators");

            // Restored rows get true, not their earlier values.
            migrationBuilder.AddColumn<bool>(
                name: "AllowScoringForEachIndicator",
                table: "ProficiencyLevels",
                type: "bit",
                nullable: false,
                defaultValue: true);

            // The old level weight comes back nullable and empty; indicator weights dropped above
            // are not copied into it.
            migrationBuilder.AddColumn<decimal>(
                name: "Weight",
                table: "CompetencyProficiencyLevels",
                type: "decimal(19,4)",
                nullable: true);

            // The four key columns get their key back under the old name.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CompetencyProficiencyLevelIndicators",
                table: "CompetencyProficiencyLevelIndicators",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" });

            migrationBuilder.CreateIndex(
                name: "IX_RatingScales_NumberOfScores",
                table: "RatingScales",
                column: "NumberOfScores");

            migrationBuilder.CreateIndex(
                name: "IX_RatingScales_RangeFrom",
                table: "RatingScales",
                column: "RangeFrom");

            migrationBuilder.CreateIndex(
                name: "IX_RatingScales_RangeTo",
                table: "RatingScales",
                column: "RangeTo");
        }
    }
}
