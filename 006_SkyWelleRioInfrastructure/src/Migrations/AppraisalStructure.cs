/*
 * Adds the appraisal schema and changes how two role foreign keys behave on delete. Up drops the
 * RoleAdminUnits and RoleProperties constraints, creates six tables in dependency order, indexes
 * their foreign-key columns, and re-adds the role constraints with cascade delete. The six tables
 * are requests and states, then appraisals, then sections, then the two answer tables. Down
 * reverses this: it drops the role constraints, drops the tables children first, and restores the
 * role constraints with no delete rule. Every new table puts PropertyId first in its key and in
 * each composite reference, so related rows must belong to the same property.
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
            // A constraint's delete rule can't be altered in place, so both role constraints are
            // dropped here and added back with cascade at the end of Up.
            migrationBuilder.DropForeignKey(
                name: "FK_RoleAdminUnits_RoleProperties",
                table: "RoleAdminUnits");

            migrationBuilder.DropForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties");

            // Requests are keyed by property plus RequestId, and Appraisals references that same
            // pair. No id column here has an identity annotation, so inserts must supply
            // RequestId, AppraisalId and StateId values themselves.
            migrationBuilder.CreateTable(
                name: "AppraisalRequests",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    RequestId = table.Column<int>(type: "int", nullable: false),
                    RequestReason = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    RequestedByUserId = table.Column<int>(type: "int", nullable: false),
                    RequestedOn = table.Column<DateTime>(type: "datetime", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppraisalRequests", x => new { x.PropertyId, x.RequestId });
                    // This reference has no delete rule, so it defaults to no action: deleting a
                    // property fails while any request still points at it.
                    table.ForeignKey(
                        name: "FK_AppraisalRequests_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                    // Cascade means deleting a user also deletes that user's requests. Appraisals
                    // reference requests with no action, though, so the user delete fails if any
                    // of those requests already has an appraisal.
                    table.ForeignKey(
                        name: "FK_AppraisalRequests_Users",
                        column: x => x.RequestedByUserId,
                        principalTable: "Users",
                        principalColumn: "UserId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Created before Appraisals, which references StateId. IsFinalState marks states that
            // end an appraisal's progress, and the alternate name is optional.
            migrationBuilder.CreateTable(
                name: "AppraisalStates",
                columns: table => new
                {
                    StateId = table.Column<int>(type: "int", nullable: false),
                    IsFinalState = table.Column<bool>(type: "bit", nullable: false),
                    StateName = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false),
                    StateNameAlternate = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppraisalStates", x => x.StateId);
                });

            // Must come after AppraisalRequests and AppraisalStates, since six foreign keys below
            // reference those tables and others that must already exist.
            migrationBuilder.CreateTable(
                name: "Appraisals",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraisalId = table.Column<int>(type: "int", nullable: false),
                    AppraiserUserId = table.Column<int>(type: "int", nullable: false),
                    DueDate = table.Column<DateTime>(type: "date", nullable: false),
                    EmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: false),
                    FormId = table.Column<int>(type: "int", nullable: false),
                    RequestId = table.Column<int>(type: "int", nullable: false),
                    ReviewerUserId = table.Column<int>(type: "int", nullable: true),
                    Score = table.Column<decimal>(type: "decimal(19,1)", nullable: true),
                    StateId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Appraisals", x => new { x.PropertyId, x.AppraisalId });
                    table.ForeignKey(
                        name: "FK_Appraisal_AppraiserUsers",
                        column: x => x.AppraiserUserId,
                        principalTable: "Users",
                        principalColumn: "UserId");
                    // ReviewerUserId is nullable, so an appraisal can exist before a reviewer is
                    // assigned. The reference is only checked once a value is set.
                    table.ForeignKey(
                        name: "FK_Appraisal_ReviewerUsers",
                        column: x => x.ReviewerUserId,
                        principalTable: "Users",
                        principalColumn: "UserId");
                    // Because PropertyId is part of this key, an appraisal can only point at a
                    // request of its own property. For example, (PropertyId 3, RequestId 7) must
                    // exist in AppraisalRequests.
                    table.ForeignKey(
                        name: "FK_Appraisals_AppraisalRequests",
                        columns: x => new { x.PropertyId, x.RequestId },
                        principalTable: "AppraisalRequests",
                        principalColumns: new[] { "PropertyId", "RequestId" });
                    table.ForeignKey(
                        name: "FK_Appraisals_AppraisalStates",
                        column: x => x.StateId,
                        principalTable: "AppraisalStates",
                        principalColumn: "StateId");
                    // An employee is identified by property plus a number of at most six
                    // characters, so the same number can recur under different properties.
                    table.ForeignKey(
                        name: "FK_Appraisals_Employees",
                        columns: x => new { x.PropertyId, x.EmployeeNumber },
                        principalTable: "Employees",
                        principalColumns: new[] { "PropertyId", "EmployeeNumber" });
                    table.ForeignKey(
                        name: "FK_Appraisals_Forms",
                        columns: x => new { x.PropertyId, x.FormId },
                        principalTable: "Forms",
                        principalColumns: new[] { "PropertyId", "FormId" });
                });

            // Sections are created before either answer table, because both answer tables
            // reference this table's three-column key.
            migrationBuilder.CreateTable(
                name: "AppraisalSections",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraisalId = table.Column<int>(type: "int", nullable: false),
                    SectionNumber = table.Column<int>(type: "int", nullable: false),
                    SectionTitle = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    SectionTitleAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    // Section numbers are unique within one appraisal. Rows (1, 10, 1) and (1, 10,
                    // 2) can coexist, but a second (1, 10, 1) is rejected.
                    table.PrimaryKey("PK_AppraisalSections", x => new { x.PropertyId, x.AppraisalId, x.SectionNumber });
                    table.ForeignKey(
                        name: "FK_AppraisalSections_Appraisals",
                        columns: x => new { x.PropertyId, x.AppraisalId },
                        principalTable: "Appraisals",
                        principalColumns: new[] { "PropertyId", "AppraisalId" });
                });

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
                    AcceptNAAnswer = table.Column<bool>(type: "bit", nullable: false),
                    IndicatorNumber = table.Column<int>(type: "int", nullable: false),
                    Notes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Score = table.Column<int>(type: "int", nullable: true),
                    ScoreScaleId = table.Column<int>(type: "int", nullable: true),
                    Weight = table.Column<decimal>(type: "decimal(19,2)", nullable: false)
                },
                constraints: table =>
                {
                    // The key allows only one answer per competency indicator within a section.
                    // The same indicator can still appear again in another section of the same
                    // appraisal.
                    table.PrimaryKey("PK_AppraisalIndicatorAnswers", x => new { x.PropertyId, x.AppraisalId, x.SectionNumber, x.CompetencyId, x.ProficiencyLevelId, x.IndicatorId });
                    table.ForeignKey(
                        name: "FK_AppraisalIndicatorAnswers_AppraisalSections",
                        columns: x => new { x.PropertyId, x.AppraisalId, x.SectionNumber },
                        principalTable: "AppraisalSections",
                        principalColumns: new[] { "PropertyId", "AppraisalId", "SectionNumber" });
                    // Competency, proficiency level and indicator together identify the indicator
                    // being answered, always within the appraisal's property.
                    table.ForeignKey(
                        name: "FK_AppraisalIndicatorAnswers_CompetencyIndicators",
                        columns: x => new { x.PropertyId, x.CompetencyId, x.ProficiencyLevelId, x.IndicatorId },
                        principalTable: "CompetencyIndicators",
                        principalColumns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" });
                    // ScoreScaleId maps to RatingScaleId in the principal table. Both it and Score
                    // are nullable, and SQL Server does not check a composite foreign key when any
                    // of its columns is null, so an unscored answer is accepted. Once both are
                    // set, the (property, scale, score) triple must exist in RatingScaleScores.
                    table.ForeignKey(
                        name: "FK_AppraisalIndicatorAnswers_RatingScaleScores",
                        columns: x => new { x.PropertyId, x.ScoreScaleId, x.Score },
                        principalTable: "RatingScaleScores",
                        principalColumns: new[] { "PropertyId", "RatingScaleId", "Score" });
                });

            migrationBuilder.CreateTable(
                name: "AppraisalQuestionAnswers",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AppraisalId = table.Column<int>(type: "int", nullable: false),
                    SectionNumber = table.Column<int>(type: "int", nullable: false),
                    QuestionId = table.Column<int>(type: "int", nullable: false),
                    EssayAnswer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QuestionNumber = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by section and question, so each question is answered at most once per
                    // section. QuestionNumber is a plain column outside the key.
                    table.PrimaryKey("PK_AppraisalQuestionAnswers", x => new { x.PropertyId, x.AppraisalId, x.SectionNumber, x.QuestionId });
                    table.ForeignKey(
                        name: "FK_AppraisalQuestionAnswers_AppraisalSections",
                        columns: x => new { x.PropertyId, x.AppraisalId, x.SectionNumber },
                        principalTable: "AppraisalSections",
                        principalColumns: new[] { "PropertyId", "AppraisalId", "SectionNumber" });
                    table.ForeignKey(
                        name: "FK_AppraisalQuestionAnswers_Questions",
                        columns: x => new { x.PropertyId, x.QuestionId },
                        principalTable: "Questions",
                        principalColumns: new[] { "PropertyId", "QuestionId" });
                });

            // SQL Server does not index foreign-key columns on its own. These indexes serve joins
            // and the reference checks run when a parent row is deleted. IX_AppraisalSection is
            // used again on AppraisalQuestionAnswers; index names are scoped per table, so the two
            // do not clash.
            migrationBuilder.CreateIndex(
                name: "IX_AppraisalSection",
                table: "AppraisalIndicatorAnswers",
                columns: new[] { "PropertyId", "AppraisalId", "SectionNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_CompetencyIndicator",
                table: "AppraisalIndicatorAnswers",
                columns: new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId" });

            // Matches the nullable rating-scale reference. Rows with a null ScoreScaleId or Score
            // are still indexed.
            migrationBuilder.CreateIndex(
                name: "IX_RatingScaleScore",
                table: "AppraisalIndicatorAnswers",
                columns: new[] { "PropertyId", "ScoreScaleId", "Score" });

            migrationBuilder.CreateIndex(
                name: "IX_AppraisalSection",
                table: "AppraisalQuestionAnswers",
                columns: new[] { "PropertyId", "AppraisalId", "SectionNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_Question",
                table: "AppraisalQuestionAnswers",
                columns: new[] { "PropertyId", "QuestionId" });

            // Supports the cascade from Users, which has to find a user's requests when that user
            // is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_User",
                table: "AppraisalRequests",
                column: "RequestedByUserId");

            // Covers the appraisal-to-request reference that blocks deleting a request while an
            // appraisal still uses it.
            migrationBuilder.CreateIndex(
                name: "IX_AppraisalRequest",
                table: "Appraisals",
                columns: new[] { "PropertyId", "RequestId" });

            migrationBuilder.CreateIndex(
                name: "IX_AppraisalState",
                table: "Appraisals",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_Appraiser",
                table: "Appraisals",
                column: "AppraiserUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Employee",
                table: "Appraisals",
                columns: new[] { "PropertyId", "EmployeeNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_Form",
                table: "Appraisals",
                columns: new[] { "PropertyId", "FormId" });

            // ReviewerUserId is nullable, so unreviewed appraisals all share the null entry in
            // this index.
            migrationBuilder.CreateIndex(
                name: "IX_Reviewer",
                table: "Appraisals",
                column: "ReviewerUserId");

            // With cascade, deleting a RoleProperties row also deletes the RoleAdminUnits rows
            // that share its RoleId and PropertyId.
            migrationBuilder.AddForeignKey(
                name: "FK_RoleAdminUnits_RoleProperties",
                table: "RoleAdminUnits",
                columns: new[] { "RoleId", "PropertyId" },
                principalTable: "RoleProperties",
                principalColumns: new[] { "RoleId", "PropertyId" },
                onDelete: ReferentialAction.Cascade);

            // Deleting a role now removes its RoleProperties rows, and through the constraint
            // above their RoleAdminUnits rows as well.
            migrationBuilder.AddForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties",
                column: "RoleId",
                principalTable: "Roles",
                principalColumn: "RoleId",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The cascading constraints from Up are dropped first so they can be re-added at the
            // end of Down without a delete rule.
            migrationBuilder.DropForeignKey(
                name: "FK_RoleAdminUnits_RoleProperties",
                table: "RoleAdminUnits");

            migrationBuilder.DropForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties");

            // Tables are dropped children first: the answer tables reference sections, sections
            // reference appraisals, and appraisals reference requests and states. Dropping a
            // referenced table first would fail while its foreign keys still exist.
            migrationBuilder.DropTable(
                name: "AppraisalIndicatorAnswers");

            migrationBuilder.DropTable(
                name: "AppraisalQuestionAnswers");

            migrationBuilder.DropTable(
                name: "AppraisalSections");

            migrationBuilder.DropTable(
                name: "Appraisals");

            migrationBuilder.DropTable(
                name: "AppraisalRequests");

            // States are independent of requests, but both can only be dropped once Appraisals,
            // which references them, is gone.
            migrationBuilder.DropTable(
                name: "AppraisalStates");

            // With no onDelete given, the default is no action, so deleting a RoleProperties row
            // fails while RoleAdminUnits rows still reference it.
            migrationBuilder.AddForeignKey(
                name: "FK_RoleAdminUnits_RoleProperties",
                table: "RoleAdminUnits",
                columns: new[] { "RoleId", "PropertyId" },
                principalTable: "RoleProperties",
                principalColumns: new[] { "RoleId", "PropertyId" });

            // Likewise, deleting a role fails again while any RoleProperties row still references
            // it.
            migrationBuilder.AddForeignKey(
                name: "FK_RoleProperties_Roles",
                table: "RoleProperties",
                column: "RoleId",
                principalTable: "Roles",
                principalColumn: "RoleId");
        }
    }
}
