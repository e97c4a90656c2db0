/*
 * Adds a table that links questions to appraisal sections, keyed by property, appraisal, section
 * number and question. Each row must match an existing AppraisalSections row and an existing
 * Questions row under the same property.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AppraisalStructure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppraisalQuestionAnswers",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraisalId = table.Column<int>(type: "int", nullable: false),
                    SectionNumber = table.Column<int>(type: "int", nullable: false),
                    QuestionId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The four-column key allows a question at most once per section of a given
                    // appraisal, while the same question may still appear in other sections.
                    table.PrimaryKey("PK_AppraisalQuestionAnswers", x => new { x.PropertyId, x.AppraisalId, x.SectionNumber, x.QuestionId });
                    // Reuses the section's three-column key, so the referenced section must exist
                    // before any row pointing to it is inserted.
                    table.ForeignKey(
                        name: "FK_AppraisalQuestionAnswers_AppraisalSections",
                        columns: x => new { x.PropertyId, x.AppraisalId, x.SectionNumber },
                        principalTable: "AppraisalSections",
                        principalColumns: new[] { "PropertyId", "AppraisalId", "SectionNumber" });
                    // PropertyId is shared with the section key, so a section can only be linked
                    // to questions of its own property.
                    table.ForeignKey(
                        name: "FK_AppraisalQuestionAnswers_Questions",
                        columns: x => new { x.PropertyId, x.QuestionId },
                        principalTable: "Questions",
                        principalColumns: new[] { "PropertyId", "QuestionId" });
                });
        }
    }
}
