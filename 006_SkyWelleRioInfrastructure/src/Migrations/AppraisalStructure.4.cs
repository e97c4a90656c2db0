/*
 * Schema migration that adds the AppraisalIndicatorAnswers table, which stores one integer score
 * per indicator within an appraisal section. Its Up step creates the table with a six-column
 * composite key. It also adds three composite foreign keys that tie each row to a section, a
 * competency indicator and a permitted score of a rating scale, each scoped by PropertyId.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240901064524_AppraisalStructure")]
    public partial class AppraisalStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column except the creator and updater names is required, so a row cannot be
            // inserted without its score, scale and both timestamps.
            migrationBuilder.CreateTable(
                name: "AppraisalIndicatorAnswers",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraisalId = table.Column<int>(type: "int", nullable: false),
                    SectionNumber = table.Column<int>(type: "int", nullable: false),
                    CompetencyId = table.Column<int>(type: "int", nullable: false),
                    ProficiencyLevelId = table.Column<int>(type: "int", nullable: false),
                    IndicatorId = table.Column<int>(type: "int", nullable: false),
                    ScoreScaleId = table.Column<int>(type: "int", nullable: false),
                    Score = table.Column<int>(type: "int", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastUpdateDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CreatedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LastUpdatedBy = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key allows one answer per indicator per appraisal section; for example,
                    // re-answering indicator 3 of proficiency level 2 of competency 7 in section 1
                    // must update the existing row rather than insert a second.
                    table.PrimaryKey("PK_AppraisalIndicatorAnswers", x => new { x.PropertyId, x.AppraisalId, x.SectionNumber, x.CompetencyId, x.ProficiencyLevelId, x.IndicatorId });
                    // NoAction here and below means deleting a referenced section, indicator or
                    // scale score is rejected while answers still point to it; nothing cascades.
                    table.ForeignKey(
                        name: "FK_AppraisalIndicatorAnswers_AppraisalSections",
                        columns: x => new { x.PropertyId, x.AppraisalId, x.SectionNumber },
                        principalTable: "AppraisalSections",
                        principalColumns: new[] { "PropertyId", "AppraisalId", "SectionNumber" },
                        onDelete: ReferentialAction.NoAction);
                    table.ForeignKey(
                        name: "FK_AppraisalIndicatorAnswers_CompetencyIndicators",
                        columns: x => new { x.PropertyId, x.CompetencyId, x.ProficiencyLevelId, x.IndicatorId },
                        principalTable: "CompetencyIndicators",
                        principalColumns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" },
                        onDelete: ReferentialAction.NoAction);
                    // ScoreScaleId maps onto the principal's RatingScaleId, so a Score is accepted
                    // only if that exact value exists for that scale under the same property.
                    table.ForeignKey(
                        name: "FK_AppraisalIndicatorAnswers_RatingScaleScores",
                        columns: x => new { x.PropertyId, x.ScoreScaleId, x.Score },
                        principalTable: "RatingScaleScores",
                        principalColumns: new[] { "PropertyId", "RatingScaleId", "Score" },
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
